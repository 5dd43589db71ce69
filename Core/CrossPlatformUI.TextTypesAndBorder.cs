/*
 * Defines two three-case choice types for text (weight and alignment) and two record types whose
 * every field is a System.Reactive BehaviorSubject, so a text block's or border's settings can be
 * changed and observed while the UI runs. The choice types keep one shared instance per case, and
 * they compare, hash and test equality purely on an integer tag. The records hold the subjects
 * passed to their constructors and return those same instances from their properties. TextBlock
 * hands its hashing and most of its equality to CrossPlatformUI helpers. Border combines the
 * hashes of its two subjects directly.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Core;

public static partial class CrossPlatformUI
{
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed partial class FontWeight : IEquatable<FontWeight>, IStructuralEquatable, IComparable<FontWeight>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Case number: 0 is Regular, 1 is SemiBold, 2 is Bold; every comparison, hash and equality
    /// test below reads only this value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// One shared instance per case is created when the type initialises, so the static case
    /// properties never allocate.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FontWeight _unique_Regular = new FontWeight(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FontWeight _unique_SemiBold = new FontWeight(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FontWeight _unique_Bold = new FontWeight(2);
    [DebuggerNonUserCode]
    internal FontWeight(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FontWeight Regular
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Regular;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRegular
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FontWeight SemiBold
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_SemiBold;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSemiBold
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static FontWeight Bold
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Bold;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBold
    {
      [DebuggerNonUserCode]
      get => Tag == 2;
    }
    /// <summary>
    /// The Is* properties test this tag, so adding a case means giving it a new tag and its own Is*
    /// check.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FontWeight, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    /// <summary>
    /// Formats through the F# printf "%+A" pattern, the same pattern that __DebugDisplay uses with
    /// a width and precision of 0.8.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<FontWeight, string>, Unit, string, string, FontWeight>("%+A")).Invoke(this);
    /// <summary>
    /// Orders cases by tag, so Regular &lt; SemiBold &lt; Bold; a null argument ranks below any
    /// instance and gets 1.
    /// </summary>
    public int CompareTo(FontWeight obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = _tag;
          int otherTag = obj._tag;
          if (thisTag == otherTag) return 0;
          // Returns the tag difference rather than just -1 or 1, e.g. Bold (2) against Regular (0)
          // gives 2, and Regular against Bold gives -2; callers should test only the sign.
          return thisTag - otherTag;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The explicit cast throws InvalidCastException for a non-FontWeight argument, while a null
    /// argument casts to null and then compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((FontWeight)obj);
    /// <summary>
    /// The comparer argument is ignored, because a tag comparison needs no comparer, so this gives
    /// the same order as CompareTo(FontWeight).
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      FontWeight other = (FontWeight)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisTag = _tag;
          int otherTag = other._tag;
          if (thisTag == otherTag) return 0;
          return thisTag - otherTag;
        }
        else return 1;
      }
      else if (other != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The hash is the tag itself (0, 1 or 2), which keeps it consistent with tag equality whatever
    /// comparer is passed.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    /// <summary>
    /// Routes through the structural overload with F#'s generic comparer, so both hash paths agree.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Returns false when obj is null or of another type, because the as-cast then yields null.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        FontWeight other = obj as FontWeight;
        if (other != null) return _tag == other._tag;
        else return false;
      }
      // This branch is reached only if the instance is null, and then it reports equality only
      // with a null argument.
      return obj == null;
    }
    /// <summary>
    /// Two instances are equal exactly when their tags match, so a FontWeight built with the
    /// internal constructor and tag 1 equals SemiBold.
    /// </summary>
    public bool Equals(FontWeight obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Anything that is not a FontWeight, null included, is unequal; a FontWeight argument goes to
    /// the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      FontWeight other = obj as FontWeight;
      if (other != null) return Equals(other);
      else return false;
    }
  }
  /// <summary>
  /// Mirrors FontWeight member for member, with tags 0 Left, 1 Centre and 2 Right, so the same
  /// ordering, hashing and equality rules apply.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class TextAlignment : IEquatable<TextAlignment>, IStructuralEquatable, IComparable<TextAlignment>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Only field read by comparison, hashing and equality; the three cached instances below are
    /// the values normally handed out.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TextAlignment _unique_Left = new TextAlignment(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TextAlignment _unique_Centre = new TextAlignment(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly TextAlignment _unique_Right = new TextAlignment(2);
    [DebuggerNonUserCode]
    internal TextAlignment(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TextAlignment Left
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Left;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLeft
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TextAlignment Centre
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Centre;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCentre
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static TextAlignment Right
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Right;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRight
    {
      [DebuggerNonUserCode]
      get => Tag == 2;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TextAlignment, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TextAlignment, string>, Unit, string, string, TextAlignment>("%+A")).Invoke(this);
    /// <summary>
    /// Orders Left &lt; Centre &lt; Right, e.g. Right against Left returns 2 - 0 = 2; a null
    /// argument gives 1.
    /// </summary>
    public int CompareTo(TextAlignment obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int thisTag = _tag;
          int otherTag = obj._tag;
          if (thisTag == otherTag) return 0;
          return thisTag - otherTag;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// A non-TextAlignment argument makes the cast throw, while a null argument is accepted and
    /// compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((TextAlignment)obj);
    public int CompareTo(object obj, IComparer comp)
    {
      TextAlignment other = (TextAlignment)obj;
      if (this != null)
      {
        if (other != null)
        {
          int thisTag = _tag;
          int otherTag = other._tag;
          if (thisTag == otherTag) return 0;
          return thisTag - otherTag;
        }
        else return 1;
      }
      else if (other != null) return -1;
      else return 0;
    }
    /// <summary>
    /// Hash equals the tag, so Left, Centre and Right hash to 0, 1 and 2 whatever comparer is
    /// supplied.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// The comparer is not used, since two alignments are equal exactly when their tags match.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        TextAlignment other = obj as TextAlignment;
        if (other != null) return _tag == other._tag;
        else return false;
      }
      return obj == null;
    }
    public bool Equals(TextAlignment obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    public sealed override bool Equals(object obj)
    {
      TextAlignment other = obj as TextAlignment;
      if (other != null) return Equals(other);
      else return false;
    }
  }
  /// <summary>
  /// Nine-field record whose every field is a BehaviorSubject, which keeps a current value and
  /// replays it to each new subscriber, so a renderer can subscribe to any setting and receive it
  /// at once.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class TextBlock : IEquatable<TextBlock>, IStructuralEquatable
  {
    /// <summary>
    /// Holds the exact subject passed to the constructor; values pushed through it by any holder of
    /// that subject are seen by every subscriber.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<string> textSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<string> fontFamilySubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FontWeight> fontWeightSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<double> fontSizeSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Color> colorSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<TextAlignment> textAlignmentSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> wordWrapSubject;
    /// <summary>
    /// Holds an F# option, so a subscriber must handle both None and Some with a width.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<double>> maxWidthSubject;
    /// <summary>
    /// Pair of doubles, read through the expectedSize property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<double, double>> expectedSizeSubject;
    /// <summary>
    /// Returns the stored subject itself, not a copy, so calling OnNext on it changes the block for
    /// everyone who shares it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public BehaviorSubject<string> text => this.textSubject;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public BehaviorSubject<string> fontFamily => this.fontFamilySubject;
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public BehaviorSubject<FontWeight> fontWeight => this.fontWeightSubject;
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public BehaviorSubject<double> fontSize => this.fontSizeSubject;
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public BehaviorSubject<Color> color => this.colorSubject;
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public BehaviorSubject<TextAlignment> textAlignment => this.textAlignmentSubject;
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public BehaviorSubject<bool> wordWrap => this.wordWrapSubject;
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public BehaviorSubject<FSharpOption<double>> maxWidth => this.maxWidthSubject;
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public BehaviorSubject<Tuple<double, double>> expectedSize => this.expectedSizeSubject;
    /// <summary>
    /// Stores the nine arguments as given, with no null checks and no defaults; the caller builds
    /// and owns each subject.
    /// </summary>
    public TextBlock(BehaviorSubject<string> text, BehaviorSubject<string> fontFamily, BehaviorSubject<FontWeight> fontWeight, BehaviorSubject<double> fontSize, BehaviorSubject<Color> color, BehaviorSubject<TextAlignment> textAlignment, BehaviorSubject<bool> wordWrap, BehaviorSubject<FSharpOption<double>> maxWidth, BehaviorSubject<Tuple<double, double>> expectedSize)
    {
      this.textSubject = text;
      this.fontFamilySubject = fontFamily;
      this.fontWeightSubject = fontWeight;
      this.fontSizeSubject = fontSize;
      this.colorSubject = color;
      this.textAlignmentSubject = textAlignment;
      this.wordWrapSubject = wordWrap;
      this.maxWidthSubject = maxWidth;
      this.expectedSizeSubject = expectedSize;
    }
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<TextBlock, string>, Unit, string, string, TextBlock>("%+A")).Invoke(this);
    /// <summary>
    /// Hashing is delegated to CrossPlatformUI.HashTextBlock with the comparer and a null third
    /// argument.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return CrossPlatformUI.HashTextBlock(comp, this, null);
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// A non-TextBlock or null argument returns false before any field is compared.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        TextBlock other = obj as TextBlock;
        if (other != null)
        {
          // Compares the text subjects first with the given comparer and returns false straight
          // away if they differ; only when they match does
          // CrossPlatformUI.EqualsTextBlockWithComparer decide on the rest.
          if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, this.textSubject, other.textSubject)) return CrossPlatformUI.EqualsTextBlockWithComparer(this, other, comp, null);
          else return false;
        }
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Passes obj, which may be null, unchanged to CrossPlatformUI.EqualsTextBlock, which then
    /// decides the result.
    /// </summary>
    public bool Equals(TextBlock obj)
    {
      if (this != null) return CrossPlatformUI.EqualsTextBlock(this, obj, null);
      return obj == null;
    }
    /// <summary>
    /// Anything that is not a TextBlock is unequal; a TextBlock argument goes to the typed
    /// overload.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      TextBlock other = obj as TextBlock;
      if (other != null) return Equals(other);
      else return false;
    }
  }
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class Border : IEquatable<Border>, IStructuralEquatable
  {
    /// <summary>
    /// Colour subject, exposed unchanged through the color property.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Color> colorSubject;
    /// <summary>
    /// Subject of a four-double tuple, exposed under the name thickness.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<double, double, double, double>> edgeWidthsSubject;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public BehaviorSubject<Color> color => this.colorSubject;
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public BehaviorSubject<Tuple<double, double, double, double>> thickness => this.edgeWidthsSubject;
    /// <summary>
    /// Stores both subjects as given, so the caller and this border share them and can push new
    /// values later.
    /// </summary>
    public Border(BehaviorSubject<Color> color, BehaviorSubject<Tuple<double, double, double, double>> thickness)
    {
      this.colorSubject = color;
      this.edgeWidthsSubject = thickness;
    }
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Border, string>, Unit, string, string, Border>("%+A")).Invoke(this);
    /// <summary>
    /// Mixes the hashes of the two subjects in a fixed order, edge widths first and then colour, so
    /// swapping the two steps would change every resulting value.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null)
      {
        int num = 0;
        // With num starting at 0, (num << 6) + (num >> 2) is 0, so after this step num is
        // -1640531527 plus the edge-width hash; the addition wraps silently on overflow in the
        // default unchecked context.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.edgeWidthsSubject) + ((num << 6) + (num >> 2)));
        // Folds the colour hash into the shifted running value in the same way, so the result
        // depends on both subjects and on their order.
        num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.colorSubject) + ((num << 6) + (num >> 2)));
        return num;
      }
      return 0;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer, so the plain GetHashCode gives the same value as the
    /// structural overload called with that comparer.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
  }
}
