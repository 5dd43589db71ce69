/*
 * Connects a WPF Window to the cross-platform window model through small F# function objects. On
 * Loaded, toolbar bounds feed the window's screen-edge distance and, combined with the safe region
 * and UI scale, drive toolbar placement. Once the native handle exists, the extended window style
 * is read, and the clickThrough subject toggles a bit in it. Activated and Deactivated are bridged
 * into the active subject through paired attach, detach and handler-factory objects. Every
 * subscription made here is prepended to one shared ref list of disposables.
 */
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

#nullable enable
public static partial class CrossPlatformUIToWPF
{
    internal sealed partial class LoadedForwarder : FSharpFunc<RoutedEventArgs, Unit>
    {
        /// <summary>
        /// Runs once the window has loaded. The window content is read here, so it must already be
        /// a Grid. One toolbar-bounds stream feeds two consumers: the screen-edge distance subject
        /// and the out-of-range flags that help steer placement.
        /// </summary>
        public override Unit Invoke(RoutedEventArgs args)
        {
            // Bounds come as a four-int tuple computed from the current UI scale and the WPF
            // window.
            IObservable<Tuple<int, int, int, int>> toolbarBounds = CrossPlatformUIToWPF.CreateToolbarBoundsStream(this.uiScale, this.window);
            // Each new bounds tuple is pushed into the window's screenEdgeDist through
            // BoundsSubjectPusher; the subscription is kept so it can be disposed later.
            IDisposable boundsSubscription = UIUtilsCrossPlatform.robustSubscribe(new BoundsSubjectPusher(this.win.screenEdgeDist), toolbarBounds);
            // Prepending to the shared ref cell means the list holds the newest subscription
            // first, and every closure holding the same ref sees the addition.
            this.dispList.contents = FSharpList<IDisposable>.Cons(boundsSubscription, this.dispList.contents);
            // Each bounds tuple maps to an optional four-bool tuple of out-of-range flags.
            IObservable<FSharpOption<Tuple<bool, bool, bool, bool>>> outOfRangeFlags = ObservableModule.map(new OutOfRangeChecker(), toolbarBounds);
            // Hard cast: if Content is anything other than a Grid, this throws
            // InvalidCastException and no placement subscription is made.
            Grid rootGrid = (Grid) this.window.Content;
            // The same ref cell is handed to the placement updater, so its out-of-range state
            // persists across emissions.
            FSharpRef<bool> isToolbarOutOfRange = new FSharpRef<bool>(false);
            // Placement work needs the window, its root grid and the shared out-of-range ref cell.
            ToolbarPlacementUpdater placementUpdater = new ToolbarPlacementUpdater(this.window, rootGrid, isToolbarOutOfRange);
            // combineLatest emits only after both the safe region and the flags have produced a
            // value, then on every later change of either. DistinctUntilChanged drops repeated
            // equal flag tuples, so an unchanged flag state does not trigger placement again.
            IObservable<Tuple<FSharpOption<CrossPlatformUI.Rectangle>, FSharpOption<Tuple<bool, bool, bool, bool>>>> regionAndFlags = ObservableModule.combineLatest(this.win.safeRegion, System.Reactive.Linq.Observable.DistinctUntilChanged(outOfRangeFlags));
            // The UI scale is added as the outer element, so the updater receives (scale, (region,
            // flags)), and any of the three changing re-runs placement.
            IObservable<Tuple<double, Tuple<FSharpOption<CrossPlatformUI.Rectangle>, FSharpOption<Tuple<bool, bool, bool, bool>>>>> placementInputs = ObservableModule.combineLatest(this.win.uiScale, regionAndFlags);
            // Placement runs through subscribeOnThread rather than robustSubscribe, and its
            // disposable joins the same shared list.
            IDisposable placementSubscription = UIUtilsCrossPlatform.subscribeOnThread(placementUpdater, placementInputs);
            this.dispList.contents = FSharpList<IDisposable>.Cons(placementSubscription, this.dispList.contents);
            // The opacity reset is queued on the window's dispatcher, so it runs after the current
            // Loaded handler returns. The returned operation is not awaited.
            System.Windows.Threading.DispatcherOperation dispatcherOperation = this.window.Dispatcher.InvokeAsync(new Action(new OpacityResetter(this.window).Invoke));
            return null;
        }
    }

    /// <summary>
    /// Adds a handler to Activated; it is paired with ActivatedDetacher so the same delegate can
    /// later be removed.
    /// </summary>
    [Serializable]
    internal sealed class ActivatedAttacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal ActivatedAttacher(Window window)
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
    /// Removes a handler from Activated. Removal only takes effect for the same delegate instance
    /// that ActivatedAttacher added.
    /// </summary>
    [Serializable]
    internal sealed class ActivatedDetacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal ActivatedDetacher(Window window)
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
    /// Holds a curried F# callback of sender then args, so it can be exposed as an EventHandler
    /// method.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class EventCallbackHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public EventCallbackHolder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => this.callback = callback;

        internal void Invoke(object sender, EventArgs args)
        {
            // InvokeFast applies both curried arguments in one call instead of first building a
            // partial function for the sender.
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Turns a curried F# callback into an EventHandler for Activated by wrapping it in an
    /// EventCallbackHolder.
    /// </summary>
    [Serializable]
    internal sealed class ActivatedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode]
        internal ActivatedHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            // A new holder is created on each call, so two calls with the same callback give
            // distinct delegates. Only the delegate actually attached can be detached.
            return new EventHandler(new CrossPlatformUIToWPF.EventCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Forwards Activated into the cross-platform model by publishing true on the window's active
    /// subject.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class ActivatedForwarder
    {
        public CrossPlatformUI.Window win;

        public ActivatedForwarder(CrossPlatformUI.Window win) => this.win = win;

        /// <summary>
        /// The event args are ignored. The cast requires active to be a SubjectBase of bool, and
        /// any other type throws at runtime.
        /// </summary>
        internal void Invoke(EventArgs args)
        {
            ((SubjectBase<bool>) this.win.active).OnNext(true);
        }
    }

    /// <summary>
    /// Adds a handler to Deactivated, mirroring ActivatedAttacher.
    /// </summary>
    [Serializable]
    internal sealed class DeactivatedAttacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal DeactivatedAttacher(Window window)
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
    /// Removes a handler from Deactivated; it must get the same delegate that was attached.
    /// </summary>
    [Serializable]
    internal sealed class DeactivatedDetacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal DeactivatedDetacher(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.Deactivated -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as EventCallbackHolder, used for the Deactivated handler factory.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class SecondEventCallbackHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public SecondEventCallbackHolder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => this.callback = callback;

        internal void Invoke(object sender, EventArgs args)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Builds the EventHandler for Deactivated from a curried callback, with a fresh holder on each
    /// call.
    /// </summary>
    [Serializable]
    internal sealed class DeactivatedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode]
        internal DeactivatedHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new CrossPlatformUIToWPF.SecondEventCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Publishes false on the active subject when the window is deactivated, so active follows the
    /// Activated/Deactivated pair.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class DeactivatedForwarder
    {
        public CrossPlatformUI.Window win;

        public DeactivatedForwarder(CrossPlatformUI.Window win) => this.win = win;

        internal void Invoke(EventArgs args)
        {
            ((SubjectBase<bool>) this.win.active).OnNext(false);
        }
    }

    /// <summary>
    /// Adds a handler to SourceInitialized.
    /// </summary>
    [Serializable]
    internal sealed class SourceInitializedAttacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal SourceInitializedAttacher(Window window)
        {
            this.window = window;
        }

        /// <summary>
        /// Hooks SourceInitialized, which is raised once the native window handle exists.
        /// </summary>
        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.SourceInitialized += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a handler from SourceInitialized; it is paired with SourceInitializedAttacher.
    /// </summary>
    [Serializable]
    internal sealed class SourceInitializedDetacher : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal SourceInitializedDetacher(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.SourceInitialized -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as EventCallbackHolder, used for the SourceInitialized handler factory.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class ThirdEventCallbackHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public ThirdEventCallbackHolder(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback) => this.callback = callback;

        internal void Invoke(object sender, EventArgs args)
        {
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Wraps a curried callback as an EventHandler for SourceInitialized.
    /// </summary>
    [Serializable]
    internal sealed class SourceInitializedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        [DebuggerNonUserCode]
        internal SourceInitializedHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new CrossPlatformUIToWPF.ThirdEventCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Adapts the pointer-sized SetWindowLongPtr to a single tuple argument, so it fits the same
    /// FSharpFunc slot as SetWindowLongInvoker.
    /// </summary>
    [Serializable]
    internal sealed class SetWindowLongPtrInvoker : FSharpFunc<Tuple<IntPtr, int, int>, int>
    {
        [DebuggerNonUserCode]
        internal SetWindowLongPtrInvoker()
        {
        }

        public override int Invoke(Tuple<IntPtr, int, int> args)
        {
            IntPtr hwnd = args.Item1;
            int nIndex = args.Item2;
            int dwNewLong = args.Item3;
            // The result is the value that was replaced, as returned by the interop call.
            return CrossPlatformUIToWPF.SetWindowLongPtr(hwnd, nIndex, dwNewLong);
        }
    }

    /// <summary>
    /// Tuple adapter for the 32-bit SetWindowLong, chosen when pointers are not eight bytes.
    /// </summary>
    [Serializable]
    internal sealed class SetWindowLongInvoker : FSharpFunc<Tuple<IntPtr, int, int>, int>
    {
        [DebuggerNonUserCode]
        internal SetWindowLongInvoker()
        {
        }

        public override int Invoke(Tuple<IntPtr, int, int> args)
        {
            IntPtr hwnd = args.Item1;
            int nIndex = args.Item2;
            int dwNewLong = args.Item3;
            return CrossPlatformUIToWPF.SetWindowLong(hwnd, nIndex, dwNewLong);
        }
    }

    /// <summary>
    /// Applies the clickThrough flag to the native window by rewriting the style slot at index -20.
    /// </summary>
    [Serializable]
    internal sealed class ClickThroughToggle : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// Shared ref filled in by ClickThroughSetup with the setter that matches the process
        /// bitness; None until setup has run.
        /// </summary>
        public FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong;
        /// <summary>
        /// The style value read once at setup. Each toggle derives from this saved value rather
        /// than from the current native style.
        /// </summary>
        public FSharpRef<FSharpOption<int>> extendedStyle;
        public IntPtr hwnd;

        [DebuggerNonUserCode]
        internal ClickThroughToggle(
            FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong,
            FSharpRef<FSharpOption<int>> extendedStyle,
            IntPtr hwnd)
        {
            this.setWindowLong = setWindowLong;
            this.extendedStyle = extendedStyle;
            this.hwnd = hwnd;
        }

        /// <summary>
        /// When either branch finds no setter, the call does nothing. Both branches read
        /// extendedStyle.Value, which relies on setup having filled the setter and the style
        /// together.
        /// </summary>
        public override Unit Invoke(bool enabled)
        {
            if (enabled)
            {
                FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>> setterOption = this.setWindowLong.contents;
                if (setterOption == null)
                    return null;
                FSharpFunc<Tuple<IntPtr, int, int>, int> setter = setterOption.Value;
                // Enabling writes the saved style with bit 32 set. For example, a saved style of
                // 0x100 is written as 0x120.
                int previousStyle = setter.Invoke(new Tuple<IntPtr, int, int>(this.hwnd, -20, this.extendedStyle.contents.Value | 32));
                return null;
            }
            // Disabling writes back exactly the style value saved at setup.
            FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>> restoreSetterOption = this.setWindowLong.contents;
            if (restoreSetterOption == null)
                return null;
            FSharpFunc<Tuple<IntPtr, int, int>, int> restoreSetter = restoreSetterOption.Value;
            int replacedStyle = restoreSetter.Invoke(new Tuple<IntPtr, int, int>(this.hwnd, -20, this.extendedStyle.contents.Value | 0));
            return null;
        }
    }

    /// <summary>
    /// Runs on SourceInitialized, when WindowInteropHelper can return a real handle. It picks the
    /// matching setter, captures the current style and only then subscribes to clickThrough.
    /// </summary>
    [Serializable]
    internal sealed class ClickThroughSetup : FSharpFunc<EventArgs, Unit>
    {
        /// <summary>
        /// The list of disposables shared with the rest of the window wiring; the clickThrough
        /// subscription is prepended to it.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public CrossPlatformUI.Window win;
        public Window window;
        public FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong;
        public FSharpRef<FSharpOption<int>> extendedStyle;

        [DebuggerNonUserCode]
        internal ClickThroughSetup(
            FSharpRef<FSharpList<IDisposable>> dispList,
            CrossPlatformUI.Window win,
            Window window,
            FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong,
            FSharpRef<FSharpOption<int>> extendedStyle)
        {
            this.dispList = dispList;
            this.win = win;
            this.window = window;
            this.setWindowLong = setWindowLong;
            this.extendedStyle = extendedStyle;
        }

        public override Unit Invoke(EventArgs args)
        {
            bool is64Bit;
            // Pointer size decides between the 32-bit and Ptr variants. With IntPtr not generic,
            // sizedType stays IntPtr, so an eight-byte size means a 64-bit process.
            Type intPtrType = typeof (IntPtr);
            Type sizedType;
            if (intPtrType.IsGenericType)
                sizedType = intPtrType.GetGenericTypeDefinition();
            else
                sizedType = intPtrType;
            is64Bit = Marshal.SizeOf(sizedType) == 8;
            // Before the window's source is initialised, this handle would be zero, which is why
            // this runs from SourceInitialized.
            IntPtr hwnd = new WindowInteropHelper(this.window).Handle;
            if (is64Bit)
            {
                // The setter and the style read are filled in together, so ClickThroughToggle
                // never sees one without the other.
                this.setWindowLong.contents = FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>.Some(new SetWindowLongPtrInvoker());
                int windowLongPtr = CrossPlatformUIToWPF.GetWindowLongPtr(hwnd, -20);
                this.extendedStyle.contents = FSharpOption<int>.Some(windowLongPtr);
            }
            else
            {
                // On 32-bit, the plain SetWindowLong/GetWindowLong pair is used for both the write
                // and the read.
                this.setWindowLong.contents = FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>.Some(new SetWindowLongInvoker());
                int windowLong = CrossPlatformUIToWPF.GetWindowLong(hwnd, -20);
                this.extendedStyle.contents = FSharpOption<int>.Some(windowLong);
            }
            BehaviorSubject<bool> clickThrough = this.win.clickThrough;
            // The subscription comes after the style is captured. A BehaviorSubject replays its
            // current value on subscribe, so the current clickThrough state is applied at once.
            IDisposable clickThroughSubscription = UIUtilsCrossPlatform.robustSubscribe(new ClickThroughToggle(this.setWindowLong, this.extendedStyle, hwnd), (IObservable<bool>) clickThrough);
            this.dispList.contents = FSharpList<IDisposable>.Cons(clickThroughSubscription, this.dispList.contents);
            return null;
        }
    }

    /// <summary>
    /// Brings the window to the foreground with Activate whenever its source emits.
    /// </summary>
    [Serializable]
    internal sealed class ActivateSubscriber : FSharpFunc<Unit, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal ActivateSubscriber(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(Unit unit)
        {
            this.window.Activate();
            return null;
        }
    }

    /// <summary>
    /// Re-raises the window above other topmost windows.
    /// </summary>
    [Serializable]
    internal sealed class BringToFrontAction : FSharpFunc<Unit, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal BringToFrontAction(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(Unit unit)
        {
            // Setting Topmost to true while it is already true would leave the property unchanged,
            // so it is cleared first to make the second assignment a real change.
            this.window.Topmost = false;
            this.window.Topmost = true;
            return null;
        }
    }

    /// <summary>
    /// Starts a mouse drag of the window.
    /// </summary>
    [Serializable]
    internal sealed class DragMoveAction : FSharpFunc<Unit, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal DragMoveAction(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(Unit unit)
        {
            // WPF only allows DragMove while the left mouse button is pressed; otherwise it throws
            // InvalidOperationException.
            this.window.DragMove();
            return null;
        }
    }

    /// <summary>
    /// Adapts an F# unit-to-unit function to a parameterless method, so it can be wrapped in an
    /// Action.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilerGenerated]
    internal sealed class UnitActionInvoker
    {
        public FSharpFunc<Unit, Unit> func;

        public UnitActionInvoker(FSharpFunc<Unit, Unit> func) => this.func = func;

        internal void Invoke() => this.func.Invoke(null);
    }

    /// <summary>
    /// Receives F# actions from any thread and runs each on the window's dispatcher thread.
    /// </summary>
    [Serializable]
    internal sealed class DispatchSubscriber : FSharpFunc<FSharpFunc<Unit, Unit>, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal DispatchSubscriber(Window window) => this.window = window;

        public override Unit Invoke(FSharpFunc<Unit, Unit> func)
        {
            // InvokeAsync queues the action without waiting, so the caller never blocks on the UI
            // thread, and exceptions surface on the dispatcher rather than here.
            System.Windows.Threading.DispatcherOperation dispatcherOperation = this.window.Dispatcher.InvokeAsync(new Action(new CrossPlatformUIToWPF.UnitActionInvoker(func).Invoke));
            return null;
        }
    }

    /// <summary>
    /// Replaces the window content every time the cross-platform content changes.
    /// </summary>
    [Serializable]
    internal sealed class ContentSwapSubscriber : FSharpFunc<CrossPlatformUI.Content, Unit>
    {
        public CrossPlatformUI.Window win;
        public Window window;

        [DebuggerNonUserCode]
        internal ContentSwapSubscriber(CrossPlatformUI.Window win, Window window)
        {
            this.win = win;
            this.window = window;
        }

        public override Unit Invoke(CrossPlatformUI.Content child)
        {
            // The abstract content is converted with this window passed as Some, so the converted
            // tree is built against this window. The previous WPF content is simply replaced.
            this.window.Content = CrossPlatformUIToWPF.abstractToWPF(child, FSharpOption<CrossPlatformUI.Window>.Some(this.win));
            return null;
        }
    }

    /// <summary>
    /// Narrows a handler for FrameworkElement to one for Grid. This works because a Grid is a
    /// FrameworkElement.
    /// </summary>
    [Serializable]
    internal sealed class GridFrameworkAdapter : FSharpFunc<Grid, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<FrameworkElement, Unit> elementHandler;

        [DebuggerNonUserCode]
        internal GridFrameworkAdapter(FSharpFunc<FrameworkElement, Unit> elementHandler) => this.elementHandler = elementHandler;

        /// <summary>
        /// The grid is handed on unchanged, and the handler's result is returned.
        /// </summary>
        public override Unit Invoke(Grid grid) => this.elementHandler.Invoke(grid);
    }

    /// <summary>
    /// Given a stream of optional UI elements, builds a handler that works on a Grid.
    /// </summary>
    [Serializable]
    internal sealed class GridBuilderFactory : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Grid, Unit>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> handlerFactory;

        [DebuggerNonUserCode]
        internal GridBuilderFactory(
          FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> handlerFactory)
        {
            this.handlerFactory = handlerFactory;
        }

        public override FSharpFunc<Grid, Unit> Invoke(
          IObservable<FSharpOption<UIElement>> source)
        {
            // The factory is applied to the source first, and the resulting FrameworkElement
            // handler is then narrowed to Grid.
            FSharpFunc<FrameworkElement, Unit> handler = this.handlerFactory.Invoke(source);
            return new CrossPlatformUIToWPF.GridFrameworkAdapter(handler);
        }
    }

    [Serializable]
    internal sealed partial class ContainerClosure : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Grid, Unit>>>
    {
        /// <summary>
        /// Optional owning window; None when the content is built without a window.
        /// </summary>
        public FSharpOption<CrossPlatformUI.Window> win;
        /// <summary>
        /// The same shared ref list of disposables that the window wiring prepends to.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        [DebuggerNonUserCode]
        internal ContainerClosure(
            FSharpOption<CrossPlatformUI.Window> win,
            FSharpRef<FSharpList<IDisposable>> dispList,
            FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }
    }
}
