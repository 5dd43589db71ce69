/*
 * Builds the Help side window from HelpSideWindow.xaml. The constructor measures each button's
 * caption, takes one shared width from those measurements and hands it to the content-width
 * updater, the header-margin updater and each button binding. Captions follow the language, and
 * the content margin follows the side the window is shown on. Reset and Close show and hide the
 * content container, and GetWidth reports currentWidth.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Reactive;
using SideWindows;
using App.AboutDialogs;
using static CrossPlatformUI;

namespace SideWindowsCrossPlatform
{
    /// <summary>
    /// The Help side window: a header and four buttons (tutorial, FAQ, support, licence terms),
    /// each opening its link through the params' openURL. The buttons share the width of the widest
    /// caption.
    /// </summary>
    [Serializable]
    public class HelpSideWindow : SideWindow
    {
        internal CreateHelpSideWindowParam pars;
        internal FSharpFunc<string, Content> getContent;
        internal FSharpFunc<string, Container> getContainer;
        internal Content helpWindow;
        /// <summary>
        /// Starts at 0, so GetWidth returns 0 until something stores a width here.
        /// </summary>
        internal FSharpRef<double> currentWidth = Operators.Ref(0.0);

        public HelpSideWindow(CreateHelpSideWindowParam pars)
        {
            this.pars = pars;
            Layout layout = loadLayout("HelpSideWindow.xaml");
            getContent = layout.getContent;
            getContainer = layout.getContainer;
            helpWindow = layout.root;

            // Each entry is the button container, its caption and the link it opens.
            FSharpList<Tuple<string, string, string>> buttonData = ListModule.OfArray(new[]
            {
                Tuple.Create("tutorialButton", "tutorialTextBlock", "http://helpdesk.example/userguide"),
                Tuple.Create("faqButton", "faqTextBlock", "http://helpdesk.example/faq"),
                Tuple.Create("supportButton", "contactTextBlock", "http://helpdesk.example/support"),
                Tuple.Create("licenceButton", "licenceTextBlock", "http://helpdesk.example/eula")
            });
            // combineLatestSeq emits a list only after every caption's expected size has produced
            // a value, and again on each later change. Empty lists are filtered out before
            // MaxWidthSelector reduces the list to one width.
            IObservable<double> maxWidth = ObservableModule.map(new HelpSideWindowLayout.MaxWidthSelector(), ObservableModule.filter(new HelpSideWindowLayout.IsNotEmptyWidthList(),
                ObservableModule.combineLatestSeq(ListModule.Map(new HelpSideWindowLayout.ExpectedWidthSelector(), ListModule.Map(new HelpSideWindowLayout.ButtonTextBlockSelector { @this = this }, buttonData)))));

            UIUtilsCrossPlatform.robustSubscribe(new HelpSideWindowLayout.ContentWidthUpdater { @this = this, getContainer = getContainer, buttonData = buttonData }, maxWidth);
            // The header margin is recomputed from the nested tuple (showOnRight, (shared width,
            // header text's measured size)) whenever any of the three changes.
            UIUtilsCrossPlatform.robustSubscribe(new HelpSideWindowLayout.HeaderMarginUpdater(getContainer),
                ObservableModule.combineLatest(pars.showOnRight, ObservableModule.combineLatest(maxWidth, getTextBlock("headerTextBlock").expectedSize)));
            // Every button gets the same maxWidth stream, which is what makes the buttons share
            // one width.
            foreach (var b in buttonData)
                HelpSideWindowLayout.BindHelpButton(pars, this, getContainer, maxWidth, b.Item1, b.Item2, b.Item3);
            // Captions are rewritten on each language change.
            UIUtilsCrossPlatform.robustSubscribe(new HelpSideWindowLayout.HelpTextLocalizer { @this = this }, UIUtilsCrossPlatform.langMap(pars.lang));
            // The content margin is reset whenever the window switches sides.
            UIUtilsCrossPlatform.robustSubscribe(new HelpSideWindowLayout.ResetContentMargin { @this = this }, pars.showOnRight);
        }

        /// <summary>
        /// Throws MatchFailureException when the named content is not a text block.
        /// </summary>
        internal TextBlock getTextBlock(string str) =>
            getContent.Invoke(str) is Content.TextBlock tb ? tb.Item2 : throw new MatchFailureException("Windows\\HelpWindow.fs", 40, 33);

        /// <summary>
        /// A button click hides the content before opening its link; each opening shows it again.
        /// </summary>
        public override void Reset(FSharpOption<object> arg) { getContentContainer(helpWindow).visible.OnNext(true); }

        public override void Dispose() { }

        public override void Close() { getContentContainer(helpWindow).visible.OnNext(false); }

        public override Content SideWindowContent => helpWindow;

        public override double GetWidth() => currentWidth.Value;
    }
}
