/*
 * Builds live WPF elements from an abstract cross-platform content description. abstractToWPF
 * switches on the content's tag, creates the matching WPF element, and binds each observable
 * property of the description to that element through robustSubscribe, so later values update the
 * element. Container settings and tooltips go through a type-specific binder: InvokeFast applies
 * it to the container and a mapped tooltip stream, and the resulting function is then applied to
 * the new element. Child content is handled by converter objects built with the same window
 * option. All subscriptions kept are prepended to one shared mutable list, and that same list is
 * handed to the binders and to some window event handlers.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using TooltipOption = Microsoft.FSharp.Core.FSharpOption<System.Tuple<System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>, CrossPlatformUI.Content>>;
using TooltipPair = System.Tuple<System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>, CrossPlatformUI.Content>;
using TextLayout = System.Tuple<bool, System.Tuple<CrossPlatformUI.FontWeight, System.Tuple<string, System.Tuple<double, string>>>>;

public static partial class CrossPlatformUIToWPF{
  /// <summary>
  /// Returns the root WPF element for abs. Image content reads win.Value.uiScale, so win must be
  /// Some for that branch. The Window branch never reads win itself and only passes it to its
  /// binder. Every branch except WPFElement creates a new element.
  /// </summary>
  public static UIElement abstractToWPF(CrossPlatformUI.Content abs, FSharpOption<CrossPlatformUI.Window> win) {
    // The shared list of subscriptions. Each branch prepends with Cons, so the newest subscription
    // is at the head. The same ref cell is given to every binder and, in the Window branch, to the
    // Loaded and SourceInitialized handlers, so they all see one list.
    var disposables = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
    // One converter instance, shared by every container binder and both shape background
    // subscribers.
    FSharpTypeFunc optionToNullable = new OptionToNullableFactory();
    // Canvas and ContentShape have no branch: they reach the Window branch, whose cast throws.
    switch(abs.Tag){
      case CrossPlatformUI.Content.Tags.Image: {
        var imageContent = (CrossPlatformUI.Content.Image)abs;
        var bitmap = imageContent.Item2;
        var container = imageContent.Item1;
        var newImage = new Image();
        // Fill stretches the bitmap to whatever size the image is laid out at, ignoring its aspect
        // ratio.
        newImage.Stretch = Stretch.Fill;
        var uiScale = win.Value.uiScale;
        var imageSourceSetter = new ImageSourceSubscriber(newImage);
        // uiScale is mapped to a bool by GreaterThanOneTest and deduplicated, so the flag emits
        // only when it flips. For example, if the map gives true for both 1.25 and 1.5, the second
        // value is dropped. combineLatest then pairs the flag with the latest bitmap.
        var grayscaleAndBitmap = ObservableModule.combineLatest(ObservableModule.map<double, bool>(new GreaterThanOneTest(), uiScale).DistinctUntilChanged(), bitmap);
        // The outer combineLatest adds the raw scale, so the subscriber receives (scale, (flag,
        // bitmap)) whenever any of them changes. Nothing reaches it until uiScale and bitmap have
        // each emitted at least once.
        var subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, Tuple<bool, CrossPlatformUI.BitmapImage>>>(imageSourceSetter, ObservableModule.combineLatest(uiScale, grayscaleAndBitmap));
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentElementConverter(win);
        // The binder is applied to the container and the tooltip stream, and the function it
        // returns is invoked on newImage. container.tooltip emits an optional (text stream,
        // content) pair, which is mapped to an optional WPF element before binding.
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Image, Unit>>(new ImageBinderFactory(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new ImageTooltipMapper(tooltipToElement), container.tooltip)).Invoke(newImage);
        return newImage;
      }
      case CrossPlatformUI.Content.Tags.TextBlock: {
        var textBlockContent = (CrossPlatformUI.Content.TextBlock)abs;
        var text = textBlockContent.Item2;
        var container = textBlockContent.Item1;
        var newTextBlock = new TextBlock();
        // Each text property gets its own subscription, so a change to one property only runs the
        // setter for that property.
        IDisposable subscription = UIUtilsCrossPlatform.robustSubscribe<string>(new TextBlockTextSetter(newTextBlock), text.text);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<string>(new TextBlockFontFamilySetter(newTextBlock), text.fontFamily);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<double>(new TextBlockFontSizeSetter(newTextBlock), text.fontSize);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.FontWeight>(new TextBlockFontWeightSetter(newTextBlock), text.fontWeight);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Color>(new TextBlockColorSubscriber(newTextBlock), text.color);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.TextAlignment>(new TextBlockAlignmentSetter(newTextBlock), text.textAlignment);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<bool>(new TextBlockWrapSetter(newTextBlock), text.wordWrap);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // Same binding pattern as the Image branch, here with TextBlock-specific binder and
        // tooltip mapper types.
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentElementMapper(win);
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<TextBlock, Unit>>(new TextBlockBinderFactory(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new OptionalContentMapper(tooltipToElement), container.tooltip)).Invoke(newTextBlock);
        var sizeCalculator = new TextBlockSizeCalculator();
        // These nested combineLatest calls build the right-nested tuple (width, (wordWrap,
        // (fontWeight, (fontFamily, (fontSize, text))))). Its nesting must match TextLayout and
        // the size calculator's input type. No size is computed until width and all five text
        // streams have each emitted.
        var fontSizeAndText = ObservableModule.combineLatest(text.fontSize, text.text);
        var fontFamilyAndRest = ObservableModule.combineLatest(text.fontFamily, fontSizeAndText);
        var fontWeightAndRest = ObservableModule.combineLatest(text.fontWeight, fontFamilyAndRest);
        var wordWrapAndRest = ObservableModule.combineLatest(text.wordWrap, fontWeightAndRest);
        // container.width is an option of double, so the calculator receives None when no width is
        // set.
        var expectedSizes = ObservableModule.map<Tuple<FSharpOption<double>, TextLayout>, Tuple<double, double>>(sizeCalculator, ObservableModule.combineLatest(container.width, wordWrapAndRest));
        // The subscriber is built around text.expectedSize, and each recomputed pair of doubles is
        // handed to it.
        UIUtilsCrossPlatform.robustSubscribe<Tuple<double, double>>(new ExpectedSizeSubscriber(text.expectedSize), expectedSizes);
        return newTextBlock;
      }
      case CrossPlatformUI.Content.Tags.Grid: {
        var gridContent = (CrossPlatformUI.Content.Grid)abs;
        var container = gridContent.Item1;
        var gridChildren = gridContent.Item2;
        var newGrid = new Grid();
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentPairToWpfElement(win);
        // Same binding pattern, applied to newGrid.
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Grid, Unit>>(new ContainerClosure(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new GridTooltipMapper(tooltipToElement), container.tooltip)).Invoke(newGrid);
        FSharpFunc<CrossPlatformUI.Content, UIElement> contentToElement = new ContentToWpfElement(win);
        // addChild carries the int result of UIElementCollection.Add. ChildrenIndexAdder wraps it
        // into a unit-returning function, which is the form childSubscriber takes for inserts.
        FSharpFunc<UIElement, int> addChild = new AddElementToCollection(newGrid.Children);
        FSharpFunc<UIElement, Unit> insertChild = new ChildrenIndexAdder(addChild);
        FSharpFunc<UIElement, Unit> removeChild = new ChildrenRemover(newGrid.Children);
        // childSubscriber gets the content converter, the insert and remove callbacks over
        // newGrid.Children, the flag false, and the child stream.
        CrossPlatformUI.EpicPenUIImplementationUtils.childSubscriber<UIElement>(contentToElement, insertChild, removeChild, false, gridChildren);
        return newGrid;
      }
      case CrossPlatformUI.Content.Tags.StackPanel: {
        var stackPanelContent = (CrossPlatformUI.Content.StackPanel)abs;
        var container = stackPanelContent.Item1;
        var stackPanelChildren = stackPanelContent.Item2;
        var newStackPanel = new StackPanel();
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentPairToWpfConverter(win);
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<StackPanel, Unit>>(new StackPanelChildBinder(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new OptionalContentPairConverter(tooltipToElement), container.tooltip)).Invoke(newStackPanel);
        // StackPanel children arrive as a whole array per emission, not through the per-child
        // insert and remove callbacks used for Grid. The setter is built with win and the panel.
        var subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Content[]>(new StackPanelChildrenSetter(win, newStackPanel), stackPanelChildren);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        return newStackPanel;
      }
      case CrossPlatformUI.Content.Tags.Border: {
        var borderContent = (CrossPlatformUI.Content.Border)abs;
        var container = borderContent.Item1;
        var child = borderContent.Item2;
        var border = borderContent.Item3;
        var newBorder = new Border();
        // A uniform thickness of 1.0 and a black brush are the defaults. They stay in effect until
        // border.color and border.thickness emit.
        newBorder.BorderThickness = new Thickness(
          1.0
        );
        newBorder.BorderBrush = new SolidColorBrush(Colors.Black);
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new BorderTooltipSelector(win);
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Border, Unit>>(new BorderChildBinder(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new BorderTooltipMapper(tooltipToElement), container.tooltip)).Invoke(newBorder);
        IDisposable subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Color>(new BorderBrushSetter(newBorder), border.color);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // Thickness arrives as a tuple of four doubles.
        subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, double, double, double>>(new BorderThicknessSetter(newBorder), border.thickness);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // The child is a stream of Content. Each emission reaches a setter built with win and
        // newBorder.
        subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Content>(new BorderChildSetter(win, newBorder), child);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        return newBorder;
      }
      case CrossPlatformUI.Content.Tags.Rectangle: {
        var rectangleContent = (CrossPlatformUI.Content.Rectangle)abs;
        var container = rectangleContent.Item;
        var newRectangle = new Rectangle();
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentElementResolver(win);
        // Same binding pattern, applied to newRectangle.
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Rectangle, Unit>>(new RectangleBinderFactory(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new OptionalContentResolver(tooltipToElement), container.tooltip)).Invoke(newRectangle);
        var backgroundSetter = new RectangleBackgroundSubscriber(optionToNullable, newRectangle);
        // DistinctUntilChanged skips a background equal to the previous one, so the subscriber
        // runs only on a real change, including a change between Some and None.
        var subscription = UIUtilsCrossPlatform.robustSubscribe<FSharpOption<CrossPlatformUI.Color>>(backgroundSetter, container.background.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        return newRectangle;
      }
      case CrossPlatformUI.Content.Tags.Ellipse: {
        var ellipseContent = (CrossPlatformUI.Content.Ellipse)abs;
        var container = ellipseContent.Item;
        var newEllipse = new Ellipse();
        FSharpFunc<TooltipPair, UIElement> tooltipToElement = new ContentToWpfConverter(win);
        FSharpFunc<CrossPlatformUI.Container, IObservable<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Ellipse, Unit>>(new ContainerBinder2(win, disposables, optionToNullable), container, ObservableModule.map<TooltipOption, FSharpOption<UIElement>>(new EllipseTooltipMapper(tooltipToElement), container.tooltip)).Invoke(newEllipse);
        // Same background handling as the Rectangle branch.
        var backgroundSetter = new EllipseBackgroundSubscriber(optionToNullable, newEllipse);
        var subscription = UIUtilsCrossPlatform.robustSubscribe<FSharpOption<CrossPlatformUI.Color>>(backgroundSetter, container.background.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        return newEllipse;
      }
      case CrossPlatformUI.Content.Tags.WPFElement: {
        var wpfContent = (CrossPlatformUI.Content.WPFElement)abs;
        var wpfVal = wpfContent.Item;
        // The wrapped value is cast and returned as is. No binder runs and nothing is subscribed
        // here. The cast throws InvalidCastException if the value is not a UIElement.
        return (UIElement)wpfVal;
      }
      case CrossPlatformUI.Content.Tags.Window:
      default: {
        var windowContent = (CrossPlatformUI.Content.Window)abs;
        var window = windowContent.Item3;
        var container = windowContent.Item1;
        var content = windowContent.Item2;
        var newWindow = new Window();
        // The window is kept out of the taskbar, has no border and cannot be resized. WPF accepts
        // AllowsTransparency = true only with WindowStyle.None, and only before the window is
        // shown, which holds here.
        newWindow.ShowInTaskbar = false;
        newWindow.SnapsToDevicePixels = true;
        newWindow.UseLayoutRounding = true;
        newWindow.ResizeMode = ResizeMode.NoResize;
        newWindow.AllowsTransparency = true;
        newWindow.WindowStyle = WindowStyle.None;
        // Unlike the other branches, the tooltip argument is a new BehaviorSubject holding null,
        // which is F#'s None. The binder therefore sees a tooltip stream that currently holds
        // None.
        FSharpFunc<CrossPlatformUI.Container, BehaviorSubject<FSharpOption<UIElement>>>.InvokeFast<FSharpFunc<Window, Unit>>(new ContainerBinder(win, disposables, optionToNullable), container, new BehaviorSubject<FSharpOption<UIElement>>(null)).Invoke(newWindow);
        var dpiScale = CreateUiScaleSubject(newWindow);
        // The subject is seeded with the initial scale hint before either subscription below.
        // initialScaleHint must be Some, since .Value on None throws.
        dpiScale.OnNext(window.initialScaleHint.Value);
        // Scale values flow from dpiScale into window.uiScale, and window.uiScale feeds
        // ScaleHintHandler, which is built around dpiScale. Both legs are deduplicated, so a value
        // equal to the last one is not passed on again.
        IDisposable subscription = UIUtilsCrossPlatform.robustSubscribe<double>(new DoubleSubjectPusher(window.uiScale), dpiScale.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<double>(new ScaleHintHandler(dpiScale), window.uiScale.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // Opacity starts at zero, and nothing in this method sets it back.
        newWindow.Opacity = 0.0;
        // Top, left and title are deduplicated, so the window is only written when a value
        // actually changes.
        subscription = UIUtilsCrossPlatform.robustSubscribe<double>(new WindowTopHandler(newWindow), window.top.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<double>(new WindowLeftHandler(newWindow), window.left.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<string>(new WindowTitleHandler(newWindow), window.title.DistinctUntilChanged());
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // AddToObservable returns no disposable, so CloseKeyHandler stays attached to KeyDown for
        // as long as the window raises the event.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<KeyEventArgs>(RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new KeyDownAttacher(newWindow), new KeyDownDetacher(newWindow), new KeyDownHandlerFactory()), new CloseKeyHandler(window));
        UIUtilsCrossPlatform.robustSubscribe<EventArgs>(new WindowEventForwarder(window, newWindow), RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new LocationChangedAttacher(newWindow), new LocationChangedDetacher(newWindow), new LocationChangedHandlerFactory()));
        // The Loaded handler receives the shared list and dpiScale. Work done on Loaded therefore
        // shares the same subscriptions list and scale subject.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<RoutedEventArgs>(RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new LoadedAttacher(newWindow), new LoadedDetacher(newWindow), new LoadedHandlerFactory()), new LoadedForwarder(disposables, window, newWindow, dpiScale));
        // Activated and Deactivated use Subscribe with an Action, which returns a disposable, so
        // these two subscriptions are kept in the shared list.
        subscription = ObservableExtensions.Subscribe<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new ActivatedAttacher(newWindow), new ActivatedDetacher(newWindow), new ActivatedHandlerFactory()), new Action<EventArgs>(new ActivatedForwarder(window).Invoke));
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = ObservableExtensions.Subscribe<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new DeactivatedAttacher(newWindow), new DeactivatedDetacher(newWindow), new DeactivatedHandlerFactory()), new Action<EventArgs>(new DeactivatedForwarder(window).Invoke));
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // These refs start as None and outlive a single SourceInitialized event. The handler below
        // keeps the window's SetWindowLong setter and extended style in them.
        var extendedStyle = new FSharpRef<FSharpOption<int>>(null);
        var setWindowLong = new FSharpRef<FSharpOption<FSharpFunc<Tuple<IntPtr, int, int>, int>>>(null);
        // SourceInitialized is raised once WPF has created the window's native handle. The handler
        // receives the shared list, both windows and the two refs declared above.
        Microsoft.FSharp.Control.CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new SourceInitializedAttacher(newWindow), new SourceInitializedDetacher(newWindow), new SourceInitializedHandlerFactory()), new ClickThroughSetup(disposables, window, newWindow, setWindowLong, extendedStyle));
        // activate, makeTopMost and dragMove carry unit values, so each emission acts only as a
        // command to the window.
        subscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new ActivateSubscriber(newWindow), window.activate);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new BringToFrontAction(newWindow), window.makeTopMost);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        subscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new DragMoveAction(newWindow), window.dragMove);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // Each emission of dispatch is a unit-to-unit function, handed to a subscriber built
        // around newWindow.
        subscription = UIUtilsCrossPlatform.robustSubscribe<FSharpFunc<Unit, Unit>>(new DispatchSubscriber(newWindow), window.dispatch);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // Content is subscribed last, after every window property and event has been wired. Its
        // subscriber receives both window and newWindow.
        subscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.Content>(new ContentSwapSubscriber(window, newWindow), content);
        disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
        // The window is returned without being shown.
        return newWindow;
      }
    }
  }
}
