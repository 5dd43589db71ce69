/*
 * Builds an about side panel from a loaded layout, fills it with images and link buttons, binds
 * view-model streams to it, and animates its logo and text each time it is shown. The constructor
 * loads the layout and keeps its name-based content and container lookups, which the other methods
 * use to reach elements by identifier. Updaters are then subscribed to the view model, the
 * language map, the upgrade text block's state and mouse-up events, and the show-on-right flag.
 * Each subscription handle is kept in dispList. Close only hides the panel's container, and reset
 * makes it visible again and restarts the fade-in animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using SideWindows;
using FSharp.Control.Reactive;
using App.AboutDialogs;
using static CrossPlatformUI;

namespace SideWindowsCrossPlatform
{
    [Serializable]
    public class AboutSideWindow : SideWindow
    {
        internal CreateAboutSideWindowParam pars;
        /// <summary>
        /// Maps a layout element name to its content; getTextBlock and setUpImages match the result
        /// against the case they need.
        /// </summary>
        internal FSharpFunc<string, Content> getContent;
        /// <summary>
        /// Maps a layout element name to its container, which carries the opacity, animation,
        /// visibility and mouse streams used here.
        /// </summary>
        internal FSharpFunc<string, Container> getContainer;
        internal Content aboutWindow;
        internal Images.ImageCache images;

        /// <summary>
        /// Mutable reference to the subscription handles, newest first, because each handle is
        /// consed onto the head of the list.
        /// </summary>
        internal FSharpRef<FSharpList<IDisposable>> dispList;

        public AboutSideWindow(CreateAboutSideWindowParam pars)
        {
            this.pars = pars;
            // The layout has to be loaded and its lookups stored before setUpImages runs, since
            // that method resolves "logoCanvas_" through getContent.
            Layout layout = loadLayout("AboutSideWindow.xaml");
            getContent = layout.getContent;
            getContainer = layout.getContainer;
            aboutWindow = layout.root;
            images = new Images.ImageCache(pars.imageFormatConverter);
            dispList = Operators.Ref(FSharpList<IDisposable>.Empty);
            setUpImages();

            ViewModel.AboutViewModel vm = pars.viewModel;
            // The first updater's stream nests combineLatest so that debug mode, test mode,
            // licensing status, version and language arrive together; debug mode, test mode and
            // version are wrapped as single-value streams, so later updates come from licensing
            // status or the language map.
            foreach (var dis in new[]
            {
                UIUtilsCrossPlatform.robustSubscribe(new AboutWindowBindings.AboutTextUpdater { window = this },
                    ObservableModule.combineLatest(ObservableModule.single(vm.DebugMode), ObservableModule.combineLatest(ObservableModule.single(vm.TestMode),
                        ObservableModule.combineLatest((IObservable<ViewModel.LicencingStatus>)vm.LicencingStatus, ObservableModule.combineLatest(ObservableModule.single(vm.Version), UIUtilsCrossPlatform.langMap(pars.lang)))))),
                UIUtilsCrossPlatform.robustSubscribe(new AboutWindowBindings.LogoStyleUpdater { window = this }, vm.LicencingStatus),
                UIUtilsCrossPlatform.robustSubscribe(new AboutWindowBindings.UpgradeColorUpdater { window = this }, UIUtilsCrossPlatform.UIElementToButtonsStateObv(getContainer.Invoke("upgradeTextBlock"))),
                UIUtilsCrossPlatform.robustSubscribe(new AboutWindowBindings.MouseClickAdapter(pars.upgradeClicked), getContainer.Invoke("upgradeTextBlock").mouseUp),
                UIUtilsCrossPlatform.robustSubscribe(new AboutWindowBindings.ContentMarginUpdater { window = this }, pars.showOnRight)
            })
                dispList.contents = FSharpList<IDisposable>.Cons(dis, dispList.contents);
        }

        /// <summary>
        /// Throws MatchFailureException when the named content is not a text block.
        /// </summary>
        internal TextBlock getTextBlock(string str) =>
            getContent.Invoke(str) is Content.TextBlock tb ? tb.Item2 : throw new MatchFailureException("Windows\\AboutWindow.fs", 42, 33);

        /// <summary>
        /// The option argument is ignored, so every call performs the same reset.
        /// </summary>
        public override void Reset(FSharpOption<object> arg) => reset();

        public override void Dispose() { }

        /// <summary>
        /// Only hides the container; reset sets it visible again, so the panel can be reopened.
        /// </summary>
        public override void Close() { getContentContainer(aboutWindow).visible.OnNext(false); }

        /// <summary>
        /// The root of the loaded layout serves as the side window's content.
        /// </summary>
        public override Content SideWindowContent => aboutWindow;

        /// <summary>
        /// The panel width is fixed and does not depend on the content.
        /// </summary>
        public override double GetWidth() => 256;

        internal void setUpImages()
        {
            // Throws unless "logoCanvas_" resolves to image content.
            if (getContent.Invoke("logoCanvas_") is Content.Image im)
                im.Item2.OnNext(images.pe);
            else throw new MatchFailureException("Windows\\AboutWindow.fs", 178, 14);

            // Each entry is a button identifier, its link target and two bitmaps, all passed to
            // BindLinkButton.
            foreach (var butInfo in
                            new List<(string, string, BitmapImage, BitmapImage)>
                            {
                            (("facebookButton", "https://www.facebook.com/ExampleVendorPage", images.ph, images.pl)),
                            (("twitterButton", "https://twitter.com/ExampleVendorPage", images.pg, images.pk)),
                            (("epicpenButton", "https://product.example/", images.pi, images.pm)),
                            (("tankButton", "https://vendor.example/", images.pj, images.pn))
                            })
            {
                // The tuple fields are passed in order: button identifier, link target, then the
                // two bitmaps.
                AboutWindowBindings.BindLinkButton(this, butInfo.Item1, butInfo.Item2, butInfo.Item3, butInfo.Item4);
            }
        }

        internal void reset()
        {
            // Visibility is restored first, so a panel hidden by Close shows again before its
            // animation begins.
            getContentContainer(aboutWindow).visible.OnNext(true);

            // These three containers are zeroed together with the logo canvas below, and they get
            // the FadeInDefaults steps in the animation list.
            var logoStuffIdents = ListModule.OfArray(new[] {"textFadeInGrid", "buttonsStackPanel", "logoTypeTextBlock"});

            // Logo and text start fully transparent on every reset, so each showing fades them in
            // from zero and not from the last state.
            foreach (var c in ListModule.Map(getContainer, ListModule.Concat(new[] {ListModule.OfArray(new[]{"logoCanvas_"}), logoStuffIdents})))
                c.opacity.OnNext(0);

            // The whole list, including the steps for the other containers, is pushed through the
            // logo canvas's animate stream as a single message.
            var logoCanvas = getContainer.Invoke("logoCanvas_");
            // Logo opacity goes from 0 and scale from 0.8, both to 1.0, with the same 200 ms and
            // 1200 ms timings. The text containers' FadeInDefaults steps are appended after these
            // in the same list.
            logoCanvas.animate.OnNext(Operators.op_Append(
                ListModule.OfArray(new[] {Tuple.Create(logoCanvas, AnimationType.Opacity, FSharpOption<double>.Some(0), 1.0, FSharpOption<TimeSpan>.Some(TimeSpan.FromMilliseconds(200f * 1.0)), TimeSpan.FromMilliseconds(1200), AnimationEase.Linear),
                                   Tuple.Create(logoCanvas, AnimationType.Scale, FSharpOption<double>.Some(0.8), 1.0, FSharpOption<TimeSpan>.Some(TimeSpan.FromMilliseconds(200f * 1.0)), TimeSpan.FromMilliseconds(1200), AnimationEase.NewExpodential(4.0))}
                ),
                ListModule.Map(new AboutWindowBindings.FadeInDefaults(), ListModule.Map(getContainer, logoStuffIdents))));
        }
    }
}
