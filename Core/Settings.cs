/*
 * Defines the program's stored settings and the storage that reads and writes them. EPSettings is
 * a mutable record of pen sizes, toggles, hotkey tuples, window state, licence and language, and
 * it is serialized to JSON field by field. LangugaeMode and LicenceSettings are the value types
 * nested in it, and both have structural equality, ordering and hashing. createFileSystem builds
 * an EPFileSystem of three async functions over one root folder: Load opens a file, writeFileAsync
 * writes under one shared lock with the newest request winning, and saveSettings turns settings
 * into JSON and sends it through writeFileAsync. loadSettings reads the file back through Load and
 * falls back to createDefaultSettings when it finds no usable settings.
 */
using System.Threading;
using System.Collections.Generic;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;

public static partial class Settings
{
    [Serializable]
    [JsonObject(MemberSerialization.Fields)]
    public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// With [Serializable], the field names and types are the stored form of these settings.
        /// Renaming or retyping a field stops earlier saved data from matching it.
        /// </summary>
        public ViewModel.PenSize brushSize;
        /// <summary>
        /// An FSharpOption field that holds None reads as null from C#, so test it before reading
        /// Value. brushSize, unlike the sizes below it, is not optional.
        /// </summary>
        public FSharpOption<ViewModel.PenSize> textSize;
        /// <summary>
        /// createDefaultSettings leaves all six of these per-tool sizes None, so a fresh install
        /// stores none of them and the reader must pick a size when one is missing.
        /// </summary>
        public FSharpOption<ViewModel.PenSize> highlighterSize;
        public FSharpOption<ViewModel.PenSize> lineSize;
        public FSharpOption<ViewModel.PenSize> arrowSize;
        public FSharpOption<ViewModel.PenSize> ellipseSize;
        public FSharpOption<ViewModel.PenSize> rectangleSize;
        public bool rememberContentWhenClosed;
        /// <summary>
        /// Toggles come in two forms. The plain bools (rememberContentWhenClosed, sendStatistics,
        /// enableHotkeys) are simply false until set. The option-wrapped ones can also be None,
        /// which the reader has to map to a fallback of its own.
        /// </summary>
        public FSharpOption<bool> eachToolTracksItsOwnSize;
        /// <summary>
        /// createDefaultSettings leaves every one of these seven option toggles None.
        /// </summary>
        public FSharpOption<bool> toolbarAlwaysVisibleWhenInkVisible;
        public FSharpOption<bool> showCurrentToolTooltip;
        public FSharpOption<bool> mouseWheelChangesPenSize;
        public FSharpOption<bool> toolbarDoesNotMoveWhenSystemTrayIconClicked;
        public FSharpOption<bool> startOnWindowsLogin;
        public FSharpOption<bool> checkForUpdatesOnStartup;
        /// <summary>
        /// In createDefaultSettings, sendStatistics starts false and enableHotkeys starts true.
        /// </summary>
        public bool sendStatistics;
        public bool enableHotkeys;
        /// <summary>
        /// None in the defaults, so no brush colour is stored until one is set.
        /// </summary>
        public FSharpOption<ViewModel.Color> brushColor;
        /// <summary>
        /// Each shortcut is an immutable Tuple of a Key, an FSharpList of Keys and a bool, so
        /// changing any part means assigning a whole new tuple. An empty key list is
        /// FSharpList&lt;Key&gt;.Empty, not null. Every shortcut uses the Key type given to the
        /// class.
        /// </summary>
        public Tuple<Key, FSharpList<Key>, bool> inkVisibleHotkey;
        /// <summary>
        /// createDefaultSettings copies each of these from the matching member of
        /// CreateDefaultSettingsParams, in this same order.
        /// </summary>
        public Tuple<Key, FSharpList<Key>, bool> cursorHotkey;
        public Tuple<Key, FSharpList<Key>, bool> pencilHotkey;
        public Tuple<Key, FSharpList<Key>, bool> highlighterHotkey;
        public Tuple<Key, FSharpList<Key>, bool> eraserHotkey;
        public Tuple<Key, FSharpList<Key>, bool> undoHotkey;
        public Tuple<Key, FSharpList<Key>, bool> clearHotkey;
        public Tuple<Key, FSharpList<Key>, bool> screenshotHotkey;
        public Tuple<Key, FSharpList<Key>, bool> strokeSizeUpHotKey;
        public Tuple<Key, FSharpList<Key>, bool> strokSizeDownHotKey;
        public Tuple<Key, FSharpList<Key>, bool> lineHotKey;
        public Tuple<Key, FSharpList<Key>, bool> ellipseHotKey;
        public Tuple<Key, FSharpList<Key>, bool> rectangleHotKey;
        public Tuple<Key, FSharpList<Key>, bool> arrowHotKey;
        public Tuple<Key, FSharpList<Key>, bool> textHotKey;
        public Tuple<Key, FSharpList<Key>, bool> whiteboardHotKey;
        public Tuple<Key, FSharpList<Key>, bool> blackboardHotKey;
        public Tuple<Key, FSharpList<Key>, bool> lastColorHotKey;
        public Tuple<Key, FSharpList<Key>, bool> toggleToolbarVisibleHotKey;
        public Tuple<Key, FSharpList<Key>, bool> miniColorPallet1HotKey;
        public Tuple<Key, FSharpList<Key>, bool> miniColorPallet2HotKey;
        public Tuple<Key, FSharpList<Key>, bool> miniColorPallet3HotKey;
        public Tuple<Key, FSharpList<Key>, bool> miniColorPallet4HotKey;
        /// <summary>
        /// Both window values are optional pairs of ints. None means no size or position is stored,
        /// as distinct from any stored pair.
        /// </summary>
        public FSharpOption<Tuple<int, int>> lastScreenSize;
        /// <summary>
        /// Both start None in createDefaultSettings. When a pair is present, its two ints are
        /// stored as given, with no range check in this class.
        /// </summary>
        public FSharpOption<Tuple<int, int>> lastScreenPos;
        /// <summary>
        /// This is not optional, so an unset scale reads as 0.0 and cannot be told apart from a
        /// stored 0.0.
        /// </summary>
        public double lastUIScale;
        /// <summary>
        /// None in the defaults. LicenceSettings exposes only getters, so changing the licence
        /// means assigning a new LicenceSettings here.
        /// </summary>
        public FSharpOption<LicenceSettings> licence;
        /// <summary>
        /// None in the defaults, while saveScreenshotFolder starts as Some, so code reading these
        /// must handle a folder with no mode.
        /// </summary>
        public FSharpOption<ViewModel.SaveScreenShotMode> saveScreenshotMode;
        /// <summary>
        /// The folder is optional apart from saveScreenshotMode, so either one can be stored
        /// without the other.
        /// </summary>
        public FSharpOption<string> saveScreenshotFolder;
        /// <summary>
        /// None in the defaults.
        /// </summary>
        public FSharpOption<bool> screenshotOfRegion;
        /// <summary>
        /// For each of these tip flags, None and Some false are different values, so a check for
        /// "not yet shown" has to decide how to treat both.
        /// </summary>
        public FSharpOption<bool> lineToolTipShown;
        /// <summary>
        /// All four tip flags start None in createDefaultSettings.
        /// </summary>
        public FSharpOption<bool> ellipseToolTipShown;
        public FSharpOption<bool> rectangleToolTipShown;
        public FSharpOption<bool> arrowToolTipShown;
        /// <summary>
        /// None means no language is stored.
        /// </summary>
        public FSharpOption<LangugaeMode> language;
        /// <summary>
        /// None means no install identifier is stored. Some can still wrap a null or empty string,
        /// so check the wrapped value separately.
        /// </summary>
        public FSharpOption<string> installId;

        /// <summary>
        /// The record constructor: one argument per field, in field order. SaveSettings passes
        /// them positionally, and the JSON reader matches the argument names to the stored names.
        /// </summary>
        public EPSettings(
            ViewModel.PenSize brushSize,
            FSharpOption<ViewModel.PenSize> textSize,
            FSharpOption<ViewModel.PenSize> highlighterSize,
            FSharpOption<ViewModel.PenSize> lineSize,
            FSharpOption<ViewModel.PenSize> arrowSize,
            FSharpOption<ViewModel.PenSize> ellipseSize,
            FSharpOption<ViewModel.PenSize> rectangleSize,
            bool rememberContentWhenClosed,
            FSharpOption<bool> eachToolTracksItsOwnSize,
            FSharpOption<bool> toolbarAlwaysVisibleWhenInkVisible,
            FSharpOption<bool> showCurrentToolTooltip,
            FSharpOption<bool> mouseWheelChangesPenSize,
            FSharpOption<bool> toolbarDoesNotMoveWhenSystemTrayIconClicked,
            FSharpOption<bool> startOnWindowsLogin,
            FSharpOption<bool> checkForUpdatesOnStartup,
            bool sendStatistics,
            bool enableHotkeys,
            FSharpOption<ViewModel.Color> brushColor,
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
            FSharpOption<Tuple<int, int>> lastScreenSize,
            FSharpOption<Tuple<int, int>> lastScreenPos,
            double lastUIScale,
            FSharpOption<LicenceSettings> licence,
            FSharpOption<ViewModel.SaveScreenShotMode> saveScreenshotMode,
            FSharpOption<string> saveScreenshotFolder,
            FSharpOption<bool> screenshotOfRegion,
            FSharpOption<bool> lineToolTipShown,
            FSharpOption<bool> ellipseToolTipShown,
            FSharpOption<bool> rectangleToolTipShown,
            FSharpOption<bool> arrowToolTipShown,
            FSharpOption<LangugaeMode> language,
            FSharpOption<string> installId)
        {
            // Each argument is stored exactly as given, with no null or range checks, so a null
            // hotkey tuple or an option passed as null (None) goes straight into the field.
            this.brushSize = brushSize;
            this.textSize = textSize;
            this.highlighterSize = highlighterSize;
            this.lineSize = lineSize;
            this.arrowSize = arrowSize;
            this.ellipseSize = ellipseSize;
            this.rectangleSize = rectangleSize;
            this.rememberContentWhenClosed = rememberContentWhenClosed;
            this.eachToolTracksItsOwnSize = eachToolTracksItsOwnSize;
            this.toolbarAlwaysVisibleWhenInkVisible = toolbarAlwaysVisibleWhenInkVisible;
            this.showCurrentToolTooltip = showCurrentToolTooltip;
            this.mouseWheelChangesPenSize = mouseWheelChangesPenSize;
            this.toolbarDoesNotMoveWhenSystemTrayIconClicked = toolbarDoesNotMoveWhenSystemTrayIconClicked;
            this.startOnWindowsLogin = startOnWindowsLogin;
            this.checkForUpdatesOnStartup = checkForUpdatesOnStartup;
            this.sendStatistics = sendStatistics;
            this.enableHotkeys = enableHotkeys;
            this.brushColor = brushColor;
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
            this.lastScreenSize = lastScreenSize;
            this.lastScreenPos = lastScreenPos;
            this.lastUIScale = lastUIScale;
            this.licence = licence;
            this.saveScreenshotMode = saveScreenshotMode;
            this.saveScreenshotFolder = saveScreenshotFolder;
            this.screenshotOfRegion = screenshotOfRegion;
            this.lineToolTipShown = lineToolTipShown;
            this.ellipseToolTipShown = ellipseToolTipShown;
            this.rectangleToolTipShown = rectangleToolTipShown;
            this.arrowToolTipShown = arrowToolTipShown;
            this.language = language;
            this.installId = installId;
        }

        /// <summary>
        /// Casts the argument and hands it to the typed CompareTo. An argument that is not an
        /// EPSettings&lt;Key&gt; throws InvalidCastException, and a null argument reaches the typed
        /// overload as null.
        /// </summary>
        public int CompareTo(object obj)
        {
            return this.CompareTo((EPSettings<Key>)obj);
        }

        /// <summary>
        /// Each property reads and writes its field directly, with no checks and no change
        /// notification. The class is serialized by fields, so these properties are not written to
        /// the JSON as separate members.
        /// </summary>
        public ViewModel.PenSize BrushSize { get { return brushSize; } set { brushSize = value; } }
        public FSharpOption<ViewModel.PenSize> TextSize { get { return textSize; } set { textSize = value; } }
        public FSharpOption<ViewModel.PenSize> HighlighterSize { get { return highlighterSize; } set { highlighterSize = value; } }
        public FSharpOption<ViewModel.PenSize> LineSize { get { return lineSize; } set { lineSize = value; } }
        public FSharpOption<ViewModel.PenSize> ArrowSize { get { return arrowSize; } set { arrowSize = value; } }
        public FSharpOption<ViewModel.PenSize> EllipseSize { get { return ellipseSize; } set { ellipseSize = value; } }
        public FSharpOption<ViewModel.PenSize> RectangleSize { get { return rectangleSize; } set { rectangleSize = value; } }

        public bool RememberContentWhenClosed { get { return rememberContentWhenClosed; } set { rememberContentWhenClosed = value; } }
        public FSharpOption<bool> EachToolTracksItsOwnSize { get { return eachToolTracksItsOwnSize; } set { eachToolTracksItsOwnSize = value; } }
        public FSharpOption<bool> ToolbarAlwaysVisibleWhenInkVisible { get { return toolbarAlwaysVisibleWhenInkVisible; } set { toolbarAlwaysVisibleWhenInkVisible = value; } }
        public FSharpOption<bool> ShowCurrentToolTooltip { get { return showCurrentToolTooltip; } set { showCurrentToolTooltip = value; } }
        public FSharpOption<bool> MouseWheelChangesPenSize { get { return mouseWheelChangesPenSize; } set { mouseWheelChangesPenSize = value; } }
        public FSharpOption<bool> ToolbarDoesNotMoveWhenSystemTrayIconClicked { get { return toolbarDoesNotMoveWhenSystemTrayIconClicked; } set { toolbarDoesNotMoveWhenSystemTrayIconClicked = value; } }
        public FSharpOption<bool> StartOnWindowsLogin { get { return startOnWindowsLogin; } set { startOnWindowsLogin = value; } }
        public FSharpOption<bool> CheckForUpdatesOnStartup { get { return checkForUpdatesOnStartup; } set { checkForUpdatesOnStartup = value; } }
        public bool SendStatistics { get { return sendStatistics; } set { sendStatistics = value; } }
        public bool EnableHotkeys { get { return enableHotkeys; } set { enableHotkeys = value; } }
        public FSharpOption<ViewModel.Color> BrushColor { get { return brushColor; } set { brushColor = value; } }

        public Tuple<Key, FSharpList<Key>, bool> InkVisibleHotkey { get { return inkVisibleHotkey; } set { inkVisibleHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> CursorHotkey { get { return cursorHotkey; } set { cursorHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> PencilHotkey { get { return pencilHotkey; } set { pencilHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> HighlighterHotkey { get { return highlighterHotkey; } set { highlighterHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> EraserHotkey { get { return eraserHotkey; } set { eraserHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> UndoHotkey { get { return undoHotkey; } set { undoHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> ClearHotkey { get { return clearHotkey; } set { clearHotkey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> ScreenshotHotkey { get { return screenshotHotkey; } set { screenshotHotkey = value; } }

        public Tuple<Key, FSharpList<Key>, bool> StrokeSizeUpHotKey { get { return strokeSizeUpHotKey; } set { strokeSizeUpHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> StrokSizeDownHotKey { get { return strokSizeDownHotKey; } set { strokSizeDownHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> LineHotKey { get { return lineHotKey; } set { lineHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> EllipseHotKey { get { return ellipseHotKey; } set { ellipseHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> RectangleHotKey { get { return rectangleHotKey; } set { rectangleHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> ArrowHotKey { get { return arrowHotKey; } set { arrowHotKey = value; } }

        public Tuple<Key, FSharpList<Key>, bool> TextHotKey { get { return textHotKey; } set { textHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> WhiteboardHotKey { get { return whiteboardHotKey; } set { whiteboardHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> BlackboardHotKey { get { return blackboardHotKey; } set { blackboardHotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> LastColorHotKey { get { return lastColorHotKey; } set { lastColorHotKey = value; } }

        public Tuple<Key, FSharpList<Key>, bool> ToggleToolbarVisibleHotKey { get { return toggleToolbarVisibleHotKey; } set { toggleToolbarVisibleHotKey = value; } }

        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet1HotKey { get { return miniColorPallet1HotKey; } set { miniColorPallet1HotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet2HotKey { get { return miniColorPallet2HotKey; } set { miniColorPallet2HotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet3HotKey { get { return miniColorPallet3HotKey; } set { miniColorPallet3HotKey = value; } }
        public Tuple<Key, FSharpList<Key>, bool> MiniColorPallet4HotKey { get { return miniColorPallet4HotKey; } set { miniColorPallet4HotKey = value; } }

        public FSharpOption<Tuple<int, int>> LastScreenSize { get { return lastScreenSize; } set { lastScreenSize = value; } }
        public FSharpOption<Tuple<int, int>> LastScreenPos { get { return lastScreenPos; } set { lastScreenPos = value; } }
        /// <summary>
        /// A plain double that createDefaultSettings starts at 1.0, unlike the optional window
        /// values above, which start None.
        /// </summary>
        public double LastUIScale { get { return lastUIScale; } set { lastUIScale = value; } }

        public FSharpOption<LicenceSettings> Licence { get { return licence; } set { licence = value; } }
        public FSharpOption<ViewModel.SaveScreenShotMode> SaveScreenshotMode { get { return saveScreenshotMode; } set { saveScreenshotMode = value; } }
        public FSharpOption<string> SaveScreenshotFolder { get { return saveScreenshotFolder; } set { saveScreenshotFolder = value; } }
        public FSharpOption<bool> ScreenshotOfRegion { get { return screenshotOfRegion; } set { screenshotOfRegion = value; } }

        public FSharpOption<bool> LineToolTipShown { get { return lineToolTipShown; } set { lineToolTipShown = value; } }
        public FSharpOption<bool> EllipseToolTipShown { get { return ellipseToolTipShown; } set { ellipseToolTipShown = value; } }
        public FSharpOption<bool> RectangleToolTipShown { get { return rectangleToolTipShown; } set { rectangleToolTipShown = value; } }
        public FSharpOption<bool> ArrowToolTipShown { get { return arrowToolTipShown; } set { arrowToolTipShown = value; } }

        public FSharpOption<LangugaeMode> Language { get { return language; } set { language = value; } }
        public FSharpOption<string> InstallId { get { return installId; } set { installId = value; } }
    }

    /// <summary>
    /// The stored language: follow the system language, or a language the user picked.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class LangugaeMode : IEquatable<LangugaeMode>, IStructuralEquatable, IComparable<LangugaeMode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Tags gives the integer kept in _tag for each case. CompareTo orders values by these
        /// numbers, so System (0) sorts before Specified (1).
        /// </summary>
        public static class Tags
        {
            public const int System = 0;
            public const int Specified = 1;
        }
        /// <summary>
        /// _tag is set once by the constructor and drives every test and cast below. Tag, IsSystem
        /// and IsSpecified read it, and Equals, CompareTo and GetHashCode cast to Specified only
        /// when it equals Tags.Specified.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// One System instance is made when the type loads, and the System property returns that
        /// same instance every time. The System case carries no data.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly LangugaeMode _unique_System = new LangugaeMode(Tags.System);
        /// <summary>
        /// The constructor is internal, so outside code gets values only through System and
        /// NewSpecified.
        /// </summary>
        [DebuggerNonUserCode]
        internal LangugaeMode(int _tag) => this._tag = _tag;
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static LangugaeMode System
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get => _unique_System;
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSystem
        {
            [DebuggerNonUserCode]
            get => Tag == Tags.System;
        }
        /// <summary>
        /// Each call builds a new Specified object. Two calls with the same Lang give equal but
        /// distinct objects, so compare them with Equals, not by reference.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static LangugaeMode NewSpecified(ViewModel.Lang item) => new Specified(item);
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsSpecified
        {
            [DebuggerNonUserCode]
            get => Tag == Tags.Specified;
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get => _tag;
        }
        /// <summary>
        /// The Specified case is a subclass whose base constructor fixes _tag to Tags.Specified.
        /// That fixed tag is what lets the methods below cast this to Specified once the tag
        /// matches.
        /// </summary>
        [Serializable]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public sealed class Specified : LangugaeMode
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly ViewModel.Lang item;
            [DebuggerNonUserCode]
            internal Specified(ViewModel.Lang item) : base(Tags.Specified)
            {
                this.item = item;
            }
            /// <summary>
            /// Item is read-only, so the Lang cannot change after construction. A different
            /// language needs a new value from NewSpecified.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public ViewModel.Lang Item
            {
                [DebuggerNonUserCode]
                get => item;
            }
        }
        /// <summary>
        /// Supplies the text the debugger shows for a value, through the DebuggerDisplay attribute,
        /// using F#'s structured printf formatting.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LangugaeMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        /// <summary>
        /// Prints the value with F#'s %+A formatting, which shows the case and, for Specified, its
        /// Lang.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LangugaeMode, string>, Unit, string, string, LangugaeMode>("%+A")).Invoke(this);
        /// <summary>
        /// Both overloads pass F#'s generic comparer, so the typed form and the object form order
        /// values the same way.
        /// </summary>
        public int CompareTo(LangugaeMode obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((LangugaeMode)obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Orders by tag first and only then by Lang. For example, System against Specified gives 0
        /// - 1 = -1. Two Specified values compare their Lang items with comp, and two System values
        /// give 0. A non-null argument of another type throws InvalidCastException at the cast.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            LangugaeMode b = (LangugaeMode)obj;
            if (this == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            if (_tag != b._tag) return _tag - b._tag;
            if (Tag == Tags.Specified)
                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ViewModel.Lang>(comp, ((Specified)this).item, ((Specified)b).item);
            return 0;
        }
        /// <summary>
        /// System hashes to its tag, 0. For Specified, num starts at 1, and (1 &lt;&lt; 6) + (1
        /// &gt;&gt; 2) = 64 + 0 = 64. The result is the constant plus the Lang's hash under comp
        /// plus 64. The hash depends only on the tag and the item, which is also all that Equals
        /// compares, so equal values hash alike.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null) return 0;
            switch (Tag)
            {
                case Tags.Specified:
                {
                    Specified a = (Specified)this;
                    int num = 1;
                    num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ViewModel.Lang>(comp, a.item) + ((num << 6) + (num >> 2)));
                    return num;
                }
                default:
                    return _tag;
            }
        }
        /// <summary>
        /// The parameterless hash uses F#'s generic equality comparer for the Lang item.
        /// </summary>
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Returns false for null, for another type and for differing tags. Two System values are
        /// equal with no further check. Two Specified values are equal when comp says their Lang
        /// items are.
        /// </summary>
        public bool Equals(object other, IEqualityComparer comp)
        {
            LangugaeMode obj = other as LangugaeMode;
            if (this == null) return obj == null;
            if (obj == null || _tag != obj._tag) return false;
            if (Tag == Tags.Specified)
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ViewModel.Lang>(comp, ((Specified)this).item, ((Specified)obj).item);
            return true;
        }
        /// <summary>
        /// The typed form compares Lang items with F#'s generic equality instead of a supplied
        /// comparer. Equals(object) below routes here.
        /// </summary>
        public bool Equals(LangugaeMode obj)
        {
            if (this == null) return obj == null;
            if (obj == null || _tag != obj._tag) return false;
            if (Tag == Tags.Specified)
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ViewModel.Lang>(((Specified)this).item, ((Specified)obj).item);
            return true;
        }
        /// <summary>
        /// Any argument that is not a LangugaeMode, including null, gives false without reaching
        /// the typed Equals.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            LangugaeMode a = obj as LangugaeMode;
            if (a != null) return Equals(a);
            else return false;
        }
    }

    /// <summary>
    /// The stored licence: the activation code the user entered, the licence details the activation
    /// returned, and their signature.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class LicenceSettings : IEquatable<LicenceSettings>, IStructuralEquatable, IComparable<LicenceSettings>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The activation code is kept as six ushort parts. Equality, ordering and hashing use all
        /// six through the tuple.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Tuple<ushort, ushort, ushort, ushort, ushort, ushort> _activationCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal ViewModel.LicenceInfo _licenceInfo;
        /// <summary>
        /// None and Some are distinct here. In comparisons a missing signature (null) orders before
        /// any stored one and never equals one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string> _signature;
        /// <summary>
        /// The only place the three fields are set. The public side has only getters, so a changed
        /// licence means building a new LicenceSettings.
        /// </summary>
        public LicenceSettings(Tuple<ushort, ushort, ushort, ushort, ushort, ushort> activationCode, ViewModel.LicenceInfo licenceInfo, FSharpOption<string> signature)
        {
            this._activationCode = activationCode;
            this._licenceInfo = licenceInfo;
            this._signature = signature;
        }
        /// <summary>
        /// The property names match the constructor's argument names, so a reader that rebuilds the
        /// record through its constructor can pair the stored names with the arguments. Keep them
        /// in step if either is renamed.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Tuple<ushort, ushort, ushort, ushort, ushort, ushort> activationCode
        {
            get => this._activationCode;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public ViewModel.LicenceInfo licenceInfo
        {
            get => this._licenceInfo;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpOption<string> signature
        {
            get => this._signature;
        }
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<LicenceSettings, string>, Unit, string, string, LicenceSettings>("%+A")).Invoke(this);
        public int CompareTo(LicenceSettings obj) => CompareTo(obj, LanguagePrimitives.GenericComparer);
        public int CompareTo(object obj) => CompareTo((LicenceSettings)obj, LanguagePrimitives.GenericComparer);
        /// <summary>
        /// Orders field by field, each with comp: activation code first, then licence details, then
        /// signature. The first non-zero result decides. A non-null argument of another type throws
        /// InvalidCastException.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            LicenceSettings b = (LicenceSettings)obj;
            if (this == null) return b == null ? 0 : -1;
            if (b == null) return 1;
            int c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>(comp, _activationCode, b._activationCode);
            if (c != 0) return c;
            c = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<ViewModel.LicenceInfo>(comp, _licenceInfo, b._licenceInfo);
            if (c != 0) return c;
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, _signature, b._signature);
        }
        /// <summary>
        /// Hashes the fields in reverse order, signature first. num starts at 0, so the first step
        /// adds only the constant to the signature's hash. Each later step adds the constant, the
        /// next field's hash and (num &lt;&lt; 6) + (num &gt;&gt; 2) of the running value, so
        /// swapping two field values changes the result.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this == null) return 0;
            int num = 0;
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<FSharpOption<string>>(comp, _signature) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<ViewModel.LicenceInfo>(comp, _licenceInfo) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>(comp, _activationCode) + ((num << 6) + (num >> 2)));
            return num;
        }
        public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        /// <summary>
        /// Checks all three fields with comp and stops at the first mismatch. Null or another type
        /// gives false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this == null) return obj == null;
            LicenceSettings b = obj as LicenceSettings;
            if (b == null) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>(comp, _activationCode, b._activationCode) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<ViewModel.LicenceInfo>(comp, _licenceInfo, b._licenceInfo) && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<FSharpOption<string>>(comp, _signature, b._signature);
        }
        /// <summary>
        /// The same three-field check, using F#'s generic equality instead of a supplied comparer.
        /// Equals(object) routes here.
        /// </summary>
        public bool Equals(LicenceSettings obj)
        {
            if (this == null) return obj == null;
            if (obj == null) return false;
            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>(_activationCode, obj._activationCode) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<ViewModel.LicenceInfo>(_licenceInfo, obj._licenceInfo) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpOption<string>>(_signature, obj._signature);
        }
        public sealed override bool Equals(object obj)
        {
            LicenceSettings b = obj as LicenceSettings;
            if (b != null) return Equals(b);
            else return false;
        }
    }

    /// <summary>
    /// The program's storage: files in the local storage directory (folder None) or in a folder
    /// under it (Some folder), and the settings file. Load gives None for a file that is not there.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class EPFileSystem<Key>
    {
        /// <summary>
        /// _Load takes a folder and a file name and gives an async that yields Some open stream or
        /// None. The caller owns the stream and must dispose it, as loadSettings does by wrapping
        /// it in a StreamReader.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<Tuple<FSharpOption<string>, string>, FSharpAsync<FSharpOption<Stream>>> _Load;
        /// <summary>
        /// _writeFileAsync takes a folder, a file name and the bytes to write, with the same folder
        /// meaning as _Load.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<Tuple<FSharpOption<string>, string, byte[]>, FSharpAsync<Unit>> _writeFileAsync;
        /// <summary>
        /// _saveSettings turns a settings value into an async write of the settings file.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpFunc<EPSettings<Key>, FSharpAsync<Unit>> _saveSettings;
        /// <summary>
        /// Holds the three functions exactly as given. createFileSystem builds them so they share
        /// one path rule and one write lock.
        /// </summary>
        public EPFileSystem(FSharpFunc<Tuple<FSharpOption<string>, string>, FSharpAsync<FSharpOption<Stream>>> Load, FSharpFunc<Tuple<FSharpOption<string>, string, byte[]>, FSharpAsync<Unit>> writeFileAsync, FSharpFunc<EPSettings<Key>, FSharpAsync<Unit>> saveSettings)
        {
            this._Load = Load;
            this._writeFileAsync = writeFileAsync;
            this._saveSettings = saveSettings;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public FSharpFunc<Tuple<FSharpOption<string>, string>, FSharpAsync<FSharpOption<Stream>>> Load
        {
            get => this._Load;
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public FSharpFunc<Tuple<FSharpOption<string>, string, byte[]>, FSharpAsync<Unit>> writeFileAsync
        {
            get => this._writeFileAsync;
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public FSharpFunc<EPSettings<Key>, FSharpAsync<Unit>> saveSettings
        {
            get => this._saveSettings;
        }
    }

    /// <summary>
    /// The settings file, in the local storage directory.
    /// </summary>
    public static string settingsFileName
    {
        // saveSettings and loadSettings both use this name with folder None, so they write and
        // read the same file at the storage root.
        get => "settings.json";
    }

    /// <summary>
    /// The storage over a root folder (the local storage directory). Settings are written as JSON
    /// with F# options as plain values or null.
    /// </summary>
    public static EPFileSystem<Key> createFileSystem<Key>(string localStorageDir)
    {
        // Every async value in these functions is built through this builder's Delay, Return, Bind
        // and Zero calls.
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // None arrives from F# as null, so a null folder means the root itself. For example, None
        // with settings.json gives the root joined to settings.json. Some "shots" with a.png gives
        // the root, shots and a.png joined by Path.Combine.
        Func<FSharpOption<string>, string, string> filePath = (folder, fileName) =>
            folder == null ? Path.Combine(localStorageDir, fileName) : Path.Combine(localStorageDir, folder.Value, fileName);
        // Load wraps its work in Delay, so the path is built and the file checked each time the
        // returned async runs, not when Load is called. Running the same async twice opens the
        // file twice.
        FSharpFunc<Tuple<FSharpOption<string>, string>, FSharpAsync<FSharpOption<Stream>>> load = FuncConvert.FromFunc<Tuple<FSharpOption<string>, string>, FSharpAsync<FSharpOption<Stream>>>(folderAndFile =>
            builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpOption<Stream>>>(unitVar => {
                string path = filePath(folderAndFile.Item1, folderAndFile.Item2);
                // Returns null (None) when the file is missing. When the file exists it is opened
                // for reading, and any exception from opening it comes out of the async when it
                // runs.
                return builder.Return(File.Exists(path) ? FSharpOption<Stream>.Some(File.OpenRead(path)) : null);
            })));
        // Writes run one at a time, and a write that was asked for before the last one written to
        // the same file is dropped, so the file ends with the newest contents.
        var lastWritten = new Dictionary<string, long>();
        // Shared by every write made through this file system. Each request takes the next number
        // from it.
        long writeCount = 0;
        FSharpFunc<Tuple<FSharpOption<string>, string, byte[]>, FSharpAsync<Unit>> writeFileAsync = FuncConvert.FromFunc<Tuple<FSharpOption<string>, string, byte[]>, FSharpAsync<Unit>>(folderFileAndBytes => {
            // The number is taken when writeFileAsync is called, before its async runs. It
            // therefore records the order of the requests, not the order in which their asyncs
            // start. Interlocked keeps numbers unique when calls come from several threads.
            long order = Interlocked.Increment(ref writeCount);
            // Only the path building and the write itself are delayed until the async runs.
            return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar => {
                string path = filePath(folderFileAndBytes.Item1, folderFileAndBytes.Item2);
                // One lock covers all paths, so writes to different files also wait for each
                // other, and the lastWritten check and its update happen as one step.
                lock (lastWritten) {
                    // Writes when the path has never been written or its stored number is older.
                    // For example, request A gets 1 and B gets 2. If B runs first, it writes and
                    // stores 2, and then A finds 1 < 2 and is skipped. Paths are keys exactly as
                    // built, compared with the dictionary's default ordinal string comparison.
                    if (!lastWritten.TryGetValue(path, out long last) || last < order) {
                        // Creates the target folder and any missing parents, and does nothing if
                        // the folder already exists.
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        // Replaces the whole file. If this throws, lastWritten is not updated, so
                        // an older request for the same path can still write afterwards.
                        File.WriteAllBytes(path, folderFileAndBytes.Item3);
                        lastWritten[path] = order;
                    }
                }
                // Gives the async's unit result whether or not the write happened, so callers
                // cannot tell a dropped write from a completed one.
                return builder.Zero();
            }));
        });
        // The JSON is produced and encoded as UTF-8 when saveSettings is called, not when its
        // async runs. Later changes to the mutable settings object are therefore not saved by that
        // call, and a serializer exception is thrown at the call itself. The write then follows
        // writeFileAsync's ordering, at the root folder.
        FSharpFunc<EPSettings<Key>, FSharpAsync<Unit>> saveSettings = FuncConvert.FromFunc<EPSettings<Key>, FSharpAsync<Unit>>(settings =>
            writeFileAsync.Invoke(new Tuple<FSharpOption<string>, string, byte[]>(null, settingsFileName, Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(settings, new Common.OptionConverter())))));
        return new EPFileSystem<Key>(load, writeFileAsync, saveSettings);
    }

    /// <summary>
    /// The settings of a first run: the platform's default hotkeys and screenshot folder; the
    /// options are None, for the start-up to give them its own fallbacks.
    /// </summary>
    public static EPSettings<Key> createDefaultSettings<Key>(CreateDefaultSettingsParams<Key> pars)
    {
        // The arguments are positional and must follow the constructor's order exactly, so a new
        // field needs its default added here at the same place. The fixed values are a Medium
        // brush, content not remembered, statistics off, hotkeys on and UI scale 1.0. The
        // screenshot folder is wrapped in Some even if the given folder is null.
        return new EPSettings<Key>(
            ViewModel.PenSize.Medium,
            null, null, null, null, null, null,
            false,
            null, null, null, null, null, null, null,
            false,
            true,
            null,
            pars.InkVisibleHotkey,
            pars.CursorHotkey,
            pars.PencilHotkey,
            pars.HighlighterHotkey,
            pars.EraserHotkey,
            pars.UndoHotkey,
            pars.ClearHotkey,
            pars.ScreenshotHotkey,
            pars.StrokeSizeUpHotKey,
            pars.StrokSizeDownHotKey,
            pars.LineHotKey,
            pars.EllipseHotKey,
            pars.RectangleHotKey,
            pars.ArrowHotKey,
            pars.TextHotKey,
            pars.WhiteboardHotKey,
            pars.BlackboardHotKey,
            pars.LastColorHotKey,
            pars.ToggleToolbarVisibleHotKey,
            pars.MiniColorPallet1HotKey,
            pars.MiniColorPallet2HotKey,
            pars.MiniColorPallet3HotKey,
            pars.MiniColorPallet4HotKey,
            null, null,
            1.0,
            null,
            null,
            FSharpOption<string>.Some(pars.SaveScreenshotFolder),
            null, null, null, null, null,
            null,
            null);
    }

    /// <summary>
    /// Reads the settings file back: the settings and the file's text ("" when there is no file).
    /// A missing file, or one that does not parse, gives the defaults.
    /// </summary>
    public static FSharpAsync<Tuple<EPSettings<Key>, string>> loadSettings<Key>(EPFileSystem<Key> fileSystem, CreateDefaultSettingsParams<Key> defaultSettingsParams)
    {
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        // Binds on Load for settings.json at the root, so the rest runs only after Load's async
        // yields Some stream or None.
        return builder.Bind(fileSystem.Load.Invoke(new Tuple<FSharpOption<string>, string>(null, settingsFileName)), FuncConvert.FromFunc<FSharpOption<Stream>, FSharpAsync<Tuple<EPSettings<Key>, string>>>(file => {
            string settingsString = "";
            if (file != null)
            {
                // Disposing the reader also closes the stream that Load opened.
                using (StreamReader reader = new StreamReader(file.Value))
                    settingsString = reader.ReadToEnd();
            }
            EPSettings<Key> settings = null;
            try
            {
                // Only JsonException and its subclasses are caught here. Other exceptions come out
                // of the async, and that includes a failure while reading above. A null result,
                // such as from the JSON text null, also leads to the defaults below.
                settings = JsonConvert.DeserializeObject<EPSettings<Key>>(settingsString, new Common.OptionConverter());
            }
            catch (JsonException)
            {
            }
            // Fresh defaults are built on each call and are not saved here. The raw text is
            // returned unchanged, even when defaults replaced what it held.
            return builder.Return(new Tuple<EPSettings<Key>, string>(settings ?? createDefaultSettings(defaultSettingsParams), settingsString));
        }));
    }
}
