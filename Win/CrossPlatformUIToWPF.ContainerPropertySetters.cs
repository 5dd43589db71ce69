/*
 * Holds the small F# function objects that carry values from cross-platform container and ellipse
 * properties onto WPF elements. Each setter captures one target element and, when invoked, writes
 * a single dependency property, returning null as F# unit. The binder and adapter classes compose
 * curried functions so that a handler built for FrameworkElement can be handed out with an
 * Ellipse-typed signature. Event adder and remover pairs, together with the delegate factory, turn
 * curried F# callbacks into WPF event handlers that can be attached and later detached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class CrossPlatformUIToWPF
{
    /// <summary>
    /// Narrows a FrameworkElement handler so it can be called with an Ellipse; this works with no
    /// conversion because Ellipse derives from FrameworkElement through Shape.
    /// </summary>
    internal sealed class EllipseAdapter : FSharpFunc<Ellipse, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> innerHandler;

        internal EllipseAdapter(FSharpFunc<FrameworkElement, Unit> innerHandler)
        {
            this.innerHandler = innerHandler;
        }

        public override Unit Invoke(Ellipse ellipse)
        {
            return innerHandler.Invoke(ellipse);
        }
    }

    /// <summary>
    /// Second stage of the curried chain: it gets a FrameworkElement handler from elementFactory
    /// for the given tooltip observable, then wraps it in EllipseAdapter so the caller gets an
    /// Ellipse-typed function.
    /// </summary>
    internal sealed class ObservableBinder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Ellipse, Unit>>
    {
        public FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> elementFactory;

        internal ObservableBinder(FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> elementFactory)
        {
            this.elementFactory = elementFactory;
        }

        public override FSharpFunc<Ellipse, Unit> Invoke(IObservable<FSharpOption<UIElement>> toolTip)
        {
            FSharpFunc<FrameworkElement, Unit> handler = elementFactory.Invoke(toolTip);
            return new EllipseAdapter(handler);
        }
    }

    /// <summary>
    /// First stage of a three-argument curried function: container, then tooltip observable, then
    /// ellipse. The container is combined with the captured window, disposable list and option
    /// converter through CreateWindowVisibilityHandler.
    /// </summary>
    internal sealed class ContainerBinder2 : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Ellipse, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        /// <summary>
        /// The field stores the ref cell itself, not its current list, so anything that later
        /// replaces the list through this cell is seen by every holder of the same cell.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        internal ContainerBinder2(
            FSharpOption<CrossPlatformUI.Window> win,
            FSharpRef<FSharpList<IDisposable>> dispList,
            FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Ellipse, Unit>> Invoke(CrossPlatformUI.Container abs)
        {
            // The result is typed for FrameworkElement; ObservableBinder below adapts it so the
            // Ellipse stage of the chain can accept it.
            FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> binder =
                CreateWindowVisibilityHandler(win, dispList, optionToNullable, abs);
            return new ObservableBinder(binder);
        }
    }

    /// <summary>
    /// Converts a tooltip pair by taking only the content in Item2 and passing it to abstractToWPF
    /// with the captured window; the observable in Item1 is ignored.
    /// </summary>
    internal sealed class ContentToWpfConverter : FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentToWpfConverter(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        public override UIElement Invoke(Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltipPair)
        {
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    /// <summary>
    /// Lifts the content converter over an option. Option.Map leaves None as None and turns Some
    /// pair into Some of the converted element, so an absent tooltip never reaches abstractToWPF.
    /// </summary>
    internal sealed class EllipseTooltipMapper : FSharpFunc<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>, FSharpOption<UIElement>>
    {
        public FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping;

        internal EllipseTooltipMapper(FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>> option)
        {
            return OptionModule.Map(mapping, option);
        }
    }

    /// <summary>
    /// Copies the four channels one-to-one into a WPF color, for example A=255, R=0, G=128, B=0
    /// gives an opaque green brush; a new brush is built on every call.
    /// </summary>
    internal sealed class FillBrushConverter : FSharpFunc<CrossPlatformUI.Color, SolidColorBrush>
    {
        internal FillBrushConverter()
        {
        }

        public override SolidColorBrush Invoke(CrossPlatformUI.Color c)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
        }
    }

    /// <summary>
    /// Applies an optional color to the ellipse's Fill property each time it is invoked with a new
    /// value.
    /// </summary>
    internal sealed class EllipseBackgroundSubscriber : FSharpFunc<FSharpOption<CrossPlatformUI.Color>, Unit>
    {
        public FSharpTypeFunc optionToNullable;
        public Ellipse ellipse;

        internal EllipseBackgroundSubscriber(FSharpTypeFunc optionToNullable, Ellipse ellipse)
        {
            this.optionToNullable = optionToNullable;
            this.ellipse = ellipse;
        }

        public override Unit Invoke(FSharpOption<CrossPlatformUI.Color> color)
        {
            // Option.Map converts only a present color; None stays None and is handed to
            // OptionToNullable unchanged.
            FSharpOption<SolidColorBrush> brush = OptionModule.Map(new FillBrushConverter(), color);
            ellipse.SetValue(Shape.FillProperty, OptionToNullable(brush));
            return null;
        }
    }

    /// <summary>
    /// Ignores its unit argument and returns the captured element wrapped in Some, building a new
    /// option on each call.
    /// </summary>
    internal sealed class GridOptionProvider : FSharpFunc<Unit, FSharpOption<object>>
    {
        public FrameworkElement grid;

        internal GridOptionProvider(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override FSharpOption<object> Invoke(Unit unitVar)
        {
            return FSharpOption<object>.Some(grid);
        }
    }

    /// <summary>
    /// Rounds the requested scale up to a whole number before storing it in the bitmap cache, for
    /// example 1.25 becomes 2 and 2.0 stays 2.
    /// </summary>
    internal sealed class RenderScaleSetter : FSharpFunc<double, Unit>
    {
        public BitmapCache cache;

        internal RenderScaleSetter(BitmapCache cache)
        {
            this.cache = cache;
        }

        public override Unit Invoke(double scale)
        {
            cache.RenderAtScale = Math.Ceiling(scale);
            return null;
        }
    }

    /// <summary>
    /// Maps an optional width onto the element, with None meaning automatic sizing.
    /// </summary>
    internal sealed class WidthSetter : FSharpFunc<FSharpOption<double>, Unit>
    {
        public FrameworkElement grid;

        internal WidthSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(FSharpOption<double> w)
        {
            // F# represents None as null, so this test separates the two cases; NaN is WPF's value
            // for automatic size, while Some 120.0 sets a fixed 120.
            grid.SetValue(FrameworkElement.WidthProperty, w == null ? double.NaN : w.Value);
            return null;
        }
    }

    internal sealed class HeightSetter : FSharpFunc<FSharpOption<double>, Unit>
    {
        public FrameworkElement grid;

        internal HeightSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Same rule as WidthSetter: None becomes NaN for automatic height and Some h sets a fixed
        /// height.
        /// </summary>
        public override Unit Invoke(FSharpOption<double> h)
        {
            grid.SetValue(FrameworkElement.HeightProperty, h == null ? double.NaN : h.Value);
            return null;
        }
    }

    internal sealed class OpacitySetter : FSharpFunc<double, Unit>
    {
        public FrameworkElement grid;

        internal OpacitySetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(double opacity)
        {
            // Passing null to BeginAnimation removes any running opacity animation first; an
            // active animation takes precedence over a local value, so without this the new
            // opacity would not show.
            grid.BeginAnimation(UIElement.OpacityProperty, null);
            grid.SetValue(UIElement.OpacityProperty, opacity);
            return null;
        }
    }

    /// <summary>
    /// Performs the same channel-for-channel color conversion as FillBrushConverter, here for
    /// backgrounds.
    /// </summary>
    internal sealed class BackgroundBrushConverter : FSharpFunc<CrossPlatformUI.Color, SolidColorBrush>
    {
        internal BackgroundBrushConverter()
        {
        }

        public override SolidColorBrush Invoke(CrossPlatformUI.Color c)
        {
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
        }
    }

    /// <summary>
    /// Applies an optional color to the element's background, converting it to a brush first when
    /// present.
    /// </summary>
    internal sealed class BackgroundUpdater : FSharpFunc<FSharpOption<CrossPlatformUI.Color>, Unit>
    {
        public FSharpTypeFunc optionToNullable;
        public FrameworkElement grid;

        internal BackgroundUpdater(FSharpTypeFunc optionToNullable, FrameworkElement grid)
        {
            this.optionToNullable = optionToNullable;
            this.grid = grid;
        }

        public override Unit Invoke(FSharpOption<CrossPlatformUI.Color> color)
        {
            FSharpOption<SolidColorBrush> brush = OptionModule.Map(new BackgroundBrushConverter(), color);
            grid.SetValue(Panel.BackgroundProperty, OptionToNullable(brush));
            return null;
        }
    }

    /// <summary>
    /// None clears the tooltip; Some wraps the element in a new ToolTip control on every call
    /// rather than reusing an existing one.
    /// </summary>
    internal sealed class ToolTipSetter : FSharpFunc<FSharpOption<UIElement>, Unit>
    {
        public FrameworkElement grid;

        internal ToolTipSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(FSharpOption<UIElement> toolTipOption)
        {
            grid.ToolTip = toolTipOption == null
                ? null
                : new ToolTip { Content = toolTipOption.Value };
            return null;
        }
    }

    /// <summary>
    /// Converts the cross-platform horizontal alignment through ToHorizontalAlignment and writes it
    /// to the element.
    /// </summary>
    internal sealed class HorizontalAlignmentSetter : FSharpFunc<CrossPlatformUI.HorizontalAlignment, Unit>
    {
        public FrameworkElement grid;

        internal HorizontalAlignmentSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(CrossPlatformUI.HorizontalAlignment alignment)
        {
            grid.SetValue(FrameworkElement.HorizontalAlignmentProperty, ToHorizontalAlignment(alignment));
            return null;
        }
    }

    /// <summary>
    /// Converts the cross-platform vertical alignment through ToVerticalAlignment and writes it to
    /// the element.
    /// </summary>
    internal sealed class VerticalAlignmentSetter : FSharpFunc<CrossPlatformUI.VerticalAlignment, Unit>
    {
        public FrameworkElement grid;

        internal VerticalAlignmentSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(CrossPlatformUI.VerticalAlignment alignment)
        {
            grid.SetValue(FrameworkElement.VerticalAlignmentProperty, ToVerticalAlignment(alignment));
            return null;
        }
    }

    internal sealed class MarginSetter : FSharpFunc<Tuple<double, double, double, double>, Unit>
    {
        public FrameworkElement grid;

        internal MarginSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// The tuple is read in Thickness order: left, top, right, bottom.
        /// </summary>
        public override Unit Invoke(Tuple<double, double, double, double> margin)
        {
            var left = margin.Item1;
            var top = margin.Item2;
            var right = margin.Item3;
            var bottom = margin.Item4;
            // Removes any running margin animation first, for the same reason as OpacitySetter, so
            // the new local value takes effect.
            grid.BeginAnimation(FrameworkElement.MarginProperty, null);
            grid.SetValue(FrameworkElement.MarginProperty, new Thickness(left, top, right, bottom));
            return null;
        }
    }

    internal sealed class CursorSetter : FSharpFunc<FSharpOption<CrossPlatformUI.Cursor>, Unit>
    {
        public FrameworkElement grid;

        internal CursorSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// None writes a null cursor; a cursor whose Tag is 1 gives the hand cursor, and every
        /// other case falls back to the arrow.
        /// </summary>
        public override Unit Invoke(FSharpOption<CrossPlatformUI.Cursor> cursor)
        {
            grid.SetValue(FrameworkElement.CursorProperty,
                cursor == null ?
                    (Cursor)null :
                    (cursor.Value.Tag == 1 ? Cursors.Hand : Cursors.Arrow));
            return null;
        }
    }

    internal sealed class VisibilitySetter : FSharpFunc<bool, Unit>
    {
        public FrameworkElement grid;

        internal VisibilitySetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// False maps to Hidden rather than Collapsed, so the element keeps its layout space while
        /// it is invisible.
        /// </summary>
        public override Unit Invoke(bool visible)
        {
            grid.SetValue(UIElement.VisibilityProperty,
                visible ? Visibility.Visible : Visibility.Hidden);
            return null;
        }
    }

    internal sealed class ClipToBoundsSetter : FSharpFunc<bool, Unit>
    {
        public FrameworkElement grid;

        internal ClipToBoundsSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Writes the flag as given; no other state is touched.
        /// </summary>
        public override Unit Invoke(bool clipToBounds)
        {
            grid.SetValue(UIElement.ClipToBoundsProperty, clipToBounds);
            return null;
        }
    }

    internal sealed class HitTestVisibleSetter : FSharpFunc<bool, Unit>
    {
        public FrameworkElement grid;

        internal HitTestVisibleSetter(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Controls whether the element takes part in hit testing and so can receive mouse input.
        /// </summary>
        public override Unit Invoke(bool hitTestVisible)
        {
            grid.SetValue(UIElement.IsHitTestVisibleProperty, hitTestVisible);
            return null;
        }
    }

    /// <summary>
    /// Attaches a SizeChanged handler; it is meant to be paired with SizeChangedRemover, which must
    /// receive the same delegate instance to detach it.
    /// </summary>
    internal sealed class SizeChangedAdder : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public FrameworkElement grid;

        internal SizeChangedAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            grid.SizeChanged += eventDelegate;
            return null;
        }
    }

    internal sealed class SizeChangedRemover : FSharpFunc<SizeChangedEventHandler, Unit>
    {
        public FrameworkElement grid;

        internal SizeChangedRemover(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// Removing with a different delegate instance, even one built from the same callback,
        /// leaves the original handler attached, because delegate removal matches by target object
        /// and method.
        /// </summary>
        public override Unit Invoke(SizeChangedEventHandler eventDelegate)
        {
            grid.SizeChanged -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Holds a curried F# callback and exposes a two-parameter method that a
    /// SizeChangedEventHandler delegate can bind to.
    /// </summary>
    internal sealed class SizeChangedHandlerTarget
    {
        public FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback;

        public SizeChangedHandlerTarget(FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, SizeChangedEventArgs args)
        {
            // InvokeFast applies sender and args to the curried callback in a single call instead
            // of two separate Invoke steps.
            FSharpFunc<object, SizeChangedEventArgs>.InvokeFast<Unit>(callback, sender, args);
        }
    }

    internal sealed class SizeChangedDelegateFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>>, SizeChangedEventHandler>
    {
        internal SizeChangedDelegateFactory()
        {
        }

        /// <summary>
        /// Each call creates a new target object, so two calls with the same callback produce
        /// unequal delegates; detaching needs the exact delegate this call returned.
        /// </summary>
        public override SizeChangedEventHandler Invoke(FSharpFunc<object, FSharpFunc<SizeChangedEventArgs, Unit>> callback)
        {
            return new SizeChangedEventHandler(new SizeChangedHandlerTarget(callback).Invoke);
        }
    }

    /// <summary>
    /// Pushes the element's width to the container's actualWidth subject whenever it runs.
    /// </summary>
    internal sealed class ActualWidthPublisher
    {
        public CrossPlatformUI.Container abs;
        public FrameworkElement grid;

        public ActualWidthPublisher(CrossPlatformUI.Container abs, FrameworkElement grid)
        {
            this.abs = abs;
            this.grid = grid;
        }

        internal void Invoke(SizeChangedEventArgs args)
        {
            // The event args are ignored and ActualWidth is read from the element instead, so the
            // current width is pushed on every size change, including changes in height only.
            abs.actualWidth.OnNext(grid.ActualWidth);
        }
    }

    /// <summary>
    /// Attaches a MouseDown handler; it is paired with MouseDownRemover, which must receive the
    /// same delegate instance to detach it.
    /// </summary>
    internal sealed class MouseDownAdder : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FrameworkElement grid;

        internal MouseDownAdder(FrameworkElement grid)
        {
            this.grid = grid;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            grid.MouseDown += eventDelegate;
            return null;
        }
    }

    internal sealed class MouseDownRemover : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public FrameworkElement grid;

        internal MouseDownRemover(FrameworkElement grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// As with SizeChangedRemover, detaching succeeds only when the delegate equals the one
        /// that was added.
        /// </summary>
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            grid.MouseDown -= eventDelegate;
            return null;
        }
    }

    internal sealed partial class MouseButtonHandlerTarget
    {
        /// <summary>
        /// Curried sender-then-args callback with the same shape as SizeChangedHandlerTarget's,
        /// here for mouse button events.
        /// </summary>
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
    }
}
