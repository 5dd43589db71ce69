/*
 * Defines the data that the program's windows exchange. It has case-only union types for language,
 * tool, stroke size, board background, screenshot saving, and licence and activation outcomes. It
 * has the small value records Color, UpdateScreenInfo and LicenceInfo, which compare field by
 * field. It also has view-model records whose members are Rx subjects or F# reference cells. Each
 * data-free union case is one cached instance, and every union compares and hashes by its integer
 * tag first, with the data-free ones also ordering by it. The view-model records only store what
 * their constructors receive, so every holder pushes to and subscribes on the very same subjects.
 * A BehaviorSubject hands its latest value to each new subscriber, but a plain Subject delivers an
 * event only to observers already subscribed, so those subscriptions must exist before the events
 * they should catch.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

/// <summary>
/// The F# module ViewModel: the value types the toolbar, ink windows, side windows and start-up
/// share, and the view-model records of subjects through which they talk to each other. The
/// view-model records are built once by the start-up code, which passes every field in order.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ViewModel
{
  /// <summary>
  /// The user-interface language. Case names are language codes: Advertising matches them, ignoring
  /// case, against the codes the advert server sends, and the settings window lists them through F#
  /// reflection in Tags order. Tags 1 to 10 follow the language-name switch in the settings window;
  /// T0 is left out of that picker.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class Lang : IEquatable<Lang>, IStructuralEquatable, IComparable<Lang>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tag numbers follow case declaration order. The cached instances, Tag, the Is properties,
    /// CompareTo and GetHashCode all rest on them, so renumbering one constant shifts ordering and
    /// hashing together. For example ZH keeps tag 7 and so sorts after TR (6) and before DE (8).
    /// </summary>
    public static class Tags
    {
      public const int EN = 0;
      public const int JA = 1;
      public const int KO = 2;
      public const int PT = 3;
      public const int ES = 4;
      public const int RU = 5;
      public const int TR = 6;
      public const int ZH = 7;
      public const int DE = 8;
      public const int FR = 9;
      public const int NL = 10;
      public const int T0 = 11;
    }
    /// <summary>
    /// The whole state of a Lang. The constructor sets it once, and every equality, hash and
    /// ordering member reads it, so two Lang objects with equal tags behave as the same language.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Cached instance for EN, created during type initialisation. The EN property returns this
    /// object on every read, so choosing a language allocates nothing. The eleven fields after it
    /// do the same for the other cases.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_EN = new Lang(Tags.EN);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_JA = new Lang(Tags.JA);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_KO = new Lang(Tags.KO);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_PT = new Lang(Tags.PT);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_ES = new Lang(Tags.ES);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_RU = new Lang(Tags.RU);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_TR = new Lang(Tags.TR);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_ZH = new Lang(Tags.ZH);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_DE = new Lang(Tags.DE);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_FR = new Lang(Tags.FR);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_NL = new Lang(Tags.NL);
    /// <summary>
    /// T0 carries tag 11, the largest, so CompareTo puts it after every other language and its hash
    /// code is 11.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Lang _unique_T0 = new Lang(Tags.T0);
    /// <summary>
    /// Internal constructor with no range check, so code in this assembly could build a Lang with
    /// any integer. Such an object equals the cached instance with the same tag, since Equals
    /// compares tags, not references. A tag outside 0 to 11 would match none of the Is properties.
    /// </summary>
    [DebuggerNonUserCode]
    internal Lang(int _tag) => this._tag = _tag;
    /// <summary>
    /// Returns the cached EN object instead of constructing one. The UnionCase mapping with index 0
    /// lets F# reflection recognise this property as the first case of the union.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static Lang EN
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_EN;
    }
    /// <summary>
    /// Tests the tag rather than the reference, so it also holds for an EN built through the
    /// internal constructor. Every other Is property follows the same pattern with its own
    /// constant.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEN
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.EN;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static Lang JA
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_JA;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsJA
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.JA;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static Lang KO
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_KO;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsKO
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.KO;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static Lang PT
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get => _unique_PT;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPT
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.PT;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static Lang ES
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      get => _unique_ES;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsES
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.ES;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static Lang RU
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      get => _unique_RU;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRU
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.RU;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static Lang TR
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      get => _unique_TR;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTR
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.TR;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static Lang ZH
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      get => _unique_ZH;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsZH
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.ZH;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static Lang DE
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      get => _unique_DE;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDE
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.DE;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static Lang FR
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      get => _unique_FR;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFR
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.FR;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static Lang NL
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      get => _unique_NL;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNL
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.NL;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
    public static Lang T0
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
      get => _unique_T0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsT0
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.T0;
    }
    /// <summary>
    /// Gives the raw tag, which code can switch on against the Tags constants instead of chaining
    /// the Is properties.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    /// <summary>
    /// Supplies the text for the class's DebuggerDisplay attribute through F# %A structured
    /// formatting. The nq option in that attribute shows the result without surrounding quotes.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Lang, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    /// <summary>
    /// Formats the value through F# printf with %+A on each call, which prints the case name. The
    /// text is rebuilt every time rather than cached, so Tag is the cheaper thing to compare or
    /// store.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Lang, string>, Unit, string, string, Lang>("%+A")).Invoke(this);
    /// <summary>
    /// Orders languages by tag, which is declaration order. Worked: EN (0) against NL (10) passes
    /// the equality test and returns 0 - 10 = -10, and NL against EN returns 10. Callers should
    /// rely only on the sign. A null argument counts as smaller, so a Lang compared with null
    /// returns 1.
    /// </summary>
    public int CompareTo(Lang obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          // Equal tags return 0 before subtracting. The cached instances have tags from 0 to 11,
          // so the difference lies between -11 and 11 and cannot overflow.
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// Non-generic IComparable entry. The cast throws InvalidCastException when obj is some other
    /// type, while a null obj becomes a null Lang and yields 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Lang)obj);
    /// <summary>
    /// IStructuralComparable entry. The comparer is ignored because a tag comparison needs no
    /// element comparer, so every comparer gives the same order.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((Lang)obj);
    /// <summary>
    /// Returns the tag as the hash, so EN hashes to 0 and DE to 8, and the comparer is unused.
    /// Equal tags give equal hashes, which keeps hashing consistent with Equals.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    /// <summary>
    /// Sends the ordinary override through the structural overload with F#'s generic equality
    /// comparer, so both report the same number for the same language.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// IStructuralEquatable entry. A non-Lang argument, null included, fails the as cast and gives
    /// false; otherwise only the tags are compared, and the comparer is never consulted.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        Lang a = obj as Lang;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Typed equality used by IEquatable. It is true exactly when the tags match, whichever objects
    /// hold them, and a null argument gives false.
    /// </summary>
    public bool Equals(Lang obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Object equality funnels into the typed Equals after an as cast, so a boxed string or any
    /// other non-Lang returns false instead of throwing.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Lang a = obj as Lang;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// The current tool. Tag 0 (Cursor) lets clicks through the ink windows, tag 3 is the eraser and
  /// tag 9 the region screenshot.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class BrushMode : IEquatable<BrushMode>, IStructuralEquatable, IComparable<BrushMode>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Eleven tool tags from Cursor (0) to ScreenCapture (10). CompareTo orders tools by these
    /// numbers and GetHashCode returns them, so Rectangle hashes to 7.
    /// </summary>
    public static class Tags
    {
      public const int Cursor = 0;
      public const int Pencil = 1;
      public const int Highlighter = 2;
      public const int Eraser = 3;
      public const int Text = 4;
      public const int Line = 5;
      public const int Ellipse = 6;
      public const int Rectangle = 7;
      public const int Arrow = 8;
      public const int Screenshot = 9;
      public const int ScreenCapture = 10;
    }
    /// <summary>
    /// Sole state of a BrushMode, fixed at construction. Equality, hashing and ordering all read
    /// only this value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Cached Cursor instance made at type initialisation. It and the ten fields below give one
    /// shared object per tool, which the static properties return unchanged.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Cursor = new BrushMode(Tags.Cursor);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Pencil = new BrushMode(Tags.Pencil);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Highlighter = new BrushMode(Tags.Highlighter);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Eraser = new BrushMode(Tags.Eraser);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Text = new BrushMode(Tags.Text);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Line = new BrushMode(Tags.Line);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Ellipse = new BrushMode(Tags.Ellipse);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Rectangle = new BrushMode(Tags.Rectangle);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Arrow = new BrushMode(Tags.Arrow);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_Screenshot = new BrushMode(Tags.Screenshot);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BrushMode _unique_ScreenCapture = new BrushMode(Tags.ScreenCapture);
    /// <summary>
    /// Internal and unchecked. An instance built here with an existing tag still equals the cached
    /// one, because Equals looks at tags only.
    /// </summary>
    [DebuggerNonUserCode]
    internal BrushMode(int _tag) => this._tag = _tag;
    /// <summary>
    /// Always returns the cached Cursor object. The UnionCase mapping index 0 marks it as the first
    /// case for F# reflection.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static BrushMode Cursor
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Cursor;
    }
    /// <summary>
    /// Tag test, not a reference test, so any BrushMode with tag 0 reports true.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCursor
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Cursor;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static BrushMode Pencil
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Pencil;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPencil
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Pencil;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static BrushMode Highlighter
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Highlighter;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsHighlighter
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Highlighter;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static BrushMode Eraser
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get => _unique_Eraser;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEraser
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Eraser;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static BrushMode Text
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      get => _unique_Text;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsText
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Text;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
    public static BrushMode Line
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
      get => _unique_Line;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLine
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Line;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
    public static BrushMode Ellipse
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
      get => _unique_Ellipse;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsEllipse
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Ellipse;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
    public static BrushMode Rectangle
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
      get => _unique_Rectangle;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRectangle
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Rectangle;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
    public static BrushMode Arrow
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
      get => _unique_Arrow;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsArrow
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Arrow;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
    public static BrushMode Screenshot
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
      get => _unique_Screenshot;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsScreenshot
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Screenshot;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
    public static BrushMode ScreenCapture
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
      get => _unique_ScreenCapture;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsScreenCapture
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.ScreenCapture;
    }
    /// <summary>
    /// Raw tag, usable in a switch against the constants in BrushMode.Tags.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    /// <summary>
    /// Debugger text for the DebuggerDisplay attribute, built with F# %A formatting in the same way
    /// as Lang's.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BrushMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BrushMode, string>, Unit, string, string, BrushMode>("%+A")).Invoke(this);
    /// <summary>
    /// Orders tools by tag. Worked: Eraser (3) against Arrow (8) returns 3 - 8 = -5, so Eraser
    /// sorts first, and Arrow against Eraser returns 5. A null argument gives 1.
    /// </summary>
    public int CompareTo(BrushMode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// A non-BrushMode argument makes the cast throw InvalidCastException; a null one compares as
    /// smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((BrushMode)obj);
    /// <summary>
    /// The comparer is unused, as only tags are compared.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((BrushMode)obj);
    /// <summary>
    /// Hash equals the tag, for example 9 for Screenshot; the comparer plays no part.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Returns false for null or any other type; otherwise compares tags.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        BrushMode a = obj as BrushMode;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Two BrushMode values are equal when their tags match, so a separately constructed Pencil
    /// equals the cached one.
    /// </summary>
    public bool Equals(BrushMode obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Funnels through the typed Equals after an as cast, so non-BrushMode objects give false.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      BrushMode a = obj as BrushMode;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Stroke size, from smallest to largest as the size menu lists them.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class PenSize : IEquatable<PenSize>, IStructuralEquatable, IComparable<PenSize>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tags rise with size from VerySmall (0) to VeryLarge (4). The numeric order of Tag therefore
    /// matches the size order, and CompareTo sorts smaller sizes first.
    /// </summary>
    public static class Tags
    {
      public const int VerySmall = 0;
      public const int Small = 1;
      public const int Medium = 2;
      public const int Large = 3;
      public const int VeryLarge = 4;
    }
    /// <summary>
    /// Only state of a PenSize, read by equality, hashing and ordering.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Five cached instances, one per size, created at type initialisation and returned by the
    /// static properties below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PenSize _unique_VerySmall = new PenSize(Tags.VerySmall);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PenSize _unique_Small = new PenSize(Tags.Small);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PenSize _unique_Medium = new PenSize(Tags.Medium);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PenSize _unique_Large = new PenSize(Tags.Large);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PenSize _unique_VeryLarge = new PenSize(Tags.VeryLarge);
    /// <summary>
    /// Internal and unchecked. A tag beyond 4 would match none of the Is properties but would still
    /// compare and hash by its number.
    /// </summary>
    [DebuggerNonUserCode]
    internal PenSize(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PenSize VerySmall
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_VerySmall;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVerySmall
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.VerySmall;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PenSize Small
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Small;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSmall
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Small;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PenSize Medium
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Medium;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMedium
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Medium;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PenSize Large
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get => _unique_Large;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLarge
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Large;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PenSize VeryLarge
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      get => _unique_VeryLarge;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsVeryLarge
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.VeryLarge;
    }
    /// <summary>
    /// Raw size tag, 0 to 4 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PenSize, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PenSize, string>, Unit, string, string, PenSize>("%+A")).Invoke(this);
    /// <summary>
    /// Orders sizes by tag. Worked: Large (3) against Small (1) returns 2, Small against Large
    /// returns -2, and Medium against Medium returns 0 before any subtraction. A null argument
    /// gives 1.
    /// </summary>
    public int CompareTo(PenSize obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// Throws InvalidCastException for non-PenSize arguments; null compares as smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PenSize)obj);
    /// <summary>
    /// Ignores the comparer, so size order never depends on it.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((PenSize)obj);
    /// <summary>
    /// Hash is the tag, so VerySmall hashes to 0 and VeryLarge to 4.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null or other types; otherwise a tag comparison.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        PenSize a = obj as PenSize;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when tags match, regardless of which instance carries them.
    /// </summary>
    public bool Equals(PenSize obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Routes object equality through the typed overload after an as cast.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      PenSize a = obj as PenSize;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Background behind the ink: a white board, a black board, or Off (transparent, tag 2).
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class WhiteboardMode : IEquatable<WhiteboardMode>, IStructuralEquatable, IComparable<WhiteboardMode>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// White 0, Black 1, Off 2. These numbers are the values of Tag, the hash codes and the sort
    /// order.
    /// </summary>
    public static class Tags
    {
      public const int White = 0;
      public const int Black = 1;
      public const int Off = 2;
    }
    /// <summary>
    /// Only state of a WhiteboardMode, set once by the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Three cached instances, one per background, built at type initialisation and returned by the
    /// static properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WhiteboardMode _unique_White = new WhiteboardMode(Tags.White);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WhiteboardMode _unique_Black = new WhiteboardMode(Tags.Black);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WhiteboardMode _unique_Off = new WhiteboardMode(Tags.Off);
    /// <summary>
    /// Internal and unchecked. Equality still works for instances built here because only tags are
    /// compared.
    /// </summary>
    [DebuggerNonUserCode]
    internal WhiteboardMode(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static WhiteboardMode White
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_White;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsWhite
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.White;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static WhiteboardMode Black
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Black;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBlack
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Black;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static WhiteboardMode Off
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Off;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsOff
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Off;
    }
    /// <summary>
    /// Raw tag, 0 to 2 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WhiteboardMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<WhiteboardMode, string>, Unit, string, string, WhiteboardMode>("%+A")).Invoke(this);
    /// <summary>
    /// Orders by tag. Worked: White (0) against Off (2) returns -2, and Off against Black (1)
    /// returns 1. A null argument gives 1.
    /// </summary>
    public int CompareTo(WhiteboardMode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The cast throws for non-WhiteboardMode arguments; null compares as smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((WhiteboardMode)obj);
    /// <summary>
    /// The comparer is ignored, as for every data-free union here.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) => CompareTo((WhiteboardMode)obj);
    /// <summary>
    /// Hash is the tag (White 0, Black 1, Off 2); the comparer is unused.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null and other types, otherwise tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        WhiteboardMode a = obj as WhiteboardMode;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when the tags match.
    /// </summary>
    public bool Equals(WhiteboardMode obj)
    {
      if (this != null)
      {
        if (obj != null) return _tag == obj._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Object equality through the typed overload after an as cast.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      WhiteboardMode a = obj as WhiteboardMode;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Whether a screenshot asks for a file name or goes straight to the preset folder.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class SaveScreenShotMode : IEquatable<SaveScreenShotMode>, IStructuralEquatable, IComparable<SaveScreenShotMode>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Ask 0 and PresetFolder 1. With only two tags, CompareTo between two non-null values can only
    /// return -1, 0 or 1.
    /// </summary>
    public static class Tags
    {
      public const int Ask = 0;
      public const int PresetFolder = 1;
    }
    /// <summary>
    /// Only state of a SaveScreenShotMode, set by the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Two cached instances, returned by the Ask and PresetFolder properties on every read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly SaveScreenShotMode _unique_Ask = new SaveScreenShotMode(Tags.Ask);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly SaveScreenShotMode _unique_PresetFolder = new SaveScreenShotMode(Tags.PresetFolder);
    /// <summary>
    /// Internal and unchecked. Equality is by tag, so an instance made here equals the cached case
    /// with the same tag.
    /// </summary>
    [DebuggerNonUserCode]
    internal SaveScreenShotMode(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static SaveScreenShotMode Ask
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Ask;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAsk
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.Ask;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static SaveScreenShotMode PresetFolder
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_PresetFolder;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPresetFolder
    {
      [DebuggerNonUserCode]
      get => Tag == Tags.PresetFolder;
    }
    /// <summary>
    /// Raw tag, 0 or 1 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SaveScreenShotMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<SaveScreenShotMode, string>, Unit, string, string, SaveScreenShotMode>("%+A")).Invoke(this);
    /// <summary>
    /// Worked: Ask (0) against PresetFolder (1) returns -1 and the reverse returns 1. A null
    /// argument gives 1.
    /// </summary>
    public int CompareTo(SaveScreenShotMode obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The cast throws for other types; null compares as smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((SaveScreenShotMode)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((SaveScreenShotMode)obj);
    /// <summary>
    /// Hash is 0 for Ask and 1 for PresetFolder.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null and other types, otherwise tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        SaveScreenShotMode a = obj as SaveScreenShotMode;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal exactly when the tags match.
    /// </summary>
    public bool Equals(SaveScreenShotMode obj)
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
      SaveScreenShotMode a = obj as SaveScreenShotMode;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// An ink colour as red, green and blue bytes.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Color : IEquatable<Color>, IStructuralEquatable, IComparable<Color>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The channel fields are internal and not readonly. The constructor is their only writer
    /// shown, and the Red, Green and Blue properties only read them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte _red;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte _green;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal byte _blue;
    /// <summary>
    /// Takes channels in red, green, blue order. The byte parameters already bound each channel to
    /// 0..255, so the constructor checks nothing.
    /// </summary>
    public Color(byte red, byte green, byte blue)
    {
      this._red = red;
      this._green = green;
      this._blue = blue;
    }
    /// <summary>
    /// Field index 0 makes Red the first record field, and it is also the first channel CompareTo
    /// examines.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public byte Red
    {
      get => this._red;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public byte Green
    {
      get => this._green;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public byte Blue
    {
      get => this._blue;
    }
    /// <summary>
    /// F# %A formatting prints the record with its field names and values, rebuilt on every call.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Color, string>, Unit, string, string, Color>("%+A")).Invoke(this);
    /// <summary>
    /// Typed comparison routed through F#'s generic comparer, so it orders exactly as the object
    /// overloads do.
    /// </summary>
    public int CompareTo(Color obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// Object comparison. The cast inside throws InvalidCastException for a non-Color argument,
    /// while null gives 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((Color)obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// Lexicographic over red, then green, then blue: the first unequal channel decides. Worked:
    /// (10, 200, 0) against (20, 0, 0) stops at red, where 10 is below 20, and returns a negative
    /// number even though green is much larger. Only when all three channels match does it return
    /// 0.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast throws InvalidCastException when obj is not a Color, so mixed-type collections
      // cannot be sorted through this method.
      Color b = (Color)obj;
      if (this == null) return b == null ? 0 : -1;
      if (b == null) return 1;
      int c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<byte>(comp, _red, b._red);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<byte>(comp, _green, b._green);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<byte>(comp, _blue, b._blue);
      if (c != 0) return c;
      return 0;
    }
    /// <summary>
    /// Folds blue, then green, then red into one int. Each step adds the channel's hash to the
    /// running value shifted left by 6 plus the running value shifted right by 2, then adds a fixed
    /// constant. Worked: num starts at 0, so after blue it is the constant plus blue's hash, and
    /// green and red then mix that in. The &gt;&gt; on an int keeps the sign, and the sums wrap in
    /// C#'s default unchecked context.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null) return 0;
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte>(comp, _blue) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte>(comp, _green) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<byte>(comp, _red) + ((num << 6) + (num >> 2)));
      return num;
    }
    /// <summary>
    /// Plain override using F#'s generic equality comparer, so it matches the structural overload.
    /// </summary>
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Structural equality with the given comparer, channel by channel in red, green, blue order.
    /// The &amp;&amp; chain stops at the first mismatch, and a non-Color argument gives false.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null) return obj == null;
      Color b = obj as Color;
      if (b == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte>(comp, _red, b._red) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte>(comp, _green, b._green) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<byte>(comp, _blue, b._blue);
    }
    /// <summary>
    /// ER equality on bytes is plain value equality. Two separate Color objects holding the same
    /// three channels are therefore equal and, by the fold above, hash alike.
    /// </summary>
    public bool Equals(Color obj)
    {
      if (this == null) return obj == null;
      if (obj == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte>(_red, obj._red) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte>(_green, obj._green) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<byte>(_blue, obj._blue);
    }
    /// <summary>
    /// Object equality through the typed overload after an as cast.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      Color b = obj as Color;
      if (b != null) return Equals(b);
      else return false;
    }
  }

  /// <summary>
  /// A single Color with all three channels at 0, created at module initialisation. The black
  /// property returns this same object on every read.
  /// </summary>
  [DebuggerBrowsable(DebuggerBrowsableState.Never)]
  internal static readonly Color _black = new Color(0, 0, 0);
  /// <summary>
  /// Shared instance, so both reference and value comparison match it. Any other Color with
  /// channels 0, 0, 0 equals it only by value.
  /// </summary>
  public static Color black
  {
    get => _black;
  }

  /// <summary>
  /// What the update notice shows: the running version, the newest version and the download link.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UpdateScreenInfo : IEquatable<UpdateScreenInfo>, IStructuralEquatable, IComparable<UpdateScreenInfo>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Three plain strings set once by the constructor. None is parsed or validated, and a null
    /// argument is stored as it is.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _currentVersion;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _latestVersion;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _downloadLink;
    /// <summary>
    /// Stores the arguments in the order current version, latest version, download link, matching
    /// field indices 0 to 2.
    /// </summary>
    public UpdateScreenInfo(string currentVersion, string latestVersion, string downloadLink)
    {
      this._currentVersion = currentVersion;
      this._latestVersion = latestVersion;
      this._downloadLink = downloadLink;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string currentVersion
    {
      get => this._currentVersion;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string latestVersion
    {
      get => this._latestVersion;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string downloadLink
    {
      get => this._downloadLink;
    }
    /// <summary>
    /// F# %A record formatting with field names, rebuilt per call.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<UpdateScreenInfo, string>, Unit, string, string, UpdateScreenInfo>("%+A")).Invoke(this);
    /// <summary>
    /// Typed comparison through F#'s generic comparer.
    /// </summary>
    public int CompareTo(UpdateScreenInfo obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((UpdateScreenInfo)obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// Orders by currentVersion, then latestVersion, then downloadLink. Strings compare ordinally,
    /// character by character, so version texts do not order as numbers: "10.0" sorts before "9.0"
    /// because the character 1 is below 9. This ordering sorts records but says nothing about which
    /// version is newer.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast throws InvalidCastException for an argument that is not an UpdateScreenInfo.
      UpdateScreenInfo b = (UpdateScreenInfo)obj;
      if (this == null) return b == null ? 0 : -1;
      if (b == null) return 1;
      int c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, _currentVersion, b._currentVersion);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, _latestVersion, b._latestVersion);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, _downloadLink, b._downloadLink);
      if (c != 0) return c;
      return 0;
    }
    /// <summary>
    /// Same folding as Color, running from downloadLink back to currentVersion, so the last field
    /// is mixed in first. F# generic hashing gives a null string a hash instead of throwing.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null) return 0;
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _downloadLink) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _latestVersion) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _currentVersion) + ((num << 6) + (num >> 2)));
      return num;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Field-by-field equality with the comparer; the &amp;&amp; chain stops at the first differing
    /// string.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null) return obj == null;
      UpdateScreenInfo b = obj as UpdateScreenInfo;
      if (b == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, _currentVersion, b._currentVersion) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, _latestVersion, b._latestVersion) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, _downloadLink, b._downloadLink);
    }
    /// <summary>
    /// ER string equality is ordinal value equality. Two nulls count as equal, a null against a
    /// string as unequal, and a difference only in letter case still makes the fields unequal.
    /// </summary>
    public bool Equals(UpdateScreenInfo obj)
    {
      if (this == null) return obj == null;
      if (obj == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(_currentVersion, obj._currentVersion) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(_latestVersion, obj._latestVersion) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(_downloadLink, obj._downloadLink);
    }
    public sealed override bool Equals(object obj)
    {
      UpdateScreenInfo b = obj as UpdateScreenInfo;
      if (b != null) return Equals(b);
      else return false;
    }
  }

  /// <summary>
  /// The kind of licence an activation returns.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class LicenceType : IEquatable<LicenceType>, IStructuralEquatable, IComparable<LicenceType>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Personal 0, Acedemic 1, Business 2. The cached instances and Is properties below spell these
    /// numbers as literals instead of using the constants, so any renumbering has to be made in
    /// both places.
    /// </summary>
    public static class Tags
    {
      public const int Personal = 0;
      public const int Acedemic = 1;
      public const int Business = 2;
    }
    /// <summary>
    /// Only state of a LicenceType, used for equality, hashing and ordering.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Three cached instances, built with literal tags 0, 1 and 2.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LicenceType _unique_Personal = new LicenceType(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LicenceType _unique_Acedemic = new LicenceType(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LicenceType _unique_Business = new LicenceType(2);
    /// <summary>
    /// Internal and unchecked. Equality is by tag, so any instance with tag 2 equals Business.
    /// </summary>
    [DebuggerNonUserCode]
    internal LicenceType(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static LicenceType Personal
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Personal;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPersonal
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static LicenceType Acedemic
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Acedemic;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsAcedemic
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static LicenceType Business
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_Business;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsBusiness
    {
      [DebuggerNonUserCode]
      get => Tag == 2;
    }
    /// <summary>
    /// Raw tag, 0 to 2 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicenceType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicenceType, string>, Unit, string, string, LicenceType>("%+A")).Invoke(this);
    /// <summary>
    /// Orders by tag. Worked: Business (2) against Personal (0) returns 2, and Acedemic (1) against
    /// Business returns -1. A null argument gives 1.
    /// </summary>
    public int CompareTo(LicenceType obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The cast throws for other types; null compares as smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((LicenceType)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((LicenceType)obj);
    /// <summary>
    /// Hash is the tag, so Acedemic hashes to 1. LicenceInfo's hash mixes in this number.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null and other types, otherwise tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        LicenceType a = obj as LicenceType;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when the tags match.
    /// </summary>
    public bool Equals(LicenceType obj)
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
      LicenceType a = obj as LicenceType;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// The licence details an activation returns, with the signature stored beside them.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class LicenceInfo : IEquatable<LicenceInfo>, IStructuralEquatable, IComparable<LicenceInfo>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// The licence kind, whose tag drives LicenceInfo's ordering before any string is looked at.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal LicenceType _licenceType;
    /// <summary>
    /// Name and signature are stored as plain strings. Nothing in this type checks the signature
    /// against the other fields.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _licenceeName;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _signature;
    /// <summary>
    /// Stores the three values unchanged, with no null checks.
    /// </summary>
    public LicenceInfo(LicenceType licenceType, string licenceeName, string signature)
    {
      this._licenceType = licenceType;
      this._licenceeName = licenceeName;
      this._signature = signature;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public LicenceType licenceType
    {
      get => this._licenceType;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public string licenceeName
    {
      get => this._licenceeName;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string signature
    {
      get => this._signature;
    }
    /// <summary>
    /// F# %A record formatting, which includes the signature text in its output.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicenceInfo, string>, Unit, string, string, LicenceInfo>("%+A")).Invoke(this);
    /// <summary>
    /// Typed comparison through F#'s generic comparer.
    /// </summary>
    public int CompareTo(LicenceInfo obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
    public int CompareTo(object obj) => CompareTo((LicenceInfo)obj, LanguagePrimitives.GenericComparer);
    /// <summary>
    /// Orders by licence kind first, through LicenceType's tag comparison, then by licenceeName,
    /// then by signature, both compared ordinally. Worked: a Personal licence (tag 0) sorts before
    /// a Business one (tag 2) whatever the names. Two Personal licences fall through to the name
    /// comparison.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
      // The cast throws for an argument that is not a LicenceInfo.
      LicenceInfo b = (LicenceInfo)obj;
      if (this == null) return b == null ? 0 : -1;
      if (b == null) return 1;
      int c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<LicenceType>(comp, _licenceType, b._licenceType);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, _licenceeName, b._licenceeName);
      if (c != 0) return c;
      c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<string>(comp, _signature, b._signature);
      if (c != 0) return c;
      return 0;
    }
    /// <summary>
    /// Folds signature, then licenceeName, then the licence kind's hash, which is its tag. It uses
    /// the same shift-and-add step as Color.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null) return 0;
      int num = 0;
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _signature) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, _licenceeName) + ((num << 6) + (num >> 2)));
      num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LicenceType>(comp, _licenceType) + ((num << 6) + (num >> 2)));
      return num;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Equal when kind, name and signature all match under the comparer. The kind test goes through
    /// LicenceType's tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this == null) return obj == null;
      LicenceInfo b = obj as LicenceInfo;
      if (b == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LicenceType>(comp, _licenceType, b._licenceType) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, _licenceeName, b._licenceeName) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, _signature, b._signature);
    }
    /// <summary>
    /// Typed equality. The kind is compared first and the strings ordinally, stopping at the first
    /// mismatch.
    /// </summary>
    public bool Equals(LicenceInfo obj)
    {
      if (this == null) return obj == null;
      if (obj == null) return false;
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<LicenceType>(_licenceType, obj._licenceType) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(_licenceeName, obj._licenceeName) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(_signature, obj._signature);
    }
    public sealed override bool Equals(object obj)
    {
      LicenceInfo b = obj as LicenceInfo;
      if (b != null) return Equals(b);
      else return false;
    }
  }

  /// <summary>
  /// Whether a licence is active, and its details when it is.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class LicencingStatus : IEquatable<LicencingStatus>, IStructuralEquatable
  {
    /// <summary>
    /// NotLicenced 0 and Licenced 1. The tag tells which subclass an instance is, and the members
    /// below cast to Licenced only after checking it.
    /// </summary>
    public static class Tags
    {
      public const int NotLicenced = 0;
      public const int Licenced = 1;
    }
    /// <summary>
    /// Tag set by the constructor; the Licenced subclass passes 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// NotLicenced carries no data, so one cached instance serves. Licenced values are allocated
    /// afresh by NewLicenced.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly LicencingStatus _unique_NotLicenced = new LicencingStatus(0);
    /// <summary>
    /// Internal base constructor. Licenced derives from this class and calls it with tag 1.
    /// </summary>
    [DebuggerNonUserCode]
    internal LicencingStatus(int _tag) => this._tag = _tag;
    /// <summary>
    /// Returns the cached NotLicenced instance every time.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static LicencingStatus NotLicenced
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_NotLicenced;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNotLicenced
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    /// <summary>
    /// Each call allocates a new Licenced wrapping the given details; a null LicenceInfo is stored
    /// as given.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static LicencingStatus NewLicenced(LicenceInfo item) => new Licenced(item);
    /// <summary>
    /// Tag test. When it is true the value can be cast to Licenced to read Item.
    /// </summary>
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsLicenced
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    /// <summary>
    /// The data-carrying case: it holds one LicenceInfo, readable through Item.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Licenced : LicencingStatus
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly LicenceInfo item;
      [DebuggerNonUserCode]
      internal Licenced(LicenceInfo item) : base(1)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public LicenceInfo Item
      {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicencingStatus, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicencingStatus, string>, Unit, string, string, LicencingStatus>("%+A")).Invoke(this);
    /// <summary>
    /// NotLicenced hashes to its tag, 0. A Licenced value seeds the fold with 1, its tag, and mixes
    /// in the LicenceInfo hash once. The result is the constant plus that hash plus 64, since 1
    /// &lt;&lt; 6 is 64 and 1 &gt;&gt; 2 is 0.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null) return 0;
      switch (Tag)
      {
        case 1:
        {
          Licenced a = (Licenced)this;
          int num = 1;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LicenceInfo>(comp, a.item) + ((num << 6) + (num >> 2)));
          return num;
        }
        default:
          return _tag;
      }
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Tags are compared first, so the casts to Licenced run only when both sides are Licenced.
    /// Then the LicenceInfo fields decide, which makes two separately created Licenced values with
    /// matching details equal. Two NotLicenced values are equal on tag alone.
    /// </summary>
    public bool Equals(object other, IEqualityComparer comp)
    {
      LicencingStatus obj = other as LicencingStatus;
      if (this == null) return obj == null;
      if (obj == null || _tag != obj._tag) return false;
      switch (Tag)
      {
        case 1:
        {
          Licenced a = (Licenced)this;
          Licenced b = (Licenced)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LicenceInfo>(comp, a.item, b.item);
        }
        default:
          return true;
      }
    }
    /// <summary>
    /// Typed equality with the same order of checks, using ER equality on the payload.
    /// </summary>
    public bool Equals(LicencingStatus obj)
    {
      if (this == null) return obj == null;
      if (obj == null || _tag != obj._tag) return false;
      switch (Tag)
      {
        case 1:
        {
          Licenced a = (Licenced)this;
          Licenced b = (Licenced)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<LicenceInfo>(a.item, b.item);
        }
        default:
          return true;
      }
    }
    /// <summary>
    /// Object equality via the typed overload after an as cast. This type implements no
    /// IComparable, so it offers equality but no ordering.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      LicencingStatus a = obj as LicencingStatus;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Why an activation was refused.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class ActivationFailure : IEquatable<ActivationFailure>, IStructuralEquatable, IComparable<ActivationFailure>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Four failure kinds numbered 0 to 3. These numbers are the hash codes and the sort order.
    /// </summary>
    public static class Tags
    {
      public const int NetworkError = 0;
      public const int ResponseCouldNotBeParsed = 1;
      public const int InvalidCode = 2;
      public const int TooManyDevices = 3;
    }
    /// <summary>
    /// Only state of an ActivationFailure.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Four cached instances built with literal tags 0 to 3. A renumbered constant must also be
    /// changed here and in the Is properties.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ActivationFailure _unique_NetworkError = new ActivationFailure(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ActivationFailure _unique_ResponseCouldNotBeParsed = new ActivationFailure(1);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ActivationFailure _unique_InvalidCode = new ActivationFailure(2);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ActivationFailure _unique_TooManyDevices = new ActivationFailure(3);
    /// <summary>
    /// Internal and unchecked; equality is by tag.
    /// </summary>
    [DebuggerNonUserCode]
    internal ActivationFailure(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ActivationFailure NetworkError
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_NetworkError;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNetworkError
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ActivationFailure ResponseCouldNotBeParsed
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_ResponseCouldNotBeParsed;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsResponseCouldNotBeParsed
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ActivationFailure InvalidCode
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get => _unique_InvalidCode;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsInvalidCode
    {
      [DebuggerNonUserCode]
      get => Tag == 2;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static ActivationFailure TooManyDevices
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get => _unique_TooManyDevices;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsTooManyDevices
    {
      [DebuggerNonUserCode]
      get => Tag == 3;
    }
    /// <summary>
    /// Raw tag, 0 to 3 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivationFailure, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivationFailure, string>, Unit, string, string, ActivationFailure>("%+A")).Invoke(this);
    /// <summary>
    /// Orders by tag. Worked: TooManyDevices (3) against NetworkError (0) returns 3, and
    /// InvalidCode (2) against TooManyDevices returns -1. A null argument gives 1.
    /// </summary>
    public int CompareTo(ActivationFailure obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    /// <summary>
    /// The cast throws for other types; null compares as smaller.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((ActivationFailure)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((ActivationFailure)obj);
    /// <summary>
    /// Hash is the tag, so NetworkError hashes to 0. ActivationResult's hash builds on this value.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null and other types, otherwise tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        ActivationFailure a = obj as ActivationFailure;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when the tags match.
    /// </summary>
    public bool Equals(ActivationFailure obj)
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
      ActivationFailure a = obj as ActivationFailure;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// The outcome of one activation request.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class ActivationResult : IEquatable<ActivationResult>, IStructuralEquatable
  {
    /// <summary>
    /// Success 0 and Failure 1. Both cases carry data, so neither has a cached instance.
    /// </summary>
    public static class Tags
    {
      public const int Success = 0;
      public const int Failure = 1;
    }
    /// <summary>
    /// Tag set through the base constructor by the two subclasses.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Internal base constructor. Success passes 0 and Failure passes 1.
    /// </summary>
    [DebuggerNonUserCode]
    internal ActivationResult(int _tag) => this._tag = _tag;
    /// <summary>
    /// Allocates a new Success on each call. The LicenceInfo is stored as given, null included.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ActivationResult NewSuccess(LicenceInfo item) => new Success(item);
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsSuccess
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    /// <summary>
    /// Allocates a new Failure. The particular reason lives in Item, while this object's own tag is
    /// 1 for every failure.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ActivationResult NewFailure(ActivationFailure item) => new Failure(item);
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFailure
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
      [DebuggerNonUserCode]
      get => _tag;
    }
    /// <summary>
    /// Success case: its Item is the LicenceInfo of a successful activation.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Success : ActivationResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly LicenceInfo item;
      [DebuggerNonUserCode]
      internal Success(LicenceInfo item) : base(0)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [DebuggerNonUserCode]
      public LicenceInfo Item
      {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    /// <summary>
    /// Failure case: its Item is one of the four ActivationFailure cases.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed class Failure : ActivationResult
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly ActivationFailure item;
      [DebuggerNonUserCode]
      internal Failure(ActivationFailure item) : base(1)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [DebuggerNonUserCode]
      public ActivationFailure Item
      {
        [DebuggerNonUserCode]
        get => item;
      }
    }
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivationResult, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ActivationResult, string>, Unit, string, string, ActivationResult>("%+A")).Invoke(this);
    /// <summary>
    /// Seeds the fold with the tag and mixes in the payload hash. Worked: a Failure holding
    /// NetworkError, whose hash is 0, comes to the constant plus 64, because num starts at 1, 1
    /// &lt;&lt; 6 is 64 and 1 &gt;&gt; 2 is 0. A Success starts at 0, so its hash is the constant
    /// plus the LicenceInfo hash.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this == null) return 0;
      switch (Tag)
      {
        case 0:
        {
          Success a = (Success)this;
          int num = 0;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<LicenceInfo>(comp, a.item) + ((num << 6) + (num >> 2)));
          return num;
        }
        case 1:
        {
          Failure a = (Failure)this;
          int num = 1;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ActivationFailure>(comp, a.item) + ((num << 6) + (num >> 2)));
          return num;
        }
        default:
          return _tag;
      }
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// Tags must match before either cast, so a Success never meets a Failure in the casts. Then
    /// the payloads are compared with the given comparer.
    /// </summary>
    public bool Equals(object other, IEqualityComparer comp)
    {
      ActivationResult obj = other as ActivationResult;
      if (this == null) return obj == null;
      if (obj == null || _tag != obj._tag) return false;
      switch (Tag)
      {
        case 0:
        {
          Success a = (Success)this;
          Success b = (Success)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<LicenceInfo>(comp, a.item, b.item);
        }
        case 1:
        {
          Failure a = (Failure)this;
          Failure b = (Failure)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ActivationFailure>(comp, a.item, b.item);
        }
        default:
          return true;
      }
    }
    /// <summary>
    /// Typed equality, with the same checks and ER equality on the payload. Like LicencingStatus,
    /// this type has no ordering interfaces.
    /// </summary>
    public bool Equals(ActivationResult obj)
    {
      if (this == null) return obj == null;
      if (obj == null || _tag != obj._tag) return false;
      switch (Tag)
      {
        case 0:
        {
          Success a = (Success)this;
          Success b = (Success)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<LicenceInfo>(a.item, b.item);
        }
        case 1:
        {
          Failure a = (Failure)this;
          Failure b = (Failure)obj;
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ActivationFailure>(a.item, b.item);
        }
        default:
          return true;
      }
    }
    public sealed override bool Equals(object obj)
    {
      ActivationResult a = obj as ActivationResult;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Deactivation progress; while Deactivating (tag 1) the deactivate button is disabled.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class DeactivationState : IEquatable<DeactivationState>, IStructuralEquatable, IComparable<DeactivationState>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Idle 0 and Deactivating 1, the only two states this type defines.
    /// </summary>
    public static class Tags
    {
      public const int Idle = 0;
      public const int Deactivating = 1;
    }
    /// <summary>
    /// Only state of a DeactivationState.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Two cached instances built with literal tags 0 and 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DeactivationState _unique_Idle = new DeactivationState(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DeactivationState _unique_Deactivating = new DeactivationState(1);
    /// <summary>
    /// Internal and unchecked; equality is by tag.
    /// </summary>
    [DebuggerNonUserCode]
    internal DeactivationState(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DeactivationState Idle
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_Idle;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsIdle
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DeactivationState Deactivating
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_Deactivating;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDeactivating
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
    }
    /// <summary>
    /// Raw tag, 0 or 1 for the cached instances.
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DeactivationState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DeactivationState, string>, Unit, string, string, DeactivationState>("%+A")).Invoke(this);
    /// <summary>
    /// Worked: Idle (0) against Deactivating (1) returns -1, and the reverse returns 1. A null
    /// argument gives 1.
    /// </summary>
    public int CompareTo(DeactivationState obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    public int CompareTo(object obj) => CompareTo((DeactivationState)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((DeactivationState)obj);
    /// <summary>
    /// Hash is 0 for Idle and 1 for Deactivating.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    /// <summary>
    /// False for null and other types, otherwise tag equality.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        DeactivationState a = obj as DeactivationState;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when the tags match.
    /// </summary>
    public bool Equals(DeactivationState obj)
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
      DeactivationState a = obj as DeactivationState;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// Why a deactivation failed: tag 0 is a network error, any other case a deactivation error.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class DeactivationFailure : IEquatable<DeactivationFailure>, IStructuralEquatable, IComparable<DeactivationFailure>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// NetworkError 0 and DeactivationError 1. These are the values that appear as the Error side
    /// of the function in SettingsViewModel.DeactivateClick.
    /// </summary>
    public static class Tags
    {
      public const int NetworkError = 0;
      public const int DeactivationError = 1;
    }
    /// <summary>
    /// Only state of a DeactivationFailure.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    /// <summary>
    /// Two cached instances built with literal tags 0 and 1.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DeactivationFailure _unique_NetworkError = new DeactivationFailure(0);
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly DeactivationFailure _unique_DeactivationError = new DeactivationFailure(1);
    /// <summary>
    /// Internal and unchecked; equality is by tag.
    /// </summary>
    [DebuggerNonUserCode]
    internal DeactivationFailure(int _tag) => this._tag = _tag;
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static DeactivationFailure NetworkError
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      get => _unique_NetworkError;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsNetworkError
    {
      [DebuggerNonUserCode]
      get => Tag == 0;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static DeactivationFailure DeactivationError
    {
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      get => _unique_DeactivationError;
    }
    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsDeactivationError
    {
      [DebuggerNonUserCode]
      get => Tag == 1;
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
    internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DeactivationFailure, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<DeactivationFailure, string>, Unit, string, string, DeactivationFailure>("%+A")).Invoke(this);
    /// <summary>
    /// Worked: DeactivationError (1) against NetworkError (0) returns 1. A null argument gives 1.
    /// </summary>
    public int CompareTo(DeactivationFailure obj)
    {
      if (this != null)
      {
        if (obj != null)
        {
          int a = _tag;
          int b = obj._tag;
          if (a == b) return 0;
          return a - b;
        }
        else return 1;
      }
      else if (obj != null) return -1;
      else return 0;
    }
    public int CompareTo(object obj) => CompareTo((DeactivationFailure)obj);
    public int CompareTo(object obj, IComparer comp) => CompareTo((DeactivationFailure)obj);
    /// <summary>
    /// Hash is 0 for NetworkError and 1 for DeactivationError.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
      if (this != null) return _tag;
      return 0;
    }
    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    public bool Equals(object obj, IEqualityComparer comp)
    {
      if (this != null)
      {
        DeactivationFailure a = obj as DeactivationFailure;
        if (a != null) return _tag == a._tag;
        else return false;
      }
      return obj == null;
    }
    /// <summary>
    /// Equal when the tags match.
    /// </summary>
    public bool Equals(DeactivationFailure obj)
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
      DeactivationFailure a = obj as DeactivationFailure;
      if (a != null) return Equals(a);
      else return false;
    }
  }

  /// <summary>
  /// The toolbar's state and events, shared by the toolbar, the ink windows, the side windows and
  /// the start-up code. BehaviorSubjects hold a current value that is read through Value; Subjects
  /// only carry events. debug is a plain flag fixed at start-up.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class ToolsViewModel
  {
    /// <summary>
    /// The record declares no equality members, so two ToolsViewModel objects are equal only when
    /// they are the same object. The debug flag is a plain bool copied in at construction and
    /// exposed without a setter.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool _debug;
    /// <summary>
    /// SystemLang and Lang are separate subjects from separate arguments. A push to one reaches the
    /// other only through some subscriber that forwards it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Lang> _systemLang;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Lang> _lang;
    /// <summary>
    /// Visible and InkVisible are independent bool BehaviorSubjects, each keeping its own latest
    /// value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _visible;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _inkVisible;
    /// <summary>
    /// A Unit signal with no stored value, unlike InkVisible above it, so late subscribers get
    /// nothing from earlier pushes.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _inkVisibleDown;
    /// <summary>
    /// Current tool. As a BehaviorSubject it gives a late subscriber the tool already chosen, and
    /// Value reads it synchronously.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<BrushMode> _brushMode;
    /// <summary>
    /// Seven PenSize subjects in all: a general one plus one each for text, highlighter, line,
    /// arrow, ellipse and rectangle. Each keeps its own value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _penSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _textSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _highlighterSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _lineSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _arrowSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _ellipseSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<PenSize> _rectangleSize;
    /// <summary>
    /// Both click subjects carry Unit, so a click says nothing about the size it should lead to.
    /// Any size change has to be pushed into a size subject separately.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _penSizeIncreasedClick;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _penSizeDecreaseClick;
    /// <summary>
    /// Current ink colour. Reading Value on a BehaviorSubject after it has been disposed throws.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Color> _currentColor;
    /// <summary>
    /// Four colours held as one immutable tuple, so changing any one of them means pushing a whole
    /// new tuple.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Color, Color, Color, Color>> _colorPallet;
    /// <summary>
    /// Four separate Unit click subjects numbered 1 to 4; none of them carries a colour.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _miniColorPallet1Clicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _miniColorPallet2Clicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _miniColorPallet3Clicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _miniColorPallet4Clicked;
    /// <summary>
    /// Two bool flags, each its own BehaviorSubject.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _expandedColors;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _extendedPenMenu;
    /// <summary>
    /// Current background as a WhiteboardMode value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<WhiteboardMode> _whiteboardMode;
    /// <summary>
    /// Unit signal; the screenshot itself is not carried here.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _takeScreenshotClicked;
    /// <summary>
    /// Error text travels as a string event and is not retained, so only current subscribers see
    /// it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<string> _screenShotError;
    /// <summary>
    /// Each event is an F# function from FileStream to unit. A subscriber receives this callback
    /// and may invoke it with a stream. The type says nothing about who opens or closes that
    /// stream.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<FSharpFunc<FileStream, Unit>> _getScreenShotSaveStream;
    /// <summary>
    /// Undo and clear are bare Unit signals.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _undoClicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _clearClicked;
    /// <summary>
    /// Optional int pair. F# represents None as null, so Value can be null and must be tested,
    /// against null or with the option's IsSome helper, before its inner Value is read.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<Tuple<int, int>>> _startUpPosition;
    /// <summary>
    /// Same shape as StartUpPosition but a separate subject, so the two positions can differ.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<Tuple<int, int>>> _windowPosition;
    /// <summary>
    /// isPro and HideProTools are independent bool subjects; nothing here ties one to the other.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _isPro;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _hideProTools;
    /// <summary>
    /// QuitClicked, AboutToQuit and Quitting are three distinct Unit subjects. Any order among them
    /// comes from the code that pushes them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _quitClicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _aboutToQuit;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _quitting;
    /// <summary>
    /// Focus, ToolbarClicked, PenStrokeCompleted and ScreenLayoutChanged are further Unit signals
    /// with no stored state.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _focus;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _toolbarClicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _penStrokeCompleted;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _screenLayoutChanged;
    /// <summary>
    /// Unlike the other signals, each event here carries a bool.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<bool> _inkWindowPressed;
    /// <summary>
    /// Each event carries one UpdateScreenInfo. Being a plain Subject, an event pushed before
    /// anyone subscribes is lost.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<UpdateScreenInfo> _showUpdateScreen;
    /// <summary>
    /// Four bool BehaviorSubjects, one per shape tool, each holding its own latest value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _lineToolTipShown;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _ellipseToolTipShown;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _rectangleToolTipShown;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _arrowToolTipShown;
    /// <summary>
    /// Stores each of the 47 arguments unchanged in parameter order, with no null checks. The
    /// record shares the subjects rather than copying them, so completing or disposing a subject
    /// through one holder ends it for every subscriber.
    /// </summary>
    public ToolsViewModel(bool debug, BehaviorSubject<Lang> systemLang, BehaviorSubject<Lang> lang, BehaviorSubject<bool> visible, BehaviorSubject<bool> inkVisible, Subject<Unit> inkVisibleDown, BehaviorSubject<BrushMode> brushMode, BehaviorSubject<PenSize> penSize, BehaviorSubject<PenSize> textSize, BehaviorSubject<PenSize> highlighterSize, BehaviorSubject<PenSize> lineSize, BehaviorSubject<PenSize> arrowSize, BehaviorSubject<PenSize> ellipseSize, BehaviorSubject<PenSize> rectangleSize, Subject<Unit> penSizeIncreasedClick, Subject<Unit> penSizeDecreaseClick, BehaviorSubject<Color> currentColor, BehaviorSubject<Tuple<Color, Color, Color, Color>> colorPallet, Subject<Unit> miniColorPallet1Clicked, Subject<Unit> miniColorPallet2Clicked, Subject<Unit> miniColorPallet3Clicked, Subject<Unit> miniColorPallet4Clicked, BehaviorSubject<bool> expandedColors, BehaviorSubject<bool> extendedPenMenu, BehaviorSubject<WhiteboardMode> whiteboardMode, Subject<Unit> takeScreenshotClicked, Subject<string> screenShotError, Subject<FSharpFunc<FileStream, Unit>> getScreenShotSaveStream, Subject<Unit> undoClicked, Subject<Unit> clearClicked, BehaviorSubject<FSharpOption<Tuple<int, int>>> startUpPosition, BehaviorSubject<FSharpOption<Tuple<int, int>>> windowPosition, BehaviorSubject<bool> isPro, BehaviorSubject<bool> hideProTools, Subject<Unit> quitClicked, Subject<Unit> aboutToQuit, Subject<Unit> quitting, Subject<Unit> focus, Subject<Unit> toolbarClicked, Subject<Unit> penStrokeCompleted, Subject<Unit> screenLayoutChanged, Subject<bool> inkWindowPressed, Subject<UpdateScreenInfo> showUpdateScreen, BehaviorSubject<bool> lineToolTipShown, BehaviorSubject<bool> ellipseToolTipShown, BehaviorSubject<bool> rectangleToolTipShown, BehaviorSubject<bool> arrowToolTipShown)
    {
      this._debug = debug;
      this._systemLang = systemLang;
      this._lang = lang;
      this._visible = visible;
      this._inkVisible = inkVisible;
      this._inkVisibleDown = inkVisibleDown;
      this._brushMode = brushMode;
      this._penSize = penSize;
      this._textSize = textSize;
      this._highlighterSize = highlighterSize;
      this._lineSize = lineSize;
      this._arrowSize = arrowSize;
      this._ellipseSize = ellipseSize;
      this._rectangleSize = rectangleSize;
      this._penSizeIncreasedClick = penSizeIncreasedClick;
      this._penSizeDecreaseClick = penSizeDecreaseClick;
      this._currentColor = currentColor;
      this._colorPallet = colorPallet;
      this._miniColorPallet1Clicked = miniColorPallet1Clicked;
      this._miniColorPallet2Clicked = miniColorPallet2Clicked;
      this._miniColorPallet3Clicked = miniColorPallet3Clicked;
      this._miniColorPallet4Clicked = miniColorPallet4Clicked;
      this._expandedColors = expandedColors;
      this._extendedPenMenu = extendedPenMenu;
      this._whiteboardMode = whiteboardMode;
      this._takeScreenshotClicked = takeScreenshotClicked;
      this._screenShotError = screenShotError;
      this._getScreenShotSaveStream = getScreenShotSaveStream;
      this._undoClicked = undoClicked;
      this._clearClicked = clearClicked;
      this._startUpPosition = startUpPosition;
      this._windowPosition = windowPosition;
      this._isPro = isPro;
      this._hideProTools = hideProTools;
      this._quitClicked = quitClicked;
      this._aboutToQuit = aboutToQuit;
      this._quitting = quitting;
      this._focus = focus;
      this._toolbarClicked = toolbarClicked;
      this._penStrokeCompleted = penStrokeCompleted;
      this._screenLayoutChanged = screenLayoutChanged;
      this._inkWindowPressed = inkWindowPressed;
      this._showUpdateScreen = showUpdateScreen;
      this._lineToolTipShown = lineToolTipShown;
      this._ellipseToolTipShown = ellipseToolTipShown;
      this._rectangleToolTipShown = rectangleToolTipShown;
      this._arrowToolTipShown = arrowToolTipShown;
    }
    /// <summary>
    /// Field indices 0 to 46 on these properties give F# the record's field order, which matches
    /// the constructor's parameter order. Each getter returns the stored instance itself.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public bool debug
    {
      get => this._debug;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public BehaviorSubject<Lang> SystemLang
    {
      get => this._systemLang;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public BehaviorSubject<Lang> Lang
    {
      get => this._lang;
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public BehaviorSubject<bool> Visible
    {
      get => this._visible;
    }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public BehaviorSubject<bool> InkVisible
    {
      get => this._inkVisible;
    }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public Subject<Unit> InkVisibleDown
    {
      get => this._inkVisibleDown;
    }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public BehaviorSubject<BrushMode> BrushMode
    {
      get => this._brushMode;
    }
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public BehaviorSubject<PenSize> PenSize
    {
      get => this._penSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public BehaviorSubject<PenSize> TextSize
    {
      get => this._textSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public BehaviorSubject<PenSize> HighlighterSize
    {
      get => this._highlighterSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public BehaviorSubject<PenSize> LineSize
    {
      get => this._lineSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public BehaviorSubject<PenSize> ArrowSize
    {
      get => this._arrowSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public BehaviorSubject<PenSize> EllipseSize
    {
      get => this._ellipseSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public BehaviorSubject<PenSize> RectangleSize
    {
      get => this._rectangleSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public Subject<Unit> PenSizeIncreasedClick
    {
      get => this._penSizeIncreasedClick;
    }
    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public Subject<Unit> PenSizeDecreaseClick
    {
      get => this._penSizeDecreaseClick;
    }
    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public BehaviorSubject<Color> CurrentColor
    {
      get => this._currentColor;
    }
    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public BehaviorSubject<Tuple<Color, Color, Color, Color>> ColorPallet
    {
      get => this._colorPallet;
    }
    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public Subject<Unit> MiniColorPallet1Clicked
    {
      get => this._miniColorPallet1Clicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public Subject<Unit> MiniColorPallet2Clicked
    {
      get => this._miniColorPallet2Clicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public Subject<Unit> MiniColorPallet3Clicked
    {
      get => this._miniColorPallet3Clicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public Subject<Unit> MiniColorPallet4Clicked
    {
      get => this._miniColorPallet4Clicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 22)]
    public BehaviorSubject<bool> expandedColors
    {
      get => this._expandedColors;
    }
    [CompilationMapping(SourceConstructFlags.Field, 23)]
    public BehaviorSubject<bool> extendedPenMenu
    {
      get => this._extendedPenMenu;
    }
    [CompilationMapping(SourceConstructFlags.Field, 24)]
    public BehaviorSubject<WhiteboardMode> WhiteboardMode
    {
      get => this._whiteboardMode;
    }
    [CompilationMapping(SourceConstructFlags.Field, 25)]
    public Subject<Unit> TakeScreenshotClicked
    {
      get => this._takeScreenshotClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 26)]
    public Subject<string> ScreenShotError
    {
      get => this._screenShotError;
    }
    [CompilationMapping(SourceConstructFlags.Field, 27)]
    public Subject<FSharpFunc<FileStream, Unit>> getScreenShotSaveStream
    {
      get => this._getScreenShotSaveStream;
    }
    [CompilationMapping(SourceConstructFlags.Field, 28)]
    public Subject<Unit> UndoClicked
    {
      get => this._undoClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 29)]
    public Subject<Unit> ClearClicked
    {
      get => this._clearClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 30)]
    public BehaviorSubject<FSharpOption<Tuple<int, int>>> StartUpPosition
    {
      get => this._startUpPosition;
    }
    [CompilationMapping(SourceConstructFlags.Field, 31)]
    public BehaviorSubject<FSharpOption<Tuple<int, int>>> WindowPosition
    {
      get => this._windowPosition;
    }
    [CompilationMapping(SourceConstructFlags.Field, 32)]
    public BehaviorSubject<bool> isPro
    {
      get => this._isPro;
    }
    [CompilationMapping(SourceConstructFlags.Field, 33)]
    public BehaviorSubject<bool> HideProTools
    {
      get => this._hideProTools;
    }
    [CompilationMapping(SourceConstructFlags.Field, 34)]
    public Subject<Unit> QuitClicked
    {
      get => this._quitClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 35)]
    public Subject<Unit> AboutToQuit
    {
      get => this._aboutToQuit;
    }
    [CompilationMapping(SourceConstructFlags.Field, 36)]
    public Subject<Unit> Quitting
    {
      get => this._quitting;
    }
    [CompilationMapping(SourceConstructFlags.Field, 37)]
    public Subject<Unit> Focus
    {
      get => this._focus;
    }
    [CompilationMapping(SourceConstructFlags.Field, 38)]
    public Subject<Unit> ToolbarClicked
    {
      get => this._toolbarClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 39)]
    public Subject<Unit> PenStrokeCompleted
    {
      get => this._penStrokeCompleted;
    }
    [CompilationMapping(SourceConstructFlags.Field, 40)]
    public Subject<Unit> ScreenLayoutChanged
    {
      get => this._screenLayoutChanged;
    }
    [CompilationMapping(SourceConstructFlags.Field, 41)]
    public Subject<bool> InkWindowPressed
    {
      get => this._inkWindowPressed;
    }
    [CompilationMapping(SourceConstructFlags.Field, 42)]
    public Subject<UpdateScreenInfo> ShowUpdateScreen
    {
      get => this._showUpdateScreen;
    }
    [CompilationMapping(SourceConstructFlags.Field, 43)]
    public BehaviorSubject<bool> LineToolTipShown
    {
      get => this._lineToolTipShown;
    }
    [CompilationMapping(SourceConstructFlags.Field, 44)]
    public BehaviorSubject<bool> EllipseToolTipShown
    {
      get => this._ellipseToolTipShown;
    }
    [CompilationMapping(SourceConstructFlags.Field, 45)]
    public BehaviorSubject<bool> RectangleToolTipShown
    {
      get => this._rectangleToolTipShown;
    }
    [CompilationMapping(SourceConstructFlags.Field, 46)]
    public BehaviorSubject<bool> ArrowToolTipShown
    {
      get => this._arrowToolTipShown;
    }
  }

  /// <summary>
  /// The settings window's state. Each hotkey is a (key, modifier keys, enabled) triple. DeactivateClick
  /// is a reference cell, read when the button is clicked, so the start-up code can store the
  /// deactivation function in it after the window exists.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class SettingsViewModel<Key>
  {
    /// <summary>
    /// Each setting is a BehaviorSubject, so its current value can be read through Value and is
    /// replayed to new subscribers. The record has no equality members, so two instances are equal
    /// only by reference.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _rememberContentWhenClosed;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _eachToolHasOwnSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _toolbarAlwaysVisibleWhenInkVisible;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _showTooltipForCurrentTool;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _mouseWheelAdjustPenSize;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _toolbarDoesNotMoveWhenSystemTrayIconClicked;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _startOnWindowsLogin;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _checkForUpdates;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _sendCrashDataToTANK;
    /// <summary>
    /// HotkeysEnabled and HotkeysTemporailySuspended are separate flags; nothing in this record
    /// combines them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _hotkeysEnabled;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _hotkeysTemporailySuspended;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> _screenshotOfRegion;
    /// <summary>
    /// Holds Ask or PresetFolder. The folder path beside it is a separate subject and keeps its
    /// value whichever mode is chosen.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<SaveScreenShotMode> _saveScreenShotMode;
    /// <summary>
    /// A plain string with no validation here, so an empty or non-existent folder is not rejected
    /// by this type.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<string> _saveScreenFolderPath;
    /// <summary>
    /// Both reset requests are Unit signals and carry no values.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _resetHotkeysClick;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _resetGeneralSettingsClick;
    /// <summary>
    /// A mutable F# reference cell. Reading Value gives whatever function was stored last. Calling
    /// it returns an F# async that does nothing until started and then ends with Ok of unit or with
    /// Error carrying a DeactivationFailure.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpRef<FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>> _deactivateClick;
    /// <summary>
    /// Deactivation progress, Idle or Deactivating, with its latest value replayed to new
    /// subscribers.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<DeactivationState> _deactivationState;
    /// <summary>
    /// First of 23 hotkey subjects, all of the same triple type. A tuple cannot be changed in
    /// place, so toggling only the enabled flag still means pushing a new triple with the same key
    /// and modifier list.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _inkVisibleHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _cursorHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _pencilHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _highlighterHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _eraserHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _undoHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _clearScreenHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _takeScreenshotHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _strokeSizeUpHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _strokeSizeDownHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _lineHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _ellipseHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _rectangleHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _arrowHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _textHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _whiteboardHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _blackboardHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _lastColorHotkey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _toggleToolbarVisibleHotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _miniColorPallet1HotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _miniColorPallet2HotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _miniColorPallet3HotKey;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> _miniColorPallet4HotKey;
    /// <summary>
    /// Stores all 41 arguments unchanged in parameter order, without null checks. The subjects and
    /// the reference cell stay shared with whoever created them.
    /// </summary>
    public SettingsViewModel(BehaviorSubject<bool> rememberContentWhenClosed, BehaviorSubject<bool> eachToolHasOwnSize, BehaviorSubject<bool> toolbarAlwaysVisibleWhenInkVisible, BehaviorSubject<bool> showTooltipForCurrentTool, BehaviorSubject<bool> mouseWheelAdjustPenSize, BehaviorSubject<bool> toolbarDoesNotMoveWhenSystemTrayIconClicked, BehaviorSubject<bool> startOnWindowsLogin, BehaviorSubject<bool> checkForUpdates, BehaviorSubject<bool> sendCrashDataToTANK, BehaviorSubject<bool> hotkeysEnabled, BehaviorSubject<bool> hotkeysTemporailySuspended, BehaviorSubject<bool> screenshotOfRegion, BehaviorSubject<SaveScreenShotMode> saveScreenShotMode, BehaviorSubject<string> saveScreenFolderPath, Subject<Unit> resetHotkeysClick, Subject<Unit> resetGeneralSettingsClick, FSharpRef<FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>> deactivateClick, BehaviorSubject<DeactivationState> deactivationState, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> inkVisibleHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> cursorHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> pencilHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> highlighterHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> eraserHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> undoHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> clearScreenHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> takeScreenshotHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> strokeSizeUpHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> strokeSizeDownHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> lineHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> ellipseHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> rectangleHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> arrowHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> textHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> whiteboardHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> blackboardHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> lastColorHotkey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> toggleToolbarVisibleHotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> miniColorPallet1HotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> miniColorPallet2HotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> miniColorPallet3HotKey, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> miniColorPallet4HotKey)
    {
      this._rememberContentWhenClosed = rememberContentWhenClosed;
      this._eachToolHasOwnSize = eachToolHasOwnSize;
      this._toolbarAlwaysVisibleWhenInkVisible = toolbarAlwaysVisibleWhenInkVisible;
      this._showTooltipForCurrentTool = showTooltipForCurrentTool;
      this._mouseWheelAdjustPenSize = mouseWheelAdjustPenSize;
      this._toolbarDoesNotMoveWhenSystemTrayIconClicked = toolbarDoesNotMoveWhenSystemTrayIconClicked;
      this._startOnWindowsLogin = startOnWindowsLogin;
      this._checkForUpdates = checkForUpdates;
      this._sendCrashDataToTANK = sendCrashDataToTANK;
      this._hotkeysEnabled = hotkeysEnabled;
      this._hotkeysTemporailySuspended = hotkeysTemporailySuspended;
      this._screenshotOfRegion = screenshotOfRegion;
      this._saveScreenShotMode = saveScreenShotMode;
      this._saveScreenFolderPath = saveScreenFolderPath;
      this._resetHotkeysClick = resetHotkeysClick;
      this._resetGeneralSettingsClick = resetGeneralSettingsClick;
      this._deactivateClick = deactivateClick;
      this._deactivationState = deactivationState;
      this._inkVisibleHotkey = inkVisibleHotkey;
      this._cursorHotkey = cursorHotkey;
      this._pencilHotkey = pencilHotkey;
      this._highlighterHotkey = highlighterHotkey;
      this._eraserHotkey = eraserHotkey;
      this._undoHotkey = undoHotkey;
      this._clearScreenHotkey = clearScreenHotkey;
      this._takeScreenshotHotkey = takeScreenshotHotkey;
      this._strokeSizeUpHotkey = strokeSizeUpHotkey;
      this._strokeSizeDownHotkey = strokeSizeDownHotkey;
      this._lineHotKey = lineHotKey;
      this._ellipseHotKey = ellipseHotKey;
      this._rectangleHotKey = rectangleHotKey;
      this._arrowHotKey = arrowHotKey;
      this._textHotKey = textHotKey;
      this._whiteboardHotKey = whiteboardHotKey;
      this._blackboardHotKey = blackboardHotKey;
      this._lastColorHotkey = lastColorHotkey;
      this._toggleToolbarVisibleHotKey = toggleToolbarVisibleHotKey;
      this._miniColorPallet1HotKey = miniColorPallet1HotKey;
      this._miniColorPallet2HotKey = miniColorPallet2HotKey;
      this._miniColorPallet3HotKey = miniColorPallet3HotKey;
      this._miniColorPallet4HotKey = miniColorPallet4HotKey;
    }
    /// <summary>
    /// Field indices 0 to 40 give F# the record's field order, matching the constructor's
    /// parameters.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public BehaviorSubject<bool> RememberContentWhenClosed
    {
      get => this._rememberContentWhenClosed;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public BehaviorSubject<bool> EachToolHasOwnSize
    {
      get => this._eachToolHasOwnSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public BehaviorSubject<bool> ToolbarAlwaysVisibleWhenInkVisible
    {
      get => this._toolbarAlwaysVisibleWhenInkVisible;
    }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public BehaviorSubject<bool> showTooltipForCurrentTool
    {
      get => this._showTooltipForCurrentTool;
    }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public BehaviorSubject<bool> mouseWheelAdjustPenSize
    {
      get => this._mouseWheelAdjustPenSize;
    }
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public BehaviorSubject<bool> ToolbarDoesNotMoveWhenSystemTrayIconClicked
    {
      get => this._toolbarDoesNotMoveWhenSystemTrayIconClicked;
    }
    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public BehaviorSubject<bool> StartOnWindowsLogin
    {
      get => this._startOnWindowsLogin;
    }
    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public BehaviorSubject<bool> checkForUpdates
    {
      get => this._checkForUpdates;
    }
    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public BehaviorSubject<bool> SendCrashDataToTANK
    {
      get => this._sendCrashDataToTANK;
    }
    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public BehaviorSubject<bool> HotkeysEnabled
    {
      get => this._hotkeysEnabled;
    }
    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public BehaviorSubject<bool> HotkeysTemporailySuspended
    {
      get => this._hotkeysTemporailySuspended;
    }
    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public BehaviorSubject<bool> ScreenshotOfRegion
    {
      get => this._screenshotOfRegion;
    }
    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public BehaviorSubject<SaveScreenShotMode> SaveScreenShotMode
    {
      get => this._saveScreenShotMode;
    }
    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public BehaviorSubject<string> SaveScreenFolderPath
    {
      get => this._saveScreenFolderPath;
    }
    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public Subject<Unit> ResetHotkeysClick
    {
      get => this._resetHotkeysClick;
    }
    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public Subject<Unit> ResetGeneralSettingsClick
    {
      get => this._resetGeneralSettingsClick;
    }
    /// <summary>
    /// Returns the cell itself, not its content, so any caller holding the cell sees a function
    /// stored into it later.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public FSharpRef<FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>> DeactivateClick
    {
      get => this._deactivateClick;
    }
    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public BehaviorSubject<DeactivationState> DeactivationState
    {
      get => this._deactivationState;
    }
    /// <summary>
    /// The hotkey properties return the stored subjects. Key is whatever type the record was
    /// instantiated with. FSharpList never uses null for an empty list, so an empty modifier list
    /// is a real list object.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> InkVisibleHotkey
    {
      get => this._inkVisibleHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> CursorHotkey
    {
      get => this._cursorHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> PencilHotkey
    {
      get => this._pencilHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> HighlighterHotkey
    {
      get => this._highlighterHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 22)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> EraserHotkey
    {
      get => this._eraserHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 23)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> UndoHotkey
    {
      get => this._undoHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 24)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> ClearScreenHotkey
    {
      get => this._clearScreenHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 25)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> TakeScreenshotHotkey
    {
      get => this._takeScreenshotHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 26)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> StrokeSizeUpHotkey
    {
      get => this._strokeSizeUpHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 27)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> StrokeSizeDownHotkey
    {
      get => this._strokeSizeDownHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 28)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> LineHotKey
    {
      get => this._lineHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 29)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> EllipseHotKey
    {
      get => this._ellipseHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 30)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> RectangleHotKey
    {
      get => this._rectangleHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 31)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> ArrowHotKey
    {
      get => this._arrowHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 32)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> TextHotKey
    {
      get => this._textHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 33)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> WhiteboardHotKey
    {
      get => this._whiteboardHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 34)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> BlackboardHotKey
    {
      get => this._blackboardHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 35)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> LastColorHotkey
    {
      get => this._lastColorHotkey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 36)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> ToggleToolbarVisibleHotKey
    {
      get => this._toggleToolbarVisibleHotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 37)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> MiniColorPallet1HotKey
    {
      get => this._miniColorPallet1HotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 38)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> MiniColorPallet2HotKey
    {
      get => this._miniColorPallet2HotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 39)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> MiniColorPallet3HotKey
    {
      get => this._miniColorPallet3HotKey;
    }
    [CompilationMapping(SourceConstructFlags.Field, 40)]
    public BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> MiniColorPallet4HotKey
    {
      get => this._miniColorPallet4HotKey;
    }
  }

  /// <summary>
  /// Handed to the toolbar window as it is; no part reads a field of it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class EpicPenUIViewModel
  {
    /// <summary>
    /// Parameterless constructor for a record with no fields. With no equality members, two
    /// instances are different objects and compare unequal under Equals.
    /// </summary>
    public EpicPenUIViewModel()
    {
    }
  }

  /// <summary>
  /// What the About window shows about the build: the source revision and, when known, the build
  /// date; the version, the debug and test flags, and the licencing status it shows the licence from.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AboutViewModel
  {
    /// <summary>
    /// GitSHA and BuildDate use explicit backing fields, while the other four values use get-only
    /// auto-properties. All six are set only in the constructor.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string _gitSHA;
    /// <summary>
    /// F# option of DateTime. None is null, so test it before reading Value, which on None would
    /// throw a NullReferenceException.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpOption<DateTime> _buildDate;
    /// <summary>
    /// Stores six values. Version, DebugMode, TestMode and LicencingStatus go straight into their
    /// get-only properties, which cannot be reassigned after construction.
    /// </summary>
    public AboutViewModel(string gitSHA, FSharpOption<DateTime> buildDate, Tuple<int, int, int> version, bool debugMode, bool testMode, BehaviorSubject<LicencingStatus> licencingStatus)
    {
      this._gitSHA = gitSHA;
      this._buildDate = buildDate;
      this.Version = version;
      this.DebugMode = debugMode;
      this.TestMode = testMode;
      this.LicencingStatus = licencingStatus;
    }
    /// <summary>
    /// Three ints in one Tuple. Field index 2 places it after GitSHA (0) and BuildDate (1) in F#
    /// field order, although it is declared first here.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public Tuple<int, int, int> Version { get; }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool DebugMode { get; }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public bool TestMode { get; }
    /// <summary>
    /// The only member that can change after construction, since new statuses can be pushed into
    /// the subject; the other five stay fixed.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public BehaviorSubject<LicencingStatus> LicencingStatus { get; }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public string GitSHA
    {
      get => this._gitSHA;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<DateTime> BuildDate
    {
      get => this._buildDate;
    }
  }

  /// <summary>
  /// The upgrade window's activation function, in a reference cell that the start-up code fills.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class UpgradeViewModel
  {
    /// <summary>
    /// Reference cell holding a function that takes six ushort values, each limited to 0..65535 by
    /// its type. It returns an F# async that yields an ActivationResult when started.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpRef<FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ActivationResult>>> _activate;
    /// <summary>
    /// Stores the cell as given. Whatever function is in it when Activate.Value is read is the one
    /// that runs.
    /// </summary>
    public UpgradeViewModel(FSharpRef<FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ActivationResult>>> activate)
    {
      this._activate = activate;
    }
    /// <summary>
    /// Returns the cell itself, so a function stored into it after construction is seen by every
    /// holder.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpRef<FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ActivationResult>>> Activate
    {
      get => this._activate;
    }
  }

  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Advertising
  {
    /// <summary>
    /// An advert's media file in the advert cache: the normal file name and the one for scales above 1.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Media : IEquatable<Media>, IStructuralEquatable
    {
      /// <summary>
      /// Video 0 and Image 1. Both carry two strings, so neither case is cached and each NewVideo
      /// or NewImage call allocates.
      /// </summary>
      public static class Tags
      {
        public const int Video = 0;
        public const int Image = 1;
      }
      /// <summary>
      /// Tag set through the base constructor by the Video and Image subclasses.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// Internal base constructor. Video passes Tags.Video and Image passes Tags.Image.
      /// </summary>
      [DebuggerNonUserCode]
      internal Media(int _tag) => this._tag = _tag;
      /// <summary>
      /// Stores item1 and item2 in that order, with no null or existence checks.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static Media NewVideo(string item1, string item2) => new Video(item1, item2);
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsVideo
      {
        [DebuggerNonUserCode]
        get => Tag == Tags.Video;
      }
      /// <summary>
      /// Same as NewVideo, but produces the Image case.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static Media NewImage(string item1, string item2) => new Image(item1, item2);
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsImage
      {
        [DebuggerNonUserCode]
        get => Tag == Tags.Image;
      }
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
        [DebuggerNonUserCode]
        get => _tag;
      }
      /// <summary>
      /// Video case, holding its two strings in readonly fields.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public sealed class Video : Media
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerNonUserCode]
        internal Video(string item1, string item2) : base(Tags.Video)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
        [DebuggerNonUserCode]
        public string Item1
        {
          [DebuggerNonUserCode]
          get => item1;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
        [DebuggerNonUserCode]
        public string Item2
        {
          [DebuggerNonUserCode]
          get => item2;
        }
      }
      /// <summary>
      /// Image case, with the same two-string shape as Video.
      /// </summary>
      [Serializable]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public sealed class Image : Media
      {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item1;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly string item2;
        [DebuggerNonUserCode]
        internal Image(string item1, string item2) : base(Tags.Image)
        {
          this.item1 = item1;
          this.item2 = item2;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
        [DebuggerNonUserCode]
        public string Item1
        {
          [DebuggerNonUserCode]
          get => item1;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
        [DebuggerNonUserCode]
        public string Item2
        {
          [DebuggerNonUserCode]
          get => item2;
        }
      }
      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Media, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Media, string>, Unit, string, string, Media>("%+A")).Invoke(this);
      /// <summary>
      /// Seeds the fold with the tag and mixes in item2 before item1, so a Video and an Image with
      /// the same two strings hash apart. Worked for an Image: num starts at 1, so the first step
      /// adds 1 &lt;&lt; 6 = 64 and 1 &gt;&gt; 2 = 0 to item2's hash before the constant. For a
      /// Video both shifts of 0 give 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null) return 0;
        switch (Tag)
        {
          case Tags.Video:
          {
            Video a = (Video)this;
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
            return num;
          }
          case Tags.Image:
          {
            Image a = (Image)this;
            int num = 1;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item2) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, a.item1) + ((num << 6) + (num >> 2)));
            return num;
          }
          default:
            return _tag;
        }
      }
      public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      /// <summary>
      /// Tags must match before the casts, so a Video never equals an Image with the same strings.
      /// Then item1 and item2 are compared in order, stopping at the first mismatch.
      /// </summary>
      public bool Equals(object other, IEqualityComparer comp)
      {
        Media obj = other as Media;
        if (this == null) return obj == null;
        if (obj == null || _tag != obj._tag) return false;
        switch (Tag)
        {
          case Tags.Video:
          {
            Video a = (Video)this;
            Video b = (Video)obj;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          }
          case Tags.Image:
          {
            Image a = (Image)this;
            Image b = (Image)obj;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<string>(comp, a.item2, b.item2);
          }
          default:
            return true;
        }
      }
      /// <summary>
      /// Typed equality with ordinal string comparison; two nulls in the same position count as
      /// equal.
      /// </summary>
      public bool Equals(Media obj)
      {
        if (this == null) return obj == null;
        if (obj == null || _tag != obj._tag) return false;
        switch (Tag)
        {
          case Tags.Video:
          {
            Video a = (Video)this;
            Video b = (Video)obj;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(a.item2, b.item2);
          }
          case Tags.Image:
          {
            Image a = (Image)this;
            Image b = (Image)obj;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(a.item1, b.item1) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<string>(a.item2, b.item2);
          }
          default:
            return true;
        }
      }
      /// <summary>
      /// Object equality through the typed overload. Media has no ordering interfaces.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        Media a = obj as Media;
        if (a != null) return Equals(a);
        else return false;
      }
    }

    /// <summary>
    /// One advert to show: its media, the link it opens, the button text (a text per language where
    /// one exists), and the functions that report an impression and a click.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Advertisment
    {
      /// <summary>
      /// The record has no equality members, so adverts compare by reference. Its two function
      /// fields could not take part in structural equality anyway, as F# functions have none.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Media _media;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _url;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string _defaultText;
      /// <summary>
      /// List of (Lang, text) pairs. An empty list is a valid value, and duplicate languages are
      /// not rejected here.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpList<Tuple<Lang, string>> _localisedText;
      /// <summary>
      /// Both callbacks take unit. What they report happens inside the functions passed to the
      /// constructor; this record only holds them.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpFunc<Unit, Unit> _impressionMade;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal FSharpFunc<Unit, Unit> _clicked;
      /// <summary>
      /// Stores the six values unchanged, without null checks.
      /// </summary>
      public Advertisment(Media media, string url, string defaultText, FSharpList<Tuple<Lang, string>> localisedText, FSharpFunc<Unit, Unit> impressionMade, FSharpFunc<Unit, Unit> clicked)
      {
        this._media = media;
        this._url = url;
        this._defaultText = defaultText;
        this._localisedText = localisedText;
        this._impressionMade = impressionMade;
        this._clicked = clicked;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Media media
      {
        get => this._media;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string url
      {
        get => this._url;
      }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string defaultText
      {
        get => this._defaultText;
      }
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public FSharpList<Tuple<Lang, string>> localisedText
      {
        get => this._localisedText;
      }
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public FSharpFunc<Unit, Unit> impressionMade
      {
        get => this._impressionMade;
      }
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public FSharpFunc<Unit, Unit> clicked
      {
        get => this._clicked;
      }
    }
  }

  /// <summary>
  /// Adverts to show, and a request to show the current one.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class AdvertisingViewModel
  {
    /// <summary>
    /// Plain Subject, so an advert pushed before a subscriber attaches is not replayed to it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Advertising.Advertisment> _advertisment;
    /// <summary>
    /// Carries no advert itself; the advert travels through Advertisment.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> _showAdvert;
    /// <summary>
    /// Stores both subjects as given, shared with whoever created them.
    /// </summary>
    public AdvertisingViewModel(Subject<Advertising.Advertisment> advertisment, Subject<Unit> showAdvert)
    {
      this._advertisment = advertisment;
      this._showAdvert = showAdvert;
    }
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public Subject<Advertising.Advertisment> Advertisment
    {
      get => this._advertisment;
    }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public Subject<Unit> showAdvert
    {
      get => this._showAdvert;
    }
  }
}
