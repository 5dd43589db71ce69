using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using Utils = UIUtilsCrossPlatform;
using Rect = DraleRel.InkWindow.Rect;
using DragState = DraleRel.MouseUtils.DragState;
using BrushMode = ViewModel.BrushMode;

/// <summary>
/// The part of the ink window's composition that every platform's ink window shares: the
/// surfaces laid over the ink.
/// </summary>
public static partial class InkWindowStandard
{
    /// <summary>
    /// Builds the capture surface and the tool tips of one ink window, for its LoadWindowParams.
    /// Save and Copy hand the selected region to pars.takeScreenshot (through takeScreenshot, in
    /// screen coordinates from window.left and window.top) and bring back the previous brush mode;
    /// Cancel brings it back. size gives the window's (height, width); drag the drags on the
    /// capture surface's captureGrid. Returns the capture surface's layout and the two tool tips'
    /// roots (Shift hint, tool notice).
    /// </summary>
    public static Tuple<Layout, Content, Content> createSurfaces<StrokeItem, TextItem>(DraleRel.InkWindow.LoadWindowParams<StrokeItem, TextItem> pars, Window window, IObservable<Tuple<double, double>> size, IObservable<Tuple<Point, Point, DragState>> drag, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        FSharpRef<BrushMode> previousBrushMode = new FSharpRef<BrushMode>(pars.viewModel.BrushMode.Value);
        FSharpRef<BrushMode> curBrushMode = new FSharpRef<BrushMode>(pars.viewModel.BrushMode.Value);
        addToDispList.Invoke(Utils.subscribeOnThread(trackBrushMode(previousBrushMode, curBrushMode), pars.viewModel.BrushMode));
        // The start-up enters Screenshot mode only to take a region (ScreenshotOfRegion on), so
        // here that mode always means a region.
        Layout captureSurface = CaptureSurfaceStandard.createCaptureSurface(window, pars.viewModel, new BehaviorSubject<bool>(true), size, drag, takeScreenshot(pars, window, previousBrushMode), restoreBrushMode(pars, previousBrushMode), addToDispList);
        // The capture surface's container spans the window.
        Tuple<Content, Content> toolTips = ToolTipSurfaceStandard.createToolTipSurface(window, captureSurface.getContainer.Invoke("captureSurfaceContainer"), pars.viewModel, pars.showTooltipForCurrentTool, addToDispList);
        return new Tuple<Layout, Content, Content>(captureSurface, toolTips.Item1, toolTips.Item2);
    }

    /// <summary>
    /// Joins the shapes surface of one ink window to its LoadWindowParams: a drag (drag, in the ink
    /// canvas's coordinates) that ends while a shape tool is chosen draws the shape into the ink
    /// canvas (inkCanvasController) through drawShape, with the thickness penSizeToWidth gives the
    /// pen size, and the canvas's strokes become a new undo state (pars.newInkUndoState).
    /// </summary>
    public static void createShapesSurface<StrokeItem, TextItem>(DraleRel.InkWindow.LoadWindowParams<StrokeItem, TextItem> pars, InkSurfaceStandard.InkSurfaceController<StrokeItem> inkCanvasController, IObservable<Tuple<Point, Point, DragState>> drag, FSharpFunc<ViewModel.PenSize, double> penSizeToWidth, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        ShapesSurfaceStandard.createShapesSurface(pars.viewModel, drag, penSizeToWidth, drawShape(newStrokeUndo(pars.newInkUndoState), inkCanvasController, circlePoints), addToDispList);
    }

    /// <summary>
    /// The unit circle as 73 points, one every 5 degrees, the last repeating the first so that
    /// an ellipse drawn through them is closed.
    /// </summary>
    internal static readonly Point[] circlePoints = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, 73), i => new Point(Math.Cos(i * Math.PI / 36.0), Math.Sin(i * Math.PI / 36.0))));

    /// <summary>
    /// Maps a point on the unit circle onto the ellipse with the centre and radii. Example:
    /// unitPoint (0.5, -1), radiusX 10, radiusY 4 and center (100, 50) give (105, 46).
    /// </summary>
    internal static Point calculateScreenPosition(double radiusX, double radiusY, Point center, Point unitPoint)
    {
        return new Point(unitPoint.X * radiusX + center.X, unitPoint.Y * radiusY + center.Y);
    }

    /// <summary>
    /// The surfaces' window state for a platform ink window that is not itself a CrossPlatformUI
    /// window: its place on the screen and its UI scale; the platform runs what is pushed on
    /// dispatch.
    /// </summary>
    public static Window surfaceWindow(double left, double top, BehaviorSubject<double> uiScale, string title)
    {
        return new Window(new System.Reactive.Subjects.Subject<Unit>(), new BehaviorSubject<TopMostMode>(TopMostMode.NotTopMost), new BehaviorSubject<bool>(false),
            new BehaviorSubject<double>(top), new BehaviorSubject<double>(left), new BehaviorSubject<double>(0.0), new BehaviorSubject<double>(0.0),
            new BehaviorSubject<double>(0.0), new BehaviorSubject<double>(0.0), uiScale, new BehaviorSubject<double>(uiScale.Value),
            new BehaviorSubject<FSharpOption<Rectangle>>(null), new System.Reactive.Subjects.Subject<Unit>(), new System.Reactive.Subjects.Subject<Unit>(), new System.Reactive.Subjects.Subject<Unit>(),
            new System.Reactive.Subjects.Subject<FSharpFunc<Unit, Unit>>(), new BehaviorSubject<bool>(false), new BehaviorSubject<bool>(true),
            new BehaviorSubject<Tuple<int, int, int, int>>(new Tuple<int, int, int, int>(0, 0, 0, 0)), new System.Reactive.Subjects.Subject<Unit>(), new System.Reactive.Subjects.Subject<Unit>(), new System.Reactive.Subjects.Subject<Unit>(),
            new BehaviorSubject<double>(1.0), new BehaviorSubject<string>(title), new System.Reactive.Subjects.Subject<Unit>());
    }
}
