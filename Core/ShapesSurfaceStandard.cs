using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Color = CrossPlatformUI.Color;
using Point = CrossPlatformUI.Point;
using DragState = DraleRel.MouseUtils.DragState;
using BrushMode = ViewModel.BrushMode;
using PenSize = ViewModel.PenSize;

/// <summary>
/// The F# module ShapesSurfaceStandard: the shape tools (line, ellipse, rectangle, arrow) of an
/// ink window.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ShapesSurfaceStandard
{
    /// <summary>
    /// A shape drawn with a shape tool, in the ink window's coordinates, as
    /// InkWindowStandard.drawShape turns it into a stroke.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract class DrawnShape
    {
        public static class Tags
        {
            public const int Rectangle = 0;
            public const int Ellipse = 1;
            public const int Arrow = 2;
            public const int Line = 3;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        internal DrawnShape(int _tag) => this._tag = _tag;
        public int Tag => _tag;
        public bool IsRectangle => Tag == 0;
        public bool IsEllipse => Tag == 1;
        public bool IsArrow => Tag == 2;
        public bool IsLine => Tag == 3;
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static DrawnShape NewRectangle(Point origin, double width, double height) => new Rectangle(origin, width, height);
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static DrawnShape NewEllipse(Point center, double radiusY, double radiusX) => new Ellipse(center, radiusY, radiusX);
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static DrawnShape NewArrow(Point start, Point end, Point headLeft, Point headRight) => new Arrow(start, end, headLeft, headRight);
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        public static DrawnShape NewLine(Point start, Point end) => new Line(start, end);

        /// <summary>(origin, width, height): the top-left corner and the size.</summary>
        [Serializable]
        public sealed class Rectangle : DrawnShape
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item3;
            internal Rectangle(Point item1, double item2, double item3) : base(0)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Point Item1 => item1;
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public double Item2 => item2;
            [CompilationMapping(SourceConstructFlags.Field, 0, 2)]
            public double Item3 => item3;
        }

        /// <summary>(center, radiusY, radiusX): the vertical radius comes first.</summary>
        [Serializable]
        public sealed class Ellipse : DrawnShape
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item3;
            internal Ellipse(Point item1, double item2, double item3) : base(1)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Point Item1 => item1;
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            public double Item2 => item2;
            [CompilationMapping(SourceConstructFlags.Field, 1, 2)]
            public double Item3 => item3;
        }

        /// <summary>(start, end, headLeft, headRight): the shaft and the outer ends of the two head lines.</summary>
        [Serializable]
        public sealed class Arrow : DrawnShape
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item2;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item3;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item4;
            internal Arrow(Point item1, Point item2, Point item3, Point item4) : base(2)
            {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
                this.item4 = item4;
            }
            [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
            public Point Item1 => item1;
            [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
            public Point Item2 => item2;
            [CompilationMapping(SourceConstructFlags.Field, 2, 2)]
            public Point Item3 => item3;
            [CompilationMapping(SourceConstructFlags.Field, 2, 3)]
            public Point Item4 => item4;
        }

        /// <summary>(start, end).</summary>
        [Serializable]
        public sealed class Line : DrawnShape
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Point item2;
            internal Line(Point item1, Point item2) : base(3)
            {
                this.item1 = item1;
                this.item2 = item2;
            }
            [CompilationMapping(SourceConstructFlags.Field, 3, 0)]
            public Point Item1 => item1;
            [CompilationMapping(SourceConstructFlags.Field, 3, 1)]
            public Point Item2 => item2;
        }
    }

    /// <summary>
    /// The shape a drag from start to end draws with the tool: a line or an arrow from start to
    /// end, or the rectangle or ellipse that fills the box the drag spans. The arrow's head lines
    /// run back from end at 30 degrees either side of the shaft, 10 long plus 4 per unit of
    /// thickness. Tools that draw no shape give None.
    /// </summary>
    public static FSharpOption<DrawnShape> shapeOfDrag(BrushMode brushMode, Point start, Point end, double thickness)
    {
        switch (brushMode.Tag)
        {
            case BrushMode.Tags.Line:
                return FSharpOption<DrawnShape>.Some(DrawnShape.NewLine(start, end));
            case BrushMode.Tags.Rectangle:
                return FSharpOption<DrawnShape>.Some(DrawnShape.NewRectangle(new Point(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y)), Math.Abs(end.X - start.X), Math.Abs(end.Y - start.Y)));
            case BrushMode.Tags.Ellipse:
                return FSharpOption<DrawnShape>.Some(DrawnShape.NewEllipse(new Point((start.X + end.X) / 2.0, (start.Y + end.Y) / 2.0), Math.Abs(end.Y - start.Y) / 2.0, Math.Abs(end.X - start.X) / 2.0));
            case BrushMode.Tags.Arrow:
                {
                    double length = Math.Sqrt((start.X - end.X) * (start.X - end.X) + (start.Y - end.Y) * (start.Y - end.Y));
                    double headLength = 10.0 + 4.0 * thickness;
                    // The unit vector from end back to start, turned either way.
                    double backX = (start.X - end.X) / length;
                    double backY = (start.Y - end.Y) / length;
                    double cos = Math.Cos(Math.PI / 6.0);
                    double sin = Math.Sin(Math.PI / 6.0);
                    Point headLeft = new Point(end.X + (backX * cos - backY * sin) * headLength, end.Y + (backX * sin + backY * cos) * headLength);
                    Point headRight = new Point(end.X + (backX * cos + backY * sin) * headLength, end.Y + (-backX * sin + backY * cos) * headLength);
                    return FSharpOption<DrawnShape>.Some(DrawnShape.NewArrow(start, end, headLeft, headRight));
                }
            default:
                return null;
        }
    }

    /// <summary>
    /// On the end of a drag that moved, while the tool is a shape tool, hands draw the tool's
    /// shape with the current colour and the pen size's thickness (penSizeToWidth).
    /// </summary>
    internal sealed class ShapeDragHandler : FSharpFunc<Tuple<Point, Point, DragState>, Unit>
    {
        public ViewModel.ToolsViewModel viewModel;
        public FSharpFunc<PenSize, double> penSizeToWidth;
        public FSharpFunc<Tuple<DrawnShape, Color, double>, Unit> draw;

        internal ShapeDragHandler(ViewModel.ToolsViewModel viewModel, FSharpFunc<PenSize, double> penSizeToWidth, FSharpFunc<Tuple<DrawnShape, Color, double>, Unit> draw)
        {
            this.viewModel = viewModel;
            this.penSizeToWidth = penSizeToWidth;
            this.draw = draw;
        }

        public override Unit Invoke(Tuple<Point, Point, DragState> tupledArg)
        {
            Point start = tupledArg.Item1;
            Point end = tupledArg.Item2;
            // A click that did not move draws nothing.
            if (tupledArg.Item3.Tag != DragState.Tags.End || (start.X == end.X && start.Y == end.Y))
            {
                return null;
            }
            double thickness = penSizeToWidth.Invoke(viewModel.PenSize.Value);
            FSharpOption<DrawnShape> shape = shapeOfDrag(viewModel.BrushMode.Value, start, end, thickness);
            if (shape == null)
            {
                return null;
            }
            return draw.Invoke(new Tuple<DrawnShape, Color, double>(shape.Value, UIUtilsCrossPlatform.vmColToAbsCol(viewModel.CurrentColor.Value), thickness));
        }
    }

    /// <summary>
    /// The shapes surface of an ink window: each drag (start point, current point, state) that
    /// ends while the tool is Line, Ellipse, Rectangle or Arrow draws one shape through draw, with
    /// the current colour and the thickness penSizeToWidth gives the pen size. It shows no preview.
    /// </summary>
    public static void createShapesSurface(ViewModel.ToolsViewModel viewModel, IObservable<Tuple<Point, Point, DragState>> drag, FSharpFunc<PenSize, double> penSizeToWidth, FSharpFunc<Tuple<DrawnShape, Color, double>, Unit> draw, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        addToDispList.Invoke(UIUtilsCrossPlatform.subscribeOnThread(new ShapeDragHandler(viewModel, penSizeToWidth, draw), drag));
    }
}
