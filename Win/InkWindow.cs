/*
 * Static helpers for a WPF ink window. They rewrite raw stylus points through a device transform
 * read from private WPF members, track one in-progress touch stroke per input device on an
 * InkCanvas, and wire mouse-wheel, undo and startup-scale handling through F# observables and
 * function objects. InstallDynamicRenderer connects most of this: it resolves the private members
 * once, hooks SourceInitialized to refresh DPI scaling, and puts a custom plug-in ahead of the
 * canvas's own dynamic renderer so that updateStylusPoints sees raw input first. GetTouchInfo
 * produces the (event type, device id, point getter) triple that StartTouchStroke uses as its
 * dictionary key and point source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using FSharp.Control.Reactive;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using FsXaml;
using System.Windows.Media;
using System.Windows.Ink;
using System.Reflection;
using System.Windows.Input.StylusPlugIns;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Media.Media3D;
using static DraleRel.Core;

public static partial class InkWindow
{

    [DllImport("user32.dll")]
    public static extern int GetWindowLong(IntPtr hwnd, int index);

    [DllImport("user32.dll")]
    public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

    [DllImport("user32.dll")]
    public static extern int GetWindowLongPtr(IntPtr hwnd, int index);

    [DllImport("user32.dll")]
    public static extern int SetWindowLongPtr(IntPtr hwnd, int index, int newStyle);

    /// <summary>
    /// System.Drawing.Point is passed by value here, matching the native signature that takes a
    /// POINT structure rather than a pointer.
    /// </summary>
    [DllImport("User32.dll")]
    public static extern IntPtr MonitorFromPoint([In] System.Drawing.Point pt, [In] uint dwFlags);

    [DllImport("shcore.dll")]
    public static extern uint GetDpiForMonitor([In] IntPtr hmonitor, [In] int dpiType, ref uint dpiX, ref uint dpiY);

    [DllImport("user32.dll")]
    public static extern IntPtr MonitorFromWindow(IntPtr hwnd, uint dwFlags);

    [DllImport("gdi32.dll")]
    public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

    /// <summary>
    /// The five reflection members come from InstallDynamicRenderer and are read as a chain: the
    /// input's Report, then its StylusDevice, then StylusDeviceImpl, then _stylusLogic, and finally
    /// the _transformToDevice matrix. Resolving them once keeps each packet down to GetValue calls.
    /// </summary>
    internal static void updateStylusPoints(PropertyInfo ReportProperty, PropertyInfo StylusDeviceProperty, PropertyInfo StylusDeviceImplProperty, FieldInfo StylusLogicField, FieldInfo TransformToDeviceField, DynamicRenderer renderer, RawStylusInput rawStylusInput)
    {
        var points = rawStylusInput.GetStylusPoints();
        var copy_points = points.Clone();
        Matrix matrix;
        switch (rawStylusInput.StylusDeviceId)
        {
            // Device id 0 skips the reflection chain and uses the identity matrix.
            case 0:
                matrix = Matrix.Identity;
                break;
            default:
                // Any failure along the chain, such as a null link or a cast mismatch, is caught
                // so the plug-in keeps running with the identity matrix instead of throwing on the
                // input thread.
                try
                {
                    var report = ReportProperty.GetValue(rawStylusInput);
                    var stylusDevice = (StylusDevice)StylusDeviceProperty.GetValue(report);
                    var stylusDeviceImpl = StylusDeviceImplProperty.GetValue(stylusDevice);
                    var stylusLogic = StylusLogicField.GetValue(stylusDeviceImpl);
                    matrix = (Matrix)TransformToDeviceField.GetValue(stylusLogic);
                }
                catch (Exception)
                {
                    matrix = Matrix.Identity;
                }
                break;
        }

        // Each original point and its index go to StylusPointTransformer, which is built over the
        // copy and the matrix. The source points are only read, and the copy is what gets written
        // back below.
        SeqModule.IterateIndexed<StylusPoint>(new StylusPointTransformer(copy_points, matrix), SeqModule.Cast<StylusPoint>(points));

        // this is a clone so we lose the original points, which we don't need anyway
        rawStylusInput.SetStylusPoints(copy_points);
    }

    internal static void AttachMouseWheelHandler(DraleRel.InkWindow.LoadWindowParams<System.Windows.Ink.Stroke, System.Windows.UIElement> pars, System.Windows.UIElement elem)
    {
        // The element's MouseWheel event is turned into an observable through add and remove
        // delegates, and every wheel event is passed to MouseWheelSizeHandler along with the
        // window parameters.
        CommonExtensions.AddToObservable((IObservable<MouseWheelEventArgs>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseWheelEventHandler, MouseWheelEventArgs>(new AddMouseWheelHandler(elem), new RemoveMouseWheelHandler(elem), new MouseWheelHandlerFactory()),
                     new MouseWheelSizeHandler(pars));
    }

    /// <summary>
    /// Scales a unit-space point per axis and then shifts it by centre. For example, p=(1,0),
    /// xRad=10, yRad=5 and centre=(100,50) give (110,50). Fed with RotatePoint output, this yields
    /// a point on an ellipse.
    /// </summary>
    internal static Point ScaleAndOffsetPoint(double yRad, double xRad, Point centre, Point p)
    {
        return new Point(p.X * xRad + centre.X, p.Y * yRad + centre.Y);
    }

    /// <summary>
    /// Rotating the x unit vector reduces to (cos angle, sin angle), with angle in radians. For
    /// instance, angle=π/2 gives about (0,1).
    /// </summary>
    internal static Point RotatePoint(double angle)
    {
        var unitX = new Point(1, 0);
        var sin = Math.Sin(angle);
        var cos = Math.Cos(angle);

        return new Point(unitX.X * cos - unitX.Y * sin, unitX.X * sin + unitX.Y * cos);
    }

    internal static FSharpFunc<T, Unit> CreateUndoHandler<T>(System.Windows.Controls.InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Unit, Unit> clearText)
    {
        // The returned function only captures the canvas, the shared undo flag and the clear-text
        // callback; all the work happens when it is invoked.
        return new ClearInkCanvasAction<T>(inkCanvas, undoInProgress, clearText);
    }

    internal static void StartTouchStroke(InkCanvas inkCanvas, Dictionary<Tuple<Type, int>, Stroke> touchStrokes, Dictionary<Tuple<Type, int>, System.Windows.Point> touchDowns, Type argsType, int deviceId, FSharpFunc<InkCanvas, StylusPointCollection> getPoints)
    {
        // An earlier stroke for the same key is dropped only from the tracking dictionary. It
        // stays in inkCanvas.Strokes, so ink that is already drawn is kept.
        if (touchStrokes.ContainsKey(new Tuple<Type, int>(argsType, deviceId)))
        {
            var t = new Tuple<Type, int>(argsType, deviceId);
            var removed = touchStrokes.Remove(t);
        }


        // Outside Ink mode no stroke is started, and any earlier touch-down point for this key
        // stays in touchDowns.
        if (inkCanvas.EditingMode == InkCanvasEditingMode.Ink)
        {
            // Stroke rejects an empty point collection, so getPoints must return at least one
            // point. The drawing attributes are cloned so later changes to the canvas defaults do
            // not restyle this stroke.
            var s = new Stroke(getPoints.Invoke(inkCanvas), inkCanvas.DefaultDrawingAttributes.Clone());
            touchStrokes[new Tuple<Type, int>(argsType, deviceId)] = s;
            // The key includes the event-args type, so a stylus device and a touch device that
            // share a numeric id track separate strokes.
            touchDowns[new Tuple<Type, int>(argsType, deviceId)] = new System.Windows.Point(s.StylusPoints[0].X, s.StylusPoints[0].Y);
            inkCanvas.Strokes.Add(s);
        }


    }

    /// <summary>
    /// The type returned is the concrete runtime type of the args, not the base class, so stylus
    /// and touch events yield different keys.
    /// </summary>
    internal static Tuple<Type, int, FSharpFunc<T, StylusPointCollection>> GetTouchInfo<T>(EventArgs te) where T : System.Windows.IInputElement
    {
        var t = te.GetType();
        Tuple<int, FSharpFunc<T, StylusPointCollection>> idAndPoints;

        if (te is StylusEventArgs)
        {
            var s = te as StylusEventArgs;
            idAndPoints = new Tuple<int, FSharpFunc<T, StylusPointCollection>>(s.StylusDevice.Id, new StylusEventPointsGetter<T>(s));
        }
        else if (te is TouchEventArgs)
        {
            var s = te as TouchEventArgs;
            idAndPoints = new Tuple<int, FSharpFunc<T, StylusPointCollection>>(s.TouchDevice.Id, new TouchPointsConverter<T>(s));
        }
        else
        {
            // Any EventArgs that is neither stylus nor touch input ends here with an exception.
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPen.Win\\InkWindow.fs", 329, 26);
        }


        return new Tuple<Type, int, FSharpFunc<T, StylusPointCollection>>(t, idAndPoints.Item1, idAndPoints.Item2);
    }

    internal static void InstallDynamicRenderer(BehaviorSubject<double> uiScale, InkHostWindow window, FSharpFunc<IDisposable, Unit> addToDispList, InkCanvas inkCanvas, Unit unitVar)
    {
        // These private HwndTarget members are only handed to DpiScaleUpdater2, which runs on
        // SourceInitialized once the window has a native handle.
        FieldInfo HwndTarget__currentDpiScale = typeof(HwndTarget).GetField("_currentDpiScale", BindingFlags.NonPublic | BindingFlags.Instance);

        MethodInfo NotifyRendererOfDpiChange = typeof(HwndTarget)
            .GetMethod("NotifyRendererOfDpiChange", BindingFlags.NonPublic | BindingFlags.Instance);
        MethodInfo UpdateWorldTransform = typeof(HwndTarget)
            .GetMethod("UpdateWorldTransform", BindingFlags.NonPublic | BindingFlags.Instance);
        MethodInfo UpdateWindowSettings = typeof(HwndTarget)
            .GetMethod("UpdateWindowSettings", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { }, new ParameterModifier[] { });

        // when the window's source is initialized, recalculate scaling
        CommonExtensions.AddToObservable((IObservable<EventArgs>)Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new AddSourceInitializedHandler(window), new RemoveSourceInitializedHandler(window), new EventHandlerFactory2()),
                  new DpiScaleUpdater2(window, HwndTarget__currentDpiScale,
                  NotifyRendererOfDpiChange, UpdateWorldTransform, UpdateWindowSettings));

        var RawStylusInput__Report = typeof(RawStylusInput)
            .GetProperty("Report", BindingFlags.NonPublic | BindingFlags.Instance);
        // Internal WPF types are looked up by name through the assembly that defines InputType,
        // because they are not reachable by typeof.
        var RawStylusInputReport__StylusDevice = typeof(InputType).Assembly.GetType("System.Windows.Input.RawStylusInputReport")
            .GetProperty("StylusDevice", BindingFlags.NonPublic | BindingFlags.Instance);
        var StylusDevice__StylusDeviceImpl = typeof(StylusDevice)
            .GetProperty("StylusDeviceImpl", BindingFlags.NonPublic | BindingFlags.Instance);
        var WispStylusDevice__StylusLogic = typeof(InputType).Assembly.GetType("System.Windows.Input.StylusWisp.WispStylusDevice")
            .GetField("_stylusLogic", BindingFlags.NonPublic | BindingFlags.Instance);
        var WispLogic__TransformToDevice = typeof(InputType).Assembly.GetType("System.Windows.Input.StylusWisp.WispLogic")
            .GetField("_transformToDevice", BindingFlags.NonPublic | BindingFlags.Instance);

        // two takes -- the initial value and the first update
        var startupScale = new FSharpRef<double>(uiScale.Value);
        // The subscription goes on the disposal list, so it is released together with the other
        // window resources.
        addToDispList.Invoke(robustSubscribe<double>(new StartupScaleSetter(startupScale), System.Reactive.Linq.Observable.Take<double>(uiScale, 2)));

        // insert a custom renderer ahead of the canvas's own dynamic renderer
        DynamicRenderer stylusRenderer = new StylusRawInputRenderer(RawStylusInput__Report,
            RawStylusInputReport__StylusDevice,
            StylusDevice__StylusDeviceImpl,
            WispStylusDevice__StylusLogic,
            WispLogic__TransformToDevice);

        var InkCanvas_StylusPlugIns = typeof(InkCanvas)
            .GetProperty("StylusPlugIns", BindingFlags.NonPublic | BindingFlags.Instance);
        var stylusPlugIns = (StylusPlugInCollection)InkCanvas_StylusPlugIns.GetValue(inkCanvas);
        var InkCanvas_DynamicRenderer = typeof(InkCanvas)
            .GetProperty("DynamicRenderer", BindingFlags.NonPublic | BindingFlags.Instance);
        var dynamicRenderer = (StylusPlugIn)InkCanvas_DynamicRenderer.GetValue(inkCanvas);
        // Inserting at the canvas renderer's index pushes that renderer one place later, so the
        // custom plug-in rewrites points before the canvas draws them. If the renderer is not in
        // the collection, IndexOf returns -1 and Insert throws.
        var index = stylusPlugIns.IndexOf(dynamicRenderer);
        stylusPlugIns.Insert(index, stylusRenderer);



        // use reflection so we don't need a specific windows version!
        PropertyInfo process = typeof(HwndTarget)
            .GetProperty("ProcessDpiAwareness", BindingFlags.NonPublic | BindingFlags.Static);
        // The property is a Nullable of an enum, so the generic argument is the enum type.
        // Enum.ToObject then builds the member whose underlying value is 1, and because the
        // property is static the setting applies process-wide.
        Type conversion = process.GetMethod.ReturnType.GenericTypeArguments[0];
        process.SetValue(null, Enum.ToObject(conversion, 1));

    }

    internal static FSharpFunc<IObservable<T>, IDisposable> SubscribeOnThread<T>(FSharpFunc<T, Unit> func)
    {
        // The returned function takes an observable and gives back the IDisposable from
        // subscribing func to it.
        return new ObservableSubscriber<T>(func);
    }

}
