using Microsoft.FSharp.Core;

#pragma warning disable CS1591

public static partial class Settings
{
  public sealed partial class CreateDefaultSettingsParams<Key> : global::System.IEquatable<global::Settings.CreateDefaultSettingsParams<Key>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Settings.CreateDefaultSettingsParams<Key>>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Structural equality using the supplied comparer. It is true only when obj is the same record
    /// type and all twenty-three entries and the trailing text match. A comparer that treats keys
    /// loosely, such as ignoring case, makes whole records equal under that same rule.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      // This branch is reached only when the method is called on a null reference, as from IL; C#
      // callers never get here.
      if ((object) this == null)
        return (object) obj == null;
      global::Settings.CreateDefaultSettingsParams<Key> other = obj as global::Settings.CreateDefaultSettingsParams<Key>;
      if (other == null)
        return false;

      // The key, the key list and the flag are compared in that order, stopping at the first
      // mismatch. The list is compared element by element through comp.
      bool EntryEquals(global::System.Tuple<Key, global::Microsoft.FSharp.Collections.FSharpList<Key>, bool> left, global::System.Tuple<Key, global::Microsoft.FSharp.Collections.FSharpList<Key>, bool> right)
      {
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1))
          return false;
        if (!left.Item2.Equals((object) right.Item2, comp))
          return false;
        return left.Item3 == right.Item3;
      }

      // The text uses ordinal string.Equals and ignores comp, so two null texts count as equal.
      return EntryEquals(this.abg, other.abg)
        && EntryEquals(this.abh, other.abh)
        && EntryEquals(this.abi, other.abi)
        && EntryEquals(this.abj, other.abj)
        && EntryEquals(this.abk, other.abk)
        && EntryEquals(this.abl, other.abl)
        && EntryEquals(this.abm, other.abm)
        && EntryEquals(this.abn, other.abn)
        && EntryEquals(this.abo, other.abo)
        && EntryEquals(this.abp, other.abp)
        && EntryEquals(this.abq, other.abq)
        && EntryEquals(this.abr, other.abr)
        && EntryEquals(this.abs, other.abs)
        && EntryEquals(this.abt, other.abt)
        && EntryEquals(this.abu, other.abu)
        && EntryEquals(this.abv, other.abv)
        && EntryEquals(this.abw, other.abw)
        && EntryEquals(this.abx, other.abx)
        && EntryEquals(this.aby, other.aby)
        && EntryEquals(this.abz, other.abz)
        && EntryEquals(this.aca, other.aca)
        && EntryEquals(this.acb, other.acb)
        && EntryEquals(this.acc, other.acc)
        && string.Equals(this.acd, other.acd);
    }
  }
}
