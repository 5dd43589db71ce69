/*
 * Converts the cross-platform UI descriptions into WPF objects and behaviour. It maps alignment
 * and font-weight tags, builds Margin animations, applies an animation step's starting value, and
 * moves a toolbar window so that a region stays inside the screen's working area.
 * CreateUiScaleSubject uses reflection on private WPF members to take over DPI handling, and it
 * publishes a scale factor through a BehaviorSubject that starts at 1.0. CreateToolbarBoundsStream
 * combines that subject with throttled window moves, so it needs the subject created first. The
 * static setWindowLong and extendedStyle cells are shared mutable state and hold None until
 * something sets them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Concurrency;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp;
using Microsoft.FSharp.Collections;
using ReactiveObservable = FSharp.Control.Reactive.ObservableModule;
using static Microsoft.FSharp.Core.OptionModule;

public static partial class CrossPlatformUIToWPF{
    /// <summary>
    /// Win32 imports for reading and writing one of a window's long values, such as its style,
    /// chosen by index.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int GetWindowLong(IntPtr hwnd, int index);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int GetWindowLongPtr(IntPtr hwnd, int index);
    [System.Runtime.InteropServices.DllImport("user32.dll")]
    public static extern int SetWindowLongPtr(IntPtr hwnd, int index, int newStyle);

    /// <summary>
    /// Shared mutable cell holding an optional function from (hwnd, index, value) to int; it starts
    /// as None, so callers must check for Some before invoking it.
    /// </summary>
    public static FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>> setWindowLong { get; } = new FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>>(null);
    /// <summary>
    /// Shared optional style value, None until assigned.
    /// </summary>
    public static FSharpRef<FSharpOption<int>> extendedStyle { get; } = new FSharpRef<FSharpOption<int>>(null);

    /// <summary>
    /// Animates one side of Margin only; the other three sides are those current when this is
    /// called. A None start leaves From null, so the animation starts from the current value. A
    /// None delay gives BeginTime zero. Opacity, Scale and Width reach the throw.
    /// </summary>
    internal static FSharpOption<FSharpList<Timeline>> CreateMarginAnimation(FSharpOption<double> startVal, double endVal, FSharpOption<TimeSpan> delay, CrossPlatformUI.AnimationType animType, TimeSpan duration, FrameworkElement nativeGrid, ExponentialEase ease, Unit unitVar)
    {
        var thicknessAnimation = new ThicknessAnimation();

        // From is set only for a Some start, with the three other sides taken from the current
        // Margin; for example, Left with start 10 on a margin of (0,5,0,5) gives From (10,5,0,5).
        thicknessAnimation.From = (startVal != null)
    ? (Thickness?)(
        animType.IsLeft ? new Thickness(startVal.Value, nativeGrid.Margin.Top, nativeGrid.Margin.Right, nativeGrid.Margin.Bottom) :
        animType.IsTop ? new Thickness(nativeGrid.Margin.Left, startVal.Value, nativeGrid.Margin.Right, nativeGrid.Margin.Bottom) :
        animType.IsRight ? new Thickness(nativeGrid.Margin.Left, nativeGrid.Margin.Top, startVal.Value, nativeGrid.Margin.Bottom) :
        animType.IsBottom ? new Thickness(nativeGrid.Margin.Left, nativeGrid.Margin.Top, nativeGrid.Margin.Right, startVal.Value) :
        throw new MatchFailureException(@"\\devhost.example\Projects\MelriTra\RenraFen.Win\CrossPlatformUIToWPF.fs", 267, 38))
    : null;

        thicknessAnimation.EasingFunction = ease;
        thicknessAnimation.Duration = new Duration(duration);
        // DefaultValue yields the delay's value, or TimeSpan.Zero when delay is None.
        thicknessAnimation.BeginTime = DefaultValue(TimeSpan.Zero, delay);
        var dproperty = FrameworkElement.MarginProperty;
        // To copies the other sides from the Margin as read now, so the animation writes those
        // values back even if the margin changes before it runs.
        thicknessAnimation.To =
            animType.IsLeft ? new Thickness(endVal, nativeGrid.Margin.Top, nativeGrid.Margin.Right, nativeGrid.Margin.Bottom) :
            animType.IsTop ? new Thickness(nativeGrid.Margin.Left, endVal, nativeGrid.Margin.Right, nativeGrid.Margin.Bottom) :
            animType.IsRight ? new Thickness(nativeGrid.Margin.Left, nativeGrid.Margin.Top, endVal, nativeGrid.Margin.Bottom) :
            animType.IsBottom ? new Thickness(nativeGrid.Margin.Left, nativeGrid.Margin.Top, nativeGrid.Margin.Right, endVal) :
            throw new MatchFailureException(@"\\devhost.example\Projects\MelriTra\RenraFen.Win\CrossPlatformUIToWPF.fs", 280, 34);
        // The target and property are attached to the animation itself, so any Storyboard it is
        // added to drives nativeGrid.Margin; the result is always Some list with this one
        // timeline.
        Storyboard.SetTarget(thicknessAnimation, nativeGrid);
        Storyboard.SetTargetProperty(thicknessAnimation, new PropertyPath(dproperty));
        return FSharpOption<FSharpList<Timeline>>.Some(FSharpList<Timeline>.Cons(thicknessAnimation, FSharpList<Timeline>.Empty));
    }

    /// <summary>
    /// Puts the element at the step's starting value. It does nothing when startVal is None, and
    /// only Opacity, Scale, Left, Top and Width are applied.
    /// </summary>
    internal static void ApplyAnimationStep(CrossPlatformUI.Container container, CrossPlatformUI.AnimationType animType, FSharpOption<double> startVal, double endVal, FSharpOption<TimeSpan> delay, TimeSpan duration, CrossPlatformUI.AnimationEase ease)
    {
        // The native container is looked up before the None check, so getNativeContainer is
        // invoked even when there is no start value; its option result is unwrapped directly.
        var nativeGrid = (FrameworkElement)container.getNativeContainer.Value.Invoke(null).Value;
        if (startVal == null) { return; }
        var startValRaw = startVal.Value;
        var nativeMargin = nativeGrid.Margin;

        switch (animType.Tag)
        {
            case CrossPlatformUI.AnimationType.Tags.Opacity:
                nativeGrid.Opacity = startValRaw;
                break;
            case CrossPlatformUI.AnimationType.Tags.Scale:
                // The scale pivots on the centre computed from Width and Height; for a 200 by 100
                // element the centre is (100, 50).
                var centralizeScaleTransform = new ScaleTransform(startValRaw, startValRaw, nativeGrid.Width / 2, nativeGrid.Height / 2);
                nativeGrid.RenderTransform = centralizeScaleTransform;
                break;
            case CrossPlatformUI.AnimationType.Tags.Left:
                nativeGrid.Margin = new Thickness(startValRaw, nativeMargin.Top, nativeMargin.Right, nativeMargin.Bottom);
                break;
            case CrossPlatformUI.AnimationType.Tags.Top:
                nativeGrid.Margin = new Thickness(nativeMargin.Left, startValRaw, nativeMargin.Right, nativeMargin.Bottom);
                break;
            case CrossPlatformUI.AnimationType.Tags.Width:
                nativeGrid.Width = startValRaw;
                break;
            default:
                break;
        }

    }

    internal static System.Windows.FontWeight ToFontWeight(CrossPlatformUI.FontWeight fontWeight)
    {
        switch (fontWeight.Tag)
        {
            case CrossPlatformUI.FontWeight.Tags.Regular:
                return System.Windows.FontWeights.Regular;
            case CrossPlatformUI.FontWeight.Tags.Bold:
                return System.Windows.FontWeights.Bold;
            default:
                // Every weight other than Regular and Bold becomes SemiBold.
                return System.Windows.FontWeights.SemiBold;
        }
    }

    internal static void PositionToolbarWindow(Window window, System.Windows.Controls.Grid rootGrid, double uiScale, FSharpOption<Tuple<bool, bool, bool, bool>> constraints, CrossPlatformUI.Rectangle reg, Unit unitVar)
    {
        // The tuple is read as (left overflow, right overflow, under, over); constraints must be
        // Some, since Value is taken without a check.
        var underOverflows = constraints.Value.Item3;
        var defaultRightOverflows = constraints.Value.Item2;
        var defaultLeftOverflows = constraints.Value.Item1;
        var overOverflows = constraints.Value.Item4;

        System.Windows.Point windowpoint;

        // PointToScreen is called only when the grid's window has a presentation source; otherwise
        // the origin (0,0) is used, which selects the working area of the screen at the origin.
        if (System.Windows.PresentationSource.FromVisual(Window.GetWindow(rootGrid)) != null)
        {
            windowpoint = window.PointToScreen(new System.Windows.Point(0d, 0d));
        }
        else
        {
            windowpoint = new System.Windows.Point(0d, 0d);
        }
        var defaultBounds = new System.Drawing.Rectangle
        {
            X = (int)windowpoint.X,
            Y = (int)windowpoint.Y,
            Width = (int)rootGrid.ActualWidth,
            Height = (int)rootGrid.ActualHeight
        };
        // GetWorkingArea returns the working area of the screen that holds the largest part of
        // this rectangle, in whole pixels.
        var bounds = System.Windows.Forms.Screen.GetWorkingArea(defaultBounds);
        // Left overflow takes priority over right overflow. For example, with scale 1.5 and a
        // right edge of 1920, a region with x 100 and width 200 gives 1920 - 450 = 1470, which
        // puts the region's right edge on the screen edge.
        window.Left =
            defaultLeftOverflows ?
            bounds.Left - (int)(reg.x * uiScale)
            :
            defaultRightOverflows ?
            bounds.Right - (int)((reg.x + reg.width) * uiScale)
            :
            window.Left;
        // Under overflow takes priority over over overflow; with neither set, Top is left as it
        // is.
        window.Top =
            underOverflows ?
            bounds.Top - (int)(reg.y * uiScale)
            :
            overOverflows ?
            bounds.Bottom - (int)((reg.y + reg.height) * uiScale)
            :
            window.Top;
    }

    internal static BehaviorSubject<double> CreateUiScaleSubject(Window toolBarWindow)
    {
        // Starts at 1.0, so subscribers get a value at once; the handlers wired below receive this
        // subject.
        BehaviorSubject<double> uiScale = new BehaviorSubject<double>(1.0);
        // Where HwndTarget has the static _setDpi field, it is cleared and ProcessDpiAwareness is
        // set directly. Otherwise the per-instance members are looked up and handed to a
        // SourceInitialized handler.
        if (typeof(System.Windows.Interop.HwndTarget).GetField("_setDpi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static) != null)
        {
            typeof(System.Windows.Interop.HwndTarget).GetField("_setDpi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
            typeof(System.Windows.Interop.HwndTarget).GetProperty("ProcessDpiAwareness", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 1);
        }
        else
        {
            var _currentDpiScale = typeof(System.Windows.Interop.HwndTarget).GetField("_currentDpiScale", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var NotifyRendererOfDpiChange = typeof(System.Windows.Interop.HwndTarget).GetMethod("NotifyRendererOfDpiChange", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var UpdateWorldTransform = typeof(System.Windows.Interop.HwndTarget).GetMethod("UpdateWorldTransform", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // The empty parameter-type array selects the parameterless UpdateWindowSettings
            // overload.
            var UpdateWindowSettings = typeof(System.Windows.Interop.HwndTarget).GetMethod("UpdateWindowSettings", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new Type[0], new System.Reflection.ParameterModifier[0]);
            Microsoft.FSharp.Control.CommonExtensions.AddToObservable<EventArgs>(
                RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
                    new AttachSourceInitialized(toolBarWindow),
                    new DetachSourceInitialized(toolBarWindow),
                    new ToolbarDpiHandlerFactory()),
                new DpiScaleReflectionUpdater(toolBarWindow, _currentDpiScale, NotifyRendererOfDpiChange, UpdateWorldTransform, UpdateWindowSettings));
            var processDpiAwarenessProperty = typeof(System.Windows.Interop.HwndTarget).GetProperty("ProcessDpiAwareness", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // The property's type is a Nullable of an enum; GenericTypeArguments[0] gives that
            // enum, so Enum.ToObject builds a boxed enum value that SetValue accepts where a plain
            // int would not.
            var processDpiAwarenessPropertyType = processDpiAwarenessProperty.GetMethod.ReturnType.GenericTypeArguments[0];
            processDpiAwarenessProperty.SetValue(null, Enum.ToObject(processDpiAwarenessPropertyType, 1));
        }
        typeof(System.Windows.UIElement).GetField("_setDpi", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
        var DpiScaleXValues = (System.Collections.Generic.List<double>)typeof(System.Windows.UIElement).GetField("DpiScaleXValues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        // Each call inserts another 1.0 at the front of both static lists, so calling this twice
        // adds two entries.
        DpiScaleXValues.Insert(0, 1.0);
        var DpiScaleYValues = (System.Collections.Generic.List<double>)typeof(System.Windows.UIElement).GetField("DpiScaleYValues", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        DpiScaleYValues.Insert(0, 1.0);
        // Scale cell shared by the DPI-change handler and the Loaded setup below.
        var _dpiScale = new FSharpRef<double>(1.0);
        // Scale and optional rectangle events are throttled for 1 s and then delayed 1 s; if a
        // burst ends at time t, the handler sees only its last event, at about t + 2 s.
        var windowChanges = new Subject<Tuple<double, FSharpOption<ToolbarWindow._RECT>>>();
        UIUtilsCrossPlatform.subscribeOnThread<Tuple<double, FSharpOption<ToolbarWindow._RECT>>>(
            new DpiChangeHandler(toolBarWindow, uiScale, _dpiScale),
            windowChanges
            .Throttle(TimeSpan.FromSeconds(1.0))
            .Delay(TimeSpan.FromSeconds(1.0)));

        // On SourceInitialized a hook is added that pushes into windowChanges, so that subject
        // exists before the hook is attached.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<EventArgs>(
            RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
                new AttachSourceInitializedHandler(toolBarWindow),
                new DetachSourceInitializedHandler(toolBarWindow),
                new SourceEventHandlerFactory()),
            new AddDpiChangedHook(toolBarWindow, windowChanges));
        // On Loaded the initial scale is set up through the same subject and cell that the
        // throttled handler uses.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<RoutedEventArgs>(
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new AttachLoadedHandler(toolBarWindow),
                new DetachLoadedHandler(toolBarWindow),
                new LoadedEventHandlerFactory()),
            new InitialDpiScaleSetup(toolBarWindow, uiScale, _dpiScale));
        return uiScale;
    }

    internal static IObservable<Tuple<int, int, int, int>> CreateToolbarBoundsStream(BehaviorSubject<double> uiScale, Window window)
    {
        IObservable<EventArgs> locationChanged =
            RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(
                new LocationChangedSubscriber(window),
                new LocationChangedUnsubscriber(window),
                new CallbackEventHandlerFactory());
        // The scheduler is taken from the calling thread, so throttled move events are observed on
        // that thread's dispatcher.
        var dispatcherScheduler = DispatcherScheduler.Current;
        // The single-unit list emits once on subscription, so bounds are read at once without
        // waiting for a move; later moves are throttled to 0.2 s of quiet.
        var merged =
            ReactiveObservable.map(
                new WindowBoundsProvider(window),
                Observable.Merge(
                    ReactiveObservable.map(
                        new DiscardEventArgs(),
                        Observable.Throttle(locationChanged, TimeSpan.FromSeconds(.2), dispatcherScheduler)),
                    FSharpList<Unit>.Cons(null, FSharpList<Unit>.Empty).ToObservable()));

        // combineLatest emits when either the scale or the bounds change; DistinctUntilChanged
        // drops a result equal to the one before, such as a scale push that leaves the tuple the
        // same.
        return ReactiveObservable.map(
                new BoundsPairSelector(),
                ReactiveObservable.combineLatest(uiScale, merged))
            .DistinctUntilChanged();
    }

    /// <summary>
    /// Returns a curried handler that takes an observable of optional elements and then a
    /// FrameworkElement; win, dispList, optionToNullable and abs are passed to it unchanged.
    /// </summary>
    internal static FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> CreateWindowVisibilityHandler(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable, CrossPlatformUI.Container abs)
    {
        return new ContainerSubscriber(win, dispList, optionToNullable, abs);
    }


    internal static VerticalAlignment ToVerticalAlignment(CrossPlatformUI.VerticalAlignment alignment)
    {
        switch (alignment.Tag)
        {
            case CrossPlatformUI.VerticalAlignment.Tags.Top:
                return VerticalAlignment.Top;
            case CrossPlatformUI.VerticalAlignment.Tags.Center:
                return VerticalAlignment.Center;
            case CrossPlatformUI.VerticalAlignment.Tags.Bottom:
                return VerticalAlignment.Bottom;
            // Any tag other than Top, Center or Bottom maps to Stretch.
            default:
                return VerticalAlignment.Stretch;
        }
    }

    internal static HorizontalAlignment ToHorizontalAlignment(CrossPlatformUI.HorizontalAlignment alignment)
    {
        switch (alignment.Tag)
        {
            case CrossPlatformUI.HorizontalAlignment.Tags.Left:
                return HorizontalAlignment.Left;
            case CrossPlatformUI.HorizontalAlignment.Tags.Center:
                return HorizontalAlignment.Center;
            case CrossPlatformUI.HorizontalAlignment.Tags.Right:
                return HorizontalAlignment.Right;
            // Any tag other than Left, Center or Right maps to Stretch.
            default:
                return HorizontalAlignment.Stretch;
        }
    }
}
