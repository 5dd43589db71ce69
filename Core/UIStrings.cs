/*
 * Looks up the text for a UI label in a chosen language and falls back to the English entry when
 * the chosen text is the "---" marker. The labels live in the nested Strings class, one F# list of
 * (language, text) pairs per label. Each list is reached through a getter that reads a shared
 * stage counter and throws while that counter is below the getter's fixed threshold. A caller
 * takes a list from a Strings getter and passes it with a Lang to getString. Neither class raises
 * the counter or stores any list, so every getter throws until both have been done.
 */
using System;
using static ViewModel;

/// <summary>
/// Static helper that picks one translation out of a label's per-language list.
/// </summary>
public static class UIStrings {

  /// <summary>
  /// Returns the text for lang from strList, whose entries pair a language with its text. The first
  /// entry whose language equals lang wins, so a duplicate language later in the list is never
  /// reached. If no entry matches, ListModule.Find throws KeyNotFoundException rather than
  /// returning null, so every list must carry an entry for every language a caller may pass.
  /// Example: with entries (EN, "Undo") and (FR, "---"), asking for FR gives "Undo", and asking for
  /// EN gives "Undo" directly.
  /// </summary>
  public static string getString(Lang lang, Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> strList){
    // The F# list is searched front to back, so the cost grows with the number of languages in the
    // list. The match is done with Lang.Equals, not reference identity.
    var lngStr = Microsoft.FSharp.Collections.ListModule.Find<Tuple<Lang, string>>(Microsoft.FSharp.Core.FSharpFunc<Tuple<Lang, string>, bool>.FromConverter(tupledArg => {
                                                                                      // Find stops calling this lambda at its first true
                                                                                      // result. For a list ordered EN, FR, DE and lang FR,
                                                                                      // it runs twice and DE is never looked at. Item1 is
                                                                                      // the language half of each pair.
                                                                                      var lang0 = tupledArg.Item1;
                                                                                      var str = tupledArg.Item2;
                                                                                      // Only the language half of the tuple decides the
                                                                                      // match. The text is read out after the search,
                                                                                      // through Item2.
                                                                                      return lang0.Equals(lang);
                                                                                    }), strList).Item2;
    // The exact text "---" marks a translation as missing. The comparison is ordinal and
    // case-sensitive, so "--- " or "—" is returned as it stands. A null text is not equal to
    // "---", so it comes back as null.
    if (string.Equals(lngStr, "---")){
    // This is a second search of the same list, this time for the English entry. If the list has
    // no EN entry, this search throws KeyNotFoundException. The first search succeeded, so that
    // exception surfaces only for labels whose chosen translation is "---".
    return Microsoft.FSharp.Collections.ListModule.Find<Tuple<Lang, string>>(Microsoft.FSharp.Core.FSharpFunc<Tuple<Lang, string>, bool>.FromConverter(tupledArg => {
                                                                              // This path is reached only when the first search
                                                                              // returned exactly "---". It scans the list a second
                                                                              // time, so a missing translation can cost up to two
                                                                              // full passes. When lang is already EN, this search
                                                                              // finds the same entry the first one did.
                                                                              var lang0 = tupledArg.Item1;
                                                                              var str = tupledArg.Item2;
                                                                              // The fallback goes one level only. If the EN entry
                                                                              // is itself "---", that marker is returned to the
                                                                              // caller unchanged.
                                                                              return lang0.Equals(Lang.EN);
                                                                            }), strList).Item2;
    }
    else{
    // A present translation is returned as stored, with no trimming or formatting applied.
    return lngStr;
    }
    }


/// <summary>
/// Holds one language list per on-screen label, and each list is exposed through a getter that
/// checks an initialisation stage. Each backing field is internal, so the lists are filled from
/// outside this class. The getters only read, and nothing here writes a list. The k-th getter in
/// declaration order demands InitStage &gt;= k, from 1 for tooltips_inkvisible up to 151 for
/// installer_startepicpenonwindowslogin. The whole table is therefore readable only once InitStage
/// has reached 151.
/// </summary>
public class Strings {
/// <summary>
/// Counts how many labels have been filled so far. A value of n allows the getters with thresholds
/// 1 to n and makes every later getter fail. It starts at 0, so every getter fails until something
/// raises it. Whoever fills the table must store a label's list before raising the counter past
/// that label's threshold. If the counter is raised first, a reader could pass the check and still
/// get a null list.
/// </summary>
internal static int InitStage;

/// <summary>
/// Backing list for the first label, guarded by stage 1. Like every other backing field, it is null
/// until assigned.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsInkvisibleEntries;

/// <summary>
/// Every getter below follows this pattern: read the stage with acquire ordering, fail if it is
/// below this label's threshold, then return the backing list. Moving a label to another threshold
/// changes which stage value makes it readable.
/// </summary>
public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_inkvisible { get {
  {
    // Volatile.Read gives acquire ordering. A reader that sees the stage value therefore also sees
    // the field writes made before it, as long as the writer publishes the stage with a matching
    // release or volatile write. FailStaticInit raises an exception instead of returning, so a
    // caller never receives a list from a stage that has not been reached.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 1) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    // The returned list is the stored instance itself, and F# lists are immutable, so callers
    // cannot change the table through it.
    return Strings.TooltipsInkvisibleEntries;
  }
}}

/// <summary>
/// This is the backing list for the second label. The field is internal and static, so it can be
/// reassigned anywhere in the assembly. The getter rereads it on each call, so a later reassignment
/// changes what later calls return.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsCursorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_cursor { get {
  {
    // Threshold 2, so InitStage == 1 allows tooltips_inkvisible but not this label.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 2) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    // The field is loaded after the acquire read of the stage, so this load cannot move ahead of
    // the threshold check.
    return Strings.TooltipsCursorEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsPenEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_pen { get {
  {
    // Threshold 3. The test is a strict less-than, so an InitStage of exactly 3 passes. At 2 this
    // throws while the first two tooltip getters still succeed.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 3) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    // No null check is made, so the getter hands back whatever the field holds at the moment of
    // the call.
    return Strings.TooltipsPenEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsHighlighterEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_highlighter { get {
  {
    // Threshold 4. Nothing is cached, so every call repeats the volatile read and the comparison.
    // The result can change between calls if the counter changes.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 4) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsHighlighterEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsLineEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_line { get {
  {
    // Threshold 5, readable from stage 5 upward. A stage of 4 still allows tooltips_highlighter
    // and every getter before it.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 5) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsLineEntries;
  }
}}

/// <summary>
/// This is the backing list for tooltips_rectangle, the sixth label in the order.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsRectangleEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_rectangle { get {
  {
    // Threshold 6. The literal is written out, not worked out from position. Moving this getter
    // elsewhere in the order therefore needs the number changed by hand to keep the
    // k-th-getter-needs-k pattern.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 6) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsRectangleEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsEllipseEntries;

/// <summary>
/// This returns the list itself, not a translated string. A caller passes it with a Lang to
/// getString to get the text. The list is readable once InitStage is 7.
/// </summary>
public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_ellipse { get {
  {
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 7) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsEllipseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsArrowEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_arrow { get {
  {
    // Threshold 8. At InitStage 7, tooltips_ellipse returns and this getter throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 8) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsArrowEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsTextEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_text { get {
  {
    // Threshold 9. A caller that reads every tooltip label in one pass needs the stage at 17, the
    // highest tooltip threshold, not at 9.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 9) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsTextEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsEraserEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_eraser { get {
  {
    // Threshold 10. With InitStage at 9, tooltips_text can be read and this getter throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 10) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsEraserEntries;
  }
}}

/// <summary>
/// This is the backing list for tooltips_penSize, guarded by threshold 11 in the getter below.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsPenSizeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_penSize { get {
  {
    // Threshold 11. Thresholds run 1 to 151 with no gaps or repeats, so raising the counter from
    // 10 to 11 makes exactly this getter newly readable.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 11) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsPenSizeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsUndoEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_undo { get {
  {
    // Threshold 12. Stage values above 151 pass every check in the same way 151 does, because no
    // check has an upper bound.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 12) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsUndoEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsClearEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_clear { get {
  {
    // Threshold 13. A failed check throws before the field is read and changes neither the counter
    // nor the field. The same call can be retried after the stage rises.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 13) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsClearEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsScreenshotEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_screenshot { get {
  {
    // Threshold 14. The check compares against a constant, so each call costs one volatile read
    // and one comparison, whatever the stage.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 14) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsScreenshotEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsWhiteboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_whiteboard { get {
  {
    // Threshold 15, and tooltips_blackboard follows at 16. Raising the stage straight from 14 to
    // 16 unlocks both at once.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 15) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsWhiteboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsBlackboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_blackboard { get {
  {
    // Threshold 16. Stage 16 unlocks sixteen getters in all, from tooltips_inkvisible through this
    // one.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 16) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsBlackboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> TooltipsMenuEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> tooltips_menu { get {
  {
    // Threshold 17, the last tooltip label. Stage 17 makes the whole tooltip group readable while
    // every menu label still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 17) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.TooltipsMenuEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuAboutEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_about { get {
  {
    // The menu labels take thresholds 18 to 24, directly after the seventeen tooltip labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 18) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuAboutEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuHelpEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_help { get {
  {
    // Threshold 19. menu_about, at 18, also passes at this stage, because each check sets only a
    // lower bound.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 19) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuHelpEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuSettingsEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_settings { get {
  {
    // Threshold 20. With InitStage at 20, the first twenty getters in declaration order succeed
    // and the remaining 131 throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 20) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuSettingsEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuActivateProEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_activatepro { get {
  {
    // Threshold 21. At stage 21, menu_activatepro succeeds while menu_upgrade, menu_quit and
    // menu_close still throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 21) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuActivateProEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuUpgradeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_upgrade { get {
  {
    // Threshold 22. Only the stage decides whether this succeeds. The Lang a caller wants plays no
    // part until getString is called.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 22) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuUpgradeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuQuitEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_quit { get {
  {
    // Threshold 23, one below menu_close. A menu built from all seven menu labels needs the stage
    // at 24.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 23) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuQuitEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MenuCloseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> menu_close { get {
  {
    // Threshold 24, the last menu label. Stage 24 leaves all five pen-size labels, which start at
    // 25, unreadable.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 24) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MenuCloseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PenSizeVerySmallEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pensize_vsmall { get {
  {
    // The five pen-size labels take thresholds 25 to 29, in order from very small to very large.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 25) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PenSizeVerySmallEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PenSizeSmallEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pensize_small { get {
  {
    // Threshold 26. A size picker that lists all five pen-size labels needs the stage at 29 or
    // higher, not just at this value.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 26) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PenSizeSmallEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PenSizeMediumEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pensize_medium { get {
  {
    // Threshold 27, the middle of the five pen-size labels. At stage 27, pensize_vsmall,
    // pensize_small and pensize_medium resolve while pensize_large and pensize_vlarge throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 27) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PenSizeMediumEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PenSizeLargeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pensize_large { get {
  {
    // Threshold 28. Any stage from 28 up returns this list, because the check has no upper bound.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 28) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PenSizeLargeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PenSizeVeryLargeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pensize_vlarge { get {
  {
    // Threshold 29, the last pen-size label. Stage 29 unlocks twenty-nine getters: seventeen
    // tooltip, seven menu and five pen-size.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 29) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PenSizeVeryLargeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotSaveEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_save { get {
  {
    // The screenshot labels take thresholds 30 to 35, including the two used by the save-file
    // dialog.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 30) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotSaveEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotCopyToClipboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_copytoclipboard { get {
  {
    // Threshold 31. At stage 30, screenshot_save is the only screenshot label that resolves.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 31) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotCopyToClipboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotCancelEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_cancel { get {
  {
    // Threshold 32. Stage 32 unlocks screenshot_save, screenshot_copytoclipboard and
    // screenshot_cancel, three of the six screenshot labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 32) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotCancelEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotSaveErrorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_errorsavingscreenshot { get {
  {
    // Threshold 33. An error message built from screenshot_errorsavingscreenshot needs only this
    // stage, whatever the state of the dialog labels at 34 and 35.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 33) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotSaveErrorEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotSaveDialogEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_savefiledialog_savescreenshot { get {
  {
    // Threshold 34, the first of the two save-dialog labels. At 34,
    // screenshot_savefiledialog_pngfile still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 34) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotSaveDialogEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ScreenshotPngFileEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> screenshot_savefiledialog_pngfile { get {
  {
    // Threshold 35, the last screenshot label. The about labels begin at 36.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 35) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ScreenshotPngFileEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutVersionEntries;

/// <summary>
/// The order of field declarations has no effect. Only the literal in the getter that reads a field
/// decides when that field becomes readable.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutForMoreToolsEntries;

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutBusinessLicenceEntries;

/// <summary>
/// Threshold 36. The two fields declared just above are read by about_formoretools (38) and
/// about_businesslicence (40).
/// </summary>
public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_version { get {
  {
    // Threshold 36 counts getters, not backing fields. Adding or removing a field without a getter
    // leaves the later thresholds unchanged.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 36) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutVersionEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutPersonalUseOnlyEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_forpersonaluseonly { get {
  {
    // Threshold 37. At this stage, about_version and this label resolve, while about_formoretools,
    // one step higher, still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 37) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutPersonalUseOnlyEntries;
  }
}}

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_formoretools { get {
  {
    // Threshold 38. Stage 38 unlocks three of the seven about labels, those with thresholds 36 to
    // 38.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 38) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutForMoreToolsEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutPersonalLicenceEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_personallicence { get {
  {
    // Threshold 39. The three licence labels sit at 39, 40 and 41, so showing one chosen at run
    // time needs the stage at the highest of those the caller might pick.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 39) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutPersonalLicenceEntries;
  }
}}

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_businesslicence { get {
  {
    // Threshold 40. At stage 40, about_acedemiclicence, one step higher, still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 40) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutBusinessLicenceEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutAcademicLicenceEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_acedemiclicence { get {
  {
    // Threshold 41, one below about_licencedto, the last about label.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 41) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutAcademicLicenceEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> AboutLicencedToEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> about_licencedto { get {
  {
    // Threshold 42. Stage 42 makes all seven about labels readable. The help labels begin at 43.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 42) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.AboutLicencedToEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> HelpTutorialEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> help_tutorial { get {
  {
    // Threshold 43, the first of four help labels that run to 46.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 43) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.HelpTutorialEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> HelpFaqEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> help_faq { get {
  {
    // Threshold 44. At stage 44, help_tutorial and help_faq resolve, while help_contactsupport and
    // help_licenceterms throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 44) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.HelpFaqEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> HelpContactSupportEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> help_contactsupport { get {
  {
    // Threshold 45. Any stage that allows this label also allows every earlier one, since each
    // check has only a lower bound.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 45) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.HelpContactSupportEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> HelpLicenceTermsEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> help_licenceterms { get {
  {
    // Threshold 46, the last help label. settings_general follows at 47.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 46) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.HelpLicenceTermsEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsGeneralEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_general { get {
  {
    // The settings labels run from threshold 47 up to 110.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 47) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsGeneralEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsRememberWhenClosedEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_rememberwhenclosed { get {
  {
    // Threshold 48. The settings group spans 64 labels, from 47 to 110, so a screen that shows all
    // of them needs stage 110.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 48) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsRememberWhenClosedEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsHideProToolsEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_hideprotools { get {
  {
    // Threshold 49. A failure here does not affect other getters. At stage 48, settings_general
    // and settings_rememberwhenclosed still return.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 49) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsHideProToolsEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsEachToolOwnSizeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_eachtoolhasownsize { get {
  {
    // Threshold 50. At stage 50, exactly fifty getters succeed, from tooltips_inkvisible through
    // settings_eachtoolhasownsize.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 50) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsEachToolOwnSizeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsToolbarAlwaysVisibleEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_toolbaralwaysvisible { get {
  {
    // Threshold 51. The returned list object never changes, so a caller holding it keeps the same
    // entries even if the field is later reassigned.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 51) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsToolbarAlwaysVisibleEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsDisplayActiveToolEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_displayactivetool { get {
  {
    // Threshold 52. At stage 51, settings_toolbaralwaysvisible resolves and this label still
    // throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 52) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsDisplayActiveToolEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsToolbarDoesNotMoveEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_toolbardoesnotmove { get {
  {
    // Threshold 53, the seventh of the sixty-four settings labels. At this stage, fifty-seven
    // settings labels remain locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 53) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsToolbarDoesNotMoveEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsMouseWheelAdjustsPenSizeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_mousewheeladjustspensize { get {
  {
    // Threshold 54. A stage of 54 leaves 97 later getters throwing, from settings_checkforupdates
    // to the end.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 54) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsMouseWheelAdjustsPenSizeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsCheckForUpdatesEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_checkforupdates { get {
  {
    // Threshold 55. Raising the counter from 54 to 55 unlocks this getter and no other.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 55) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsCheckForUpdatesEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsStartOnWindowsLoginEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_startonwindowslogin { get {
  {
    // Threshold 56, the tenth settings label. Stage 56 unlocks fifty-six getters in all.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 56) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsStartOnWindowsLoginEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsSendCrashDataEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_sendcrashdata { get {
  {
    // Threshold 57. At stage 56, settings_startonwindowslogin resolves while this one throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 57) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsSendCrashDataEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsUsePrintScreenKeyEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_useprintscreenkey { get {
  {
    // Threshold 58. The check reads the counter afresh on each call, so an earlier failure says
    // nothing about the next call.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 58) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsUsePrintScreenKeyEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsScreenshotEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_screenshot { get {
  {
    // Threshold 59. This settings heading is separate from the screenshot labels at 30 to 35,
    // which are readable from stage 35 without it.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 59) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsScreenshotEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsTakeScreenshotOfEntireDesktopEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_alwaystakescreenshotofentiredesktop { get {
  {
    // Threshold 60. Stage 60 leaves exactly 91 getters still throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 60) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsTakeScreenshotOfEntireDesktopEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsAlwaysAskWhereToSaveEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_alwaysaskwheretosave { get {
  {
    // Threshold 61. At 60, settings_alwaystakescreenshotofentiredesktop resolves and this label
    // still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 61) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsAlwaysAskWhereToSaveEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsAlwaysSaveToEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_alwaysaveto { get {
  {
    // Threshold 62. Each call runs the stage check before touching the field, even when the caller
    // already read the list earlier.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 62) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsAlwaysSaveToEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsDesktopEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_desktop { get {
  {
    // Threshold 63, the seventeenth settings label. settings_ghostmode_ghostmode follows at 64.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 63) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsDesktopEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsGhostModeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_ghostmode_ghostmode { get {
  {
    // Threshold 64, the first of four ghost-mode labels at 64 to 67. A section showing all four
    // needs the stage at 67.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 64) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsGhostModeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsGhostModeEnablingThisWillEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_ghostmode_enablingthiswill { get {
  {
    // Threshold 65. At stage 65, the first two ghost-mode labels resolve and the other two throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 65) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsGhostModeEnablingThisWillEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsGhostModeEnableEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_ghostmode_enableghostmode { get {
  {
    // Threshold 66. Only settings_ghostmode_turnofftoolnotifications, at 67, is still locked
    // within the ghost-mode labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 66) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsGhostModeEnableEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsGhostModeTurnOffToolNotificationsEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_ghostmode_turnofftoolnotifications { get {
  {
    // Threshold 67, the last ghost-mode label. settings_langugae follows at 68.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 67) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsGhostModeTurnOffToolNotificationsEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageEntries;

/// <summary>
/// Threshold 68. The language-name labels that follow take 69 to 79, and each is itself a
/// per-language list resolved through getString.
/// </summary>
public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_langugae { get {
  {
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 68) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageEnglishEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_English { get {
  {
    // A language's own name is looked up like any other label. If its entry for the chosen
    // language is "---", it falls back to English.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 69) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    // A language picker that lists all eleven language names needs the stage at 79. At 69, only
    // this first name resolves.
    return Strings.SettingsLanguageEnglishEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageFrenchEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_french { get {
  {
    // Threshold 70, the second language name. At 70, Dutch through Chinese still throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 70) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageFrenchEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageDutchEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_dutch { get {
  {
    // Threshold 71. Stage 71 unlocks three of the eleven language names.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 71) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageDutchEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguagePortugueseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_portuguese { get {
  {
    // Threshold 72. Each name is a separate list, so one name can resolve while the next throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 72) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguagePortugueseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageSpanishEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_spanish { get {
  {
    // Threshold 73, the fifth language name. Stage 73 leaves six names locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 73) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageSpanishEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageGermanEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_german { get {
  {
    // Threshold 74. At stage 73, settings_languages_spanish resolves and this one throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 74) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageGermanEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageRussianEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_russian { get {
  {
    // Threshold 75. The names unlock in declaration order, not in any order tied to the Lang
    // values.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 75) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageRussianEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageTurkishEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_turkish { get {
  {
    // Threshold 76, the eighth of the eleven language names.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 76) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageTurkishEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageJapaneseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_japanese { get {
  {
    // Threshold 77. Stage 77 leaves only settings_languages_korean and settings_languages_chinese
    // locked among the names.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 77) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageJapaneseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageKoreanEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_korean { get {
  {
    // Threshold 78, one below settings_languages_chinese.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 78) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageKoreanEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLanguageChineseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_languages_chinese { get {
  {
    // Threshold 79, the last language name. settings_hotkeys follows at 80.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 79) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLanguageChineseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsHotkeysEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_hotkeys { get {
  {
    // Threshold 80. Stage 80 unlocks eighty getters and leaves seventy-one throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 80) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsHotkeysEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsToggleToolbarVisibilityEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_toggletoolbarvisibility { get {
  {
    // Threshold 81. At 80, settings_hotkeys resolves and this label still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 81) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsToggleToolbarVisibilityEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsToggleVisibilityEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_togglevisibility { get {
  {
    // Threshold 82. Raising the stage one step from 81 unlocks only this getter.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 82) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsToggleVisibilityEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsCursorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_cursor { get {
  {
    // Threshold 83. This is distinct from tooltips_cursor at threshold 2. Each label has its own
    // list and threshold even when the topics overlap.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 83) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsCursorEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsPencilEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_pencil { get {
  {
    // Threshold 84. Stage 84 leaves sixty-seven getters throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 84) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsPencilEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsHighlighterEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_highlighter { get {
  {
    // Threshold 85. tooltips_highlighter, at 4, has long been readable by this stage.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 85) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsHighlighterEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsTextEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_text { get {
  {
    // Threshold 86, the fortieth settings label.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 86) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsTextEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsLineEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_line { get {
  {
    // Threshold 87. At stage 86, settings_text resolves while this one throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 87) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsLineEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsEllipseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_ellipse { get {
  {
    // Threshold 88. settings_rectangle at 89 and settings_arrow at 90 still throw at this stage.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 88) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsEllipseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsRectangleEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_rectangle { get {
  {
    // Threshold 89, one below settings_arrow.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 89) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsRectangleEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsArrowEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_arrow { get {
  {
    // Threshold 90. Stage 90 unlocks ninety getters and leaves sixty-one locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 90) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsArrowEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsEraserEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_eraser { get {
  {
    // Threshold 91. At 90, settings_arrow resolves and this label still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 91) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsEraserEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsUndoEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_undo { get {
  {
    // Threshold 92. This list is separate from the one behind tooltips_undo at threshold 12.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 92) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsUndoEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsClearScreenEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_clearscreen { get {
  {
    // Threshold 93. Stage 93 leaves fifty-eight getters still throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 93) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsClearScreenEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsWhiteboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_whiteboard { get {
  {
    // Threshold 94. settings_blackboard follows at 95, so stage 94 reads this label but not that
    // one.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 94) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsWhiteboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsBlackboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_blackboard { get {
  {
    // Threshold 95, the forty-ninth settings label.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 95) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsBlackboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsTakeScreenshotEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_takescreenshot { get {
  {
    // Threshold 96. At stage 95, settings_blackboard resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 96) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsTakeScreenshotEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsVideoCaptureEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_videocapture { get {
  {
    // Threshold 97. Stage 97 unlocks ninety-seven getters.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 97) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsVideoCaptureEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsStrokeSizePlusEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_strokesizeplus { get {
  {
    // Threshold 98. settings_strokesizeminus is one step higher, so the pair needs stage 99 to be
    // shown together.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 98) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsStrokeSizePlusEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsStrokeSizeMinusEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_strokesizeminus { get {
  {
    // Threshold 99, the second of the two stroke-size labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 99) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsStrokeSizeMinusEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsToggleLastColorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_togglelastcolor { get {
  {
    // Threshold 100. At stage 100, exactly fifty-one getters still throw.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 100) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsToggleLastColorEntries;
  }
}}

/// <summary>
/// This is one of four parallel fields numbered 1 to 4, each read by its own getter at thresholds
/// 101 to 104.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsMiniColorPalette1Entries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_miniColorPallet1 { get {
  {
    // Threshold 101. At this stage, only the first of the four palette labels resolves.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 101) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsMiniColorPalette1Entries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsMiniColorPalette2Entries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_miniColorPallet2 { get {
  {
    // Threshold 102. Showing all four palette labels needs the stage at 104.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 102) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsMiniColorPalette2Entries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsMiniColorPalette3Entries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_miniColorPallet3 { get {
  {
    // Threshold 103. At stage 103, settings_miniColorPallet4 is the only palette label still
    // throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 103) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsMiniColorPalette3Entries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsMiniColorPalette4Entries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_miniColorPallet4 { get {
  {
    // Threshold 104, the last palette label. settings_resettodefault follows at 105.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 104) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsMiniColorPalette4Entries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsResetToDefaultEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_resettodefault { get {
  {
    // Threshold 105. Stage 105 leaves forty-six getters locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 105) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsResetToDefaultEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsDisableHotkeysEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_disablehotkeys { get {
  {
    // Threshold 106. At stage 105, settings_resettodefault resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 106) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsDisableHotkeysEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsPressKeyCombinationEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_presskeycombination { get {
  {
    // Threshold 107. settings_anykey, one step higher, still throws at this stage.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 107) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsPressKeyCombinationEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsAnyKeyEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_anykey { get {
  {
    // Threshold 108. Stage 108 unlocks all but the last two settings labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 108) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsAnyKeyEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsActivationEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_activation { get {
  {
    // Threshold 109. At stage 109, settings_deactivate, the final settings label, still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 109) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsActivationEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> SettingsDeactivateEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> settings_deactivate { get {
  {
    // Threshold 110, the last settings label. Stage 110 makes all sixty-four settings labels
    // readable.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 110) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.SettingsDeactivateEntries;
  }
}}

/// <summary>
/// This is the backing list for marketing_text, the first of eight marketing labels.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingTextEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_text { get {
  {
    // The marketing labels take thresholds 111 to 118.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 111) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingTextEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingLineEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_line { get {
  {
    // Threshold 112. At stage 111, only marketing_text resolves among the marketing labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 112) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingLineEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingEllipseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_ellipse { get {
  {
    // Threshold 113. Stage 113 unlocks three of the eight marketing labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 113) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingEllipseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingRectangleEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_rectangle { get {
  {
    // Threshold 114. marketing_rectangle is separate from settings_rectangle at 89 and
    // tooltips_rectangle at 6. Each has its own list.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 114) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingRectangleEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingArrowEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_arrow { get {
  {
    // Threshold 115. Stage 115 leaves thirty-six getters throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 115) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingArrowEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingWhiteboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_whiteboard { get {
  {
    // Threshold 116. At 115, marketing_arrow resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 116) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingWhiteboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingBlackboardEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_blackboard { get {
  {
    // Threshold 117, one below marketing_videocapture.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 117) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingBlackboardEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> MarketingVideoCaptureEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> marketing_videocapture { get {
  {
    // Threshold 118, the last marketing label. Stage 118 makes all eight readable.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 118) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.MarketingVideoCaptureEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ShapeSurfaceHoldShiftLineEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> shapesurface_holdshiftline { get {
  {
    // The shift-modifier hint labels take thresholds 119 to 122, one per shape tool.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 119) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ShapeSurfaceHoldShiftLineEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ShapeSurfaceHoldShiftEllipseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> shapesurface_holdshiftellipse { get {
  {
    // Threshold 120. At stage 119, only the line hint resolves among the four shift hints.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 120) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ShapeSurfaceHoldShiftEllipseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ShapeSurfaceHoldShiftRectangleEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> shapesurface_holdshiftrectangle { get {
  {
    // Threshold 121. Stage 121 leaves only shapesurface_holdshiftarrow locked among the shift
    // hints.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 121) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ShapeSurfaceHoldShiftRectangleEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ShapeSurfaceHoldShiftArrowEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> shapesurface_holdshiftarrow { get {
  {
    // Threshold 122, the last shift hint. update_updateavailable follows at 123.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 122) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ShapeSurfaceHoldShiftArrowEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpdateAvailableEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> update_updateavailable { get {
  {
    // The update labels take thresholds 123 to 125, and the upgrade labels follow with 126 to 139.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 123) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpdateAvailableEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpdateClickToDownloadEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> update_clickheretodownload { get {
  {
    // Threshold 124. At stage 123, only update_updateavailable resolves among the update labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 124) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpdateClickToDownloadEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpdateIgnoreEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> update_ignore { get {
  {
    // Threshold 125, the last update label. Stage 125 leaves twenty-six getters throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 125) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpdateIgnoreEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeEnterActivationCodeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_enteryouractivationcode { get {
  {
    // Threshold 126, the first of fourteen upgrade labels that run to 139.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 126) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeEnterActivationCodeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeClickForMoreInfoEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_clickhereformoreinfo { get {
  {
    // Threshold 127. Stage 127 unlocks two of the fourteen upgrade labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 127) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeClickForMoreInfoEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeBuyNowEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_buynow { get {
  {
    // Threshold 128. At 127, upgrade_clickhereformoreinfo resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 128) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeBuyNowEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeExpandedToolkitEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_expandedtoolkit { get {
  {
    // Threshold 129. Stage 129 leaves ten upgrade labels locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 129) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeExpandedToolkitEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivateEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activate { get {
  {
    // Threshold 130. This list is separate from menu_activatepro at 21.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 130) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivateEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeCancelEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_cancel { get {
  {
    // Threshold 131. upgrade_cancel has its own list apart from screenshot_cancel at 32.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 131) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeCancelEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeTryAgainEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_tryagain { get {
  {
    // Threshold 132. At stage 131, upgrade_cancel resolves while this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 132) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeTryAgainEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationFailedEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationfailed { get {
  {
    // Threshold 133. A failure message that pairs this label with one of the error labels at 136
    // to 139 needs the stage at the higher threshold.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 133) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationFailedEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationSuccessfulEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationsuccessful { get {
  {
    // Threshold 134. At stage 133, upgrade_activationfailed resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 134) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationSuccessfulEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeKeepUpToDateEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_keepuptodate { get {
  {
    // Threshold 135. The four activation-error labels after this one still throw at 135.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 135) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeKeepUpToDateEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationErrorInvalidCodeEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationfailederror_invalidactivationcode { get {
  {
    // The four activation-error labels take thresholds 136 to 139, in the order declared here.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 136) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationErrorInvalidCodeEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationErrorTooManyDevicesEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationfailederror_toomanydevices { get {
  {
    // Threshold 137. At stage 136, only the invalid-code error label resolves among the four.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 137) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationErrorTooManyDevicesEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationErrorNetworkEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationfailederror_networkerror { get {
  {
    // Threshold 138. Stage 138 leaves upgrade_activationfailederror_responsecouldnotbeparsed as
    // the only error label still locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 138) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationErrorNetworkEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> UpgradeActivationErrorBadResponseEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> upgrade_activationfailederror_responsecouldnotbeparsed { get {
  {
    // Threshold 139, the last upgrade label. Stage 139 unlocks all fourteen.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 139) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.UpgradeActivationErrorBadResponseEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashEpicPenHasCrashedEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_epicpenhascrashed { get {
  {
    // The crash-dialog labels take thresholds 140 to 145. Code that shows one of them while
    // handling a failure will throw again if the stage has not reached that label.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 140) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashEpicPenHasCrashedEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashWouldYouLikeToSendReportEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_wouldyouliketosendareport { get {
  {
    // Threshold 141. At stage 140, only the first crash label resolves.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 141) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashWouldYouLikeToSendReportEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashThankYouEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_thankyou { get {
  {
    // Threshold 142. Stage 142 unlocks three of the six crash labels.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 142) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashThankYouEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashReportWasSentEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_yourreportwassent { get {
  {
    // Threshold 143. At 142, crash_thankyou resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 143) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashReportWasSentEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashThereWasAnErrorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_therewasanerror { get {
  {
    // Threshold 144. crash_error, one step higher, still throws at this stage.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 144) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashThereWasAnErrorEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> CrashErrorEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> crash_error { get {
  {
    // Threshold 145, the last crash label. Stage 145 leaves six getters throwing.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 145) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.CrashErrorEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> OkEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ok { get {
  {
    // Threshold 146. Short shared labels like this one sit near the end of the order, so they need
    // almost the whole table to be filled.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 146) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.OkEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> ExitEpicPenEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> exitepicpen { get {
  {
    // Threshold 147. At stage 146, ok resolves and this label throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 147) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.ExitEpicPenEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> PressEscToExitEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> pressesctoexit { get {
  {
    // Threshold 148. Stage 148 leaves only the three installer labels locked.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 148) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.PressEscToExitEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> InstallerInstallationPreferencesEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> installer_installationpreferences { get {
  {
    // The installer labels take the last three thresholds, 149 to 151.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 149) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.InstallerInstallationPreferencesEntries;
  }
}}

internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> InstallerMakeEpicPenEasierEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> installer_makeepicpeneasier { get {
  {
    // Threshold 150. At stage 150, installer_startepicpenonwindowslogin is the only getter in the
    // class that still throws.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 150) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    return Strings.InstallerMakeEpicPenEasierEntries;
  }
}}

/// <summary>
/// This is the backing list for the final label. It is the last list that must be stored before the
/// counter can safely reach 151.
/// </summary>
internal static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> InstallerStartEpicPenOnWindowsLoginEntries;

public static Microsoft.FSharp.Collections.FSharpList<Tuple<Lang, string>> installer_startepicpenonwindowslogin { get {
  {
    // Threshold 151. At 150, this getter alone throws while every other getter succeeds.
    if (System.Threading.Volatile.Read(ref Strings.InitStage) < 151) { Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.FailStaticInit(); }
    // Highest threshold, 151. Once InitStage reaches this value, every getter in the class
    // succeeds.
    return Strings.InstallerStartEpicPenOnWindowsLoginEntries;
  }
}}

/// <summary>
/// An explicit static constructor runs once, before the first access to any static member of
/// Strings. That includes the first stage check in any getter.
/// </summary>
static Strings(){{
      // This touches a static member of another type, so that type's own static initialisation
      // runs before any label is read.
      App.AboutDialogs.DebugState.HiddenValue = 0;
      // The discard reads the value back without using it. Removing the read also removes that
      // access from this constructor.
      _ = App.AboutDialogs.DebugState.HiddenValue; }
}}
}
