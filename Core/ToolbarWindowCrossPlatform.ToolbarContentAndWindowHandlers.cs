/*
 * Builds the toolbar window's inputs and the small function objects wired to its events.
 * `CreateWindowParams` is filled once with view models, window and popup factories, feature flags
 * and host callbacks. `ToolbarContent` pairs the root grid container with a reactive stream of its
 * children, and compares and hashes them as an F# record. The closure classes mostly push values
 * into reactive subjects: they activate or raise the window, hide the tools, forward visibility,
 * and reset a click counter that several of them share through one `FSharpRef<int>` cell. Others
 * save a screenshot through a host-provided stream, fill in localized menu labels, or feed a
 * curried string function one argument at a time.
 */
using System;
using System.Collections;
using System.IO;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

public static partial class ToolbarWindowCrossPlatform {

	public sealed partial class CreateWindowParams<Key> {
		/// <summary>
		/// Stores every argument unchanged, with no checks. A null factory, callback or view model
		/// only fails later, when something uses it. The two popup factories are F# options, so
		/// None is held as null.
		/// </summary>
		public CreateWindowParams(
			ViewModel.EpicPenUIViewModel epicPenUIViewModel,
			ViewModel.ToolsViewModel toolsViewModel,
			ViewModel.SettingsViewModel<Key> settingsViewModel,
			ViewModel.AboutViewModel aboutViewModel,
			ViewModel.UpgradeViewModel upgradeViewModel,
			ViewModel.AdvertisingViewModel advertisingViewModel,
			FSharpOption<FSharpFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>> createCreateProToolMarketingPopup,
			FSharpOption<FSharpFunc<PopupCommon.CreateAdvertisingPopupParams, PopupCommon.AdvertisingPopupController>> createAdvertisingPopup,
			FSharpFunc<SideWindows.CreateHelpSideWindowParam, SideWindows.SideWindow> createHelpWindow,
			FSharpFunc<SideWindows.CreateSettingsSideWindowParam<Key>, SideWindows.SideWindow> createSettingsWindow,
			FSharpFunc<SideWindows.CreateAboutSideWindowParam, SideWindows.SideWindow> createAboutWindow,
			FSharpFunc<SideWindows.CreateUpgradeSideWindowParam, SideWindows.SideWindow> createUpgradeWindow,
			FSharpFunc<ColorPickerControlCommon.CreateColorPickerParams, FSharpFunc<FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>>, ColorPickerControlCommon.ColourPickerController>> createColorPicker,
			FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter,
			bool renderDropShadow,
			bool renderMenuDropShadow,
			bool debugTextBlockVisible,
			FSharpFunc<Tuple<int, double, CrossPlatformUI.Color, CrossPlatformUI.Color>, CrossPlatformUI.BitmapImage> createDotImage,
			FSharpFunc<string, Unit> openURL,
			FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr,
			bool enableSettingsWindow,
			bool enableUpgradeAndActivateProWindow,
			bool enableShapeTools,
			bool enableTextTool,
			bool enableScreenshotTool,
			bool enableWhiteboardTool,
			string localStorageDir,
			double initialWindowScaleHint,
			bool hideProRelatedUI,
			FSharpFunc<Tuple<string, string>, Unit> showError,
			FSharpFunc<Tuple<string, string>, FSharpOption<FSharpResult<FileStream, string>>> getScreenShotSaveStream
		) {
			epicPenViewModelRef = epicPenUIViewModel;
			toolsViewModelRef = toolsViewModel;
			settingsViewModelRef = settingsViewModel;
			aboutViewModelRef = aboutViewModel;
			upgradeViewModelRef = upgradeViewModel;
			advertisingViewModelRef = advertisingViewModel;
			proToolMarketingPopupFactory = createCreateProToolMarketingPopup;
			advertisingPopupFactory = createAdvertisingPopup;
			helpWindowFactory = createHelpWindow;
			settingsWindowFactory = createSettingsWindow;
			aboutWindowFactory = createAboutWindow;
			upgradeWindowFactory = createUpgradeWindow;
			// The color picker factory is curried: it first takes the picker parameters, then a
			// ref cell holding the callback that receives the chosen color. The caller can change
			// that callback after the picker is built by replacing the ref cell's contents.
			colorPickerFactory = createColorPicker;
			imageFormatConverterFunc = imageFormatConverter;
			renderDropShadowFlag = renderDropShadow;
			renderMenuDropShadowFlag = renderMenuDropShadow;
			debugTextBlockVisibleFlag = debugTextBlockVisible;
			createDotImageFunc = createDotImage;
			openUrlFunc = openURL;
			hotKeyToStrFunc = hotKeyToStr;
			enableSettingsWindowFlag = enableSettingsWindow;
			enableUpgradeFlag = enableUpgradeAndActivateProWindow;
			enableShapeToolsFlag = enableShapeTools;
			enableTextToolFlag = enableTextTool;
			enableScreenshotToolFlag = enableScreenshotTool;
			enableWhiteboardToolFlag = enableWhiteboardTool;
			localStorageDirPath = localStorageDir;
			initialWindowScaleHintValue = initialWindowScaleHint;
			hideProRelatedUIFlag = hideProRelatedUI;
			showErrorFunc = showError;
			// `FileDropHandler` reads this result in three ways. A null option means nothing is
			// written. An Error case carries a message for `ScreenShotError`. An Ok case holds an
			// open stream that the handler disposes after use.
			getScreenShotSaveStreamFunc = getScreenShotSaveStream;
		}

		/// <summary>
		/// Formats through F#'s structured `%+A` printf pattern, so the text follows F# record
		/// printing rules rather than a custom layout.
		/// </summary>
		public override string ToString() {
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CreateWindowParams<Key>, string>>(
				new PrintfFormat<FSharpFunc<CreateWindowParams<Key>, string>, Unit, string, string, CreateWindowParams<Key>>("%+A")
			).Invoke(this);
		}
	}

	/// <summary>
	/// A record type: equality and hashing are built from its two fields, the root container and
	/// the children subject.
	/// </summary>
	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed class ToolbarContent : IEquatable<ToolbarContent>, IStructuralEquatable {
		internal CrossPlatformUI.Container rootContainer;

		/// <summary>
		/// As a `BehaviorSubject`, it replays the latest children array to each new subscriber, so
		/// late subscribers still see the current layout.
		/// </summary>
		internal BehaviorSubject<CrossPlatformUI.Content[]> rootChildrenSubject;

		public CrossPlatformUI.Container rootGridContainer {
			get {
				return rootContainer;
			}
		}

		public BehaviorSubject<CrossPlatformUI.Content[]> rootGridChildren {
			get {
				return rootChildrenSubject;
			}
		}

		public ToolbarContent(CrossPlatformUI.Container rootGridContainer, BehaviorSubject<CrossPlatformUI.Content[]> rootGridChildren) {
			rootContainer = rootGridContainer;
			rootChildrenSubject = rootGridChildren;
		}

		public override string ToString() {
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ToolbarContent, string>>(
				new PrintfFormat<FSharpFunc<ToolbarContent, string>, Unit, string, string, ToolbarContent>("%+A")
			).Invoke(this);
		}

		/// <summary>
		/// Mixes the children hash first, then the container hash. Each step adds the constant, the
		/// field's hash and the previous value shifted left 6 plus shifted right 2. Starting from
		/// 0, the first step gives just the constant plus the children hash. Swapping the order
		/// changes every hash value but not equality.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp) {
			int hash = 0;
			hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, rootChildrenSubject) + ((hash << 6) + (hash >> 2)));
			hash = -1640531527 + (rootContainer.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
			return hash;
		}

		public override int GetHashCode() {
			return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
		}

		/// <summary>
		/// A null or non-`ToolbarContent` argument returns false. The container check runs first,
		/// so the subject is only compared when the containers match.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp) {
			ToolbarContent other = obj as ToolbarContent;
			if (other == null) {
				return false;
			}

			return rootContainer.Equals(other.rootContainer, comp)
				&& LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, rootChildrenSubject, other.rootChildrenSubject);
		}

		/// <summary>
		/// Uses F#'s equivalence-relation generic equality for the subject, unlike the comparer
		/// overload above, which defers to the supplied comparer.
		/// </summary>
		public bool Equals(ToolbarContent obj) {
			if (obj == null) {
				return false;
			}

			return rootContainer.Equals(obj.rootContainer)
				&& LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(rootChildrenSubject, obj.rootChildrenSubject);
		}

		/// <summary>
		/// Routes typed arguments to the strongly typed overload so both paths share one rule.
		/// </summary>
		public override bool Equals(object obj) {
			ToolbarContent other = obj as ToolbarContent;
			if (other != null) {
				return Equals(other);
			}

			return false;
		}
	}

	/// <summary>
	/// Logical AND of a tupled pair: (true, true) gives true, and (true, false) or (false, true)
	/// give false.
	/// </summary>
	[Serializable]
	internal sealed class TupleAndPredicate : FSharpFunc<Tuple<bool, bool>, bool> {
		internal TupleAndPredicate() {
		}

		public override bool Invoke(Tuple<bool, bool> tupledArg) {
			bool first = tupledArg.Item1;
			bool second = tupledArg.Item2;

			return first && second;
		}
	}

	[Serializable]
	internal sealed class ActivateToolbarWindow : FSharpFunc<Unit, Unit> {
		public CrossPlatformUI.Window toolBarWindow;

		internal ActivateToolbarWindow(CrossPlatformUI.Window toolBarWindow) {
			this.toolBarWindow = toolBarWindow;
		}

		/// <summary>
		/// F# unit is represented as null, so null is the only value pushed to `activate`.
		/// </summary>
		public override Unit Invoke(Unit unitVar0) {
			toolBarWindow.activate.OnNext(null);

			return null;
		}
	}

	/// <summary>
	/// Stands in wherever a unit-to-unit handler is required but nothing should happen.
	/// </summary>
	[Serializable]
	internal sealed class NoOpUnitFunction : FSharpFunc<Unit, Unit> {
		internal NoOpUnitFunction() {
		}

		public override Unit Invoke(Unit unitVar0) {
			return null;
		}
	}

	[Serializable]
	internal sealed class DockClickResetHandler : FSharpFunc<Unit, Unit> {
		public ViewModel.ToolsViewModel toolsViewModel;

		public FSharpRef<int> notifyIconClicksSinceDock;

		internal DockClickResetHandler(ViewModel.ToolsViewModel toolsViewModel, FSharpRef<int> notifyIconClicksSinceDock) {
			this.toolsViewModel = toolsViewModel;
			this.notifyIconClicksSinceDock = notifyIconClicksSinceDock;
		}

		/// <summary>
		/// Hides the tools, then zeroes the counter. Because the counter is an `FSharpRef`, the
		/// reset is seen by every closure holding the same cell.
		/// </summary>
		public override Unit Invoke(Unit unitVar0) {
			toolsViewModel.Visible.OnNext(false);
			notifyIconClicksSinceDock.contents = 0;

			return null;
		}
	}

	[Serializable]
	internal sealed class NotifyIconClickResetHandler : FSharpFunc<Unit, Unit> {
		public ViewModel.ToolsViewModel toolsViewModel;

		public FSharpRef<int> notifyIconClicksSinceDock;

		internal NotifyIconClickResetHandler(ViewModel.ToolsViewModel toolsViewModel, FSharpRef<int> notifyIconClicksSinceDock) {
			this.toolsViewModel = toolsViewModel;
			this.notifyIconClicksSinceDock = notifyIconClicksSinceDock;
		}

		/// <summary>
		/// Same steps as `DockClickResetHandler`: hide the tools and zero the shared counter.
		/// </summary>
		public override Unit Invoke(Unit x) {
			toolsViewModel.Visible.OnNext(false);
			notifyIconClicksSinceDock.contents = 0;

			return null;
		}
	}

	[Serializable]
	internal sealed class ContainerRefreshHandler : FSharpFunc<Unit, Unit> {
		public CrossPlatformUI.Container toolBarWindowContainer;

		internal ContainerRefreshHandler(CrossPlatformUI.Container toolBarWindowContainer) {
			this.toolBarWindowContainer = toolBarWindowContainer;
		}

		/// <summary>
		/// Only hides the container, by pushing false; nothing here ever shows it again.
		/// </summary>
		public override Unit Invoke(Unit x) {
			toolBarWindowContainer.visible.OnNext(false);

			return null;
		}
	}

	[Serializable]
	internal sealed class ContentVisibilityHandler : FSharpFunc<bool, Unit> {
		public ToolbarContent toolbarContent;

		internal ContentVisibilityHandler(ToolbarContent toolbarContent) {
			this.toolbarContent = toolbarContent;
		}

		/// <summary>
		/// Forwards the flag unchanged to the root container's visibility subject, so true shows
		/// the toolbar content and false hides it.
		/// </summary>
		public override Unit Invoke(bool isVisible) {
			toolbarContent.rootContainer.visible.OnNext(isVisible);

			return null;
		}
	}

	[Serializable]
	internal sealed class ForwardUnitToSubject : FSharpFunc<Unit, Unit> {
		public Subject<Unit> objectArg;

		internal ForwardUnitToSubject(Subject<Unit> objectArg) {
			this.objectArg = objectArg;
		}

		/// <summary>
		/// Passes the unit value straight through, turning an F# function call into a subject
		/// emission.
		/// </summary>
		public override Unit Invoke(Unit value) {
			objectArg.OnNext(value);

			return null;
		}
	}

	[Serializable]
	internal sealed class InvokeWithoutArgs : FSharpFunc<CrossPlatformUI.MouseArgs, Unit> {
		public FSharpFunc<Unit, Unit> func2;

		internal InvokeWithoutArgs(FSharpFunc<Unit, Unit> func2) {
			this.func2 = func2;
		}

		/// <summary>
		/// Adapts a unit handler to a mouse event by discarding the mouse arguments and calling it
		/// with unit.
		/// </summary>
		public override Unit Invoke(CrossPlatformUI.MouseArgs x) {
			return func2.Invoke(null);
		}
	}

	[Serializable]
	internal sealed class OtherButtonHoverPressHandler : FSharpFunc<Unit, Unit> {
		public ViewModel.ToolsViewModel toolsViewModel;

		public CrossPlatformUI.Window toolBarWindow;

		public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

		public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

		internal OtherButtonHoverPressHandler(ViewModel.ToolsViewModel toolsViewModel, CrossPlatformUI.Window toolBarWindow, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered) {
			this.toolsViewModel = toolsViewModel;
			this.toolBarWindow = toolBarWindow;
			this.buttonPressed = buttonPressed;
			this.buttonHovered = buttonHovered;
		}

		/// <summary>
		/// Does nothing in debug mode or while the toolbar window is active. Otherwise it emits
		/// `OtherButton` as hovered first and pressed second, so subscribers see the hover before
		/// the press.
		/// </summary>
		public override Unit Invoke(Unit unitVar0) {
			if (toolsViewModel.debug) {
				return null;
			}

			if (toolBarWindow.active.Value) {
				return null;
			}

			buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
			buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);

			return null;
		}
	}

	[Serializable]
	internal sealed class DockClickHandler : FSharpFunc<Unit, Unit> {
		public ViewModel.ToolsViewModel toolsViewModel;

		public FSharpRef<int> notifyIconClicksSinceDock;

		internal DockClickHandler(ViewModel.ToolsViewModel toolsViewModel, FSharpRef<int> notifyIconClicksSinceDock) {
			this.toolsViewModel = toolsViewModel;
			this.notifyIconClicksSinceDock = notifyIconClicksSinceDock;
		}

		/// <summary>
		/// Identical effect to the two reset handlers: hides the tools and sets the shared click
		/// count back to 0.
		/// </summary>
		public override Unit Invoke(Unit x) {
			toolsViewModel.Visible.OnNext(false);
			notifyIconClicksSinceDock.contents = 0;

			return null;
		}
	}

	[Serializable]
	internal sealed class FileDropHandler<Key> : FSharpFunc<FSharpFunc<FileStream, Unit>, Unit> {
		public CreateWindowParams<Key> winPars;

		public ViewModel.ToolsViewModel toolsViewModel;

		public CrossPlatformUI.Window toolBarWindow;

		internal FileDropHandler(CreateWindowParams<Key> winPars, ViewModel.ToolsViewModel toolsViewModel, CrossPlatformUI.Window toolBarWindow) {
			this.winPars = winPars;
			this.toolsViewModel = toolsViewModel;
			this.toolBarWindow = toolBarWindow;
		}

		/// <summary>
		/// The callback writes the screenshot into the stream this method obtains. The dialog title
		/// and file description are looked up in the language current at the moment of the call.
		/// </summary>
		public override Unit Invoke(FSharpFunc<FileStream, Unit> callback) {
			string dialogTitle = UIStrings.getString(toolsViewModel.Lang.Value, UIStrings.Strings.screenshot_savefiledialog_savescreenshot);
			string fileDescription = UIStrings.getString(toolsViewModel.Lang.Value, UIStrings.Strings.screenshot_savefiledialog_pngfile);

			FSharpOption<FSharpResult<FileStream, string>> saveStream = winPars.getScreenShotSaveStreamFunc.Invoke(new Tuple<string, string>(dialogTitle, fileDescription));

			// A null option means no stream was provided, so nothing is written and no error is
			// reported.
			if (saveStream != null) {
				FSharpResult<FileStream, string> result = saveStream.Value;

				if (result.IsError) {
					toolsViewModel.ScreenShotError.OnNext(result.ErrorValue);
				} else {
					FileStream stream = result.ResultValue;
					callback.Invoke(stream);
					// The stream is disposed right after the callback returns, so the callback
					// must not keep it.
					stream.Dispose();
				}
			}

			// Reached in all three outcomes (no stream, error, written), so the toolbar is raised
			// back to topmost after any save dialog.
			toolBarWindow.makeTopMost.OnNext(null);

			return null;
		}
	}

	[Serializable]
	internal sealed class ActivateWindowHandler : FSharpFunc<Unit, Unit> {
		public CrossPlatformUI.Window toolBarWindow;

		internal ActivateWindowHandler(CrossPlatformUI.Window toolBarWindow) {
			this.toolBarWindow = toolBarWindow;
		}

		/// <summary>
		/// Same effect as `ActivateToolbarWindow`: asks the toolbar window to take focus.
		/// </summary>
		public override Unit Invoke(Unit x) {
			toolBarWindow.activate.OnNext(null);

			return null;
		}
	}

	[Serializable]
	internal sealed class LanguageStringsHandler : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Unit> {
		public FSharpFunc<string, CrossPlatformUI.Content> getContent;

		internal LanguageStringsHandler(FSharpFunc<string, CrossPlatformUI.Content> getContent) {
			this.getContent = getContent;
		}

		/// <summary>
		/// Each menu label is resolved once through `getStr` from its per-language string list. It
		/// is then written to two text blocks: the visible one and the one with the same name plus
		/// `BG`. Both therefore always show the same text.
		/// </summary>
		public override Unit Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr) {
			var label = getStr.Invoke(UIStrings.Strings.menu_about);
			GetTextBlockTextSetter(getContent, "menuAboutTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuAboutTextBlockBG").Invoke(label);

			label = getStr.Invoke(UIStrings.Strings.menu_help);
			GetTextBlockTextSetter(getContent, "menuHelpTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuHelpTextBlockBG").Invoke(label);

			label = getStr.Invoke(UIStrings.Strings.menu_settings);
			GetTextBlockTextSetter(getContent, "menuSettingsTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuSettingsTextBlockBG").Invoke(label);

			label = getStr.Invoke(UIStrings.Strings.menu_upgrade);
			GetTextBlockTextSetter(getContent, "menuUpgradeTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuUpgradeTextBlockBG").Invoke(label);

			label = getStr.Invoke(UIStrings.Strings.menu_activatepro);
			GetTextBlockTextSetter(getContent, "menuActivateProTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuActivateProTextBlockBG").Invoke(label);

			label = getStr.Invoke(UIStrings.Strings.menu_close);
			GetTextBlockTextSetter(getContent, "menuQuitTextBlock").Invoke(label);
			GetTextBlockTextSetter(getContent, "menuQuitTextBlockBG").Invoke(label);

			return null;
		}
	}

	[Serializable]
	internal sealed class ScaleAboveOneTest : FSharpFunc<double, bool> {
		internal ScaleAboveOneTest() {
		}

		/// <summary>
		/// Strictly greater than 1.0: a scale of exactly 1.0 gives false, and 1.25 gives true.
		/// </summary>
		public override bool Invoke(double scale) {
			return scale > 1.0;
		}
	}

	[Serializable]
	internal sealed class DoubleToStringWrapper : FSharpFunc<double, string> {
		public FSharpFunc<double, string> capturedFunction;

		internal DoubleToStringWrapper(FSharpFunc<double, string> capturedFunction) {
			this.capturedFunction = capturedFunction;
		}

		/// <summary>
		/// Delegates directly to the captured function; it only wraps it in its own type.
		/// </summary>
		public override string Invoke(double value) {
			return capturedFunction.Invoke(value);
		}
	}

	[Serializable]
	internal sealed class IntDoubleStringCurry : FSharpFunc<int, FSharpFunc<double, string>> {
		public FSharpFunc<int, FSharpFunc<double, string>> capturedFunction;

		internal IntDoubleStringCurry(FSharpFunc<int, FSharpFunc<double, string>> capturedFunction) {
			this.capturedFunction = capturedFunction;
		}

		/// <summary>
		/// Applies one int and wraps the remaining double-to-string function. For example, with f,
		/// `Invoke(3)` returns a wrapper whose `Invoke(1.5)` yields f(3)(1.5).
		/// </summary>
		public override FSharpFunc<double, string> Invoke(int value) {
			FSharpFunc<double, string> next = capturedFunction.Invoke(value);
			return new DoubleToStringWrapper(next);
		}
	}

	[Serializable]
	internal sealed class IntIntDoubleStringCurry : FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> {
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> capturedFunction;

		internal IntIntDoubleStringCurry(FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> capturedFunction) {
			this.capturedFunction = capturedFunction;
		}

		/// <summary>
		/// Peels one int off a three-argument curried chain. For example, `Invoke(2)` returns an
		/// `IntDoubleStringCurry` around f(2), whose `Invoke(3)` then leads to f(2)(3)(1.5) once
		/// 1.5 is supplied.
		/// </summary>
		public override FSharpFunc<int, FSharpFunc<double, string>> Invoke(int value) {
			FSharpFunc<int, FSharpFunc<double, string>> next = capturedFunction.Invoke(value);
			return new IntDoubleStringCurry(next);
		}
	}

	[Serializable]
	internal sealed partial class IntIntIntDoubleStringCurry : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> {
		/// <summary>
		/// Holds the outermost curried function: it takes three ints and then a double, and returns
		/// a string.
		/// </summary>
		public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> Source;
	}
}
