/*
 * Builds a WPF toolbar window's DPI handling out of small F# function objects. The Attach/Detach
 * pairs add and remove a given delegate on the window's SourceInitialized and Loaded events. The
 * factories turn a curried F# callback into the matching .NET delegate, so each pair can become an
 * observable event. Once the native window exists, DpiScaleReflectionUpdater resets WPF's
 * composition scale to 1, and AddDpiChangedHook pushes WM_DPICHANGED messages into a subject.
 * DpiChangeHandler, and InitialDpiScaleSetup on Loaded, write the resulting scale into a shared
 * FSharpRef cell and a BehaviorSubject.
 */
using System;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using Microsoft.FSharp.Core;

/// <summary>
/// The toolbar window module's RECT, as WM_DPICHANGED passes it in lParam (left, top, right,
/// bottom). InkWindow._RECT (Win) is the ink window's copy of the same struct.
/// </summary>
public static class ToolbarWindow
{
    /// <summary>
    /// Sequential layout keeps the four ints in declared order, as the native RECT has them, so
    /// Marshal.PtrToStructure can copy the lParam memory straight into this struct.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct _RECT
    {
        /// <summary>
        /// Field order is part of the layout: reordering these fields would swap the coordinates
        /// read from WM_DPICHANGED.
        /// </summary>
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}

/// <summary>
/// The DPI closures that CreateUiScaleSubject and CreateToolbarBoundsStream wire to the toolbar
/// window: SourceInitialized, Loaded and LocationChanged add/remove pairs, the HwndTarget
/// reflection reset, the WM_DPICHANGED hook and the two scale updaters.
/// </summary>
public static partial class CrossPlatformUIToWPF
{
    /// <summary>
    /// Returns the handle of the monitor a window lies on; the flag picks which monitor comes back
    /// when the window lies on none.
    /// </summary>
    [DllImport("user32.dll")]
    internal static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);
    /// <summary>
    /// A Shcore.dll export: if the DLL or the entry point cannot be loaded, the call throws when it
    /// runs, not at start-up, which lets InitialDpiScaleSetup fall back inside a catch.
    /// </summary>
    [DllImport("Shcore.dll")]
    internal static extern uint GetDpiForMonitor([In] IntPtr hmonitor, [In] int dpiType, ref uint dpiX, ref uint dpiY);
    /// <summary>
    /// Reads one capability of a device context; it is used as the DPI fallback when
    /// GetDpiForMonitor throws.
    /// </summary>
    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

    /// <summary>
    /// Add half of an add/remove pair for SourceInitialized. Returning null is how F# represents
    /// Unit. The matching detach removes the handler only when it is given the same delegate
    /// instance.
    /// </summary>
    [Serializable]
    internal sealed class AttachSourceInitialized : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        internal AttachSourceInitialized(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.SourceInitialized += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachSourceInitialized : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        internal DetachSourceInitialized(Window window)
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
    /// Builds the EventHandler for a SourceInitialized pair: the curried callback is kept in an
    /// EventCallbackHolder, and that holder's Invoke method becomes the delegate target.
    /// </summary>
    [Serializable]
    internal sealed class ToolbarDpiHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal ToolbarDpiHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new CrossPlatformUIToWPF.EventCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// The reflection handles are looked up by the caller: currentDPIScale must be a field of the
    /// window's composition target type, and the three methods must be instance methods of that
    /// type.
    /// </summary>
    [Serializable]
    internal sealed class DpiScaleReflectionUpdater : FSharpFunc<EventArgs, Unit>
    {
        public Window window;
        public FieldInfo currentDPIScale;
        public MethodInfo NotifyRendererOfDpiChange;
        public MethodInfo UpdateWorldTransform;
        public MethodInfo UpdateWindowSettings;

        internal DpiScaleReflectionUpdater(Window window, FieldInfo currentDPIScale, MethodInfo NotifyRendererOfDpiChange, MethodInfo UpdateWorldTransform, MethodInfo UpdateWindowSettings)
        {
            this.window = window;
            this.currentDPIScale = currentDPIScale;
            this.NotifyRendererOfDpiChange = NotifyRendererOfDpiChange;
            this.UpdateWorldTransform = UpdateWorldTransform;
            this.UpdateWindowSettings = UpdateWindowSettings;
        }

        /// <summary>
        /// As InkWindow.DpiScaleUpdater2 does for the ink window: the composition target's DPI
        /// scale is set back to 1, then the renderer, world transform and window settings are
        /// told. Runs from SourceInitialized, when the presentation source exists.
        /// </summary>
        public override Unit Invoke(EventArgs args)
        {
            var compositionTarget = PresentationSource.FromVisual(window).CompositionTarget;
            // The object read out of the composition target owns a private dpiScale field. That
            // field is set to DpiScale(1, 1) before any of the three calls below, so each call
            // works from the reset value.
            var mgr = currentDPIScale.GetValue(compositionTarget);
            var dpiScaleField = mgr.GetType().GetField("dpiScale", BindingFlags.NonPublic | BindingFlags.Instance);
            dpiScaleField.SetValue(mgr, new DpiScale(1, 1));
            NotifyRendererOfDpiChange.Invoke(compositionTarget, new object[] { true });
            // mgr is the same object that was just changed; it is passed back after the change.
            UpdateWorldTransform.Invoke(compositionTarget, new object[] { mgr });
            UpdateWindowSettings.Invoke(compositionTarget, new object[] { });
            return null;
        }
    }

    /// <summary>
    /// Handles one (scale, suggested rectangle) pair from the WM_DPICHANGED subject. It shares the
    /// dpiScale cell and the uiScale subject with InitialDpiScaleSetup.
    /// </summary>
    [Serializable]
    internal sealed class DpiChangeHandler : FSharpFunc<Tuple<double, FSharpOption<ToolbarWindow._RECT>>, Unit>
    {
        public Window window;
        public BehaviorSubject<double> uiScale;
        public FSharpRef<double> dpiScale;

        internal DpiChangeHandler(Window window, BehaviorSubject<double> uiScale, FSharpRef<double> dpiScale)
        {
            this.window = window;
            this.uiScale = uiScale;
            this.dpiScale = dpiScale;
        }

        /// <summary>
        /// The new scale goes into the shared cell and the scale subject. The suggested rectangle
        /// is dropped: the toolbar places itself from its screen-edge distances.
        /// </summary>
        public override Unit Invoke(Tuple<double, FSharpOption<ToolbarWindow._RECT>> dpiChange)
        {
            // The cell is written before OnNext, so a subscriber that reads dpiScale while
            // handling the new value already sees that value.
            dpiScale.contents = dpiChange.Item1;
            uiScale.OnNext(dpiChange.Item1);
            return null;
        }
    }

    [Serializable]
    internal sealed class AttachSourceInitializedHandler : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        internal AttachSourceInitializedHandler(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.SourceInitialized += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachSourceInitializedHandler : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        internal DetachSourceInitializedHandler(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            this.window.SourceInitialized -= eventDelegate;
            return null;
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
            return new EventHandler(new CrossPlatformUIToWPF.EventCallbackHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Runs on SourceInitialized: WindowInteropHelper.Handle stays zero until then, and
    /// HwndSource.FromHwnd needs a real handle.
    /// </summary>
    [Serializable]
    internal sealed class AddDpiChangedHook : FSharpFunc<EventArgs, Unit>
    {
        public Window window;
        public Subject<Tuple<double, FSharpOption<ToolbarWindow._RECT>>> windowChanges;

        internal AddDpiChangedHook(Window window, Subject<Tuple<double, FSharpOption<ToolbarWindow._RECT>>> windowChanges)
        {
            this.window = window;
            this.windowChanges = windowChanges;
        }

        public override Unit Invoke(EventArgs args)
        {
            // The hook is registered on the window's HwndSource and sees the window's messages
            // before WPF's own handling does.
            HwndSource.FromHwnd(new WindowInteropHelper(window).Handle).AddHook(new HwndSourceHook(Hook));
            return null;
        }

        /// <summary>
        /// WM_DPICHANGED (0x02E0) carries the new DPI in the low word of wParam and the suggested
        /// window rectangle in lParam; 144 DPI gives a scale of 1.5.
        /// </summary>
        internal IntPtr Hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 0x02E0)
            {
                // Only the low 16 bits hold the X DPI. For example, wParam 0x00780078 gives 120 /
                // 96 = 1.25.
                double scale = (wParam.ToInt64() & 0xFFFF) / 96.0;
                // The suggested rectangle is copied out of lParam at once, because that pointer is
                // valid only while the message is being handled.
                windowChanges.OnNext(new Tuple<double, FSharpOption<ToolbarWindow._RECT>>(scale, FSharpOption<ToolbarWindow._RECT>.Some(Marshal.PtrToStructure<ToolbarWindow._RECT>(lParam))));
            }
            // handled is left false and zero is returned, so WPF and any later hooks still process
            // WM_DPICHANGED.
            return IntPtr.Zero;
        }
    }

    /// <summary>
    /// Loaded add/remove pair. LoadedEventHandlerFactory builds its RoutedEventHandler through a
    /// RoutedEventDelegateTarget.
    /// </summary>
    [Serializable]
    internal sealed class AttachLoadedHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Window window;

        internal AttachLoadedHandler(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.window.Loaded += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DetachLoadedHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public Window window;

        internal DetachLoadedHandler(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.window.Loaded -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class LoadedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal LoadedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new CrossPlatformUIToWPF.RoutedEventDelegateTarget(callback).Invoke);
        }
    }

    /// <summary>
    /// Shares the dpiScale cell and the uiScale subject with DpiChangeHandler. It runs on Loaded,
    /// when the window has a handle and a place on a monitor.
    /// </summary>
    [Serializable]
    internal sealed class InitialDpiScaleSetup : FSharpFunc<RoutedEventArgs, Unit>
    {
        public Window window;
        public BehaviorSubject<double> uiScale;
        public FSharpRef<double> dpiScale;

        internal InitialDpiScaleSetup(Window window, BehaviorSubject<double> uiScale, FSharpRef<double> dpiScale)
        {
            this.window = window;
            this.uiScale = uiScale;
            this.dpiScale = dpiScale;
        }

        /// <summary>
        /// Reads the DPI of the monitor the window is on, as the ink window does on Loaded, and
        /// starts the scale from it. Where GetDpiForMonitor is missing, the screen's device caps
        /// (LOGPIXELSX) are read instead.
        /// </summary>
        public override Unit Invoke(RoutedEventArgs args)
        {
            // Flag 2 (MONITOR_DEFAULTTONEAREST) returns the nearest monitor when the window lies
            // on none.
            IntPtr monitor = MonitorFromWindow(new WindowInteropHelper(window).Handle, 2U);
            uint dpiX = 0U;
            uint dpiY = 0U;
            // dpiType 0 asks for the effective DPI. The uint result is not read, so only a thrown
            // exception switches to the fallback.
            try
            { GetDpiForMonitor(monitor, 0, ref dpiX, ref dpiY); }
            catch (Exception)
            {
                // Graphics.FromHwnd with a zero handle gives the screen's device context; the
                // using block disposes it after the HDC has been released.
                using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
                {
                    // GetHdc locks the Graphics object until ReleaseHdc, so the capability read
                    // sits between the two calls.
                    IntPtr hdc = graphics.GetHdc();
                    dpiX = (uint)GetDeviceCaps(hdc, 88);
                    graphics.ReleaseHdc(hdc);
                }
            }
            // dpiX over 96: 96 gives 1.0, 120 gives 1.25 and 192 gives 2.0. Only the X DPI is
            // used; dpiY is never read.
            dpiScale.contents = dpiX / 96.0;
            uiScale.OnNext(dpiScale.contents);
            return null;
        }
    }

    /// <summary>
    /// Works like SourceEventHandlerFactory, but the delegate targets an EventCallbackInvoker
    /// instead of an EventCallbackHolder.
    /// </summary>
    [Serializable]
    internal sealed class CallbackEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
        internal CallbackEventHandlerFactory()
        {
        }

        public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            return new EventHandler(new CrossPlatformUIToWPF.EventCallbackInvoker(callback).Invoke);
        }
    }
}
