using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Newtonsoft.Json;

/// <summary>
/// The F# module Common: what the settings file, the update check and the adverts share.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class Common
{
    /// <summary>
    /// The update server's base address: the environment variable UPDATE_SERVER_URL, or the
    /// update server's own address.
    /// </summary>
    public static string updateServerUrl => Environment.GetEnvironmentVariable("UPDATE_SERVER_URL") ?? "https://updates.inkboard.example/";

    /// <summary>
    /// The advert server's base address: the environment variable ADVERT_SERVER_URL, or the advert
    /// server's own address.
    /// </summary>
    public static string advertServerUrl => Environment.GetEnvironmentVariable("ADVERT_SERVER_URL") ?? "https://static.advertising.example/";

    /// <summary>
    /// Newtonsoft converter for F# options: None is JSON null, Some x is x itself.
    /// </summary>
    public class OptionConverter : JsonConverter
    {
        public override bool CanConvert(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(FSharpOption<>);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            object innerValue = value == null ? null : FSharpValue.GetUnionFields(value, value.GetType(), null).Item2[0];
            serializer.Serialize(writer, innerValue);
        }

        public override object ReadJson(JsonReader reader, Type t, object existingValue, JsonSerializer serializer)
        {
            Type innerType = t.GetGenericArguments()[0];
            // A JSON null must read as None, so a value type is read through its Nullable form.
            Type readType = innerType.IsValueType ? typeof(Nullable<>).MakeGenericType(innerType) : innerType;
            object value = serializer.Deserialize(reader, readType);
            UnionCaseInfo[] cases = FSharpType.GetUnionCases(t, null);
            return value == null ? FSharpValue.MakeUnion(cases[0], new object[0], null) : FSharpValue.MakeUnion(cases[1], new object[] { value }, null);
        }
    }
}
