/*
 * Exposes a generic factory that wraps IdentityFunction<T> as an F# function from T to T.
 */
using static CrossPlatformUI;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using System.Reactive;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ToolbarButtonsCrossPlatform
{
    /// <summary>
    /// Each call allocates a new instance, so nothing is cached or shared.
    /// </summary>
    public static FSharpFunc<T, T> CreateIdentity<T>() =>
        new IdentityFunction<T>();
}
