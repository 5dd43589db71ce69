/*
 * Holds the pencil, eraser and highlighter cursors, looked up by name, and a shared, mutable tool
 * index starting at zero.
 */
using System.Windows.Input;

namespace Ink
{
    static class ToolCursors
    {
        /// <summary>
        /// These run once, on the class's first use.
        /// </summary>
        internal static readonly Cursor PencilCursor = TextSurface.Cursors.getCursor("Pencil");
        internal static readonly Cursor EraserCursor = TextSurface.Cursors.getCursor("eraser");
        internal static readonly Cursor HighlighterCursor = TextSurface.Cursors.getCursor("highlighter");
        static internal int ToolIndex = 0;
    }
}
