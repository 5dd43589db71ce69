/*
 * Builds a slide-out color palette view, reports the fill color of whichever palette rectangle is
 * clicked, and keeps the view's widths, margins and arrow visibility in step with observables.
 * createColorPicker creates the view and a BehaviorSubject showing flag, and hands both to the
 * small function objects below, so they all share one state. The isPro and showing streams
 * together drive rootGrid's width. The isPro stream alone drives the inner widths and a ref cell
 * that the show animation reads. A click closes the picker and then calls whatever function the
 * colorPicked ref cell holds at that moment.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using FSharp.Control.Reactive;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ColorPickerControl
{
    /// <summary>
    /// A UserControl whose markup is injected from ColorPickerControl.xaml when it is constructed;
    /// its named elements are looked up by string on each property access rather than kept in
    /// fields.
    /// </summary>
    [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("UserControl defined in ColorPickerControl.xaml")]
    public class ColorPickerView : UserControl, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Guards InitializeComponent so the XAML is injected at most once per instance.
        /// </summary>
        private bool __components_initialized;
        /// <summary>
        /// InitializeComponent is implemented explicitly, so the constructor must call it through
        /// the interface.
        /// </summary>
        public ColorPickerView() { ColorPickerView @this = this; ((System.Windows.Markup.IComponentConnector)@this).InitializeComponent(); }

        /// <summary>
        /// Each getter resolves the element by name on every call, so renaming an element in the
        /// XAML fails at run time, not at compile time.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the Polygon named rightArrowPolygon")]
        public System.Windows.Shapes.Polygon rightArrowPolygon
        { get { ColorPickerView @this = this; return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Shapes.Polygon>(@this, "rightArrowPolygon"); } }

        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the Polygon named leftArrowPolygon")]
        public System.Windows.Shapes.Polygon leftArrowPolygon
        { get { ColorPickerView @this = this; return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Shapes.Polygon>(@this, "leftArrowPolygon"); } }

        /// <summary>
        /// createColorPicker casts every child of this panel to Canvas and collects the Rectangles
        /// inside those canvases as the palette swatches.
        /// </summary>
        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the StackPanel named palletStackPanel")]
        public System.Windows.Controls.StackPanel palletStackPanel
        { get { ColorPickerView @this = this; return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Controls.StackPanel>(@this, "palletStackPanel"); } }

        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the Grid named alignmentGrid")]
        public System.Windows.Controls.Grid alignmentGrid
        { get { ColorPickerView @this = this; return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Controls.Grid>(@this, "alignmentGrid"); } }

        [global::Microsoft.FSharp.Core.CompilerServices.TypeProviderXmlDocAttribute("Gets the Grid named rootGrid")]
        public System.Windows.Controls.Grid rootGrid
        { get { ColorPickerView @this = this; return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Controls.Grid>(@this, "rootGrid"); } }

        /// <summary>
        /// A second call does nothing because of the flag.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.InitializeComponent()
        {
            ColorPickerView @this = this;
            if (Operators.Not(@this.__components_initialized)) { @this.__components_initialized = true; FsXaml.InjectXaml.@from("ColorPickerControl.xaml", true, (object)@this); }
        }

        /// <summary>
        /// No handlers are wired from the XAML by connection id; all event hookups are made in
        /// code.
        /// </summary>
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }

    /// <summary>
    /// Adapts a curried function (sender, then args) to the two-argument MouseButtonEventHandler
    /// delegate shape.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Closure)]
    [Serializable]
    internal sealed class MouseEventInvoker
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
        public MouseEventInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) { this.callback = callback; }
        internal void Invoke(object sender, MouseButtonEventArgs args)
        { FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args); }
    }

    /// <summary>
    /// Given a callback, produces the MouseButtonEventHandler delegate that CreateEvent attaches
    /// and detaches through the subscriber pair below.
    /// </summary>
    [Serializable]
    internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        [DebuggerNonUserCode]
        internal MouseHandlerFactory() { }
        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) { return new MouseButtonEventHandler(new MouseEventInvoker(callback).Invoke); }
    }

    /// <summary>
    /// Adds the delegate to the captured rectangle's MouseDown; paired with MouseDownUnsubscriber,
    /// which removes the same delegate, so the event can be exposed as an observable.
    /// </summary>
    [Serializable]
    internal sealed class MouseDownSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Rectangle rect;
        [DebuggerNonUserCode]
        internal MouseDownSubscriber(Rectangle rect) { this.rect = rect; }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        { rect.MouseDown += eventDelegate; return null; }
    }

    [Serializable]
    internal sealed class MouseDownUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Rectangle rect;
        [DebuggerNonUserCode]
        internal MouseDownUnsubscriber(Rectangle rect) { this.rect = rect; }
        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        { rect.MouseDown -= eventDelegate; return null; }
    }

    /// <summary>
    /// Runs on each mouse-down on one palette rectangle and turns that rectangle's fill into the
    /// color reported to the caller.
    /// </summary>
    [Serializable]
    internal sealed class ColorClickHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>> colorPicked;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public ColorPickerView colorPickerControl;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<BehaviorSubject<bool>> isShowing;
        public Rectangle rect;
        [DebuggerNonUserCode]
        internal ColorClickHandler(FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>> colorPicked, ColorPickerView colorPickerControl, FSharpRef<BehaviorSubject<bool>> isShowing, Rectangle rect) { this.colorPicked = colorPicked; this.colorPickerControl = colorPickerControl; this.isShowing = isShowing; this.rect = rect; }
        public override Unit Invoke(MouseButtonEventArgs args)
        {
            // Closing comes first, so isShowing is already false when the colorPicked callback
            // runs.
            ClosePicker(colorPickerControl, isShowing, null);
            // The fill must be a SolidColorBrush, or the cast throws; its A, R, G and B bytes are
            // passed to toCol in that order.
            CrossPlatformUI.Color pickedColor = UIUtilsCrossPlatform.UIColors.toCol((((SolidColorBrush)((Shape)rect).Fill).Color.A), (((SolidColorBrush)((Shape)rect).Fill).Color.R), (((SolidColorBrush)((Shape)rect).Fill).Color.G), (((SolidColorBrush)((Shape)rect).Fill).Color.B));
            return colorPicked.contents.Invoke(pickedColor);
        }
    }

    /// <summary>
    /// Turns the rectangle's MouseDown event into an observable and attaches ColorClickHandler to
    /// it; no subscription handle is kept here, so nothing detaches it later.
    /// </summary>
    internal static void SubscribeRectangleClick(FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>> colorPicked, ColorPickerView colorPickerControl, FSharpRef<BehaviorSubject<bool>> isShowing, Rectangle rect)
    {
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new MouseDownSubscriber(rect), new MouseDownUnsubscriber(rect), new MouseHandlerFactory()), new ColorClickHandler(colorPicked, colorPickerControl, isShowing, rect));
    }

    /// <summary>
    /// The reverse of ShowAnimator: isShowing goes false first, then rootGrid's width slides to 0
    /// in 200 ms, replacing the show animation that would otherwise hold the open width.
    /// </summary>
    internal static void ClosePicker(ColorPickerView colorPickerControl, FSharpRef<BehaviorSubject<bool>> isShowing, Unit unitVar)
    {
        // Pushing false also makes RootWidthUpdater set Width to 0 as a local value. The animation
        // started next is what moves the displayed width, because in WPF an active animation
        // outranks a local value.
        isShowing.contents.OnNext(false);
        // The animation has no From value, so it starts at the current displayed width.
        // ExponentialEase defaults to EaseOut, so with exponent 7 nearly all the movement happens
        // early in the 200 ms.
        DoubleAnimation doubleAnim = new DoubleAnimation(0.0, new Duration(TimeSpan.FromMilliseconds(200))) { EasingFunction = new ExponentialEase() { Exponent = 7.0 } };
        ((UIElement)colorPickerControl.rootGrid).BeginAnimation(FrameworkElement.WidthProperty, doubleAnim);
    }

    /// <summary>
    /// Creates the view, wires its reactive layout and swatch clicks, and returns a controller
    /// built from the view, the show function, the hide function and the showing query.
    /// </summary>
    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static ColorPickerControlCommon.ColourPickerController createColorPicker(ColorPickerControlCommon.CreateColorPickerParams pars, FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>> colorPicked)
    {
        // Starts with isPro's current Value. AlignmentWidthUpdater keeps it current and
        // ShowAnimator reads it to choose its target width.
        FSharpRef<bool> isProVal = new FSharpRef<bool>(pars.isPro.Value);
        ColorPickerView colorPickerControl = new ColorPickerView();
        // Starts false, so the picker begins closed and rootGrid's width goes to 0 once
        // combineLatest first emits.
        FSharpRef<BehaviorSubject<bool>> isShowing = new FSharpRef<BehaviorSubject<bool>>(new BehaviorSubject<bool>(false));
        // combineLatest emits only after both streams have produced a value. Examples: isPro true
        // and showing true give 102, isPro false and showing true give 72, and showing false gives
        // 0 either way.
        UIUtilsCrossPlatform.subscribeOnThread<Tuple<bool, bool>>(new RootWidthUpdater(colorPickerControl), ObservableModule.combineLatest<bool, bool>(pars.isPro, isShowing.contents));
        UIUtilsCrossPlatform.subscribeOnThread<bool>(new AlignmentWidthUpdater(isProVal, colorPickerControl), pars.isPro);
        // Flattens the swatches into a list now: each palette child is cast to Canvas (any other
        // child type throws during enumeration), and only the Rectangle children of each canvas
        // are kept.
        FSharpList<Rectangle> rectangles = SeqModule.ToList<Rectangle>(SeqModule.Concat<IEnumerable<Rectangle>, Rectangle>(SeqModule.Map<Canvas, IEnumerable<Rectangle>>(new RectangleSelector(), SeqModule.Cast<Canvas>(((Panel)colorPickerControl.palletStackPanel).Children))));
        FSharpFunc<Unit, Unit> hideColorPicker = new ShowingResetter(colorPickerControl, isShowing);
        FSharpList<Rectangle> remaining = rectangles;
        // In an F# list only the empty list has a null tail, so the loop visits every rectangle
        // exactly once and stops at the end.
        while (remaining.TailOrNull != null) { Rectangle rect = remaining.HeadOrDefault; SubscribeRectangleClick(colorPicked, colorPickerControl, isShowing, rect); remaining = remaining.TailOrNull; }
        BehaviorSubject<ColorPickerControlCommon.ColorPickerLayoutParams> layoutParams = pars.paramsObv;
        // Layout is reapplied whenever either the side flag or the layout parameters change, again
        // only after both have emitted.
        UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, ColorPickerControlCommon.ColorPickerLayoutParams>>(new LayoutUpdater(colorPickerControl), ObservableModule.combineLatest<bool, ColorPickerControlCommon.ColorPickerLayoutParams>(pars.showOnRightObv, layoutParams));
        return new ColorPickerControlCommon.ColourPickerController(CrossPlatformUI.Content.NewWPFElement(colorPickerControl), new ShowAnimator(isProVal, colorPickerControl, isShowing), hideColorPicker, new IsShowingGetter(isShowing));
    }

    [Serializable]
    internal sealed class RootWidthUpdater : FSharpFunc<Tuple<bool, bool>, Unit>
    {
        public ColorPickerView colorPickerControl;
        [DebuggerNonUserCode]
        internal RootWidthUpdater(ColorPickerView colorPickerControl) { this.colorPickerControl = colorPickerControl; }
        public override Unit Invoke(Tuple<bool, bool> tupledArg)
        {
            // These widths must match ShowAnimator's targets (102 or 72), or the local value and
            // the animated value will disagree.
            bool isPro = tupledArg.Item1; bool isShowing = tupledArg.Item2; ((FrameworkElement)colorPickerControl.rootGrid).Width = (isShowing ? (isPro ? 102.0 : 72.0) : 0.0); return null;
        }
    }

    [Serializable]
    internal sealed class AlignmentWidthUpdater : FSharpFunc<bool, Unit>
    {
        public FSharpRef<bool> isProVal;
        public ColorPickerView colorPickerControl;
        [DebuggerNonUserCode]
        internal AlignmentWidthUpdater(FSharpRef<bool> isProVal, ColorPickerView colorPickerControl) { this.isProVal = isProVal; this.colorPickerControl = colorPickerControl; }
        public override Unit Invoke(bool isPro)
        {
            // The ref cell is updated first so the next show animates to the new width. The
            // palette panel is always 12 narrower than alignmentGrid (90 vs 102, 60 vs 72).
            isProVal.contents = isPro; ((FrameworkElement)colorPickerControl.alignmentGrid).Width = (isPro ? 102.0 : 72.0); ((FrameworkElement)colorPickerControl.palletStackPanel).Width = (isPro ? 90.0 : 60.0);
            return null;
        }
    }

    [Serializable]
    internal sealed class RectangleFilter : FSharpFunc<UIElement, bool>
    {
        [DebuggerNonUserCode]
        internal RectangleFilter() { }
        /// <summary>
        /// Non-Rectangle children of a canvas are dropped here, so the Cast in RectangleSelector
        /// cannot fail.
        /// </summary>
        public override bool Invoke(UIElement o) { return (o is Rectangle); }
    }

    [Serializable]
    internal sealed class RectangleSelector : FSharpFunc<Canvas, IEnumerable<Rectangle>>
    {
        [DebuggerNonUserCode]
        internal RectangleSelector() { }
        /// <summary>
        /// Returns the Rectangle children of one canvas; RectangleSelector runs this per palette
        /// canvas.
        /// </summary>
        public override IEnumerable<Rectangle> Invoke(Canvas canvas) { IEnumerable<UIElement> elements = SeqModule.Filter<UIElement>(new RectangleFilter(), SeqModule.Cast<UIElement>(((Panel)canvas).Children)); return SeqModule.Cast<Rectangle>(elements); }
    }

    [Serializable]
    internal sealed class ShowAnimator : FSharpFunc<Unit, Unit>
    {
        public FSharpRef<bool> isProVal;
        public ColorPickerView colorPickerControl;
        public FSharpRef<BehaviorSubject<bool>> isShowing;
        [DebuggerNonUserCode]
        internal ShowAnimator(FSharpRef<bool> isProVal, ColorPickerView colorPickerControl, FSharpRef<BehaviorSubject<bool>> isShowing) { this.isProVal = isProVal; this.colorPickerControl = colorPickerControl; this.isShowing = isShowing; }
        public override Unit Invoke(Unit unitVar0)
        {
            // Setting true first makes RootWidthUpdater set the local width as well. The animation
            // then runs from the current width to the width chosen by the isPro ref cell.
            isShowing.contents.OnNext(true);
            DoubleAnimation doubleAnim = new DoubleAnimation(isProVal.contents ? 102.0 : 72.0, new Duration(TimeSpan.FromMilliseconds(200))) { EasingFunction = new ExponentialEase() { Exponent = 7.0 } };
            ((UIElement)colorPickerControl.rootGrid).BeginAnimation(FrameworkElement.WidthProperty, doubleAnim);
            // Returns unit, matching the other show and hide functions.
            return null;
        }
    }

    [Serializable]
    internal sealed class IsShowingGetter : FSharpFunc<Unit, bool>
    {
        public FSharpRef<BehaviorSubject<bool>> isShowing;
        [DebuggerNonUserCode]
        internal IsShowingGetter(FSharpRef<BehaviorSubject<bool>> isShowing) { this.isShowing = isShowing; }
        /// <summary>
        /// Reads the subject's latest value, so this reports the last show or close call even while
        /// the width animation is still running.
        /// </summary>
        public override bool Invoke(Unit unitVar0) { return isShowing.contents.Value; }
    }

    [Serializable]
    internal sealed class ShowingResetter : FSharpFunc<Unit, Unit>
    {
        public ColorPickerView colorPickerControl;
        public FSharpRef<BehaviorSubject<bool>> isShowing;
        [DebuggerNonUserCode]
        internal ShowingResetter(ColorPickerView colorPickerControl, FSharpRef<BehaviorSubject<bool>> isShowing) { this.colorPickerControl = colorPickerControl; this.isShowing = isShowing; }
        /// <summary>
        /// The controller's hide function; it runs the same close path as a swatch click but does
        /// not report a color.
        /// </summary>
        public override Unit Invoke(Unit unitVar0) { ClosePicker(colorPickerControl, isShowing, unitVar0); return null; }
    }

    [Serializable]
    internal sealed class LayoutUpdater : FSharpFunc<Tuple<bool, ColorPickerControlCommon.ColorPickerLayoutParams>, Unit>
    {
        public ColorPickerView colorPickerControl;
        [DebuggerNonUserCode]
        internal LayoutUpdater(ColorPickerView colorPickerControl) { this.colorPickerControl = colorPickerControl; }
        public override Unit Invoke(Tuple<bool, ColorPickerControlCommon.ColorPickerLayoutParams> tupledArg)
        {
            // With onRight true, the view aligns left and keeps only its left and top margins, and
            // the left arrow shows. With onRight false, everything mirrors: it aligns right, keeps
            // only its right and top margins, and the right arrow shows. For example, leftMargin
            // 10, topMargin 5 and onRight true give Thickness(10, 5, 0, 0).
            bool onRight = tupledArg.Item1; ColorPickerControlCommon.ColorPickerLayoutParams layoutParams = tupledArg.Item2;
            ((FrameworkElement)colorPickerControl).Margin = new Thickness(onRight ? layoutParams.leftMargin : 0.0, layoutParams.topMargin, onRight ? 0.0 : layoutParams.rightMargin, 0.0);
            ((FrameworkElement)colorPickerControl).HorizontalAlignment = (onRight ? HorizontalAlignment.Left : HorizontalAlignment.Right);
            ((UIElement)colorPickerControl.leftArrowPolygon).Visibility = (onRight ? Visibility.Visible : Visibility.Collapsed);
            ((UIElement)colorPickerControl.rightArrowPolygon).Visibility = (onRight ? Visibility.Collapsed : Visibility.Visible);
            ((FrameworkElement)colorPickerControl.alignmentGrid).HorizontalAlignment = (onRight ? HorizontalAlignment.Left : HorizontalAlignment.Right);
            // The bottom margin is always 0, whichever side is used.
            return null;
        }
    }
}
