/*
 * Binds a WPF FrameworkElement to a platform-neutral container description, and supplies small F#
 * function objects for window bounds and event wiring. ContainerSubscriber.Invoke first hands the
 * element out through a GridOptionProvider. It then reads space-separated tags to turn on bitmap
 * caching and a drop shadow, subscribes setters to each observable property, and bridges WPF input
 * and lifetime events back to the description. Every resulting IDisposable is pushed onto the
 * shared dispList so they can be disposed together. WindowBoundsProvider yields a (work area,
 * window rectangle) pair in the shape BoundsPairSelector consumes, and BoundsPairSelector turns
 * that pair and a scale into four integers.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reactive.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

using WPFPoint = System.Windows.Point;
using DWPoint = System.Drawing.Point;

public static partial class CrossPlatformUIToWPF
{
    internal sealed partial class ContainerSubscriber : OptimizedClosures.FSharpFunc<IObservable<FSharpOption<UIElement>>, FrameworkElement, Unit>
    {
        /// <summary>
        /// The tooltip stream and the target element arrive together as one two-argument call. The
        /// method only wires up state and returns null as F# unit.
        /// </summary>
        public override Unit Invoke(IObservable<FSharpOption<UIElement>> tooltip, FrameworkElement grid)
        {
            // Publishes the element before any subscription is made, so listeners on
            // getNativeContainer receive it before property values start flowing into it.
            abs.getNativeContainer.OnNext(new GridOptionProvider(grid));
            // Tags are matched exactly and case-sensitively after splitting on single spaces.
            // "bitmapCache shadow" enables both features, while "BitmapCache" or a tab separator
            // enables neither.
            string[] tags = abs.tag.Split(' ');
            if (tags == null)
            {
                throw new ArgumentNullException("array");
            }

            // Scans until the first match or the end of the array. Once a match sets the flag the
            // loop stops, so a later non-matching tag cannot reset it. For tags
            // {"a","bitmapCache","b"} the flag becomes true at index 1 and the scan ends with
            // index 2.
            bool bitmapCache = false;
            int index = 0;
            while (true)
            {
                bool keepScanning;
                if (bitmapCache)
                {
                    keepScanning = false;
                }
                else
                {
                    keepScanning = index < tags.Length;
                }

                if (!keepScanning)
                {
                    break;
                }

                bitmapCache = string.Equals("bitmapCache", tags[index]);
                index = index + 1;
            }

            tags = abs.tag.Split(' ');
            if (tags == null)
            {
                throw new ArgumentNullException("array");
            }

            // The same early-stop scan for "shadow", with the index restarted at zero over a fresh
            // split.
            bool shadow = false;
            index = 0;
            while (true)
            {
                bool keepScanning;
                if (shadow)
                {
                    keepScanning = false;
                }
                else
                {
                    keepScanning = index < tags.Length;
                }

                if (!keepScanning)
                {
                    break;
                }

                shadow = string.Equals("shadow", tags[index]);
                index = index + 1;
            }

            if (bitmapCache)
            {
                // The cache's RenderScale is driven by uiScale, so the cached bitmap's resolution
                // follows the current UI scale instead of staying fixed.
                BitmapCache cache = new BitmapCache();
                var uiScale = win.Value.uiScale;
                IDisposable renderScaleSubscription = UIUtilsCrossPlatform.robustSubscribe(new RenderScaleSetter(cache), uiScale);
                // Consing puts the newest subscription at the head, so dispList holds
                // subscriptions in reverse order of creation. Every later subscription in this
                // method is added the same way.
                dispList.contents = FSharpList<IDisposable>.Cons(renderScaleSubscription, dispList.contents);

                grid.CacheMode = cache;
            }

            if (shadow)
            {
                var dropShadowEffect = new System.Windows.Media.Effects.DropShadowEffect();
                {

                    // A ShadowDepth of zero places the blurred shadow directly beneath the
                    // element, giving an even glow on all sides rather than an offset shadow.
                    dropShadowEffect.BlurRadius = 12.0;
                    dropShadowEffect.ShadowDepth = 0.0;
                    dropShadowEffect.Opacity = 0.25;
                    grid.Effect = dropShadowEffect;
                }
            }

            // When the name option is None, DefaultValue yields null and the element's Name is set
            // to null.
            grid.SetValue(FrameworkElement.NameProperty, OptionModule.DefaultValue<string>(null, abs.name.Value));

            // DistinctUntilChanged makes the setter run only when a value differs from the
            // previous one. Opacity and tooltip below are passed through unfiltered, so a repeated
            // value is applied again.
            var widthSubscription = UIUtilsCrossPlatform.robustSubscribe(new WidthSetter(grid), Observable.DistinctUntilChanged(abs.width));

            dispList.contents = FSharpList<IDisposable>.Cons(widthSubscription, dispList.contents);

            var heightSubscription = UIUtilsCrossPlatform.robustSubscribe(new HeightSetter(grid), Observable.DistinctUntilChanged(abs.height));

            dispList.contents = FSharpList<IDisposable>.Cons(heightSubscription, dispList.contents);

            var opacitySubscription = UIUtilsCrossPlatform.robustSubscribe(new OpacitySetter(grid), abs.opacity);

            dispList.contents = FSharpList<IDisposable>.Cons(opacitySubscription, dispList.contents);

            var backgroundSubscription = UIUtilsCrossPlatform.robustSubscribe(new BackgroundUpdater(optionToNullable, grid), Observable.DistinctUntilChanged(abs.background));

            dispList.contents = FSharpList<IDisposable>.Cons(backgroundSubscription, dispList.contents);

            var toolTipSubscription = UIUtilsCrossPlatform.robustSubscribe(new ToolTipSetter(grid), tooltip);

            dispList.contents = FSharpList<IDisposable>.Cons(toolTipSubscription, dispList.contents);

            var horizontalAlignmentSubscription = UIUtilsCrossPlatform.robustSubscribe(new HorizontalAlignmentSetter(grid),
                Observable.DistinctUntilChanged(abs.horozontalAlignment));

            dispList.contents = FSharpList<IDisposable>.Cons(horizontalAlignmentSubscription, dispList.contents);

            var verticalAlignmentSubscription = UIUtilsCrossPlatform.robustSubscribe(new VerticalAlignmentSetter(grid),
                Observable.DistinctUntilChanged(abs.verticalAlignment));

            dispList.contents = FSharpList<IDisposable>.Cons(verticalAlignmentSubscription, dispList.contents);

            var marginSubscription = UIUtilsCrossPlatform.robustSubscribe(new MarginSetter(grid),
                Observable.DistinctUntilChanged(abs.margin));

            dispList.contents = FSharpList<IDisposable>.Cons(marginSubscription, dispList.contents);

            var cursorSubscription = UIUtilsCrossPlatform.robustSubscribe(new CursorSetter(grid),
                Observable.DistinctUntilChanged(abs.cursor));

            dispList.contents = FSharpList<IDisposable>.Cons(cursorSubscription, dispList.contents);

            var visibleSubscription = UIUtilsCrossPlatform.robustSubscribe(new VisibilitySetter(grid),
                Observable.DistinctUntilChanged(abs.visible));

            dispList.contents = FSharpList<IDisposable>.Cons(visibleSubscription, dispList.contents);

            var clipToBoundsSubscription = UIUtilsCrossPlatform.robustSubscribe(new ClipToBoundsSetter(grid),
                Observable.DistinctUntilChanged(abs.clipToBounds));

            dispList.contents = FSharpList<IDisposable>.Cons(clipToBoundsSubscription, dispList.contents);

            var hitTestVisibleSubscription = UIUtilsCrossPlatform.robustSubscribe(new HitTestVisibleSetter(grid),
                Observable.DistinctUntilChanged(abs.hitTestVisible));

            dispList.contents = FSharpList<IDisposable>.Cons(hitTestVisibleSubscription, dispList.contents);

            // CreateEvent builds an observable from an add function, a remove function and a
            // delegate factory, so disposing this subscription detaches the handler from the
            // element. Size changes are pushed back into the description through
            // ActualWidthPublisher.
            var sizeChangedSubscription = ObservableExtensions.Subscribe<SizeChangedEventArgs>(
                RuntimeHelpers.CreateEvent<SizeChangedEventHandler, SizeChangedEventArgs>(
                    new SizeChangedAdder(grid),
                    new SizeChangedRemover(grid),
                    new SizeChangedDelegateFactory()
                ),
                new Action<SizeChangedEventArgs>(new ActualWidthPublisher(abs, grid).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(sizeChangedSubscription, dispList.contents);

            // The mouse, stylus and wheel bridges below follow the same pattern. Each handler is
            // given only abs, not the element, so the events are reported to the description
            // rather than acted on here.
            var mouseDownSubscription = ObservableExtensions.Subscribe<MouseButtonEventArgs>(
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new MouseDownAdder(grid),
                    new MouseDownRemover(grid),
                    new MouseDownDelegateFactory()
                ),
                new Action<MouseButtonEventArgs>(new MouseDownHandler(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(mouseDownSubscription, dispList.contents);

            var mouseUpSubscription = ObservableExtensions.Subscribe<MouseButtonEventArgs>(
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new MouseUpAdder(grid),
                    new MouseUpDetacher(grid),
                    new MouseDownBridgeFactory()
                ),
                new Action<MouseButtonEventArgs>(new MouseUpHandler(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(mouseUpSubscription, dispList.contents);

            var mouseEnterSubscription = ObservableExtensions.Subscribe<MouseEventArgs>(
                RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
                    new MouseEnterAttacher(grid),
                    new MouseEnterDetacher(grid),
                    new MouseEnterBridgeFactory()
                ),
                new Action<MouseEventArgs>(new MouseEnterPublisher(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(mouseEnterSubscription, dispList.contents);

            var mouseLeaveSubscription = ObservableExtensions.Subscribe<MouseEventArgs>(
                RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
                    new MouseLeaveAttacher(grid),
                    new MouseLeaveDetacher(grid),
                    new MouseLeaveBridgeFactory()
                ),
                new Action<MouseEventArgs>(new MouseLeavePublisher(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(mouseLeaveSubscription, dispList.contents);

            var stylusDownSubscription = ObservableExtensions.Subscribe<StylusDownEventArgs>(
                RuntimeHelpers.CreateEvent<StylusDownEventHandler, StylusDownEventArgs>(
                    new StylusDownAdder(grid),
                    new StylusDownDetacher(grid),
                    new StylusDownBridgeFactory()
                ),
                new Action<StylusDownEventArgs>(new StylusDownHandler(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(stylusDownSubscription, dispList.contents);

            var stylusUpSubscription = ObservableExtensions.Subscribe<StylusEventArgs>(
                RuntimeHelpers.CreateEvent<StylusEventHandler, StylusEventArgs>(
                    new StylusAdder(grid),
                    new StylusRemover(grid),
                    new StylusDelegateFactory()
                ),
                new Action<StylusEventArgs>(new StylusHandler(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(stylusUpSubscription, dispList.contents);

            var mouseWheelSubscription = ObservableExtensions.Subscribe<MouseWheelEventArgs>(
                RuntimeHelpers.CreateEvent<MouseWheelEventHandler, MouseWheelEventArgs>(
                    new MouseWheelAdder(grid),
                    new MouseWheelDetacher(grid),
                    new MouseWheelBridgeFactory()
                ),
                new Action<MouseWheelEventArgs>(new MouseWheelHandler(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(mouseWheelSubscription, dispList.contents);

            // Loaded can fire more than once if the element leaves and re-enters a visual tree,
            // and each firing reaches the forwarder.
            var loadedSubscription = ObservableExtensions.Subscribe<RoutedEventArgs>(
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                    new LoadedAttacher2(grid),
                    new LoadedHandlerRemover(grid),
                    new RoutedEventDelegateFactory()
                ),
                new Action<RoutedEventArgs>(new LoadedSignalForwarder(abs).Invoke)
            );

            dispList.contents = FSharpList<IDisposable>.Cons(loadedSubscription, dispList.contents);
            // The animation handler receives no element, so it works only from the values
            // abs.animate delivers.
            var animateSubscription =
                UIUtilsCrossPlatform.robustSubscribe(new AnimationQueueHandler(), abs.animate);

            dispList.contents = FSharpList<IDisposable>.Cons(animateSubscription, dispList.contents);

            // null is the runtime representation of F# unit.
            return null;
        }
    }

    /// <summary>
    /// Turns a UI scale and a (work area, window rectangle) pair into four integers. Each comes
    /// from a distance between the window's top-left corner and a work-area edge, shifted by a
    /// fixed scaled amount and divided by the scale, which must be nonzero.
    /// </summary>
    [Serializable]
    internal sealed class BoundsPairSelector : FSharpFunc<Tuple<double, Tuple<Rectangle, Rectangle>>, Tuple<int, int, int, int>>
    {
        [DebuggerNonUserCode]
        internal BoundsPairSelector()
        {
        }

        public override Tuple<int, int, int, int> Invoke(Tuple<double, Tuple<Rectangle, Rectangle>> scaleAndBounds)
        {
            double scale = scaleAndBounds.Item1;
            Tuple<Rectangle, Rectangle> bounds = scaleAndBounds.Item2;
            Rectangle workArea = bounds.Item1;
            Rectangle windowRect = bounds.Item2;

            // Example with scale 1.0, a work area from (0,0) to (1920,1040) and a window at
            // (100,50): the result is (100+540, 1920-100-578, 50+0, 1040-50-378) = (640, 1242, 50,
            // 612). At scale 2 the offsets become 1080, 1156 and 756 before each sum is halved.
            // Each offset is truncated to int first, and each final product is truncated again
            // toward zero.
            return new Tuple<int, int, int, int>(
                (int)(1.0 / scale * (windowRect.Left - workArea.Left + (int)(540.0 * scale))), 
                (int)(1.0 / scale * (workArea.Right - windowRect.Left - (int)(578.0 * scale))),
                (int)(1.0 / scale * (windowRect.Top - workArea.Top + (int)(0.0 * scale))),
                (int)(1.0 / scale * (workArea.Bottom - windowRect.Top - (int)(378.0 * scale))));
        }
    }

    /// <summary>
    /// Computes the window's on-screen rectangle and the working area of the screen containing it.
    /// They are returned as (work area, window), the order BoundsPairSelector reads them.
    /// </summary>
    [Serializable]
    internal sealed class WindowBoundsProvider : FSharpFunc<Unit, Tuple<Rectangle, Rectangle>>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal WindowBoundsProvider(Window window)
        {
            this.window = window;
        }

        public override Tuple<Rectangle, Rectangle> Invoke(Unit unitVar)
        {
            // window.Content must be a FrameworkElement, or this cast and the one below throw
            // InvalidCastException.
            Window hostWindow = Window.GetWindow((FrameworkElement)window.Content);
            // PointToScreen throws when the visual is not connected to a PresentationSource, so
            // without one the origin falls back to (0,0).
            WPFPoint point = PresentationSource.FromVisual(hostWindow) != null 
                ? this.window.PointToScreen(new WPFPoint(0.0, 0.0)) 
                : new WPFPoint(0.0, 0.0);
            // The size comes from the content's ActualWidth and ActualHeight, which are zero until
            // layout has run. Fractional values are truncated by the int casts.
            FrameworkElement frameworkElement = (FrameworkElement)this.window.Content;

            var thisRectangle = new Rectangle(
                new DWPoint((int)point.X, (int)point.Y),
                new System.Drawing.Size((int)frameworkElement.ActualWidth, (int)frameworkElement.ActualHeight));
            
            // Screen.GetWorkingArea picks the display that holds the largest part of the rectangle
            // and returns its area without taskbars or docked bars.
            var desktopWorkingArea =  System.Windows.Forms.Screen.GetWorkingArea(thisRectangle);

            return new Tuple<Rectangle, Rectangle>(desktopWorkingArea, thisRectangle);
        }
    }

    /// <summary>
    /// Ignores its argument and returns unit, serving wherever an EventArgs-to-unit function with
    /// no effect is needed.
    /// </summary>
    [Serializable]
    internal sealed class DiscardEventArgs : FSharpFunc<EventArgs, Unit>
    {
        [DebuggerNonUserCode]
        internal DiscardEventArgs()
        {
        }

        public override Unit Invoke(EventArgs args)
        {
            return null;
        }
    }


    /// <summary>
    /// The add half of a LocationChanged bridge; the unsubscriber below is its remove half. Removal
    /// only takes effect when it is given the same delegate instance that was added.
    /// </summary>
    [Serializable]
    internal sealed class LocationChangedSubscriber : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal LocationChangedSubscriber(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            window.LocationChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class LocationChangedUnsubscriber : FSharpFunc<EventHandler, Unit>
    {
        public Window window;

        [DebuggerNonUserCode]
        internal LocationChangedUnsubscriber(Window window)
        {
            this.window = window;
        }

        public override Unit Invoke(EventHandler eventDelegate)
        {
            window.LocationChanged -= eventDelegate;
            return null;
        }
    }


    /// <summary>
    /// Wraps a curried F# callback as an ordinary (sender, args) method so it can back a .NET event
    /// delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EventCallbackInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback;

        public EventCallbackInvoker(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, EventArgs args)
        {
            // InvokeFast supplies both arguments in one call. It uses the callback's two-argument
            // path when the callback is an optimized closure, and otherwise applies the arguments
            // one at a time.
            FSharpFunc<object, EventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }
}
