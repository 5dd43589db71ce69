/*
 * Bridges the cross-platform Window model to a WPF Window through small F# function objects, each
 * keeping the WPF window, subjects or shared reference cells in public fields. Setter functions
 * push model values such as top, left and title onto the WPF window, while forwarders read WPF
 * state back into BehaviorSubjects or into the model window's subjects. Event hookups come in
 * sets: a factory wraps a curried F# callback in a WPF delegate, an attacher adds that delegate to
 * KeyDown, LocationChanged or Loaded, and a detacher removes it only when given the same delegate
 * instance. Window placement checks turn a four-int bounds tuple into optional out-of-range flags
 * and hand them, with the UI scale and a safe region, to toolbar positioning. Functions returning
 * Unit return null, which is how F# represents the unit value.
 */
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Ink;
using static CrossPlatformUI;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Quotations;
using System.Reactive;
using System.Reactive.Concurrency;
using Window = System.Windows.Window;
using Grid = System.Windows.Controls.Grid;

public static partial class CrossPlatformUIToWPF
  {
    /// <summary>
    /// Some v gives v and None gives null, for WPF properties that take null as "not set".
    /// </summary>
    internal static object OptionToNullable<T>(FSharpOption<T> opt)
    {
      // F# represents None as null, so a null check separates None from Some; a Some value is
      // boxed to object, so Some 3 gives a boxed 3.
      return opt == null ? null : (object) opt.Value;
    }

    /// <summary>
    /// Generic function value around OptionToNullable: Specialize&lt;T&gt; builds a fresh
    /// OptionToNullableFunc&lt;T&gt; for the requested element type, so a single instance can be
    /// passed around, as ContainerBinder.optionToNullable, and used for any option type.
    /// </summary>
    [Serializable]
    internal sealed class OptionToNullableFactory : Microsoft.FSharp.Core.FSharpTypeFunc
    {
      [DebuggerNonUserCode]
      internal OptionToNullableFactory()
      {
      }

      [DebuggerNonUserCode]
      public override object Specialize<T>()
      {
        return new CrossPlatformUIToWPF.OptionToNullableFunc<T>(this);
      }
    }

    [Serializable]
    internal sealed class OptionToNullableFunc<T> : FSharpFunc<FSharpOption<T>, object>
    {
      /// <summary>
      /// Back-reference to the factory that produced this function; Invoke does not read it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CrossPlatformUIToWPF.OptionToNullableFactory specializer;

      [DebuggerNonUserCode]
      internal OptionToNullableFunc(CrossPlatformUIToWPF.OptionToNullableFactory factory)
      {
        this.specializer = factory;
      }

      public override object Invoke(FSharpOption<T> opt)
      {
            return CrossPlatformUIToWPF.OptionToNullable<T>(opt);
      }
    }

    /// <summary>
    /// Adapts a handler over FrameworkElement to one over Window; a WPF Window is a
    /// FrameworkElement, so the window is passed straight through and the wrapped handler's result
    /// is returned.
    /// </summary>
    [Serializable]
    internal sealed class WindowToElementForwarder : FSharpFunc<Window, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<FrameworkElement, Unit>  elementHandler;

      [DebuggerNonUserCode]
      internal WindowToElementForwarder(FSharpFunc<FrameworkElement, Unit>  elementHandler)
      {
        this.elementHandler = elementHandler;
      }

      public override Unit Invoke(Window window)
      {
        return elementHandler.Invoke(window);
      }
    }

    /// <summary>
    /// Second stage of a curried binding: given the subject carrying the optional content element,
    /// it applies the subscription handler to it and returns a function that still waits for the
    /// WPF window.
    /// </summary>
    [Serializable]
    internal sealed class WindowBinder : FSharpFunc<BehaviorSubject<FSharpOption<UIElement>>, FSharpFunc<Window, Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>>  subscriptionHandler;

      [DebuggerNonUserCode]
      internal WindowBinder(FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>>  subscriptionHandler)
      {
        this.subscriptionHandler = subscriptionHandler;
      }

      public override FSharpFunc<Window, Unit> Invoke(BehaviorSubject<FSharpOption<UIElement>> subject)
      {
            // The subject is passed as an IObservable, so the handler receives only its observable
            // side.
            FSharpFunc<FrameworkElement, Unit> elementHandler = this.subscriptionHandler.Invoke(subject);
        return new CrossPlatformUIToWPF.WindowToElementForwarder(elementHandler);
      }
    }

    /// <summary>
    /// First stage of the curried chain container, then content subject, then WPF window; once a
    /// container arrives, the stored model window, disposables cell and option converter go with it
    /// to CreateWindowVisibilityHandler.
    /// </summary>
    [Serializable]
    internal sealed class ContainerBinder : FSharpFunc<Container, FSharpFunc<BehaviorSubject<FSharpOption<UIElement>>, FSharpFunc<Window, Unit>>>
    {
      public FSharpOption<CrossPlatformUI.Window>  win;
      /// <summary>
      /// Reference cell rather than a plain list, so a list stored into it is seen by every holder
      /// of the same cell.
      /// </summary>
      public FSharpRef<FSharpList<IDisposable>> dispList;
      public FSharpTypeFunc  optionToNullable;

      [DebuggerNonUserCode]
      internal ContainerBinder(FSharpOption<CrossPlatformUI.Window>  win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc  optionToNullable)
      {
        this.win = win;
        this.dispList = dispList;
        this.optionToNullable = optionToNullable;
      }

      public override FSharpFunc<BehaviorSubject<FSharpOption<UIElement>>, FSharpFunc<Window, Unit>> Invoke(Container container)
      {
            Microsoft.FSharp.Core.FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> subscriptionHandler = 
            CrossPlatformUIToWPF.CreateWindowVisibilityHandler(this.win, this.dispList, this.optionToNullable, container);
        return new CrossPlatformUIToWPF.WindowBinder(subscriptionHandler);
      }
    }

    /// <summary>
    /// Pushes each received double into the stored subject; a BehaviorSubject also replays its
    /// latest value to later subscribers.
    /// </summary>
    [Serializable]
    internal sealed class DoubleSubjectPusher : FSharpFunc<double, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BehaviorSubject<double>  subject;

      [DebuggerNonUserCode]
      internal DoubleSubjectPusher(BehaviorSubject<double>  subject)
      {
        this.subject = subject;
      }

      public override Unit Invoke(double value)
      {
            this.subject.OnNext(value);
        return null;
      }
    }

    /// <summary>
    /// Same behaviour as DoubleSubjectPusher, but bound to the UI scale subject; the value is
    /// forwarded unchanged, with no range check.
    /// </summary>
    [Serializable]
    internal sealed class ScaleHintHandler : FSharpFunc<double, Unit>
    {
      public BehaviorSubject<double>  uiScale;

      [DebuggerNonUserCode]
      internal ScaleHintHandler(BehaviorSubject<double>  uiScale)
      {
        this.uiScale = uiScale;
      }

      public override Unit Invoke(double value)
      {
            this.uiScale.OnNext(value);
        return null;
      }
    }

    /// <summary>
    /// As with any WPF property, assigning Top must happen on the window's dispatcher thread; the
    /// Left and Title handlers below follow the same rule.
    /// </summary>
    [Serializable]
    internal sealed class WindowTopHandler : FSharpFunc<double, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal WindowTopHandler(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(double top)
      {
        this.window.Top = top;
        return null;
      }
    }

    /// <summary>
    /// Mirror of WindowTopHandler for the Left coordinate.
    /// </summary>
    [Serializable]
    internal sealed class WindowLeftHandler : FSharpFunc<double, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal WindowLeftHandler(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(double left)
      {
        this.window.Left = left;
        return null;
      }
    }

    [Serializable]
    internal sealed class WindowTitleHandler : FSharpFunc<string, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal WindowTitleHandler(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(string title)
      {
        this.window.Title = title;
        return null;
      }
    }

    /// <summary>
    /// Adds the given delegate to KeyDown; only that same delegate instance, passed to
    /// KeyDownDetacher, removes it again, and removing a different delegate wrapping the same
    /// callback leaves the subscription in place.
    /// </summary>
    [Serializable]
    internal sealed class KeyDownAttacher : FSharpFunc<KeyEventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal KeyDownAttacher(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(KeyEventHandler eventDelegate)
      {
        this.window.KeyDown += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class KeyDownDetacher : FSharpFunc<KeyEventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal KeyDownDetacher(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(KeyEventHandler eventDelegate)
      {
        this.window.KeyDown -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Holds a curried F# callback so that its Invoke method can be the target of a two-argument
    /// KeyEventHandler.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class KeyEventDelegateTarget
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>  callback;

      public KeyEventDelegateTarget(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>  callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, KeyEventArgs args)
      {
        // InvokeFast applies both arguments in one call when the callback supports it, otherwise
        // it applies sender and then args one at a time.
        FSharpFunc<object, KeyEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
    }

    /// <summary>
    /// Each call builds a new target and a new delegate, so two calls on the same callback give
    /// delegates that do not compare equal; keep the returned delegate for detaching.
    /// </summary>
    [Serializable]
    internal sealed class KeyDownHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler>
    {
      [DebuggerNonUserCode]
      internal KeyDownHandlerFactory()
      {
      }

      public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> callback)
      {
        return new KeyEventHandler(new CrossPlatformUIToWPF.KeyEventDelegateTarget(callback).Invoke);
      }
    }

    /// <summary>
    /// Turns Alt+F4 on the WPF window into a close request on the model window.
    /// </summary>
    [Serializable]
    internal sealed class CloseKeyHandler : FSharpFunc<KeyEventArgs, Unit>
    {
      public CrossPlatformUI.Window win;

      [DebuggerNonUserCode]
      internal CloseKeyHandler(CrossPlatformUI.Window win)
      {
        this.win = win;
      }

      public override Unit Invoke(KeyEventArgs e)
      {
        // While Alt is held WPF reports the key as Key.System and puts the real key in SystemKey,
        // so Alt+F4 arrives as Key.System with SystemKey F4; every other key falls through
        // untouched.
        if (e.Key == Key.System && e.SystemKey == Key.F4)
        {
          // The null is the F# unit value, signalling the close click without a payload.
          this.win.closeClicked.OnNext(null);
          // Marking the event handled lets later routed handlers for this key press see it as
          // already dealt with.
          e.Handled = true;
          return null;
        }
        return null;
      }
    }

    /// <summary>
    /// Ignores the event arguments and reads the WPF window's current position instead.
    /// </summary>
    [Serializable]
    internal sealed class WindowEventForwarder : FSharpFunc<EventArgs, Unit>
    {
      public CrossPlatformUI.Window win;
      public Window window;

      [DebuggerNonUserCode]
      internal WindowEventForwarder(CrossPlatformUI.Window win, Window window)
      {
        this.win = win;
        this.window = window;
      }

      public override Unit Invoke(EventArgs args)
      {
        // Top is pushed before Left, so a subscriber to both sees the new top while left still
        // holds its previous value until the next line runs.
        this.win.top.OnNext(this.window.Top);
        this.win.left.OnNext(this.window.Left);
        return null;
      }
    }

    /// <summary>
    /// LocationChanged counterpart of KeyDownAttacher, with the same rule that detaching needs the
    /// identical delegate.
    /// </summary>
    [Serializable]
    internal sealed class LocationChangedAttacher : FSharpFunc<EventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal LocationChangedAttacher(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(EventHandler eventDelegate)
      {
        this.window.LocationChanged += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LocationChangedDetacher : FSharpFunc<EventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal LocationChangedDetacher(Window window)
      {
        this.window = window;
      }

      /// <summary>
      /// Must receive the very delegate passed to LocationChangedAttacher, or the LocationChanged
      /// subscription stays in place.
      /// </summary>
      public override Unit Invoke(EventHandler eventDelegate)
      {
        this.window.LocationChanged -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// EventHandler counterpart of KeyEventDelegateTarget, adapting a curried callback to the
    /// (sender, args) signature.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class EventHandlerDelegateTarget
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<EventArgs, Unit>>  callback;

      public EventHandlerDelegateTarget(FSharpFunc<object, FSharpFunc<EventArgs, Unit>>  callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, EventArgs args)
      {
        FSharpFunc<object, EventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
    }

    /// <summary>
    /// Like KeyDownHandlerFactory, every call yields a distinct delegate, so the returned one must
    /// be kept for LocationChangedDetacher.
    /// </summary>
    [Serializable]
    internal sealed class LocationChangedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler>
    {
      [DebuggerNonUserCode]
      internal LocationChangedHandlerFactory()
      {
      }

      public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> callback)
      {
        return new EventHandler(new CrossPlatformUIToWPF.EventHandlerDelegateTarget(callback).Invoke);
      }
    }

    /// <summary>
    /// Loaded counterpart of the attacher and detacher pairs above; LoadedDetacher needs the same
    /// delegate instance that was added here.
    /// </summary>
    [Serializable]
    internal sealed class LoadedAttacher : FSharpFunc<RoutedEventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal LoadedAttacher(Window window)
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
    internal sealed class LoadedDetacher : FSharpFunc<RoutedEventHandler, Unit>
    {
      public Window window;

      [DebuggerNonUserCode]
      internal LoadedDetacher(Window window)
      {
        this.window = window;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        this.window.Loaded -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// RoutedEventHandler counterpart of KeyEventDelegateTarget.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class RoutedEventDelegateTarget
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>  callback;

      public RoutedEventDelegateTarget(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>  callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, RoutedEventArgs args)
      {
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
      }
    }

    /// <summary>
    /// Every call yields a distinct RoutedEventHandler wrapping a new target around the callback.
    /// </summary>
    [Serializable]
    internal sealed class LoadedHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [DebuggerNonUserCode]
      internal LoadedHandlerFactory()
      {
      }

      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        return new RoutedEventHandler(new CrossPlatformUIToWPF.RoutedEventDelegateTarget(callback).Invoke);
      }
    }

    /// <summary>
    /// Forwards a bounds tuple unchanged; OutOfRangeChecker reads its items as left, top, right and
    /// bottom in that order.
    /// </summary>
    [Serializable]
    internal sealed class BoundsSubjectPusher : FSharpFunc<Tuple<int, int, int, int>, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public BehaviorSubject<Tuple<int, int, int, int>>  subject;

      [DebuggerNonUserCode]
      internal BoundsSubjectPusher(BehaviorSubject<Tuple<int, int, int, int>>  subject)
      {
        this.subject = subject;
      }

      public override Unit Invoke(Tuple<int, int, int, int> bounds)
      {
        this.subject.OnNext(bounds);
        return null;
      }
    }

    /// <summary>
    /// Yields None when no edge is out of range, otherwise Some with one flag per edge.
    /// </summary>
    [Serializable]
    internal sealed class OutOfRangeChecker : FSharpFunc<Tuple<int, int, int, int>, FSharpOption<Tuple<bool, bool, bool, bool>>>
    {
      [DebuggerNonUserCode]
      internal OutOfRangeChecker()
      {
      }

      public override FSharpOption<Tuple<bool, bool, bool, bool>> Invoke(Tuple<int, int, int, int> bounds)
      {
        int l = bounds.Item1;
        int t = bounds.Item2;
        int r = bounds.Item3;
        int b = bounds.Item4;
        // The int is compared against the double -25, so a left of -25 is in range and -26 is out;
        // top and right use the same limit.
        bool lOut = l < -2.5 * 10;
        bool tOut = t < -2.5 * 10;
        bool rOut = r < -2.5 * 10;
        // Bottom uses its own limit of -300.
        bool bOut = b < -300;
        // Example: (-30, 0, 100, 50) gives Some(true, false, false, false), while (0, 0, 100, 50)
        // gives null, that is None.
        return lOut || tOut || rOut || bOut ? FSharpOption<Tuple<bool, bool, bool, bool>>.Some(new Tuple<bool, bool, bool, bool>(lOut, tOut, rOut, bOut)) : null;
      }
    }

    /// <summary>
    /// Takes the UI scale together with an optional safe region and optional out-of-range flags,
    /// and repositions only when both options are Some.
    /// </summary>
    [Serializable]
    internal sealed class ToolbarPlacementUpdater : FSharpFunc<Tuple<double, Tuple<FSharpOption<CrossPlatformUI.Rectangle>, FSharpOption<Tuple<bool, bool, bool, bool>>>>, Unit>
    {
      public Window window;
      public Grid rootGrid;
      /// <summary>
      /// Shared reference cell, so whoever holds it can read the latest out-of-range state written
      /// here.
      /// </summary>
      public FSharpRef<bool> isToolbarOutOfRangeVar;

      [DebuggerNonUserCode]
      internal ToolbarPlacementUpdater(Window window, Grid rootGrid, FSharpRef<bool> isToolbarOutOfRangeVar)
      {
        this.window = window;
        this.rootGrid = rootGrid;
        this.isToolbarOutOfRangeVar = isToolbarOutOfRangeVar;
      }

      public override Unit Invoke(Tuple<double, Tuple<FSharpOption<CrossPlatformUI.Rectangle>, FSharpOption<Tuple<bool, bool, bool, bool>>>> state)
      {
        double uiScale = state.Item1;
        Tuple<FSharpOption<CrossPlatformUI.Rectangle>, FSharpOption<Tuple<bool, bool, bool, bool>>> regionAndFlags = state.Item2;
        FSharpOption<CrossPlatformUI.Rectangle> safeRegion = regionAndFlags.Item1;
        FSharpOption<Tuple<bool, bool, bool, bool>> isOutOfRange = regionAndFlags.Item2;
        // With no safe region nothing happens and the shared out-of-range flag keeps its previous
        // value.
        if (safeRegion == null)
          return null;
        CrossPlatformUI.Rectangle rect = safeRegion.Value;
        // Written before the second early return, so the flag goes back to false once the window
        // is in range again even though no repositioning follows.
        this.isToolbarOutOfRangeVar.contents = isOutOfRange != null;
        if (isOutOfRange == null)
          return null;
        // Reached only with both a region and flags; the flags are passed still wrapped in their
        // option, and null is given as the last argument.
        CrossPlatformUIToWPF.PositionToolbarWindow(this.window, this.rootGrid, uiScale, isOutOfRange, rect, null);
        return null;
      }
    }

    /// <summary>
    /// Sets the window fully opaque; the parameterless Invoke lets it serve as an Action delegate.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class OpacityResetter
    {
      public Window window;

      public OpacityResetter(Window window)
      {
        this.window = window;
      }

      internal void Invoke()
      {
        this.window.Opacity = 1.0;
      }
    }

    [Serializable]
    internal sealed partial class LoadedForwarder : FSharpFunc<RoutedEventArgs, Unit>
    {
      /// <summary>
      /// Reference cell of disposables; every holder of the same cell sees any list stored into it.
      /// </summary>
      public FSharpRef<FSharpList<IDisposable>> dispList;
      /// <summary>
      /// The model window whose subjects are paired with the WPF window and UI scale subject in the
      /// fields below.
      /// </summary>
      public CrossPlatformUI.Window win;
      public Window window;
      public BehaviorSubject<double>  uiScale;

      [DebuggerNonUserCode]
      internal LoadedForwarder(FSharpRef<FSharpList<IDisposable>> dispList, CrossPlatformUI.Window win, Window window, BehaviorSubject<double>  uiScale)
      {
        this.dispList = dispList;
        this.win = win;
        this.window = window;
        this.uiScale = uiScale;
      }
    }
  }
