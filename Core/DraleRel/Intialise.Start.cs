/*
 * Wires the program together at start-up. It loads the stored settings, chooses the language and
 * builds the toolbar, settings, about, upgrade and advertising view models. Through subscriptions
 * it then connects the licence state, the undo history, one ink window per screen, screenshots,
 * the toolbar UI, hotkeys, setting resets, saving, command-line activation and the quit sequence.
 * Mutable state shared between handlers lives in FSharpRef cells that closures read when events
 * fire: the current licence, the undo lists, the ink windows, the last colour and the activate
 * function. Order matters: the undo lists are reset only after every window exists, and activate
 * is filled once saveSettings exists and before the command line can call it.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;
using static DraleRel.InkWindow;
using static Settings;
using static ViewModel;

namespace DraleRel
{
    public static partial class Intialise
    {
        /// <summary>
        /// Adds a line to the trace kept since start and writes it to the trace listeners.
        /// </summary>
        internal static Unit GlobalTraceWriteLine<T>(List<string> globalTraceStack, T line)
        {
            // The list only grows and keeps every traced line since start-up, as well as writing
            // it out.
            globalTraceStack.Add(line.ToString());
            Core.trace(line.ToString());
            return null;
        }

        /// <summary>
        /// After a hotkey's action: shows the toolbar and ink, and focuses, when the hotkey asks for it.
        /// </summary>
        internal static Unit ShowToolbarAfterHotkey<Key>(ToolsViewModel toolbarViewModel, SettingsViewModel<Key> settingsViewModel, bool requireToolbarVisible, Unit unitVar)
        {
            // Builds the closure for these arguments and runs it at once.
            return new ShowToolbarForHotkey<Key>(toolbarViewModel, settingsViewModel, requireToolbarVisible).Invoke(unitVar);
        }

        /// <summary>
        /// The deactivation's outcome: on success the stored licence is dropped and the program is
        /// not licenced any more; either way the deactivation is over.
        /// </summary>
        internal static FSharpFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>> AfterDeactivation<Key>(SettingsViewModel<Key> settingsViewModel, BehaviorSubject<LicencingStatus> licencingStatus, FSharpRef<FSharpOption<LicenceSettings>> currentLicence, FSharpAsyncBuilder builder)
        {
            // The returned function is the continuation run on the deactivation result; it hands
            // the result on unchanged as an async value.
            return FuncConvert.FromFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>(result => {
                if (result.IsOk)
                {
                    // currentLicence is the same cell that SaveSettings receives, so saves made
                    // after this see None.
                    currentLicence.Value = null;
                    licencingStatus.OnNext(LicencingStatus.NotLicenced);
                }
                // Runs for Ok and Error alike, so the settings window always leaves its
                // in-progress state.
                settingsViewModel.DeactivationState.OnNext(DeactivationState.Idle);
                return builder.Return(result);
            });
        }

        /// <summary>
        /// The system's language, when the program has it (matched by the case names, which are
        /// language codes); otherwise English.
        /// </summary>
        internal static Lang systemLanguage()
        {
            // e.g. a German UI culture gives "de", which would match a Lang case named DE
            // regardless of letter case.
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            UnionCaseInfo[] cases = FSharpType.GetUnionCases(typeof(Lang), null);
            UnionCaseInfo found = Array.Find(cases, c => string.Equals(c.Name, code, StringComparison.OrdinalIgnoreCase));
            // Lang cases have no fields here, so MakeUnion gets an empty argument array; when no
            // case matches, EN is used.
            return found == null ? Lang.EN : (Lang)FSharpValue.MakeUnion(found, new object[0], null);
        }

        /// <summary>
        /// F# None is null, so a null option yields the fallback value.
        /// </summary>
        private static T defaultArg<T>(FSharpOption<T> option, T value) => option == null ? value : option.Value;

        private static byte[] readFile<Key>(EPFileSystem<Key> persistence, string fileName)
        {
            // Blocks until storage answers; the first tuple item is None, so only the file name
            // selects the file.
            FSharpOption<Stream> file = FSharpAsync.RunSynchronously(persistence.Load.Invoke(new Tuple<FSharpOption<string>, string>(null, fileName)), null, null);
            if (file == null)
            {
                // A missing file gives null, which start-up treats as no saved content.
                return null;
            }
            using (Stream stream = file.Value)
            using (MemoryStream memory = new MemoryStream())
            {
                // Copies the whole stream into memory; both streams are disposed when the block
                // ends.
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>
        /// The mode is captured when the action is built, so each hotkey gets its own fixed mode.
        /// </summary>
        private static FSharpFunc<Unit, Unit> setBrushMode(ToolsViewModel toolbarViewModel, BrushMode mode)
        {
            return FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                toolbarViewModel.BrushMode.OnNext(mode);
                return null;
            });
        }

        private static FSharpFunc<Unit, Unit> toggleWhiteboardMode(ToolsViewModel toolbarViewModel, WhiteboardMode mode)
        {
            return FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                // Pressing the active mode again turns it off: with White on, the White hotkey
                // gives Off, while with Black on it switches to White.
                toolbarViewModel.WhiteboardMode.OnNext(toolbarViewModel.WhiteboardMode.Value.Equals(mode) ? WhiteboardMode.Off : mode);
                return null;
            });
        }

        /// <summary>
        /// The general settings of the settings window, by their names in SettingsViewModel.
        /// </summary>
        private static readonly string[] generalSettings = { "RememberContentWhenClosed", "EachToolHasOwnSize", "StartOnWindowsLogin", "SendCrashDataToTANK", "mouseWheelAdjustPenSize", "checkForUpdates" };

        /// <summary>
        /// Sets the settings that part chooses back to their values in defaults; the save follows as
        /// for any change.
        /// </summary>
        private static FSharpFunc<Unit, Unit> resetSettings<Key>(SettingsViewModel<Key> settingsViewModel, SettingsViewModel<Key> defaults, Func<PropertyInfo, bool> part)
        {
            // Works by reflection: for each SettingsViewModel property that part accepts, it reads
            // Value from the defaults' subject and pushes it with OnNext into the live one, so
            // every selected property must have Value and OnNext. A generalSettings name with no
            // matching property is simply not reset.
            return FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                foreach (PropertyInfo property in typeof(SettingsViewModel<Key>).GetProperties().Where(part))
                {
                    object value = property.PropertyType.GetProperty("Value").GetValue(property.GetValue(defaults));
                    property.PropertyType.GetMethod("OnNext").Invoke(property.GetValue(settingsViewModel), new[] { value });
                }
                return null;
            });
        }

        /// <summary>
        /// The start-up, up to the update check: settings, language, view models, licence, undo
        /// store and ink windows, screenshots, toolbar UI, hotkeys, saving and quitting. Gives the
        /// toolbar's, the settings' and the advertising view models.
        /// </summary>
        internal static Tuple<ToolsViewModel, SettingsViewModel<Key>, AdvertisingViewModel> startMelriTra<Key, StrokeItem, TextItem>(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars)
        {
            // The trace lines gathered here go to every hotkey registration through setHotKey.
            List<string> globalTraceStack = new List<string>();

            // Settings: the file's, or the defaults when there is none.
            Tuple<EPSettings<Key>, string> loaded = FSharpAsync.RunSynchronously(loadSettings(pars.persistence, pars.createDefaultSettingsParams), null, null);
            EPSettings<Key> settings = loaded.Item1;
            // The raw settings text is kept beside the parsed settings and handed to each hotkey
            // registration.
            string settingsString = loaded.Item2;

            // Language: the stored one, or the system's.
            Lang systemLang = systemLanguage();
            // No stored language, or the System mode, both mean the system language; otherwise the
            // value is cast to Specified for its language, and any other case makes that cast
            // throw InvalidCastException.
            Lang lang = settings.language == null || settings.language.Value.IsSystem ? systemLang : ((LangugaeMode.Specified)settings.language.Value).Item;

            // View models, seeded from the settings.
            Tuple<int, int> screenDimensions = pars.getScreenDimensions.Invoke(null);
            // The saved toolbar position is reused only on a screen of the same size: a saved
            // (1920, 1080) against a current (1920, 1080) restores lastScreenPos, while any other
            // size, or no saved size, gives None.
            FSharpOption<Tuple<int, int>> startUpPosition = Equals(settings.lastScreenSize, FSharpOption<Tuple<int, int>>.Some(screenDimensions)) ? settings.lastScreenPos : null;
            // The first palette entry, black, is also the current colour when none is stored.
            Tuple<Color, Color, Color, Color> colorPallet = new Tuple<Color, Color, Color, Color>(ViewModel.black, new Color(255, 0, 0), new Color(0, 160, 0), new Color(0, 90, 255));
            PenSize brushSize = settings.brushSize;
            // The six per-tool sizes fall back to the single brush size when not stored; the tool
            // starts as Cursor, whiteboard mode starts Off, and both position subjects start at
            // startUpPosition.
            ToolsViewModel toolbarViewModel = new ToolsViewModel(
                pars.debugMode,
                new BehaviorSubject<Lang>(systemLang),
                new BehaviorSubject<Lang>(lang),
                new BehaviorSubject<bool>(true),
                new BehaviorSubject<bool>(true),
                new Subject<Unit>(),
                new BehaviorSubject<BrushMode>(BrushMode.Cursor),
                new BehaviorSubject<PenSize>(brushSize),
                new BehaviorSubject<PenSize>(defaultArg(settings.textSize, brushSize)),
                new BehaviorSubject<PenSize>(defaultArg(settings.highlighterSize, brushSize)),
                new BehaviorSubject<PenSize>(defaultArg(settings.lineSize, brushSize)),
                new BehaviorSubject<PenSize>(defaultArg(settings.arrowSize, brushSize)),
                new BehaviorSubject<PenSize>(defaultArg(settings.ellipseSize, brushSize)),
                new BehaviorSubject<PenSize>(defaultArg(settings.rectangleSize, brushSize)),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new BehaviorSubject<Color>(defaultArg(settings.brushColor, colorPallet.Item1)),
                new BehaviorSubject<Tuple<Color, Color, Color, Color>>(colorPallet),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<WhiteboardMode>(WhiteboardMode.Off),
                new Subject<Unit>(),
                new Subject<string>(),
                new Subject<FSharpFunc<FileStream, Unit>>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new BehaviorSubject<FSharpOption<Tuple<int, int>>>(startUpPosition),
                new BehaviorSubject<FSharpOption<Tuple<int, int>>>(startUpPosition),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<bool>(false),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new Subject<bool>(),
                new Subject<UpdateScreenInfo>(),
                new BehaviorSubject<bool>(defaultArg(settings.lineToolTipShown, false)),
                new BehaviorSubject<bool>(defaultArg(settings.ellipseToolTipShown, false)),
                new BehaviorSubject<bool>(defaultArg(settings.rectangleToolTipShown, false)),
                new BehaviorSubject<bool>(defaultArg(settings.arrowToolTipShown, false)));
            // A local function, so the view model that the reset buttons read from is built
            // exactly like the loaded one, with the same fallbacks for settings a file lacks.
            SettingsViewModel<Key> settingsViewModelOf(EPSettings<Key> settings) => new SettingsViewModel<Key>(
                new BehaviorSubject<bool>(settings.rememberContentWhenClosed),
                new BehaviorSubject<bool>(defaultArg(settings.eachToolTracksItsOwnSize, false)),
                new BehaviorSubject<bool>(defaultArg(settings.toolbarAlwaysVisibleWhenInkVisible, true)),
                new BehaviorSubject<bool>(defaultArg(settings.showCurrentToolTooltip, true)),
                new BehaviorSubject<bool>(defaultArg(settings.mouseWheelChangesPenSize, false)),
                new BehaviorSubject<bool>(defaultArg(settings.toolbarDoesNotMoveWhenSystemTrayIconClicked, false)),
                new BehaviorSubject<bool>(defaultArg(settings.startOnWindowsLogin, false)),
                new BehaviorSubject<bool>(defaultArg(settings.checkForUpdatesOnStartup, true)),
                new BehaviorSubject<bool>(settings.sendStatistics),
                new BehaviorSubject<bool>(settings.enableHotkeys),
                new BehaviorSubject<bool>(false),
                new BehaviorSubject<bool>(defaultArg(settings.screenshotOfRegion, true)),
                new BehaviorSubject<SaveScreenShotMode>(defaultArg(settings.saveScreenshotMode, SaveScreenShotMode.Ask)),
                new BehaviorSubject<string>(defaultArg(settings.saveScreenshotFolder, pars.createDefaultSettingsParams.SaveScreenshotFolder)),
                new Subject<Unit>(),
                new Subject<Unit>(),
                new FSharpRef<FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>>(null),
                new BehaviorSubject<DeactivationState>(DeactivationState.Idle),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.inkVisibleHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.cursorHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.pencilHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.highlighterHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.eraserHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.undoHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.clearHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.screenshotHotkey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.strokeSizeUpHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.strokSizeDownHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.lineHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.ellipseHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.rectangleHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.arrowHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.textHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.whiteboardHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.blackboardHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.lastColorHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.toggleToolbarVisibleHotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.miniColorPallet1HotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.miniColorPallet2HotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.miniColorPallet3HotKey),
                new BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>(settings.miniColorPallet4HotKey));
            SettingsViewModel<Key> settingsViewModel = settingsViewModelOf(settings);
            EpicPenUIViewModel epicPenUIViewModel = new EpicPenUIViewModel();
            BehaviorSubject<LicencingStatus> licencingStatus = new BehaviorSubject<LicencingStatus>(LicencingStatus.NotLicenced);
            // "a.b.c" becomes three integers, e.g. "3.1.7" gives 3, 1 and 7; fewer than three
            // parts makes the indexing below throw IndexOutOfRangeException, and a non-numeric
            // part throws FormatException.
            int[] version = pars.appVersion.Split('.').Select(int.Parse).ToArray();
            AboutViewModel aboutViewModel = new AboutViewModel(pars.gitSHA, pars.buildDate, new Tuple<int, int, int>(version[0], version[1], version[2]), pars.debugMode, pars.isBeta, licencingStatus);
            // Starts empty; the upgrade view model holds this ref rather than a function, so it
            // calls whatever function is assigned later.
            FSharpRef<FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ActivationResult>>> activate = new FSharpRef<FSharpFunc<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>, FSharpAsync<ActivationResult>>>(null);
            UpgradeViewModel upgradeViewModel = new UpgradeViewModel(activate);
            AdvertisingViewModel advertisingViewModel = new AdvertisingViewModel(new Subject<ViewModel.Advertising.Advertisment>(), new Subject<Unit>());

            // Licence: the stored licence is kept (and saved back), but only an activation through
            // the activator makes the program licenced. isPro follows the licencing status.
            FSharpRef<FSharpOption<LicenceSettings>> currentLicence = new FSharpRef<FSharpOption<LicenceSettings>>(settings.licence);
            // The BehaviorSubject replays NotLicenced at once, so isPro starts false; any other
            // status sets it true.
            Core.robustSubscribe(FuncConvert.FromFunc<LicencingStatus, Unit>(status => {
                toolbarViewModel.isPro.OnNext(!status.IsNotLicenced);
                return null;
            }), licencingStatus);
            // DeactivateClick is a ref cell: the function CheckDeactivationAuth returns is stored
            // here and not run yet.
            settingsViewModel.DeactivateClick.Value = CheckDeactivationAuth(settingsViewModel, licencingStatus, currentLicence, pars.activator);

            // Undo store: the states of every ink window, newest first.
            FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory = new FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>(FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty);
            FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead = new FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>(FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty);
            Subject<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> newUndoStateObv = new Subject<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>();
            FSharpFunc<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>, Unit> addMapToUndoStack = new PushUndoState<StrokeItem, TextItem>(strokeHistory, strokeHistoryPlusHead);
            RecordPageEdit<StrokeItem, TextItem> newInkUndoState = new RecordPageEdit<StrokeItem, TextItem>(strokeHistoryPlusHead, addMapToUndoStack);
            PageEntryOrEmpty<StrokeItem, TextItem> undoStateOfWindow = new PageEntryOrEmpty<StrokeItem, TextItem>();
            // Undo and clear are each handled once for all windows, through the shared lists; undo
            // also receives newUndoStateObv, the stream each window's undo input is mapped from.
            Core.robustSubscribe(new UndoLastChange<StrokeItem, TextItem>(newUndoStateObv, strokeHistory, strokeHistoryPlusHead), toolbarViewModel.UndoClicked);
            Core.robustSubscribe(new PushClearedState<StrokeItem, TextItem>(strokeHistoryPlusHead, addMapToUndoStack), toolbarViewModel.ClearClicked);

            // Screenshots: from the ink windows (a region), the toolbar's button and the hotkey.
            FSharpFunc<Tuple<FSharpOption<Rect>, bool, SettingsViewModel<Key>, ToolsViewModel>, Unit> takeScreenShotInternal = new StartScreenshot<Key, StrokeItem, TextItem>(pars);
            // The toolbar button and the screenshot hotkey both go through takeScreenShot, while
            // ink windows call takeScreenShotInternal directly with their own region and clipboard
            // choice.
            FSharpFunc<Unit, Unit> takeScreenShot = new TakeScreenshotOrPickRegion<Key>(toolbarViewModel, settingsViewModel, takeScreenShotInternal);
            Core.robustSubscribe(takeScreenShot, toolbarViewModel.TakeScreenshotClicked);

            // One ink window per screen; the content kept from the last run goes to the first.
            StrokeItem[] initialInkStrokes = new StrokeItem[0];
            TextItem[] initialTextItems = new TextItem[0];
            // Saved content is read only when this setting is on; a missing file leaves the empty
            // arrays in place.
            if (settings.rememberContentWhenClosed)
            {
                byte[] ink = readFile(pars.persistence, pars.inkFileName);
                byte[] text = readFile(pars.persistence, pars.textFileName);
                initialInkStrokes = ink == null ? initialInkStrokes : pars.getDrawnFromBytes.Invoke(ink);
                initialTextItems = text == null ? initialTextItems : pars.getTextFromBytes.Invoke(text);
            }
            FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> initialState = MapModule.Empty<int, Tuple<StrokeItem[], TextItem[]>>();
            List<InkWindowInfo<StrokeItem, TextItem>> inkWindows = new List<InkWindowInfo<StrokeItem, TextItem>>();
            int index = 0;
            // With no screens the loop does not run, leaving no windows and an empty initial
            // state.
            foreach (ScreenInfo screen in pars.getScreens.Invoke(null))
            {
                // Only the window at index 0 gets the restored content: with three screens,
                // windows 1 and 2 start empty.
                StrokeItem[] strokes = index == 0 ? initialInkStrokes : new StrokeItem[0];
                TextItem[] texts = index == 0 ? initialTextItems : new TextItem[0];
                initialState = initialState.Add(index, new Tuple<StrokeItem[], TextItem[]>(strokes, texts));
                // A fixed copy of the index, used as this window's number for its undo stream and
                // its edit recorder.
                int i = index;
                LoadWindowParams<StrokeItem, TextItem> loadWindowParams = new LoadWindowParams<StrokeItem, TextItem>(
                    toolbarViewModel,
                    screen,
                    strokes,
                    texts,
                    pars.debugMode,
                    ObservableModule.map(undoStateOfWindow.Invoke(i), newUndoStateObv),
                    newInkUndoState.Invoke(i),
                    settingsViewModel.mouseWheelAdjustPenSize,
                    new SignalSubject(toolbarViewModel.PenSizeIncreasedClick),
                    new SignalSubject(toolbarViewModel.PenSizeDecreaseClick),
                    settingsViewModel.EachToolHasOwnSize,
                    FuncConvert.FromFunc<Tuple<FSharpOption<Rect>, bool>, Unit>(regionAndToClipboard =>
                        takeScreenShotInternal.Invoke(new Tuple<FSharpOption<Rect>, bool, SettingsViewModel<Key>, ToolsViewModel>(regionAndToClipboard.Item1, regionAndToClipboard.Item2, settingsViewModel, toolbarViewModel))),
                    settingsViewModel.showTooltipForCurrentTool);
                // Windows are created in screen order, so a window's position in the list matches
                // its index.
                inkWindows.Add(pars.createInkWindow.Invoke(loadWindowParams));
                index = index + 1;
            }
            // Held in a ref so the quit handlers below reach the windows through it.
            FSharpRef<FSharpList<InkWindowInfo<StrokeItem, TextItem>>> currentInkWindows = new FSharpRef<FSharpList<InkWindowInfo<StrokeItem, TextItem>>>(ListModule.OfSeq(inkWindows));
            // A window may report a first state while it is made (the WPF text surface does, with
            // no strokes): the restored state is the first one that undo keeps.
            strokeHistory.Value = FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty;
            strokeHistoryPlusHead.Value = FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty;
            addMapToUndoStack.Invoke(initialState);

            // The toolbar UI; it gives the UI scale that the settings keep.
            BehaviorSubject<double> toolbarUIScale = pars.initialiseUI.Invoke(new ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Key>(epicPenUIViewModel, toolbarViewModel, settingsViewModel, aboutViewModel, upgradeViewModel, advertisingViewModel, null, pars.localStorageDir, settings.lastUIScale, FuncConvert.FromAction<string>(Core.trace), pars.debugMode));
            FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings = SaveSettings(pars, toolbarViewModel, systemLang, settingsViewModel, currentLicence, toolbarUIScale);
            // Filled only now, because activation needs saveSettings; the upgrade view model and
            // the command-line activation below both call through this ref.
            activate.Value = Activate(ActivateFirstTime(licencingStatus, currentLicence, pars.activator, saveSettings));

            // The toolbar shows whenever the ink does, if the settings ask for it.
            Core.robustSubscribe(new ShowToolbarWithInk(toolbarViewModel), ObservableModule.combineLatest(settingsViewModel.ToolbarAlwaysVisibleWhenInkVisible, toolbarViewModel.InkVisible));

            // Hotkeys: (requireToolbarVisible, proTool, action) for each.
            FSharpFunc<Unit, Unit> toggleInkVisible = FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                // Signals InkVisibleDown first, then asks ShowOrHideInk for the opposite of the
                // current visibility.
                toolbarViewModel.InkVisibleDown.OnNext(null);
                return new ShowOrHideInk(toolbarViewModel).Invoke(new Tuple<bool, bool>(true, !toolbarViewModel.InkVisible.Value));
            });
            // lastColor and currentColor start equal, so the last-colour hotkey changes nothing
            // until the colour first changes.
            FSharpRef<Color> lastColor = new FSharpRef<Color>(toolbarViewModel.CurrentColor.Value);
            FSharpRef<Color> currentColor = new FSharpRef<Color>(toolbarViewModel.CurrentColor.Value);
            Core.robustSubscribe(FuncConvert.FromFunc<Color, Unit>(color => {
                // The subject's first replay equals currentColor and is ignored; a real change
                // moves the old colour into lastColor. E.g. black then red leaves last black; the
                // hotkey pushes black, which makes last red, so repeated presses swap the two
                // colours.
                if (!color.Equals(currentColor.Value))
                {
                    lastColor.Value = currentColor.Value;
                    currentColor.Value = color;
                }
                return null;
            }), toolbarViewModel.CurrentColor);
            FSharpFunc<Unit, Unit> toLastColor = FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                toolbarViewModel.CurrentColor.OnNext(lastColor.Value);
                return null;
            });
            FSharpFunc<Unit, Unit> toggleToolbarVisible = FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                toolbarViewModel.Visible.OnNext(!toolbarViewModel.Visible.Value);
                return null;
            });
            // Hands the two flags, the action and the hotkey's subject to fx, together with the
            // trace list and the raw settings text.
            void setHotKey(bool requireToolbarVisible, bool proTool, FSharpFunc<Unit, Unit> downFunc, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> hotKey) =>
                new fx<Key, StrokeItem, TextItem>(pars, globalTraceStack, toolbarViewModel, settingsString, settingsViewModel, requireToolbarVisible, proTool, downFunc).Invoke(hotKey);
            // Cursor, pencil, highlighter, eraser, line, ellipse, rectangle, arrow, text, both
            // boards and the four palette colours pass requireToolbarVisible true; only line,
            // ellipse, rectangle, arrow, text and the two boards pass proTool true.
            setHotKey(false, false, toggleInkVisible, settingsViewModel.InkVisibleHotkey);
            setHotKey(true, false, new SelectCursor(toolbarViewModel), settingsViewModel.CursorHotkey);
            setHotKey(true, false, setBrushMode(toolbarViewModel, BrushMode.Pencil), settingsViewModel.PencilHotkey);
            setHotKey(true, false, setBrushMode(toolbarViewModel, BrushMode.Highlighter), settingsViewModel.HighlighterHotkey);
            setHotKey(true, false, setBrushMode(toolbarViewModel, BrushMode.Eraser), settingsViewModel.EraserHotkey);
            setHotKey(false, false, new UndoUnlessCursor(toolbarViewModel), settingsViewModel.UndoHotkey);
            setHotKey(false, false, new SignalSubject(toolbarViewModel.ClearClicked), settingsViewModel.ClearScreenHotkey);
            setHotKey(false, false, takeScreenShot, settingsViewModel.TakeScreenshotHotkey);
            setHotKey(false, false, new SignalSubject(toolbarViewModel.PenSizeIncreasedClick), settingsViewModel.StrokeSizeUpHotkey);
            setHotKey(false, false, new SignalSubject(toolbarViewModel.PenSizeDecreaseClick), settingsViewModel.StrokeSizeDownHotkey);
            setHotKey(true, true, setBrushMode(toolbarViewModel, BrushMode.Line), settingsViewModel.LineHotKey);
            setHotKey(true, true, setBrushMode(toolbarViewModel, BrushMode.Ellipse), settingsViewModel.EllipseHotKey);
            setHotKey(true, true, setBrushMode(toolbarViewModel, BrushMode.Rectangle), settingsViewModel.RectangleHotKey);
            setHotKey(true, true, setBrushMode(toolbarViewModel, BrushMode.Arrow), settingsViewModel.ArrowHotKey);
            setHotKey(true, true, setBrushMode(toolbarViewModel, BrushMode.Text), settingsViewModel.TextHotKey);
            setHotKey(true, true, toggleWhiteboardMode(toolbarViewModel, WhiteboardMode.White), settingsViewModel.WhiteboardHotKey);
            setHotKey(true, true, toggleWhiteboardMode(toolbarViewModel, WhiteboardMode.Black), settingsViewModel.BlackboardHotKey);
            setHotKey(false, false, toLastColor, settingsViewModel.LastColorHotkey);
            setHotKey(false, false, toggleToolbarVisible, settingsViewModel.ToggleToolbarVisibleHotKey);
            setHotKey(true, false, new SelectPaletteColour1(toolbarViewModel), settingsViewModel.MiniColorPallet1HotKey);
            setHotKey(true, false, new SelectPaletteColour2(toolbarViewModel), settingsViewModel.MiniColorPallet2HotKey);
            setHotKey(true, false, new SelectPaletteColour3(toolbarViewModel), settingsViewModel.MiniColorPallet3HotKey);
            setHotKey(true, false, new SelectPaletteColour4(toolbarViewModel), settingsViewModel.MiniColorPallet4HotKey);

            // The palette squares set the colour of their slot, as their hotkeys do.
            Core.robustSubscribe(new SelectPaletteColour1(toolbarViewModel), toolbarViewModel.MiniColorPallet1Clicked);
            Core.robustSubscribe(new SelectPaletteColour2(toolbarViewModel), toolbarViewModel.MiniColorPallet2Clicked);
            Core.robustSubscribe(new SelectPaletteColour3(toolbarViewModel), toolbarViewModel.MiniColorPallet3Clicked);
            Core.robustSubscribe(new SelectPaletteColour4(toolbarViewModel), toolbarViewModel.MiniColorPallet4Clicked);

            // The settings window's resets: the hotkeys, or the general settings, back to those of a
            // first run.
            SettingsViewModel<Key> defaultSettings = settingsViewModelOf(createDefaultSettings(pars.createDefaultSettingsParams));
            // Hotkey properties are picked by their type, a BehaviorSubject of (key, key list,
            // flag).
            Core.robustSubscribe(resetSettings(settingsViewModel, defaultSettings, property => property.PropertyType == typeof(BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>)), settingsViewModel.ResetHotkeysClick);
            // General settings are picked by property name from generalSettings.
            Core.robustSubscribe(resetSettings(settingsViewModel, defaultSettings, property => generalSettings.Contains(property.Name)), settingsViewModel.ResetGeneralSettingsClick);

            // Saving: every change of a setting, and of the colour.
            ArrayModule.Iterate(new SaveOnSettingChange<Key>(settingsViewModel, saveSettings), typeof(SettingsViewModel<Key>).GetProperties());
            ColourSaver colorSaver = new ColourSaver(saveSettings);
            // The colour lives in the toolbar view model, not in the settings view model, so it
            // gets its own saver.
            toolbarViewModel.CurrentColor.Subscribe(new Action<Color>(colorSaver.Invoke));

            // Activation from the command line: -a CODE.
            int flag = pars.commandLineArgs == null ? -1 : Array.FindIndex(pars.commandLineArgs, IsFlagA);
            if (flag >= 0 && flag + 1 < pars.commandLineArgs.Length)
            {
                FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>> code = new fl().Invoke(pars.commandLineArgs[flag + 1]);
                // A None result from fl starts no activation.
                if (code != null)
                {
                    // Runs the activation in the background and discards its result;
                    // activate.Value was already set above.
                    FSharpAsync.Start(FSharpAsync.Ignore(activate.Value.Invoke(code.Value)), null);
                }
            }

            // Quitting: the content is kept (when asked) before the save, the windows close last.
            Core.robustSubscribe(ResetEpicPen(pars, settingsViewModel, pars.inkFileName, pars.textFileName, currentInkWindows), toolbarViewModel.AboutToQuit);
            Core.robustSubscribe(CloseInkWindows(currentInkWindows), toolbarViewModel.Quitting);
            // The start-up thread's SynchronizationContext is captured now and given to the quit
            // sequence.
            Core.robustSubscribe(new StartQuitSequence(toolbarViewModel, SynchronizationContext.Current, saveSettings), toolbarViewModel.QuitClicked);

            // Only these three view models go back to the caller; the about and upgrade view
            // models stay reachable through the UI they were given to.
            return new Tuple<ToolsViewModel, SettingsViewModel<Key>, AdvertisingViewModel>(toolbarViewModel, settingsViewModel, advertisingViewModel);
        }
    }
}
