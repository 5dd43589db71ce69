using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Settings
{
    [Serializable]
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
        public FSharpOption<bool> toolbarAlwaysVisibleWhenInkVisible;
        public FSharpOption<bool> showCurrentToolTooltip;
        public FSharpOption<bool> mouseWheelChangesPenSize;
        public FSharpOption<bool> toolbarDoesNotMoveWhenSystemTrayIconClicked;
        public FSharpOption<bool> startOnWindowsLogin;
        public FSharpOption<bool> checkForUpdatesOnStartup;
        public bool sendStatistics;
        public bool enableHotkeys;
        public FSharpOption<ViewModel.Color> brushColor;
        /// <summary>
        /// Each shortcut is an immutable Tuple of a Key, an FSharpList of Keys and a bool, so
        /// changing any part means assigning a whole new tuple. An empty key list is
        /// FSharpList&lt;Key&gt;.Empty, not null. Every shortcut uses the Key type given to the
        /// class.
        /// </summary>
        public Tuple<Key, FSharpList<Key>, bool> inkVisibleHotkey;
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
        public FSharpOption<Tuple<int, int>> lastScreenPos;
        /// <summary>
        /// This is not optional, so an unset scale reads as 0.0 and cannot be told apart from a
        /// stored 0.0.
        /// </summary>
        public double lastUIScale;
        public FSharpOption<LicenceSettings> licence;
        public FSharpOption<ViewModel.SaveScreenShotMode> saveScreenshotMode;
        /// <summary>
        /// The folder is optional apart from saveScreenshotMode, so either one can be stored
        /// without the other.
        /// </summary>
        public FSharpOption<string> saveScreenshotFolder;
        public FSharpOption<bool> screenshotOfRegion;
        /// <summary>
        /// For each of these tip flags, None and Some false are different values, so a check for
        /// "not yet shown" has to decide how to treat both.
        /// </summary>
        public FSharpOption<bool> lineToolTipShown;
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
}
