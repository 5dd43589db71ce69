/*
 * Wires up the ink window once it has loaded. It seeds the InkCanvas with the initial strokes and
 * builds DPI and UI-scale streams. It then routes canvas, touch, mouse and view-model events into
 * small function objects that update the canvas or publish undo and stroke-completed signals. Most
 * subscriptions go to addToDispList so they can be released together; the AddToObservable
 * registrations do not. The touch start, end and move observers share dictionaries keyed by input
 * device type and id, and the mouse-down filter reads the start-point dictionary. The remaining
 * classes are adapters that attach or detach handlers on the host window's Activated and
 * Deactivated events, turn a curried callback into an EventHandler, or push true into a
 * BehaviorSubject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;
using RuntimeHelpers = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers;
using Core = DraleRel.Core;

public static partial class InkWindow
{
    internal sealed partial class WindowLoadedHandler : FSharpFunc<RoutedEventArgs, Unit>
    {
        /// <summary>
        /// Runs when the window's Loaded event fires; its result is whatever the final
        /// addToDispList call returns for the whiteboard-mode subscription.
        /// </summary>
        public override Unit Invoke(RoutedEventArgs args)
        {
            // Unit is passed as null, the way F# represents it at runtime.
            this.disableHighContrastSettings.Invoke(null);
            // The root grid starts fully transparent; nothing in this method sets its opacity
            // back.
            window.rootGrid.Opacity = 0.0;
            Stroke[] initialStrokes = this.pars.initialInkStrokes;

            // The cast gives StrokeCollection the typed sequence of strokes its constructor takes.
            this.inkCanvas.Strokes = new StrokeCollection(
              SeqModule.Cast<Stroke>((IEnumerable)initialStrokes));

            Grid borderMarkersGrid = this.window.BorderMarkersGrid;
            Visibility borderVisibility;
            // The border markers are shown only in debug mode and collapsed otherwise, so they
            // take no layout space.
            if (this.pars.debugMode)
            {
                borderVisibility = Visibility.Visible;
            }
            else
            {
                borderVisibility = Visibility.Collapsed;
            }
            borderMarkersGrid.Visibility = borderVisibility;
            IObservable<DpiScale> dpiScales;
            {
                // Each DpiChanged event on the window is mapped to a DpiScale value.
                IObservable<DpiScale> dpiChanges = ObservableModule.map<DpiChangedEventArgs, DpiScale>(new InkWindow.DpiScaleSelector(), RuntimeHelpers.CreateEvent<DpiChangedEventHandler, DpiChangedEventArgs>(new InkWindow.AddDpiChangedHandler(window), new InkWindow.DpiChangedUnsubscriber(window), new InkWindow.DpiChangedEventHandlerFactory()));
                // The seed is the current DPI of the root grid, so the merged stream has a value
                // at once instead of waiting for the first DPI change.
                BehaviorSubject<DpiScale> initialDpi = new BehaviorSubject<DpiScale>(VisualTreeHelper.GetDpi(window.rootGrid));
                dpiScales = Observable.Merge<DpiScale>(dpiChanges, (IObservable<DpiScale>)initialDpi);
            }
            // This subject is fed by the window message hook added further down; its observer
            // pushes into uiScale.
            Subject<Tuple<double, FSharpOption<_RECT>>> dpiMessages = new Subject<Tuple<double, FSharpOption<_RECT>>>();
            this.addToDispList.Invoke(Core.robustSubscribe<Tuple<double, FSharpOption<_RECT>>>(
              new InkWindow.UiScaleObserver(this.uiScale), dpiMessages));
            // combineLatest emits only after both sides have a value. dpiScales has one
            // immediately through the BehaviorSubject, and this method pushes a uiScale value
            // below, so the transform update runs by that point at the latest.
            IObservable<Tuple<double, DpiScale>> scaleAndDpi = ObservableModule.combineLatest<double, DpiScale>(this.uiScale, dpiScales);
            {
                this.addToDispList.Invoke(InkWindow.SubscribeOnThread<Tuple<double, DpiScale>>(new InkWindow.DpiScaleUpdater(this.pars, window, inkTransform)).Invoke(scaleAndDpi));
            }
            // The canvas draws its own pencil cursor, and pressure is honoured so stylus force can
            // vary stroke width.
            this.inkCanvas.Cursor = TextSurface.Cursors.Pencil;
            this.inkCanvas.UseCustomCursor = true;
            this.inkCanvas.DefaultDrawingAttributes.IgnorePressure = false;
            // The stroke-collected, routed and strokes-replaced handlers all share undoInProgress
            // and newInkUndoState with the UndoStateApplier below, so recording and applying undo
            // states work on the same flag.
            CommonExtensions.AddToObservable<InkCanvasStrokeCollectedEventArgs>(RuntimeHelpers.CreateEvent<InkCanvasStrokeCollectedEventHandler, InkCanvasStrokeCollectedEventArgs>(new InkWindow.AddStrokeCollectedHandler(this.inkCanvas), new InkWindow.RemoveStrokeCollectedHandler(this.inkCanvas), new InkWindow.StrokeCollectedHandlerFactory()),
              new InkWindow.StrokeCollectedUndoHandler(this.inkCanvas, undoInProgress, newInkUndoState));
            CommonExtensions.AddToObservable<RoutedEventArgs>(RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new InkWindow.AddRoutedEventHandler(this.inkCanvas), new InkWindow.RemoveRoutedEventHandler(this.inkCanvas), new InkWindow.RoutedEventHandlerFactory2()),
              new InkWindow.RoutedEventUndoHandler(this.inkCanvas, undoInProgress, newInkUndoState));
            CommonExtensions.AddToObservable<InkCanvasStrokesReplacedEventArgs>(RuntimeHelpers.CreateEvent<InkCanvasStrokesReplacedEventHandler, InkCanvasStrokesReplacedEventArgs>(new InkWindow.AddStrokesReplacedHandler(this.inkCanvas), new InkWindow.RemoveStrokesReplacedHandler(this.inkCanvas), new InkWindow.StrokesReplacedHandlerFactory()),
              new InkWindow.StrokesReplacedUndoHandler(this.inkCanvas, undoInProgress, newInkUndoState));
            IObservable<Tuple<Stroke[], UIElement[]>> newUndoStates = this.pars.newUndoState;
            {
                // Each undo state pairs the strokes with the UI elements to restore, and it is
                // applied to the canvas on the subscription thread.
                this.addToDispList.Invoke(InkWindow.SubscribeOnThread<Tuple<Stroke[], UIElement[]>>(new InkWindow.UndoStateApplier(this.inkCanvas, undoInProgress, newTextUndoState)).Invoke(newUndoStates));
            }
            // Keys combine the device type and device id, so two fingers or two kinds of touch
            // device never overwrite each other's stroke or start point.
            Dictionary<Tuple<System.Type, int>, Stroke> touchStrokes = new Dictionary<Tuple<System.Type, int>, Stroke>();
            Dictionary<Tuple<System.Type, int>, Point> touchStartPoints = new Dictionary<Tuple<System.Type, int>, Point>();
            // The start observer writes both dictionaries; the end and move observers receive only
            // the stroke dictionary.
            InkWindow.TouchStartObserver touchStartObserver = new InkWindow.TouchStartObserver(inkCanvas, touchStrokes, touchStartPoints);
            // touchEvents is reused in turn for the touch-down, touch-up and touch-move sources.
            Microsoft.FSharp.Control.IEvent<EventHandler<TouchEventArgs>, TouchEventArgs> touchEvents
              = RuntimeHelpers.CreateEvent<EventHandler<TouchEventArgs>, TouchEventArgs>(new InkWindow.TouchDownSubscriber(this.inkCanvas), new InkWindow.TouchDownUnsubscriber(this.inkCanvas), new InkWindow.TouchEventHandlerFactory());
            this.addToDispList.Invoke(Core.robustSubscribe<EventArgs>(touchStartObserver, ObservableModule.map<TouchEventArgs, EventArgs>(new InkWindow.TouchArgsToEventArgsConverter(), touchEvents)));
            InkWindow.TouchEndObserver touchEndObserver = new InkWindow.TouchEndObserver(pars, touchStrokes);
            touchEvents = RuntimeHelpers.CreateEvent<EventHandler<TouchEventArgs>, TouchEventArgs>(new InkWindow.TouchUpSubscriber(this.inkCanvas), new InkWindow.TouchUpUnsubscriber(this.inkCanvas), new InkWindow.TouchEventHandlerWithCallbackFactory());
            this.addToDispList.Invoke(Core.robustSubscribe<EventArgs>(touchEndObserver, ObservableModule.map<TouchEventArgs, EventArgs>(new InkWindow.TouchEventArgsConverter(), touchEvents)));
            InkWindow.TouchMoveObserver touchMoveObserver = new InkWindow.TouchMoveObserver(inkCanvas, touchStrokes);
            touchEvents = RuntimeHelpers.CreateEvent<EventHandler<TouchEventArgs>, TouchEventArgs>(new InkWindow.AddTouchMoveHandler(this.inkCanvas), new InkWindow.RemoveTouchMoveHandler(this.inkCanvas), new InkWindow.TouchMoveHandlerFactory());
            this.addToDispList.Invoke(Core.robustSubscribe<EventArgs>(touchMoveObserver, ObservableModule.map<TouchEventArgs, EventArgs>(new InkWindow.TouchArgsUpcast(), touchEvents)));
            // The preview mouse-down filter receives the touch start points, so a press can be
            // compared against touches already in progress.
            CommonExtensions.AddToObservable<MouseButtonEventArgs>(RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new InkWindow.AddPreviewMouseDownHandler(this.inkCanvas), new InkWindow.RemovePreviewMouseDownHandler(this.inkCanvas), new InkWindow.MouseDownHandlerFactory()),
              new InkWindow.MouseDownTouchFilter(this.inkCanvas, touchStartPoints));
            Microsoft.FSharp.Control.IEvent<MouseButtonEventHandler, MouseButtonEventArgs> previewMouseUp
              = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new InkWindow.AddPreviewMouseUpHandler(this.inkCanvas), new InkWindow.RemovePreviewMouseUpHandler(this.inkCanvas), new InkWindow.MouseUpHandlerFactory());
            // Completion is signalled by pushing into the view model's PenStrokeCompleted subject
            // on each preview mouse-up.
            FSharpFunc<Unit, Unit> notifyPenStrokeCompleted;
            {
                Subject<Unit> penStrokeCompleted = this.pars.viewModel.PenStrokeCompleted;
                notifyPenStrokeCompleted = new InkWindow.PenStrokeCompletedNotifier(penStrokeCompleted);
            }
            CommonExtensions.AddToObservable<MouseButtonEventArgs>(previewMouseUp, new InkWindow.MouseButtonForwarder(notifyPenStrokeCompleted));
            IObservable<Tuple<bool, Tuple<ViewModel.BrushMode, Tuple<ViewModel.PenSize, ViewModel.PenSize>>>> sizeSettings;
            IObservable<Tuple<ViewModel.BrushMode, Tuple<ViewModel.PenSize, ViewModel.PenSize>>> brushAndSizes;
            IObservable<Tuple<ViewModel.PenSize, ViewModel.PenSize>> penSizes;
            {
                // Note the order: the highlighter size comes first in the pair and the pen size
                // second.
                BehaviorSubject<ViewModel.PenSize> penSize = this.pars.viewModel.PenSize;
                BehaviorSubject<ViewModel.PenSize> highlighterSize = this.pars.viewModel.HighlighterSize;
                penSizes = ObservableModule.combineLatest<ViewModel.PenSize, ViewModel.PenSize>(highlighterSize, penSize);
            }
            BehaviorSubject<ViewModel.BrushMode> brushMode = this.pars.viewModel.BrushMode;
            brushAndSizes = ObservableModule.combineLatest<ViewModel.BrushMode, Tuple<ViewModel.PenSize, ViewModel.PenSize>>(brushMode, penSizes);
            BehaviorSubject<bool> toolsTrackOwnSize = this.pars.toolsTrackTheirOwnSize;
            // The resulting value nests as (toolsTrackOwnSize, (brushMode, (highlighterSize,
            // penSize))), for example (true, (mode, (large, small))); a change to any one of the
            // four re-emits the whole tuple.
            sizeSettings = ObservableModule.combineLatest<bool, Tuple<ViewModel.BrushMode, Tuple<ViewModel.PenSize, ViewModel.PenSize>>>(toolsTrackOwnSize, brushAndSizes);
            this.addToDispList.Invoke(InkWindow.SubscribeOnThread<Tuple<bool, Tuple<ViewModel.BrushMode, Tuple<ViewModel.PenSize, ViewModel.PenSize>>>>(new InkWindow.InkModeObserver(inkCanvas)).Invoke(sizeSettings));
            BehaviorSubject<ViewModel.Color> currentColor = this.pars.viewModel.CurrentColor;
            FSharpFunc<ViewModel.Color, Unit> colorObserver = new InkWindow.ColorObserver(inkCanvas);
            // Colour and brush mode also get their own subscriptions, separate from the combined
            // size stream.
            this.addToDispList.Invoke(InkWindow.SubscribeOnThread<ViewModel.Color>(colorObserver).Invoke(currentColor));
            brushMode = this.pars.viewModel.BrushMode;
            FSharpFunc<ViewModel.BrushMode, Unit> brushModeObserver = new InkWindow.BrushModeObserver(inkCanvas);
            this.addToDispList.Invoke(InkWindow.SubscribeOnThread<ViewModel.BrushMode>(brushModeObserver).Invoke(brushMode));
            double scale;
            {
                // The window handle is valid only after the window has been created, which is why
                // this runs on Loaded.
                nint windowHandle = new WindowInteropHelper(this.window).Handle;
                nint monitor = InkWindow.MonitorFromWindow(windowHandle, 0U);
                uint dpiX = 0U;
                uint dpiY = 0U;
                // If the per-monitor DPI call throws, the DPI is read instead from device
                // capabilities of a screen device context.
                try
                { InkWindow.GetDpiForMonitor(monitor, 0, ref dpiX, ref dpiY); }
                catch (Exception)
                {
                    System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero);
                    nint hdc = graphics.GetHdc();
                    int logPixelsX = InkWindow.GetDeviceCaps(hdc, 88);
                    int logPixelsY = InkWindow.GetDeviceCaps(hdc, 90);
                    dpiX = (uint)logPixelsX;
                    dpiX = (uint)logPixelsY;
                }
                // Only dpiX feeds the scale, divided by the 96 DPI baseline: for example, 144 DPI
                // gives 1.5 and 96 DPI gives 1.0.
                scale = dpiX / 96.0;
                ((SubjectBase<double>)uiScale).OnNext(scale);
            }
            {
                // The hook sees every message sent to the window and forwards the DPI-related data
                // into dpiMessages.
                HwndSource hwndSource = HwndSource.FromHwnd(new WindowInteropHelper(this.window).Handle);
                hwndSource.AddHook(new HwndSourceHook(new InkWindow.DpiChangeHook(dpiMessages).Invoke));
            }
            {
                BehaviorSubject<ViewModel.WhiteboardMode> whiteboardMode = this.pars.viewModel.WhiteboardMode;
                FSharpFunc<ViewModel.WhiteboardMode, Unit> whiteboardObserver = new InkWindow.WhiteboardBackgroundUpdater(window);
                // The whiteboard background follows the view model's mode, and this last
                // subscription also becomes the method's return value.
                return this.addToDispList.Invoke(InkWindow.SubscribeOnThread<ViewModel.WhiteboardMode>(whiteboardObserver).Invoke(whiteboardMode));
            }
        }
    }

    /// <summary>
    /// CreateEvent uses this as its add function; it attaches the given delegate to the window's
    /// Activated event and returns unit as null.
    /// </summary>
    [Serializable]
    internal sealed class AddActivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;
        [DebuggerNonUserCode]
        internal AddActivatedHandler(InkHostWindow window)
        {
            this.window = window;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.Activated += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removal only works when given the same delegate instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class RemoveActivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;
        [DebuggerNonUserCode]
        internal RemoveActivatedHandler(InkHostWindow window)
        {
            this.window = window;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.Activated -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// A closure over a curried callback, with an Invoke method whose signature matches
    /// EventHandler.
    /// </summary>
    [Serializable()]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName()]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackEventHandler
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;
        public CallbackEventHandler(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, EventArgs args)
        {
            // InvokeFast passes sender and args in one call, without first building the partially
            // applied function.
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Each call wraps the callback in a new CallbackEventHandler and returns a new delegate bound
    /// to it. Only that returned delegate can later be removed.
    /// </summary>
    [Serializable]
    internal sealed class CreateEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode()]
        internal CreateEventHandlerFactory()
        {
        }
        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new InkWindow.CallbackEventHandler(callback).Invoke;
        }
    }

    /// <summary>
    /// The event arguments are ignored; every event pushes true, and the BehaviorSubject keeps it
    /// as the latest value for new subscribers.
    /// </summary>
    [Serializable]
    internal sealed class MarkSubjectActive : FSharpFunc<EventArgs, Unit>
    {
        public BehaviorSubject<bool> activeSubject;
        [DebuggerNonUserCode]
        internal MarkSubjectActive(BehaviorSubject<bool> activeSubject)
        {
            this.activeSubject = activeSubject;
        }
        public override Unit Invoke(EventArgs args)
        {
            ((SubjectBase<bool>)this.activeSubject).OnNext(true);
            return null;
        }
    }

    /// <summary>
    /// The add function for the window's Deactivated event, used the same way as its Activated
    /// counterpart.
    /// </summary>
    [Serializable]
    internal sealed class AddDeactivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;
        [DebuggerNonUserCode]
        internal AddDeactivatedHandler(InkHostWindow window)
        {
            this.window = window;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.Deactivated += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches a delegate from Deactivated; it must be the same instance that was attached.
    /// </summary>
    [Serializable]
    internal sealed class RemoveDeactivatedHandler : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;
        [DebuggerNonUserCode]
        internal RemoveDeactivatedHandler(InkHostWindow window)
        {
            this.window = window;
        }
        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.Deactivated -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class CallbackHolder
    {
        /// <summary>
        /// A curried callback taking the sender first and the event arguments second, the same
        /// shape CallbackEventHandler holds.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;
    }
}
