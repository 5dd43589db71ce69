using System;
using System.Reactive.Subjects;
using System.Windows;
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
