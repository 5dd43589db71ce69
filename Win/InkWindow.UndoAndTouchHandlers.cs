/*
 * Adapts ink-canvas and touch events to F# function values so that stroke edits feed an undo
 * history and touch contacts build strokes. Three handler classes answer stroke collection, stroke
 * erasure and stroke replacement by calling PushInkUndoState with the canvas, a shared
 * undo-in-progress flag and a callback that takes the stroke array. UndoStateApplier works the
 * other way: it restores a stroke set on the canvas and publishes a text state, raising the flag
 * while it does so. Touch-down and touch-up arguments are widened to EventArgs, reduced by
 * GetTouchInfo to a key and a point reader, and passed to StartTouchStroke or EndTouchStroke.
 * Those calls share dictionaries keyed by the same type-and-number pair.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;

public static partial class InkWindow
{

    /// <summary>
    /// Wraps a curried two-argument F# callback so it can be bound as a .NET
    /// InkCanvasStrokeCollectedEventHandler.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class StrokeCollectedDelegateHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<InkCanvasStrokeCollectedEventArgs, Unit>> callback;

        public StrokeCollectedDelegateHolder(FSharpFunc<object, FSharpFunc<InkCanvasStrokeCollectedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// InvokeFast passes sender and args in one call instead of applying them one at a time, so
        /// a callback built to take both arguments runs without an intermediate partial
        /// application.
        /// </summary>
        internal void Invoke(object sender, InkCanvasStrokeCollectedEventArgs args)
        {
            FSharpFunc<object, InkCanvasStrokeCollectedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Turns an F# callback into a stroke-collected delegate. Each call wraps the callback in a new
    /// holder, so two calls on the same callback return two separate delegates.
    /// </summary>
    [Serializable]
    internal sealed class StrokeCollectedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<InkCanvasStrokeCollectedEventArgs, Unit>>, InkCanvasStrokeCollectedEventHandler>
    {
        [DebuggerNonUserCode]
        internal StrokeCollectedHandlerFactory()
        {
        }

        public override InkCanvasStrokeCollectedEventHandler Invoke(FSharpFunc<object, FSharpFunc<InkCanvasStrokeCollectedEventArgs, Unit>> callback)
        {
            return new InkCanvasStrokeCollectedEventHandler(new StrokeCollectedDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Records an undo point after the user finishes a stroke. The event arguments are ignored,
    /// because the state is read from the canvas itself.
    /// </summary>
    [Serializable]
    internal sealed class StrokeCollectedUndoHandler : FSharpFunc<InkCanvasStrokeCollectedEventArgs, Unit>
    {
        public InkCanvas inkCanvas;

        /// <summary>
        /// This is a reference cell rather than a bool so that this handler, the other undo
        /// handlers and UndoStateApplier all see the same value.
        /// </summary>
        public FSharpRef<bool> undoInProgress;

        /// <summary>
        /// Receives the stroke array taken for the new undo point.
        /// </summary>
        public FSharpFunc<Stroke[], Unit> newInkUndoState;

        [DebuggerNonUserCode]
        internal StrokeCollectedUndoHandler(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Stroke[], Unit> newInkUndoState)
        {
            this.inkCanvas = inkCanvas;
            this.undoInProgress = undoInProgress;
            this.newInkUndoState = newInkUndoState;
        }

        /// <summary>
        /// The fourth argument to PushInkUndoState is always null here. This matches the erase and
        /// replace handlers.
        /// </summary>
        public override Unit Invoke(InkCanvasStrokeCollectedEventArgs x)
        {
            InkWindow.PushInkUndoState(inkCanvas, undoInProgress, newInkUndoState, null);
            return null;
        }
    }

    /// <summary>
    /// Subscribes the given delegate to the canvas StrokeErased event.
    /// </summary>
    [Serializable]
    internal sealed class AddRoutedEventHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal AddRoutedEventHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            inkCanvas.StrokeErased += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from StrokeErased. Removal only has an effect when the delegate equals one that
    /// was added, so the caller must keep the delegate it subscribed.
    /// </summary>
    [Serializable]
    internal sealed class RemoveRoutedEventHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal RemoveRoutedEventHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            inkCanvas.StrokeErased -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same adapter as the stroke-collected holder, but for the plain RoutedEventHandler signature
    /// used by StrokeErased.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class RoutedEventDelegateHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventDelegateHolder(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Wraps an F# callback in a new RoutedEventHandler on every call.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventHandlerFactory2 : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        [DebuggerNonUserCode]
        internal RoutedEventHandlerFactory2()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Records an undo point after strokes are erased. The routed event arguments carry no stroke
    /// data and are not read.
    /// </summary>
    [Serializable]
    internal sealed class RoutedEventUndoHandler : FSharpFunc<RoutedEventArgs, Unit>
    {
        public InkCanvas inkCanvas;

        public FSharpRef<bool> undoInProgress;

        public FSharpFunc<Stroke[], Unit> newInkUndoState;

        [DebuggerNonUserCode]
        internal RoutedEventUndoHandler(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Stroke[], Unit> newInkUndoState)
        {
            this.inkCanvas = inkCanvas;
            this.undoInProgress = undoInProgress;
            this.newInkUndoState = newInkUndoState;
        }

        public override Unit Invoke(RoutedEventArgs x)
        {
            InkWindow.PushInkUndoState(inkCanvas, undoInProgress, newInkUndoState, null);
            return null;
        }
    }

    /// <summary>
    /// Subscribes the given delegate to StrokesReplaced, which WPF raises when the canvas Strokes
    /// property is assigned a new collection.
    /// </summary>
    [Serializable]
    internal sealed class AddStrokesReplacedHandler : FSharpFunc<InkCanvasStrokesReplacedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal AddStrokesReplacedHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(InkCanvasStrokesReplacedEventHandler eventDelegate)
        {
            inkCanvas.StrokesReplaced += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Removal counterpart of AddStrokesReplacedHandler. It needs a delegate equal to the one that
    /// was added.
    /// </summary>
    [Serializable]
    internal sealed class RemoveStrokesReplacedHandler : FSharpFunc<InkCanvasStrokesReplacedEventHandler, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal RemoveStrokesReplacedHandler(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(InkCanvasStrokesReplacedEventHandler eventDelegate)
        {
            inkCanvas.StrokesReplaced -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapter for InkCanvasStrokesReplacedEventHandler, built like the other delegate holders.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class StrokesReplacedDelegateHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<InkCanvasStrokesReplacedEventArgs, Unit>> callback;

        public StrokesReplacedDelegateHolder(FSharpFunc<object, FSharpFunc<InkCanvasStrokesReplacedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, InkCanvasStrokesReplacedEventArgs args)
        {
            FSharpFunc<object, InkCanvasStrokesReplacedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Creates a new StrokesReplacedDelegateHolder for each callback it receives.
    /// </summary>
    [Serializable]
    internal sealed class StrokesReplacedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<InkCanvasStrokesReplacedEventArgs, Unit>>, InkCanvasStrokesReplacedEventHandler>
    {
        [DebuggerNonUserCode]
        internal StrokesReplacedHandlerFactory()
        {
        }

        public override InkCanvasStrokesReplacedEventHandler Invoke(FSharpFunc<object, FSharpFunc<InkCanvasStrokesReplacedEventArgs, Unit>> callback)
        {
            return new InkCanvasStrokesReplacedEventHandler(new StrokesReplacedDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Records an undo point when the stroke collection is replaced. Since UndoStateApplier
    /// replaces the collection itself, this handler can be reached in the middle of an undo. It
    /// hands the shared flag to PushInkUndoState in that case too.
    /// </summary>
    [Serializable]
    internal sealed class StrokesReplacedUndoHandler : FSharpFunc<InkCanvasStrokesReplacedEventArgs, Unit>
    {
        public InkCanvas inkCanvas;

        public FSharpRef<bool> undoInProgress;

        public FSharpFunc<Stroke[], Unit> newInkUndoState;

        [DebuggerNonUserCode]
        internal StrokesReplacedUndoHandler(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, FSharpFunc<Stroke[], Unit> newInkUndoState)
        {
            this.inkCanvas = inkCanvas;
            this.undoInProgress = undoInProgress;
            this.newInkUndoState = newInkUndoState;
        }

        public override Unit Invoke(InkCanvasStrokesReplacedEventArgs x)
        {
            InkWindow.PushInkUndoState(inkCanvas, undoInProgress, newInkUndoState, null);
            return null;
        }
    }

    /// <summary>
    /// Turns any sequence of UI elements into an array, so later consumers receive a fixed snapshot
    /// instead of a lazy sequence.
    /// </summary>
    [Serializable]
    internal sealed class UIElementArrayConverter : FSharpFunc<IEnumerable<UIElement>, UIElement[]>
    {
        [DebuggerNonUserCode]
        internal UIElementArrayConverter()
        {
        }

        public override UIElement[] Invoke(IEnumerable<UIElement> source)
        {
            return SeqModule.ToArray<UIElement>(source);
        }
    }

    /// <summary>
    /// Applies a stored state: Item1 holds the strokes to show and Item2 the text elements to
    /// publish.
    /// </summary>
    [Serializable]
    internal sealed class UndoStateApplier : FSharpFunc<Tuple<Stroke[], UIElement[]>, Unit>
    {
        public InkCanvas inkCanvas;

        public FSharpRef<bool> undoInProgress;

        public Subject<UIElement[]> newTextUndoState;

        [DebuggerNonUserCode]
        internal UndoStateApplier(InkCanvas inkCanvas, FSharpRef<bool> undoInProgress, Subject<UIElement[]> newTextUndoState)
        {
            this.inkCanvas = inkCanvas;
            this.undoInProgress = undoInProgress;
            this.newTextUndoState = newTextUndoState;
        }

        /// <summary>
        /// Strokes are restored first and the text state is published afterwards, so subscribers to
        /// newTextUndoState run when the canvas already shows the restored ink.
        /// </summary>
        public override Unit Invoke(Tuple<Stroke[], UIElement[]> tupledArg)
        {
            Stroke[] strokes = tupledArg.Item1;
            UIElement[] textItems = tupledArg.Item2;
            // The flag is raised before assigning Strokes because that assignment raises
            // StrokesReplaced synchronously. The undo handlers then reach PushInkUndoState with
            // the flag set to true.
            undoInProgress.contents = true;
            // A new StrokeCollection is built from the array. An empty array leaves the canvas
            // with no strokes. If this assignment throws, the next line does not run and the flag
            // stays true.
            inkCanvas.Strokes = new StrokeCollection(SeqModule.Cast<Stroke>(strokes));
            undoInProgress.contents = false;

            // A fresh array is handed to subscribers rather than textItems itself. An empty textItems
            // yields an empty array, not null.
            newTextUndoState.OnNext(SeqModule.ToArray<UIElement>(SeqModule.Cast<UIElement>(textItems)));
            return null;
        }
    }

    /// <summary>
    /// Wraps GetTouchInfo for one element type TElement, so that it can be passed around as an F#
    /// function.
    /// </summary>
    [Serializable]
    internal sealed class TouchInfoSelector<TElement> : FSharpFunc<EventArgs, Tuple<Type, int, FSharpFunc<TElement, StylusPointCollection>>> where TElement : IInputElement
    {
        [DebuggerNonUserCode]
        internal TouchInfoSelector()
        {
        }

        public override Tuple<Type, int, FSharpFunc<TElement, StylusPointCollection>> Invoke(EventArgs te)
        {
            return InkWindow.GetTouchInfo<TElement>(te);
        }
    }

    /// <summary>
    /// An F# function value cannot be generic, so this class carries a generic method instead.
    /// Callers pick TElement when they invoke it.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal abstract class IDirectInvoker
    {
        internal abstract FSharpFunc<EventArgs, Tuple<Type, int, FSharpFunc<TElement, StylusPointCollection>>> DirectInvoke<TElement>() where TElement : IInputElement;
    }

    /// <summary>
    /// Returns a new TouchInfoSelector for whatever TElement the caller asks for.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class DefaultTouchInfoSelector : IDirectInvoker
    {
        internal override FSharpFunc<EventArgs, Tuple<Type, int, FSharpFunc<TElement, StylusPointCollection>>> DirectInvoke<TElement>()
        {
            return new TouchInfoSelector<TElement>();
        }
    }

    /// <summary>
    /// Starts a touch stroke on the canvas for each touch-down event it is given.
    /// </summary>
    [Serializable]
    internal sealed class TouchStartObserver : FSharpFunc<EventArgs, Unit>
    {
        public InkCanvas inkCanvas;

        /// <summary>
        /// In-progress strokes keyed by the type and number that GetTouchInfo returns. This
        /// dictionary is shared with TouchEndObserver, which uses the same key to find a stroke
        /// when its touch ends.
        /// </summary>
        public Dictionary<Tuple<Type, int>, Stroke> touchStrokes;

        /// <summary>
        /// Points keyed the same way as touchStrokes and passed to StartTouchStroke together with
        /// it.
        /// </summary>
        public Dictionary<Tuple<Type, int>, System.Windows.Point> touchDowns;

        [DebuggerNonUserCode]
        internal TouchStartObserver(InkCanvas inkCanvas, Dictionary<Tuple<Type, int>, Stroke> touchStrokes, Dictionary<Tuple<Type, int>, System.Windows.Point> touchDowns)
        {
            this.inkCanvas = inkCanvas;
            this.touchStrokes = touchStrokes;
            this.touchDowns = touchDowns;
        }

        public override Unit Invoke(EventArgs args)
        {
            // GetTouchInfo is asked for a point reader typed on InkCanvas, so Item3 takes the
            // canvas itself as its argument.
            Tuple<Type, int, FSharpFunc<InkCanvas, StylusPointCollection>> tuple = InkWindow.GetTouchInfo<InkCanvas>(args);

            // Item1 and Item2 form the dictionary key, and Item3 is the function that reads stylus
            // points for that contact.
            InkWindow.StartTouchStroke(inkCanvas, touchStrokes, touchDowns, tuple.Item1, tuple.Item2, tuple.Item3);
            return null;
        }
    }

    /// <summary>
    /// Subscribes a handler to the canvas TouchDown event.
    /// </summary>
    [Serializable]
    internal sealed class TouchDownSubscriber : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal TouchDownSubscriber(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchDown += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from TouchDown. The delegate must equal the one that was subscribed.
    /// </summary>
    [Serializable]
    internal sealed class TouchDownUnsubscriber : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal TouchDownUnsubscriber(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchDown -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# touch callback to EventHandler&lt;TouchEventArgs&gt;, calling it with
    /// both arguments at once.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TouchEventDelegateHolder
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback;

        public TouchEventDelegateHolder(FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, TouchEventArgs args)
        {
            FSharpFunc<object, TouchEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Creates a new TouchEventDelegateHolder and delegate for each callback.
    /// </summary>
    [Serializable]
    internal sealed class TouchEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>>, EventHandler<TouchEventArgs>>
    {
        [DebuggerNonUserCode]
        internal TouchEventHandlerFactory()
        {
        }

        public override EventHandler<TouchEventArgs> Invoke(FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback)
        {
            return new EventHandler<TouchEventArgs>(new TouchEventDelegateHolder(callback).Invoke);
        }
    }

    /// <summary>
    /// Returns the same object, typed as EventArgs, so touch events can reach observers written
    /// against EventArgs, such as TouchStartObserver.
    /// </summary>
    [Serializable]
    internal sealed class TouchArgsToEventArgsConverter : FSharpFunc<TouchEventArgs, EventArgs>
    {
        [DebuggerNonUserCode]
        internal TouchArgsToEventArgsConverter()
        {
        }

        public override EventArgs Invoke(TouchEventArgs a)
        {
            return a;
        }
    }

    /// <summary>
    /// Finishes a touch stroke when a touch ends. It uses the same key scheme as
    /// TouchStartObserver, so a stroke started there can be found again in touchStrokes.
    /// </summary>
    [Serializable]
    internal sealed class TouchEndObserver : FSharpFunc<EventArgs, Unit>
    {
        /// <summary>
        /// Window load parameters passed unchanged to EndTouchStroke.
        /// </summary>
        public DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars;

        public Dictionary<Tuple<Type, int>, Stroke> touchStrokes;

        [DebuggerNonUserCode]
        internal TouchEndObserver(DraleRel.InkWindow.LoadWindowParams<Stroke, UIElement> pars, Dictionary<Tuple<Type, int>, Stroke> touchStrokes)
        {
            this.pars = pars;
            this.touchStrokes = touchStrokes;
        }

        public override Unit Invoke(EventArgs args)
        {
            // This observer asks for a reader typed on IInputElement, while the start observer
            // asks for one typed on InkCanvas. Only Item1 and Item2 need to match for a touch-down
            // and its touch-up to pair up.
            Tuple<Type, int, FSharpFunc<IInputElement, StylusPointCollection>> tuple = InkWindow.GetTouchInfo<IInputElement>(args);

            InkWindow.EndTouchStroke(pars, touchStrokes, tuple.Item1, tuple.Item2, tuple.Item3);
            return null;
        }
    }

    /// <summary>
    /// Subscribes a handler to the canvas TouchUp event.
    /// </summary>
    [Serializable]
    internal sealed class TouchUpSubscriber : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal TouchUpSubscriber(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchUp += eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Unsubscribes from TouchUp. The delegate must equal the one that was added.
    /// </summary>
    [Serializable]
    internal sealed class TouchUpUnsubscriber : FSharpFunc<EventHandler<TouchEventArgs>, Unit>
    {
        public InkCanvas inkCanvas;

        [DebuggerNonUserCode]
        internal TouchUpUnsubscriber(InkCanvas inkCanvas)
        {
            this.inkCanvas = inkCanvas;
        }

        public override Unit Invoke(EventHandler<TouchEventArgs> eventDelegate)
        {
            inkCanvas.TouchUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Touch-event adapter with the same body as TouchEventDelegateHolder, used alongside
    /// TouchUpSubscriber.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class TouchEventDelegateHolderWithCallback
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback;

        public TouchEventDelegateHolderWithCallback(FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, TouchEventArgs args)
        {
            FSharpFunc<object, TouchEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    /// <summary>
    /// Wraps each callback in a new TouchEventDelegateHolderWithCallback.
    /// </summary>
    [Serializable]
    internal sealed class TouchEventHandlerWithCallbackFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>>, EventHandler<TouchEventArgs>>
    {
        [DebuggerNonUserCode]
        internal TouchEventHandlerWithCallbackFactory()
        {
        }

        public override EventHandler<TouchEventArgs> Invoke(FSharpFunc<object, FSharpFunc<TouchEventArgs, Unit>> callback)
        {
            return new EventHandler<TouchEventArgs>(new TouchEventDelegateHolderWithCallback(callback).Invoke);
        }
    }

    /// <summary>
    /// Widens TouchEventArgs to EventArgs without changing the object.
    /// </summary>
    [Serializable]
    internal sealed class TouchEventArgsConverter : FSharpFunc<TouchEventArgs, EventArgs>
    {
        [DebuggerNonUserCode]
        internal TouchEventArgsConverter()
        {
        }

        public override EventArgs Invoke(TouchEventArgs a)
        {
            return a;
        }
    }

    [Serializable]
    internal sealed partial class TouchMoveObserver : FSharpFunc<EventArgs, Unit>
    {
        /// <summary>
        /// Canvas that TouchMoveObserver acts on.
        /// </summary>
        public InkCanvas inkCanvas;

        /// <summary>
        /// Keyed like the touchStrokes dictionaries of the start and end observers.
        /// </summary>
        public Dictionary<Tuple<Type, int>, Stroke> touchStrokes;
    }
}
