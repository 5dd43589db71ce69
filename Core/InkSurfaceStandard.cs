using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Color = CrossPlatformUI.Color;
using Point = CrossPlatformUI.Point;

/// <summary>
/// The F# module InkSurfaceStandard: what the cross-platform ink window asks of a platform's ink
/// canvas.
/// </summary>
[CompilationMapping(SourceConstructFlags.Module)]
public static partial class InkSurfaceStandard
{
    /// <summary>
    /// A platform's ink canvas as InkWindowStandard drives it: context gives the canvas's current
    /// strokes, loadStrokes replaces them all, and populateShape adds one stroke through the
    /// points, in the colour and thickness.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class InkSurfaceController<StrokeItem>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<Unit, StrokeItem[]> _context;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<StrokeItem[], Unit> _loadStrokes;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<Tuple<Point[], Color, double>, Unit> _populateShape;
        public InkSurfaceController(FSharpFunc<Unit, StrokeItem[]> context, FSharpFunc<StrokeItem[], Unit> loadStrokes, FSharpFunc<Tuple<Point[], Color, double>, Unit> populateShape)
        {
            this._context = context;
            this._loadStrokes = loadStrokes;
            this._populateShape = populateShape;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpFunc<Unit, StrokeItem[]> context => this._context;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<StrokeItem[], Unit> loadStrokes => this._loadStrokes;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpFunc<Tuple<Point[], Color, double>, Unit> populateShape => this._populateShape;
    }
}
