/*
 * Closures that keep an about side window's text, colours, images and visibility in step with
 * licence, version and button state, each by pushing values into the window's
 * BehaviorSubject-backed elements looked up by name. Several closures hold the same
 * AboutSideWindow in @this and reach shared settings through @this.pars. ElementHookupHandler
 * wires a named element so that its mouse-up runs OpenUrlHandler and its hover state drives
 * ButtonImageUpdater, prepending each subscription to @this.dispList. FadeInAnimationFactory and
 * HideElementHandler build an opacity fade-in and reset opacity to zero. Each Invoke returns null,
 * which is how F# represents unit.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Reactive;

namespace AboutWindowHandlers
{
    internal static partial class AboutWindowClosures
    {
        internal sealed class AboutTextUpdater : FSharpFunc<Tuple<bool, Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>>>, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;

            public override Unit Invoke(Tuple<bool, Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>>> tupledArg)
            {
                // The nested tuple is unpacked by walking Item2 down one level per field, so the
                // field order here must match the tuple type exactly.
                bool isDebug = tupledArg.Item1;
                bool isTest = tupledArg.Item2.Item1;
                ViewModel.LicencingStatus licencing = tupledArg.Item2.Item2.Item1;
                Tuple<int, int, int> version = tupledArg.Item2.Item2.Item2.Item1;
                FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> textManager = tupledArg.Item2.Item2.Item2.Item2;

                @this.getTextBlock("headerTextBlock").text.OnNext(textManager.Invoke(UIStrings.Strings.menu_about));

                BehaviorSubject<string> versionText = @this.getTextBlock("versionTextBlock").text;
                List<string> versionParts = new List<string>();
                // Version numbers are formatted after the localized label. For example, version
                // (2, 5, 1) in test mode, not debug, gives the label, then " 2.5.1", then the
                // first seven characters of GitSHA, then "TEST MODE", all joined by " - ".
                versionParts.Add(string.Format("{0} {1}.{2}.{3}", textManager.Invoke(UIStrings.Strings.about_version), version.Item1, version.Item2, version.Item3));
                if (isTest)
                {
                    // Substring(0, 7) needs GitSHA to hold at least seven characters; a shorter
                    // value throws ArgumentOutOfRangeException.
                    versionParts.Add(@this.pars.rd.GitSHA.Substring(0, 7));
                }
                if (isTest)
                {
                    versionParts.Add("TEST MODE");
                }
                if (isDebug)
                {
                    versionParts.Add("DEBUG MODE");
                }
                // Parts appear in the order they were added, so the version string always comes
                // first and the mode markers follow it.
                versionText.OnNext(string.Join(" - ", versionParts));

                BehaviorSubject<string> copyrightText = @this.getTextBlock("CodeByRun").text;
                FSharpOption<DateTime> buildDate = @this.pars.rd.BuildDate;
                int year = buildDate == null ? 2019 : buildDate.Value.Year;
                copyrightText.OnNext(string.Format("©{0} Contoso Software", year));

                @this.getTextBlock("licencedToTextBlock").text.OnNext(textManager.Invoke(UIStrings.Strings.about_licencedto));
                @this.getTextBlock("upgradeTextBlock").text.OnNext(textManager.Invoke(UIStrings.Strings.about_formoretools));

                string licenceTypeText;
                // Licenced statuses map Acedemic and Business to their own strings and every other
                // licence type to the personal-licence string. Any status that is not Licenced
                // shows the personal-use-only text instead.
                if (licencing is ViewModel.LicencingStatus.Licenced licenced)
                {
                    switch (licenced.Item.licenceType.Tag)
                    {
                        case ViewModel.LicenceType.Tags.Acedemic:
                            licenceTypeText = textManager.Invoke(UIStrings.Strings.about_acedemiclicence);
                            break;
                        case ViewModel.LicenceType.Tags.Business:
                            licenceTypeText = textManager.Invoke(UIStrings.Strings.about_businesslicence);
                            break;
                        default:
                            licenceTypeText = textManager.Invoke(UIStrings.Strings.about_personallicence);
                            break;
                    }
                }
                else
                {
                    licenceTypeText = textManager.Invoke(UIStrings.Strings.about_forpersonaluseonly);
                }
                @this.getTextBlock("licenceTypeTextBlock").text.OnNext(licenceTypeText);

                // Unlicensed statuses push an empty name. LogoLicenceUpdater hides this block in
                // that case.
                string licenceeName = licencing is ViewModel.LicencingStatus.Licenced named ? named.Item.licenceeName : "";
                @this.getTextBlock("LicenceeNameTextBlock").text.OnNext(licenceeName);
                return null;
            }
        }

        /// <summary>
        /// Sets the logo's word, its colour and which licence rows are visible, all from the
        /// licence status alone.
        /// </summary>
        internal sealed class LogoLicenceUpdater : FSharpFunc<ViewModel.LicencingStatus, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;

            public override Unit Invoke(ViewModel.LicencingStatus status)
            {
                BehaviorSubject<string> logoText = @this.getTextBlock("logoTypeTextBlock").text;
                string logoType;
                // Personal and Business licences show "pro" and any other licensed type shows
                // "edu". With no licence the logo reads "basic".
                if (status is ViewModel.LicencingStatus.Licenced licenced)
                {
                    switch (licenced.Item.licenceType.Tag)
                    {
                        case ViewModel.LicenceType.Tags.Personal:
                        case ViewModel.LicenceType.Tags.Business:
                            logoType = "pro";
                            break;
                        default:
                            logoType = "edu";
                            break;
                    }
                }
                else
                {
                    logoType = "basic";
                }
                logoText.OnNext(logoType);

                BehaviorSubject<CrossPlatformUI.Color> logoColor = @this.getTextBlock("logoTypeTextBlock").color;
                CrossPlatformUI.Color color;
                // Colour follows the same split as the logo word: cyan for pro, magenta for edu,
                // and the fixed four-byte colour below for basic.
                if (status is ViewModel.LicencingStatus.Licenced coloured)
                {
                    switch (coloured.Item.licenceType.Tag)
                    {
                        case ViewModel.LicenceType.Tags.Personal:
                        case ViewModel.LicenceType.Tags.Business:
                            color = UIUtilsCrossPlatform.UIColors.cyan;
                            break;
                        default:
                            color = UIUtilsCrossPlatform.UIColors.magenta;
                            break;
                    }
                }
                else
                {
                    color = new CrossPlatformUI.Color((byte)255, (byte)162, (byte)170, (byte)175);
                }
                logoColor.OnNext(color);

                // When licensed, the licensed-to label and licensee name are visible unless
                // pars.rm is true, and the upgrade block is hidden. Otherwise the two licence rows
                // are hidden and the upgrade block is shown unless pars.rm is true.
                if (status is ViewModel.LicencingStatus.Licenced)
                {
                    @this.getContainer.Invoke("licencedToTextBlock").visible.OnNext(!@this.pars.rm);
                    @this.getContainer.Invoke("LicenceeNameTextBlock").visible.OnNext(!@this.pars.rm);
                    @this.getContainer.Invoke("upgradeTextBlock").visible.OnNext(false);
                    return null;
                }
                @this.getContainer.Invoke("licencedToTextBlock").visible.OnNext(false);
                @this.getContainer.Invoke("LicenceeNameTextBlock").visible.OnNext(false);
                @this.getContainer.Invoke("upgradeTextBlock").visible.OnNext(!@this.pars.rm);
                return null;
            }
        }

        /// <summary>
        /// Colours the upgrade text by pointer state: magenta on Hover, gray while Pressed, and
        /// cyan for every other state.
        /// </summary>
        internal sealed class UpgradeColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;

            public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
            {
                BehaviorSubject<CrossPlatformUI.Color> upgradeColor = @this.getTextBlock("upgradeTextBlock").color;
                CrossPlatformUI.Color color;
                switch (state.Tag)
                {
                    case UIUtilsCrossPlatform.ButtonState.Tags.Hover:
                        color = UIUtilsCrossPlatform.UIColors.magenta;
                        break;
                    case UIUtilsCrossPlatform.ButtonState.Tags.Pressed:
                        color = UIUtilsCrossPlatform.UIColors.gray;
                        break;
                    default:
                        color = UIUtilsCrossPlatform.UIColors.cyan;
                        break;
                }
                upgradeColor.OnNext(color);
                return null;
            }
        }

        /// <summary>
        /// A mouse handler that does nothing, for places that need a handler value but no action.
        /// </summary>
        internal sealed class IgnoreMouseHandler : FSharpFunc<CrossPlatformUI.MouseArgs, Unit>
        {
            internal IgnoreMouseHandler()
            {
            }

            public override Unit Invoke(CrossPlatformUI.MouseArgs _arg1)
            {
                return null;
            }
        }

        /// <summary>
        /// Runs func1 on the mouse arguments, then feeds its unit result to func2, so func2 runs
        /// after func1 on every event.
        /// </summary>
        internal sealed class ComposedMouseHandler : FSharpFunc<CrossPlatformUI.MouseArgs, Unit>
        {
            public FSharpFunc<CrossPlatformUI.MouseArgs, Unit> func1;
            public FSharpFunc<Unit, Unit> func2;

            internal ComposedMouseHandler(FSharpFunc<CrossPlatformUI.MouseArgs, Unit> func1, FSharpFunc<Unit, Unit> func2)
            {
                this.func1 = func1;
                this.func2 = func2;
            }

            public override Unit Invoke(CrossPlatformUI.MouseArgs x)
            {
                return func2.Invoke(func1.Invoke(x));
            }
        }

        /// <summary>
        /// Pushes the same margin tuple (12, 0, 12, 0) to the about window's content container on
        /// every call, whatever the flag.
        /// </summary>
        internal sealed class ContentMarginUpdater : FSharpFunc<bool, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;

            public override Unit Invoke(bool showOnRight)
            {
                CrossPlatformUI.getContentContainer(@this.aboutWindow).margin.OnNext(new Tuple<double, double, double, double>(12d, 0d, 12d, 0d));
                return null;
            }
        }

        internal sealed partial class OpenUrlHandler : FSharpFunc<CrossPlatformUI.MouseArgs, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;
            public string url;

            /// <summary>
            /// Ignores the mouse arguments and passes the stored url to pars.rk.
            /// </summary>
            public override Unit Invoke(CrossPlatformUI.MouseArgs _arg2)
            {
                @this.pars.rk.Invoke(url);
                return null;
            }
        }

        internal sealed partial class ButtonImageUpdater : FSharpFunc<Tuple<bool, UIUtilsCrossPlatform.ButtonState>, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;
            public CrossPlatformUI.BitmapImage DefaultImage;
            public CrossPlatformUI.BitmapImage HoverImage;
            public string elemName;

            /// <summary>
            /// Swaps the named element's bitmap: HoverImage while the state is Hover, DefaultImage
            /// in every other state. The choice reads only the button state from the tuple.
            /// </summary>
            public override Unit Invoke(Tuple<bool, UIUtilsCrossPlatform.ButtonState> tupledArg)
            {
                UIUtilsCrossPlatform.ButtonState state = tupledArg.Item2;
                CrossPlatformUI.Content buttonImage = @this.getContent.Invoke(elemName);
                // Only Image content has a bitmap subject to update; any other content kind for
                // elemName raises MatchFailureException.
                if (buttonImage is CrossPlatformUI.Content.Image image)
                {
                    BehaviorSubject<CrossPlatformUI.BitmapImage> source = image.Item2;
                    source.OnNext(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Hover ? HoverImage : DefaultImage);
                    return null;
                }
                throw new MatchFailureException("Windows\\AboutWindow.fs", 199, 23);
            }
        }

        /// <summary>
        /// Turns one (element name, url, default image, hover image) tuple into a clickable link
        /// button. Its two subscriptions stay alive until something disposes the entries in
        /// dispList.
        /// </summary>
        internal sealed class ElementHookupHandler : FSharpFunc<Tuple<string, string, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>, Unit>
        {
            public SideWindowsCrossPlatform.AboutSideWindow @this;

            public override Unit Invoke(Tuple<string, string, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage> tupledArg)
            {
                string elemName = tupledArg.Item1;
                string url = tupledArg.Item2;
                CrossPlatformUI.BitmapImage defaultImage = tupledArg.Item3;
                CrossPlatformUI.BitmapImage hoverImage = tupledArg.Item4;

                CrossPlatformUI.Container container = @this.getContainer.Invoke(elemName);
                // The hand cursor signals that the element can be clicked.
                container.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));

                // Mouse-up, not mouse-down, opens the url. robustSubscribe returns the
                // subscription's IDisposable.
                IDisposable clickSubscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.MouseArgs>(new OpenUrlHandler(@this, url), container.mouseUp);
                // Prepending to the shared dispList keeps every subscription reachable so it can
                // be disposed later. Reading and writing Value in two steps assumes no other code
                // changes the list between them.
                @this.dispList.Value = FSharpList<IDisposable>.Cons(clickSubscription, @this.dispList.Value);

                ButtonImageUpdater imageUpdater = new ButtonImageUpdater(@this, defaultImage, hoverImage, elemName);
                BehaviorSubject<UIUtilsCrossPlatform.ButtonState> buttonStates = UIUtilsCrossPlatform.UIElementToButtonsStateObv(container);
                IObservable<bool> enabledStates = @this.pars.rg;
                // combineLatest emits only after both pars.rg and the button-state subject have
                // produced a value. From then on, any change in either source re-runs the image
                // updater with the latest pair.
                IDisposable stateSubscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>(imageUpdater, ObservableModule.combineLatest<bool, UIUtilsCrossPlatform.ButtonState>(enabledStates, buttonStates));
                @this.dispList.Value = FSharpList<IDisposable>.Cons(stateSubscription, @this.dispList.Value);
                return null;
            }
        }

        /// <summary>
        /// Sets a container's opacity to 0. This matches the starting value that
        /// FadeInAnimationFactory gives its opacity animation.
        /// </summary>
        internal sealed class HideElementHandler : FSharpFunc<CrossPlatformUI.Container, Unit>
        {
            internal HideElementHandler()
            {
            }

            public override Unit Invoke(CrossPlatformUI.Container elem)
            {
                elem.opacity.OnNext(0d);
                return null;
            }
        }

        /// <summary>
        /// Builds, for each container, a tuple that pairs it with a linear opacity animation, with
        /// its delay and duration scaled by animScale.
        /// </summary>
        internal sealed class FadeInAnimationFactory : FSharpFunc<CrossPlatformUI.Container, Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>
        {
            public int initDelay;
            public int animScale;

            internal FadeInAnimationFactory(int initDelay, int animScale)
            {
                this.initDelay = initDelay;
                this.animScale = animScale;
            }

            public override Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase> Invoke(CrossPlatformUI.Container elem)
            {
                // The delay is (initDelay + 800) × animScale milliseconds and the duration is 1000
                // × animScale milliseconds. For example, initDelay 200 and animScale 1 give a 1000
                // ms delay and a 1000 ms fade; animScale 0 gives a zero delay and a zero-length
                // fade.
                return new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(
                    elem,
                    CrossPlatformUI.AnimationType.Opacity,
                    FSharpOption<double>.Some(0d),
                    1d,
                    FSharpOption<TimeSpan>.Some(TimeSpan.FromMilliseconds((double)(initDelay + 800) * (double)animScale)),
                    new TimeSpan(0, 0, 0, 0, 1000 * animScale),
                    CrossPlatformUI.AnimationEase.Linear);
            }
        }
    }
}
