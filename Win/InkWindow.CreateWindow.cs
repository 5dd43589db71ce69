/*
 * Builds one transparent ink window per screen and keeps it in step with the view model.
 * createWindow makes the InkHostWindow, an InkCanvas and the text surface under one scale
 * transform. It then turns window and canvas events into observables through add/remove function
 * pairs and handler factories. The observer classes map view-model values (brush mode, pen sizes,
 * colour, whiteboard mode, ink visibility) onto the canvas and the window. Touch strokes are
 * tracked in a dictionary keyed by event type and device id. A shared undoInProgress cell stops
 * reloaded strokes from being reported as new undo states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Input.StylusPlugIns;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static ViewModel;
using Core = DraleRel.Core;
using RuntimeHelpers = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers;
using LoadWindowParams = DraleRel.InkWindow.LoadWindowParams<System.Windows.Ink.Stroke, System.Windows.UIElement>;
using InkWindowInfo = DraleRel.InkWindow.InkWindowInfo<System.Windows.Ink.Stroke, System.Windows.UIElement>;
using UndoState = DraleRel.InkWindow.UndoState<System.Windows.Ink.Stroke, System.Windows.UIElement>;

public static partial class InkWindow
{
    public abstract partial class ScreenInfo
    {
        /// <summary>
        /// Debugger proxy for the Primary case: it hides the raw _obj and shows the case's screen
        /// as Item.
        /// </summary>
        internal class PrimaryDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Primary _obj;
            [DebuggerNonUserCode] public PrimaryDebugView(Primary obj) { _obj = obj; }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            [DebuggerNonUserCode]
            public global::System.Windows.Forms.Screen Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }

        /// <summary>
        /// Debugger proxy for the Secondary case: it shows the case's two fields, an int and a
        /// screen, as Item1 and Item2.
        /// </summary>
        internal class SecondaryDebugView
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)] internal Secondary _obj;
            [DebuggerNonUserCode] public SecondaryDebugView(Secondary obj) { _obj = obj; }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public int Item1
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item1;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            [DebuggerNonUserCode]
            public global::System.Windows.Forms.Screen Item2
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item2;
                }
            }
        }
    }

    internal sealed partial class TouchMoveObserver : FSharpFunc<EventArgs, Unit>
    {
        /// <summary>
        /// The dictionary is shared with the code that starts and ends touch strokes, so one entry
        /// lives from a contact's down to its up.
        /// </summary>
        [DebuggerNonUserCode]
        internal TouchMoveObserver(InkCanvas inkCanvas, Dictionary<Tuple<Type, int>, Stroke> touchStrokes)
        {
            this.inkCanvas = inkCanvas;
            this.touchStrokes = touchStrokes;
        }

        /// <summary>
        /// Adds the moved contact's points to the stroke StartTouchStroke began for it; a contact
        /// with no stroke (not in ink mode) is passed over.
        /// </summary>
        public override Unit Invoke(EventArgs args)
        {
            // GetTouchInfo returns the args type, the device id, and a function that reads the
            // contact's points relative to a given element.
            Tuple<Type, int, FSharpFunc<InkCanvas, StylusPointCollection>> tuple = InkWindow.GetTouchInfo<InkCanvas>(args);
            // The key includes the args type, so contacts from different event types that share a
            // device id are tracked apart.
            Tuple<Type, int> key = new Tuple<Type, int>(tuple.Item1, tuple.Item2);
            // Without this check, the indexer would throw KeyNotFoundException for a contact that
            // never started a stroke.
            if (touchStrokes.ContainsKey(key))
            {
                // The points are read relative to inkCanvas, and appending them grows the stroke
                // that is already on the canvas.
                touchStrokes[key].StylusPoints.Add(tuple.Item3.Invoke(inkCanvas));
            }
            return null;
        }
    }

    /// <summary>
    /// The ink window for one screen, as the start-up's createInkWindow takes it.
    /// </summary>
    public static FSharpFunc<LoadWindowParams, InkWindowInfo> createInkWindow
    {
        get
        {
            // Each get builds a new F# function that wraps createWindow.
            return FuncConvert.FromFunc<LoadWindowParams, InkWindowInfo>(createWindow);
        }
    }

    /// <summary>
    /// Builds the ink window for one screen: the window, its ink canvas and text surface, and the
    /// handlers that keep them in step with the view model. Call it on the UI thread. Every
    /// subscription goes into the window's disposal list, which is disposed when it closes.
    /// </summary>
    public static InkWindowInfo createWindow(LoadWindowParams pars)
    {
        // A ref cell, so the collector and the Closing handler both see the same list as it grows.
        FSharpRef<FSharpList<IDisposable>> dispList = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
        // DisposableCollector adds each IDisposable it is given to the list held in dispList.
        FSharpFunc<IDisposable, Unit> addToDispList = new DisposableCollector(dispList);
        InkHostWindow window = new InkHostWindow();
        // Closing is turned into an observable. DisposeListOnClosing reads the shared cell when
        // the window starts to close.
        CommonExtensions.AddToObservable<CancelEventArgs>(RuntimeHelpers.CreateEvent<CancelEventHandler, CancelEventArgs>(new ClosingSubscriber(window), new ClosingUnsubscriber(window), new CancelEventHandlerFactory()), new DisposeListOnClosing(dispList));

        // The ink and the text share one scale, set from the UI scale by DpiScaleUpdater.
        ScaleTransform inkTransform = new ScaleTransform(1.0, 1.0);
        // A Transparent brush, unlike a null Background, makes the empty canvas hit-testable, so
        // pen and mouse input anywhere over the window reaches it.
        InkCanvas inkCanvas = new InkCanvas() { Background = Brushes.Transparent };
        // LayoutTransform, unlike RenderTransform, is applied before layout, so the grid is
        // measured and arranged at the scaled size.
        window.inkCanvasGrid.LayoutTransform = inkTransform;
        window.inkCanvasGrid.Children.Add(inkCanvas);

        // One cell, shared by the clear handler, WindowLoadedHandler and PushInkUndoState, which
        // all read or write the same contents.
        FSharpRef<bool> undoInProgress = new FSharpRef<bool>(false);
        FSharpFunc<Stroke[], Unit> newInkUndoState = new NewStrokeUndoHandler(pars.newInkUndoState);
        // The same subject instance goes to the text surface and to WindowLoadedHandler.
        Subject<UIElement[]> newTextUndoState = new Subject<UIElement[]>();
        // Starts as false; the Activated and Deactivated subscriptions below set it, and the text
        // surface receives it.
        BehaviorSubject<bool> windowHasFocus = new BehaviorSubject<bool>(false);
        // Activated marks the window focused through MarkSubjectActive. Both focus handlers are
        // built by CreateEventHandlerFactory.
        CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new AddActivatedHandler(window), new RemoveActivatedHandler(window), new CreateEventHandlerFactory()), new MarkSubjectActive(windowHasFocus));
        CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new AddDeactivatedHandler(window), new RemoveDeactivatedHandler(window), new CreateEventHandlerFactory()), new MarkSubjectInactive(windowHasFocus));

        // The eraser's positions over the ink canvas, so it erases text it passes over too.
        IObservable<Point> eraseMousePos = ObservableModule.Map<MouseEventArgs, Point>(new ErasePositionSelector(inkCanvas), ObservableModule.Filter<MouseEventArgs>(new EraserDragFilter(pars.viewModel.BrushMode), RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new AddPreviewMouseMoveHandler(inkCanvas), new RemovePreviewMouseMoveHandler(inkCanvas), new MouseMoveHandlerFactory())));
        // The tuple holds the text grid (Item1), an action passed to the clear handler below
        // (Item2) and a function that returns the current text items (Item3, returned to the
        // caller).
        Tuple<Grid, FSharpFunc<Unit, Unit>, FSharpFunc<Unit, IEnumerable<UIElement>>> textSurface = TextSurface.createTextSurface(pars.initialTextItems, pars.viewModel.BrushMode, windowHasFocus, pars.viewModel, pars.toolsTrackTheirOwnSize, pars.viewModel.CurrentColor, newTextUndoState, new NewTextUndoHandler(pars.newInkUndoState), eraseMousePos, addToDispList);
        // Added after inkCanvas, so the text grid is drawn above the ink and is hit-tested first
        // where it has content.
        window.inkCanvasGrid.Children.Add(textSurface.Item1);

        // Starts at 1.0. As a BehaviorSubject, it gives its latest value to each new subscriber,
        // so a late subscriber still gets the current scale.
        BehaviorSubject<double> uiScale = new BehaviorSubject<double>(1.0);
        InstallDynamicRenderer(uiScale, window, addToDispList, inkCanvas, null);
        // The capture surface (region screenshots: Save, Copy, Cancel) and the tool tips, over the ink.
        AddSurfaces(pars, window, uiScale, addToDispList);
        // The shape tools: a drag on the ink draws the line, ellipse, rectangle or arrow into it.
        AddShapesSurface(pars, inkCanvas, addToDispList);
        AttachMouseWheelHandler(pars, inkCanvas);
        // While a pen, mouse or touch stroke lasts on the ink (touch comes as a stylus), the toolbar
        // is raised and lets the pointer through (ToolbarState listens to InkWindowPressed).
        inkCanvas.PreviewMouseDown += (sender, e) => pars.viewModel.InkWindowPressed.OnNext(true);
        inkCanvas.PreviewStylusDown += (sender, e) => pars.viewModel.InkWindowPressed.OnNext(true);
        inkCanvas.PreviewMouseUp += (sender, e) => pars.viewModel.InkWindowPressed.OnNext(false);
        inkCanvas.PreviewStylusUp += (sender, e) => pars.viewModel.InkWindowPressed.OnNext(false);

        // InkCanvas keeps its InkPresenter, and the presenter keeps its renderer, private, so both
        // are read by reflection. Nothing is invoked here; the handles go to InkColorApplier.
        object inkPresenter = typeof(InkCanvas).GetProperty("InkPresenter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inkCanvas);
        object inkRenderer = typeof(InkPresenter).GetField("_renderer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(inkPresenter);
        MethodInfo turnOffHighContrast = inkRenderer.GetType().GetMethod("TurnHighContrastOff", BindingFlags.NonPublic | BindingFlags.Instance);
        // The public DefaultDrawingAttributes setter, taken as a MethodInfo so that
        // InkColorApplier can call it along with the reflected renderer method.
        MethodInfo setDrawingAttributes = typeof(InkCanvas).GetProperty("DefaultDrawingAttributes").GetSetMethod();
        // Built now and run later: the action is handed to WindowLoadedHandler.
        FSharpFunc<Unit, Unit> disableHighContrastSettings = new InkColorApplier(pars, inkCanvas, setDrawingAttributes, inkRenderer, turnOffHighContrast);

        // Both cells start as null, which is F#'s None. ExtendedStyleInitializer fills them on
        // SourceInitialized, and LoadedSubscription reads them on Loaded, which WPF raises after
        // SourceInitialized.
        FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong = new FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>>(null);
        FSharpRef<FSharpOption<int>> extendedStyle = new FSharpRef<FSharpOption<int>>(null);
        CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new SourceInitializedAttach(window), new SourceInitializedDetach(window), new SourceEventHandlerFactory()), new ExtendedStyleInitializer(setWindowLong, extendedStyle, window));
        CommonExtensions.AddToObservable<RoutedEventArgs>(RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new LoadedSubscriber(window), new LoadedUnsubscriber(window), new RoutedEventHandlerFactory()), new WindowLoadedHandler(window, inkCanvas, pars, uiScale, addToDispList, disableHighContrastSettings, undoInProgress, newInkUndoState, newTextUndoState, inkTransform));
        // A second Loaded subscription, built with RoutedEventHandlerFactory3, runs
        // LoadedSubscription with the two style cells.
        CommonExtensions.AddToObservable<RoutedEventArgs>(RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new LoadedAttach(window), new LoadedDetach(window), new RoutedEventHandlerFactory3()), new LoadedSubscription(pars, setWindowLong, extendedStyle, window, addToDispList));

        // Clear wipes this window's text and ink; the start-up records the cleared state itself.
        InvokeOnDispatcher invoke = new InvokeOnDispatcher(window);
        // For every ClearClicked value, InvokeOnWindow passes the clear handler to the dispatcher;
        // the value itself is ignored.
        addToDispList.Invoke(Core.robustSubscribe<Unit>(new InvokeOnWindow<Unit>(invoke, CreateUndoHandler<Unit>(inkCanvas, undoInProgress, textSurface.Item2)), pars.viewModel.ClearClicked));
        // Each InkVisible value shows or hides the window through the same dispatcher invoker.
        addToDispList.Invoke(Core.robustSubscribe<bool>(new InkVisibilityApplier(window, invoke), pars.viewModel.InkVisible));

        // invoke lets callers run code on this window's thread, and the strokes provider hands out
        // the canvas's live collection.
        return new InkWindowInfo(invoke, new CloseWindowAction(window), true, new InkStrokesProvider(inkCanvas), textSurface.Item3);
    }

    internal static void PushInkUndoState(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Stroke[], Unit> newInkUndoState, Unit unitVar)
    {
        // Strokes reloaded by an undo or a clear also raise these events; they are not new states.
        if (!undoInProgress.contents)
        {
            // ToArray copies the stroke references into a new array, so later adds and removes on
            // the canvas do not change this state. The Stroke objects themselves are shared, not
            // copied.
            newInkUndoState.Invoke(inkCanvas.Strokes.ToArray());
        }
    }

    /// <summary>
    /// Removing a key that is not tracked does nothing: Dictionary.Remove returns false and does
    /// not throw.
    /// </summary>
    internal static void EndTouchStroke(LoadWindowParams pars, Dictionary<Tuple<Type, int>, Stroke> touchStrokes, Type argsType, int deviceId, FSharpFunc<IInputElement, StylusPointCollection> getPoints)
    {
        // The lifted contact's stroke is finished: it is no longer tracked. (The mouse up WPF
        // promotes from it reports the finished stroke, through MouseButtonForwarder.)
        touchStrokes.Remove(new Tuple<Type, int>(argsType, deviceId));
    }

    /// <summary>
    /// Size of the pen tip in pixels at a UI scale of 1.
    /// </summary>
    internal static double PenSizeToWidth(PenSize size)
    {
        // Example: Medium gives 5.0. Any tag not listed here falls through to 12.0.
        switch (size.Tag)
        {
            case PenSize.Tags.VerySmall: return 2.0;
            case PenSize.Tags.Small: return 3.0;
            case PenSize.Tags.Medium: return 5.0;
            case PenSize.Tags.Large: return 8.0;
            default: return 12.0;
        }
    }

    internal sealed partial class WindowLoadedHandler : FSharpFunc<RoutedEventArgs, Unit>
    {
        /// <summary>
        /// These fields hold the objects createWindow built, so the Loaded handler works on the
        /// same canvas, subjects and undo cell.
        /// </summary>
        public InkHostWindow window;
        public InkCanvas inkCanvas;
        public LoadWindowParams pars;
        public BehaviorSubject<double> uiScale;
        public FSharpFunc<IDisposable, Unit> addToDispList;
        public FSharpFunc<Unit, Unit> disableHighContrastSettings;
        public FSharpRef<bool> undoInProgress;
        public FSharpFunc<Stroke[], Unit> newInkUndoState;
        public Subject<UIElement[]> newTextUndoState;
        public ScaleTransform inkTransform;

        internal WindowLoadedHandler(InkHostWindow window, InkCanvas inkCanvas, LoadWindowParams pars, BehaviorSubject<double> uiScale, FSharpFunc<IDisposable, Unit> addToDispList, FSharpFunc<Unit, Unit> disableHighContrastSettings, FSharpRef<bool> undoInProgress, FSharpFunc<Stroke[], Unit> newInkUndoState, Subject<UIElement[]> newTextUndoState, ScaleTransform inkTransform)
        {
            this.window = window;
            this.inkCanvas = inkCanvas;
            this.pars = pars;
            this.uiScale = uiScale;
            this.addToDispList = addToDispList;
            this.disableHighContrastSettings = disableHighContrastSettings;
            this.undoInProgress = undoInProgress;
            this.newInkUndoState = newInkUndoState;
            this.newTextUndoState = newTextUndoState;
            this.inkTransform = inkTransform;
        }
    }

    internal sealed partial class PreviewKeyDownAttach : FSharpFunc<KeyEventHandler, Unit>
    {
        internal PreviewKeyDownAttach(InkHostWindow window)
        {
            this.window = window;
        }
    }

    internal sealed partial class StylusRawInputRenderer : DynamicRenderer
    {
        /// <summary>
        /// Stores the reflection handles that this renderer's other members use.
        /// </summary>
        internal StylusRawInputRenderer(PropertyInfo ReportProperty, PropertyInfo StylusDeviceProperty, PropertyInfo StylusDeviceImplProperty, FieldInfo StylusLogicField, FieldInfo TransformToDeviceField)
        {
            this.ReportProperty = ReportProperty;
            this.StylusDeviceProperty = StylusDeviceProperty;
            this.StylusDeviceImplProperty = StylusDeviceImplProperty;
            this.StylusLogicField = StylusLogicField;
            this.TransformToDeviceField = TransformToDeviceField;
        }
    }

    /// <summary>
    /// Add half of the TouchMove pair; the remove half must be given the same delegate for removal
    /// to take effect.
    /// </summary>
    internal sealed class AddTouchMoveHandler : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        internal AddTouchMoveHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchMove += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveTouchMoveHandler : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        internal RemoveTouchMoveHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchMove -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Builds the EventHandler&lt;TouchEventArgs&gt; for the TouchMove pair, with the curried
    /// callback held in a TouchEventDelegateHolder.
    /// </summary>
    internal sealed class TouchMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>>, EventHandler<TouchEventArgs>>
    {
        internal TouchMoveHandlerFactory()
        {
        }

        public override EventHandler<TouchEventArgs> Invoke(FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback)
        {
            return new EventHandler<TouchEventArgs>(new TouchEventDelegateHolder(callback).Invoke);
        }
    }

    internal sealed class TouchArgsUpcast : FSharpFunc<TouchEventArgs, EventArgs>
    {
        internal TouchArgsUpcast()
        {
        }

        /// <summary>
        /// Returns the same object typed as EventArgs, so touch streams can feed observers such as
        /// TouchMoveObserver that take plain EventArgs.
        /// </summary>
        public override EventArgs Invoke(TouchEventArgs a)
        {
            return a;
        }
    }

    /// <summary>
    /// The PreviewMouseDown and PreviewMouseUp pairs below follow the same add/remove pattern; each
    /// remove must be given the delegate its add received.
    /// </summary>
    internal sealed class AddPreviewMouseDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal AddPreviewMouseDownHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseDown += eventDelegate;
            return null;
        }
    }

    internal sealed class RemovePreviewMouseDownHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal RemovePreviewMouseDownHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseDown -= eventDelegate;
            return null;
        }
    }

    internal sealed class AddPreviewMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal AddPreviewMouseUpHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseUp += eventDelegate;
            return null;
        }
    }

    internal sealed class RemovePreviewMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal RemovePreviewMouseUpHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseUp -= eventDelegate;
            return null;
        }
    }

    internal sealed class MouseButtonDelegateHolder
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MouseButtonDelegateHolder(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            // InvokeFast applies the curried callback to sender and args in one call, without
            // building the partial application first.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// The mouse-down and mouse-up factories are alike: both wrap the callback in a
    /// MouseButtonDelegateHolder.
    /// </summary>
    internal sealed class MouseDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseDownHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonDelegateHolder(callback).Invoke);
        }
    }

    internal sealed class MouseUpHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseUpHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseButtonDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Marks handled a mouse down that WPF promoted from a touch already drawn by the touch
    /// handlers (it lands where a touch went down), so the canvas does not draw it a second time.
    /// </summary>
    internal sealed class MouseDownTouchFilter : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public InkCanvas inkCanvas;
        public Dictionary<Tuple<Type, int>, Point> touchDowns;

        internal MouseDownTouchFilter(InkCanvas inkCanvas, Dictionary<Tuple<Type, int>, Point> touchDowns)
        {
            this.inkCanvas = inkCanvas;
            this.touchDowns = touchDowns;
        }

        public override Unit Invoke(MouseButtonEventArgs e)
        {
            // StylusDevice is non-null only for mouse events that WPF promoted from stylus or
            // touch input, so ordinary mouse clicks skip the check.
            if (e.StylusDevice != null)
            {
                Point p = e.GetPosition(inkCanvas);
                // The test is whether the down lands within 2 units of any recorded touch-down. A
                // touch at (100, 100) and a promoted down at (101, 101) are about 1.41 apart, so
                // that down is marked handled. A down at (103, 100) is 3 apart and goes on.
                if (touchDowns.Values.Any(d => (d - p).Length < 2.0))
                {
                    e.Handled = true;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Signals a finished pen stroke on the penStrokeCompleted subject.
    /// </summary>
    internal sealed class PenStrokeCompletedNotifier : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> penStrokeCompleted;

        internal PenStrokeCompletedNotifier(Subject<Unit> penStrokeCompleted)
        {
            this.penStrokeCompleted = penStrokeCompleted;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // null is the Unit value in F#.
            penStrokeCompleted.OnNext(null);
            return null;
        }
    }

    internal sealed class MouseButtonForwarder : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public FSharpFunc<Unit, Unit> f;

        internal MouseButtonForwarder(FSharpFunc<Unit, Unit> f)
        {
            this.f = f;
        }

        public override Unit Invoke(MouseButtonEventArgs e)
        {
            // The event args are dropped; f runs once per event, with Unit.
            return f.Invoke(null);
        }
    }

    /// <summary>
    /// Sets the pen tip from (tools track their own size, (brush mode, (highlighter size, pen
    /// size))). The highlighter is wide, flat and see-through, and uses its own size only when
    /// each tool tracks its own.
    /// </summary>
    internal sealed class InkModeObserver : FSharpFunc<Tuple<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>>, Unit>
    {
        public InkCanvas inkCanvas;

        internal InkModeObserver(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(Tuple<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>> tupledArg)
        {
            bool toolsTrackTheirOwnSize = tupledArg.Item1;
            BrushMode brushMode = tupledArg.Item2.Item1;
            PenSize highlighterSize = tupledArg.Item2.Item2.Item1;
            PenSize penSize = tupledArg.Item2.Item2.Item2;
            bool isHighlighter = brushMode.Tag == BrushMode.Tags.Highlighter;
            double width = PenSizeToWidth(isHighlighter && toolsTrackTheirOwnSize ? highlighterSize : penSize);
            // The canvas's default attributes are changed in place, so strokes begun afterwards
            // take the new tip.
            DrawingAttributes attributes = inkCanvas.DefaultDrawingAttributes;
            attributes.IsHighlighter = isHighlighter;
            attributes.StylusTip = isHighlighter ? StylusTip.Rectangle : StylusTip.Ellipse;
            // Example: the highlighter at Large (8.0) gets a rectangle tip 16 wide and 32 tall;
            // the pencil at Medium gets a 5 by 5 ellipse.
            attributes.Width = isHighlighter ? width * 2.0 : width;
            attributes.Height = isHighlighter ? width * 4.0 : width;
            return null;
        }
    }

    internal sealed class ColorObserver : FSharpFunc<ViewModel.Color, Unit>
    {
        public InkCanvas inkCanvas;

        internal ColorObserver(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(ViewModel.Color color)
        {
            // FromRgb makes the colour fully opaque. The highlighter's see-through look comes from
            // IsHighlighter, not from alpha.
            inkCanvas.DefaultDrawingAttributes.Color = System.Windows.Media.Color.FromRgb(color.Red, color.Green, color.Blue);
            return null;
        }
    }

    /// <summary>
    /// Pencil and highlighter draw, the eraser erases whole strokes, and every other tool leaves
    /// the ink alone (the text tool has its own surface; the cursor makes the window click-through).
    /// </summary>
    internal sealed class BrushModeObserver : FSharpFunc<BrushMode, Unit>
    {
        public InkCanvas inkCanvas;

        internal BrushModeObserver(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(BrushMode brushMode)
        {
            // Each case sets the editing mode and the cursor together, so the cursor matches what
            // the canvas will do.
            switch (brushMode.Tag)
            {
                case BrushMode.Tags.Pencil:
                    inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                    inkCanvas.Cursor = Ink.ToolCursors.PencilCursor;
                    break;
                case BrushMode.Tags.Highlighter:
                    inkCanvas.EditingMode = InkCanvasEditingMode.Ink;
                    inkCanvas.Cursor = Ink.ToolCursors.HighlighterCursor;
                    break;
                case BrushMode.Tags.Eraser:
                    inkCanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
                    inkCanvas.Cursor = Ink.ToolCursors.EraserCursor;
                    break;
                default:
                    inkCanvas.EditingMode = InkCanvasEditingMode.None;
                    inkCanvas.Cursor = Cursors.Arrow;
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// Window hook for WM_DPICHANGED (0x02E0): the new DPI (low word of wParam) over 96, and the
    /// suggested window rectangle lParam points to.
    /// </summary>
    internal sealed class DpiChangeHook
    {
        public Subject<Tuple<double, FSharpOption<_RECT>>> dpiMessages;

        internal DpiChangeHook(Subject<Tuple<double, FSharpOption<_RECT>>> dpiMessages)
        {
            this.dpiMessages = dpiMessages;
        }

        /// <summary>
        /// Handles the message the same way as the toolbar's hook, but for the ink window's own
        /// _RECT type. Zero is returned and handled is left false, so WPF still handles the
        /// message.
        /// </summary>
        internal IntPtr Invoke(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x02E0)
            {
                double scale = (wParam.ToInt64() & 0xFFFF) / 96.0;
                _RECT rect = Marshal.PtrToStructure<_RECT>(lParam);
                dpiMessages.OnNext(new Tuple<double, FSharpOption<_RECT>>(scale, FSharpOption<_RECT>.Some(rect)));
            }
            return IntPtr.Zero;
        }
    }

    /// <summary>
    /// White and blackboard fill the window behind the ink; off leaves the screen showing.
    /// </summary>
    internal sealed class WhiteboardBackgroundUpdater : FSharpFunc<WhiteboardMode, Unit>
    {
        public InkHostWindow window;

        internal WhiteboardBackgroundUpdater(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(WhiteboardMode mode)
        {
            // A mode that is neither White nor Black gets Transparent, Off included.
            window.whiteboard.Background = mode.Tag == WhiteboardMode.Tags.White ? Brushes.White : mode.Tag == WhiteboardMode.Tags.Black ? Brushes.Black : Brushes.Transparent;
            // Off also drops opacity to 0, so the whiteboard layer draws nothing at all.
            window.whiteboard.Opacity = mode.Tag == WhiteboardMode.Tags.Off ? 0.0 : 1.0;
            return null;
        }
    }

    internal sealed class MarkSubjectInactive : FSharpFunc<EventArgs, Unit>
    {
        public BehaviorSubject<bool> activeSubject;

        internal MarkSubjectInactive(BehaviorSubject<bool> activeSubject)
        {
            this.activeSubject = activeSubject;
        }

        public override Unit Invoke(EventArgs args)
        {
            // Deactivated sets focus to false; MarkSubjectActive sets it back on Activated.
            activeSubject.OnNext(false);
            return null;
        }
    }

    /// <summary>
    /// Reports the window's text as a Text undo state, as NewStrokeUndoHandler does for strokes.
    /// </summary>
    internal sealed class NewTextUndoHandler : FSharpFunc<UIElement[], Unit>
    {
        public FSharpFunc<UndoState, Unit> addUndoState;

        internal NewTextUndoHandler(FSharpFunc<UndoState, Unit> addUndoState)
        {
            this.addUndoState = addUndoState;
        }

        public override Unit Invoke(UIElement[] items)
        {
            // Wraps the items in UndoState.NewText and returns whatever addUndoState returns.
            return addUndoState.Invoke(UndoState.NewText(items));
        }
    }

    internal sealed class AddPreviewMouseMoveHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal AddPreviewMouseMoveHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseMove += eventDelegate;
            return null;
        }
    }

    internal sealed class RemovePreviewMouseMoveHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal RemovePreviewMouseMoveHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            inkCanvas.PreviewMouseMove -= eventDelegate;
            return null;
        }
    }

    internal sealed class MouseEventDelegateHolder
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public MouseEventDelegateHolder(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class MouseMoveHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseMoveHandlerFactory()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            // Wraps the callback in a MouseEventDelegateHolder for the PreviewMouseMove pair
            // above.
            return new MouseEventHandler(new MouseEventDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Passes moves made with the left button down while the eraser is the tool.
    /// </summary>
    internal sealed class EraserDragFilter : FSharpFunc<MouseEventArgs, bool>
    {
        /// <summary>
        /// Holds the brush-mode subject itself, not a copy of its value.
        /// </summary>
        public BehaviorSubject<BrushMode> brushMode;

        internal EraserDragFilter(BehaviorSubject<BrushMode> brushMode)
        {
            this.brushMode = brushMode;
        }

        public override bool Invoke(MouseEventArgs e)
        {
            // brushMode.Value is read on each move, so a tool switch during a drag takes effect at
            // the next move.
            return e.LeftButton == MouseButtonState.Pressed && brushMode.Value.Tag == BrushMode.Tags.Eraser;
        }
    }

    internal sealed class ErasePositionSelector : FSharpFunc<MouseEventArgs, Point>
    {
        public InkCanvas inkCanvas;

        internal ErasePositionSelector(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Point Invoke(MouseEventArgs e)
        {
            // The position is taken relative to inkCanvas, so it is in the canvas's own
            // coordinates, inside the grid's scale transform.
            return e.GetPosition(inkCanvas);
        }
    }

    /// <summary>
    /// Runs action on the window's thread for every value.
    /// </summary>
    internal sealed class InvokeOnWindow<T> : FSharpFunc<T, Unit>
    {
        public InvokeOnDispatcher invoke;
        public FSharpFunc<Unit, Unit> action;

        internal InvokeOnWindow(InvokeOnDispatcher invoke, FSharpFunc<Unit, Unit> action)
        {
            this.invoke = invoke;
            this.action = action;
        }

        public override Unit Invoke(T value)
        {
            // The incoming value is not passed on, because action takes only Unit.
            return invoke.Invoke(action);
        }
    }

    /// <summary>
    /// Shows the window while the ink is visible and hides it otherwise.
    /// </summary>
    internal sealed class InkVisibilityApplier : FSharpFunc<bool, Unit>
    {
        public InkHostWindow window;
        public InvokeOnDispatcher invoke;

        internal InkVisibilityApplier(InkHostWindow window, InvokeOnDispatcher invoke)
        {
            this.window = window;
            this.invoke = invoke;
        }

        public override Unit Invoke(bool inkVisible)
        {
            // Both branches go through the dispatcher invoker rather than calling the window
            // directly.
            if (inkVisible)
            {
                return invoke.Invoke(new ShowWindowAction(window));
            }
            return invoke.Invoke(new HideWindowAction(window));
        }
    }

    internal sealed class InkStrokesProvider : FSharpFunc<Unit, IEnumerable<Stroke>>
    {
        public InkCanvas inkCanvas;

        internal InkStrokesProvider(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override IEnumerable<Stroke> Invoke(Unit unitVar)
        {
            // Returns the canvas's live StrokeCollection, not a copy, so callers see later
            // changes.
            return inkCanvas.Strokes;
        }
    }
}
