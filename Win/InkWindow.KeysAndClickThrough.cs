/*
 * Wires the ink host window's keyboard, load and native-window events into F# callbacks and
 * observables, and makes the window click-through while a particular pair of view-model modes is
 * active. The Attach and Detach classes add and remove one delegate on one WPF event. The
 * HandlerFactory classes turn a curried F# callback into that delegate. When the window's native
 * handle exists, ExtendedStyleInitializer picks a 32- or 64-bit setter and saves the original
 * extended style into two shared ref cells. After Loaded, LoadedSubscription feeds a stream of
 * on/off flags from the view-model modes into ClickThroughToggle, which rewrites the style from
 * those cells.
 */
using System;
using System.Diagnostics;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.FSharp.Core;
using FSharp.Control.Reactive;
using static ViewModel;

public static partial class InkWindow {

    internal sealed partial class PreviewKeyDownAttach : FSharpFunc<KeyEventHandler, Unit>
    {
        /// <summary>
        /// Window whose PreviewKeyDown event receives the delegate; it must be set before Invoke
        /// runs.
        /// </summary>
        public InkWindow.InkHostWindow window;

        /// <summary>
        /// Adds the delegate to PreviewKeyDown; the matching Detach class must receive the same
        /// delegate instance to unhook it.
        /// </summary>
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            window.PreviewKeyDown += eventDelegate;
            // F# represents unit as null, so every Unit-returning Invoke in this file ends by
            // returning null.
            return null;
        }
    }

    [Serializable]
    internal sealed class PreviewKeyDownDetach : FSharpFunc<KeyEventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;

        internal PreviewKeyDownDetach(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }

        /// <summary>
        /// Removing a delegate that was never added is a silent no-op for WPF events.
        /// </summary>
        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            window.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class WindowKeyDownInvoker
    {
        /// <summary>
        /// Curried F# function taking the sender first, then the event args.
        /// </summary>
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public WindowKeyDownInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, KeyEventArgs args)
        {
            // InvokeFast applies both curried arguments in one call instead of building an
            // intermediate closure for the sender.
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class WindowKeyDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal WindowKeyDownHandlerFactory()
        {
        }

        /// <summary>
        /// Each call wraps the callback in a fresh invoker, so two calls with the same callback
        /// give two distinct delegates. Detaching needs the exact instance returned here.
        /// </summary>
        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            return new KeyEventHandler(new WindowKeyDownInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class TraceWindowKeyDown : FSharpFunc<KeyEventArgs, Unit>
    {
        internal TraceWindowKeyDown()
        {
        }

        public override Unit Invoke(KeyEventArgs args)
        {
            // Writes only a fixed trace message; the key in args is not inspected.
            Trace.TraceInformation("window.PreviewKeyDown");
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyUpAttach : FSharpFunc<KeyEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal InkCanvasKeyUpAttach(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            inkCanvas.PreviewKeyUp += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyUpDetach : FSharpFunc<KeyEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal InkCanvasKeyUpDetach(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            inkCanvas.PreviewKeyUp -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyUpInvoker
    {
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public InkCanvasKeyUpInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, KeyEventArgs args)
        {
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyUpHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal InkCanvasKeyUpHandlerFactory()
        {
        }

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // Same wrapping as the window key-down factory, but for the ink canvas PreviewKeyUp
            // event.
            return new KeyEventHandler(new InkCanvasKeyUpInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class TraceInkCanvasKeyUp : FSharpFunc<KeyEventArgs, Unit>
    {
        internal TraceInkCanvasKeyUp()
        {
        }

        public override Unit Invoke(KeyEventArgs args)
        {
            Trace.TraceInformation("inkCanvas.PreviewKeyUp");
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyDownAttach : FSharpFunc<KeyEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal InkCanvasKeyDownAttach(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            inkCanvas.PreviewKeyDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyDownDetach : FSharpFunc<KeyEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        internal InkCanvasKeyDownDetach(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(KeyEventHandler eventDelegate)
        {
            inkCanvas.PreviewKeyDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyDownInvoker
    {
        public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback;

        public InkCanvasKeyDownInvoker(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, KeyEventArgs args)
        {
            FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class InkCanvasKeyDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
        internal InkCanvasKeyDownHandlerFactory()
        {
        }

        public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
        {
            // Builds the delegate used for the ink canvas PreviewKeyDown event.
            return new KeyEventHandler(new InkCanvasKeyDownInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class TraceInkCanvasKeyDown : FSharpFunc<KeyEventArgs, Unit>
    {
        internal TraceInkCanvasKeyDown()
        {
        }

        public override Unit Invoke(KeyEventArgs args)
        {
            Trace.TraceInformation("inkCanvas.PreviewKeyDown");
            return null;
        }
    }

    [Serializable]
    internal sealed class IgnoreKeyEvent : FSharpFunc<KeyEventArgs, Unit>
    {
        internal IgnoreKeyEvent()
        {
        }

        /// <summary>
        /// A key callback that does nothing, for places that need a handler with no effect.
        /// </summary>
        public override Unit Invoke(KeyEventArgs args)
        {
            return null;
        }
    }

    [Serializable]
    internal sealed class IsEnterKey : FSharpFunc<KeyEventArgs, bool>
    {
        internal IsEnterKey()
        {
        }

        public override bool Invoke(KeyEventArgs args)
        {
            // The predicate is true only for Key.Escape; any other key, Enter included, gives
            // false.
            return args.Key == Key.Escape;
        }
    }

    [Serializable]
    internal sealed class KeyEventArgsSelector : FSharpFunc<EventPattern<object>, KeyEventArgs>
    {
        internal KeyEventArgsSelector()
        {
        }

        public override KeyEventArgs Invoke(EventPattern<object> pattern)
        {
            // Direct cast, so an event-pattern whose args are not KeyEventArgs throws
            // InvalidCastException instead of being skipped.
            return (KeyEventArgs)pattern.EventArgs;
        }
    }

    [Serializable]
    internal sealed class SourceInitializedAttach : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;

        internal SourceInitializedAttach(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }

        /// <summary>
        /// SourceInitialized fires once the native HWND exists, which is the earliest point where
        /// the extended style can be read.
        /// </summary>
        public override Unit Invoke(EventHandler eventDelegate)
        {
            window.SourceInitialized += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class SourceInitializedDetach : FSharpFunc<EventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;

        internal SourceInitializedDetach(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            window.SourceInitialized -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class SourceEventInvoker
    {
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public SourceEventInvoker(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, EventArgs args)
        {
            // Same curried dispatch as the key invokers, but for plain EventHandler events.
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class SourceEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal SourceEventHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new SourceEventInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class SetWindowLongPtrFunc : FSharpFunc<Tuple<IntPtr, int, int>, int>
    {
        internal SetWindowLongPtrFunc()
        {
        }

        /// <summary>
        /// Unpacks the (handle, index, value) tuple so both setter variants can be stored behind
        /// one F# function type.
        /// </summary>
        public override int Invoke(Tuple<IntPtr, int, int> tupledArg)
        {
            IntPtr hwnd = tupledArg.Item1;
            int index = tupledArg.Item2;
            int value = tupledArg.Item3;
            // The 64-bit variant; ExtendedStyleInitializer chooses it when pointers are 8 bytes.
            return InkWindow.SetWindowLongPtr(hwnd, index, value);
        }
    }

    [Serializable]
    internal sealed class SetWindowLongFunc : FSharpFunc<Tuple<IntPtr, int, int>, int>
    {
        internal SetWindowLongFunc()
        {
        }

        public override int Invoke(Tuple<IntPtr, int, int> tupledArg)
        {
            IntPtr hwnd = tupledArg.Item1;
            int index = tupledArg.Item2;
            int value = tupledArg.Item3;
            // The 32-bit variant, chosen when pointers are 4 bytes.
            return InkWindow.SetWindowLong(hwnd, index, value);
        }
    }

    [Serializable]
    internal sealed class ExtendedStyleInitializer : FSharpFunc<EventArgs, Unit>
    {
        /// <summary>
        /// Shared ref cell that is empty (null option) until SourceInitialized runs;
        /// ClickThroughToggle reads the same cell.
        /// </summary>
        public FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong;
        /// <summary>
        /// Extended style as it was before any click-through change. It is captured once, so the
        /// toggle can always restore it.
        /// </summary>
        public FSharpRef<FSharpOption<int>> extendedStyle;
        public InkWindow.InkHostWindow window;

        internal ExtendedStyleInitializer(FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong, FSharpRef<FSharpOption<int>> extendedStyle, InkWindow.InkHostWindow window)
        {
            this.setWindowLong = setWindowLong;
            this.extendedStyle = extendedStyle;
            this.window = window;
        }

        /// <summary>
        /// Needs the native handle, so it must run from SourceInitialized or later; earlier,
        /// WindowInteropHelper gives a zero handle.
        /// </summary>
        public override Unit Invoke(EventArgs args)
        {
            // Process bitness decides which Get/Set pair is used, so the read and the later writes
            // stay on the same variant.
            bool is64Bit = IntPtr.Size == 8;
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            if (is64Bit)
            {
                setWindowLong.contents = FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>.Some(new SetWindowLongPtrFunc());
                // Index -20 is the Win32 extended-style slot (GWL_EXSTYLE). The setter and the
                // saved style are filled together, so a present setter implies a present style.
                extendedStyle.contents = FSharpOption<int>.Some(InkWindow.GetWindowLongPtr(hwnd, -20));
                return null;
            }
            // Fallback for 32-bit processes, mirroring the 64-bit branch.
            setWindowLong.contents = FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>.Some(new SetWindowLongFunc());
            extendedStyle.contents = FSharpOption<int>.Some(InkWindow.GetWindowLong(hwnd, -20));
            return null;
        }
    }

    [Serializable]
    internal sealed class LoadedAttach : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;

        internal LoadedAttach(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            // Loaded fires after SourceInitialized in WPF, so by then the style cells are normally
            // filled.
            window.Loaded += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class LoadedDetach : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkWindow.InkHostWindow window;

        internal LoadedDetach(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            window.Loaded -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class RoutedEventInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory3 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory3()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            // Wraps a curried callback as a RoutedEventHandler, used for the window's Loaded
            // event.
            return new RoutedEventHandler(new RoutedEventInvoker(callback).Invoke);
        }
    }

    [Serializable]
    internal sealed class IsInkModeActive : FSharpFunc<Tuple<WhiteboardMode, BrushMode>, bool>
    {
        internal IsInkModeActive()
        {
        }

        /// <summary>
        /// Maps the combined (whiteboard, brush) modes to the click-through flag.
        /// </summary>
        public override bool Invoke(Tuple<WhiteboardMode, BrushMode> tupledArg)
        {
            WhiteboardMode whiteboardMode = tupledArg.Item1;
            BrushMode brushMode = tupledArg.Item2;
            // True only when the brush is in Cursor mode and the whiteboard is Off. For example,
            // (Off, Cursor) gives true, while (On, Cursor) or (Off, any other brush) gives false.
            if (brushMode.Tag == BrushMode.Tags.Cursor)
            {
                return whiteboardMode.Tag == WhiteboardMode.Tags.Off;
            }
            return false;
        }
    }

    [Serializable]
    internal sealed class ClickThroughToggle : FSharpFunc<bool, Unit>
    {
        public FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong;
        public FSharpRef<FSharpOption<int>> extendedStyle;
        /// <summary>
        /// Handle captured when Loaded runs; the toggle never re-reads it.
        /// </summary>
        public IntPtr hwnd;

        internal ClickThroughToggle(FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong, FSharpRef<FSharpOption<int>> extendedStyle, IntPtr hwnd)
        {
            this.setWindowLong = setWindowLong;
            this.extendedStyle = extendedStyle;
            this.hwnd = hwnd;
        }

        public override Unit Invoke(bool clickThrough)
        {
            // The cell is read at each call rather than captured, so values arriving after
            // SourceInitialized see the chosen setter.
            FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>> setter = setWindowLong.contents;
            // An empty option is null in F#. Values arriving before the native handle exists are
            // dropped, and nothing stored replays them later.
            if (setter == null)
            {
                return null;
            }
            if (clickThrough)
            {
                // ORs bit value 32 into the saved style. For example, a saved style of 256 writes
                // 288. Because the base is always the saved value, repeated true values do not
                // stack.
                setter.Value.Invoke(new Tuple<IntPtr, int, int>(hwnd, -20, extendedStyle.contents.Value | 32));
                return null;
            }
            // Writes the saved style back unchanged, so a saved 256 writes 256 and undoes the
            // earlier OR.
            setter.Value.Invoke(new Tuple<IntPtr, int, int>(hwnd, -20, extendedStyle.contents.Value));
            return null;
        }
    }

    [Serializable]
    internal sealed class LoadedSubscription : FSharpFunc<RoutedEventArgs, Unit>
    {
        /// <summary>
        /// Load parameters whose view model supplies the two mode subjects.
        /// </summary>
        public DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars;
        public FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong;
        public FSharpRef<FSharpOption<int>> extendedStyle;
        public InkWindow.InkHostWindow window;
        /// <summary>
        /// Collects disposables so the mode subscription is released together with the window's
        /// other resources.
        /// </summary>
        public FSharpFunc<IDisposable, Unit> addToDispList;

        internal LoadedSubscription(DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars, FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong, FSharpRef<FSharpOption<int>> extendedStyle, InkWindow.InkHostWindow window, FSharpFunc<IDisposable, Unit> addToDispList)
        {
            this.pars = pars;
            this.setWindowLong = setWindowLong;
            this.extendedStyle = extendedStyle;
            this.window = window;
            this.addToDispList = addToDispList;
        }

        public override Unit Invoke(RoutedEventArgs args)
        {
            // The handle is read once here and passed to the toggle, so it must already exist;
            // Loaded follows SourceInitialized, which guarantees that.
            IntPtr hwnd = new WindowInteropHelper(window).Handle;
            IsInkModeActive isInkModeActive = new IsInkModeActive();
            // BehaviorSubjects replay their current value, so combineLatest emits as soon as both
            // are subscribed, and the window gets its initial click-through state at once.
            BehaviorSubject<BrushMode> brushMode = pars.viewModel.BrushMode;
            BehaviorSubject<WhiteboardMode> whiteboardMode = pars.viewModel.WhiteboardMode;
            // combineLatest emits on any change to either mode; DistinctUntilChanged then keeps
            // only real flips of the flag, so the style is rewritten only when click-through
            // actually turns on or off.
            IObservable<bool> clickThrough = Observable.DistinctUntilChanged(ObservableModule.map<Tuple<WhiteboardMode, BrushMode>, bool>(isInkModeActive, ObservableModule.combineLatest<WhiteboardMode, BrushMode>(whiteboardMode, brushMode)));
            // The subscription returned by SubscribeOnThread is handed to addToDispList. That list
            // owns its disposal; nothing in this method keeps a reference.
            return addToDispList.Invoke(InkWindow.SubscribeOnThread<bool>(new ClickThroughToggle(setWindowLong, extendedStyle, hwnd)).Invoke(clickThrough));
        }
    }

    [Serializable]
    internal sealed partial class CloseWindowAction : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// Window this action targets; it is set once through the constructor.
        /// </summary>
        public InkWindow.InkHostWindow window;

        internal CloseWindowAction(InkWindow.InkHostWindow window)
        {
            this.window = window;
        }
    }
}
