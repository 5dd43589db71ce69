/*
 * Closure objects that connect an ink host window's lifetime, DPI and stroke events to F#-style
 * functions. Each subscriber and unsubscriber pair adds or removes a given delegate on one event
 * (Closing, Loaded, DpiChanged, or InkCanvas.StrokeCollected), and each handler factory wraps a
 * curried callback in an adapter whose method matches the .NET delegate signature. Disposables are
 * prepended to one shared reference list, which DisposeListOnClosing walks when the window closes.
 * On a DPI change, the UI scale is pushed into a BehaviorSubject, and DpiScaleUpdater rescales the
 * ink, retitles the window and moves it onto the screen's bounds.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.ComponentModel;
using System.Reactive.Subjects;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;

public static partial class InkWindow
{
    public abstract partial class ScreenInfo
    {
        public partial class Secondary : ScreenInfo
        {
            /// <summary>
            /// Read-only view of the integer this Secondary case carries; there is no setter.
            /// </summary>
            public int Item1
            {
                get { return item1; }
            }

            public System.Windows.Forms.Screen Item2
            {
                get { return item2; }
            }
        }
    }

    /// <summary>
    /// Generic type function: Specialize&lt;T&gt; yields a subscription closure for any element
    /// type, so one factory value can serve observables of every T.
    /// </summary>
    internal sealed class ObservableFactory : FSharpTypeFunc
    {
        internal ObservableFactory()
        {
        }

        /// <summary>
        /// Each call builds a new closure that keeps a back-reference to this factory.
        /// </summary>
        public override object Specialize<T>()
        {
            return new ObservableClosure<T>(this);
        }
    }

    /// <summary>
    /// Two-argument closure that takes the handler function and the observable and returns the
    /// subscription handle.
    /// </summary>
    internal sealed class ObservableClosure<T> : OptimizedClosures.FSharpFunc<FSharpFunc<T, Unit>, IObservable<T>, IDisposable>
    {
        public ObservableFactory Factory;

        internal ObservableClosure(ObservableFactory factory)
        {
            Factory = factory;
        }

        /// <summary>
        /// Subscribes func to obv through SubscribeOnThread and returns the IDisposable; disposing it ends the
        /// subscription.
        /// </summary>
        public override IDisposable Invoke(FSharpFunc<T, Unit> func, IObservable<T> obv)
        {
            // SubscribeOnThread<T> is applied to func first, giving a function of the observable;
            // applying that to obv produces the IDisposable.
            return SubscribeOnThread<T>(func).Invoke(obv);
        }
    }

    /// <summary>
    /// Attaches a delegate to the window's Closing event. Detaching needs the same delegate
    /// instance, passed to ClosingUnsubscriber.
    /// </summary>
    internal sealed class ClosingSubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        public InkHostWindow window;

        internal ClosingSubscriber(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            window.Closing += eventDelegate;
            // Null is the F# unit value, so callers receive a normal unit result.
            return null;
        }
    }

    internal sealed class ClosingUnsubscriber : FSharpFunc<CancelEventHandler, Unit>
    {
        public InkHostWindow window;

        internal ClosingUnsubscriber(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(CancelEventHandler eventDelegate)
        {
            window.Closing -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried callback and exposes an (object, CancelEventArgs) method that a
    /// CancelEventHandler can bind to.
    /// </summary>
    internal sealed class CancelEventArgsAdapter
    {
        public FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback;

        public CancelEventArgsAdapter(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, CancelEventArgs args)
        {
            // InvokeFast applies sender and args together. It takes the optimized two-argument
            // path when the callback supports it and otherwise applies the arguments one after the
            // other.
            FSharpFunc<object, CancelEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Every Invoke wraps the callback in a fresh adapter. Two calls with the same callback
    /// therefore give delegates that do not compare equal, so removal must use the exact delegate
    /// this returns.
    /// </summary>
    internal sealed class CancelEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler>
    {
        internal CancelEventHandlerFactory()
        {
        }

        public override CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> callback)
        {
            return new CancelEventHandler(new CancelEventArgsAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Runs on Closing and disposes the shared list's items; the event args are ignored, so closing
    /// is never cancelled here.
    /// </summary>
    internal sealed class DisposeListOnClosing : FSharpFunc<CancelEventArgs, Unit>
    {
        public FSharpRef<FSharpList<IDisposable>> dispList;

        internal DisposeListOnClosing(FSharpRef<FSharpList<IDisposable>> dispList)
        {
            this.dispList = dispList;
        }

        public override Unit Invoke(CancelEventArgs args)
        {
            // The list is read when the event fires, so disposables added after construction are
            // included. If one Dispose throws, the items after it are not reached.
            foreach (var disposable in dispList.contents)
            {
                disposable.Dispose();
            }
            return null;
        }
    }

    /// <summary>
    /// Prepends to the shared list, so the newest entry comes first. For example, adding A then B
    /// gives [B; A], and on closing B is disposed before A.
    /// </summary>
    internal sealed class DisposableCollector : FSharpFunc<IDisposable, Unit>
    {
        public FSharpRef<FSharpList<IDisposable>> dispList;

        internal DisposableCollector(FSharpRef<FSharpList<IDisposable>> dispList)
        {
            this.dispList = dispList;
        }

        public override Unit Invoke(IDisposable disposable)
        {
            dispList.contents = FSharpList<IDisposable>.Cons(disposable, dispList.contents);
            return null;
        }
    }

    /// <summary>
    /// Wraps the array of strokes in a single NewStroke undo state and hands it to addUndoState,
    /// one state per call whatever the array's length.
    /// </summary>
    internal sealed class NewStrokeUndoHandler : FSharpFunc<Stroke[], Unit>
    {
        public FSharpFunc<DraleRel.InkWindow.UndoState<Stroke, UIElement>, Unit> addUndoState;

        internal NewStrokeUndoHandler(FSharpFunc<DraleRel.InkWindow.UndoState<Stroke, UIElement>, Unit> addUndoState)
        {
            this.addUndoState = addUndoState;
        }

        public override Unit Invoke(Stroke[] strokes)
        {
            return addUndoState.Invoke(DraleRel.InkWindow.UndoState<Stroke, UIElement>.NewStroke(strokes));
        }
    }

    /// <summary>
    /// Calls non-public members through the stored MethodInfo values: one on the renderer object,
    /// then one on the canvas.
    /// </summary>
    internal sealed class InkColorApplier : FSharpFunc<Unit, Unit>
    {
        public DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars;
        public InkCanvas inkCanvas;
        public MethodInfo SetDrawingAttributes;
        public object inkRenderer;
        public MethodInfo turnOffHighContrastInfo;

        internal InkColorApplier(DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars, InkCanvas inkCanvas, MethodInfo setDrawingAttributes, object inkRenderer, MethodInfo turnOffHighContrastInfo)
        {
            this.pars = pars;
            this.inkCanvas = inkCanvas;
            this.SetDrawingAttributes = setDrawingAttributes;
            this.inkRenderer = inkRenderer;
            this.turnOffHighContrastInfo = turnOffHighContrastInfo;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Invoked with an empty argument array, so the target must take no parameters.
            // Exceptions it throws arrive wrapped in TargetInvocationException.
            turnOffHighContrastInfo.Invoke(inkRenderer, new object[0]);
            // The color is read on each call, so every run applies whatever the view model holds
            // at that moment.
            ViewModel.Color color = pars.viewModel.CurrentColor.Value;
            var drawingAttributes = new DrawingAttributes();
            // FromRgb sets alpha to 255; a stored color of (255, 0, 0) becomes opaque red, and all
            // other attributes keep their defaults.
            drawingAttributes.Color = Color.FromRgb(color.Red, color.Green, color.Blue);
            // The new attributes object is passed as the single argument of the reflected setter
            // on the canvas.
            SetDrawingAttributes.Invoke(inkCanvas, new object[] { drawingAttributes });
            return null;
        }
    }

    /// <summary>
    /// Attaches a delegate to Loaded; LoadedUnsubscriber removes it given the same instance.
    /// </summary>
    internal sealed class LoadedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkHostWindow window;

        internal LoadedSubscriber(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            window.Loaded += eventDelegate;
            return null;
        }
    }

    internal sealed class LoadedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkHostWindow window;

        internal LoadedUnsubscriber(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            window.Loaded -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter shape as for CancelEventArgs, bound to RoutedEventHandler instead.
    /// </summary>
    internal sealed class RoutedEventArgsAdapter
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventArgsAdapter(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Each call creates a new adapter and delegate; keep the returned handler to unsubscribe it
    /// later.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventArgsAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Projects a DPI change down to the new DpiScale only; the old DPI in the args is dropped.
    /// </summary>
    internal sealed class DpiScaleSelector : FSharpFunc<DpiChangedEventArgs, DpiScale>
    {
        internal DpiScaleSelector()
        {
        }

        public override DpiScale Invoke(DpiChangedEventArgs args)
        {
            return args.NewDpi;
        }
    }

    /// <summary>
    /// Attaches a DpiChanged delegate; paired with DpiChangedUnsubscriber below.
    /// </summary>
    internal sealed class AddDpiChangedHandler : FSharpFunc<DpiChangedEventHandler, Unit>
    {
        public InkHostWindow window;

        internal AddDpiChangedHandler(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(DpiChangedEventHandler eventDelegate)
        {
            window.DpiChanged += eventDelegate;
            return null;
        }
    }

    internal sealed class DpiChangedUnsubscriber : FSharpFunc<DpiChangedEventHandler, Unit>
    {
        public InkHostWindow window;

        internal DpiChangedUnsubscriber(InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(DpiChangedEventHandler eventDelegate)
        {
            window.DpiChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter shape as the other event adapters, for DpiChangedEventArgs.
    /// </summary>
    internal sealed class DpiChangedEventArgsAdapter
    {
        public FSharpFunc<object, FSharpFunc<DpiChangedEventArgs, Unit>> callback;

        public DpiChangedEventArgsAdapter(FSharpFunc<object, FSharpFunc<DpiChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, DpiChangedEventArgs args)
        {
            FSharpFunc<object, DpiChangedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Each call yields a distinct delegate, so unsubscribing needs the returned instance.
    /// </summary>
    internal sealed class DpiChangedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<DpiChangedEventArgs, Unit>>, DpiChangedEventHandler>
    {
        internal DpiChangedEventHandlerFactory()
        {
        }

        public override DpiChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<DpiChangedEventArgs, Unit>> callback)
        {
            return new DpiChangedEventHandler(new DpiChangedEventArgsAdapter(callback).Invoke);
        }
    }

    /// <summary>
    /// Pushes only the scale to the subject; the optional rectangle is ignored. BehaviorSubject
    /// replays the latest scale to later subscribers.
    /// </summary>
    internal sealed class UiScaleObserver : FSharpFunc<Tuple<double, FSharpOption<InkWindow._RECT>>, Unit>
    {
        public BehaviorSubject<double> uiScale;

        internal UiScaleObserver(BehaviorSubject<double> uiScale)
        {
            this.uiScale = uiScale;
        }

        public override Unit Invoke(Tuple<double, FSharpOption<InkWindow._RECT>> tupledArg)
        {
            uiScale.OnNext(tupledArg.Item1);
            return null;
        }
    }

    /// <summary>
    /// Forwards the scale to the held formatter and returns its text.
    /// </summary>
    internal sealed class ScaleFormatter : FSharpFunc<double, string>
    {
        public FSharpFunc<double, string> Formatter;

        internal ScaleFormatter(FSharpFunc<double, string> formatter)
        {
            Formatter = formatter;
        }

        public override string Invoke(double scale)
        {
            return Formatter.Invoke(scale);
        }
    }

    /// <summary>
    /// Applies the format to the device name first, then wraps the partially applied result, giving
    /// the two-step shape InvokeFast expects.
    /// </summary>
    internal sealed class ScaleFormatFactory : FSharpFunc<string, FSharpFunc<double, string>>
    {
        public FSharpFunc<string, FSharpFunc<double, string>> Format;

        internal ScaleFormatFactory(FSharpFunc<string, FSharpFunc<double, string>> format)
        {
            Format = format;
        }

        public override FSharpFunc<double, string> Invoke(string deviceName)
        {
            return new ScaleFormatter(Format.Invoke(deviceName));
        }
    }

    internal sealed class DpiScaleUpdater : FSharpFunc<Tuple<double, DpiScale>, Unit>
    {
        public DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars;
        public InkHostWindow window;
        public ScaleTransform inkTransform;

        internal DpiScaleUpdater(DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars, InkHostWindow window, ScaleTransform inkTransform)
        {
            this.pars = pars;
            this.window = window;
            this.inkTransform = inkTransform;
        }

        public override Unit Invoke(Tuple<double, DpiScale> tupledArg)
        {
            double scale = tupledArg.Item1;
            // Both axes get the same factor, so ink keeps its aspect ratio; a scale of 1.5
            // enlarges strokes by half in each direction.
            inkTransform.ScaleX = scale;
            inkTransform.ScaleY = scale;
            // Content is hidden while the title and bounds change and shown again only after the
            // new size is set.
            window.rootGrid.Opacity = 0d;
            DraleRel.InkWindow.ScreenInfo screenInfo = pars.screenInfo;

            var titleFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(
                new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("MelriTra Content Surface: %s"));
            // A null friendly name becomes the empty string, so the title then ends right after
            // the colon and space.
            window.Title = titleFormat.Invoke(screenInfo.freindlyName ?? "");

            var infoFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<double, string>>>(
                new PrintfFormat<FSharpFunc<string, FSharpFunc<double, string>>, Unit, string, string, Tuple<string, double>>("Device Name: %s\rUI Scale: %.2f"));
            // The scale given here is the constant 1, shown as 1.00 by %.2f. A carriage return
            // separates the device line from the scale line.
            window.titleTextBlock.Text = FSharpFunc<string, double>.InvokeFast<string>(new ScaleFormatFactory(infoFormat), screenInfo.freindlyName, 1d);

            // Position and size are copied straight from the stored screen bounds, with no scaling
            // applied.
            window.Left = screenInfo.bounds.x;
            window.Top = screenInfo.bounds.y;
            window.Width = screenInfo.bounds.width;
            window.Height = screenInfo.bounds.height;
            window.rootGrid.Opacity = 1d;

            // Rect is a value type, so it is copied, resized to the window's new width and height,
            // and assigned back; its origin is kept.
            Rect rect = window.captureGrayGeometry.Rect;
            rect.Width = window.Width;
            rect.Height = window.Height;
            window.captureGrayGeometry.Rect = rect;
            return null;
        }
    }

    /// <summary>
    /// Attaches a StrokeCollected delegate on the canvas; RemoveStrokeCollectedHandler detaches the
    /// same instance.
    /// </summary>
    internal sealed class AddStrokeCollectedHandler : FSharpFunc<InkCanvasStrokeCollectedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal AddStrokeCollectedHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(InkCanvasStrokeCollectedEventHandler eventDelegate)
        {
            inkCanvas.StrokeCollected += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveStrokeCollectedHandler : FSharpFunc<InkCanvasStrokeCollectedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal RemoveStrokeCollectedHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(InkCanvasStrokeCollectedEventHandler eventDelegate)
        {
            inkCanvas.StrokeCollected -= eventDelegate;
            return null;
        }
    }
}
