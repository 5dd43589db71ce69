using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace DraleRel
{
    /// <summary>
    /// The F# module DraleRel.InkCanvas: the cross-platform ink surface's types.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class InkCanvas
    {
        /// <summary>
        /// One stroke of the cross-platform ink surface: its points, colour and thickness (what a
        /// drawn shape is made of).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Stroke
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CrossPlatformUI.Point[] _points;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CrossPlatformUI.Color _color;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal double _thickness;
            public Stroke(CrossPlatformUI.Point[] points, CrossPlatformUI.Color color, double thickness)
            {
                this._points = points;
                this._color = color;
                this._thickness = thickness;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public CrossPlatformUI.Point[] points => this._points;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public CrossPlatformUI.Color color => this._color;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public double thickness => this._thickness;
        }
    }
}
