/*
 * Drives a drag-to-select capture overlay, with the handlers as F# function objects wired to UI
 * streams. DragHandler turns each drag event into a rectangle and places the capture buttons and
 * the size labels beside it. The save, copy and cancel handlers pass the chosen rectangle back
 * through a release or cancel callback, then hide the selection strokes. The handlers share
 * mutable reference cells: dragInProgress, closing and currentRect. A drag Start resets closing,
 * each move sets dragInProgress, and End clears it, which decides when Cancel does anything.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static CrossPlatformUI;

public static partial class CaptureSurfaceStandard
{
    /// <summary>
    /// Runs on each drag move. It marks a drag as in progress, which blocks Cancel until
    /// DragHandler sees End. It then places the buttons grid and writes the size text. The
    /// horizontal margin must be set before the vertical block, because that block reads the left
    /// margin back out of the subject and keeps it. captureButtonsGrid.height must already hold
    /// Some, because its Value.Value is read.
    /// </summary>
    internal static void ShowCaptureButtons(Container captureButtonsGrid, Container captureButtonsRevealGrid, TextBlock captureDimensionsTopTextBlock, TextBlock captureDimensionsBottomTextBlock, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<bool> dragInProgress, Point startPoint, Point dragPoint, DraleRel.InkWindow.Rect rect, bool showInsideRect, Unit unitVar)
    {
        dragInProgress.contents = true;
        // Walks the F# list cell by cell: an empty list has a null TailOrNull, so the loop body
        // runs once per element and never for an empty list.
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> list = selectionRectangles;
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> tail = list.TailOrNull;
        while (tail != null)
            {
            Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>> entry = list.HeadOrDefault;
            UpdateSelectionRectangle(rect, entry.Item1, entry.Item2);
            list = tail;
            tail = list.TailOrNull;
        }
        // Dragging rightwards puts the grid near the rectangle's right edge and right-aligns the
        // labels. For example, x=100 and width=300 gives a left margin of 310. Otherwise the grid
        // starts at rect.x with the labels left-aligned.
        if (startPoint.X < dragPoint.X)
        {
            captureButtonsGrid.margin.OnNext(new Tuple<double, double, double, double>((double)rect.x + rect.width - 90.0, 0.0, 0.0, 0.0));
            captureDimensionsTopTextBlock.textAlignment.OnNext(TextAlignment.Right);
            captureDimensionsBottomTextBlock.textAlignment.OnNext(TextAlignment.Right);
        }
        else
        {
            captureButtonsGrid.margin.OnNext(new Tuple<double, double, double, double>(rect.x, 0.0, 0.0, 0.0));
            captureDimensionsTopTextBlock.textAlignment.OnNext(TextAlignment.Left);
            captureDimensionsBottomTextBlock.textAlignment.OnNext(TextAlignment.Left);
        }
        Tuple<double, double, double, double> margin;
        double x;
        // When dragging downwards, the grid sits at the rectangle's bottom edge, or a grid height
        // above it when showInsideRect holds. Upward drags anchor at rect.y, or a grid height
        // above it when outside. The reveal grid is shifted by 46 units, and the sign is flipped
        // between the two branches and by showInsideRect.
        if (startPoint.Y < dragPoint.Y)
        {
            captureButtonsRevealGrid.margin.OnNext(new Tuple<double, double, double, double>(0.0, (30.0 + 16.0) * (showInsideRect ? 1.0 : -1.0), 0.0, 0.0));
            // Reads back the margin set by the horizontal branch above so its left value survives
            // this second OnNext.
            margin = captureButtonsGrid.margin.Value;
            x = margin.Item1;
            captureButtonsGrid.margin.OnNext(new Tuple<double, double, double, double>(x, (double)rect.y + rect.height + (showInsideRect ? -(captureButtonsGrid.height.Value.Value) : 0.0), 0.0, 0.0));
        }
        else
        {
            captureButtonsRevealGrid.margin.OnNext(new Tuple<double, double, double, double>(0.0, (30.0 + 16.0) * (showInsideRect ? -1.0 : 1.0), 0.0, 0.0));
            margin = captureButtonsGrid.margin.Value;
            x = margin.Item1;
            captureButtonsGrid.margin.OnNext(new Tuple<double, double, double, double>(x, rect.y + (showInsideRect ? 0.0 : -(captureButtonsGrid.height.Value.Value)), 0.0, 0.0));
        }
        captureButtonsGrid.visible.OnNext(true);
        // Both labels show the size less 2 on each axis. For example, a 302 by 202 rectangle shows
        // "300, 200".
        captureDimensionsTopTextBlock.text.OnNext(string.Format("{0}, {1}", rect.width - 2, rect.height - 2));
        captureDimensionsBottomTextBlock.text.OnNext(string.Format("{0}, {1}", rect.width - 2, rect.height - 2));
    }

    /// <summary>
    /// Does nothing while a drag is in progress or a close has already begun. The closing flag
    /// makes repeated calls run cancel only once, until a new drag Start clears the flag. The
    /// strokes are hidden before the cancel callback runs.
    /// </summary>
    internal static void Cancel(FSharpFunc<Unit, Unit> cancel, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<bool> dragInProgress, FSharpRef<bool> closing, Unit unitVar0)
    {
        if (dragInProgress.contents)
            {
            return;
        }
        if (closing.contents)
            {
            return;
        }
        closing.contents = true;
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> list = selectionRectangles;
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> tail = list.TailOrNull;
        while (tail != null)
            {
            Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>> entry = list.HeadOrDefault;
            StrokeProperties stroke = entry.Item1;
            stroke.visible.OnNext(false);
            list = tail;
            tail = list.TailOrNull;
        }
        cancel.Invoke(null);
    }

    /// <summary>
    /// Defers the release by about 100 ms on a thread-pool task, then marshals the work onto the
    /// window's dispatcher through window.dispatch. Because currentRect is read inside the
    /// dispatched function, the rectangle passed out is the one current when that function runs,
    /// not the one current at click time. The clipboard flag is passed through unchanged:
    /// SaveClickHandler passes false and CopyClickHandler passes true.
    /// </summary>
    internal static void Release(Window window, FSharpFunc<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>, Unit> release, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect, bool clipboard)
    {
        new System.Threading.Tasks.Task(new Action(() =>
        {
            System.Threading.Thread.Sleep(100);
            window.dispatch.OnNext(FSharpFunc<Unit, Unit>.FromConverter(unit =>
            {
                FSharpOption<DraleRel.InkWindow.Rect> rect = currentRect.contents;
                // A None option is null here, so the trace line prints "norect" instead of calling
                // Value on it.
                string rectText = rect == null ? "norect" : ((object)rect.Value).ToString();
                System.Diagnostics.Trace.TraceInformation(string.Format("capture rect: {0}", rectText));
                // The release callback runs before the selection strokes are hidden.
                release.Invoke(new Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>(currentRect.contents, clipboard));
                HideSelectionRectangles(selectionRectangles, null);
                return null;
            }));
        })).Start();
    }

    /// <summary>
    /// Hides each selection stroke by pushing false to its visible subject. The point subjects are
    /// left as they are, so the last rectangle geometry is kept.
    /// </summary>
    internal static void HideSelectionRectangles(FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, Unit unitVar0)
    {
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> list = selectionRectangles;
        FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> tail = list.TailOrNull;
        while (tail != null)
            {
            Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>> entry = list.HeadOrDefault;
            StrokeProperties stroke = entry.Item1;
            stroke.visible.OnNext(false);
            list = tail;
            tail = list.TailOrNull;
        }
    }

    /// <summary>
    /// Maps the language stream produced by langMap through a LocalizeFunc that holds the given
    /// per-language string table. The result emits again each time langMap emits.
    /// </summary>
    internal static IObservable<Tuple<string, FSharpOption<string>>> Localize(System.Reactive.Subjects.BehaviorSubject<ViewModel.Lang> lang, FSharpList<Tuple<ViewModel.Lang, string>> str, string hotKeyStr)
    {
        return FSharp.Control.Reactive.ObservableModule.map<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Tuple<string, FSharpOption<string>>>(new LocalizeFunc(str), UIUtilsCrossPlatform.langMap(lang));
    }

    /// <summary>
    /// This is a lazy iterator, so each enumeration builds a fresh stroke and fresh point subjects.
    /// It yields exactly one entry: a 1-unit black visible stroke whose two corner points both
    /// start at zeroPoint.
    /// </summary>
    internal static IEnumerable<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> SelectionRectangle()
    {
        StrokeProperties stroke = new StrokeProperties(new System.Reactive.Subjects.BehaviorSubject<double>(1.0), new System.Reactive.Subjects.BehaviorSubject<Color>(Colors.black), new System.Reactive.Subjects.BehaviorSubject<bool>(true));
        stroke.thickness.OnNext(1.0);
        stroke.visible.OnNext(true);
        yield return new Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>(stroke, new Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>(new System.Reactive.Subjects.BehaviorSubject<Point>(zeroPoint), new System.Reactive.Subjects.BehaviorSubject<Point>(zeroPoint)));
    }

    /// <summary>
    /// Keeps the five capture layers the same size. Each resize pushes the same width and height
    /// into every container.
    /// </summary>
    internal sealed class ResizeHandler : FSharpFunc<Tuple<double, double>, Unit>
    {
        public Container captureSurfaceContainer;
        public Container captureGrid;
        public Container captureGridInner;
        public Container capturePath;
        public Container captureCanvas;

        internal ResizeHandler(Container captureSurfaceContainer, Container captureGrid, Container captureGridInner, Container capturePath, Container captureCanvas)
        {
            this.captureSurfaceContainer = captureSurfaceContainer;
            this.captureGrid = captureGrid;
            this.captureGridInner = captureGridInner;
            this.capturePath = capturePath;
            this.captureCanvas = captureCanvas;
        }

        public override Unit Invoke(Tuple<double, double> tupledArg)
        {
            // The tuple order is (height, width), so Item1 is the height. Swapping the two would
            // transpose every layer.
            double height = tupledArg.Item1;
            double width = tupledArg.Item2;
            // This also provides the Some height that ShowCaptureButtons and DragHandler later
            // read through height.Value.Value.
            captureSurfaceContainer.width.OnNext(FSharpOption<double>.Some(width));
            captureGrid.width.OnNext(FSharpOption<double>.Some(width));
            captureGridInner.width.OnNext(FSharpOption<double>.Some(width));
            capturePath.width.OnNext(FSharpOption<double>.Some(width));
            captureCanvas.width.OnNext(FSharpOption<double>.Some(width));
            captureSurfaceContainer.height.OnNext(FSharpOption<double>.Some(height));
            captureGrid.height.OnNext(FSharpOption<double>.Some(height));
            captureGridInner.height.OnNext(FSharpOption<double>.Some(height));
            capturePath.height.OnNext(FSharpOption<double>.Some(height));
            captureCanvas.height.OnNext(FSharpOption<double>.Some(height));
            return null;
        }
    }

    /// <summary>
    /// Forwards a scale factor to ScaleSelectionRectangle for every selection entry, together with
    /// that entry's stroke and its two corner subjects.
    /// </summary>
    internal sealed class ScaleHandler : FSharpFunc<double, Unit>
    {
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;

        internal ScaleHandler(FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles)
        {
            this.selectionRectangles = selectionRectangles;
        }

        public override Unit Invoke(double scale)
        {
            FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> list = selectionRectangles;
            FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> tail = list.TailOrNull;
            while (tail != null)
            {
                Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>> entry = list.HeadOrDefault;
                StrokeProperties stroke = entry.Item1;
                Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>> points = entry.Item2;
                ScaleSelectionRectangle(scale, stroke, points.Item1, points.Item2);
                list = tail;
                tail = list.TailOrNull;
            }
            return null;
        }
    }

    /// <summary>
    /// Handles the save button: it releases the current rectangle with the clipboard flag false.
    /// </summary>
    internal sealed class SaveClickHandler : FSharpFunc<MouseArgs, Unit>
    {
        public FSharpFunc<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>, Unit> release;
        public Window window;
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;
        /// <summary>
        /// This reference cell is shared with ScreenshotModeHandler and DragHandler. The value is
        /// read only when the deferred release runs.
        /// </summary>
        public FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect;

        internal SaveClickHandler(FSharpFunc<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>, Unit> release, Window window, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect)
        {
            this.release = release;
            this.window = window;
            this.selectionRectangles = selectionRectangles;
            this.currentRect = currentRect;
        }

        public override Unit Invoke(MouseArgs args)
        {
            Release(window, release, selectionRectangles, currentRect, false);
            return null;
        }
    }

    /// <summary>
    /// Handles the copy button: it matches the save path except that the clipboard flag is true.
    /// </summary>
    internal sealed class CopyClickHandler : FSharpFunc<MouseArgs, Unit>
    {
        public FSharpFunc<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>, Unit> release;
        public Window window;
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;
        public FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect;

        internal CopyClickHandler(FSharpFunc<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool>, Unit> release, Window window, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect)
        {
            this.release = release;
            this.window = window;
            this.selectionRectangles = selectionRectangles;
            this.currentRect = currentRect;
        }

        public override Unit Invoke(MouseArgs args)
        {
            Release(window, release, selectionRectangles, currentRect, true);
            return null;
        }
    }

    /// <summary>
    /// Handles the cancel button. The dragInProgress and closing cells are shared with DragHandler,
    /// so a click during a drag or a second click is ignored.
    /// </summary>
    internal sealed class CancelClickHandler : FSharpFunc<MouseArgs, Unit>
    {
        public FSharpFunc<Unit, Unit> cancel;
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;
        public FSharpRef<bool> dragInProgress;
        public FSharpRef<bool> closing;

        internal CancelClickHandler(FSharpFunc<Unit, Unit> cancel, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, FSharpRef<bool> dragInProgress, FSharpRef<bool> closing)
        {
            this.cancel = cancel;
            this.selectionRectangles = selectionRectangles;
            this.dragInProgress = dragInProgress;
            this.closing = closing;
        }

        public override Unit Invoke(MouseArgs args)
        {
            Cancel(cancel, selectionRectangles, dragInProgress, closing, null);
            return null;
        }
    }

    /// <summary>
    /// Wraps PointsToRect as an F# function value so it can be stored and passed to
    /// FinishSelection.
    /// </summary>
    internal sealed class PointsToRectFunc : FSharpFunc<Tuple<Point, Point>, DraleRel.InkWindow.Rect>
    {
        internal PointsToRectFunc()
        {
        }

        public override DraleRel.InkWindow.Rect Invoke(Tuple<Point, Point> tupledArg)
        {
            return PointsToRect(tupledArg);
        }
    }

    /// <summary>
    /// Shows the capture surface only when the first flag is true and the brush mode is Screenshot
    /// or ScreenCapture. Any other mode, or an inactive flag, hides it.
    /// </summary>
    internal sealed class VisibilityHandler : FSharpFunc<Tuple<bool, ViewModel.BrushMode>, Unit>
    {
        public Container captureSurfaceContainer;

        internal VisibilityHandler(Container captureSurfaceContainer)
        {
            this.captureSurfaceContainer = captureSurfaceContainer;
        }

        public override Unit Invoke(Tuple<bool, ViewModel.BrushMode> tupledArg)
        {
            bool active = tupledArg.Item1;
            ViewModel.BrushMode mode = tupledArg.Item2;
            // This uses the same test as IsCaptureModeFunc, so a change to the set of capture
            // modes has to be made in both places.
            bool isCaptureMode = mode.Tag == ViewModel.BrushMode.Tags.Screenshot || mode.Tag == ViewModel.BrushMode.Tags.ScreenCapture;
            captureSurfaceContainer.visible.OnNext(active && isCaptureMode);
            return null;
        }
    }

    /// <summary>
    /// Reacts to screenshot mode turning on or off. Nothing happens when the incoming flag is
    /// false.
    /// </summary>
    internal sealed class ScreenshotModeHandler : FSharpFunc<bool, Unit>
    {
        public System.Reactive.Subjects.BehaviorSubject<bool> screenshotOfRegion;
        public Container captureButtonsGrid;
        public Container captureButtonsRevealGrid;
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;
        public System.Reactive.Subjects.BehaviorSubject<bool> rectDragable;
        public FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect;
        public FSharpFunc<Tuple<Point, Point>, DraleRel.InkWindow.Rect> pointsToRect;

        internal ScreenshotModeHandler(System.Reactive.Subjects.BehaviorSubject<bool> screenshotOfRegion, Container captureButtonsGrid, Container captureButtonsRevealGrid, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, System.Reactive.Subjects.BehaviorSubject<bool> rectDragable, FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect, FSharpFunc<Tuple<Point, Point>, DraleRel.InkWindow.Rect> pointsToRect)
        {
            this.screenshotOfRegion = screenshotOfRegion;
            this.captureButtonsGrid = captureButtonsGrid;
            this.captureButtonsRevealGrid = captureButtonsRevealGrid;
            this.selectionRectangles = selectionRectangles;
            this.rectDragable = rectDragable;
            this.currentRect = currentRect;
            this.pointsToRect = pointsToRect;
        }

        public override Unit Invoke(bool isScreenshotMode)
        {
            // In region mode, entering screenshot mode clears any earlier selection and hides the
            // buttons. It then re-enables dragging so DragFilter lets drag events through.
            if (screenshotOfRegion.Value)
            {
                if (isScreenshotMode)
                {
                    HideSelectionRectangles(selectionRectangles, null);
                    captureButtonsGrid.visible.OnNext(false);
                    rectDragable.OnNext(true);
                }
                return null;
            }
            // Outside region mode, entering screenshot mode finishes the selection at once with no
            // point pair and showInsideRect set to false.
            if (isScreenshotMode)
            {
                FinishSelection(captureButtonsRevealGrid, rectDragable, currentRect, pointsToRect, FSharpOption<Tuple<Point, Point>>.None, false);
            }
            return null;
        }
    }

    /// <summary>
    /// Returns true only for the Screenshot and ScreenCapture brush modes.
    /// </summary>
    internal sealed class IsCaptureModeFunc : FSharpFunc<ViewModel.BrushMode, bool>
    {
        internal IsCaptureModeFunc()
        {
        }

        public override bool Invoke(ViewModel.BrushMode mode)
        {
            return mode.Tag == ViewModel.BrushMode.Tags.Screenshot || mode.Tag == ViewModel.BrushMode.Tags.ScreenCapture;
        }
    }

    /// <summary>
    /// Handles every filtered drag event; start is the anchor point and current is the pointer. It
    /// derives the rectangle and the inside/outside placement once, before branching on the drag
    /// state. That step reads container heights, so those heights must already hold Some even for
    /// Start events.
    /// </summary>
    internal sealed class DragHandler : FSharpFunc<Tuple<Point, Point, DraleRel.MouseUtils.DragState>, Unit>
    {
        public Container captureSurfaceContainer;
        public Container captureButtonsGrid;
        public Container captureButtonsRevealGrid;
        public TextBlock captureDimensionsTopTextBlock;
        public TextBlock captureDimensionsBottomTextBlock;
        public FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles;
        public System.Reactive.Subjects.BehaviorSubject<bool> rectDragable;
        public FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect;
        /// <summary>
        /// Set true by ShowCaptureButtons on each move and cleared on End. Cancel checks it.
        /// </summary>
        public FSharpRef<bool> dragInProgress;
        /// <summary>
        /// Cleared at each drag Start so that the next Cancel can run again.
        /// </summary>
        public FSharpRef<bool> closing;
        public FSharpFunc<Tuple<Point, Point>, DraleRel.InkWindow.Rect> pointsToRect;

        internal DragHandler(Container captureSurfaceContainer, Container captureButtonsGrid, Container captureButtonsRevealGrid, TextBlock captureDimensionsTopTextBlock, TextBlock captureDimensionsBottomTextBlock, FSharpList<Tuple<StrokeProperties, Tuple<System.Reactive.Subjects.BehaviorSubject<Point>, System.Reactive.Subjects.BehaviorSubject<Point>>>> selectionRectangles, System.Reactive.Subjects.BehaviorSubject<bool> rectDragable, FSharpRef<FSharpOption<DraleRel.InkWindow.Rect>> currentRect, FSharpRef<bool> dragInProgress, FSharpRef<bool> closing, FSharpFunc<Tuple<Point, Point>, DraleRel.InkWindow.Rect> pointsToRect)
        {
            this.captureSurfaceContainer = captureSurfaceContainer;
            this.captureButtonsGrid = captureButtonsGrid;
            this.captureButtonsRevealGrid = captureButtonsRevealGrid;
            this.captureDimensionsTopTextBlock = captureDimensionsTopTextBlock;
            this.captureDimensionsBottomTextBlock = captureDimensionsBottomTextBlock;
            this.selectionRectangles = selectionRectangles;
            this.rectDragable = rectDragable;
            this.currentRect = currentRect;
            this.dragInProgress = dragInProgress;
            this.closing = closing;
            this.pointsToRect = pointsToRect;
        }

        public override Unit Invoke(Tuple<Point, Point, DraleRel.MouseUtils.DragState> tupledArg)
        {
            Point start = tupledArg.Item1;
            Point current = tupledArg.Item2;
            DraleRel.MouseUtils.DragState state = tupledArg.Item3;
            DraleRel.InkWindow.Rect rect = PointsToRect(new Tuple<Point, Point>(start, current));
            bool showInsideRect;
            // For a downward drag, the buttons move inside when the rectangle's bottom plus 30
            // would pass the surface height. For example, y=600 and height=180 on an 800-high
            // surface gives 810, so they go inside. For an upward drag, they move inside when a
            // grid height above rect.y would be negative.
            if (start.Y < current.Y)
            {
                showInsideRect = (double)rect.y + rect.height + 30.0 > captureSurfaceContainer.height.Value.Value;
            }
            else
            {
                showInsideRect = rect.y - captureButtonsGrid.height.Value.Value < 0.0;
            }
            switch (state.Tag)
            {
                // Start resets closing, makes the buttons ignore hit tests so they don't catch the
                // drag, and hides the old rectangles.
                case DraleRel.MouseUtils.DragState.Tags.Start:
                    closing.contents = false;
                    captureButtonsGrid.hitTestVisible.OnNext(false);
                    HideSelectionRectangles(selectionRectangles, null);
                    return null;
                // End clears the in-progress flag before FinishSelection runs, and makes the
                // buttons clickable again.
                case DraleRel.MouseUtils.DragState.Tags.End:
                    dragInProgress.contents = false;
                    captureButtonsGrid.hitTestVisible.OnNext(true);
                    FinishSelection(captureButtonsRevealGrid, rectDragable, currentRect, pointsToRect, FSharpOption<Tuple<Point, Point>>.Some(new Tuple<Point, Point>(start, current)), showInsideRect);
                    return null;
                // Every other state is treated as a move and repositions the buttons for the live
                // rectangle.
                default:
                    ShowCaptureButtons(captureButtonsGrid, captureButtonsRevealGrid, captureDimensionsTopTextBlock, captureDimensionsBottomTextBlock, selectionRectangles, dragInProgress, start, current, rect, showInsideRect, null);
                    return null;
            }
        }
    }

    /// <summary>
    /// Passes drag events only while rectDragable is true; the event itself is not examined.
    /// </summary>
    internal sealed class DragFilter : FSharpFunc<Tuple<Point, Point, DraleRel.MouseUtils.DragState>, bool>
    {
        public System.Reactive.Subjects.BehaviorSubject<bool> rectDragable;

        internal DragFilter(System.Reactive.Subjects.BehaviorSubject<bool> rectDragable)
        {
            this.rectDragable = rectDragable;
        }

        public override bool Invoke(Tuple<Point, Point, DraleRel.MouseUtils.DragState> args)
        {
            return rectDragable.Value;
        }
    }

    internal sealed partial class LocalizeFunc : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Tuple<string, FSharpOption<string>>>
    {
        public FSharpList<Tuple<ViewModel.Lang, string>> str;

        internal LocalizeFunc(FSharpList<Tuple<ViewModel.Lang, string>> str)
        {
            this.str = str;
        }
    }
}
