/*
 * Reads the tab-separated text table embedded in the assembly into a dictionary from label to a
 * per-language text list. It then copies the list for each requested label into its
 * UIStrings.Strings field, one label at a time. Header cells are turned into Lang union cases
 * through F# reflection, so header names must equal case names. After each copy, Strings.InitStage
 * is raised with a volatile write, which tells readers how many lists are already in place. A
 * missing resource, an unknown language name, a short row or a missing label throws, and the type
 * then fails to initialise.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;
using static ViewModel;
using Strings = UIStrings.Strings;

namespace App.AboutDialogs
{
  /// <summary>
  /// Start-up of the UI string tables. The static constructor of UIStrings.Strings touches
  /// HiddenValue, which runs the static constructor here first: it reads the embedded
  /// UIStrings.txt and fills every label list in getter order, raising Strings.InitStage after each
  /// one, so that label k is readable once stage k is reached.
  /// </summary>
  internal static class DebugState
  {
    /// <summary>
    /// No code in this class assigns it, so it keeps its default of 0. Accessing it makes the
    /// runtime run the static constructor below first, once per application domain.
    /// </summary>
    internal static int HiddenValue;

    /// <summary>
    /// If anything in here throws, the runtime wraps it in a TypeInitializationException, and every
    /// later access to DebugState throws again. Lists filled before the failure stay in Strings,
    /// and InitStage keeps the count it had reached.
    /// </summary>
    static DebugState()
    {
      // The first line names the Lang case of each text column; every other line is a label name
      // followed by its texts in those columns. "---" stands for a missing translation, which
      // getString replaces by the EN text.
      string[] lines;
      // GetManifestResourceStream returns null when no resource has that exact name, and the
      // StreamReader constructor then throws ArgumentNullException. Disposing the reader also
      // closes the stream. The split accepts CRLF or LF endings, and RemoveEmptyEntries drops
      // blank lines, so lines[0] is the first non-empty line and a trailing newline adds no empty
      // row.
      using (var reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("EpicPenUIStandard.UIStrings.txt")))
        lines = reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
      // The Lang cases are listed once here and then searched by name for each header cell.
      var cases = FSharpType.GetUnionCases(typeof(Lang), null);
      // The header's first cell heads the label column and is skipped. Each other cell must equal
      // a Lang case name exactly, capitals included, or First throws InvalidOperationException.
      // MakeUnion is given no field values, so those cases must carry none. For example, a label
      // heading followed by EN and one other case name gives a langs array of those two cases, in
      // column order.
      var langs = lines[0].Split('\t').Skip(1).Select(name => (Lang)FSharpValue.MakeUnion(cases.First(uc => uc.Name == name), new object[] { }, null)).ToArray();
      // Maps each label to its texts, one (language, text) pair per language column.
      var table = new Dictionary<string, FSharpList<Tuple<Lang, string>>>();
      // Every line after the header is parsed, including rows whose label no fill call below asks
      // for; those rows stay only in the table.
      foreach (var line in lines.Skip(1))
      {
        // Cell i + 1 belongs to langs[i]. A row with fewer cells than the header throws
        // IndexOutOfRangeException while ListModule.OfSeq enumerates the selection, and extra
        // cells are ignored. Texts are kept exactly as written, "---" included.
        var cells = line.Split('\t');
        // Because the assignment goes through the indexer, a label that appears twice keeps its
        // last row. With langs [EN, X], the row ok<TAB>OK<TAB>--- becomes [(EN, "OK"); (X,
        // "---")].
        table[cells[0]] = ListModule.OfSeq(langs.Select((lang, i) => Tuple.Create(lang, cells[i + 1])));
      }

      // Each list is stored before the stage that guards its getter is published.
      void fill(string label, ref FSharpList<Tuple<Lang, string>> entries)
      {
        // A label absent from the file throws KeyNotFoundException here, before the stage is
        // raised, so InitStage stops at the number of lists already filled.
        entries = table[label];
        // Volatile.Write has release semantics, so the list store above cannot move after this
        // write. A reader that reads InitStage with acquire semantics and sees the new value
        // therefore also sees the list. The ref parameter lets this one helper fill any of the
        // Strings fields.
        Volatile.Write(ref Strings.InitStage, Strings.InitStage + 1);
      }

      // The order of these calls is the stage order: the nth call raises InitStage for the nth
      // time. A new label must therefore go at the same position as its getter, and moving a line
      // changes which stage guards which list. Keys are matched case-sensitively against the
      // file's first column.
      fill("tooltips_inkvisible", ref Strings.TooltipsInkvisibleEntries);
      fill("tooltips_cursor", ref Strings.TooltipsCursorEntries);
      fill("tooltips_pen", ref Strings.TooltipsPenEntries);
      fill("tooltips_highlighter", ref Strings.TooltipsHighlighterEntries);
      fill("tooltips_line", ref Strings.TooltipsLineEntries);
      fill("tooltips_rectangle", ref Strings.TooltipsRectangleEntries);
      fill("tooltips_ellipse", ref Strings.TooltipsEllipseEntries);
      fill("tooltips_arrow", ref Strings.TooltipsArrowEntries);
      fill("tooltips_text", ref Strings.TooltipsTextEntries);
      fill("tooltips_eraser", ref Strings.TooltipsEraserEntries);
      fill("tooltips_penSize", ref Strings.TooltipsPenSizeEntries);
      fill("tooltips_undo", ref Strings.TooltipsUndoEntries);
      fill("tooltips_clear", ref Strings.TooltipsClearEntries);
      fill("tooltips_screenshot", ref Strings.TooltipsScreenshotEntries);
      fill("tooltips_whiteboard", ref Strings.TooltipsWhiteboardEntries);
      fill("tooltips_blackboard", ref Strings.TooltipsBlackboardEntries);
      fill("tooltips_menu", ref Strings.TooltipsMenuEntries);
      fill("menu_about", ref Strings.MenuAboutEntries);
      fill("menu_help", ref Strings.MenuHelpEntries);
      fill("menu_settings", ref Strings.MenuSettingsEntries);
      fill("menu_activatepro", ref Strings.MenuActivateProEntries);
      fill("menu_upgrade", ref Strings.MenuUpgradeEntries);
      fill("menu_quit", ref Strings.MenuQuitEntries);
      fill("menu_close", ref Strings.MenuCloseEntries);
      fill("pensize_vsmall", ref Strings.PenSizeVerySmallEntries);
      fill("pensize_small", ref Strings.PenSizeSmallEntries);
      fill("pensize_medium", ref Strings.PenSizeMediumEntries);
      fill("pensize_large", ref Strings.PenSizeLargeEntries);
      fill("pensize_vlarge", ref Strings.PenSizeVeryLargeEntries);
      fill("screenshot_save", ref Strings.ScreenshotSaveEntries);
      fill("screenshot_copytoclipboard", ref Strings.ScreenshotCopyToClipboardEntries);
      fill("screenshot_cancel", ref Strings.ScreenshotCancelEntries);
      fill("screenshot_errorsavingscreenshot", ref Strings.ScreenshotSaveErrorEntries);
      fill("screenshot_savefiledialog_savescreenshot", ref Strings.ScreenshotSaveDialogEntries);
      fill("screenshot_savefiledialog_pngfile", ref Strings.ScreenshotPngFileEntries);
      fill("about_version", ref Strings.AboutVersionEntries);
      fill("about_forpersonaluseonly", ref Strings.AboutPersonalUseOnlyEntries);
      fill("about_formoretools", ref Strings.AboutForMoreToolsEntries);
      fill("about_personallicence", ref Strings.AboutPersonalLicenceEntries);
      fill("about_businesslicence", ref Strings.AboutBusinessLicenceEntries);
      // Key and field name need not agree: about_acedemiclicence fills
      // AboutAcademicLicenceEntries, and only the key has to match the file.
      fill("about_acedemiclicence", ref Strings.AboutAcademicLicenceEntries);
      fill("about_licencedto", ref Strings.AboutLicencedToEntries);
      fill("help_tutorial", ref Strings.HelpTutorialEntries);
      fill("help_faq", ref Strings.HelpFaqEntries);
      fill("help_contactsupport", ref Strings.HelpContactSupportEntries);
      fill("help_licenceterms", ref Strings.HelpLicenceTermsEntries);
      fill("settings_general", ref Strings.SettingsGeneralEntries);
      fill("settings_rememberwhenclosed", ref Strings.SettingsRememberWhenClosedEntries);
      fill("settings_hideprotools", ref Strings.SettingsHideProToolsEntries);
      fill("settings_eachtoolhasownsize", ref Strings.SettingsEachToolOwnSizeEntries);
      fill("settings_toolbaralwaysvisible", ref Strings.SettingsToolbarAlwaysVisibleEntries);
      fill("settings_displayactivetool", ref Strings.SettingsDisplayActiveToolEntries);
      fill("settings_toolbardoesnotmove", ref Strings.SettingsToolbarDoesNotMoveEntries);
      fill("settings_mousewheeladjustspensize", ref Strings.SettingsMouseWheelAdjustsPenSizeEntries);
      fill("settings_checkforupdates", ref Strings.SettingsCheckForUpdatesEntries);
      fill("settings_startonwindowslogin", ref Strings.SettingsStartOnWindowsLoginEntries);
      fill("settings_sendcrashdata", ref Strings.SettingsSendCrashDataEntries);
      fill("settings_useprintscreenkey", ref Strings.SettingsUsePrintScreenKeyEntries);
      fill("settings_screenshot", ref Strings.SettingsScreenshotEntries);
      fill("settings_alwaystakescreenshotofentiredesktop", ref Strings.SettingsTakeScreenshotOfEntireDesktopEntries);
      fill("settings_alwaysaskwheretosave", ref Strings.SettingsAlwaysAskWhereToSaveEntries);
      fill("settings_alwaysaveto", ref Strings.SettingsAlwaysSaveToEntries);
      fill("settings_desktop", ref Strings.SettingsDesktopEntries);
      fill("settings_ghostmode_ghostmode", ref Strings.SettingsGhostModeEntries);
      fill("settings_ghostmode_enablingthiswill", ref Strings.SettingsGhostModeEnablingThisWillEntries);
      fill("settings_ghostmode_enableghostmode", ref Strings.SettingsGhostModeEnableEntries);
      fill("settings_ghostmode_turnofftoolnotifications", ref Strings.SettingsGhostModeTurnOffToolNotificationsEntries);
      // This key is looked up exactly as written. Changing it to follow the field name would throw
      // KeyNotFoundException unless the file's row changes with it.
      fill("settings_langugae", ref Strings.SettingsLanguageEntries);
      // Capitals count here: this key keeps its upper-case E, unlike the other language labels.
      fill("settings_languages_English", ref Strings.SettingsLanguageEnglishEntries);
      fill("settings_languages_french", ref Strings.SettingsLanguageFrenchEntries);
      fill("settings_languages_dutch", ref Strings.SettingsLanguageDutchEntries);
      fill("settings_languages_portuguese", ref Strings.SettingsLanguagePortugueseEntries);
      fill("settings_languages_spanish", ref Strings.SettingsLanguageSpanishEntries);
      fill("settings_languages_german", ref Strings.SettingsLanguageGermanEntries);
      fill("settings_languages_russian", ref Strings.SettingsLanguageRussianEntries);
      fill("settings_languages_turkish", ref Strings.SettingsLanguageTurkishEntries);
      fill("settings_languages_japanese", ref Strings.SettingsLanguageJapaneseEntries);
      fill("settings_languages_korean", ref Strings.SettingsLanguageKoreanEntries);
      fill("settings_languages_chinese", ref Strings.SettingsLanguageChineseEntries);
      fill("settings_hotkeys", ref Strings.SettingsHotkeysEntries);
      fill("settings_toggletoolbarvisibility", ref Strings.SettingsToggleToolbarVisibilityEntries);
      fill("settings_togglevisibility", ref Strings.SettingsToggleVisibilityEntries);
      fill("settings_cursor", ref Strings.SettingsCursorEntries);
      fill("settings_pencil", ref Strings.SettingsPencilEntries);
      fill("settings_highlighter", ref Strings.SettingsHighlighterEntries);
      fill("settings_text", ref Strings.SettingsTextEntries);
      fill("settings_line", ref Strings.SettingsLineEntries);
      fill("settings_ellipse", ref Strings.SettingsEllipseEntries);
      fill("settings_rectangle", ref Strings.SettingsRectangleEntries);
      fill("settings_arrow", ref Strings.SettingsArrowEntries);
      fill("settings_eraser", ref Strings.SettingsEraserEntries);
      fill("settings_undo", ref Strings.SettingsUndoEntries);
      fill("settings_clearscreen", ref Strings.SettingsClearScreenEntries);
      fill("settings_whiteboard", ref Strings.SettingsWhiteboardEntries);
      fill("settings_blackboard", ref Strings.SettingsBlackboardEntries);
      fill("settings_takescreenshot", ref Strings.SettingsTakeScreenshotEntries);
      fill("settings_videocapture", ref Strings.SettingsVideoCaptureEntries);
      fill("settings_strokesizeplus", ref Strings.SettingsStrokeSizePlusEntries);
      fill("settings_strokesizeminus", ref Strings.SettingsStrokeSizeMinusEntries);
      fill("settings_togglelastcolor", ref Strings.SettingsToggleLastColorEntries);
      // The four palette labels spell Pallet in their keys and Palette in their fields; each key
      // is its own file row.
      fill("settings_miniColorPallet1", ref Strings.SettingsMiniColorPalette1Entries);
      fill("settings_miniColorPallet2", ref Strings.SettingsMiniColorPalette2Entries);
      fill("settings_miniColorPallet3", ref Strings.SettingsMiniColorPalette3Entries);
      fill("settings_miniColorPallet4", ref Strings.SettingsMiniColorPalette4Entries);
      fill("settings_resettodefault", ref Strings.SettingsResetToDefaultEntries);
      fill("settings_disablehotkeys", ref Strings.SettingsDisableHotkeysEntries);
      fill("settings_presskeycombination", ref Strings.SettingsPressKeyCombinationEntries);
      fill("settings_anykey", ref Strings.SettingsAnyKeyEntries);
      fill("settings_activation", ref Strings.SettingsActivationEntries);
      fill("settings_deactivate", ref Strings.SettingsDeactivateEntries);
      fill("marketing_text", ref Strings.MarketingTextEntries);
      fill("marketing_line", ref Strings.MarketingLineEntries);
      fill("marketing_ellipse", ref Strings.MarketingEllipseEntries);
      fill("marketing_rectangle", ref Strings.MarketingRectangleEntries);
      fill("marketing_arrow", ref Strings.MarketingArrowEntries);
      fill("marketing_whiteboard", ref Strings.MarketingWhiteboardEntries);
      fill("marketing_blackboard", ref Strings.MarketingBlackboardEntries);
      fill("marketing_videocapture", ref Strings.MarketingVideoCaptureEntries);
      fill("shapesurface_holdshiftline", ref Strings.ShapeSurfaceHoldShiftLineEntries);
      fill("shapesurface_holdshiftellipse", ref Strings.ShapeSurfaceHoldShiftEllipseEntries);
      fill("shapesurface_holdshiftrectangle", ref Strings.ShapeSurfaceHoldShiftRectangleEntries);
      fill("shapesurface_holdshiftarrow", ref Strings.ShapeSurfaceHoldShiftArrowEntries);
      fill("update_updateavailable", ref Strings.UpdateAvailableEntries);
      fill("update_clickheretodownload", ref Strings.UpdateClickToDownloadEntries);
      fill("update_ignore", ref Strings.UpdateIgnoreEntries);
      fill("upgrade_enteryouractivationcode", ref Strings.UpgradeEnterActivationCodeEntries);
      fill("upgrade_clickhereformoreinfo", ref Strings.UpgradeClickForMoreInfoEntries);
      fill("upgrade_buynow", ref Strings.UpgradeBuyNowEntries);
      fill("upgrade_expandedtoolkit", ref Strings.UpgradeExpandedToolkitEntries);
      fill("upgrade_activate", ref Strings.UpgradeActivateEntries);
      fill("upgrade_cancel", ref Strings.UpgradeCancelEntries);
      fill("upgrade_tryagain", ref Strings.UpgradeTryAgainEntries);
      fill("upgrade_activationfailed", ref Strings.UpgradeActivationFailedEntries);
      fill("upgrade_activationsuccessful", ref Strings.UpgradeActivationSuccessfulEntries);
      fill("upgrade_keepuptodate", ref Strings.UpgradeKeepUpToDateEntries);
      fill("upgrade_activationfailederror_invalidactivationcode", ref Strings.UpgradeActivationErrorInvalidCodeEntries);
      fill("upgrade_activationfailederror_toomanydevices", ref Strings.UpgradeActivationErrorTooManyDevicesEntries);
      fill("upgrade_activationfailederror_networkerror", ref Strings.UpgradeActivationErrorNetworkEntries);
      fill("upgrade_activationfailederror_responsecouldnotbeparsed", ref Strings.UpgradeActivationErrorBadResponseEntries);
      fill("crash_epicpenhascrashed", ref Strings.CrashEpicPenHasCrashedEntries);
      fill("crash_wouldyouliketosendareport", ref Strings.CrashWouldYouLikeToSendReportEntries);
      fill("crash_thankyou", ref Strings.CrashThankYouEntries);
      fill("crash_yourreportwassent", ref Strings.CrashReportWasSentEntries);
      fill("crash_therewasanerror", ref Strings.CrashThereWasAnErrorEntries);
      fill("crash_error", ref Strings.CrashErrorEntries);
      // Keys without a group prefix, such as ok, go through the same lookup.
      fill("ok", ref Strings.OkEntries);
      fill("exitepicpen", ref Strings.ExitEpicPenEntries);
      fill("pressesctoexit", ref Strings.PressEscToExitEntries);
      fill("installer_installationpreferences", ref Strings.InstallerInstallationPreferencesEntries);
      fill("installer_makeepicpeneasier", ref Strings.InstallerMakeEpicPenEasierEntries);
      // Once this last call returns, every field above holds its list and InitStage has been
      // raised once per fill call. An earlier failure leaves the stage lower.
      fill("installer_startepicpenonwindowslogin", ref Strings.InstallerStartEpicPenOnWindowsLoginEntries);
    }
  }
}
