/*
 * Defines the last three cases of the Content union (a shape, a window and a wrapped WPF element),
 * a debugger proxy class for each case numbered 0 to 10, and the ReaderNode record with its
 * structural equality, hashing and ordering. Each Content case passes its case number to the base
 * constructor and stores its payload in readonly fields that the debugger is told to hide. Its
 * DebuggerTypeProxy attribute then points the debugger at the matching view class, which reads
 * those internal fields directly and shows them as properties. ReaderNode holds a tree of child
 * nodes plus a string-to-string property map. Its Equals and GetHashCode combine all five fields,
 * children included, so their cost grows with the size of the tree; ordering is handed to
 * CompareReaderNodes and CompareReaderNodesWith.
 */
using System;
using System.Collections;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class CrossPlatformUI
{
  public abstract partial class Content : IEquatable<Content>, IStructuralEquatable
  {
    /// <summary>
    /// Case 8 of Content wraps one Shape. The 8 passed to the base constructor is the case tag, and
    /// the 8 in the CompilationMapping attributes here and in ContentShapeDebugView names the same
    /// case, so these numbers must stay in step.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(ContentShapeDebugView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class ContentShape : Content
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly Shape item;
      /// <summary>
      /// Internal, so only code in this assembly creates the case; the payload is stored as given,
      /// with no null check.
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCode] internal ContentShape(Shape item) : base(8)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Shape Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    /// <summary>
    /// Case 9 holds a Container, a BehaviorSubject carrying the window's single Content, and a
    /// platform window. A BehaviorSubject always holds a current value and replays it to each new
    /// subscriber, so pushing a new Content into it replaces what the window shows.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(WindowDebugView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class Window : Content
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly Container item1;
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly BehaviorSubject<Content> item2; [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly CrossPlatformUI.Window item3;
      [System.Diagnostics.DebuggerNonUserCode] internal Window(Container item1, BehaviorSubject<Content> item2, CrossPlatformUI.Window item3) : base(9)
      {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return item1;
        }
      }
      /// <summary>
      /// Returns the subject itself rather than its current value, so a caller can both subscribe
      /// to it and push new content with OnNext.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return item2;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
      [System.Diagnostics.DebuggerNonUserCode]
      public CrossPlatformUI.Window Item3
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return item3;
        }
      }
    }
    /// <summary>
    /// Case 10 holds an untyped object; nothing here checks its type, so code that consumes the
    /// element must cast it itself.
    /// </summary>
    [Serializable]
    [System.Runtime.CompilerServices.SpecialName]
    [System.Diagnostics.DebuggerTypeProxy(typeof(WPFElementDebugView))]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    public class WPFElement : Content
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal readonly object item;
      [System.Diagnostics.DebuggerNonUserCode] internal WPFElement(object item) : base(10)
      {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public object Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return item;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 0 (Image). The debugger builds it from the inspected value and shows
    /// its properties in place of the hidden fields. Because it reads the case's internal fields
    /// directly, renaming or retyping a field of the case means changing this view too.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ImageDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Image _obj;
      [System.Diagnostics.DebuggerNonUserCode] public ImageDebugView(Image obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      /// <summary>
      /// Shows the subject object, not the bitmap, so the debugger displays the subject's own
      /// state, such as its current value.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<BitmapImage> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 1 (TextBlock), exposing the container and the platform text block.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class TextBlockDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal TextBlock _obj;
      [System.Diagnostics.DebuggerNonUserCode] public TextBlockDebugView(TextBlock obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public CrossPlatformUI.TextBlock Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 2 (Grid). The children live in a BehaviorSubject of Content arrays,
    /// so a change to the child list is published as a whole new array.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class GridDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Grid _obj;
      [System.Diagnostics.DebuggerNonUserCode] public GridDebugView(Grid obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content[]> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 3 (Canvas), with the same container-plus-child-array layout as Grid.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class CanvasDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Canvas _obj;
      [System.Diagnostics.DebuggerNonUserCode] public CanvasDebugView(Canvas obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content[]> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 4 (StackPanel), with the same container-plus-child-array layout as
    /// Grid and Canvas.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class StackPanelDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal StackPanel _obj;
      [System.Diagnostics.DebuggerNonUserCode] public StackPanelDebugView(StackPanel obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 4, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 4, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content[]> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 5 (Border). Unlike the panel cases, a border carries a single child
    /// Content, plus the platform border object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class BorderDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Border _obj;
      [System.Diagnostics.DebuggerNonUserCode] public BorderDebugView(Border obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 5, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 5, 2)]
      [System.Diagnostics.DebuggerNonUserCode]
      public CrossPlatformUI.Border Item3
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item3;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 6 (Rectangle). The case has a single field, so its property is named
    /// Item instead of Item1.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class RectangleDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Rectangle _obj;
      [System.Diagnostics.DebuggerNonUserCode] public RectangleDebugView(Rectangle obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 6, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 7 (Ellipse), which like Rectangle carries only its container.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class EllipseDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal Ellipse _obj;
      [System.Diagnostics.DebuggerNonUserCode] public EllipseDebugView(Ellipse obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 7, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 8, named by the DebuggerTypeProxy attribute on ContentShape above.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class ContentShapeDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal CrossPlatformUI.Content.ContentShape _obj;
      [System.Diagnostics.DebuggerNonUserCode] public ContentShapeDebugView(CrossPlatformUI.Content.ContentShape obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 8, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Shape Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 9, showing the same three fields as the Window case's own Item1 to
    /// Item3 properties.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class WindowDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal CrossPlatformUI.Content.Window _obj;
      [System.Diagnostics.DebuggerNonUserCode] public WindowDebugView(CrossPlatformUI.Content.Window obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 9, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public Container Item1
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item1;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 1)]
      [System.Diagnostics.DebuggerNonUserCode]
      public BehaviorSubject<Content> Item2
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item2;
        }
      }
      [CompilationMapping(SourceConstructFlags.Field, 9, 2)]
      [System.Diagnostics.DebuggerNonUserCode]
      public CrossPlatformUI.Window Item3
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item3;
        }
      }
    }
    /// <summary>
    /// Debugger proxy for case 10; the wrapped object is shown with whatever runtime type it has.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal class WPFElementDebugView
    {
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal CrossPlatformUI.Content.WPFElement _obj;
      [System.Diagnostics.DebuggerNonUserCode] public WPFElementDebugView(CrossPlatformUI.Content.WPFElement obj) { _obj = obj; }
      [CompilationMapping(SourceConstructFlags.Field, 10, 0)]
      [System.Diagnostics.DebuggerNonUserCode]
      public object Item
      {
        [System.Diagnostics.DebuggerNonUserCode]
        get
        {
          return _obj.item;
        }
      }
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class ReaderNode : IEquatable<ReaderNode>, IStructuralEquatable, IComparable<ReaderNode>, IComparable, System.Collections.IStructuralComparable
  {
    /// <summary>
    /// Backing fields for the five record fields, numbered 0 to 4 by the CompilationMapping
    /// attributes below. Equals tests them in that order, and GetHashCode mixes them in reverse
    /// order.
    /// </summary>
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal FSharpList<ReaderNode> childNodes; [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal FSharpMap<string, string> propertyMap; [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal string nodeName; [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal string nodeTypeName; [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] internal int skipLevel;
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpList<ReaderNode> children { get { return childNodes; } }
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpMap<string, string> properties { get { return propertyMap; } }
    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public string name { get { return nodeName; } }
    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public string typeName { get { return nodeTypeName; } }
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public int levelSkip { get { return skipLevel; } }
    /// <summary>
    /// Stores every argument as given. Children must not be null: GetHashCode and Equals call
    /// methods on childNodes directly. An empty F# list is a real object and is fine.
    /// </summary>
    public ReaderNode(FSharpList<ReaderNode> children, FSharpMap<string, string> properties, string name, string typeName, int levelSkip)
    {
      childNodes = children; propertyMap = properties; nodeName = name; nodeTypeName = typeName; skipLevel = levelSkip;
    }
    /// <summary>
    /// Formats with the F# "%+A" structured printer, which lays out every record field and recurses
    /// into the child nodes, so output grows with the tree.
    /// </summary>
    public override string ToString()
    {
      return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ReaderNode, string>>(new PrintfFormat<FSharpFunc<ReaderNode, string>, Unit, string, string, ReaderNode>("%+A")).Invoke(this);
    }
    public int CompareTo(ReaderNode obj)
    {
      // A null argument sorts before a non-null node (this returns 1). Ordering of two nodes is
      // delegated to CompareReaderNodes, whose rule is not shown here.
      return this == null ? obj == null ? 0 : -1 : obj == null ? 1 : CrossPlatformUI.CompareReaderNodes(this, obj, null);
    }
    /// <summary>
    /// The cast throws InvalidCastException for any object that is not a ReaderNode. A null
    /// argument casts to null and takes the typed overload's null branch.
    /// </summary>
    public int CompareTo(object obj)
    {
      return this.CompareTo((ReaderNode)obj);
    }
    public int CompareTo(object obj, System.Collections.IComparer comp)
    {
      // As in the untyped overload, the cast throws for a non-ReaderNode argument, and null passes
      // through to the null branch.
      ReaderNode other = (ReaderNode)obj;
      // Same null ordering as the typed overload, but field comparison goes through CompareReaderNodesWith with the
      // caller's comparer.
      return this == null ? other == null ? 0 : -1 : other == null ? 1 : CrossPlatformUI.CompareReaderNodesWith(comp, this, other, null);
    }
    /// <summary>
    /// Builds the hash by folding each field into a running value with the same step: add the
    /// field's hash, the running hash shifted left by 6 and the running hash shifted right by 2 to
    /// a fixed constant. Equal nodes under Equals give equal hashes because both use the same
    /// fields.
    /// </summary>
    public int GetHashCode(System.Collections.IEqualityComparer comp)
    {
      if (this == null) return 0;
      int hash = 0;
      // The running hash starts at 0, so both shift terms are 0 and the first result is the
      // constant plus skipLevel; for skipLevel 2 that is -1640531525. In the default unchecked
      // context the later sums wrap on overflow rather than throw.
      hash = -1640531527 + (skipLevel + ((hash << 6) + (hash >> 2)));
      // A null string adds 0, so it collides with any string whose hash is 0, but Equals still
      // tells them apart. Strings use their own GetHashCode, not comp.
      hash = -1640531527 + ((nodeTypeName != null ? nodeTypeName.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
      hash = -1640531527 + ((nodeName != null ? nodeName.GetHashCode() : 0) + ((hash << 6) + (hash >> 2)));
      // The property map is hashed through the supplied comparer, so a custom comparer can change
      // how its keys and values contribute.
      hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpMap<string, string>>(comp, propertyMap) + ((hash << 6) + (hash >> 2)));
      // Hashing the children recurses into every descendant through the same comparer, so the cost
      // is proportional to the total number of nodes in the subtree.
      hash = -1640531527 + (childNodes.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
      return hash;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer so the plain hash agrees with the structural hash used
    /// by F# collections.
    /// </summary>
    public sealed override int GetHashCode()
    {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Any object that is not a ReaderNode, null included, gives false through the as cast. The
    /// &amp;&amp; chain stops at the first differing field, checking children first, then
    /// properties, name, type name and skip level.
    /// </summary>
    public bool Equals(object obj, System.Collections.IEqualityComparer comp)
    {
      if (this == null) return obj == null;
      ReaderNode other = obj as ReaderNode;
      return other != null
        && childNodes.Equals((object)other.childNodes, comp)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpMap<string, string>>(comp, propertyMap, other.propertyMap)
        && string.Equals(nodeName, other.nodeName)
        && string.Equals(nodeTypeName, other.nodeTypeName)
        && skipLevel == other.skipLevel;
    }
    /// <summary>
    /// Typed equality compares the list and map with F#'s ER-form generic equality instead of a
    /// caller's comparer. Comparing children this way calls each child's own equality, so two trees
    /// are equal only if every nested node matches.
    /// </summary>
    public bool Equals(ReaderNode obj)
    {
      return this == null ? obj == null : obj != null
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<ReaderNode>>(childNodes, obj.childNodes)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpMap<string, string>>(propertyMap, obj.propertyMap)
        && string.Equals(nodeName, obj.nodeName)
        && string.Equals(nodeTypeName, obj.nodeTypeName)
        && skipLevel == obj.skipLevel;
    }
  }//class def
}//module def
