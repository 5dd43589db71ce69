/*
 * Defines a shape type with three cases, Rectangle, Line and Ellipse, along with debugger views
 * for them and the Container record, whose layout, appearance and input state are held as Rx
 * subjects. Each shape case carries stroke properties and a pair of BehaviorSubject points. A
 * reader can take a point's current value and also subscribe to later changes. In Container, most
 * settings are BehaviorSubject instances, while pointer, stylus, load and animation events flow
 * through plain Subject instances that replay nothing to late subscribers. Every getter returns
 * the stored instance itself, so all holders of a shape or Container push into and observe the
 * same streams.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
public static partial class CrossPlatformUI
{
  public abstract partial class Shape
  {
    /// <summary>
    /// Sealed so no case can replace it. A non-Shape argument, including null, makes the `as` cast
    /// yield null and the result is false. Any Shape argument is handed to the typed Equals(Shape)
    /// overload, so equality rules live in that one place.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      // The `as` cast returns null instead of throwing, so a foreign type falls through to the
      // false branch.
      CrossPlatformUI.Shape shape = obj as CrossPlatformUI.Shape;
      if (shape != null)
        return Equals(shape);
      return false;
    }

    /// <summary>
    /// Case 0 of the shape type. The DebuggerTypeProxy attribute makes the debugger show a
    /// RectangleView, which exposes Item1 and Item2, in place of the raw fields.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (RectangleView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Rectangle : CrossPlatformUI.Shape
    {
      /// <summary>
      /// Readonly, so the stroke properties object a Rectangle holds is fixed once it is
      /// constructed.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CrossPlatformUI.StrokeProperties item1;
      /// <summary>
      /// The tuple reference is readonly, but each BehaviorSubject inside it can still receive new
      /// points through OnNext. The shape therefore stays the same object while its geometry
      /// changes.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2;

      /// <summary>
      /// CompilationMapping marks this as case 0, field 0. Reflection-based tools use these
      /// indexes, so they must stay aligned with the case number and field order.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        [DebuggerNonUserCode] get => item1;
      }

      /// <summary>
      /// Field 1 of case 0. It returns the shared tuple, so callers subscribe to or push into the
      /// exact subjects this Rectangle holds.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => item2;
      }

      /// <summary>
      /// Internal, so only code inside this assembly can build a Rectangle. The arguments are
      /// stored as given, with no null check and no copying of the subjects.
      /// </summary>
      [DebuggerNonUserCode]
      internal Rectangle(CrossPlatformUI.StrokeProperties item1, Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// Case 1 of the shape type. Its layout matches Rectangle's, with stroke properties plus a pair
    /// of point subjects, and its debugger view is LineView.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (LineView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Line : CrossPlatformUI.Shape
    {
      /// <summary>
      /// Same role as in Rectangle: stroke properties fixed at construction.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CrossPlatformUI.StrokeProperties item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2;

      /// <summary>
      /// The indexes 1, 0 tie this getter to case 1, field 0. Changing the case order without
      /// updating these numbers would mislead reflection.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        [DebuggerNonUserCode] get => item1;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => item2;
      }

      /// <summary>
      /// Stores both arguments as they are. Any null passed here surfaces later, when a consumer
      /// reads Item1 or subscribes through Item2.
      /// </summary>
      [DebuggerNonUserCode]
      internal Line(CrossPlatformUI.StrokeProperties item1, Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// Case 2 of the shape type, with the same two-field layout and EllipseView as its debugger
    /// proxy.
    /// </summary>
    [Serializable]
    [DebuggerTypeProxy(typeof (EllipseView))]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Ellipse : CrossPlatformUI.Shape
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly CrossPlatformUI.StrokeProperties item1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2;

      /// <summary>
      /// Case 2, field 0. The stroke properties are returned directly from the readonly field.
      /// </summary>
      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        [DebuggerNonUserCode] get => item1;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => item2;
      }

      /// <summary>
      /// Internal constructor, like the other cases. Both values are taken by reference.
      /// </summary>
      [DebuggerNonUserCode]
      internal Ellipse(CrossPlatformUI.StrokeProperties item1, Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> item2)
      {
        this.item1 = item1;
        this.item2 = item2;
      }
    }

    /// <summary>
    /// Debugger proxy for Rectangle. The debugger constructs it with the inspected object and lists
    /// its public getters in place of the hidden fields.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class RectangleView
    {
      /// <summary>
      /// Hidden from the debugger so that only Item1 and Item2 appear, not the wrapped object a
      /// second time.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CrossPlatformUI.Shape.Rectangle _obj;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        // Reads the internal field directly rather than the public property, which is allowed
        // because both types sit in the same assembly.
        [DebuggerNonUserCode] get => _obj.item1;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => _obj.item2;
      }

      /// <summary>
      /// Public so the debugger can call this constructor when it builds the proxy. Its single
      /// parameter type must match the proxied class.
      /// </summary>
      [DebuggerNonUserCode]
      public RectangleView(CrossPlatformUI.Shape.Rectangle obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Same proxy pattern as RectangleView, applied to Line; its mapping indexes use case number 1.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class LineView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CrossPlatformUI.Shape.Line _obj;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        [DebuggerNonUserCode] get => _obj.item1;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => _obj.item2;
      }

      [DebuggerNonUserCode]
      public LineView(CrossPlatformUI.Shape.Line obj)
      {
        this._obj = obj;
      }
    }

    /// <summary>
    /// Proxy for Ellipse, using case number 2 in its mapping indexes.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class EllipseView
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal CrossPlatformUI.Shape.Ellipse _obj;

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
      public CrossPlatformUI.StrokeProperties Item1
      {
        [DebuggerNonUserCode] get => _obj.item1;
      }

      [DebuggerNonUserCode]
      [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
      public Tuple<BehaviorSubject<CrossPlatformUI.Point>, BehaviorSubject<CrossPlatformUI.Point>> Item2
      {
        [DebuggerNonUserCode] get => _obj.item2;
      }

      [DebuggerNonUserCode]
      public EllipseView(CrossPlatformUI.Shape.Ellipse obj)
      {
        this._obj = obj;
      }
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed partial class Container : IEquatable<CrossPlatformUI.Container>, IStructuralEquatable
  {
    /// <summary>
    /// Each field below backs one public getter that returns the same instance. The
    /// CompilationMapping indexes 0 to 31 follow this order, so adding or reordering members means
    /// renumbering them.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<string>> nameState;
    /// <summary>
    /// Unlike most members, border and tagText are plain values, not subjects, so consumers get no
    /// change notification for them from this class.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool borderState;
    /// <summary>
    /// An option value, where None is a distinct case from any number, so absent is kept separate
    /// from zero. BehaviorSubject replays the latest value to each new subscriber.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<double>> widthState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<double>> heightState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<CrossPlatformUI.HorizontalAlignment> horizontalAlignmentState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<CrossPlatformUI.VerticalAlignment> verticalAlignmentState;
    /// <summary>
    /// A four-double tuple pushed as one value, so the four numbers always change together in a
    /// single notification.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<double, double, double, double>> marginState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<Tuple<double, double, double, double>> marginPrivateState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<CrossPlatformUI.Color>> backgroundState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<double> opacityState;
    /// <summary>
    /// Plain doubles with no option wrapper, so this subject always has a numeric current value to
    /// replay.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<double> actualWidthState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<double> actualHeightState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<double> contentScaleFactorState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<CrossPlatformUI.Cursor>> cursorState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> visibleState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> clipToBoundsState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<bool> hitTestVisibleState;
    /// <summary>
    /// None means no tooltip. Some carries an observable of string with optional-string pairs
    /// together with a Content.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>> tooltipState;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal string tagText;
    /// <summary>
    /// Plain Subject for events, so a subscriber sees only events raised after it subscribes.
    /// Nothing is replayed, unlike the state subjects above.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> mouseEnterSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> mouseLeaveSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> mouseDownSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> mouseUpSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> mouseMoveSubject;
    /// <summary>
    /// Carries a bare double rather than MouseArgs, so wheel subscribers get a number and no
    /// pointer details.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<double> mouseWheelSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> stylusDownSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> stylusUpSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> stylusEnterSubject;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<CrossPlatformUI.MouseArgs> stylusLeaveSubject;
    /// <summary>
    /// Emits Unit, a signal with no payload; only the moment of the event matters.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<Unit> loadedSubject;
    /// <summary>
    /// Each push carries a whole list of seven-part entries, and each entry names its own target
    /// Container. One notification can therefore cover several containers at once.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal Subject<FSharpList<Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>> animateSubject;
    /// <summary>
    /// Holds a function rather than a value. A consumer takes the current function and invokes it
    /// with Unit to get an optional object; None stands for no object available.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal BehaviorSubject<FSharpFunc<Unit, FSharpOption<object>>> getNativeContainerState;

    /// <summary>
    /// Returns the subject itself, so a caller can both read and push names through it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public BehaviorSubject<FSharpOption<string>> name
    {
      get => this.nameState;
    }

    /// <summary>
    /// Returns the plain bool as it is, with no subject around it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public bool border
    {
      get => this.borderState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public BehaviorSubject<FSharpOption<double>> width
    {
      get => this.widthState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public BehaviorSubject<FSharpOption<double>> height
    {
      get => this.heightState;
    }

    /// <summary>
    /// The getter name is spelled differently from its backing field. Callers must use the name as
    /// it stands.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public BehaviorSubject<CrossPlatformUI.HorizontalAlignment> horozontalAlignment
    {
      get => this.horizontalAlignmentState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public BehaviorSubject<CrossPlatformUI.VerticalAlignment> verticalAlignment
    {
      get => this.verticalAlignmentState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public BehaviorSubject<Tuple<double, double, double, double>> margin
    {
      get => this.marginState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public BehaviorSubject<Tuple<double, double, double, double>> marginPrivate
    {
      get => this.marginPrivateState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public BehaviorSubject<FSharpOption<CrossPlatformUI.Color>> background
    {
      get => this.backgroundState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public BehaviorSubject<double> opacity
    {
      get => this.opacityState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public BehaviorSubject<double> actualWidth
    {
      get => this.actualWidthState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 11)]
    public BehaviorSubject<double> actualHeight
    {
      get => this.actualHeightState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 12)]
    public BehaviorSubject<double> contentScaleFactor
    {
      get => this.contentScaleFactorState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 13)]
    public BehaviorSubject<FSharpOption<CrossPlatformUI.Cursor>> cursor
    {
      get => this.cursorState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 14)]
    public BehaviorSubject<bool> visible
    {
      get => this.visibleState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 15)]
    public BehaviorSubject<bool> clipToBounds
    {
      get => this.clipToBoundsState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 16)]
    public BehaviorSubject<bool> hitTestVisible
    {
      get => this.hitTestVisibleState;
    }

    [CompilationMapping(SourceConstructFlags.Field, 17)]
    public BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>> tooltip
    {
      get => this.tooltipState;
    }

    /// <summary>
    /// A plain string, not observable.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 18)]
    public string tag
    {
      get => this.tagText;
    }

    /// <summary>
    /// Field 19 begins the run of event subjects. Calling OnNext here reaches every current
    /// subscriber of mouseEnter.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 19)]
    public Subject<CrossPlatformUI.MouseArgs> mouseEnter
    {
      get => this.mouseEnterSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 20)]
    public Subject<CrossPlatformUI.MouseArgs> mouseLeave
    {
      get => this.mouseLeaveSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 21)]
    public Subject<CrossPlatformUI.MouseArgs> mouseDown
    {
      get => this.mouseDownSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 22)]
    public Subject<CrossPlatformUI.MouseArgs> mouseUp
    {
      get => this.mouseUpSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 23)]
    public Subject<CrossPlatformUI.MouseArgs> mouseMove
    {
      get => this.mouseMoveSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 24)]
    public Subject<double> mouseWheel
    {
      get => this.mouseWheelSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 25)]
    public Subject<CrossPlatformUI.MouseArgs> stylusDown
    {
      get => this.stylusDownSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 26)]
    public Subject<CrossPlatformUI.MouseArgs> stylusUp
    {
      get => this.stylusUpSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 27)]
    public Subject<CrossPlatformUI.MouseArgs> stylusEnter
    {
      get => this.stylusEnterSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 28)]
    public Subject<CrossPlatformUI.MouseArgs> stylusLeave
    {
      get => this.stylusLeaveSubject;
    }

    [CompilationMapping(SourceConstructFlags.Field, 29)]
    public Subject<Unit> loaded
    {
      get => this.loadedSubject;
    }

    /// <summary>
    /// Returns the animate subject. Entries must be built as the exact seven-part tuple type, in
    /// the order the type declares.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 30)]
    public Subject<FSharpList<Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>> animate
    {
      get => this.animateSubject;
    }

    /// <summary>
    /// The last mapped field, index 31. Any new member added after it would take index 32.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Field, 31)]
    public BehaviorSubject<FSharpFunc<Unit, FSharpOption<object>>> getNativeContainer
    {
      get => this.getNativeContainerState;
    }
  }
}
