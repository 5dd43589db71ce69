/*
 * Builds a WPF advertising popup and wires it to reactive state so that each advertisement from
 * the view model is shown, animated in, localised and made clickable. createAdvertisingPopup
 * creates the view and a few shared cells: a BehaviorSubject for visibility, subjects for the
 * current media and text, a mutable click handler and a flag for which side the popup sits on. The
 * nested FSharpFunc classes are the callbacks it subscribes to those streams and to WPF events.
 * When an advertisement arrives, its media is published at once, the slide-in runs on the
 * dispatcher about one second later, and the click handler is swapped for one bound to that
 * advertisement. The returned controller exposes the view plus functions that push true or false
 * into the visibility subject.
 */
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using FSharp.Control.Reactive;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using static ViewModel;
using static ViewModel.Advertising;
using Image = System.Windows.Controls.Image;
using ImageSource = System.Windows.Media.ImageSource;
using LocalisedTexts = Microsoft.FSharp.Collections.FSharpList<System.Tuple<ViewModel.Lang, string>>;
using AdText = System.Tuple<Microsoft.FSharp.Collections.FSharpList<System.Tuple<ViewModel.Lang, string>>, string>;

/// <summary>
/// Static host for the factory method and for the callback classes it composes. The callbacks share
/// state only through the objects passed to their constructors.
/// </summary>
public static class AdvertisingPopup
{
    /// <summary>
    /// Linear membership test over an F# list using F# generic equality, so structural equality
    /// applies to union and tuple values. For value B and list [A; B], A fails the test, the loop
    /// moves to [B], B matches, and the result is true.
    /// </summary>
    internal static bool ContainsValue<T>(T value, FSharpList<T> list)
    {
        // The empty F# list is the only cell whose TailOrNull is null, so the loop visits every
        // element and stops at the end. An empty list returns false without any comparison.
        while ((object)list.TailOrNull != null)
        {
            FSharpList<T> tail = list.TailOrNull;
            T head = list.HeadOrDefault;
            // GenericEqualityIntrinsic gives F# '=' semantics rather than reference equality.
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(value, head))
            {
                return true;
            }
            list = tail;
        }
        // Reached once all elements have been compared, or at once for an empty list.
        return false;
    }

    /// <summary>
    /// Wires the whole popup and returns a controller holding the WPF element and its show and hide
    /// functions. Subscriptions are created in dependency order: visibility first, then the Loaded
    /// wiring, position, text, media, the advertisement stream and mouse enter. The IDisposable
    /// results are kept only in locals, so every subscription stays active for as long as its
    /// sources keep it alive.
    /// </summary>
    public static PopupCommon.AdvertisingPopupController createAdvertisingPopup(PopupCommon.CreateAdvertisingPopupParams pars)
    {
        // The view's constructor injects the XAML, so all named elements exist before any callback
        // below reads them.
        AdvertisingPopupView jctrl = new AdvertisingPopupView();
        // Mutable cell read at click time by ActionClickHandler and MediaClickHandler. It starts
        // as a no-op, so clicks before the first advertisement do nothing, and
        // AdvertisementLoadedHandler replaces its contents for each new advertisement.
        FSharpRef<FSharpFunc<Unit, Unit>> click = new FSharpRef<FSharpFunc<Unit, Unit>>(new NoOpAction());
        // Single source of truth for whether the popup is shown. It drives VisibilityUpdater and
        // MediaDisplayUpdater, and it is written by the controller functions, the close button,
        // the click handler and PopupShowAnimator.
        BehaviorSubject<bool> visible = new BehaviorSubject<bool>(false);
        // These two functions go into the controller so that outside code can show or hide the
        // popup without touching the subject directly.
        FSharpFunc<Unit, Unit> switchInView = new ShowPopupAction(visible);
        FSharpFunc<Unit, Unit> switchNoView = new HidePopupAction(visible);
        // A BehaviorSubject replays its current value to each new subscriber, so the view is set
        // to Hidden as soon as this subscription is made.
        IDisposable menuVisibleDisp = UIUtilsCrossPlatform.robustSubscribe<bool>(new VisibilityUpdater(jctrl), visible);
        // Pushes false again, so VisibilityUpdater runs a second time and the view ends up Hidden.
        // Hidden keeps the view's layout space, whereas Collapsed would not.
        visible.OnNext(false);
        // Turns the view's Loaded event into an observable and runs EventWiring on every Loaded
        // raise. Each raise adds the hover, click and close subscriptions once more.
        CommonExtensions.AddToObservable<RoutedEventArgs>(
            RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(
                new AddLoadedHandler(jctrl),
                new RemoveLoadedHandler(jctrl),
                new RoutedEventHandlerFactory()),
            new EventWiring(jctrl, click, visible));
        // Shared side flag, written by PopupPositionUpdater and read by PopupShowAnimator when it
        // picks alignments. It defaults to false until showOnRightObv emits.
        FSharpRef<bool> ref_showOnRight = new FSharpRef<bool>(false);
        // Each value from showOnRightObv moves the popup horizontally and records the side in
        // ref_showOnRight.
        IDisposable disp = UIUtilsCrossPlatform.robustSubscribe<bool>(new PopupPositionUpdater(jctrl, ref_showOnRight), pars.showOnRightObv);
        // A null FSharpOption is F# None, so both subjects start empty. The media subject feeds
        // MediaDisplayUpdater and the text subject feeds ActionTextUpdater.
        BehaviorSubject<FSharpOption<Media>> currentAdMedia = new BehaviorSubject<FSharpOption<Media>>((FSharpOption<Media>)null);
        BehaviorSubject<FSharpOption<AdText>> currentAdText = new BehaviorSubject<FSharpOption<AdText>>((FSharpOption<AdText>)null);
        ActionTextUpdater adTextCallback = new ActionTextUpdater(pars, jctrl);
        // langMap turns the language source into a stream of functions that pick a string from a
        // list of (Lang, string) pairs. ActionTextUpdater applies the latest one.
        IObservable<FSharpFunc<LocalisedTexts, string>> langFuncs = UIUtilsCrossPlatform.langMap(pars.lang);
        // choose with an identity function drops None and unwraps Some, so the initial None never
        // reaches ActionTextUpdater. combineLatest emits only after both inputs have produced a
        // value, and after that on every change of either, so a language switch re-renders the
        // current text.
        IDisposable langDisp = UIUtilsCrossPlatform.robustSubscribe<Tuple<AdText, FSharpFunc<LocalisedTexts, string>>>(
            adTextCallback,
            ObservableModule.combineLatest<AdText, FSharpFunc<LocalisedTexts, string>>(
                ObservableModule.choose<FSharpOption<AdText>, AdText>(new IdentityOptionFunc(), currentAdText),
                langFuncs));
        // The media callback receives (visible, (uiScale, media)) so it can pick the right file
        // for the scale and clear sources while the popup is hidden.
        FSharpFunc<Tuple<bool, Tuple<double, FSharpOption<Media>>>, Unit> showMediaElem = new MediaDisplayUpdater(pars, jctrl);
        // Nothing reaches the media callback until pars.uiScale has emitted at least once, because
        // combineLatest waits for every source.
        IObservable<Tuple<double, FSharpOption<Media>>> scaleAndMedia =
            ObservableModule.combineLatest<double, FSharpOption<Media>>(pars.uiScale, currentAdMedia);
        // visible replays at once, so the media callback starts running as soon as scaleAndMedia
        // has a value. Every later show or hide re-evaluates which media element is active.
        IDisposable mediaDisp = UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, Tuple<double, FSharpOption<Media>>>>(
            showMediaElem,
            ObservableModule.combineLatest<bool, Tuple<double, FSharpOption<Media>>>(visible, scaleAndMedia));
        // Each advertisement from the view model is handled through subscribeOnThread. That
        // handler starts the delayed show and rebinds the click action.
        IDisposable adDisp = UIUtilsCrossPlatform.subscribeOnThread<Advertisment>(
            new AdvertisementLoadedHandler(pars, jctrl, click, visible, ref_showOnRight, currentAdMedia, currentAdText),
            pars.viewModel.Advertisment);
        // Builds an F# event from the view's MouseEnter through add and remove callbacks and a
        // factory that turns an F# callback into a MouseEventHandler.
        IEvent<MouseEventHandler, MouseEventArgs> mouseEnterEvent = RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(
            new AddMouseEnterHandler(jctrl),
            new RemoveMouseEnterHandler(jctrl),
            new MouseEnterHandlerFactory());
        // Every MouseEnter on the view calls pars.mouseEnter with unit; the event arguments are
        // dropped.
        CommonExtensions.AddToObservable<MouseEventArgs>(mouseEnterEvent, new MouseEnterForwarder(pars.mouseEnter));
        // The WPF element is boxed into the cross-platform content union; the two functions become
        // the controller's show and hide operations.
        return new PopupCommon.AdvertisingPopupController(CrossPlatformUI.Content.NewWPFElement((object)jctrl), switchInView, switchNoView);
    }

    /// <summary>
    /// UserControl whose content is injected at runtime from AdvertisingPopup.xaml. Each
    /// named-element property resolves its element by name on every call rather than caching it.
    /// </summary>
    public class AdvertisingPopupView : UserControl, IComponentConnector
    {
        /// <summary>
        /// Guards InitializeComponent so the XAML is injected at most once per instance.
        /// </summary>
        private bool componentsInitialized;

        /// <summary>
        /// Called through the interface because InitializeComponent is implemented explicitly.
        /// </summary>
        public AdvertisingPopupView()
        {
            ((IComponentConnector)this).InitializeComponent();
        }

        /// <summary>
        /// Video element used for video advertisements. MediaDisplayUpdater sets its Source and
        /// visibility, and PopupShowAnimator sets its Position.
        /// </summary>
        public MediaElement advertisingVideo
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<MediaElement>((FrameworkElement)this, "advertisingVideo");
            }
        }

        /// <summary>
        /// Image element used for still advertisements. Its Source is a BitmapImage built from a
        /// file path.
        /// </summary>
        public Image advertisingImage
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Image>((FrameworkElement)this, "advertisingImage");
            }
        }

        /// <summary>
        /// Grid around the media. Its MouseUp runs the current click action, as the action button
        /// does.
        /// </summary>
        public Grid mediaGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Grid>((FrameworkElement)this, "mediaGrid");
            }
        }

        /// <summary>
        /// Text block for the localised action text written by ActionTextUpdater.
        /// </summary>
        public TextBlock actionTextBlock
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<TextBlock>((FrameworkElement)this, "actionTextBlock");
            }
        }

        /// <summary>
        /// Action button area. Its background follows hover state and its MouseUp runs the current
        /// click action.
        /// </summary>
        public Grid actionButtonGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Grid>((FrameworkElement)this, "actionButtonGrid");
            }
        }

        public Line closeButtonLine2
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Line>((FrameworkElement)this, "closeButtonLine2");
            }
        }

        public Line closeButtonLine1
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Line>((FrameworkElement)this, "closeButtonLine1");
            }
        }

        /// <summary>
        /// Close button area. Its MouseUp hides the popup without running the click action.
        /// </summary>
        public Grid closeButtonGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Grid>((FrameworkElement)this, "closeButtonGrid");
            }
        }

        public TextBlock headerTextBlock
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<TextBlock>((FrameworkElement)this, "headerTextBlock");
            }
        }

        public Border borderGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Border>((FrameworkElement)this, "borderGrid");
            }
        }

        /// <summary>
        /// Grid whose Width is animated to slide the popup in. It is reset to 0 for each new
        /// advertisement and then grown to 272.
        /// </summary>
        public Grid clippingGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Grid>((FrameworkElement)this, "clippingGrid");
            }
        }

        public Grid rootGrid
        {
            [DebuggerNonUserCode]
            get
            {
                return FsXaml.MemberAccessor.GetNamedMember<Grid>((FrameworkElement)this, "rootGrid");
            }
        }

        /// <summary>
        /// The string "AdvertisingPopup.xaml" must match the XAML resource name; if the XAML has no
        /// element with a requested name, the matching property above has nothing to return.
        /// </summary>
        void IComponentConnector.InitializeComponent()
        {
            if (!this.componentsInitialized)
            {
                this.componentsInitialized = true;
                FsXaml.InjectXaml.@from("AdvertisingPopup.xaml", true, (object)this);
            }
        }

        /// <summary>
        /// Left empty: the named elements are looked up by name and not connected through IDs.
        /// </summary>
        void IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }

    /// <summary>
    /// Initial contents of the click cell, so clicks before any advertisement are ignored.
    /// </summary>
    internal sealed class NoOpAction : FSharpFunc<Unit, Unit>
    {
        internal NoOpAction()
        {
        }

        /// <summary>
        /// Returning null is how F# unit is represented here.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            return null;
        }
    }

    /// <summary>
    /// Controller show function; pushing true makes VisibilityUpdater and MediaDisplayUpdater both
    /// react.
    /// </summary>
    internal sealed class ShowPopupAction : FSharpFunc<Unit, Unit>
    {
        public BehaviorSubject<bool> visible;

        internal ShowPopupAction(BehaviorSubject<bool> visible)
        {
            this.visible = visible;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            this.visible.OnNext(true);
            return null;
        }
    }

    /// <summary>
    /// Controller hide function; pushing false hides the view and makes MediaDisplayUpdater clear
    /// both media sources.
    /// </summary>
    internal sealed class HidePopupAction : FSharpFunc<Unit, Unit>
    {
        public BehaviorSubject<bool> visible;

        internal HidePopupAction(BehaviorSubject<bool> visible)
        {
            this.visible = visible;
        }

        public override Unit Invoke(Unit unitVar0)
        {
            this.visible.OnNext(false);
            return null;
        }
    }

    /// <summary>
    /// Maps the visibility stream onto the view's Visibility property.
    /// </summary>
    internal sealed class VisibilityUpdater : FSharpFunc<bool, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal VisibilityUpdater(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(bool visible)
        {
            // true gives Visible and false gives Hidden; Collapsed is never used, so the popup
            // keeps its layout space while hidden.
            this.advertisingPopup.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            return null;
        }
    }

    /// <summary>
    /// Add and remove callbacks given to RuntimeHelpers.CreateEvent so the view's Loaded event can
    /// be exposed as an F# event and observed.
    /// </summary>
    internal sealed class AddLoadedHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal AddLoadedHandler(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.advertisingPopup.Loaded += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveLoadedHandler : FSharpFunc<RoutedEventHandler, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal RemoveLoadedHandler(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(RoutedEventHandler eventDelegate)
        {
            this.advertisingPopup.Loaded -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Adapts a curried F# callback (sender, then args) to the two-argument delegate shape WPF
    /// expects.
    /// </summary>
    internal sealed class RoutedEventInvoker
    {
        public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

        public RoutedEventInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        /// <summary>
        /// InvokeFast applies both curried arguments in one call instead of building an
        /// intermediate closure.
        /// </summary>
        internal void Invoke(object sender, RoutedEventArgs args)
        {
            FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Creates the RoutedEventHandler delegate that CreateEvent attaches and detaches through the
    /// add and remove callbacks.
    /// </summary>
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
        internal RoutedEventHandlerFactory()
        {
        }

        public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
        {
            return new RoutedEventHandler(new RoutedEventInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Colours the action button from its button-state stream.
    /// </summary>
    internal sealed class ActionButtonBackgroundUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal ActionButtonBackgroundUpdater(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            // Only the Hover state gives dark gray; every other state gives cyan.
            this.advertisingPopup.actionButtonGrid.Background = UIUtilsWPF.colToBrush.Invoke(
                state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.darkGray : UIUtilsWPF.UIColors.cyan);
            return null;
        }
    }

    /// <summary>
    /// Attaches and detaches the action button's MouseUp handler for CreateEvent; the remove class
    /// below does the reverse.
    /// </summary>
    internal sealed class AddActionButtonMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AddActionButtonMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveActionButtonMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal RemoveActionButtonMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Same curried-to-delegate adapter as RoutedEventInvoker, for mouse button events on the
    /// action button.
    /// </summary>
    internal sealed class ActionMouseButtonInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public ActionMouseButtonInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    internal sealed class ActionMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal ActionMouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new ActionMouseButtonInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Runs the click cell's current contents when the action button is released.
    /// </summary>
    internal sealed class ActionClickHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public FSharpRef<FSharpFunc<Unit, Unit>> click;

        internal ActionClickHandler(FSharpRef<FSharpFunc<Unit, Unit>> click)
        {
            this.click = click;
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            // The cell is read at click time, not at subscription time, so replacing
            // click.contents later changes what an existing subscription does.
            return this.click.contents.Invoke(null);
        }
    }

    /// <summary>
    /// Add and remove pair for MouseUp on the media grid. It has the same shape as the action
    /// button's pair but a different target.
    /// </summary>
    internal sealed class AddMediaMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AddMediaMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveMediaMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal RemoveMediaMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp -= eventDelegate;
            return null;
        }
    }

    internal sealed class MediaMouseButtonInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public MediaMouseButtonInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    internal sealed class MediaMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal MediaMouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new MediaMouseButtonInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Gives the media area the same click behaviour as the action button by reading the same
    /// shared cell.
    /// </summary>
    internal sealed class MediaClickHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public FSharpRef<FSharpFunc<Unit, Unit>> click;

        internal MediaClickHandler(FSharpRef<FSharpFunc<Unit, Unit>> click)
        {
            this.click = click;
        }

        public override Unit Invoke(MouseButtonEventArgs args)
        {
            return this.click.contents.Invoke(null);
        }
    }

    /// <summary>
    /// Colours the close button from its state stream with the same Hover-to-dark-gray rule as the
    /// action button.
    /// </summary>
    internal sealed class CloseButtonBackgroundUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal CloseButtonBackgroundUpdater(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
        {
            this.advertisingPopup.closeButtonGrid.Background = UIUtilsWPF.colToBrush.Invoke(
                state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? UIUtilsWPF.UIColors.darkGray : UIUtilsWPF.UIColors.cyan);
            return null;
        }
    }

    /// <summary>
    /// Add and remove pair for MouseUp on the close button grid.
    /// </summary>
    internal sealed class AddCloseButtonMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal AddCloseButtonMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveCloseButtonMouseUpHandler : FSharpFunc<MouseButtonEventHandler, Unit>
    {
        public Grid eventTarget;

        internal RemoveCloseButtonMouseUpHandler(Grid eventTarget)
        {
            this.eventTarget = eventTarget;
        }

        public override Unit Invoke(MouseButtonEventHandler eventDelegate)
        {
            this.eventTarget.MouseUp -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Curried-to-delegate adapter for close button mouse events.
    /// </summary>
    internal sealed class CloseMouseButtonInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

        public CloseMouseButtonInvoker(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseButtonEventArgs args)
        {
            FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    internal sealed class CloseMouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    {
        internal CloseMouseButtonHandlerFactory()
        {
        }

        public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
        {
            return new MouseButtonEventHandler(new CloseMouseButtonInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Close action: only pushes false, so the advertisement's clicked callback and URL opening are
    /// not triggered.
    /// </summary>
    internal sealed class HidePopupOnCloseHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public BehaviorSubject<bool> visible;

        internal HidePopupOnCloseHandler(BehaviorSubject<bool> visible)
        {
            this.visible = visible;
        }

        public override Unit Invoke(MouseButtonEventArgs x)
        {
            this.visible.OnNext(false);
            return null;
        }
    }

    /// <summary>
    /// Runs on each Loaded raise of the view and subscribes the three interactive areas: the action
    /// button (hover colour and click), the media grid (click) and the close button (hover colour
    /// and hide).
    /// </summary>
    internal sealed class EventWiring : FSharpFunc<RoutedEventArgs, Unit>
    {
        public AdvertisingPopupView advertisingPopup;
        public FSharpRef<FSharpFunc<Unit, Unit>> click;
        public BehaviorSubject<bool> visible;

        internal EventWiring(AdvertisingPopupView advertisingPopup, FSharpRef<FSharpFunc<Unit, Unit>> click, BehaviorSubject<bool> visible)
        {
            this.advertisingPopup = advertisingPopup;
            this.click = click;
            this.visible = visible;
        }

        public override Unit Invoke(RoutedEventArgs args)
        {
            // Hover and press state of the action button, turned into a background colour.
            Grid actionButtonGrid = this.advertisingPopup.actionButtonGrid;
            CommonExtensions.AddToObservable<UIUtilsCrossPlatform.ButtonState>(
                UIUtilsWPF.UIElementToButtonsStateObv(actionButtonGrid),
                new ActionButtonBackgroundUpdater(this.advertisingPopup));

            // The action button's MouseUp runs whatever click action is current.
            actionButtonGrid = this.advertisingPopup.actionButtonGrid;
            CommonExtensions.AddToObservable<MouseButtonEventArgs>(
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new AddActionButtonMouseUpHandler(actionButtonGrid),
                    new RemoveActionButtonMouseUpHandler(actionButtonGrid),
                    new ActionMouseButtonHandlerFactory()),
                new ActionClickHandler(this.click));

            // Releasing the mouse over the media runs the same action as the action button.
            Grid mediaGrid = this.advertisingPopup.mediaGrid;
            CommonExtensions.AddToObservable<MouseButtonEventArgs>(
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new AddMediaMouseUpHandler(mediaGrid),
                    new RemoveMediaMouseUpHandler(mediaGrid),
                    new MediaMouseButtonHandlerFactory()),
                new MediaClickHandler(this.click));

            // Hover state of the close button drives its background.
            Grid closeButtonGrid = this.advertisingPopup.closeButtonGrid;
            CommonExtensions.AddToObservable<UIUtilsCrossPlatform.ButtonState>(
                UIUtilsWPF.UIElementToButtonsStateObv(closeButtonGrid),
                new CloseButtonBackgroundUpdater(this.advertisingPopup));

            // Releasing the mouse over the close button only hides the popup.
            closeButtonGrid = this.advertisingPopup.closeButtonGrid;
            CommonExtensions.AddToObservable<MouseButtonEventArgs>(
                RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
                    new AddCloseButtonMouseUpHandler(closeButtonGrid),
                    new RemoveCloseButtonMouseUpHandler(closeButtonGrid),
                    new CloseMouseButtonHandlerFactory()),
                new HidePopupOnCloseHandler(this.visible));
            return null;
        }
    }

    /// <summary>
    /// Moves the popup to the chosen side and records that side for the next show animation.
    /// </summary>
    internal sealed class PopupPositionUpdater : FSharpFunc<bool, Unit>
    {
        public AdvertisingPopupView advertisingPopup;
        public FSharpRef<bool> showOnRightRef;

        internal PopupPositionUpdater(AdvertisingPopupView advertisingPopup, FSharpRef<bool> showOnRightRef)
        {
            this.advertisingPopup = advertisingPopup;
            this.showOnRightRef = showOnRightRef;
        }

        public override Unit Invoke(bool showOnRight)
        {
            // Thickness is a struct, so the margin is copied, changed and assigned back; changing
            // the copy alone would not move the control.
            Thickness margin = this.advertisingPopup.Margin;
            // When showOnRight is true the left margin becomes 580.0 - 264.0 = 316.0; when false
            // it is 0.0. The top, right and bottom margins are kept.
            margin.Left = showOnRight ? 580.0 - 264.0 : 0.0;
            this.advertisingPopup.Margin = margin;
            // Stored after the margin change; PopupShowAnimator reads this cell when it sets
            // alignments.
            this.showOnRightRef.contents = showOnRight;
            return null;
        }
    }

    /// <summary>
    /// Selects the language from a (Lang, text) pair so the available languages can be listed.
    /// </summary>
    internal sealed class LangFromTupleSelector : FSharpFunc<Tuple<Lang, string>, Lang>
    {
        internal LangFromTupleSelector()
        {
        }

        public override Lang Invoke(Tuple<Lang, string> tupledArg)
        {
            return tupledArg.Item1;
        }
    }

    /// <summary>
    /// Sets the action text for the current advertisement and language, falling back to the
    /// advertisement's default text when the current language has no entry.
    /// </summary>
    internal sealed class ActionTextUpdater : FSharpFunc<Tuple<AdText, FSharpFunc<LocalisedTexts, string>>, Unit>
    {
        public PopupCommon.CreateAdvertisingPopupParams pars;
        public AdvertisingPopupView advertisingPopup;

        internal ActionTextUpdater(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(Tuple<AdText, FSharpFunc<LocalisedTexts, string>> tupledArg)
        {
            AdText adText = tupledArg.Item1;
            FSharpFunc<LocalisedTexts, string> textTransform = tupledArg.Item2;
            LocalisedTexts localisedTexts = adText.Item1;
            string defaultText = adText.Item2;
            TextBlock actionTextBlock = this.advertisingPopup.actionTextBlock;
            // Lists the languages that have a localised entry, in list order.
            FSharpList<Lang> availableLangCodes = ListModule.Map<Tuple<Lang, string>, Lang>(new LangFromTupleSelector(), localisedTexts);
            // Reads the current language directly from pars.lang instead of using the language
            // that came with the combined value.
            Lang langCode = this.pars.lang.Value;
            // If the language is among the entries, the langMap function picks the string;
            // otherwise defaultText is used. Example: entries [(En, "Buy")] with current language
            // De gives defaultText.
            actionTextBlock.Text = AdvertisingPopup.ContainsValue<Lang>(langCode, availableLangCodes) ? textTransform.Invoke(localisedTexts) : defaultText;
            return null;
        }
    }

    /// <summary>
    /// Identity function for choose: Some values pass through and None is filtered out.
    /// </summary>
    internal sealed class IdentityOptionFunc : FSharpFunc<FSharpOption<AdText>, FSharpOption<AdText>>
    {
        internal IdentityOptionFunc()
        {
        }

        public override FSharpOption<AdText> Invoke(FSharpOption<AdText> x)
        {
            return x;
        }
    }

    /// <summary>
    /// Shows the current advertisement's media in either the video or the image element, depending
    /// on its case, and clears both sources while the popup is hidden.
    /// </summary>
    internal sealed class MediaDisplayUpdater : FSharpFunc<Tuple<bool, Tuple<double, FSharpOption<Media>>>, Unit>
    {
        public PopupCommon.CreateAdvertisingPopupParams pars;
        public AdvertisingPopupView advertisingPopup;

        internal MediaDisplayUpdater(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(Tuple<bool, Tuple<double, FSharpOption<Media>>> tupledArg)
        {
            bool isVisible = tupledArg.Item1;
            double uiScale = tupledArg.Item2.Item1;
            FSharpOption<Media> media = tupledArg.Item2.Item2;
            // While the popup is visible, the media is shown; otherwise both sources are cleared
            // below.
            if (isVisible)
            {
                // A null option is None: with no advertisement yet, nothing changes.
                if ((object)media == null)
                {
                    return null;
                }
                // The Video case is tested first; any other case falls through to the Image cast.
                Media.Video video = media.Value as Media.Video;
                if (video != null)
                {
                    this.advertisingPopup.advertisingImage.Visibility = Visibility.Hidden;
                    this.advertisingPopup.advertisingVideo.Visibility = Visibility.Visible;
                    // The file comes from pars.adContentDir and one of two names. A scale strictly
                    // above 1.0 picks Item2, otherwise Item1. Example: uiScale 1.5 uses Item2,
                    // while exactly 1.0 uses Item1.
                    this.advertisingPopup.advertisingVideo.Source = new Uri(System.IO.Path.Combine(this.pars.adContentDir, uiScale > 1.0 ? video.Item2 : video.Item1));
                    // The image source is cleared so only one media element holds content at a
                    // time.
                    this.advertisingPopup.advertisingImage.Source = (ImageSource)null;
                    return null;
                }
                // The Image case is handled by a direct cast.
                Media.Image image = (Media.Image)media.Value;
                this.advertisingPopup.advertisingImage.Visibility = Visibility.Visible;
                this.advertisingPopup.advertisingVideo.Visibility = Visibility.Hidden;
                this.advertisingPopup.advertisingVideo.Source = (Uri)null;
                // Uses the same scale rule as video: a scale above 1.0 picks Item2. The image is
                // loaded through a BitmapImage from the combined path.
                this.advertisingPopup.advertisingImage.Source = new BitmapImage(new Uri(System.IO.Path.Combine(this.pars.adContentDir, uiScale > 1.0 ? image.Item2 : image.Item1)));
                return null;
            }
            // When hidden, both sources are cleared so neither element keeps content while out of
            // view.
            this.advertisingPopup.advertisingVideo.Source = (Uri)null;
            this.advertisingPopup.advertisingImage.Source = (ImageSource)null;
            return null;
        }
    }

    /// <summary>
    /// UI-thread work that reveals a loaded advertisement. It is queued by DispatchShowAsync after
    /// the one-second delay.
    /// </summary>
    internal sealed class PopupShowAnimator
    {
        public PopupCommon.CreateAdvertisingPopupParams pars;
        public AdvertisingPopupView advertisingPopup;
        public BehaviorSubject<bool> visible;
        public FSharpRef<bool> showOnRightRef;
        public BehaviorSubject<FSharpOption<AdText>> currentAdText;
        public Advertisment advertisment;

        public PopupShowAnimator(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup,
            BehaviorSubject<bool> visible, FSharpRef<bool> showOnRightRef,
            BehaviorSubject<FSharpOption<AdText>> currentAdText, Advertisment advertisment)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
            this.visible = visible;
            this.showOnRightRef = showOnRightRef;
            this.currentAdText = currentAdText;
            this.advertisment = advertisment;
        }

        /// <summary>
        /// Order matters: visibility and text are set before the animation starts so the content is
        /// present while the clip grows.
        /// </summary>
        internal void Invoke()
        {
            // Pushing true also makes MediaDisplayUpdater load the media already placed in
            // currentAdMedia.
            this.visible.OnNext(true);
            // Publishes the advertisement's localised texts and default text as Some, so the
            // choose filter passes them to ActionTextUpdater.
            this.currentAdText.OnNext(FSharpOption<AdText>.Some(new AdText(this.advertisment.localisedText, this.advertisment.defaultText)));
            // The two alignments are opposite for each side: with showOnRight true the clip grid
            // aligns Left and the border Right, and with false the reverse.
            this.advertisingPopup.clippingGrid.HorizontalAlignment = this.showOnRightRef.contents ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            this.advertisingPopup.borderGrid.HorizontalAlignment = this.showOnRightRef.contents ? HorizontalAlignment.Right : HorizontalAlignment.Left;
            // Width goes from 0.0 to 272.0 over 120 ms with a cubic exponential ease. The 0.0
            // matches the reset in AdvertisementLoadedHandler.
            DoubleAnimation slideIn = new DoubleAnimation(0.0, 272.0, new Duration(TimeSpan.FromMilliseconds(120.0)));
            slideIn.EasingFunction = new ExponentialEase { Exponent = 3.0 };
            // Sets the video position to 1 ms; this applies whether or not the current
            // advertisement is a video.
            this.advertisingPopup.advertisingVideo.Position = TimeSpan.FromMilliseconds(1.0);
            this.advertisingPopup.clippingGrid.BeginAnimation(FrameworkElement.WidthProperty, slideIn);
            // Notifies the caller once the slide-in has been started, not when it finishes.
            this.pars.popoutCallback.Invoke(null);
        }
    }

    /// <summary>
    /// Async step that queues PopupShowAnimator on the view's dispatcher and completes at once
    /// without waiting for it.
    /// </summary>
    internal sealed class DispatchShowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PopupCommon.CreateAdvertisingPopupParams pars;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AdvertisingPopupView advertisingPopup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BehaviorSubject<bool> visible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<bool> showOnRightRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BehaviorSubject<FSharpOption<AdText>> currentAdText;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Advertisment advertisment;

        // Methods
        [DebuggerNonUserCode]
        internal DispatchShowAsync(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup,
            BehaviorSubject<bool> visible, FSharpRef<bool> showOnRightRef,
            BehaviorSubject<FSharpOption<AdText>> currentAdText, Advertisment advertisment)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
            this.visible = visible;
            this.showOnRightRef = showOnRightRef;
            this.currentAdText = currentAdText;
            this.advertisment = advertisment;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // InvokeAsync is needed because this runs on an async continuation after Sleep and not
            // on the UI thread. The returned operation is not awaited.
            DispatcherOperation dispatcherOperation = this.advertisingPopup.Dispatcher.InvokeAsync(new Action(new PopupShowAnimator(this.pars, this.advertisingPopup, this.visible, this.showOnRightRef, this.currentAdText, this.advertisment).Invoke));
            // Returns the builder's empty computation so that Bind has an FSharpAsync result to
            // continue with.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async body that waits one second and then dispatches the show animation. It is wrapped in
    /// Delay, so nothing runs until the computation is started.
    /// </summary>
    internal sealed class DelayedShowAsync : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public PopupCommon.CreateAdvertisingPopupParams pars;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public AdvertisingPopupView advertisingPopup;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BehaviorSubject<bool> visible;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<bool> showOnRightRef;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BehaviorSubject<FSharpOption<AdText>> currentAdText;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Advertisment advertisment;

        // Methods
        [DebuggerNonUserCode]
        internal DelayedShowAsync(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup,
            BehaviorSubject<bool> visible, FSharpRef<bool> showOnRightRef,
            BehaviorSubject<FSharpOption<AdText>> currentAdText, Advertisment advertisment)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
            this.visible = visible;
            this.showOnRightRef = showOnRightRef;
            this.currentAdText = currentAdText;
            this.advertisment = advertisment;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // FSharpAsync.Sleep takes milliseconds; 1000 gives a one-second pause between loading
            // the advertisement and revealing it.
            FSharpAsync<Unit> delay = FSharpAsync.Sleep(1000);
            FSharpFunc<Unit, FSharpAsync<Unit>> showOnDispatcher = new DispatchShowAsync(this.pars, this.advertisingPopup, this.visible, this.showOnRightRef, this.currentAdText, this.advertisment);
            // Bind runs DispatchShowAsync only after the sleep completes, the same as let! in an
            // async workflow.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(delay, showOnDispatcher);
        }
    }

    /// <summary>
    /// Click action bound to one advertisement: it hides the popup, reports the click and opens the
    /// URL.
    /// </summary>
    internal sealed class AdvertisementClickHandler : FSharpFunc<Unit, Unit>
    {
        // Fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Advertisment advertisment;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public BehaviorSubject<bool> visible;

        // Methods
        [DebuggerNonUserCode]
        internal AdvertisementClickHandler(BehaviorSubject<bool> visible, Advertisment advertisment)
        {
            this.visible = visible;
            this.advertisment = advertisment;
        }

        /// <summary>
        /// Runs in that order: hide, the clicked callback, then openUrl with the advertisement's
        /// URL.
        /// </summary>
        public override Unit Invoke(Unit unitVar0)
        {
            this.visible.OnNext(false);
            this.advertisment.clicked.Invoke(null);
            UIUtilsWPF.openUrl(this.advertisment.url);
            return null;
        }
    }

    /// <summary>
    /// Handles each new advertisement: it publishes the media, collapses the clip, schedules the
    /// delayed reveal, reports an impression and rebinds clicks.
    /// </summary>
    internal sealed class AdvertisementLoadedHandler : FSharpFunc<Advertisment, Unit>
    {
        public PopupCommon.CreateAdvertisingPopupParams pars;
        public AdvertisingPopupView advertisingPopup;
        public FSharpRef<FSharpFunc<Unit, Unit>> click;
        public BehaviorSubject<bool> visible;
        public FSharpRef<bool> showOnRightRef;
        public BehaviorSubject<FSharpOption<Media>> currentAdMedia;
        public BehaviorSubject<FSharpOption<AdText>> currentAdText;

        internal AdvertisementLoadedHandler(PopupCommon.CreateAdvertisingPopupParams pars, AdvertisingPopupView advertisingPopup,
            FSharpRef<FSharpFunc<Unit, Unit>> click, BehaviorSubject<bool> visible, FSharpRef<bool> showOnRightRef,
            BehaviorSubject<FSharpOption<Media>> currentAdMedia, BehaviorSubject<FSharpOption<AdText>> currentAdText)
        {
            this.pars = pars;
            this.advertisingPopup = advertisingPopup;
            this.click = click;
            this.visible = visible;
            this.showOnRightRef = showOnRightRef;
            this.currentAdMedia = currentAdMedia;
            this.currentAdText = currentAdText;
        }

        public override Unit Invoke(Advertisment advertisment)
        {
            // If the popup is already visible, MediaDisplayUpdater switches to the new media at
            // once, before the reveal.
            this.currentAdMedia.OnNext(FSharpOption<Media>.Some(advertisment.media));
            // Reset clip so we can animate from x = 0.0 up to the new width
            DoubleAnimation resetClip = new DoubleAnimation(0.0, new Duration(TimeSpan.FromMilliseconds(0.0)));
            // A zero-length animation to 0.0 holds Width at 0 until the next animation on the same
            // property replaces it.
            this.advertisingPopup.clippingGrid.BeginAnimation(FrameworkElement.WidthProperty, resetClip);
            // Delay wraps DelayedShowAsync so the sleep-then-dispatch sequence is built only when
            // Start runs it.
            FSharpAsync<Unit> showAsync = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(
                new DelayedShowAsync(this.pars, this.advertisingPopup, this.visible, this.showOnRightRef, this.currentAdText, advertisment));
            // Starts the computation without awaiting it; passing null uses the default
            // cancellation token, so the reveal cannot be cancelled from here.
            FSharpAsync.Start(showAsync, null);
            // The impression is reported right away, about one second before the popup is
            // revealed.
            advertisment.impressionMade.Invoke(null);
            // Replaces the shared click action so the action button and media grid now act on this
            // advertisement.
            this.click.contents = new AdvertisementClickHandler(this.visible, advertisment);
            return null;
        }
    }

    /// <summary>
    /// Add and remove pair that exposes the view's MouseEnter as an F# event.
    /// </summary>
    internal sealed class AddMouseEnterHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal AddMouseEnterHandler(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.advertisingPopup.MouseEnter += eventDelegate;
            return null;
        }
    }

    internal sealed class RemoveMouseEnterHandler : FSharpFunc<MouseEventHandler, Unit>
    {
        public AdvertisingPopupView advertisingPopup;

        internal RemoveMouseEnterHandler(AdvertisingPopupView advertisingPopup)
        {
            this.advertisingPopup = advertisingPopup;
        }

        public override Unit Invoke(MouseEventHandler eventDelegate)
        {
            this.advertisingPopup.MouseEnter -= eventDelegate;
            return null;
        }
    }

    /// <summary>
    /// Curried-to-delegate adapter for MouseEnter on the view.
    /// </summary>
    internal sealed class MouseEnterInvoker
    {
        public FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback;

        public MouseEnterInvoker(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            this.callback = callback;
        }

        internal void Invoke(object sender, MouseEventArgs args)
        {
            FSharpFunc<object, MouseEventArgs>.InvokeFast<Unit>(this.callback, sender, args);
        }
    }

    /// <summary>
    /// Creates the MouseEventHandler that CreateEvent attaches and detaches.
    /// </summary>
    internal sealed class MouseEnterHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>>, MouseEventHandler>
    {
        internal MouseEnterHandlerFactory()
        {
        }

        public override MouseEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseEventArgs, Unit>> callback)
        {
            return new MouseEventHandler(new MouseEnterInvoker(callback).Invoke);
        }
    }

    /// <summary>
    /// Forwards MouseEnter to the mouseEnter callback supplied in the parameters.
    /// </summary>
    internal sealed class MouseEnterForwarder : FSharpFunc<MouseEventArgs, Unit>
    {
        public FSharpFunc<Unit, Unit> mouseEnter;

        internal MouseEnterForwarder(FSharpFunc<Unit, Unit> mouseEnter)
        {
            this.mouseEnter = mouseEnter;
        }

        public override Unit Invoke(MouseEventArgs x)
        {
            // The event arguments are ignored; the callback receives only unit.
            return this.mouseEnter.Invoke(null);
        }
    }
}
