/*
 * Turns a parsed markup node tree into reactive Content values and flattens a built Content tree
 * into one list. BuildContent reads one ReaderNode's property map into a Container of subjects,
 * then branches on the node type name. Panel and wrapper nodes build their children by calling the
 * NodeToContentConverter over the child nodes. FlattenContent walks the result through the current
 * values of each node's child subjects. The two methods share no state; each BuildContent call
 * creates its own parsers and subjects.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Newtonsoft.Json;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Quotations;

public static partial class CrossPlatformUI
{
    /// <summary>
    /// Returns the subtree in post-order: every descendant comes before its parent, and c itself is
    /// last. For example, a Grid holding Rectangle A and a Border B around TextBlock T gives [A, T,
    /// B, Grid].
    /// </summary>
    internal static FSharpList<Content> FlattenContent(Content c) {
        // Single-element list appended after the children at the end, so the root always ends the
        // result.
        var self = FSharpList<Content>.Cons(c,FSharpList<Content>.Empty);
        FSharpList<Content> elements;
        // Ellipse, Image, Rectangle and TextBlock are leaves and add nothing before themselves;
        // any other tag throws MatchFailureException.
        switch(c.Tag){
        case Content.Tags.Ellipse:
          elements = FSharpList<Content>.Empty;
          break;
        case Content.Tags.Grid:
          var grid = (Content.Grid)c;
          // Reads the children subject's current value, so the result is a snapshot; children
          // pushed into the subject later are not in it.
          var gridChildren = grid.item2.Value;
          var gridFlattened = gridChildren.Select(x => FlattenContent(x)).ToArray();
          // Concatenates the per-child lists in child order, so siblings keep their declared order
          // and each child's own descendants stay grouped before it.
          elements = Microsoft.FSharp.Collections.SeqModule.ToList(Microsoft.FSharp.Collections.SeqModule.Concat<FSharpList<Content>, Content>(gridFlattened));
          break;
        case Content.Tags.Canvas:
          var canvas = (Content.Canvas)c;
          var canvasChildren = canvas.item2.Value;
          var canvasFlattened = canvasChildren.Select(x => FlattenContent(x)).ToArray();
          elements = Microsoft.FSharp.Collections.SeqModule.ToList(Microsoft.FSharp.Collections.SeqModule.Concat<FSharpList<Content>, Content>(canvasFlattened));
          break;
        case Content.Tags.Image:
          elements = FSharpList<Content>.Empty;
          break;
        case Content.Tags.Rectangle:
          elements = FSharpList<Content>.Empty;
          break;
        case Content.Tags.StackPanel:
          var stackPanel = (Content.StackPanel)c;
          var stackPanelChildren = stackPanel.item2.Value;
          var stackPanelFlattened = stackPanelChildren.Select(x => FlattenContent(x)).ToArray();
          elements = Microsoft.FSharp.Collections.SeqModule.ToList(Microsoft.FSharp.Collections.SeqModule.Concat<FSharpList<Content>, Content>(stackPanelFlattened));
          break;
        case Content.Tags.Border:
          var border = (Content.Border)c;
          var borderChild = border.item2.Value;
          // A Border or Window has exactly one child subject, so its flattened child list is used
          // directly with no concatenation.
          elements = FlattenContent(borderChild);
          break;
        case Content.Tags.TextBlock:
          elements = FSharpList<Content>.Empty;
          break;
        case Content.Tags.Window:
          var window = (Content.Window)c;
          var windowChild = window.item2.Value;
          elements = FlattenContent(windowChild);
          break;
        default:
          throw new Microsoft.FSharp.Core.MatchFailureException
                ("\\\\workstation.example\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\CrossPlatformUI\\CrossPlatformUI.fs", 609, 22);
    }
    // Children first, then the node itself, giving the post-order described above.
    return Microsoft.FSharp.Core.Operators.op_Append(elements,self);
  }

    /// <summary>
    /// Returns None (null) for node type names it does not handle, so callers mapping over child
    /// nodes can drop them.
    /// </summary>
    internal static FSharpOption<Content> BuildContent(ReaderNode node) {
        // Child nodes are converted through this function, and each child's node type then picks
        // its own branch.
        FSharpFunc<ReaderNode, FSharpOption<Content>> pullContent = new NodeToContentConverter();
        FSharpFunc<string, FSharpOption<double>> parseDouble = new DoubleParser();
        FSharpFunc<string, FSharpOption<bool>> parseBool = new OptionalBoolParser();
        FSharpFunc<string, bool> isVisible = new IsVisibleName();
        FSharpFunc<string, Cursor> cursor = new CursorParser();
        FSharpFunc<string, FontWeight> fontWeight = new FontWeightParser();
        FSharpFunc<string, bool> parseFlag = new FlagParser();
        FSharpFunc<string, FSharpOption<Color>> parseColor = new ColorParser();
        FSharpFunc<string, VerticalAlignment> verticalAlignment = new ParseVerticalAlignment();
        FSharpFunc<string, HorizontalAlignment> horizontalAlignment = new HorizontalAlignmentParser();
        FSharpFunc<string, TextAlignment> textAlignment = new ParseTextAlignment();
        FSharpFunc<string, Tuple<double, double, double, double>> thickness = new ParseThickness();

    // Shared state for every node type, seeded from the property map with defaults. Missing
    // alignments become Stretch, a missing Margin becomes (0,0,0,0), Opacity becomes 1.0,
    // Visibility becomes visible, ClipToBounds becomes false and IsHitTestVisible becomes true.
    // Width, Height, Opacity and the bool flags use Bind, so an unparsable string gives the same
    // result as an absent one. Alignments, Margin, Cursor and Visibility use Map, so any present
    // string goes straight to its parser. The event subjects are new for each node and are never
    // shared between nodes.
    var container = new Container(
        new BehaviorSubject<FSharpOption<string>>(node.propertyMap.TryFind("Name")),
        string.Equals(node.nodeTypeName, "Border"),

        new BehaviorSubject<FSharpOption<double>>(Microsoft.FSharp.Core.OptionModule.Bind(parseDouble, node.propertyMap.TryFind("Width"))),
        new BehaviorSubject<FSharpOption<double>>(Microsoft.FSharp.Core.OptionModule.Bind(parseDouble, node.propertyMap.TryFind("Height"))),

        new BehaviorSubject<HorizontalAlignment>(Microsoft.FSharp.Core.OptionModule.DefaultValue(HorizontalAlignment.Stretch, Microsoft.FSharp.Core.OptionModule.Map(horizontalAlignment,node.propertyMap.TryFind("HorizontalAlignment")))),
        new BehaviorSubject<VerticalAlignment>(Microsoft.FSharp.Core.OptionModule.DefaultValue(VerticalAlignment.Stretch, Microsoft.FSharp.Core.OptionModule.Map(verticalAlignment,node.propertyMap.TryFind("VerticalAlignment")))),
        new BehaviorSubject<Tuple<double,double,double,double>>(Microsoft.FSharp.Core.OptionModule.DefaultValue(new Tuple<double,double,double,double>(0.0,0.0,0.0,0.0),Microsoft.FSharp.Core.OptionModule.Map(thickness, node.propertyMap.TryFind("Margin")))),
        new BehaviorSubject<Tuple<double,double,double,double>>(new Tuple<double,double,double,double>(0.0,0.0,0.0,0.0)),

        new BehaviorSubject<FSharpOption<Color>>(Microsoft.FSharp.Core.OptionModule.Bind(parseColor, node.propertyMap.TryFind("Background"))),
        new BehaviorSubject<double>(Microsoft.FSharp.Core.OptionModule.DefaultValue(1.0, Microsoft.FSharp.Core.OptionModule.Bind(parseDouble, node.propertyMap.TryFind("Opacity")))),

        new BehaviorSubject<double>(0.0),
        new BehaviorSubject<double>(0.0),
        new BehaviorSubject<double>(1.0),

        new BehaviorSubject<FSharpOption<Cursor>>(Microsoft.FSharp.Core.OptionModule.Map(cursor, node.propertyMap.TryFind("Cursor"))),

        new BehaviorSubject<bool>(Microsoft.FSharp.Core.OptionModule.DefaultValue(true, Microsoft.FSharp.Core.OptionModule.Map(isVisible, node.propertyMap.TryFind("Visibility")))),
        new BehaviorSubject<bool>(Microsoft.FSharp.Core.OptionModule.DefaultValue(false, Microsoft.FSharp.Core.OptionModule.Bind(parseBool, node.propertyMap.TryFind("ClipToBounds")))),
        new BehaviorSubject<bool>(Microsoft.FSharp.Core.OptionModule.DefaultValue(true, Microsoft.FSharp.Core.OptionModule.Bind(parseBool, node.propertyMap.TryFind("IsHitTestVisible")))),
        new BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>,Content>>>(null),
        Microsoft.FSharp.Core.OptionModule.DefaultValue("",node.propertyMap.TryFind("Tag")),

        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<double>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<MouseArgs>(),
        new Subject<Unit>(),

        new Subject<FSharpList<Tuple<Container,AnimationType,FSharpOption<double>,double,FSharpOption<TimeSpan>,TimeSpan,AnimationEase>>>(),

        new BehaviorSubject<FSharpFunc<Unit,FSharpOption<object>>>(new NoValueProvider())
    );

        // Grid and UserControl both produce a Grid; children are converted in order and kept only
        // where the selector returns Some.
        if(string.Equals(node.nodeTypeName,"Grid") || string.Equals(node.nodeTypeName, "UserControl"))
            return FSharpOption<Content>.Some(Content.NewGrid(container,new BehaviorSubject<Content[]>(ListModule.ToArray(ListModule.Choose<FSharpOption<Content>, Content>(new GridChildSelector(), ListModule.Map(pullContent, node.childNodes))))));

        // Canvas children go through the same convert-then-choose pipeline, with a Canvas-specific
        // selector.
        if (string.Equals(node.nodeTypeName, "Canvas"))
            return FSharpOption<Content>.Some(Content.NewCanvas(container, new BehaviorSubject<Content[]>(ListModule.ToArray(ListModule.Choose<FSharpOption<Content>, Content>(new CanvasChildSelector(), ListModule.Map(pullContent, node.childNodes))))));

        if (string.Equals(node.nodeTypeName, "Ellipse")){
            // Fill replaces the value seeded from Background; if Fill is absent or unparsable, the
            // background becomes None even when Background was set.
            container.background.OnNext(OptionModule.Bind(parseColor, node.propertyMap.TryFind("Fill")));
            return FSharpOption<Content>.Some(Content.NewEllipse(container));
        }

        // The image subject starts with an empty bitmap built from two empty arrays; no source
        // property is read here.
        if (string.Equals(node.nodeTypeName, "Image"))
            return FSharpOption<Content>.Some(Content.NewImage(container, new BehaviorSubject<BitmapImage>(new BitmapImage(new object[0], new object[0]))));

        if (string.Equals(node.nodeTypeName, "Rectangle")){
            // Same Fill rule as Ellipse: Fill overrides Background, including with None.
            container.background.OnNext(OptionModule.Bind(parseColor, node.propertyMap.TryFind("Fill")));
            return FSharpOption<Content>.Some(Content.NewRectangle(container));
        }

        // The StackPanel branch differs from Grid and Canvas only in the chooser it passes to
        // Choose.
        if (string.Equals(node.nodeTypeName, "StackPanel"))
            return FSharpOption<Content>.Some(Content.NewStackPanel(container, new BehaviorSubject<Content[]>(ListModule.ToArray(ListModule.Choose<FSharpOption<Content>, Content>(new ReturnContent(), ListModule.Map(pullContent, node.childNodes))))));

        if (string.Equals(node.nodeTypeName, "Border")) {
            // A missing BorderBrush defaults to transparent and a missing BorderThickness to
            // (0,0,0,0); the container was already flagged as a border by the type-name check
            // above.
            var border = new Border(
                new BehaviorSubject<Color>(Microsoft.FSharp.Core.OptionModule.DefaultValue(Colors.transparent, OptionModule.Bind(parseColor,node.propertyMap.TryFind("BorderBrush")))),
                new BehaviorSubject<Tuple<double,double,double,double>>(Microsoft.FSharp.Core.OptionModule.DefaultValue(new Tuple<double,double,double,double>(0.0,0.0,0.0,0.0), Microsoft.FSharp.Core.OptionModule.Map(thickness, node.propertyMap.TryFind("BorderThickness"))))
            );
            // Only the first chosen child is kept, and any others are dropped. If no child
            // survives the selector, ListModule.Item(0, …) throws instead of returning None.
            return FSharpOption<Content>.Some(Content.NewBorder(container,new BehaviorSubject<Content>(ListModule.Item(0, ListModule.Choose<FSharpOption<Content>, Content>(new BorderChildSelector(), ListModule.Map(pullContent, node.childNodes)))),border));
        }

        if (string.Equals(node.nodeTypeName, "TextBlock")){
            // Text blocks are built by BuildTextBlock, which receives the shared container and the
            // text-related parsers.
            return BuildTextBlock(node, parseDouble, fontWeight, parseFlag, parseColor, textAlignment, container, null);
        }

        // Window state starts from fixed defaults (not top-most, zero numeric values apart from
        // three set to 1.0, an empty string, no rectangle). None of it is read from the node's
        // properties.
        if (string.Equals(node.nodeTypeName, "Window")){
            var window = new Window(
                new Subject<Unit>(),
                new BehaviorSubject<TopMostMode>(TopMostMode.NotTopMost),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(0.0),
                new BehaviorSubject<double>(1.0),
                new BehaviorSubject<double>(1.0),
                new BehaviorSubject<FSharpOption<Rectangle>>(null),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<FSharpFunc<Unit,Unit>>(),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<Tuple<int,int,int,int>>(new Tuple<int,int,int,int>(0,0,0,0)),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new BehaviorSubject<double>(1.0),
                new BehaviorSubject<string>(""),
                new Subject<Unit>()
            );
            // Uses the same first-child rule as Border, so a Window with no surviving child throws
            // here.
            return FSharpOption<Content>.Some(Content.NewWindow(container,new BehaviorSubject<Content>(ListModule.Item(0, ListModule.Choose<FSharpOption<Content>, Content>(new WindowChildSelector(), ListModule.Map(pullContent, node.childNodes)))),window));
        }
        // Null is F#'s representation of None for FSharpOption, so unknown element types are
        // skipped by the callers' Choose selectors rather than failing.
        return null;
    }
}
