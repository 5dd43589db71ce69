using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using FSharp.Control.Reactive;
using static ViewModel;

/// <summary>
/// The tool-tip surface's creation function.
/// </summary>
public static partial class ToolTipSurfaceStandard
{
    /// <summary>
    /// Builds the two tool tips of an ink window: the Shift hint shown the first time each shape
    /// tool is picked (ShiftToolTip.xaml), and the notice of the current tool with the Esc hint,
    /// shown on each tool change while the toolbar is hidden (NoToolbarToolTip.xaml).
    /// windowContainer gives the window's size; showTooltipForCurrentTool turns the notice off.
    /// Returns the two roots (Shift hint, notice), to lay over the ink.
    /// </summary>
    public static Tuple<Content, Content> createToolTipSurface(Window window, Container windowContainer, ToolsViewModel viewModel, IObservable<bool> showTooltipForCurrentTool, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        Layout toolTip = loadLayout("ShiftToolTip.xaml");
        Layout noToolbarToolTip = loadLayout("NoToolbarToolTip.xaml");
        Container toolTipContainer = toolTip.getContainer.Invoke("toolTipContainer");
        Container noToolbarToolTipContainer = noToolbarToolTip.getContainer.Invoke("noToolbarToolTipContainer");
        FSharpRef<Guid> fadeOutAnimToken = new FSharpRef<Guid>(Guid.Empty);
        FSharpRef<bool> fadeInOutAnimInProgress = new FSharpRef<bool>(false);
        FSharpRef<Guid> animStartToken = new FSharpRef<Guid>(Guid.Empty);
        FSharpRef<bool> toolTipVisible = new FSharpRef<bool>(false);
        IObservable<BrushMode> brushModeChanges = ObservableModule.distinctUntilChanged(viewModel.BrushMode);
        IObservable<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>> getStr = UIUtilsCrossPlatform.langMap(viewModel.Lang);

        // The Shift hint.
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new SetShiftToolTipText(window, toolTip.getContent), ObservableModule.combineLatest(viewModel.BrushMode, getStr)));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new LayoutShiftToolTip(toolTip.getContainer, toolTipContainer), ObservableModule.combineLatest(windowContainer.height, ObservableModule.combineLatest(windowContainer.width, ObservableModule.combineLatest(ExpectedSize(toolTip.getContent, "postShiftTextBlock"), ObservableModule.combineLatest(ExpectedSize(toolTip.getContent, "shiftTextBlock"), ExpectedSize(toolTip.getContent, "preShiftTextBlock")))))));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ShowShapeToolTipOnce(viewModel.LineToolTipShown, viewModel.EllipseToolTipShown, viewModel.RectangleToolTipShown, viewModel.ArrowToolTipShown, window, toolTipContainer, fadeOutAnimToken, fadeInOutAnimInProgress), ObservableModule.combineLatest(viewModel.InkVisible, brushModeChanges)));

        // The tool notice while the toolbar is hidden: (toolbar visible, (tool, (ink visible, notices on))).
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new SetBrushModeText(noToolbarToolTip.getContent), ObservableModule.combineLatest(viewModel.BrushMode, getStr)));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new SetPressEscText(noToolbarToolTip.getContent), getStr));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new LayoutNoToolbarToolTip(noToolbarToolTip.getContent, noToolbarToolTip.getContainer, noToolbarToolTipContainer), ObservableModule.combineLatest(window.uiScale, ObservableModule.combineLatest(window.width, ObservableModule.combineLatest(ExpectedSize(noToolbarToolTip.getContent, "brushModeTextBlock"), ExpectedSize(noToolbarToolTip.getContent, "pressEscTextBlock"))))));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new PositionNoToolbarToolTip(noToolbarToolTipContainer), windowContainer.height));
        IObservable<Tuple<bool, Tuple<BrushMode, Tuple<bool, bool>>>> notices = ObservableModule.filter(FSharpFunc<Tuple<bool, Tuple<BrushMode, Tuple<bool, bool>>>, bool>.FromConverter(t => !t.Item1 && t.Item2.Item2.Item1 && t.Item2.Item2.Item2), ObservableModule.combineLatest(viewModel.Visible, ObservableModule.combineLatest(brushModeChanges, ObservableModule.combineLatest(viewModel.InkVisible, showTooltipForCurrentTool))));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ShowNoToolbarToolTip(noToolbarToolTipContainer), notices));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new AnimateNoToolbarToolTip(window, windowContainer, noToolbarToolTipContainer, animStartToken, toolTipVisible), ObservableModule.map(FSharpFunc<Tuple<bool, Tuple<BrushMode, Tuple<bool, bool>>>, Tuple<bool, BrushMode>>.FromConverter(t => new Tuple<bool, BrushMode>(t.Item1, t.Item2.Item1)), notices)));
        return new Tuple<Content, Content>(toolTip.root, noToolbarToolTip.root);
    }

    /// <summary>
    /// The measured (width, height) of a named text block, on each change only.
    /// </summary>
    internal static IObservable<Tuple<double, double>> ExpectedSize(FSharpFunc<string, Content> getContent, string name)
    {
        return ObservableModule.distinctUntilChanged(getTextBlock(getContent, name).expectedSize);
    }
}
