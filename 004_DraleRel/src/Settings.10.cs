using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;

public static partial class Settings
{
  public sealed partial class CreateDefaultSettingsParams<Key> : IEquatable<Settings.CreateDefaultSettingsParams<Key>>, IStructuralEquatable, IComparable<Settings.CreateDefaultSettingsParams<Key>>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Two records are equal only when all 23 shortcut tuples and the text field match; each tuple
    /// compares its main key, its extra-key list in order, and its on/off flag with F# structural
    /// equality.
    /// </summary>
    public bool Equals(Settings.CreateDefaultSettingsParams<Key> obj)
    {
      // This branch is reached whenever the method runs on an instance; the other path only gives
      // true when both sides are null.
      if (this != null)
      {
        // The chain stops at the first mismatch, so the order of the fields only changes how
        // quickly a difference is found, not the result.
        if (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abg, obj.abg) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abh, obj.abh) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abi, obj.abi) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abj, obj.abj) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abk, obj.abk) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abl, obj.abl) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abm, obj.abm) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abn, obj.abn) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abo, obj.abo))) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abp, obj.abp))) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abq, obj.abq) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abr, obj.abr) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abs, obj.abs) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abt, obj.abt)) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abu, obj.abu) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abv, obj.abv) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abw, obj.abw) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abx, obj.abx) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.aby, obj.aby) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.abz, obj.abz) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.aca, obj.aca)))))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.acb, obj.acb) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.acc, obj.acc) && string.Equals(this.acd, obj.acd);
        return false;
      }
      return obj == null;
    }

    /// <summary>
    /// Any object that is not this exact record type, null included, compares unequal instead of
    /// throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Settings.CreateDefaultSettingsParams<Key> settingsParams = obj as Settings.CreateDefaultSettingsParams<Key>;
      if (settingsParams != null)
        return this.Equals(settingsParams);
      return false;
    }
  }
}
