/*
 * Adapts WPF input events on a FrameworkElement into values pushed onto the matching members of a
 * Container. Each event gets small F# function objects: an attacher that subscribes a delegate
 * with +=, a detacher that removes it with -=, a bridge that turns a curried F# callback of sender
 * and args into a WPF delegate, and a factory that builds that delegate from a callback. Separate
 * publisher classes take only the event args and call OnNext on the matching Container member,
 * covering mouse down, up, enter, leave, stylus down, stylus up and wheel. Every mouse and stylus
 * notification carries the point (0, 0), so subscribers get only the event and a button flag,
 * never a position.
 */
using System.Windows;
using System.Windows.Input;
using static CrossPlatformUI;
using Microsoft.FSharp.Core;

public static partial class CrossPlatformUIToWPF
{
    internal sealed partial class MouseButtonHandlerTarget
    {
        /// <summary>
        /// Keeps the curried F# callback so that Invoke can later hand it both the sender and the
        /// event args.
        /// </summary>
        public MouseButtonHandlerTarget(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            // InvokeFast applies the curried function to both arguments at once when the closure
            // supports two-argument calls, avoiding an intermediate partial application; the Unit
            // result is dropped so the method fits the void WPF handler shape.
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// An F# function value that turns a curried callback into a WPF MouseButtonEventHandler. Each
    /// call wraps a new target object, so two calls with the same callback give delegates that are
    /// not equal; removing with -= only works with the exact delegate that was added, not a freshly
    /// built one.
    /// </summary>
    internal sealed class MouseDownDelegateFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseDownDelegateFactory()
        {
        }
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // The delegate points at the target's Invoke, so whoever holds the delegate also keeps
            // the callback alive.
            return new MouseButtonEventHandler(new MouseButtonHandlerTarget(callback).Invoke);
        }
    }

    internal sealed class MouseDownHandler
    {
        /// <summary>
        /// Container whose mouseDown member receives the translated notifications.
        /// </summary>
        public Container abs;
        public MouseDownHandler(Container abs)
        {
            this.abs = abs;
        }
        internal void Invoke(MouseButtonEventArgs e)
        {
            // The flag comes from the left button's current state in the args, not from which
            // button caused the event: pressing the right button while the left is held gives
            // true, and pressing only the right gives false.
            abs.mouseDown.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), e.LeftButton == MouseButtonState.Pressed));
        }
    }

    /// <summary>
    /// Subscribes the given delegate to the element's MouseUp event.
    /// </summary>
    internal sealed class MouseUpAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseUpAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            grid.MouseUp += eventDelegate;
            // F# represents its unit value as null, so returning null is the normal unit result.
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from MouseUp; -= with a delegate that was never added leaves the event
    /// unchanged and does not throw.
    /// </summary>
    internal sealed class MouseUpDetacher : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseUpDetacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            grid.MouseUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same wrapping as MouseButtonHandlerTarget: forwards sender and args to a curried F#
    /// callback.
    /// </summary>
    internal sealed class MouseDownCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
        public MouseDownCallbackBridge(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, MouseButtonEventArgs e)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Builds a fresh MouseButtonEventHandler around a new bridge on each call, so keep the result
    /// if it must be removed later.
    /// </summary>
    internal sealed class MouseDownBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MouseDownBridgeFactory()
        {
        }
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MouseDownCallbackBridge(callback).Invoke);
        }
    }

    /// <summary>
    /// Feeds the Container's mouseUp member.
    /// </summary>
    internal sealed class MouseUpHandler
    {
        public Container abs;
        public MouseUpHandler(Container abs)
        {
            this.abs = abs;
        }
        internal void Invoke(MouseButtonEventArgs e)
        {
            // Position is fixed at (0, 0); the flag reports whether the left button still counts
            // as pressed, e.g. releasing the right button with the left held gives true.
            abs.mouseUp.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), e.LeftButton == MouseButtonState.Pressed));
        }
    }

    /// <summary>
    /// Subscribes to MouseEnter, which uses the plain MouseEventHandler rather than the
    /// button-specific delegate type.
    /// </summary>
    internal sealed class MouseEnterAttacher : FSharpFunc<MouseEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseEnterAttacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            grid.MouseEnter += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseEnter subscription; this needs the same delegate instance that was attached.
    /// </summary>
    internal sealed class MouseEnterDetacher : FSharpFunc<MouseEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseEnterDetacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            grid.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwards MouseEnter's sender and args to the curried F# callback in one InvokeFast call.
    /// </summary>
    internal sealed class MouseEnterCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;
        public MouseEnterCallbackBridge(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, MouseEventArgs e)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Creates a new MouseEventHandler per callback so the event machinery can call the F#
    /// function.
    /// </summary>
    internal sealed class MouseEnterBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseEnterBridgeFactory()
        {
        }
        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new MouseEnterCallbackBridge(callback).Invoke);
        }
    }

    internal sealed class MouseEnterPublisher
    {
        public Container abs;
        public MouseEnterPublisher(Container abs)
        {
            this.abs = abs;
        }
        /// <summary>
        /// The flag lets subscribers tell a pointer that enters with the left button held, as in a
        /// drag, from a plain hover; the position is always (0, 0).
        /// </summary>
        internal void Invoke(MouseEventArgs e)
        {
            abs.mouseEnter.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), e.LeftButton == MouseButtonState.Pressed));
        }
    }

    /// <summary>
    /// Subscribes to MouseLeave on the element.
    /// </summary>
    internal sealed class MouseLeaveAttacher : FSharpFunc<MouseEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseLeaveAttacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            grid.MouseLeave += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseLeave subscription by delegate identity.
    /// </summary>
    internal sealed class MouseLeaveDetacher : FSharpFunc<MouseEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseLeaveDetacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            grid.MouseLeave -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges MouseLeave's two arguments into the curried F# callback.
    /// </summary>
    internal sealed class MouseLeaveCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;
        public MouseLeaveCallbackBridge(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, MouseEventArgs e)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Wraps each callback in a new bridge and delegate for MouseLeave.
    /// </summary>
    internal sealed class MouseLeaveBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseLeaveBridgeFactory()
        {
        }
        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new MouseLeaveCallbackBridge(callback).Invoke);
        }
    }

    internal sealed class MouseLeavePublisher
    {
        public Container abs;
        public MouseLeavePublisher(Container abs)
        {
            this.abs = abs;
        }
        /// <summary>
        /// Pushes onto mouseLeave with the left-button flag taken from the args and a zero
        /// position.
        /// </summary>
        internal void Invoke(MouseEventArgs e)
        {
            abs.mouseLeave.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), e.LeftButton == MouseButtonState.Pressed));
        }
    }

    /// <summary>
    /// Subscribes to StylusDown, whose delegate type takes StylusDownEventArgs.
    /// </summary>
    internal sealed class StylusDownAdder : FSharpFunc<StylusDownEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal StylusDownAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(StylusDownEventHandler eventDelegate)
        {
            grid.StylusDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a StylusDown subscription; an unknown delegate is ignored.
    /// </summary>
    internal sealed class StylusDownDetacher : FSharpFunc<StylusDownEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal StylusDownDetacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(StylusDownEventHandler eventDelegate)
        {
            grid.StylusDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwards StylusDown's sender and args to the curried callback.
    /// </summary>
    internal sealed class StylusDownCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<StylusDownEventArgs, Unit>> callback;
        public StylusDownCallbackBridge(FSharpFunc<object, FSharpFunc<StylusDownEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, StylusDownEventArgs e)
        {
            FSharpFunc<object, StylusDownEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Builds a new StylusDownEventHandler around a fresh bridge on each call.
    /// </summary>
    internal sealed class StylusDownBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<StylusDownEventArgs, Unit>>, StylusDownEventHandler>
    {
        internal StylusDownBridgeFactory()
        {
        }
        public override StylusDownEventHandler Invoke(FSharpFunc<object, FSharpFunc<StylusDownEventArgs, Unit>> callback)
        {
            return new StylusDownEventHandler(new StylusDownCallbackBridge(callback).Invoke);
        }
    }

    internal sealed class StylusDownHandler
    {
        public Container abs;
        public StylusDownHandler(Container abs)
        {
            this.abs = abs;
        }
        /// <summary>
        /// The args are not read: every stylus down is reported as pressed at (0, 0).
        /// </summary>
        internal void Invoke(StylusDownEventArgs args)
        {
            // stylusDown carries the same MouseArgs type as the mouse events, so subscribers can
            // treat stylus and mouse presses alike.
            abs.stylusDown.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), true));
        }
    }

    /// <summary>
    /// Despite its general name, attaches the delegate to StylusUp, which uses StylusEventHandler.
    /// </summary>
    internal sealed class StylusAdder : FSharpFunc<StylusEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal StylusAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(StylusEventHandler eventDelegate)
        {
            grid.StylusUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Detaches from StylusUp, the same event that StylusAdder subscribes to.
    /// </summary>
    internal sealed class StylusRemover : FSharpFunc<StylusEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal StylusRemover(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(StylusEventHandler eventDelegate)
        {
            grid.StylusUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Bridges StylusUp's sender and StylusEventArgs into the curried F# callback.
    /// </summary>
    internal sealed class StylusUpCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<StylusEventArgs, Unit>> callback;
        public StylusUpCallbackBridge(FSharpFunc<object, FSharpFunc<StylusEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, StylusEventArgs e)
        {
            FSharpFunc<object, StylusEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Produces StylusEventHandler delegates, each around a new StylusUpCallbackBridge.
    /// </summary>
    internal sealed class StylusDelegateFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<StylusEventArgs, Unit>>, StylusEventHandler>
    {
        internal StylusDelegateFactory()
        {
        }
        public override StylusEventHandler Invoke(FSharpFunc<object, FSharpFunc<StylusEventArgs, Unit>> callback)
        {
            return new StylusEventHandler(new StylusUpCallbackBridge(callback).Invoke);
        }
    }

    internal sealed class StylusHandler
    {
        public Container abs;
        public StylusHandler(Container abs)
        {
            this.abs = abs;
        }
        /// <summary>
        /// The args are ignored; a stylus lift is always reported as not pressed at (0, 0).
        /// </summary>
        internal void Invoke(StylusEventArgs e)
        {
            abs.stylusUp.OnNext(new MouseArgs(new CrossPlatformUI.Point(0d, 0d), false));
        }
    }

    /// <summary>
    /// Subscribes to MouseWheel on the element.
    /// </summary>
    internal sealed class MouseWheelAdder : FSharpFunc<MouseWheelEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseWheelAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseWheelEventHandler eventDelegate)
        {
            grid.MouseWheel += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removes a MouseWheel subscription by delegate identity.
    /// </summary>
    internal sealed class MouseWheelDetacher : FSharpFunc<MouseWheelEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal MouseWheelDetacher(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(MouseWheelEventHandler eventDelegate)
        {
            grid.MouseWheel -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Forwards MouseWheel's sender and args to the curried callback.
    /// </summary>
    internal sealed class MouseWheelCallbackBridge
    {
        public FSharpFunc<object, FSharpFunc<MouseWheelEventArgs, Unit>> callback;
        public MouseWheelCallbackBridge(FSharpFunc<object, FSharpFunc<MouseWheelEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }
        internal void Invoke(object sender, MouseWheelEventArgs e)
        {
            FSharpFunc<object, MouseWheelEventArgs>.InvokeFast<Unit>(callback, sender, e);
        }
    }

    /// <summary>
    /// Builds a new MouseWheelEventHandler per callback.
    /// </summary>
    internal sealed class MouseWheelBridgeFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseWheelEventArgs, Unit>>, MouseWheelEventHandler>
    {
        internal MouseWheelBridgeFactory()
        {
        }
        public override MouseWheelEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseWheelEventArgs, Unit>> callback)
        {
            return new MouseWheelEventHandler(new MouseWheelCallbackBridge(callback).Invoke);
        }
    }

    internal sealed class MouseWheelHandler
    {
        public Container abs;
        public MouseWheelHandler(Container abs)
        {
            this.abs = abs;
        }
        internal void Invoke(MouseWheelEventArgs e)
        {
            // Only the raw Delta integer is pushed, with no position or button state: positive for
            // rotation away from the user, negative toward, and one standard notch is 120.
            abs.mouseWheel.OnNext(e.Delta);
        }
    }

    /// <summary>
    /// Subscribes the given RoutedEventHandler to the element's Loaded event, returning unit as
    /// null like the other attachers.
    /// </summary>
    internal sealed class LoadedAttacher2 : FSharpFunc<RoutedEventHandler, Unit>
    {
        public FrameworkElement grid;
        internal LoadedAttacher2(FrameworkElement grid)
        {
            this.grid = grid;
        }
        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            grid.Loaded += eventDelegate;
            return null;
        }
    }
}
