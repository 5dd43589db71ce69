/*
 * Gives EPSettings field-by-field value equality and declares CreateDefaultSettingsParams, an
 * immutable record holding twenty-three hotkey tuples and a screenshot folder path. The typed
 * Equals compares the settings fields in a fixed sequence joined by &&, so the first field that
 * differs ends the comparison. The object overload only narrows the argument's type and forwards
 * to the typed one. CreateDefaultSettingsParams receives all its values through a single
 * constructor and exposes them through read-only properties, whose CompilationMapping indices
 * follow the constructor's parameter order; its untyped CompareTo forwards to the typed overload
 * after a cast.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

static public partial class Settings
{
    public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Fields compared with object.Equals(a, b) count as equal when both are null or the same
        /// reference, differ when only one is null, and otherwise defer to the left value's own
        /// Equals. The Tuple&lt;Key, FSharpList&lt;Key&gt;, bool&gt;.Equals calls are that same
        /// static object.Equals reached through the Tuple type, so hotkeys compare item by item,
        /// and the list item compares by its elements. Two distinct tuple objects holding the same
        /// key, a list with the same keys in the same order and the same flag are therefore equal.
        /// </summary>
        public bool Equals(Settings.EPSettings<Key> obj)
        {
            if (this == null)
                return obj == null;
            // A null argument returns false before any of obj's fields is read; without this
            // check, reading obj.brushSize would throw a NullReferenceException. Past this point,
            // && stops at the first mismatch, so later fields are never examined once an earlier
            // one differs.
            if (obj == null)
                return false;
            // brushSize is compared with its own instance Equals, so this call needs brushSize to
            // hold a value.
            return this.brushSize.Equals(obj.brushSize)
                && object.Equals(this.textSize, obj.textSize)
                && object.Equals(this.highlighterSize, obj.highlighterSize)
                && object.Equals(this.lineSize, obj.lineSize)
                && object.Equals(this.arrowSize, obj.arrowSize)
                && object.Equals(this.ellipseSize, obj.ellipseSize)
                && object.Equals(this.rectangleSize, obj.rectangleSize)
                && this.rememberContentWhenClosed == obj.rememberContentWhenClosed
                && object.Equals(this.eachToolTracksItsOwnSize, obj.eachToolTracksItsOwnSize)
                && object.Equals(this.toolbarAlwaysVisibleWhenInkVisible, obj.toolbarAlwaysVisibleWhenInkVisible)
                && object.Equals(this.showCurrentToolTooltip, obj.showCurrentToolTooltip)
                && object.Equals(this.mouseWheelChangesPenSize, obj.mouseWheelChangesPenSize)
                && object.Equals(this.toolbarDoesNotMoveWhenSystemTrayIconClicked, obj.toolbarDoesNotMoveWhenSystemTrayIconClicked)
                && object.Equals(this.startOnWindowsLogin, obj.startOnWindowsLogin)
                && object.Equals(this.checkForUpdatesOnStartup, obj.checkForUpdatesOnStartup)
                && this.sendStatistics == obj.sendStatistics
                && this.enableHotkeys == obj.enableHotkeys
                && object.Equals(this.brushColor, obj.brushColor)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.InkVisibleHotkey, obj.InkVisibleHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.CursorHotkey, obj.CursorHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.PencilHotkey, obj.PencilHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.HighlighterHotkey, obj.HighlighterHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.EraserHotkey, obj.EraserHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.UndoHotkey, obj.UndoHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.ClearHotkey, obj.ClearHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.ScreenshotHotkey, obj.ScreenshotHotkey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.StrokeSizeUpHotKey, obj.StrokeSizeUpHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.StrokSizeDownHotKey, obj.StrokSizeDownHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.LineHotKey, obj.LineHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.EllipseHotKey, obj.EllipseHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.RectangleHotKey, obj.RectangleHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.ArrowHotKey, obj.ArrowHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.TextHotKey, obj.TextHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.WhiteboardHotKey, obj.WhiteboardHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.BlackboardHotKey, obj.BlackboardHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.LastColorHotKey, obj.LastColorHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.ToggleToolbarVisibleHotKey, obj.ToggleToolbarVisibleHotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.MiniColorPallet1HotKey, obj.MiniColorPallet1HotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.MiniColorPallet2HotKey, obj.MiniColorPallet2HotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.MiniColorPallet3HotKey, obj.MiniColorPallet3HotKey)
                && Tuple<Key, FSharpList<Key>, bool>.Equals(this.MiniColorPallet4HotKey, obj.MiniColorPallet4HotKey)
                && object.Equals(this.lastScreenSize, obj.lastScreenSize)
                && object.Equals(this.lastScreenPos, obj.lastScreenPos)
                && this.lastUIScale.Equals(obj.lastUIScale)
                && object.Equals(this.licence, obj.licence)
                && object.Equals(this.saveScreenshotMode, obj.saveScreenshotMode)
                && object.Equals(this.saveScreenshotFolder, obj.saveScreenshotFolder)
                && object.Equals(this.screenshotOfRegion, obj.screenshotOfRegion)
                && object.Equals(this.lineToolTipShown, obj.lineToolTipShown)
                && object.Equals(this.ellipseToolTipShown, obj.ellipseToolTipShown)
                && object.Equals(this.rectangleToolTipShown, obj.rectangleToolTipShown)
                && object.Equals(this.arrowToolTipShown, obj.arrowToolTipShown)
                && object.Equals(this.language, obj.language)
                && object.Equals(this.installId, obj.installId);
        }

        /// <summary>
        /// Overriding object.Equals makes collections, dictionaries and the static object.Equals
        /// use this field-by-field comparison instead of reference identity, and sealing the
        /// override stops it from being replaced further.
        /// </summary>
        public override sealed bool Equals(object obj)
        {
            // The as cast yields null both for a null argument and for any object that is not
            // exactly this closed generic type, so an EPSettings<int> passed to an
            // EPSettings<string> is treated as a foreign object.
            Settings.EPSettings<Key> epSettings = obj as Settings.EPSettings<Key>;
            if (epSettings != null)
                return this.Equals(epSettings);
            // Reached for a null argument or a value of any other type, neither of which can equal
            // a settings instance.
            return false;
        }
    }

    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class CreateDefaultSettingsParams<Key> : IEquatable<CreateDefaultSettingsParams<Key>>, IStructuralEquatable, IComparable<CreateDefaultSettingsParams<Key>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// DebuggerBrowsable(Never) hides each backing field in debugger views, so every value
        /// appears once, through its property. The fields are internal and not readonly, so code in
        /// the same assembly can read or overwrite them directly without going through the
        /// properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> inkVisibleHotkey;
        /// <summary>
        /// Like every hotkey field here, this holds a tuple of a Key, an FSharpList of Key and a
        /// bool, and compares structurally through the tuple's own equality.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> cursorHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> pencilHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> highlighterHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> eraserHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> undoHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> clearHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> screenshotHotkey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> strokeSizeUpHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> strokSizeDownHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> lineHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> ellipseHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> rectangleHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> arrowHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> textHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> whiteboardHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> blackboardHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> lastColorHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> toggleToolbarVisibleHotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> miniColorPallet1HotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> miniColorPallet2HotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> miniColorPallet3HotKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<Key, FSharpList<Key>, bool> miniColorPallet4HotKey;
        /// <summary>
        /// The only non-tuple field; the constructor stores whatever string it receives, including
        /// null or an empty string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string saveScreenshotFolder;

        /// <summary>
        /// Each argument is copied into its field with no validation, so null tuples or a null
        /// folder are stored as they are. Only references are copied, so the tuples passed in are
        /// shared with the caller rather than duplicated, which is harmless because tuples and F#
        /// lists cannot be changed after creation.
        /// </summary>
        public CreateDefaultSettingsParams(
            Tuple<Key, FSharpList<Key>, bool> inkVisibleHotkey,
            Tuple<Key, FSharpList<Key>, bool> cursorHotkey,
            Tuple<Key, FSharpList<Key>, bool> pencilHotkey,
            Tuple<Key, FSharpList<Key>, bool> highlighterHotkey,
            Tuple<Key, FSharpList<Key>, bool> eraserHotkey,
            Tuple<Key, FSharpList<Key>, bool> undoHotkey,
            Tuple<Key, FSharpList<Key>, bool> clearHotkey,
            Tuple<Key, FSharpList<Key>, bool> screenshotHotkey,
            Tuple<Key, FSharpList<Key>, bool> strokeSizeUpHotKey,
            Tuple<Key, FSharpList<Key>, bool> strokSizeDownHotKey,
            Tuple<Key, FSharpList<Key>, bool> lineHotKey,
            Tuple<Key, FSharpList<Key>, bool> ellipseHotKey,
            Tuple<Key, FSharpList<Key>, bool> rectangleHotKey,
            Tuple<Key, FSharpList<Key>, bool> arrowHotKey,
            Tuple<Key, FSharpList<Key>, bool> textHotKey,
            Tuple<Key, FSharpList<Key>, bool> whiteboardHotKey,
            Tuple<Key, FSharpList<Key>, bool> blackboardHotKey,
            Tuple<Key, FSharpList<Key>, bool> lastColorHotKey,
            Tuple<Key, FSharpList<Key>, bool> toggleToolbarVisibleHotKey,
            Tuple<Key, FSharpList<Key>, bool> miniColorPallet1HotKey,
            Tuple<Key, FSharpList<Key>, bool> miniColorPallet2HotKey,
            Tuple<Key, FSharpList<Key>, bool> miniColorPallet3HotKey,
            Tuple<Key, FSharpList<Key>, bool> miniColorPallet4HotKey,
            string saveScreenshotFolder)
        {
            // The assignments are independent of one another, so their order does not matter; what
            // matters is that each parameter lands in the field with the matching name.
            this.inkVisibleHotkey = inkVisibleHotkey;
            this.cursorHotkey = cursorHotkey;
            this.pencilHotkey = pencilHotkey;
            this.highlighterHotkey = highlighterHotkey;
            this.eraserHotkey = eraserHotkey;
            this.undoHotkey = undoHotkey;
            this.clearHotkey = clearHotkey;
            this.screenshotHotkey = screenshotHotkey;
            this.strokeSizeUpHotKey = strokeSizeUpHotKey;
            this.strokSizeDownHotKey = strokSizeDownHotKey;
            this.lineHotKey = lineHotKey;
            this.ellipseHotKey = ellipseHotKey;
            this.rectangleHotKey = rectangleHotKey;
            this.arrowHotKey = arrowHotKey;
            this.textHotKey = textHotKey;
            this.whiteboardHotKey = whiteboardHotKey;
            this.blackboardHotKey = blackboardHotKey;
            this.lastColorHotKey = lastColorHotKey;
            this.toggleToolbarVisibleHotKey = toggleToolbarVisibleHotKey;
            this.miniColorPallet1HotKey = miniColorPallet1HotKey;
            this.miniColorPallet2HotKey = miniColorPallet2HotKey;
            this.miniColorPallet3HotKey = miniColorPallet3HotKey;
            this.miniColorPallet4HotKey = miniColorPallet4HotKey;
            // After this assignment every field is set, and nothing in the type writes to them
            // again.
            this.saveScreenshotFolder = saveScreenshotFolder;
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException when obj is some other type, while a null
        /// obj passes the cast and is handed to the typed CompareTo overload as a null reference.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((CreateDefaultSettingsParams<Key>)obj);
        }

        /// <summary>
        /// The index gives this property's position among the record's fields. F# reflection, such
        /// as FSharpType.GetRecordFields and FSharpValue.MakeRecord, orders fields by it and passes
        /// constructor arguments in that order, so indices 0 to 23 must keep matching the parameter
        /// sequence of the constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tuple<Key, FSharpList<Key>, bool> InkVisibleHotkey
        {
            // Returns the stored reference itself, so every caller sees the same tuple instance
            // that was passed to the constructor.
            get
            {
                return this.inkVisibleHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Tuple<Key, FSharpList<Key>, bool> CursorHotkey
        {
            get
            {
                return this.cursorHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public Tuple<Key, FSharpList<Key>, bool> PencilHotkey
        {
            get
            {
                return this.pencilHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public Tuple<Key, FSharpList<Key>, bool> HighlighterHotkey
        {
            get
            {
                return this.highlighterHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public Tuple<Key, FSharpList<Key>, bool> EraserHotkey
        {
            get
            {
                return this.eraserHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public Tuple<Key, FSharpList<Key>, bool> UndoHotkey
        {
            get
            {
                return this.undoHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public Tuple<Key, FSharpList<Key>, bool> ClearHotkey
        {
            get
            {
                return this.clearHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public Tuple<Key, FSharpList<Key>, bool> ScreenshotHotkey
        {
            get
            {
                return this.screenshotHotkey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public Tuple<Key, FSharpList<Key>, bool> StrokeSizeUpHotKey
        {
            get
            {
                return this.strokeSizeUpHotKey;
            }
        }

        /// <summary>
        /// Index 9 sits between the stroke-size-up and line hotkeys, matching the tenth constructor
        /// parameter; the property name is kept exactly as the field and parameter spell it.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public Tuple<Key, FSharpList<Key>, bool> StrokSizeDownHotKey
        {
            get
            {
                return this.strokSizeDownHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public Tuple<Key, FSharpList<Key>, bool> LineHotKey
        {
            get
            {
                return this.lineHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 11)]
        public Tuple<Key, FSharpList<Key>, bool> EllipseHotKey
        {
            get
            {
                return this.ellipseHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 12)]
        public Tuple<Key, FSharpList<Key>, bool> RectangleHotKey
        {
            get
            {
                return this.rectangleHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 13)]
        public Tuple<Key, FSharpList<Key>, bool> ArrowHotKey
        {
            get
            {
                return this.arrowHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 14)]
        public Tuple<Key, FSharpList<Key>, bool> TextHotKey
        {
            get
            {
                return this.textHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 15)]
        public Tuple<Key, FSharpList<Key>, bool> WhiteboardHotKey
        {
            get
            {
                return this.whiteboardHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 16)]
        public Tuple<Key, FSharpList<Key>, bool> BlackboardHotKey
        {
            get
            {
                return this.blackboardHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 17)]
        public Tuple<Key, FSharpList<Key>, bool> LastColorHotKey
        {
            get
            {
                return this.lastColorHotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 18)]
        public Tuple<Key, FSharpList<Key>, bool> ToggleToolbarVisibleHotKey
        {
            get
            {
                return this.toggleToolbarVisibleHotKey;
            }
        }

        /// <summary>
        /// Indices 19 to 22 belong to the four MiniColorPallet hotkeys, which follow the toolbar
        /// toggle hotkey in the same order the constructor takes them.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 19)]
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet1HotKey
        {
            get
            {
                return this.miniColorPallet1HotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 20)]
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet2HotKey
        {
            get
            {
                return this.miniColorPallet2HotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 21)]
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet3HotKey
        {
            get
            {
                return this.miniColorPallet3HotKey;
            }
        }

        [CompilationMapping(SourceConstructFlags.Field, 22)]
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet4HotKey
        {
            get
            {
                return this.miniColorPallet4HotKey;
            }
        }

        /// <summary>
        /// The last index, 23, is the only record field that is not a hotkey tuple, matching the
        /// constructor's final parameter.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 23)]
        public string SaveScreenshotFolder
        {
            get
            {
                // Returns the stored string unchanged, so a null or empty folder given to the
                // constructor comes back here as null or empty.
                return this.saveScreenshotFolder;
            }
        }
    }
}
