using System;
using System.Collections.Generic;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Reactive;
using static CrossPlatformUI;
using static UIStrings;
using Rect = DraleRel.InkWindow.Rect;
using DragState = DraleRel.MouseUtils.DragState;

/// <summary>
/// The capture surface's creation function and the helpers its handlers call.
/// </summary>
public static partial class CaptureSurfaceStandard
{
    /// <summary>
    /// The rectangle spanned by two points, whichever corner each one is. For example (300, 50)
    /// and (100, 200) give x 100, y 50, width 200 and height 150.
    /// </summary>
    internal static Rect PointsToRect(Tuple<Point, Point> points)
    {
        Point a = points.Item1;
        Point b = points.Item2;
        return new Rect((int)Math.Min(a.X, b.X), (int)Math.Min(a.Y, b.Y), (int)Math.Abs(b.X - a.X), (int)Math.Abs(b.Y - a.Y));
    }

    /// <summary>
    /// Puts an outline's corners on the rectangle and shows it.
    /// </summary>
    internal static void UpdateSelectionRectangle(Rect rect, StrokeProperties stroke, Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>> points)
    {
        points.Item1.OnNext(new Point(rect.x, rect.y));
        points.Item2.OnNext(new Point(rect.x + rect.width, rect.y + rect.height));
        stroke.visible.OnNext(true);
    }

    /// <summary>
    /// Keeps the outline one screen pixel wide at every UI scale. The corners are left as they are.
    /// </summary>
    internal static void ScaleSelectionRectangle(double scale, StrokeProperties stroke, BehaviorSubject<Point> topLeft, BehaviorSubject<Point> bottomRight)
    {
        stroke.thickness.OnNext(1.0 / scale);
    }

    /// <summary>
    /// Ends a selection: the region that Save and Copy will take (None: none was dragged), whether a
    /// new region may be dragged, and the buttons sliding in from their offset.
    /// </summary>
    internal static void FinishSelection(Container captureButtonsRevealGrid, BehaviorSubject<bool> rectDragable, FSharpRef<FSharpOption<Rect>> currentRect, FSharpFunc<Tuple<Point, Point>, Rect> pointsToRect, FSharpOption<Tuple<Point, Point>> points, bool showInsideRect)
    {
        currentRect.contents = OptionModule.Map(pointsToRect, points);
        rectDragable.OnNext(points != null);
        if (points == null)
        {
            return;
        }
        double top = captureButtonsRevealGrid.margin.Value.Item2;
        captureButtonsRevealGrid.margin.OnNext(new Tuple<double, double, double, double>(0.0, 0.0, 0.0, 0.0));
        captureButtonsRevealGrid.animate.OnNext(FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(captureButtonsRevealGrid, AnimationType.Top, FSharpOption<double>.Some(top), 0.0, null, TimeSpan.FromSeconds(0.2), AnimationEase.NewExpodential(7.0)), FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty));
    }

    internal sealed partial class LocalizeFunc
    {
        /// <summary>
        /// The string in the current language, with no hotkey.
        /// </summary>
        public override Tuple<string, FSharpOption<string>> Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr)
        {
            return new Tuple<string, FSharpOption<string>>(getStr.Invoke(str), null);
        }
    }

    /// <summary>
    /// Builds the capture surface of an ink window from the CaptureSurface.xaml layout. It shows
    /// while the ink is visible and the brush mode is Screenshot (or ScreenCapture); a drag on
    /// captureGrid then selects a region, Save and Copy hand it to release (true: to the
    /// clipboard) and Cancel calls cancel. size gives the window's (height, width); drag the
    /// drags on captureGrid, in its coordinates. Returns the layout: its root goes over the ink.
    /// </summary>
    public static Layout createCaptureSurface(Window window, ViewModel.ToolsViewModel viewModel, BehaviorSubject<bool> screenshotOfRegion, IObservable<Tuple<double, double>> size, IObservable<Tuple<Point, Point, DragState>> drag, FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit> release, FSharpFunc<Unit, Unit> cancel, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        Layout layout = loadLayout("CaptureSurface.xaml");
        FSharpFunc<string, Container> getContainer = layout.getContainer;
        Container captureSurfaceContainer = getContainer.Invoke("captureSurfaceContainer");
        Container captureGrid = getContainer.Invoke("captureGrid");
        Container captureButtonsGrid = getContainer.Invoke("captureButtonsGrid");
        Container captureButtonsRevealGrid = getContainer.Invoke("captureButtonsRevealGrid");
        TextBlock captureDimensionsTopTextBlock = ToolTipSurfaceStandard.getTextBlock(layout.getContent, "captureDimensionsTopTextBlock");
        TextBlock captureDimensionsBottomTextBlock = ToolTipSurfaceStandard.getTextBlock(layout.getContent, "captureDimensionsBottomTextBlock");
        FSharpList<Tuple<StrokeProperties, Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>>>> selectionRectangles = ListModule.OfSeq(SelectionRectangle());
        BehaviorSubject<bool> rectDragable = new BehaviorSubject<bool>(false);
        FSharpRef<FSharpOption<Rect>> currentRect = new FSharpRef<FSharpOption<Rect>>(null);
        FSharpRef<bool> dragInProgress = new FSharpRef<bool>(false);
        FSharpRef<bool> closing = new FSharpRef<bool>(false);
        FSharpFunc<Tuple<Point, Point>, Rect> pointsToRect = new PointsToRectFunc();

        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ResizeHandler(captureSurfaceContainer, captureGrid, getContainer.Invoke("captureGridInner"), getContainer.Invoke("capturePath"), getContainer.Invoke("captureCanvas")), size));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ScaleHandler(selectionRectangles), window.uiScale));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new SaveClickHandler(release, window, selectionRectangles, currentRect), getContainer.Invoke("saveButtonGrid").mouseUp));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new CopyClickHandler(release, window, selectionRectangles, currentRect), getContainer.Invoke("copyButtonGrid").mouseUp));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new CancelClickHandler(cancel, selectionRectangles, dragInProgress, closing), getContainer.Invoke("closeButtonGrid").mouseUp));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new VisibilityHandler(captureSurfaceContainer), ObservableModule.combineLatest(viewModel.InkVisible, viewModel.BrushMode)));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ScreenshotModeHandler(screenshotOfRegion, captureButtonsGrid, captureButtonsRevealGrid, selectionRectangles, rectDragable, currentRect, pointsToRect), ObservableModule.distinctUntilChanged(ObservableModule.map(new IsCaptureModeFunc(), viewModel.BrushMode))));
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new DragHandler(captureSurfaceContainer, captureButtonsGrid, captureButtonsRevealGrid, captureDimensionsTopTextBlock, captureDimensionsBottomTextBlock, selectionRectangles, rectDragable, currentRect, dragInProgress, closing, pointsToRect), ObservableModule.filter(new DragFilter(rectDragable), drag)));
        SetButtonTooltip(getContainer.Invoke("saveButtonGrid"), Localize(viewModel.Lang, Strings.screenshot_save, ""));
        SetButtonTooltip(getContainer.Invoke("copyButtonGrid"), Localize(viewModel.Lang, Strings.screenshot_copytoclipboard, ""));
        SetButtonTooltip(getContainer.Invoke("closeButtonGrid"), Localize(viewModel.Lang, Strings.screenshot_cancel, ""));
        return layout;
    }

    internal static void SetButtonTooltip(Container button, IObservable<Tuple<string, FSharpOption<string>>> tooltip)
    {
        button.tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>>.Some(new Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>(tooltip, ToolbarButtonUtilsCrossPlatform.createTooltipElement(tooltip))));
    }
}
