using System;
using System.Collections.Generic;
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
    readonly StartupPlatform p = new StartupPlatform(2);
    readonly List<Shot> shots = new List<Shot>();
    readonly Subject<Drag> drag = new Subject<Drag>();
    readonly CrossPlatformUI.Layout capture;

    public SurfaceTests() {
        SynchronizationContext.SetSynchronizationContext(null);
        var w = p.WindowParams[1];
        var pars = new InkWindow.LoadWindowParams<string, string>(w.viewModel, w.screenInfo, w.initialInkStrokes, w.initialTextItems, w.debugMode, w.newUndoState, w.newInkUndoState,
            w.mouseWheelChangesSize, w.penSizeUp, w.penSizeDown, w.toolsTrackTheirOwnSize, FuncConvert.FromFunc<Shot, Unit>(s => { lock (shots) shots.Add(s); return null; }));
        var window = InkWindowStandard.surfaceWindow(w.screenInfo.bounds.x, w.screenInfo.bounds.y, new BehaviorSubject<double>(1.0), "ink");
        window.dispatch.Subscribe(f => f.Invoke(null));
        capture = InkWindowStandard.createSurfaces(pars, window, new BehaviorSubject<Tuple<double, double>>(Tuple.Create(1080.0, 1920.0)), drag, FuncConvert.FromFunc<IDisposable, Unit>(_ => null)).Item1;
        p.Tools.BrushMode.OnNext(ViewModel.BrushMode.Pencil);
        p.Settings.ScreenshotOfRegion.OnNext(true);
        p.Tools.TakeScreenshotClicked.OnNext(null);
        foreach (var state in new[] { MouseUtils.DragState.Start, MouseUtils.DragState.Dragging, MouseUtils.DragState.End }) {
            drag.OnNext(new Drag(new Point(300, 200), new Point(100, 50), state));
        }
    }

    void Click(string button, int waitMs) {
        capture.getContainer.Invoke(button).mouseUp.OnNext(new CrossPlatformUI.MouseArgs(new Point(0, 0), false));
        for (int i = 0; i < waitMs / 20 && shots.Count == 0; i++) Thread.Sleep(20);
    }

    [Fact]
    public void SaveTakesTheDraggedRegionOnTheScreenAndGivesThePenBack() {
        Click("saveButtonGrid", 2000);
        Assert.Equal(new Shot(FSharpOption<InkWindow.Rect>.Some(new InkWindow.Rect(1920 + 100, 50, 200, 150)), false), Assert.Single(shots));
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }

    [Fact]
    public void CancelTakesNothingAndGivesThePenBack() {
        Click("closeButtonGrid", 400);
        Assert.Empty(shots);
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }
}
