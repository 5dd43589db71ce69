/*
 * Builds the upgrade side window: one WPF view whose carousels, spinner, links, texts, colours and
 * video are wired up once in the constructor and then driven by subjects. Seven carousel items,
 * each pairing a tool's strings with (high-res, normal) image pairs, are shared by the two
 * carousel builders, the next-item handler and the updaters that read carouselIndex. Each updater
 * is subscribed to the language, resolution, alignment or button-state streams it needs, so it
 * redraws its part whenever one of them emits. Reset and Close act by pushing to visible, and the
 * screen slide moves a TranslateTransform between X = 0 and X = -320.
 */
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using App.Settings;
using static ViewModel;

namespace SideWindows
{
    /// <summary>
    /// One tool of the upgrade window's carousel: its video name (adm), name (adn) and description
    /// (ado), and its images as (high-res, normal) pairs: normal (adp), chosen (adq), hover (adr)
    /// and pressed (ads).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CaroselItem
    {
        /// <summary>
        /// The constructor only stores its arguments; the image pairs arrive already converted to
        /// WPF by absImageToWPF through the item helper below.
        /// </summary>
        public CaroselItem(string adm, FSharpList<Tuple<Lang, string>> adn, FSharpList<Tuple<Lang, string>> ado, Tuple<BitmapSource, BitmapSource> adp, Tuple<BitmapSource, BitmapSource> adq, Tuple<BitmapSource, BitmapSource> adr, Tuple<BitmapSource, BitmapSource> ads)
        {
            this.adm = adm;
            this.adn = adn;
            this.ado = ado;
            this.adp = adp;
            this.adq = adq;
            this.adr = adr;
            this.ads = ads;
        }

        public string adm { get; }
        public FSharpList<Tuple<Lang, string>> adn { get; }
        public FSharpList<Tuple<Lang, string>> ado { get; }
        public Tuple<BitmapSource, BitmapSource> adp { get; }
        public Tuple<BitmapSource, BitmapSource> adq { get; }
        public Tuple<BitmapSource, BitmapSource> adr { get; }
        public Tuple<BitmapSource, BitmapSource> ads { get; }
    }

    /// <summary>The result panel's look after an activation: Success or Failure.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed class ActivationResultState
    {
        public static class Tags
        {
            /// <summary>
            /// These values are the numbers the constructor receives, and IsSuccess and IsFailure
            /// compare _tag with 0 and 1 directly, so the three must stay in step.
            /// </summary>
            public const int Success = 0;
            public const int Failure = 1;
        }

        internal readonly int _tag;

        internal ActivationResultState(int _tag) => this._tag = _tag;

        public int Tag => _tag;

        /// <summary>
        /// Success and Failure are each created once and the same instance is returned on every
        /// access; the internal constructor keeps code outside the assembly from making further
        /// tags.
        /// </summary>
        public static ActivationResultState Success { get; } = new ActivationResultState(0);

        public static ActivationResultState Failure { get; } = new ActivationResultState(1);

        public bool IsSuccess => _tag == 0;

        public bool IsFailure => _tag == 1;
    }

    /// <summary>
    /// The Upgrade side window: the WPF UpgradeWindow view, handed to the toolbar as a WPFElement.
    /// Its first screen shows the pro tools (carousel, video, buy and more-info links); the second
    /// takes an activation code, which goes to the view model's Activate.
    /// </summary>
    [Serializable]
    public class UpgradeSideWindow : SideWindow
    {
        internal CreateUpgradeSideWindowParam pars;
        /// <summary>
        /// The single view built here; content wraps this same instance and is what
        /// SideWindowContent hands out.
        /// </summary>
        internal UpgradeWindow upgradeWindow;
        internal CrossPlatformUI.Content content;
        /// <summary>
        /// Index into items of the tool on show, starting at 0, the text tool; as a BehaviorSubject
        /// it replays its latest value to each updater subscribed below.
        /// </summary>
        internal BehaviorSubject<int> carouselIndex;
        /// <summary>
        /// Starts false, so the window is hidden and the video subscription sees it as not shown
        /// until Reset pushes true.
        /// </summary>
        internal BehaviorSubject<bool> visible;
        /// <summary>
        /// Starts at Success, so the result panel has a state before any activation has run.
        /// </summary>
        internal BehaviorSubject<ActivationResultState> activationBoxState;

        public UpgradeSideWindow(CreateUpgradeSideWindowParam pars)
        {
            this.pars = pars;
            upgradeWindow = new UpgradeWindow();
            content = CrossPlatformUI.Content.NewWPFElement(upgradeWindow);
            carouselIndex = new BehaviorSubject<int>(0);
            visible = new BehaviorSubject<bool>(false);
            activationBoxState = new BehaviorSubject<ActivationResultState>(ActivationResultState.Success);

            Images.ImageCache images = pars.images;
            // Local helper that converts each of the four cross-platform bitmaps into a (high-res,
            // normal) pair before building the item.
            CaroselItem item(string video, FSharpList<Tuple<Lang, string>> name, FSharpList<Tuple<Lang, string>> text, CrossPlatformUI.BitmapImage normal, CrossPlatformUI.BitmapImage chosen, CrossPlatformUI.BitmapImage hover, CrossPlatformUI.BitmapImage pressed) =>
                new CaroselItem(video, name, text, absImageToWPF(normal), absImageToWPF(chosen), absImageToWPF(hover), absImageToWPF(pressed));
            // The pro tools, in the toolbar's order, with the videos of their marketing popups.
            FSharpList<CaroselItem> items = ListModule.OfArray(new[]
            {
                item("text", UIStrings.Strings.settings_text, UIStrings.Strings.marketing_text, images.TextButton(), images.TextButtonSelected(), images.TextButtonHover(), images.TextButtonClick()),
                item("line", UIStrings.Strings.settings_line, UIStrings.Strings.marketing_line, images.LineButton(), images.LineButtonSelected(), images.LineButtonHover(), images.LineButtonClick()),
                item("ellipse", UIStrings.Strings.settings_ellipse, UIStrings.Strings.marketing_ellipse, images.EllipseButton(), images.EllipseButtonSelected(), images.EllipseButtonHover(), images.EllipseButtonClick()),
                item("rectangle", UIStrings.Strings.settings_rectangle, UIStrings.Strings.marketing_rectangle, images.SquareButton(), images.SquareButtonSelected(), images.SquareButtonHover(), images.SquareButtonClick()),
                item("arrow", UIStrings.Strings.settings_arrow, UIStrings.Strings.marketing_arrow, images.ArrowButton(), images.ArrowButtonSelected(), images.ArrowButtonHover(), images.ArrowButtonClick()),
                item("whiteboard", UIStrings.Strings.settings_whiteboard, UIStrings.Strings.marketing_whiteboard, images.WhiteboardButton(), images.WhiteboardButtonSelected(), images.WhiteboardButtonHover(), images.WhiteboardButtonClick()),
                item("blackboard", UIStrings.Strings.settings_blackboard, UIStrings.Strings.marketing_blackboard, images.BlackboardButton(), images.BlackboardButtonSelected(), images.BlackboardButtonHover(), images.BlackboardButtonClick())
            });
            UpgradeWindow w = upgradeWindow;
            // Both carousels are built from the same items list and differ only in the last flag,
            // so a change to items shows in both.
            w.carouselPrimaryGrid.Children.Add(UpgradeWindowBuilders.BuildCarousel(this, pars.useHighRes, items, true));
            w.carouselSecondaryGrid.Children.Add(UpgradeWindowBuilders.BuildCarousel(this, pars.useHighRes, items, false));
            // Three dots placed a third of a circle apart, at 0, 120 and 240 degrees.
            foreach (double angleOffset in new[] { 0.0, 120.0, 240.0 })
            {
                w.spinnerCanvas.Children.Add(UpgradeWindowBuilders.CreateSpinnerDot(angleOffset));
            }

            UpgradeWindowBuilders.ActivationInitializer activationInitializer = new UpgradeWindowBuilders.ActivationInitializer { owner = this, viewModel = pars.viewModel, lang = pars.lang, activationBoxState = activationBoxState };
            // The initializer runs on every Loaded event of the view, not only the first one.
            w.Loaded += (sender, e) => activationInitializer.Invoke(e);
            UpgradeWindowBuilders.CarouselNextHandler next = new UpgradeWindowBuilders.CarouselNextHandler { owner = this, items = items };
            // Each tool's video ends by moving the carousel on to the next tool.
            w.textToolVideo.MediaEnded += (sender, e) => next.Invoke(e);
            // Each click creates a fresh opener object and invokes it with the event args; no
            // opener is kept between clicks.
            w.buyNowButtonGrid.MouseLeftButtonUp += (sender, e) => new UpgradeWindowBuilders.PaymentPageOpener().Invoke(e);
            w.clickForMoreInfoTextBlock.MouseLeftButtonUp += (sender, e) => new UpgradeWindowBuilders.ProPageOpener().Invoke(e);
            w.facebookButtonGrid.MouseLeftButtonUp += (sender, e) => new UpgradeWindowBuilders.FacebookPageOpener().Invoke(e);
            w.twitterButtonGrid.MouseLeftButtonUp += (sender, e) => new UpgradeWindowBuilders.TwitterPageOpener().Invoke(e);
            // The cancel slider animates back to the pro tools screen without closing the window.
            w.cancelButtonSliderGrid.MouseLeftButtonUp += (sender, e) => transitionToProScreen(false);

            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.VisibilityUpdater { owner = this }, visible);
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.LocalizedTextUpdater { owner = this }, UIUtilsCrossPlatform.langMap(pars.lang));
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.FontSizeUpdater { owner = this }, pars.lang);
            // combineLatest waits until both the language and carouselIndex have emitted, then
            // reruns the updater when either changes, so switching language or tool rewrites the
            // shown tool's name and description.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.ToolTextUpdater { owner = this, items = items },
                FSharp.Control.Reactive.ObservableModule.combineLatest<Lang, int>(pars.lang, carouselIndex));
            // The video plays only while the window is shown.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.VideoSourceUpdater { owner = this, items = items },
                FSharp.Control.Reactive.ObservableModule.combineLatest<bool, Tuple<bool, int>>(visible,
                    FSharp.Control.Reactive.ObservableModule.combineLatest<bool, int>(pars.useHighRes, carouselIndex)));
            // AlignmentHandler places the panel again each time showOnRight emits.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.AlignmentHandler { owner = this }, pars.showOnRight);
            // Each colour updater follows the state stream of its own element, so hover and press
            // colours change per button.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.BuyNowColorUpdater { owner = this }, UIUtilsWPF.UIElementToButtonsStateObv(w.buyNowButtonGrid));
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.ClickMoreInfoColorUpdater { owner = this }, UIUtilsWPF.UIElementToButtonsStateObv(w.clickForMoreInfoTextBlock));
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.EnterCodeColorUpdater { owner = this }, UIUtilsWPF.UIElementToButtonsStateObv(w.enterActivationCodeButtonTextBlock));
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.FacebookButtonColorUpdater { owner = this }, UIUtilsWPF.UIElementToButtonsStateObv(w.facebookButtonGrid));
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.TwitterButtonColorUpdater { owner = this }, UIUtilsWPF.UIElementToButtonsStateObv(w.twitterButtonGrid));
            // The result text is rewritten when either the activation state or the language lookup
            // changes, after both have emitted once.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.ActivationResultTextUpdater { owner = this },
                FSharp.Control.Reactive.ObservableModule.combineLatest<ActivationResultState, FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>(activationBoxState, UIUtilsCrossPlatform.langMap(pars.lang)));
            // The logo updater gets a picker rather than a flag: for useHighRes true the picker
            // returns Item1 of a pair, the high-res image, and for false Item2, the normal one.
            UIUtilsCrossPlatform.robustSubscribe(new UpgradeWindowBuilders.SocialLogoUpdater { owner = this, images = images },
                FSharp.Control.Reactive.ObservableModule.map<bool, FSharpFunc<Tuple<BitmapSource, BitmapSource>, BitmapSource>>(
                    FSharpFunc<bool, FSharpFunc<Tuple<BitmapSource, BitmapSource>, BitmapSource>>.FromConverter(highRes =>
                        FSharpFunc<Tuple<BitmapSource, BitmapSource>, BitmapSource>.FromConverter(pair => highRes ? pair.Item1 : pair.Item2)),
                    pars.useHighRes));
        }

        /// <summary>
        /// The WPF images of a cross-platform bitmap as (high-res, normal). Both are the WPF
        /// BitmapImages that the image format converter (EpicPenUI.StreamResourceLoader) made.
        /// </summary>
        internal Tuple<BitmapSource, BitmapSource> absImageToWPF(CrossPlatformUI.BitmapImage image) =>
            new Tuple<BitmapSource, BitmapSource>((BitmapSource)image.imageX2, (BitmapSource)image.image);

        /// <summary>
        /// Slides to the activation-code screen (true) or back to the pro tools (false).
        /// </summary>
        internal void transitionToProScreen(bool toCodeEntry)
        {
            // The slide to the code-entry screen is left to VideoSlideAnimationHandler; only the
            // way back is animated in this method.
            if (toCodeEntry)
            {
                new UpgradeWindowBuilders.VideoSlideAnimationHandler { owner = this }.Invoke(null);
                return;
            }
            TranslateTransform translate = (TranslateTransform)upgradeWindow.videoContainerGrid.RenderTransform;
            // Animates X from -320 to 0 over 400 ms with a quadratic ease at both ends; the start
            // is always -320, so if the panel already sits at 0 it jumps left before sliding back.
            translate.BeginAnimation(TranslateTransform.XProperty, new DoubleAnimation(-320.0, 0.0, new Duration(TimeSpan.FromMilliseconds(400.0)))
            {
                EasingFunction = new QuadraticEase { EasingMode = EasingMode.EaseInOut }
            });
        }

        /// <summary>
        /// Shows the window on its first screen, or on the activation-code screen for Some true.
        /// </summary>
        public override void Reset(FSharpOption<object> arg)
        {
            // Passing null to BeginAnimation removes any running or held animation on X; without
            // it a finished slide would keep overriding the value set on the next line.
            TranslateTransform translate = (TranslateTransform)upgradeWindow.videoContainerGrid.RenderTransform;
            translate.BeginAnimation(TranslateTransform.XProperty, null);
            // None and Some false give 0, the first screen; Some true gives -320, the code-entry
            // screen; a Some holding a non-bool throws InvalidCastException.
            translate.X = arg != null && (bool)arg.Value ? -320.0 : 0.0;
            // Pushing true makes the window shown for VisibilityUpdater and for the combined video
            // subscription.
            visible.OnNext(true);
        }

        public override void Dispose() { }

        /// <summary>
        /// Close disposes nothing; the next Reset reuses the same view, subjects and subscriptions.
        /// </summary>
        public override void Close() { visible.OnNext(false); }

        /// <summary>
        /// The same content instance is returned on every call.
        /// </summary>
        public override CrossPlatformUI.Content SideWindowContent => content;

        /// <summary>The panel and the 12 px margins that AlignmentHandler sets each side.</summary>
        public override double GetWidth() => upgradeWindow.alignmentGrid.Width + 24.0;
    }
}
