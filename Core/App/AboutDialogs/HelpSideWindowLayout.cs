/*
 * Lays out and wires up a help side panel built from reactive UI containers. Captions are
 * localized into named text blocks, button containers and the content panel are sized from one
 * width, and each help button's caption margin, background colour and click action follow
 * observable streams. Most types are F# function objects whose Invoke is called by a subscription
 * or a list map; they reach the window through an @this field or a getContainer lookup by element
 * name. BindHelpButton joins the side flag, a width stream and a caption's expected size into one
 * nested tuple that TextBlockMarginUpdater takes apart.
 */
namespace App.AboutDialogs
{
    using System;
    using System.Collections.Generic;
    using System.Reactive.Subjects;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Control;
    using Microsoft.FSharp.Collections;
    using FSharp.Control.Reactive;
    using ObservableModule = FSharp.Control.Reactive.ObservableModule;
    using static CrossPlatformUI;
    using static UIUtilsCrossPlatform;

    using Lang = ViewModel.Lang;
    using HelpSideWindow = SideWindowsCrossPlatform.HelpSideWindow;
    using CreateHelpSideWindowParam = SideWindows.CreateHelpSideWindowParam;

    internal static partial class HelpSideWindowLayout
    {
        /// <summary>
        /// Adds 24 to the given width, stores it in the window's shared currentWidth cell and
        /// pushes it to the container as Some width. For example, w = 100 gives 124. Each call
        /// overwrites currentWidth, so after a loop over several containers it holds the value from
        /// the last call.
        /// </summary>
        internal static void SetContainerWidth(HelpSideWindow @this, double w, Container c)
        {
            HelpSideWindow win = @this;
            win.currentWidth.contents = w + 24;
            c.width.OnNext(FSharpOption<double>.Some(win.currentWidth.Value));
        }

        /// <summary>
        /// buttonName names the button container, textBlockName the text block, and url the
        /// help item to open on click.
        /// </summary>
        internal static void BindHelpButton(CreateHelpSideWindowParam pars, HelpSideWindow @this, FSharpFunc<string, Container> getContainer, IObservable<double> maxWidth, string buttonName, string textBlockName, string url)
        {
            HelpSideWindow win = @this;
            TextBlock t = win.getTextBlock(textBlockName);
            Container tbContainer = getContainer.Invoke(textBlockName);
            // The nested combineLatest yields (showOnRight, (value from maxWidth, expectedSize)).
            // It emits only after all three sources have produced a value, and then again on any
            // change, so the caption margin tracks side, widest width and text size together.
            robustSubscribe<Tuple<bool, Tuple<double, Tuple<double, double>>>>(new TextBlockMarginUpdater(tbContainer), ObservableModule.combineLatest<bool, Tuple<double, Tuple<double, double>>>(pars.showOnRight, ObservableModule.combineLatest<double, Tuple<double, double>>(maxWidth, t.expectedSize)));
            // Button state is taken from the button's own container, while the caption margin
            // above comes from the text block's container; both are found by name through
            // getContainer.
            BehaviorSubject<ButtonState> state = UIElementToButtonsStateObv(getContainer.Invoke(buttonName));
            FSharpFunc<ButtonState, Unit> onStateChanged = new ButtonBackgroundUpdater(getContainer, buttonName);
            CommonExtensions.AddToObservable<ButtonState>(state, onStateChanged);
            // The click action runs on mouse up of the button container, not on mouse down.
            robustSubscribe<MouseArgs>(new HelpCloseHandler(pars, url, win), getContainer.Invoke(buttonName).mouseUp);
        }

        [Serializable]
        internal sealed class HelpTextLocalizer : FSharpFunc<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Unit>
        {
            public HelpSideWindow @this;
            /// <summary>
            /// getStr resolves a list of (Lang, string) pairs to one string. Each call pushes all
            /// five captions, so calling it again with another lookup refreshes every caption.
            /// Returning null is how F# unit is represented.
            /// </summary>
            public override Unit Invoke(FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getStr)
            {
                string tmp0 = getStr.Invoke(UIStrings.Strings.menu_help);
                @this.getTextBlock("headerTextBlock").text.OnNext(tmp0);

                tmp0 = getStr.Invoke(UIStrings.Strings.help_tutorial);
                @this.getTextBlock("tutorialTextBlock").text.OnNext(tmp0);

                tmp0 = getStr.Invoke(UIStrings.Strings.help_faq);
                @this.getTextBlock("faqTextBlock").text.OnNext(tmp0);

                tmp0 = getStr.Invoke(UIStrings.Strings.help_contactsupport);
                @this.getTextBlock("contactTextBlock").text.OnNext(tmp0);

                tmp0 = getStr.Invoke(UIStrings.Strings.help_licenceterms);
                @this.getTextBlock("licenceTextBlock").text.OnNext(tmp0);
                return null;
            }
        }

        [Serializable]
        internal sealed class ResetContentMargin : FSharpFunc<bool, Unit>
        {
            public HelpSideWindow @this;
            /// <summary>
            /// The showOnRight flag is ignored: the content margin is set to 12 on the left and on
            /// the right whichever side the panel is shown on.
            /// </summary>
            public override Unit Invoke(bool showOnRight)
            {
                Container marginC = CrossPlatformUI.getContentContainer(@this.helpWindow);
                marginC.margin.OnNext(new Tuple<double, double, double, double>(12, 0, 12, 0));
                return null;
            }
        }

        [Serializable]
        internal sealed class IsNotEmptyWidthList : FSharpFunc<IList<double>, bool>
        {
            internal IsNotEmptyWidthList()
            {
            }

            /// <summary>
            /// True for any list with at least one width. It can filter out empty lists before a
            /// maximum is taken, because Enumerable.Max throws InvalidOperationException on an
            /// empty sequence.
            /// </summary>
            public override bool Invoke(IList<double> x)
                => !SeqModule.IsEmpty(x);
        }

        [Serializable]
        internal sealed class MaxWidthSelector : FSharpFunc<IList<double>, double>
        {
            /// <summary>
            /// The widest of the button captions; every button takes this width.
            /// </summary>
            public override double Invoke(IList<double> x)
                => System.Linq.Enumerable.Max(x);
        }

        [Serializable]
        internal sealed class FirstItemSelector : FSharpFunc<Tuple<double, double>, double>
        {
            internal FirstItemSelector()
            {
            }

            /// <summary>
            /// The expected size arrives as a pair, and only its first item, the width, is kept.
            /// </summary>
            public override double Invoke(Tuple<double, double> tupledArg)
            {
                double x = tupledArg.Item1;
                double y = tupledArg.Item2;
                return x;
            }
        }

        [Serializable]
        internal sealed class ExpectedWidthSelector : FSharpFunc<TextBlock, IObservable<double>>
        {
            internal ExpectedWidthSelector()
            {
            }

            public override IObservable<double> Invoke(TextBlock t)
            {
                BehaviorSubject<Tuple<double, double>> expectedSize = t.expectedSize;
                // Because expectedSize is a BehaviorSubject, a subscriber to this mapped stream
                // gets the current width at once and then every later change.
                return ObservableModule.map<Tuple<double, double>, double>(new FirstItemSelector(), expectedSize);
            }
        }

        [Serializable]
        internal sealed class ButtonTextBlockSelector : FSharpFunc<Tuple<string, string, string>, TextBlock>
        {
            public HelpSideWindow @this;
            /// <summary>
            /// The triple is read as (name, tbName, btName), and only tbName is used for the
            /// lookup. Any content under that name that is not a text block ends in
            /// MatchFailureException, so every entry's second item must name a text block.
            /// </summary>
            public override TextBlock Invoke(Tuple<string, string, string> tupledArg)
            {
                string name = tupledArg.Item1;
                string tbName = tupledArg.Item2;
                string btName = tupledArg.Item3;
                Content content = @this.getContent.Invoke(tbName);
                if (content.IsTextBlock)
                {
                    return ((Content.TextBlock)content).Item2;
                }
                throw new MatchFailureException("\\\\buildhost.example\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\Windows\\HelpWindow.fs", 66, 46);
            }
        }

        [Serializable]
        internal sealed class HeaderMarginUpdater : FSharpFunc<Tuple<bool, Tuple<double, Tuple<double, double>>>, Unit>
        {
            public FSharpFunc<string, Container> getContainer;
            internal HeaderMarginUpdater(FSharpFunc<string, Container> getContainer)
            {
                this.getContainer = getContainer;
            }
            /// <summary>
            /// The tuple has the same shape as in BindHelpButton. Here w is Item2.Item1 and
            /// maxWidth is Item2.Item2.Item1. On the left side, offset = w + 6 - maxWidth. For
            /// example, w = 120 and maxWidth = 80 give an offset of 46 and a left margin of 52. On
            /// the right side, the left margin is 6.
            /// </summary>
            public override Unit Invoke(Tuple<bool, Tuple<double, Tuple<double, double>>> tupledArg)
            {
                bool showOnRight = tupledArg.Item1;
                Tuple<double, Tuple<double, double>> sizes = tupledArg.Item2;
                double maxWidth = sizes.Item2.Item1;
                double w = sizes.Item1;
                double offset;
                if (showOnRight)
                {
                    offset = 0;
                }
                else
                {
                    offset = ((w + 6) - maxWidth);
                }
                getContainer.Invoke("headerTextBlock").margin.OnNext(new Tuple<double, double, double, double>(offset + 6, 0, 0, 0));
                return null;
            }
        }

        [Serializable]
        internal sealed class ButtonContainerSelector : FSharpFunc<Tuple<string, string, string>, Container>
        {
            public FSharpFunc<string, Container> getContainer;
            internal ButtonContainerSelector(FSharpFunc<string, Container> getContainer)
            {
                this.getContainer = getContainer;
            }
            /// <summary>
            /// Only the first item of the triple, the button container's name, is used.
            /// </summary>
            public override Container Invoke(Tuple<string, string, string> tupledArg)
            {
                string name = tupledArg.Item1;
                string tbName = tupledArg.Item2;
                string btName = tupledArg.Item3;
                return getContainer.Invoke(name);
            }
        }

        [Serializable]
        internal sealed class ContentWidthUpdater : FSharpFunc<double, Unit>
        {
            public HelpSideWindow @this;
            public FSharpFunc<string, Container> getContainer;
            public FSharpList<Tuple<string, string, string>> buttonData;
            public override Unit Invoke(double w)
            {
                FSharpList<Container> containers = ListModule.Map<Tuple<string, string, string>, Container>(new ButtonContainerSelector(getContainer), buttonData);
                FSharpList<Container> list = containers;
                FSharpList<Container> tail = list.TailOrNull;
                // Walks the F# list cell by cell: a cell whose TailOrNull is null is the empty
                // end, so every real element is visited and an empty buttonData skips the loop.
                while (tail != null)
                {
                    Container x = list.HeadOrDefault;
                    SetContainerWidth(@this, w, x);
                    list = tail;
                    tail = list.TailOrNull;
                }
                // The content stack panel is set 2 wider than each button. For w = 100, the
                // buttons get 124 and the panel gets 126.
                getContainer.Invoke("contentStackPanel").width.OnNext(FSharpOption<double>.Some(w + 26));
                return null;
            }
        }

        [Serializable]
        internal sealed class TextBlockMarginUpdater : FSharpFunc<Tuple<bool, Tuple<double, Tuple<double, double>>>, Unit>
        {
            public Container tbContainer;
            internal TextBlockMarginUpdater(Container tbContainer)
            {
                this.tbContainer = tbContainer;
            }
            /// <summary>
            /// With the tuple from BindHelpButton, w is the value from the maxWidth stream and
            /// maxWidth is this caption's own expected width. On the left side, the offset is their
            /// difference, so captions line up on the right: a widest width of 120 and a caption of
            /// 80 give offset 40 and a left margin of 52. On the right side, the margin is 12.
            /// </summary>
            public override Unit Invoke(Tuple<bool, Tuple<double, Tuple<double, double>>> tupledArg)
            {
                bool showOnRight = tupledArg.Item1;
                Tuple<double, Tuple<double, double>> sizes = tupledArg.Item2;
                double maxWidth = sizes.Item2.Item1;
                double w = sizes.Item1;
                double offset;
                if (showOnRight)
                {
                    offset = 0;
                }
                else
                {
                    offset = (w - maxWidth);
                }
                tbContainer.margin.OnNext(new Tuple<double, double, double, double>(offset + 12, 0, 0, 0));
                return null;
            }
        }

        [Serializable]
        internal sealed class ButtonBackgroundUpdater : FSharpFunc<ButtonState, Unit>
        {
            public FSharpFunc<string, Container> getContainer;
            public string buttonName;
            internal ButtonBackgroundUpdater(FSharpFunc<string, Container> getContainer, string buttonName)
            {
                this.getContainer = getContainer;
                this.buttonName = buttonName;
            }
            public override Unit Invoke(ButtonState state)
            {
                // The union case with tag 1 gets gray, and every other case gets cyan.
                getContainer.Invoke(buttonName).background.OnNext(FSharpOption<Color>.Some((state.Tag == 1 ? UIColors.gray : UIColors.cyan)));
                return null;
            }
        }

        [Serializable]
        internal sealed class HelpCloseHandler : FSharpFunc<MouseArgs, Unit>
        {
            public CreateHelpSideWindowParam pars;
            public string url;
            public HelpSideWindow @this;
            internal HelpCloseHandler(CreateHelpSideWindowParam pars, string url, HelpSideWindow @this)
            {
                this.pars = pars;
                this.url = url;
                this.@this = @this;
            }
            /// <summary>
            /// The panel content is hidden before openURL runs, and its result becomes this handler's
            /// result.
            /// </summary>
            public override Unit Invoke(MouseArgs args)
            {
                CrossPlatformUI.getContentContainer(@this.helpWindow).visible.OnNext(false);
                // url identifies the help item passed on to openURL.
                return pars.openURL.Invoke(url);
            }
        }
    }
}
