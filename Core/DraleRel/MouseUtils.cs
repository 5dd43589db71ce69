/*
 * Models a mouse drag as a closed set of four cases (pressed, moving, released, over), each
 * carried as an integer tag. Each case is exposed as one shared instance created when the type is
 * first used, and equality and hashing both depend only on that tag.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace DraleRel
{
    /// <summary>
    /// The F# module DraleRel.MouseUtils.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class MouseUtils
    {
        /// <summary>
        /// Where a mouse drag is: pressed, moving, released, and over (nothing more to draw).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class DragState : IEquatable<DragState>
        {
            /// <summary>
            /// These constants are the tag values the cases carry, and Tag and the Is properties
            /// compare against them. Changing a number here also changes that case's hash code.
            /// </summary>
            public static class Tags
            {
                public const int Start = 0;
                public const int Dragging = 1;
                public const int End = 2;
                public const int Finished = 3;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// The Start, Dragging, End and Finished properties return these instances, so getting
            /// the same case twice yields the same object.
            /// </summary>
            internal static readonly DragState _unique_Start = new DragState(Tags.Start);
            internal static readonly DragState _unique_Dragging = new DragState(Tags.Dragging);
            internal static readonly DragState _unique_End = new DragState(Tags.End);
            internal static readonly DragState _unique_Finished = new DragState(Tags.Finished);
            internal DragState(int _tag) => this._tag = _tag;
            public int Tag => _tag;
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static DragState Start => _unique_Start;
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static DragState Dragging => _unique_Dragging;
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static DragState End => _unique_End;
            [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
            public static DragState Finished => _unique_Finished;
            public bool IsStart => Tag == Tags.Start;
            public bool IsDragging => Tag == Tags.Dragging;
            public bool IsEnd => Tag == Tags.End;
            public bool IsFinished => Tag == Tags.Finished;
            /// <summary>
            /// Only the tag is compared, so null is never equal. Equals(object) turns any
            /// non-DragState argument into null through the cast and so returns false.
            /// </summary>
            public bool Equals(DragState obj) => obj != null && _tag == obj._tag;
            public sealed override bool Equals(object obj) => Equals(obj as DragState);
            /// <summary>
            /// The hash is the tag itself, 0 to 3 for the four cases, which keeps it consistent
            /// with Equals.
            /// </summary>
            public sealed override int GetHashCode() => _tag;
        }
    }
}
