/*
 * Supplies the layout side of the cross-platform UI: tag-only unions for alignment and top-most
 * mode, a Window record built from reactive subjects, equality and ordering helpers for colours,
 * rectangles, containers and text blocks, and the loader that turns XAML text into a tree of
 * Content. readLayout parses the XML with ReadNode into ReaderNode trees and hands the root to
 * BuildContent. It then flattens the result and keeps the named elements in one map, which a
 * Layout's three lookups all read. createNewContainer and createNewTextBlock supply the defaults
 * that building starts from before attributes are applied. Records here compare their subjects by
 * reference, so two records are equal only when they hold the very same subject objects.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Xml.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// The CrossPlatformUI types that the other parts use and that no other file holds: the alignment
/// and top-most unions, the Window record, the Tags constants of the unions, and the union and
/// record members the other parts call.
/// </summary>
public static partial class CrossPlatformUI
{
    /// <summary>
    /// Base of the fieldless unions below: equality, ordering and hashing go by tag alone.
    /// </summary>
    [Serializable]
    public abstract class FieldlessUnion<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable where T : FieldlessUnion<T>
    {
        /// <summary>
        /// The case number; each concrete union makes one instance per tag, so the tag alone
        /// identifies the case.
        /// </summary>
        internal readonly int _tag;
        /// <summary>
        /// Internal, so only union types in this assembly can create cases.
        /// </summary>
        internal FieldlessUnion(int tag) => _tag = tag;
        public int Tag => _tag;
        /// <summary>
        /// A null argument is unequal; otherwise values match when their tags match, e.g.
        /// HorizontalAlignment.Centre equals any other value with tag 1.
        /// </summary>
        public bool Equals(T obj) => obj != null && obj._tag == _tag;
        /// <summary>
        /// An object of another type becomes null through the as cast, so it compares unequal
        /// instead of throwing.
        /// </summary>
        public override bool Equals(object obj) => Equals(obj as T);
        /// <summary>
        /// The comparer is ignored; the tag decides.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as T);
        /// <summary>
        /// The hash is the tag itself, so equal values always hash equal.
        /// </summary>
        public override int GetHashCode() => _tag;
        public int GetHashCode(IEqualityComparer comp) => _tag;
        /// <summary>
        /// Any value sorts after null (result 1); otherwise tag order decides, e.g. Left (0)
        /// against Right (2) is negative.
        /// </summary>
        public int CompareTo(T obj) => obj == null ? 1 : _tag.CompareTo(obj._tag);
        /// <summary>
        /// Unlike Equals, an argument of another type makes the direct cast throw
        /// InvalidCastException; null passes the cast and gives 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((T)obj);
        public int CompareTo(object obj, IComparer comp) => CompareTo((T)obj);
    }

    /// <summary>
    /// Horizontal placement with four cases; its private constructor leaves the four static
    /// properties as the only instances.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class HorizontalAlignment : FieldlessUnion<HorizontalAlignment>
    {
        HorizontalAlignment(int tag) : base(tag) { }
        /// <summary>
        /// Center is an alias of Centre with the same number 1, so a switch on either spelling
        /// matches the same case.
        /// </summary>
        public static class Tags { public const int Left = 0; public const int Centre = 1; public const int Center = 1; public const int Right = 2; public const int Stretch = 3; }
        public static HorizontalAlignment Left { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get; } = new HorizontalAlignment(0);
        public static HorizontalAlignment Centre { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get; } = new HorizontalAlignment(1);
        public static HorizontalAlignment Right { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get; } = new HorizontalAlignment(2);
        public static HorizontalAlignment Stretch { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get; } = new HorizontalAlignment(3);
        /// <summary>
        /// Indexes the names by tag, so this array's order must follow the tag numbers.
        /// </summary>
        public override string ToString() => new[] { "Left", "Centre", "Right", "Stretch" }[_tag];
    }

    /// <summary>
    /// Vertical placement with four cases, laid out and compared like HorizontalAlignment.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class VerticalAlignment : FieldlessUnion<VerticalAlignment>
    {
        VerticalAlignment(int tag) : base(tag) { }
        /// <summary>
        /// Center again shares 1 with Centre.
        /// </summary>
        public static class Tags { public const int Top = 0; public const int Centre = 1; public const int Center = 1; public const int Bottom = 2; public const int Stretch = 3; }
        public static VerticalAlignment Top { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get; } = new VerticalAlignment(0);
        public static VerticalAlignment Centre { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get; } = new VerticalAlignment(1);
        public static VerticalAlignment Bottom { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get; } = new VerticalAlignment(2);
        public static VerticalAlignment Stretch { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get; } = new VerticalAlignment(3);
        public override string ToString() => new[] { "Top", "Centre", "Bottom", "Stretch" }[_tag];
    }

    /// <summary>
    /// A single-case union: NotTopMost, tag 0, is its only value.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class TopMostMode : FieldlessUnion<TopMostMode>
    {
        TopMostMode(int tag) : base(tag) { }
        public static class Tags { public const int NotTopMost = 0; }
        public static TopMostMode NotTopMost { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get; } = new TopMostMode(0);
        public override string ToString() => "NotTopMost";
    }

    /// <summary>
    /// The pure part of the module; the toolbar buttons open it and use nothing from it.
    /// </summary>
    public static class Pure { }

    public abstract partial class Content
    {
        /// <summary>
        /// The eleven Content case numbers, 0 to 10, for switching on a Content's tag.
        /// </summary>
        public static class Tags { public const int Image = 0; public const int TextBlock = 1; public const int Grid = 2; public const int Canvas = 3; public const int StackPanel = 4; public const int Border = 5; public const int Rectangle = 6; public const int Ellipse = 7; public const int ContentShape = 8; public const int Window = 9; public const int WPFElement = 10; }
    }

    public sealed partial class AnimationType
    {
        /// <summary>
        /// The seven AnimationType case numbers, 0 to 6.
        /// </summary>
        public static class Tags { public const int Opacity = 0; public const int Scale = 1; public const int Left = 2; public const int Right = 3; public const int Top = 4; public const int Bottom = 5; public const int Width = 6; }
    }

    public sealed partial class FontWeight
    {
        /// <summary>
        /// The three FontWeight case numbers, 0 to 2.
        /// </summary>
        public static class Tags { public const int Regular = 0; public const int SemiBold = 1; public const int Bold = 2; }
    }

    /// <summary>
    /// A window's state, in the field order that BuildContent and HashWindow use. Equality is by
    /// reference on each subject, as F# record equality is for subjects.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Window : IEquatable<Window>, IStructuralEquatable
    {
        /// <summary>
        /// Backing fields, one per constructor argument; each public property below reads exactly
        /// one of them.
        /// </summary>
        internal Subject<Unit> dk; internal BehaviorSubject<TopMostMode> dl; internal BehaviorSubject<bool> dm;
        internal BehaviorSubject<double> dn, dp, dq, dr, ds, dt, du, dv;
        internal BehaviorSubject<FSharpOption<Rectangle>> dw;
        internal Subject<Unit> dx, dy, dz; internal Subject<FSharpFunc<Unit, Unit>> ea;
        internal BehaviorSubject<bool> eb, ec; internal BehaviorSubject<Tuple<int, int, int, int>> ed;
        internal Subject<Unit> ee, ef, eg; internal BehaviorSubject<double> eh; internal BehaviorSubject<string> ei; internal Subject<Unit> ej;

        public Window(Subject<Unit> makeTopMost, BehaviorSubject<TopMostMode> topMostMode, BehaviorSubject<bool> clickThrough,
            BehaviorSubject<double> top, BehaviorSubject<double> left, BehaviorSubject<double> width, BehaviorSubject<double> height,
            BehaviorSubject<double> minWidth, BehaviorSubject<double> minHeight, BehaviorSubject<double> uiScale, BehaviorSubject<double> initialScaleHint,
            BehaviorSubject<FSharpOption<Rectangle>> safeRegion, Subject<Unit> activate, Subject<Unit> dragMove, Subject<Unit> updateTopMost,
            Subject<FSharpFunc<Unit, Unit>> dispatch, BehaviorSubject<bool> active, BehaviorSubject<bool> visible,
            BehaviorSubject<Tuple<int, int, int, int>> screenEdgeDist, Subject<Unit> closeClicked, Subject<Unit> close, Subject<Unit> closed,
            BehaviorSubject<double> opacity, BehaviorSubject<string> title, Subject<Unit> loaded)
        {
            // Each argument goes to the field in the same position, which is the order Fields and
            // Equals rely on.
            dk = makeTopMost; dl = topMostMode; dm = clickThrough; dn = top; dp = left; dq = width; dr = height; ds = minWidth; dt = minHeight;
            du = uiScale; dv = initialScaleHint; dw = safeRegion; dx = activate; dy = dragMove; dz = updateTopMost; ea = dispatch; eb = active;
            ec = visible; ed = screenEdgeDist; ee = closeClicked; ef = close; eg = closed; eh = opacity; ei = title; ej = loaded;
        }

        public Subject<Unit> makeTopMost => dk;
        public BehaviorSubject<TopMostMode> topMostMode => dl;
        public BehaviorSubject<bool> clickThrough => dm;
        public BehaviorSubject<double> top => dn;
        public BehaviorSubject<double> left => dp;
        public BehaviorSubject<double> width => dq;
        public BehaviorSubject<double> height => dr;
        public BehaviorSubject<double> minWidth => ds;
        public BehaviorSubject<double> minHeight => dt;
        public BehaviorSubject<double> uiScale => du;
        public BehaviorSubject<double> initialScaleHint => dv;
        public BehaviorSubject<FSharpOption<Rectangle>> safeRegion => dw;
        public Subject<Unit> activate => dx;
        public Subject<Unit> dragMove => dy;
        public Subject<Unit> updateTopMost => dz;
        public Subject<FSharpFunc<Unit, Unit>> dispatch => ea;
        public BehaviorSubject<bool> active => eb;
        public BehaviorSubject<bool> visible => ec;
        public BehaviorSubject<Tuple<int, int, int, int>> screenEdgeDist => ed;
        public Subject<Unit> closeClicked => ee;
        public Subject<Unit> close => ef;
        public Subject<Unit> closed => eg;
        public BehaviorSubject<double> opacity => eh;
        public BehaviorSubject<string> title => ei;
        public Subject<Unit> loaded => ej;

        /// <summary>
        /// Builds a new array of all 25 fields on each call, in constructor order, so two windows
        /// line up field by field.
        /// </summary>
        object[] Fields => new object[] { dk, dl, dm, dn, dp, dq, dr, ds, dt, du, dv, dw, dx, dy, dz, ea, eb, ec, ed, ee, ef, eg, eh, ei, ej };
        /// <summary>
        /// Two windows are equal only when every one of the 25 subjects is the same object; windows
        /// built from distinct subjects holding equal values are unequal.
        /// </summary>
        public bool Equals(Window obj)
        {
            // A null window is never equal.
            if (obj == null) return false;
            object[] a = Fields, b = obj.Fields;
            for (int i = 0; i < a.Length; i++) if (!ReferenceEquals(a[i], b[i])) return false;
            return true;
        }
        public override bool Equals(object obj) => Equals(obj as Window);
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Window);
        /// <summary>
        /// Hashing is left to HashWindow, with the caller's comparer here and F#'s generic equality
        /// comparer in the override below.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) => HashWindow(comp, this, null);
        public override int GetHashCode() => HashWindow(LanguagePrimitives.GenericEqualityComparer, this, null);
    }

    public sealed partial class Rectangle
    {
        /// <summary>
        /// Rectangles compare by value on all four coordinates, unlike Window's comparison by
        /// reference.
        /// </summary>
        public bool Equals(Rectangle obj) => obj != null && rectX == obj.rectX && rectY == obj.rectY && rectWidth == obj.rectWidth && rectHeight == obj.rectHeight;
        public override bool Equals(object obj) => Equals(obj as Rectangle);
        /// <summary>
        /// The comparer is ignored; the four-field value comparison decides.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) => Equals(obj as Rectangle);
    }

    internal sealed partial class UnitToOptionalObject
    {
        /// <summary>
        /// Returns None, which F# encodes as null, for every input.
        /// </summary>
        public override FSharpOption<object> Invoke(Unit unitVar) => null;
    }

    public sealed partial class Color
    {
        // The F# field names are scrambled: alpha holds A, green R, blue G and alpha2 B.
        internal byte alpha, green, blue, alpha2;
        public Color(byte a, byte r, byte g, byte b) { alpha = a; green = r; blue = g; alpha2 = b; }
        /// <summary>
        /// The Field indices give F# the record order A, R, G, B, the same order
        /// CompareColorChannels uses.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)] public byte A => alpha;
        [CompilationMapping(SourceConstructFlags.Field, 1)] public byte R => green;
        [CompilationMapping(SourceConstructFlags.Field, 2)] public byte G => blue;
        [CompilationMapping(SourceConstructFlags.Field, 3)] public byte B => alpha2;
    }

    /// <summary>
    /// Delegates to CompareColorChannels; the unit argument is unused and passed as null.
    /// </summary>
    internal static int CompareColors(Color @this, Color obj, Unit unitVar) => CompareColorChannels(@this, obj, null);
    /// <summary>
    /// Compares in A, R, G, B order and stops at the first difference: for (255,0,0,0) against
    /// (255,0,10,0), A and R tie, G gives 0 against 10, so the result is negative and B is never
    /// read.
    /// </summary>
    internal static int CompareColorChannels(Color @this, Color obj, Unit unitVar)
    {
        int c = @this.alpha.CompareTo(obj.alpha);
        if (c == 0) c = @this.green.CompareTo(obj.green);
        if (c == 0) c = @this.blue.CompareTo(obj.blue);
        return c != 0 ? c : @this.alpha2.CompareTo(obj.alpha2);
    }

    /// <summary>
    /// The rest of a rectangle's ordering once X ties: Y, width, then height.
    /// </summary>
    internal static int CompareRectanglesAfterX(Rectangle @this, Rectangle obj, Unit unitVar) => CompareRectanglesAfterXWith(LanguagePrimitives.GenericComparer, @this, obj, null);
    /// <summary>
    /// Each later field is read only when the earlier ones tie: Y 5 against 5 with width 10 against
    /// 20 gives a negative result without looking at height.
    /// </summary>
    internal static int CompareRectanglesAfterXWith(IComparer comp, Rectangle @this, Rectangle obj, Unit unitVar)
    {
        int c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.rectY, obj.rectY);
        if (c == 0) c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.rectWidth, obj.rectWidth);
        return c != 0 ? c : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, @this.rectHeight, obj.rectHeight);
    }

    /// <summary>
    /// The fields of a Container, in record order. Subjects compare by reference, as F# record
    /// equality compares them.
    /// </summary>
    static object[] ContainerFields(Container c) => new object[] { c.nameState, c.borderState, c.widthState, c.heightState, c.horizontalAlignmentState, c.verticalAlignmentState, c.marginState, c.marginPrivateState, c.backgroundState, c.opacityState, c.actualWidthState, c.actualHeightState, c.contentScaleFactorState, c.cursorState, c.visibleState, c.clipToBoundsState, c.hitTestVisibleState, c.tooltipState, c.tagText, c.mouseEnterSubject, c.mouseLeaveSubject, c.mouseDownSubject, c.mouseUpSubject, c.mouseMoveSubject, c.mouseWheelSubject, c.stylusDownSubject, c.stylusUpSubject, c.stylusEnterSubject, c.stylusLeaveSubject, c.loadedSubject, c.animateSubject, c.getNativeContainerState };
    /// <summary>
    /// Pairs the arrays by position; Zip stops at the shorter one, so callers pass two arrays from
    /// the same field function, which always have equal length. ReferenceEquals settles identical
    /// objects and pairs of nulls; Object.Equals decides the rest.
    /// </summary>
    static bool FieldsEqual(object[] a, object[] b) => a.Zip(b, (x, y) => ReferenceEquals(x, y) || Equals(x, y)).All(e => e);
    /// <summary>
    /// The comparer is not used, so this and the strict version below always agree.
    /// </summary>
    internal static bool ContainerFieldsEqual(Container @this, Container that, IEqualityComparer comp, Unit unitVar) => FieldsEqual(ContainerFields(@this), ContainerFields(that));
    internal static bool ContainerFieldsStrictlyEqual(Container @this, Container that, Unit unitVar) => FieldsEqual(ContainerFields(@this), ContainerFields(that));

    static object[] TextBlockFields(TextBlock t) => new object[] { t.textSubject, t.fontFamilySubject, t.fontWeightSubject, t.fontSizeSubject, t.colorSubject, t.textAlignmentSubject, t.wordWrapSubject, t.maxWidthSubject, t.expectedSizeSubject };
    /// <summary>
    /// A null obj is unequal; otherwise all nine subject fields must match.
    /// </summary>
    internal static bool EqualsTextBlock(TextBlock @this, TextBlock obj, Unit unitVar) => obj != null && FieldsEqual(TextBlockFields(@this), TextBlockFields(obj));
    /// <summary>
    /// The comparer is ignored and the plain comparison decides.
    /// </summary>
    internal static bool EqualsTextBlockWithComparer(TextBlock @this, TextBlock obj, IEqualityComparer comp, Unit unitVar) => EqualsTextBlock(@this, obj, null);

    /// <summary>
    /// A container with the defaults that BuildContent gives an element with no attributes.
    /// </summary>
    public static Container createNewContainer() => getContentContainer(BuildContent(new ReaderNode(FSharpList<ReaderNode>.Empty, MapModule.Empty<string, string>(), "", "Ellipse", 0)).Value);

    /// <summary>
    /// Defaults: empty text, Segoe UI, regular weight, size 12, black, left-aligned, no wrapping,
    /// no maximum width (None as null) and an expected size of (0, 0).
    /// </summary>
    public static TextBlock createNewTextBlock() => new TextBlock(new BehaviorSubject<string>(""), new BehaviorSubject<string>("Segoe UI"), new BehaviorSubject<FontWeight>(FontWeight.Regular), new BehaviorSubject<double>(12.0), new BehaviorSubject<Color>(Colors.black), new BehaviorSubject<TextAlignment>(TextAlignment.Left), new BehaviorSubject<bool>(false), new BehaviorSubject<FSharpOption<double>>(null), new BehaviorSubject<Tuple<double, double>>(new Tuple<double, double>(0.0, 0.0)));

    /// <summary>
    /// Publishes a fresh array with the child appended instead of changing the current one, so
    /// subscribers receive the whole new child list; the null returned is F#'s unit.
    /// </summary>
    public static Unit addChild(BehaviorSubject<Content[]> children, Content child) { children.OnNext(children.Value.Concat(new[] { child }).ToArray()); return null; }

    /// <summary>
    /// Builds a TextBlock node: text, font, size, colour, alignment, wrapping and maximum width,
    /// each from its attribute, or the createNewTextBlock default when the attribute is absent.
    /// </summary>
    internal static FSharpOption<Content> BuildTextBlock(ReaderNode node, FSharpFunc<string, FSharpOption<double>> parseDouble, FSharpFunc<string, FontWeight> fontWeight, FSharpFunc<string, bool> parseFlag, FSharpFunc<string, FSharpOption<Color>> parseColor, FSharpFunc<string, TextAlignment> textAlignment, Container container, Unit unitVar)
    {
        // Starts from the defaults, so only attributes present on the node replace a value.
        var t = createNewTextBlock();
        FSharpMap<string, string> p = node.propertyMap;
        if (p.ContainsKey("Text")) t.text.OnNext(p["Text"]);
        if (p.ContainsKey("FontFamily")) t.fontFamily.OnNext(p["FontFamily"]);
        if (p.ContainsKey("FontWeight")) t.fontWeight.OnNext(fontWeight.Invoke(p["FontWeight"]));
        // When the attribute is absent, or parseDouble returns None for it, nothing is pushed and
        // the default size 12 stays.
        var size = p.ContainsKey("FontSize") ? parseDouble.Invoke(p["FontSize"]) : null;
        if (size != null) t.fontSize.OnNext(size.Value);
        // Likewise, a Foreground that parseColor gives None for leaves the default black.
        var color = p.ContainsKey("Foreground") ? parseColor.Invoke(p["Foreground"]) : null;
        if (color != null) t.color.OnNext(color.Value);
        if (p.ContainsKey("TextAlignment")) t.textAlignment.OnNext(textAlignment.Invoke(p["TextAlignment"]));
        if (p.ContainsKey("TextWrapping")) t.wordWrap.OnNext(parseFlag.Invoke(p["TextWrapping"]));
        // Unlike FontSize, the parsed option is pushed as it is, so a MaxWidth that parseDouble
        // returns None for sets the maximum width to None.
        if (p.ContainsKey("MaxWidth")) t.maxWidth.OnNext(parseDouble.Invoke(p["MaxWidth"]));
        // The container passed in becomes the TextBlock case's container; the result is always
        // Some.
        return FSharpOption<Content>.Some(Content.NewTextBlock(container, t));
    }

    /// <summary>
    /// Reads a layout element into a ReaderNode: its type, its attributes (x:Name kept as Name)
    /// and its child elements. Property elements such as Grid.RowDefinitions are skipped.
    /// </summary>
    internal static ReaderNode ReadNode(XElement e)
    {
        // Namespace declarations are not properties; every other attribute is keyed by its local
        // name, so x:Name lands under Name. Map.ofSeq keeps the later pair when two attributes
        // share a local name.
        var props = e.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => new Tuple<string, string>(a.Name.LocalName, a.Value));
        // A child whose local name contains a dot is a property element, not a child, and is
        // dropped; the rest are read recursively.
        var children = e.Elements().Where(c => !c.Name.LocalName.Contains(".")).Select(ReadNode);
        // The first attribute whose local name is Name, with or without a prefix; an element
        // without one gets the empty name.
        var name = (string)e.Attributes().FirstOrDefault(a => a.Name.LocalName == "Name") ?? "";
        // The last argument is 0 for every node read here.
        return new ReaderNode(ListModule.OfSeq(children), MapModule.OfSeq(props), name, e.Name.LocalName, 0);
    }

    /// <summary>
    /// A loaded layout: its root element and the lookups of its named elements. A name that is
    /// not in the layout throws KeyNotFoundException.
    /// </summary>
    public sealed class Layout
    {
        public Content root { get; }
        public FSharpFunc<string, Content> getContent { get; }
        public FSharpFunc<string, Container> getContainer { get; }
        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren { get; }
        /// <summary>
        /// All three lookups share the same name map, so they agree on which names exist.
        /// </summary>
        internal Layout(Content root, FSharpMap<string, Content> names)
        {
            this.root = root;
            getContent = new ContentLookup(names);
            getContainer = new ContainerLookup(names);
            getChildren = new ChildrenSubjectLookup(names);
        }
    }

    public static Layout readLayout(TextReader xaml)
    {
        // XElement.Load throws on malformed XML; if BuildContent gives None for the root, reading
        // Value throws NullReferenceException, since F# None is null.
        Content root = BuildContent(ReadNode(XElement.Load(xaml))).Value;
        // Flattens the built tree and keeps the (name, content) pairs that GetNamedChildren
        // returns Some for; if a name occurs twice, Map.ofList keeps the later entry.
        var names = MapModule.OfList(ListModule.Choose(new GetNamedChildren(), FlattenContent(root)));
        return new Layout(root, names);
    }

    /// <summary>
    /// Loads a layout embedded in this assembly as EpicPenUIStandard.{fileName}.
    /// </summary>
    public static Layout loadLayout(string fileName)
    {
        // A missing resource makes GetManifestResourceStream return null, and the StreamReader
        // constructor then throws ArgumentNullException; the reader and its stream are disposed
        // once readLayout returns.
        using (var reader = new StreamReader(typeof(CrossPlatformUI).Assembly.GetManifestResourceStream("EpicPenUIStandard." + fileName)))
            return readLayout(reader);
    }
}
