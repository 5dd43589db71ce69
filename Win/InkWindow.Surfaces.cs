using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using Microsoft.FSharp.Core;
using Core = DraleRel.Core;
using DragState = DraleRel.MouseUtils.DragState;
using Drag = System.Tuple<CrossPlatformUI.Point, CrossPlatformUI.Point, DraleRel.MouseUtils.DragState>;
using LoadWindowParams = DraleRel.InkWindow.LoadWindowParams<System.Windows.Ink.Stroke, System.Windows.UIElement>;

public static partial class InkWindow
{
    /// <summary>
    /// Lays the cross-platform surfaces of this window's LoadWindowParams over its ink
    /// (InkWindowStandard.createSurfaces): the capture surface, which takes a region screenshot
    /// in Screenshot mode, and the tool tips. They run their dispatched work on the window's
    /// dispatcher and follow the size of rootGrid; a left-button drag on the capture surface's
    /// captureGrid selects the region.
    /// </summary>
    internal static void AddSurfaces(LoadWindowParams pars, InkHostWindow window, BehaviorSubject<double> uiScale, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        CrossPlatformUI.Window surfaceWindow = InkWindowStandard.surfaceWindow(pars.screenInfo.bounds.x, pars.screenInfo.bounds.y, uiScale, window.Title);
        addToDispList.Invoke(Core.robustSubscribe<FSharpFunc<Unit, Unit>>(new InvokeOnDispatcher(window), surfaceWindow.dispatch));
        BehaviorSubject<Tuple<double, double>> size = new BehaviorSubject<Tuple<double, double>>(new Tuple<double, double>(window.rootGrid.ActualHeight, window.rootGrid.ActualWidth));
        window.rootGrid.SizeChanged += (sender, e) => size.OnNext(new Tuple<double, double>(e.NewSize.Height, e.NewSize.Width));
        Subject<Drag> drag = new Subject<Drag>();
        Tuple<CrossPlatformUI.Layout, CrossPlatformUI.Content, CrossPlatformUI.Content> surfaces = InkWindowStandard.createSurfaces(pars, surfaceWindow, size, drag, addToDispList);
        window.rootGrid.Children.Add(CrossPlatformUIToWPF.abstractToWPF(surfaces.Item1.root, null));
        window.rootGrid.Children.Add(CrossPlatformUIToWPF.abstractToWPF(surfaces.Item2, null));
        window.rootGrid.Children.Add(CrossPlatformUIToWPF.abstractToWPF(surfaces.Item3, null));
        UIElement captureGrid = (UIElement)surfaces.Item1.getContainer.Invoke("captureGrid").getNativeContainer.Value.Invoke(null).Value;
        CaptureDragSource dragSource = new CaptureDragSource(captureGrid, drag);
        captureGrid.MouseLeftButtonDown += dragSource.Down;
        captureGrid.MouseMove += dragSource.Move;
        captureGrid.MouseLeftButtonUp += dragSource.Up;
    }

    /// <summary>
    /// Joins the shapes surface (InkWindowStandard.createShapesSurface) to the ink canvas: while a
    /// shape tool is chosen (the canvas then draws no ink itself, see BrushModeObserver), a
    /// left-button drag on the canvas draws the tool's shape into its strokes, with the pen size's
    /// width, and the strokes become a new undo state.
    /// </summary>
    internal static void AddShapesSurface(LoadWindowParams pars, InkCanvas inkCanvas, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        InkSurfaceStandard.InkSurfaceController<Stroke> inkCanvasController = new InkSurfaceStandard.InkSurfaceController<Stroke>(
            FuncConvert.FromFunc<Unit, Stroke[]>(_ => inkCanvas.Strokes.ToArray()),
            FuncConvert.FromFunc<Stroke[], Unit>(strokes => { inkCanvas.Strokes = new StrokeCollection(strokes); return null; }),
            FuncConvert.FromFunc<Tuple<CrossPlatformUI.Point[], CrossPlatformUI.Color, double>, Unit>(shape => { inkCanvas.Strokes.Add(ShapeStroke(shape.Item1, shape.Item2, shape.Item3)); return null; }));
        Subject<Drag> drag = new Subject<Drag>();
        InkWindowStandard.createShapesSurface(pars, inkCanvasController, drag, FuncConvert.FromFunc<ViewModel.PenSize, double>(PenSizeToWidth), addToDispList);
        CaptureDragSource dragSource = new CaptureDragSource(inkCanvas, drag);
        inkCanvas.MouseLeftButtonDown += (sender, e) =>
        {
            int tag = pars.viewModel.BrushMode.Value.Tag;
            if (tag == ViewModel.BrushMode.Tags.Line || tag == ViewModel.BrushMode.Tags.Ellipse || tag == ViewModel.BrushMode.Tags.Rectangle || tag == ViewModel.BrushMode.Tags.Arrow)
            {
                dragSource.Down(sender, e);
            }
        };
        inkCanvas.MouseMove += dragSource.Move;
        inkCanvas.MouseLeftButtonUp += dragSource.Up;
    }

    /// <summary>
    /// A stroke through the points, in the colour, as wide as thickness whatever the pressure.
    /// </summary>
    internal static Stroke ShapeStroke(CrossPlatformUI.Point[] points, CrossPlatformUI.Color color, double thickness)
    {
        DrawingAttributes attributes = new DrawingAttributes()
        {
            Color = System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B),
            Width = thickness,
            Height = thickness,
            IgnorePressure = true,
        };
        return new Stroke(new StylusPointCollection(points.Select(p => new StylusPoint(p.X, p.Y))), attributes);
    }

    /// <summary>
    /// Turns the left-button presses, moves and releases on an element into drags (start point,
    /// current point, state), in the element's coordinates. The mouse is captured while it drags.
    /// </summary>
    internal sealed class CaptureDragSource
    {
        public UIElement element;
        public Subject<Drag> drag;
        public FSharpOption<CrossPlatformUI.Point> start;

        internal CaptureDragSource(UIElement element, Subject<Drag> drag)
        {
            this.element = element;
            this.drag = drag;
        }

        CrossPlatformUI.Point Position(MouseEventArgs e)
        {
            Point p = e.GetPosition(element);
            return new CrossPlatformUI.Point(p.X, p.Y);
        }

        internal void Down(object sender, MouseButtonEventArgs e)
        {
            start = FSharpOption<CrossPlatformUI.Point>.Some(Position(e));
            element.CaptureMouse();
            drag.OnNext(new Drag(start.Value, start.Value, DragState.Start));
        }

        internal void Move(object sender, MouseEventArgs e)
        {
            if (start != null && e.LeftButton == MouseButtonState.Pressed)
            {
                drag.OnNext(new Drag(start.Value, Position(e), DragState.Dragging));
            }
        }

        internal void Up(object sender, MouseButtonEventArgs e)
        {
            if (start == null)
            {
                return;
            }
            CrossPlatformUI.Point from = start.Value;
            start = null;
            element.ReleaseMouseCapture();
            drag.OnNext(new Drag(from, Position(e), DragState.End));
        }
    }
}
