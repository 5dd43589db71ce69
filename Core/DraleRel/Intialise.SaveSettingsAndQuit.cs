/*
 * Takes a snapshot of the toolbar and settings view models, packs it into one settings record and
 * hands it to the persistence layer; it also provides a handler that ends the process. Both
 * handlers are built once and do their work only when invoked with unit. The values are read when
 * the function is invoked, and the async returned by saveSettings performs the write. That async
 * has to be run before the quit handler is invoked, because quitting exits the process at once.
 */
using Licensing;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Settings;
using System;
using System.Reactive.Subjects;
using static ViewModel;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace DraleRel
{
    public static partial class Intialise
    {
        /// <summary>
        /// Most optional record fields are wrapped in Some. Pen size, remember-content, crash data,
        /// hotkeys-enabled, window position, UI scale and the licence go in unwrapped. Each hotkey
        /// is converted with getHotkey before it is stored, and screen dimensions come from calling
        /// getScreenDimensions with unit.
        /// </summary>
        public static FSharpFunc<Unit, FSharpAsync<Unit>> SaveSettings<Key, StrokeItem, TextItem>(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ToolsViewModel toolbarViewModel, Lang systemLang, SettingsViewModel<Key> settingsViewModel, FSharpRef<FSharpOption<LicenceSettings>> currentLicence, BehaviorSubject<double> toolbarUIScale) {
            return FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar0 => {
                bool lineToolTipShown = toolbarViewModel.LineToolTipShown.Value;
                // The record is built as soon as this function is called, but nothing is written
                // until the returned async is run. Language example: if the toolbar language
                // equals systemLang, the stored mode is System; if it is any other language, it is
                // stored as Specified carrying that language. The final field passes the already
                // parsed settings-file string through unchanged.
                return pars.persistence.saveSettings.Invoke(new EPSettings<Key>(
                    toolbarViewModel.PenSize.Value,
                    FSharpOption<PenSize>.Some(toolbarViewModel.TextSize.Value),
                    FSharpOption<PenSize>.Some(toolbarViewModel.HighlighterSize.Value),
                    FSharpOption<PenSize>.Some(toolbarViewModel.LineSize.Value),
                    FSharpOption<PenSize>.Some(toolbarViewModel.ArrowSize.Value),
                    FSharpOption<PenSize>.Some(toolbarViewModel.EllipseSize.Value),
                    FSharpOption<PenSize>.Some(toolbarViewModel.RectangleSize.Value),
                    settingsViewModel.RememberContentWhenClosed.Value,
                    FSharpOption<bool>.Some(settingsViewModel.EachToolHasOwnSize.Value),
                    FSharpOption<bool>.Some(settingsViewModel.ToolbarAlwaysVisibleWhenInkVisible.Value),
                    FSharpOption<bool>.Some(settingsViewModel.showTooltipForCurrentTool.Value),
                    FSharpOption<bool>.Some(settingsViewModel.mouseWheelAdjustPenSize.Value),
                    FSharpOption<bool>.Some(settingsViewModel.ToolbarDoesNotMoveWhenSystemTrayIconClicked.Value),
                    FSharpOption<bool>.Some(settingsViewModel.StartOnWindowsLogin.Value),
                    FSharpOption<bool>.Some(settingsViewModel.checkForUpdates.Value),
                    settingsViewModel.SendCrashDataToTANK.Value,
                    settingsViewModel.HotkeysEnabled.Value,
                    FSharpOption<Color>.Some(toolbarViewModel.CurrentColor.Value),
                    pars.getHotkey.Invoke(settingsViewModel.InkVisibleHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.CursorHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.PencilHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.HighlighterHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.EraserHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.UndoHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.ClearScreenHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.TakeScreenshotHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.StrokeSizeUpHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.StrokeSizeDownHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.LineHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.EllipseHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.RectangleHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.ArrowHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.TextHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.WhiteboardHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.BlackboardHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.LastColorHotkey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.ToggleToolbarVisibleHotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.MiniColorPallet1HotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.MiniColorPallet2HotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.MiniColorPallet3HotKey.Value),
                    pars.getHotkey.Invoke(settingsViewModel.MiniColorPallet4HotKey.Value),
                    FSharpOption<Tuple<int, int>>.Some(pars.getScreenDimensions.Invoke(null)),
                    toolbarViewModel.WindowPosition.Value,
                    toolbarUIScale.Value,
                    currentLicence.Value,
                    FSharpOption<SaveScreenShotMode>.Some(settingsViewModel.SaveScreenShotMode.Value),
                    FSharpOption<string>.Some(settingsViewModel.SaveScreenFolderPath.Value),
                    FSharpOption<bool>.Some(settingsViewModel.ScreenshotOfRegion.Value),
                    FSharpOption<bool>.Some(toolbarViewModel.LineToolTipShown.Value),
                    FSharpOption<bool>.Some(toolbarViewModel.EllipseToolTipShown.Value),
                    FSharpOption<bool>.Some(toolbarViewModel.RectangleToolTipShown.Value),
                    FSharpOption<bool>.Some(toolbarViewModel.ArrowToolTipShown.Value),
                    FSharpOption<Settings.LangugaeMode>.Some(Equals(toolbarViewModel.Lang.Value, systemLang) ? Settings.LangugaeMode.System : Settings.LangugaeMode.NewSpecified(toolbarViewModel.Lang.Value)),
                    FSharpOption<string>.Some(pars.parsedSettingsFile)));
            });
        }
        /// <summary>
        /// Publishes on Quitting and then calls Environment.Exit(0), which ends the process and
        /// does not return, so the Zero async is never reached. The exit happens as soon as the
        /// function is invoked, before any returned async could run, so saving must already be
        /// finished when this is called.
        /// </summary>
        public static FSharpFunc<Unit, FSharpAsync<Unit>> QuitEpicPen(ToolsViewModel toolbarViewModel) {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar => {
                toolbarViewModel.Quitting.OnNext(null);
                Environment.Exit(0);
                return builder.Zero();
            });
        }
    }
}
