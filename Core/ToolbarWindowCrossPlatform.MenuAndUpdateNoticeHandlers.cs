/*
 * Function objects that serve as callbacks for the toolbar's menu and update notice. Each window
 * opener forces its Lazy side window and passes it to the curried openSideWindow together with an
 * option argument. Each Delayed variant wraps the matching opener and hands it to
 * UIUtilsCrossPlatform.delayFunc with an argument of 20, so the Lazy is forced only when the
 * delayed call runs. The other handlers find containers by name through getGridContainer and push
 * values into their BehaviorSubjects. ArrowLayoutUpdater writes to the FSharpRef cell it is given,
 * and DisposeUpdateListAction disposes the subscriptions held in its ref cell.
 */
using System;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;

using static ViewModel.Lang;
using static CrossPlatformUI;
using static CrossPlatformUI.Content;
using static ToolbarButtonUtilsCrossPlatform;
using static DraleRel.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

 public static partial class ToolbarWindowCrossPlatform {
 internal sealed partial class AboutWindowOpener : FSharpFunc<Unit, Unit> {
 /// <summary>
 /// Value creates the about window on first use and returns the same instance on later calls.
 /// InvokeFast applies the curried openSideWindow to the window and to null in one step; F# reads
 /// null here as None.
 /// </summary>
 public override Unit Invoke(Unit unit) {
 return FSharpFunc<SideWindows.SideWindow, FSharpOption<object>>.InvokeFast<Unit>(openSideWindow, aboutWindow.Value, null);
 }
 }
 /// <summary>
 /// Defers opening: Invoke builds an AboutWindowOpener from the same Lazy and openSideWindow,
 /// passes it to delayFunc with 20 and returns unit (null) at once, before the window is opened.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedAboutWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> aboutWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedAboutWindowOpener(Lazy<SideWindows.SideWindow> aboutWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.aboutWindow = aboutWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, new ToolbarWindowCrossPlatform.AboutWindowOpener(aboutWindow, openSideWindow));
     return null;
 }
 }
 /// <summary>
 /// Works like the about opener but for the help window. Reading helpWindow.Value forces the Lazy
 /// on the first call, and later calls reuse that SideWindow.
 /// </summary>
 [SerializableAttribute]
 internal sealed class HelpWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> helpWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal HelpWindowOpener(Lazy<SideWindows.SideWindow> helpWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.helpWindow = helpWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 return FSharpFunc<SideWindows.SideWindow, FSharpOption<object>>.InvokeFast<Unit>(openSideWindow, helpWindow.Value, null);
 }
 }
 /// <summary>
 /// Schedules a HelpWindowOpener through delayFunc with 20 instead of opening the help window
 /// directly, so Invoke returns before the window opens.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedHelpWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> helpWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedHelpWindowOpener(Lazy<SideWindows.SideWindow> helpWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.helpWindow = helpWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, new ToolbarWindowCrossPlatform.HelpWindowOpener(helpWindow, openSideWindow));
     return null;
 }
 }
 /// <summary>
 /// Opens the settings side window. The window comes from the settingsWindowController Lazy, and
 /// the option argument is None (null).
 /// </summary>
 [SerializableAttribute]
 internal sealed class SettingsWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> settingsWindowController;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal SettingsWindowOpener(Lazy<SideWindows.SideWindow> settingsWindowController, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.settingsWindowController = settingsWindowController;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 return FSharpFunc<SideWindows.SideWindow, FSharpOption<object>>.InvokeFast<Unit>(openSideWindow, settingsWindowController.Value, null);
 }
 }
 /// <summary>
 /// Delayed form of SettingsWindowOpener. The same Lazy and opener are passed on, so the settings
 /// window is created no earlier than the delayed call.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedSettingsWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> settingsWindowController;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedSettingsWindowOpener(Lazy<SideWindows.SideWindow> settingsWindowController, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.settingsWindowController = settingsWindowController;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, new ToolbarWindowCrossPlatform.SettingsWindowOpener(settingsWindowController, openSideWindow));
     return null;
 }
 }
 /// <summary>
 /// Opens the upgrade window with None as the option argument. This is the plain counterpart of
 /// ForcedUpgradeWindowOpener.
 /// </summary>
 [SerializableAttribute]
 internal sealed class UpgradeWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> upgradeWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal UpgradeWindowOpener(Lazy<SideWindows.SideWindow> upgradeWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.upgradeWindow = upgradeWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 return FSharpFunc<SideWindows.SideWindow, FSharpOption<object>>.InvokeFast<Unit>(openSideWindow, upgradeWindow.Value, null);
 }
 }
 /// <summary>
 /// Wraps UpgradeWindowOpener in a delayFunc call with 20. Invoke itself opens nothing.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedUpgradeWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> upgradeWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedUpgradeWindowOpener(Lazy<SideWindows.SideWindow> upgradeWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.upgradeWindow = upgradeWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, new ToolbarWindowCrossPlatform.UpgradeWindowOpener(upgradeWindow, openSideWindow));
     return null;
 }
 }
 /// <summary>
 /// Differs from UpgradeWindowOpener only in the option argument. It passes Some(true), boxed as
 /// object, instead of None, so openSideWindow gets a value it can tell apart from the plain
 /// upgrade path.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ForcedUpgradeWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> upgradeWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ForcedUpgradeWindowOpener(Lazy<SideWindows.SideWindow> upgradeWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.upgradeWindow = upgradeWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 return FSharpFunc<SideWindows.SideWindow, FSharpOption<object>>.InvokeFast<Unit>(openSideWindow, upgradeWindow.Value, FSharpOption<object>.Some(true));
 }
 }
 /// <summary>
 /// Delayed form of the forced upgrade opener. The Some(true) argument is applied only when the
 /// delayed ForcedUpgradeWindowOpener runs.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedForcedUpgradeWindowOpener : FSharpFunc<Unit, Unit> {
 public Lazy<SideWindows.SideWindow> upgradeWindow;
 public FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedForcedUpgradeWindowOpener(Lazy<SideWindows.SideWindow> upgradeWindow, FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindow) {
 this.upgradeWindow = upgradeWindow;
 this.openSideWindow = openSideWindow;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, new ToolbarWindowCrossPlatform.ForcedUpgradeWindowOpener(upgradeWindow, openSideWindow));
     return null;
 }
 }
 /// <summary>
 /// Hands hideToolbar to delayFunc with 20 instead of calling it, so the toolbar is hidden after
 /// Invoke has returned.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DelayedToolbarHider : FSharpFunc<Unit, Unit> {
 public FSharpFunc<Unit, Unit> hideToolbar;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DelayedToolbarHider(FSharpFunc<Unit, Unit> hideToolbar) {
 this.hideToolbar = hideToolbar;
 }
 public override Unit Invoke(Unit unit) {
 UIUtilsCrossPlatform.delayFunc(20, hideToolbar);
     return null;
 }
 }
 /// <summary>
 /// Splits a Grid content into its container and its BehaviorSubject of child contents. Any other
 /// Content case throws MatchFailureException, so callers must pass only Grid values.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ContentToTupleMapper : FSharpFunc<Content, Tuple<Container, System.Reactive.Subjects.BehaviorSubject<Content[]>>> {
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ContentToTupleMapper() {
 }
 public override Tuple<Container, System.Reactive.Subjects.BehaviorSubject<Content[]>> Invoke(Content content) {
     if (content is Grid grid) {
         System.Reactive.Subjects.BehaviorSubject<Content[]> children = grid.Item2;
         Container container = grid.Item1;
         return new Tuple<Container, System.Reactive.Subjects.BehaviorSubject<Content[]>>(container, children);
     }
   throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\MelriTra Projects\\MelriTra\\AltaLin\\ToolbarWindowCrossPlatform.fs", 1534, 75);
 }
 }
 /// <summary>
 /// Sets visibility and height on named menu containers each time it is invoked with a pro flag.
 /// The settings part is fully set by winPars, so it repeats the same values on every call.
 /// </summary>
 [SerializableAttribute]
 internal sealed class MenuTextVisibilityUpdater<Key> : FSharpFunc<bool, Unit> {
 public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
 public FSharpFunc<string, Container> getGridContainer;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal MenuTextVisibilityUpdater(ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getGridContainer) {
 this.winPars = winPars;
 this.getGridContainer = getGridContainer;
 }
 public override Unit Invoke(bool isPro) {
     // Upgrade and Activate Pro entries show only to a user without a licence (isPro false), and only when
     // winPars.enableUpgradeAndActivateProWindow is true. For example, isPro = true gives visible false and height Some(0.0).
     bool showUpgrade = !isPro && winPars.enableUpgradeAndActivateProWindow;
     // Only the four inner parents get a height below. The two BGParentParent wrappers get a
     // visibility value only.
     FSharpOption<double> upgradeHeight = FSharpOption<double>.Some(showUpgrade ? 30.0 : 0.0);
     getGridContainer.Invoke("menuUpgradeTextBlockParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuUpgradeTextBlockBGParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuActivateProTextBlockParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuActivateProTextBlockBGParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuUpgradeTextBlockBGParentParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuActivateProTextBlockBGParentParent").visible.OnNext(showUpgrade);
     getGridContainer.Invoke("menuUpgradeTextBlockParent").height.OnNext(upgradeHeight);
     getGridContainer.Invoke("menuUpgradeTextBlockBGParent").height.OnNext(upgradeHeight);
     getGridContainer.Invoke("menuActivateProTextBlockParent").height.OnNext(upgradeHeight);
     getGridContainer.Invoke("menuActivateProTextBlockBGParent").height.OnNext(upgradeHeight);
     // Settings entries depend only on winPars.enableSettingsWindow and ignore the isPro argument.
     getGridContainer.Invoke("menuSettingsTextBlockParent").visible.OnNext(winPars.enableSettingsWindow);
     getGridContainer.Invoke("menuSettingsTextBlockBGParent").visible.OnNext(winPars.enableSettingsWindow);
     getGridContainer.Invoke("menuSettingsTextBlockBGParentParent").visible.OnNext(winPars.enableSettingsWindow);
     // Settings heights follow the same 30.0 or 0.0 rule. For example, enableSettingsWindow false
     // gives Some(0.0) to both the text parent and its background parent.
     System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>> settingsHeight = getGridContainer.Invoke("menuSettingsTextBlockParent").height;
     settingsHeight.OnNext(FSharpOption<double>.Some(winPars.enableSettingsWindow ? 30.0 : 0.0));
     System.Reactive.Subjects.BehaviorSubject<FSharpOption<double>> settingsBackgroundHeight = getGridContainer.Invoke("menuSettingsTextBlockBGParent").height;
     settingsBackgroundHeight.OnNext(FSharpOption<double>.Some(winPars.enableSettingsWindow ? 30.0 : 0.0));
     return null;
 }
 }
 /// <summary>
 /// The bool argument is ignored. A hover event for OtherButton is always emitted, and then a press
 /// event is emitted only when toolsViewModel.debug is false. Subscribers therefore see the hover
 /// before the press.
 /// </summary>
 [SerializableAttribute]
 internal sealed class OtherButtonPressHandler : FSharpFunc<bool, Unit> {
 public ViewModel.ToolsViewModel toolsViewModel;
 public System.Reactive.Subjects.Subject<MenuButtons> buttonPressed;
 public System.Reactive.Subjects.Subject<MenuButtons> buttonHovered;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal OtherButtonPressHandler(ViewModel.ToolsViewModel toolsViewModel, System.Reactive.Subjects.Subject<MenuButtons> buttonPressed, System.Reactive.Subjects.Subject<MenuButtons> buttonHovered) {
 this.toolsViewModel = toolsViewModel;
 this.buttonPressed = buttonPressed;
 this.buttonHovered = buttonHovered;
 }
 public override Unit Invoke(bool value) {
 buttonHovered.OnNext(MenuButtons.OtherButton);
     if (!toolsViewModel.debug) {
         buttonPressed.OnNext(MenuButtons.OtherButton);
     }
     return null;
 }
 }
 /// <summary>
 /// Returns the negation of its input, for example true gives false. Used as a predicate, it passes
 /// only false values.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ActiveIdentityFilter : FSharpFunc<bool, bool> {
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ActiveIdentityFilter() {
 }
 public override bool Invoke(bool value) {
     return !value;
 }
 }
 /// <summary>
 /// Receives a lookup function for the current language and fills the three update-notice text
 /// blocks with it, in this order: update available, click to download, ignore. The result is
 /// whatever the last setter returns.
 /// </summary>
 [SerializableAttribute]
 internal sealed class LanguageSubscriberTwo : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Unit> {
 public FSharpFunc<string, FSharpFunc<string, Unit>> getTextBlockSetter;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal LanguageSubscriberTwo(FSharpFunc<string, FSharpFunc<string, Unit>> getTextBlockSetter) {
 this.getTextBlockSetter = getTextBlockSetter;
 }
 public override Unit Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr) {
 string updateAvailable = getStr.Invoke(UIStrings.Strings.update_updateavailable);
 getTextBlockSetter.Invoke("updateAvailableTextBlock").Invoke(updateAvailable);
 string clickToDownload = getStr.Invoke(UIStrings.Strings.update_clickheretodownload);
 getTextBlockSetter.Invoke("clickToDownloadTextBlock").Invoke(clickToDownload);
 string ignore = getStr.Invoke(UIStrings.Strings.update_ignore);
     return getTextBlockSetter.Invoke("ignoreTextBlock").Invoke(ignore);
 }
 }
 /// <summary>
 /// Builds a pair with a title and the raw message and passes it to winPars.showError. The title is
 /// the screenshot save error string in the language read from toolsViewModel.Lang at the time of
 /// the call.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ScreenShotErrorHandler<Key> : FSharpFunc<string, Unit> {
 public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
 public ViewModel.ToolsViewModel toolsViewModel;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ScreenShotErrorHandler(ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars, ViewModel.ToolsViewModel toolsViewModel) {
 this.winPars = winPars;
 this.toolsViewModel = toolsViewModel;
 }
 public override Unit Invoke(string message) {
     return winPars.showError.Invoke(new Tuple<string, string>(UIStrings.getString(toolsViewModel.Lang.Value, UIStrings.Strings.screenshot_errorsavingscreenshot), message));
 }
 }
 /// <summary>
 /// Records in fitsOnRightVar whether the update panel fits on the right. It then shows exactly one
 /// of the two arrow polygons and moves updateGrid's left margin.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ArrowLayoutUpdater : FSharpFunc<bool, Unit> {
 public FSharpFunc<string, Container> getGridContainer;
 public FSharpRef<bool> fitsOnRightVar;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ArrowLayoutUpdater(FSharpFunc<string, Container> getGridContainer, FSharpRef<bool> fitsOnRightVar) {
 this.getGridContainer = getGridContainer;
 this.fitsOnRightVar = fitsOnRightVar;
 }
 public override Unit Invoke(bool fitsOnRight) {
 Operators.op_ColonEquals(fitsOnRightVar, fitsOnRight);
 getGridContainer.Invoke("updateLeftArrowPolygon").visible.OnNext(fitsOnRight);
 getGridContainer.Invoke("updateRightArrowPolygon").visible.OnNext(!fitsOnRight);
     // Reads the current margin first so that top, right and bottom are kept. For example, (264,
     // 10, 0, 5) with fitsOnRight true becomes (580, 10, 0, 5).
     Tuple<double, double, double, double> margin = getGridContainer.Invoke("updateGrid").margin.Value;
 double top = margin.Item2;
 double right = margin.Item3;
 double bottom = margin.Item4;
     getGridContainer.Invoke("updateGrid").margin.OnNext(new Tuple<double, double, double, double>(fitsOnRight ? 580.0 : 264.0, top, right, bottom));
     return null;
 }
 }
 /// <summary>
 /// Maps a four-int tuple to true only when its second item is above 272. For example, (0, 273, 0,
 /// 0) gives true and (0, 272, 0, 0) gives false.
 /// </summary>
 [SerializableAttribute]
 internal sealed class PositionToBoolMapper : FSharpFunc<Tuple<int, int, int, int>, bool> {
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal PositionToBoolMapper() {
 }
 public override bool Invoke(Tuple<int, int, int, int> tupledArg) {
 int y = tupledArg.Item2;
     return y > 272;
 }
 }
 /// <summary>
 /// Disposes the element it is given. DisposeUpdateListAction applies it to each list entry.
 /// </summary>
 [SerializableAttribute]
 internal sealed class ListItemDisposer : FSharpFunc<IDisposable, Unit> {
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal ListItemDisposer() {
 }
 public override Unit Invoke(IDisposable d) {
 d.Dispose();
     return null;
 }
 }
 /// <summary>
 /// Tears down the update notice: it disposes every subscription in updateDispList, in list order,
 /// and then hides updateGrid.
 /// </summary>
 [SerializableAttribute]
 internal sealed class DisposeUpdateListAction : FSharpFunc<Unit, Unit> {
 public FSharpFunc<string, Container> getGridContainer;
 public FSharpRef<FSharpList<IDisposable>> updateDispList;
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal DisposeUpdateListAction(FSharpFunc<string, Container> getGridContainer, FSharpRef<FSharpList<IDisposable>> updateDispList) {
 this.getGridContainer = getGridContainer;
 this.updateDispList = updateDispList;
 }
 public override Unit Invoke(Unit unit) {
     FSharpList<IDisposable> disposables = Operators.op_Dereference(updateDispList);
     FSharpFunc<IDisposable, Unit> disposeItem = new ToolbarWindowCrossPlatform.ListItemDisposer();
     // With an empty list nothing is disposed, and updateGrid is still hidden. If a Dispose call
     // throws, the loop stops and the grid is not hidden.
     foreach (IDisposable disposable in disposables) {
         disposeItem.Invoke(disposable);
     }
     getGridContainer.Invoke("updateGrid").visible.OnNext(false);
     return null;
 }
 }
 /// <summary>
 /// Disposes a single IDisposable passed to it and returns unit (null).
 /// </summary>
 [SerializableAttribute]
 internal sealed class SingleDisposer : FSharpFunc<IDisposable, Unit> {
 [System.Diagnostics.DebuggerNonUserCodeAttribute()]
 internal SingleDisposer() {
 }
 public override Unit Invoke(IDisposable d) {
 d.Dispose();
     return null;
 }
 }
 [SerializableAttribute]
 internal sealed partial class OpenDownloadHandler<Key> : FSharpFunc<MouseArgs, Unit> {
 /// <summary>
 /// These fields hold the window parameters, the callback that dismisses the update UI and the
 /// download address string for this MouseArgs handler.
 /// </summary>
 public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
 public FSharpFunc<Unit, Unit> dismissUpdateUI;
 public string downloadURL;
 }
 }
