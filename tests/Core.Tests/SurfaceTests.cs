using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using DraleRel;
using Microsoft.FSharp.Core;
using Xunit;
using Point = CrossPlatformUI.Point;
using Drag = System.Tuple<CrossPlatformUI.Point, CrossPlatformUI.Point, DraleRel.MouseUtils.DragState>;
using Shot = System.Tuple<Microsoft.FSharp.Core.FSharpOption<DraleRel.InkWindow.Rect>, bool>;

/// <summary>The capture surface of the second screen's ink window, as the start-up hands it its LoadWindowParams.</summary>
public class SurfaceTests {
    /// <summary>
    /// Two screens, so the tested window starts at x = 1920.
    /// </summary>
    readonly StartupPlatform p = new StartupPlatform(2);
    readonly List<Shot> shots = new List<Shot>();
    readonly Subject<Drag> drag = new Subject<Drag>();
    readonly CrossPlatformUI.Layout capture;
    readonly CrossPlatformUI.Content shiftHint, notice;

    public SurfaceTests() {
        // No synchronization context, so continuations are not posted back to the test runner's
        // context.
        SynchronizationContext.SetSynchronizationContext(null);
        var w = p.WindowParams[1];
        // The same params with only the screenshot callback replaced. The lock is needed because
        // it may run on another thread.
        var pars = new InkWindow.LoadWindowParams<string, string>(w.viewModel, w.screenInfo, w.initialInkStrokes, w.initialTextItems, w.debugMode, w.newUndoState, w.newInkUndoState,
            w.mouseWheelChangesSize, w.penSizeUp, w.penSizeDown, w.toolsTrackTheirOwnSize, FuncConvert.FromFunc<Shot, Unit>(s => { lock (shots) shots.Add(s); return null; }), w.showTooltipForCurrentTool);
        var window = InkWindowStandard.surfaceWindow(w.screenInfo.bounds.x, w.screenInfo.bounds.y, new BehaviorSubject<double>(1.0), "ink");
        // Runs dispatched actions inline so the surfaces update at once.
        window.dispatch.Subscribe(f => f.Invoke(null));
        var surfaces = InkWindowStandard.createSurfaces(pars, window, new BehaviorSubject<Tuple<double, double>>(Tuple.Create(1080.0, 1920.0)), drag, FuncConvert.FromFunc<IDisposable, Unit>(_ => null));
        (capture, shiftHint, notice) = (surfaces.Item1, surfaces.Item2, surfaces.Item3);
        // Pencil is chosen first so the tests can see it given back after the capture.
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Pencil);
        p.Settings.ScreenshotOfRegion.OnNext(true);
        p.Tools.TakeScreenshotClicked.OnNext(null);
        // One full drag from (300, 200) to (100, 50): start, move, end.
        foreach (var state in new[] { MouseUtils.DragState.Start, MouseUtils.DragState.Dragging, MouseUtils.DragState.End }) {
            drag.OnNext(new Drag(new Point(300, 200), new Point(100, 50), state));
        }
    }

    void Click(string button, int waitMs) {
        capture.getContainer.Invoke(button).mouseUp.OnNext(new CrossPlatformUI.MouseArgs(new Point(0, 0), false));
        // Polls in 20 ms steps until a shot arrives; 2000 ms gives up to 100 tries.
        for (int i = 0; i < waitMs / 20 && shots.Count == 0; i++) Thread.Sleep(20);
    }

    [Fact]
    public void SaveTakesTheDraggedRegionOnTheScreenAndGivesThePenBack() {
        Click("saveButtonGrid", 2000);
        // The corners give x 100, y 50, width 300 − 100 = 200, height 200 − 50 = 150. The screen's
        // 1920 is added to x.
        Assert.Equal(new Shot(FSharpOption<InkWindow.Rect>.Some(new InkWindow.Rect(1920 + 100, 50, 200, 150)), false), Assert.Single(shots));
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }

    [Fact]
    public void AShapeDragDrawsOneShapeOfTheToolColourAndPenSizeThatUndoTakesAway() {
        SynchronizationContext.SetSynchronizationContext(null);
        var ink = p.Windows[1];
        var shapeDrag = new Subject<Drag>();
        var canvas = new InkSurfaceStandard.InkSurfaceController<string>(FuncConvert.FromFunc<Unit, string[]>(_ => ink.ToArray()), null,
            FuncConvert.FromFunc<Tuple<Point[], CrossPlatformUI.Color, double>, Unit>(s => { ink.Add($"{s.Item1.Length} points {s.Item2.R},{s.Item2.G},{s.Item2.B} {s.Item3}"); return null; }));
        // Pen size goes through its Tag; Large gives 3, as the expected string shows.
        InkWindowStandard.createShapesSurface(p.WindowParams[1], canvas, shapeDrag, FuncConvert.FromFunc<ViewModel.PenSize, double>(size => size.Tag), FuncConvert.FromFunc<IDisposable, Unit>(_ => null));
        p.Tools.CurrentColor.OnNext(new ViewModel.Color(255, 0, 0));
        p.Tools.PenSize.OnNext(ViewModel.PenSize.Large);
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Rectangle);
        shapeDrag.OnNext(new Drag(new Point(300, 200), new Point(100, 50), MouseUtils.DragState.End));
        Assert.Equal(new[] { "5 points 255,0,0 3" }, ink);
        p.Tools.UndoClicked.OnNext(null);
        Assert.Empty(ink);
    }

    [Fact]
    public void TheToolNoticeFollowsItsSetting() {
        // The visibility subject is taken once and read after each change.
        var shown = CrossPlatformUI.getContentContainer(notice).visible;
        // With the setting off, the notice stays hidden even while the toolbar is hidden too.
        p.Settings.showTooltipForCurrentTool.OnNext(false);
        p.Tools.Visible.OnNext(false);
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Highlighter);
        Assert.False(shown.Value);
        p.Settings.showTooltipForCurrentTool.OnNext(true);
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Pencil);
        Assert.True(shown.Value);
    }

    [Fact]
    public void AShapeToolPickedWhileAnotherHintFadesDoesNotHideTheHint() {
        var hint = CrossPlatformUI.getContentContainer(shiftHint);
        int hidden = 0, fadeIns = 0;
        // Skip(1) drops the value sent on subscribe, so only later drops to zero opacity are
        // counted.
        hint.opacity.Skip(1).Subscribe(o => hidden += o == 0.0 ? 1 : 0);
        hint.animate.Subscribe(_ => fadeIns++);
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Line);
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Ellipse);
        // Picking a second shape tool must not start another fade or hide the hint again.
        Assert.Equal((1, 1), (hidden, fadeIns));
    }

    [Fact]
    public void CancelTakesNothingAndGivesThePenBack() {
        // No shot is expected, so this waits the full 400 ms to be sure none comes.
        Click("closeButtonGrid", 400);
        Assert.Empty(shots);
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }
}
