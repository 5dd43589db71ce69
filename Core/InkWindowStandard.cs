/*
 * Builds F# function values that connect an ink-drawing window to reactive view-model streams,
 * mostly by pushing values into subjects that hold window and container properties such as
 * opacity, size, title, position and click-through. Subscriptions are prepended to a shared
 * mutable list, and the closure from dispose disposes them all when it is invoked. A shared
 * undoInProgress flag is raised while strokes are loaded, so that newStrokeUndoState skips
 * recording that load as a new undo state. trackBrushMode keeps previous and current brush-mode
 * refs, which takeScreenshot and restoreBrushMode read to return to the earlier mode.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Control.Reactive;
using Utils = UIUtilsCrossPlatform;
using LoadWindowParams = DraleRel.InkWindow.LoadWindowParams<DraleRel.InkCanvas.Stroke, DraleRel.InkWindow.TextItem>;
using ScreenInfo = DraleRel.InkWindow.ScreenInfo;
using UndoState = DraleRel.InkWindow.UndoState<DraleRel.InkCanvas.Stroke, DraleRel.InkWindow.TextItem>;
using TextItem = DraleRel.InkWindow.TextItem;
using Rect = DraleRel.InkWindow.Rect;
using Stroke = DraleRel.InkCanvas.Stroke;
using DragState = DraleRel.MouseUtils.DragState;
using Window = CrossPlatformUI.Window;
using Container = CrossPlatformUI.Container;
using Content = CrossPlatformUI.Content;
using Color = CrossPlatformUI.Color;
using Colors = CrossPlatformUI.Colors;
using Point = CrossPlatformUI.Point;
using BrushMode = ViewModel.BrushMode;
using WhiteboardMode = ViewModel.WhiteboardMode;
using DrawnShape = ShapesSurfaceStandard.DrawnShape;
using InkSurfaceController = InkSurfaceStandard.InkSurfaceController<DraleRel.InkCanvas.Stroke>;

public static partial class InkWindowStandard
{
	// when inkWindow closes dispose everything in the list.
	internal static FSharpFunc<Unit, Unit> dispose(FSharpRef<FSharpList<IDisposable>> dispList)
	{
		// The list is read when the closure runs, not when it is built, so items added later are
		// still disposed. Because addToDispList prepends, the most recently added item is disposed
		// first.
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit _arg1)
			{
				System.Diagnostics.Trace.TraceInformation("InkWindow dispose()");
				foreach (IDisposable disposable in dispList.contents)
				{
					disposable.Dispose();
				}
				return null;
			}
		);
	}

	internal static FSharpFunc<IDisposable, Unit> addToDispList(FSharpRef<FSharpList<IDisposable>> dispList)
	{
		return FSharpFunc<IDisposable, Unit>.FromConverter(
			delegate (IDisposable disposable)
			{
				// The list is immutable, so the shared ref is swapped to a new list with the item
				// at its head. Any dispose closure built on the same ref sees the change.
				dispList.contents = FSharpList<IDisposable>.Cons(disposable, dispList.contents);
				return null;
			}
		);
	}

	// will be sent up main stream
	internal static FSharpFunc<StrokeItem[], Unit> newStrokeUndo<StrokeItem, TextItem>(FSharpFunc<DraleRel.InkWindow.UndoState<StrokeItem, TextItem>, Unit> newInkUndoState)
	{
		return FSharpFunc<StrokeItem[], Unit>.FromConverter(
			delegate (StrokeItem[] x)
			{
				// Wraps the stroke array in the NewStroke case of UndoState before handing it to
				// the callback.
				var undoState = DraleRel.InkWindow.UndoState<StrokeItem, TextItem>.NewStroke(x);
				return newInkUndoState.Invoke(undoState);
			}
		);
	}

	public static FSharpFunc<Tuple<double, Tuple<double, double>>, Unit> setExpectedSize(Container windowContainer, Window window)
	{
		return FSharpFunc<Tuple<double, Tuple<double, double>>, Unit>.FromConverter(
			delegate (Tuple<double, Tuple<double, double>> tupledArg)
			{
				// The argument is shaped (height, (width, scale)). Width and height are divided by
				// scale to get unscaled container units, so width 1920 at scale 1.5 becomes 1280.
				double height = tupledArg.Item1;
				Tuple<double, double> widthAndScale = tupledArg.Item2;
				double width = widthAndScale.Item1;
				double scale = widthAndScale.Item2;
				// The scale is pushed before the sizes that were derived from it.
				window.uiScale.OnNext(scale);
				windowContainer.width.OnNext(Microsoft.FSharp.Core.FSharpOption<double>.Some(width / scale));
				windowContainer.height.OnNext(Microsoft.FSharp.Core.FSharpOption<double>.Some(height / scale));
				return null;
			}
		);
	}

	internal static FSharpFunc<double, Unit> onUiScale(Container windowContainer, Window window, FSharpFunc<string, Content> getContent, ScreenInfo screenInfo)
	{
		return FSharpFunc<double, Unit>.FromConverter(
			delegate (double uiScale)
			{
				// move window to screen position
				windowContainer.opacity.OnNext(0.0);
				window.title.OnNext("Epic Pen Content Surface: " + (screenInfo.freindlyName ?? ""));
				// this is the placeholder in content container.
				ToolTipSurfaceStandard.getTextBlock(getContent, "titleTextBlock").text.OnNext(string.Format(CultureInfo.InvariantCulture, "Device Name: {0}\rUI Scale: {1:F2}", screenInfo.freindlyName, 1.0));
				window.left.OnNext(screenInfo.bounds.x);
				window.top.OnNext(screenInfo.bounds.y);
				windowContainer.opacity.OnNext(1.0);
				return null;
			}
		);
	}

	public static FSharpFunc<Unit, Unit> createInkWindow(Container windowContainer, Window window, FSharpFunc<string, Content> getContent, FSharpFunc<string, Container> getContainer, BehaviorSubject<double> uiScale, FSharpFunc<IDisposable, Unit> addToDispList, ScreenInfo screenInfo)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit unitVar0)
			{
				// Raises the window's topmost state, then hides the container and the border
				// markers. It then subscribes onUiScale to the uiScale stream and registers that
				// subscription for disposal.
				window.updateTopMost.OnNext(null);
				windowContainer.opacity.OnNext(0.0);
				// hide
				getContainer.Invoke("BorderMarkersGrid").visible.OnNext(false);
				return addToDispList.Invoke(Utils.subscribeOnThread<double>(
					onUiScale(windowContainer, window, getContent, screenInfo),
					uiScale
				));
			}
		);
	}

	internal static FSharpFunc<bool, Unit> forwardBool(BehaviorSubject<bool> subject)
	{
		return FSharpFunc<bool, Unit>.FromConverter(
			delegate (bool value)
			{
				subject.OnNext(value);
				return null;
			}
		);
	}

	internal static FSharpFunc<Tuple<bool, Tuple<WhiteboardMode, BrushMode>>, bool> clickThroughFilter()
	{
		return FSharpFunc<Tuple<bool, Tuple<WhiteboardMode, BrushMode>>, bool>.FromConverter(
			delegate (Tuple<bool, Tuple<WhiteboardMode, BrushMode>> tupledArg)
			{
				// Click-through is true when ink is hidden. It is also true when the brush is
				// Cursor and the whiteboard is Off. Every other combination gives false.
				bool inkVisible = tupledArg.Item1;
				Tuple<WhiteboardMode, BrushMode> modes = tupledArg.Item2;
				WhiteboardMode whiteboardMode = modes.Item1;
				BrushMode brushMode = modes.Item2;
				if (inkVisible)
				{
					if (brushMode.Tag == BrushMode.Tags.Cursor)
					{
						return whiteboardMode.Tag == WhiteboardMode.Tags.Off;
					}
					return false;
				}
				return true;
			}
		);
	}

	public static FSharpFunc<Unit, Unit> createBrushMode(LoadWindowParams pars, Window window, FSharpFunc<IDisposable, Unit> addToDispList)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit _arg4)
			{
				// The combined stream emits only once InkVisible, WhiteboardMode and BrushMode
				// have each produced a value. DistinctUntilChanged stops the same bool from being
				// pushed to window.clickThrough twice in a row.
				return addToDispList.Invoke(Utils.subscribeOnThread<bool>(
					forwardBool(window.clickThrough),
					Observable.DistinctUntilChanged(
						ObservableModule.map(
							clickThroughFilter(),
							ObservableModule.combineLatest(
								pars.viewModel.InkVisible,
								ObservableModule.combineLatest(
									pars.viewModel.WhiteboardMode,
									pars.viewModel.BrushMode
								)
							)
						)
					)
				));
			}
		);
	}

	public static FSharpFunc<WhiteboardMode, Unit> createWhiteboardModeSubscription(FSharpFunc<string, Container> getContainer)
	{
		return FSharpFunc<WhiteboardMode, Unit>.FromConverter(
			delegate (WhiteboardMode mode)
			{
				// White maps to white and Black to black, and any other mode gets a transparent
				// background. Opacity drops to 0 only for Off, so a mode that is neither Off,
				// White nor Black stays fully opaque with a transparent background.
				getContainer.Invoke("whiteboard").background.OnNext(FSharpOption<Color>.Some(
					mode.Tag == WhiteboardMode.Tags.White
					? Colors.white
					: mode.Tag == WhiteboardMode.Tags.Black
						? Colors.black
						: Colors.transparent
				));
				getContainer.Invoke("whiteboard").opacity.OnNext(
						mode.Tag == WhiteboardMode.Tags.Off
							? 0.0
						: 1.0
					);
				return null;
			}
		);
	}

	public static FSharpFunc<Unit, Unit> newStrokeUndoState(FSharpRef<bool> undoInProgress, InkSurfaceController inkCanvasController, FSharpFunc<Stroke[], Unit> newInkUndoState)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit unitVar0)
			{
				// The flag is true while strokes are being loaded from an undo state or cleared.
				// Returning here keeps such loads from being recorded as new undo states.
				if (undoInProgress.contents)
				{
					return null;
				}
				Trace.TraceInformation("strokes were changed");
				// The undo state is a snapshot of the ink surface's current context, not only the
				// stroke that changed.
				return newInkUndoState.Invoke(inkCanvasController.context.Invoke(null));
			}
		);
	}

	public static FSharpFunc<Tuple<Stroke[], TextItem[]>, Unit> newUndoState(FSharpRef<bool> undoInProgress, System.Reactive.Subjects.Subject<TextItem[]> newTextUndoState, InkSurfaceController inkCanvasController)
	{
		return FSharpFunc<Tuple<Stroke[], TextItem[]>, Unit>.FromConverter(
		delegate (Tuple<Stroke[], TextItem[]> tupledArg)
		{
			Stroke[] strokes = tupledArg.Item1;
			TextItem[] textItems = tupledArg.Item2;
			Trace.TraceInformation("newUndoState START");
			// The flag brackets loadStrokes so that the stroke-change handler ignores this
			// restore. Text items are pushed after the flag is cleared.
			undoInProgress.contents = true;
			inkCanvasController.loadStrokes.Invoke(strokes);
			undoInProgress.contents = false;
			newTextUndoState.OnNext(textItems);
			Trace.TraceInformation("newUndoState END");
			return null;
		}
		);
	}

	// Draw the shape in the ink canvas
	internal static FSharpFunc<Tuple<DrawnShape, Color, double>, Unit> drawShape<StrokeItem>(FSharpFunc<StrokeItem[], Unit> newInkUndoState, InkSurfaceStandard.InkSurfaceController<StrokeItem> inkCanvasController, Point[] circlePoints)
	{
		return FSharpFunc<Tuple<DrawnShape, Color, double>, Unit>.FromConverter(
			delegate (Tuple<DrawnShape, Color, double> tupledArg)
			{
				DrawnShape shape = tupledArg.Item1;
				Color color = tupledArg.Item2;
				double thickness = tupledArg.Item3;
				// Each shape is turned into an ordered point list and passed to populateShape
				// along with the color and thickness.
				switch (shape.Tag)
				{
					case DrawnShape.Tags.Rectangle:
						{
							DrawnShape.Rectangle rectangle = (DrawnShape.Rectangle)shape;
							// The width is item2 and the height is item3. The five points close
							// the outline back at the origin, so origin (10,20) with width 30 and
							// height 40 gives (10,20), (40,20), (40,60), (10,60), (10,20).
							double width = rectangle.item2;
							Point origin = rectangle.item1;
							double height = rectangle.item3;
							inkCanvasController.populateShape.Invoke(new Tuple<Point[], Color, double>(new Point[] {
								origin,
								new Point(origin.X + width, origin.Y),
								new Point(origin.X + width, origin.Y + height),
								new Point(origin.X, origin.Y + height),
								origin
							}, color, thickness));
							break;
						}
					case DrawnShape.Tags.Ellipse:
						{
							DrawnShape.Ellipse ellipse = (DrawnShape.Ellipse)shape;
							// The field order is reversed here: item3 is radiusX and item2 is
							// radiusY. Every point in circlePoints is mapped through
							// calculateScreenPosition with both radii and the center.
							double radiusX = ellipse.item3;
							double radiusY = ellipse.item2;
							Point center = ellipse.item1;
							Point[] points = Array.ConvertAll(circlePoints, point => calculateScreenPosition(radiusX, radiusY, center, point));
							inkCanvasController.populateShape.Invoke(new Tuple<Point[], Color, double>(points, color, thickness));
							break;
						}
					case DrawnShape.Tags.Arrow:
						{
							DrawnShape.Arrow arrow = (DrawnShape.Arrow)shape;
							Point start = arrow.item1;
							Point end = arrow.item2;
							Point headRight = arrow.item4;
							Point headLeft = arrow.item3;
							// The arrow is drawn as one path: start to end, then out to headLeft,
							// back to end, and out to headRight.
							inkCanvasController.populateShape.Invoke(new Tuple<Point[], Color, double>(new Point[] { start, end, end, headLeft, end, headRight }, color, thickness));
							break;
						}
					default:
						{
							// Any tag that is not Rectangle, Ellipse or Arrow is cast to Line. A
							// different case would throw InvalidCastException.
							DrawnShape.Line line = (DrawnShape.Line)shape;
							Point end = line.item2;
							Point start = line.item1;
							inkCanvasController.populateShape.Invoke(new Tuple<Point[], Color, double>(new Point[] { start, end }, color, thickness));
							break;
						}
				}
				// The drawn shape is recorded as an undo state whatever the value of
				// undoInProgress, because this method never checks that flag.
				return newInkUndoState.Invoke(inkCanvasController.context.Invoke(null));
			}
		);
	}

	public static FSharpFunc<BrushMode, Unit> trackBrushMode(FSharpRef<BrushMode> previousBrushMode, FSharpRef<BrushMode> curBrushMode)
	{
		return FSharpFunc<BrushMode, Unit>.FromConverter(
			delegate (BrushMode brushMode)
			{
				// The old current mode must be copied into previous before current is overwritten,
				// or both refs would end up holding the new mode.
				previousBrushMode.contents = curBrushMode.contents;
				curBrushMode.contents = brushMode;
				return null;
			}
		);
	}

	public static FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit> takeScreenshot<StrokeItem, TextItem>(DraleRel.InkWindow.LoadWindowParams<StrokeItem, TextItem> pars, Window window, FSharpRef<BrushMode> previousBrushMode)
	{
		return FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit>.FromConverter(
			delegate (Tuple<FSharpOption<Rect>, bool> tupledArg)
			{
				FSharpOption<Rect> opt = tupledArg.Item1;
				bool toClipboard = tupledArg.Item2;
				// Returns the view model to the brush mode that was active before this one. If
				// that mode was Screenshot itself, it falls back to Cursor instead.
				pars.viewModel.BrushMode.OnNext(previousBrushMode.contents.Tag == BrushMode.Tags.Screenshot ? BrushMode.Cursor : previousBrushMode.contents);
				// A None rectangle is null and passes through unchanged. Otherwise the
				// window-relative rectangle is shifted by the window's position, truncated to int,
				// so x 100 with a left of 1920.7 becomes 2020.
				FSharpOption<Rect> screenRect = opt == null
					? null
					: FSharpOption<Rect>.Some(new Rect(
						opt.Value.x + (int)window.left.Value,
						opt.Value.y + (int)window.top.Value,
						opt.Value.width,
						opt.Value.height
					));
				return pars.takeScreenshot.Invoke(new Tuple<FSharpOption<Rect>, bool>(screenRect, toClipboard));
			}
		);
	}

	// force set brush mode
	public static FSharpFunc<Unit, Unit> restoreBrushMode<StrokeItem, TextItem>(DraleRel.InkWindow.LoadWindowParams<StrokeItem, TextItem> pars, FSharpRef<BrushMode> previousBrushMode)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit unitVar0)
			{
				// Pushes the stored previous mode as is, even when that mode is Screenshot.
				pars.viewModel.BrushMode.OnNext(previousBrushMode.contents);
				return null;
			}
		);
	}

	internal static FSharpFunc<string, Unit> traceInformation()
	{
		return FSharpFunc<string, Unit>.FromConverter(
			delegate (string message)
			{
				Trace.TraceInformation(message);
				return null;
			}
		);
	}

	internal static FSharpFunc<Tuple<bool, bool>, Unit> setOpacity(Container windowContainer, Container inkCanvasContainer)
	{
		return FSharpFunc<Tuple<bool, bool>, Unit>.FromConverter(
			delegate (Tuple<bool, bool> tupledArg)
			{
				bool windowVisible = tupledArg.Item1;
				bool visible = tupledArg.Item2;
				// When the window is visible, the window container stays opaque and the ink canvas
				// follows the visible flag. Otherwise the roles swap: the window container follows
				// the flag and the canvas stays opaque.
				if (windowVisible)
				{
					windowContainer.opacity.OnNext(1.0);
					inkCanvasContainer.opacity.OnNext(visible ? 1.0 : 0.0);
					return null;
				}
				windowContainer.opacity.OnNext(visible ? 1.0 : 0.0);
				inkCanvasContainer.opacity.OnNext(1.0);
				return null;
			}
		);
	}

	internal static FSharpFunc<BrushMode, bool> isCaptureMode()
	{
		return FSharpFunc<BrushMode, bool>.FromConverter(
			delegate (BrushMode brushMode)
			{
				// Only Screenshot and ScreenCapture count as capture modes.
				switch (brushMode.Tag)
				{
					case BrushMode.Tags.Screenshot:
					case BrushMode.Tags.ScreenCapture:
						return true;
				}
				return false;
			}
		);
	}

	internal static FSharpFunc<Unit, Unit> closeInkWindow(Window window)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit unitVar0)
			{
				try
				{
					window.close.OnNext(null);
					return null;
				}
				catch (Exception ex)
				{
					// The original exception is kept as the inner exception.
					throw new Exception("Error occured when trying to close Ink Window", ex);
				}
			}
		);
	}

	internal static FSharpFunc<Unit, Unit> forwardUnit(System.Reactive.Subjects.Subject<Unit> subject)
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit unit)
			{
				subject.OnNext(unit);
				return null;
			}
		);
	}

	internal static FSharpFunc<FSharpFunc<Unit, Unit>, Unit> dispatch(Window window)
	{
		return FSharpFunc<FSharpFunc<Unit, Unit>, Unit>.FromConverter(
			delegate (FSharpFunc<Unit, Unit> f)
			{
				// The function is only handed to the window's dispatch subject. When and on which
				// thread it runs depends on that subject's subscribers.
				window.dispatch.OnNext(f);
				return null;
			}
		);
	}

	internal static FSharpFunc<Unit, IEnumerable<Stroke>> strokesToSeq(FSharpFunc<Unit, Stroke[]> getStrokes)
	{
		return FSharpFunc<Unit, IEnumerable<Stroke>>.FromConverter(
			delegate (Unit x)
			{
				// Wraps the array that getStrokes returns at call time, so each invocation
				// reflects the current strokes.
				return ArrayModule.ToSeq(getStrokes.Invoke(x));
			}
		);
	}

	internal static FSharpFunc<Unit, IEnumerable<TextItem>> emptyTextItems()
	{
		return FSharpFunc<Unit, IEnumerable<TextItem>>.FromConverter(
			delegate (Unit unitVar0)
			{
				return SeqModule.Empty<TextItem>();
			}
		);
	}

	internal static FSharpFunc<bool, Unit> clearInkOnLastScreen(FSharpRef<bool> undoInProgress, InkSurfaceController inkCanvasController)
	{
		return FSharpFunc<bool, Unit>.FromConverter(
			delegate (bool lastScreen)
			{
				// The lastScreen argument is not used. Loading an empty stroke array with the flag
				// raised clears the canvas without recording an undo state.
				undoInProgress.contents = true;
				inkCanvasController.loadStrokes.Invoke(new Stroke[0]);
				undoInProgress.contents = false;
				return null;
			}
		);
	}

	public static FSharpFunc<Tuple<Point, Point, DragState>, bool> actionModeFilter()
	{
		return FSharpFunc<Tuple<Point, Point, DragState>, bool>.FromConverter(
			delegate (Tuple<Point, Point, DragState> tupledArg)
			{
				DragState dragState = tupledArg.Item3;
				// Only the Finished drag state is filtered out. Every other state passes.
				switch (dragState.Tag)
				{
					case DragState.Tags.Finished:
						return false;
				}
				return true;
			}
		);
	}

	internal static FSharpFunc<Unit, Unit> noop()
	{
		return FSharpFunc<Unit, Unit>.FromConverter(
			delegate (Unit _arg1)
			{
				return null;
			}
		);
	}
}
