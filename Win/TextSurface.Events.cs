/*
 * Bridges WPF events on canvases, grids, text boxes and TextMoveCircle elements to F# event values
 * built from function objects. Each event has four types: an Add and a Remove closure holding the
 * target control that attach or detach a given delegate, an Invoker that keeps a curried F#
 * callback and forwards sender and arguments to it, and a stateless Converter that wraps such a
 * callback into the WPF delegate type. A delegate goes from the Converter to Add, and that same
 * instance must later reach Remove.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Core;

// The add, remove and delegate-making halves of the F# events createTextSurface observes.
public static partial class TextSurface
{
    /// <summary>
    /// This is the subscribe half for the canvas MouseMove event. It applies += each time it is
    /// invoked, so invoking it twice with one delegate attaches it twice, and the handler then runs
    /// twice per move.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseMoveAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        /// <summary>
        /// The field is public and mutable, and Add and Remove read it at call time. It must still
        /// hold the same canvas when the matching Remove runs, or the delegate stays attached to
        /// the first one.
        /// </summary>
        public Canvas target;

        /// <summary>
        /// Only the canvas is stored. Nothing is attached until Invoke runs, so building the
        /// closure has no effect on the control.
        /// </summary>
        internal CanvasMouseMoveAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove += eventDelegate;
            // F# represents the unit value as null, so this return satisfies the FSharpFunc with a
            // Unit result, and callers discard it.
            return null;
        }
    }

    /// <summary>
    /// This is the unsubscribe half. Delegate removal matches on target object and method, so it
    /// detaches a handler only when given the delegate that was added. A delegate from a fresh
    /// Converter call for the same callback has a different Invoker as target and removes nothing.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseMoveRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseMoveRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds the F# callback so that its Invoke method, whose parameters match MouseEventHandler,
    /// can be bound as a delegate. While subscribed, the delegate keeps this object, and through it
    /// the callback, alive.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseMoveInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public CanvasMouseMoveInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            // InvokeFast passes both arguments in one call when the callback is an optimised
            // two-argument closure. Otherwise it applies sender first and then args to the
            // function that returns.
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// The converter holds no state, so one instance can convert any number of callbacks.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseMoveConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal CanvasMouseMoveConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            // Each call makes a new Invoker. Converting one callback f twice gives delegates d1
            // and d2 that compare unequal, so adding d1 and then removing d2 leaves d1 attached.
            return new MouseEventHandler(new CanvasMouseMoveInvoker(callback).Invoke);
        }
    }

    // The pointer leaving the canvas (a MouseEventHandler event, so not MouseUp itself).
    [Serializable]
    internal sealed class CanvasMouseUpAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseUpAdd(Canvas target)
        {
            this.target = target;
        }

        /// <summary>
        /// MouseLeave uses the direct routing strategy, so only handlers on this canvas itself see
        /// it, not handlers on its parent.
        /// </summary>
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseLeave += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseUpRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseUpRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            // Detaches from MouseLeave, the same event the Add type above attaches to. Pairing it
            // with a different event would leave the handler in place.
            target.MouseLeave -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseUpInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public CanvasMouseUpInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            // Forwards the MouseEventArgs of the leave event. These carry pointer position and
            // button states but no ChangedButton, unlike MouseButtonEventArgs.
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CanvasMouseUpConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal CanvasMouseUpConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new CanvasMouseUpInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// This is a second subscriber to the canvas MouseMove event, next to the CanvasMouseMove set.
    /// Each set adds its own delegate, and WPF calls the handlers on one element in the order they
    /// were attached.
    /// </summary>
    [Serializable]
    internal sealed class CanvasHoverAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasHoverAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasHoverRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasHoverRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            // Removes only the delegate it is given. Handlers added through CanvasMouseMoveAdd or
            // CanvasIBeamMouseAdd on the same canvas stay attached.
            target.MouseMove -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasHoverInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public CanvasHoverInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CanvasHoverConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal CanvasHoverConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new CanvasHoverInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// This is a third MouseMove subscription on a canvas. When the CanvasMouseMove, CanvasHover
    /// and CanvasIBeamMouse sets all receive one canvas, each pointer move runs three handlers.
    /// </summary>
    [Serializable]
    internal sealed class CanvasIBeamMouseAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasIBeamMouseAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasIBeamMouseRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasIBeamMouseRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasIBeamMouseInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public CanvasIBeamMouseInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CanvasIBeamMouseConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal CanvasIBeamMouseConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new CanvasIBeamMouseInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// The name says Button, but this hooks MouseUp, a bubbling event. Releases over child elements
    /// of the canvas reach it too unless an earlier handler marks them handled.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseButtonAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseButtonAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseUp += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseButtonRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseButtonRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseUp -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseButtonInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public CanvasMouseButtonInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// MouseButtonEventArgs derives from MouseEventArgs. The callback therefore has GetPosition
        /// and the button states as well as ChangedButton, which tells which button changed.
        /// </summary>
        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CanvasMouseButtonConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal CanvasMouseButtonConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new CanvasMouseButtonInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Hooks MouseDown on the canvas it is given. EraseMouseDownAdd hooks the same event, so if
    /// both receive one canvas, a single press runs both handlers.
    /// </summary>
    [Serializable]
    internal sealed class CanvasMouseDownAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseDownAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseDownRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal CanvasMouseDownRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class CanvasMouseDownInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public CanvasMouseDownInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class CanvasMouseDownConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal CanvasMouseDownConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // Builds a MouseButtonEventHandler, the delegate type that MouseDown requires. A
            // MouseEventHandler would not fit the Add type's parameter.
            return new MouseButtonEventHandler(new CanvasMouseDownInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Same event and same shape as the CanvasMouseDown set. Only the Canvas passed in decides
    /// whether the two share a source.
    /// </summary>
    [Serializable]
    internal sealed class EraseMouseDownAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal EraseMouseDownAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class EraseMouseDownRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Canvas target;

        internal EraseMouseDownRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class EraseMouseDownInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public EraseMouseDownInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class EraseMouseDownConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal EraseMouseDownConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new EraseMouseDownInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Another MouseMove subscriber, and it fires on every move over the canvas, including moves
    /// with no button held. A handler meant to act only while dragging has to check the button
    /// state in the args.
    /// </summary>
    [Serializable]
    internal sealed class EraseMouseMoveAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal EraseMouseMoveAdd(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class EraseMouseMoveRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Canvas target;

        internal EraseMouseMoveRemove(Canvas target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class EraseMouseMoveInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public EraseMouseMoveInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class EraseMouseMoveConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal EraseMouseMoveConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new EraseMouseMoveInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Grid counterpart of the canvas MouseMove set. MouseMove bubbles, so moves over any child of
    /// the grid also reach this handler unless something marks them handled first.
    /// </summary>
    [Serializable]
    internal sealed class GridMouseMoveAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Grid target;

        internal GridMouseMoveAdd(Grid target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridMouseMoveRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Grid target;

        internal GridMouseMoveRemove(Grid target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseMove -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridMouseMoveInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public GridMouseMoveInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class GridMouseMoveConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal GridMouseMoveConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new GridMouseMoveInvoker(callback).Invoke);
        }
    }

    // The pointer leaving the text grid.
    [Serializable]
    internal sealed class GridMouseUpAdd : FSharpFunc<MouseEventHandler, Unit>
    {
        public Grid target;

        internal GridMouseUpAdd(Grid target)
        {
            this.target = target;
        }

        /// <summary>
        /// Subscribes to MouseLeave on the grid. This is a direct event, raised on this grid alone
        /// and not passed on to its parent.
        /// </summary>
        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseLeave += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridMouseUpRemove : FSharpFunc<MouseEventHandler, Unit>
    {
        public Grid target;

        internal GridMouseUpRemove(Grid target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            target.MouseLeave -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class GridMouseUpInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public GridMouseUpInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class GridMouseUpConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal GridMouseUpConverter()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new GridMouseUpInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// TextChanged fires after each change to the text, whether from typing or from code assigning
    /// Text. A handler that itself sets Text therefore runs again from inside its own call.
    /// </summary>
    [Serializable]
    internal sealed class TextBoxTextChangedAdd : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxTextChangedAdd(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            target.TextChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxTextChangedRemove : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxTextChangedRemove(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            target.TextChanged -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxTextChangedInvoker
    {
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextBoxTextChangedInvoker(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, TextChangedEventArgs args)
        {
            // Passes TextChangedEventArgs through unchanged. The sender arrives as object, so the
            // callback casts it if it needs TextBox members.
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class TextBoxTextChangedConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        internal TextBoxTextChangedConverter()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            return new TextChangedEventHandler(new TextBoxTextChangedInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Hooks the same TextChanged event as the TextBoxTextChanged set. When both receive one text
    /// box, each edit calls both handlers in attachment order.
    /// </summary>
    [Serializable]
    internal sealed class TextChangedAdd : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox target;

        internal TextChangedAdd(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            target.TextChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextChangedRemove : FSharpFunc<TextChangedEventHandler, Unit>
    {
        public TextBox target;

        internal TextChangedRemove(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(TextChangedEventHandler eventDelegate)
        {
            target.TextChanged -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextChangedInvoker
    {
        public FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback;

        public TextChangedInvoker(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, TextChangedEventArgs args)
        {
            FSharpFunc<object, TextChangedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class TextChangedConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>>, TextChangedEventHandler>
    {
        internal TextChangedConverter()
        {
        }

        public override TextChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<TextChangedEventArgs, Unit>> callback)
        {
            // TextChangedEventArgs lists the changes through its Changes property. The handler can
            // see what was inserted or removed without comparing old and new text.
            return new TextChangedEventHandler(new TextChangedInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Loaded can be raised again when the text box is removed from and re-added to the visual
    /// tree. The handler may therefore run more than once for one control.
    /// </summary>
    [Serializable]
    internal sealed class TextBoxLoadedAdd : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxLoadedAdd(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            target.Loaded += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxLoadedRemove : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxLoadedRemove(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            target.Loaded -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxLoadedInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public TextBoxLoadedInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            // The sender is the element that raised Loaded, typed as object. The RoutedEventArgs
            // add only routing details.
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class TextBoxLoadedConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal TextBoxLoadedConverter()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new TextBoxLoadedInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// SelectionChanged uses RoutedEventHandler, so its args carry no selection data. The handler
    /// reads SelectionStart and SelectionLength from the text box itself.
    /// </summary>
    [Serializable]
    internal sealed class TextBoxSelectionAdd : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxSelectionAdd(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            target.SelectionChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxSelectionRemove : FSharpFunc<RoutedEventHandler, Unit>
    {
        public TextBox target;

        internal TextBoxSelectionRemove(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            target.SelectionChanged -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class TextBoxSelectionInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public TextBoxSelectionInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class TextBoxSelectionConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal TextBoxSelectionConverter()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new TextBoxSelectionInvoker(callback).Invoke);
        }
    }

    // The text box becomes visible or hidden with the text tool.
    [Serializable]
    internal sealed class DependencyPropertyAdd : FSharpFunc<DependencyPropertyChangedEventHandler, Unit>
    {
        public TextBox target;

        internal DependencyPropertyAdd(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(DependencyPropertyChangedEventHandler eventDelegate)
        {
            // IsVisibleChanged is a plain CLR event rather than a routed one, raised only on this
            // text box. Its args hold OldValue and NewValue as boxed bool values.
            target.IsVisibleChanged += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DependencyPropertyRemove : FSharpFunc<DependencyPropertyChangedEventHandler, Unit>
    {
        public TextBox target;

        internal DependencyPropertyRemove(TextBox target)
        {
            this.target = target;
        }

        public override Unit Invoke(DependencyPropertyChangedEventHandler eventDelegate)
        {
            // If the delegate given differs from the one attached, removal finds no match, and the
            // handler keeps running on each visibility change.
            target.IsVisibleChanged -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class DependencyPropertyInvoker
    {
        public FSharpFunc<object, FSharpFunc<DependencyPropertyChangedEventArgs, Unit>> callback;

        public DependencyPropertyInvoker(FSharpFunc<object, FSharpFunc<DependencyPropertyChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, DependencyPropertyChangedEventArgs args)
        {
            // DependencyPropertyChangedEventArgs is a struct, so the callback receives its own
            // copy of the old and new values.
            FSharpFunc<object, DependencyPropertyChangedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class DependencyPropertyConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<DependencyPropertyChangedEventArgs, Unit>>, DependencyPropertyChangedEventHandler>
    {
        internal DependencyPropertyConverter()
        {
        }

        public override DependencyPropertyChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<DependencyPropertyChangedEventArgs, Unit>> callback)
        {
            return new DependencyPropertyChangedEventHandler(new DependencyPropertyInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Hooks MouseLeftButtonDown on a TextMoveCircle. It runs after any PreviewMouseLeftButtonDown
    /// handler from the MoveCircleDrag set for the same press, and not at all if one of those marks
    /// the event handled.
    /// </summary>
    [Serializable]
    internal sealed class MoveCircleMouseDownAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        /// <summary>
        /// Only the target is stored here. Subscribing happens later, when the F# side invokes this
        /// closure with a delegate.
        /// </summary>
        public TextMoveCircle target;

        internal MoveCircleMouseDownAdd(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseDownRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleMouseDownRemove(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseDownInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MoveCircleMouseDownInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseDownConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MoveCircleMouseDownConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MoveCircleMouseDownInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Release counterpart of the set above. It follows PreviewMouseLeftButtonUp handlers from the
    /// MoveCircleRelease set and is skipped if they mark the event handled.
    /// </summary>
    [Serializable]
    internal sealed class MoveCircleMouseUpAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleMouseUpAdd(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseUpRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleMouseUpRemove(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.MouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseUpInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MoveCircleMouseUpInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class MoveCircleMouseUpConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MoveCircleMouseUpConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MoveCircleMouseUpInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Preview events tunnel down from the root before the matching bubbling event. This handler
    /// sees a press first and can stop MoveCircleMouseDown handlers by setting Handled.
    /// </summary>
    [Serializable]
    internal sealed class MoveCircleDragAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleDragAdd(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.PreviewMouseLeftButtonDown += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleDragRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleDragRemove(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.PreviewMouseLeftButtonDown -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleDragInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MoveCircleDragInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class MoveCircleDragConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MoveCircleDragConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MoveCircleDragInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// This tunnelling release event is raised before MouseLeftButtonUp. MoveCircleDrag and this
    /// set see a press and its release first, and MoveCircleMouseDown and MoveCircleMouseUp see
    /// them afterwards.
    /// </summary>
    [Serializable]
    internal sealed class MoveCircleReleaseAdd : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleReleaseAdd(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.PreviewMouseLeftButtonUp += eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleReleaseRemove : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public TextMoveCircle target;

        internal MoveCircleReleaseRemove(TextMoveCircle target)
        {
            this.target = target;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            target.PreviewMouseLeftButtonUp -= eventDelegate;
            return null;
        }
    }

    [Serializable]
    internal sealed class MoveCircleReleaseInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MoveCircleReleaseInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    [Serializable]
    internal sealed class MoveCircleReleaseConverter : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MoveCircleReleaseConverter()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            // Like every Converter in this class, this returns a new delegate per call. The Remove
            // type must be given the delegate kept from the Add call, not a newly converted one.
            return new MouseButtonEventHandler(new MoveCircleReleaseInvoker(callback).Invoke);
        }
    }

}
