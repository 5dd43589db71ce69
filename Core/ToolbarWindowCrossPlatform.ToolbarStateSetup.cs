/*
 * Wires the toolbar window to its view model in one pass. Invoke subscribes handler objects to
 * view-model and window observables, sets the first images, margins, position and layout values,
 * and builds the color picker, the optional pro and advertising popups, the buttons, the lazy side
 * windows and the side menu. Many derived streams start from screenEdgeDist and uiScale through
 * combineLatest, map and distinctUntilChanged, and they drive visibility and menu placement.
 * Returned subscriptions go to handleDis or passIndent, or stay in locals. The order matters: the
 * picker exists before createButtons, the child subjects are emptied before the buttons fill them,
 * and the lazies exist before the menu entries use them.
 */
using System;
using System.IO;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Rx = FSharp.Control.Reactive;

public static partial class ToolbarWindowCrossPlatform
{
  internal sealed partial class ToolbarState<Key>
  {
    /// <summary>
    /// Works only on this instance's fields: toolsViewModel, toolBarWindow, winPars, getContainer,
    /// getChildren, getContent, handleDis, buttonPressed, buttonHovered and the others named below.
    /// The Unit argument gives the method the shape of an F# function call.
    /// </summary>
    internal void Invoke(Unit unit)
    {
      IDisposable aboutToQuitSubscription = UIUtilsCrossPlatform.subscribeOnThread<Unit>(new ContainerRefreshHandler(toolBarWindowContainer), toolsViewModel.AboutToQuit);
      IDisposable windowVisibleSubscription = UIUtilsCrossPlatform.subscribeOnThread<bool>(new ContentVisibilityHandler(toolbarContent), isWindowVisible);
      // A mouse release on the whole window container passes through a composed handler: first a
      // no-op, then a forwarder that pushes into toolsViewModel.ToolbarClicked.
      CommonExtensions.AddToObservable<CrossPlatformUI.MouseArgs>(toolBarWindowContainer.mouseUp, new ComposedMouseHandler(new NoOpMouseHandler(), new UnitSubjectForwarder(toolsViewModel.ToolbarClicked)));
      // The three lookups below are keyed by element name. setImage is curried:
      // setImage.Invoke("logoEllipseImage") returns a function that takes the bitmap, as on the
      // next lines.
      FSharpFunc<string, CrossPlatformUI.Container> findContainer = getContainer;
      FSharpFunc<string, BehaviorSubject<CrossPlatformUI.Content[]>> findChildren = getChildren;
      FSharpFunc<string, FSharpFunc<CrossPlatformUI.BitmapImage, Unit>> setImage = new ContentLookup(getContent);

      CrossPlatformUI.BitmapImage toolbarLogo = this.Images.ToolbarLogo();
      setImage.Invoke("logoEllipseImage").Invoke(toolbarLogo);
      IDisposable mouseUpExtSubscription = UIUtilsCrossPlatform.subscribeOnThread<Unit>(new OtherButtonHoverPressHandler(toolsViewModel, toolBarWindow, buttonPressed, buttonHovered), mouseUpExt);
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<Unit>(new ToolbarClosedHandler(new ToolbarHideCondition(), hideToolbar), toolBarWindow.closed));
      // An F# option is null in C# when it is None, so with no start-up position the window keeps
      // the left and top it already has.
      FSharpOption<Tuple<int, int>> startUpPosition = toolsViewModel.StartUpPosition.Value;
      if (startUpPosition != null)
      {
        // Item1 is left and Item2 is top. For example, (120, 40) pushes 120.0 into left and 40.0
        // into top.
        int top = startUpPosition.Value.Item2;
        int left = startUpPosition.Value.Item1;
        toolBarWindow.left.OnNext((double)left);
        toolBarWindow.top.OnNext((double)top);
      }

      // Each function the view model emits on getScreenShotSaveStream, which takes a FileStream,
      // goes to FileDropHandler with the window parameters and the window.
      handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<FSharpFunc<FileStream, Unit>>(new FileDropHandler<Key>(winPars, toolsViewModel, toolBarWindow), toolsViewModel.getScreenShotSaveStream));
      handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<Unit>(new ActivateWindowHandler(toolBarWindow), toolsViewModel.PenStrokeCompleted));
      // tooltipTextCallback is curried on name, then text, and is not used until the second
      // language subscription near the end. textBlockOf serves ButtonStateColorUpdater2 for the
      // ignore text block.
      FSharpFunc<string, FSharpFunc<string, Unit>> tooltipTextCallback = new LanguageTextHandler(getContent);
      FSharpFunc<string, CrossPlatformUI.TextBlock> textBlockOf = new TextBlockLookup(getContent);
      handleDis.Invoke(UIUtilsCrossPlatform.langSubscribe(new LanguageStringsHandler(getContent), toolsViewModel.Lang));
      BehaviorSubject<Tuple<int, int, int, int>> screenEdgeDist = toolBarWindow.screenEdgeDist;
      BehaviorSubject<double> uiScale = toolBarWindow.uiScale;
      // isScale1 is a bool derived from uiScale by ScaleAboveOneTest. Only the upgrade and about
      // side-window parameters below take it.
      IObservable<bool> isScale1 = Rx.ObservableModule.map<double, bool>(new ScaleAboveOneTest(), uiScale);
      // uiScale and screenEdgeDist are BehaviorSubjects, so combineLatest has both values at
      // subscription time and emits at once, then again whenever either changes.
      IDisposable scaleSubscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, Tuple<int, int, int, int>>>(new MarginDebugPrinter(getContent), Rx.ObservableModule.combineLatest<double, Tuple<int, int, int, int>>(uiScale, screenEdgeDist));
      ListModule.Iterate<string>(new ContainerDebugHandler<Key>(winPars, getContainer), ListModule.OfArray<string>(new string[]
      {
        "debugTextBlockBorder1",
        "debugTextBlockBorder2"
      }));
      // The window's safe region becomes a fixed rectangle, wrapped in Some.
      toolBarWindow.safeRegion.OnNext(FSharpOption<CrossPlatformUI.Rectangle>.Some(new CrossPlatformUI.Rectangle(540.0, 40.0, 30.0, 80.0)));
      // In C#, null is the F# unit value, so this fires one ScreenLayoutChanged notification.
      toolsViewModel.ScreenLayoutChanged.OnNext(null);
      // combineLatest of left and top emits only after both have produced a value, then on every
      // later move of either one. Each pair goes to AdjustmentPublisher with the view model.
      ObservableModule.Add<Tuple<double, double>>(new AdjustmentPublisher(toolsViewModel), Rx.ObservableModule.combineLatest<double, double>(toolBarWindow.left, toolBarWindow.top));
      IDisposable windowPositionSubscription = UIUtilsCrossPlatform.robustSubscribe<FSharpOption<Tuple<int, int>>>(new DockedPositionHandler(), toolsViewModel.WindowPosition);
      // The menu fit result comes from the screen edge distances and the measured width of
      // menuStackPanel through MenuFitPredicate. distinctUntilChanged means ChildrenRefreshHandler
      // runs only when that bool flips, not on every pixel of movement. mapOnThread sits between
      // the two.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<bool>(new ChildrenRefreshHandler(findContainer, findChildren), UIUtilsCrossPlatform.mapOnThread<bool>(Rx.ObservableModule.distinctUntilChanged<bool>(Rx.ObservableModule.map<Tuple<Tuple<int, int, int, int>, double>, bool>(new MenuFitPredicate(), Rx.ObservableModule.combineLatest<Tuple<int, int, int, int>, double>(screenEdgeDist, findContainer.Invoke("menuStackPanel").actualWidth))))));
      findContainer.Invoke("menuStackPanelBG").visible.OnNext(winPars.renderMenuDropShadow);
      // Initial layout for the color picker. ColorPickerLayoutUpdater below pushes new values into
      // this subject when isPro, HideProTools or expandedColors change.
      BehaviorSubject<ColorPickerControlCommon.ColorPickerLayoutParams> colorPickerLayout = new BehaviorSubject<ColorPickerControlCommon.ColorPickerLayoutParams>(new ColorPickerControlCommon.ColorPickerLayoutParams(576.0, 590.0, 150.0));
      // The picker's visibility is recomputed from isPro and the edge distances. The same stream
      // feeds both ColorPickerVisibilityHandler and the picker's own creation parameters.
      IObservable<bool> colorPickerVisible = UIUtilsCrossPlatform.mapOnThread<bool>(Rx.ObservableModule.map<Tuple<bool, Tuple<int, int, int, int>>, bool>(new ColorPickerVisibilityPredicate(), Rx.ObservableModule.combineLatest<bool, Tuple<int, int, int, int>>(toolsViewModel.isPro, screenEdgeDist)));
      ObservableModule.Add<bool>(new ColorPickerVisibilityHandler(findContainer), colorPickerVisible);
      ColorPickerControlCommon.CreateColorPickerParams colorPickerParams = new ColorPickerControlCommon.CreateColorPickerParams(colorPickerLayout, colorPickerVisible, toolsViewModel.isPro);
      // InvokeFast calls the curried createColorPicker with both arguments at once. The second
      // argument is a mutable F# ref cell holding the colour callback (AbsoluteColorConverter
      // around ColorPickerColorHandler over CurrentColor), not the function itself.
      ColorPickerControlCommon.ColourPickerController colorPicker = FSharpFunc<ColorPickerControlCommon.CreateColorPickerParams, FSharpRef<FSharpFunc<CrossPlatformUI.Color, Unit>>>.InvokeFast<ColorPickerControlCommon.ColourPickerController>(winPars.createColorPicker, colorPickerParams, Operators.Ref<FSharpFunc<CrossPlatformUI.Color, Unit>>(new AbsoluteColorConverter(new ColorPickerColorHandler(toolsViewModel.CurrentColor))));
      // The picker is built before createButtons, which receives colorPicker as an argument.
      CrossPlatformUI.addChild(toolbarContent.rootGridChildren, colorPicker.content);

      // Only presses that pass MenuButtonFilter reach MenuButtonHandler, which is handed
      // colorPicker.hide. The filter is built from an equality test against ColorPickerButton.
      IDisposable colorPickerButtonSubscription = UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new MenuButtonHandler(new MenuButtonConverter(), colorPicker.hide), Rx.ObservableModule.filter<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new MenuButtonFilter(new MenuButtonEqualityPredicate(ToolbarButtonUtilsCrossPlatform.MenuButtons.ColorPickerButton), new BoolIdentity()), buttonPressed));
      // Each CurrentColor value goes to CurrentColorBinder, which is given the container lookup.
      ObservableModule.Add<ViewModel.Color>(new CurrentColorBinder(findContainer), toolsViewModel.CurrentColor);
      // When winPars.renderDropShadow is true the three shadow parts receive images; otherwise they are hidden,
      // never left showing without an image.
      if (winPars.renderDropShadow)
      {
        CrossPlatformUI.BitmapImage toolbarShadowTop = this.Images.ShadowTop();
        setImage.Invoke("topShadow").Invoke(toolbarShadowTop);
        CrossPlatformUI.BitmapImage toolbarShadowBottom = this.Images.ShadowBottom();
        setImage.Invoke("BottomShadow").Invoke(toolbarShadowBottom);
        CrossPlatformUI.BitmapImage toolbarShadowMiddle = this.Images.ShadowMiddle();
        setImage.Invoke("middleShadow").Invoke(toolbarShadowMiddle);
      }
      else
      {
        findContainer.Invoke("topShadow").visible.OnNext(false);
        findContainer.Invoke("BottomShadow").visible.OnNext(false);
        findContainer.Invoke("middleShadow").visible.OnNext(false);
      }
      IDisposable hideProToolsSubscription = UIUtilsCrossPlatform.subscribeOnThread<bool>(new HideProToolsHandler<Key>(winPars, findContainer), toolsViewModel.HideProTools);
      CrossPlatformUI.BitmapImage logo = this.Images.Logo();
      setImage.Invoke("logoImage").Invoke(logo);
      // Mouse-down on the logo ellipse goes to DragMoveOnLeftPress with the window.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.MouseArgs>(new DragMoveOnLeftPress(toolBarWindow), findContainer.Invoke("logoEllipse").mouseDown));
      // adaptForRetinaDisplay is set to true here, so the first branch of each margin block runs
      // and the current margin is pushed back unchanged. The other branch raises Item2 by 30; for
      // example, (10, 50, 0, 0) would become (10, 20, 0, 0).
      bool adaptForRetinaDisplay = true;
      Tuple<double, double, double, double> rollOutMargin;
      if (adaptForRetinaDisplay)
      {
        rollOutMargin = findContainer.Invoke("rollOutContainer1").margin.Value;
      }
      else
      {
        Tuple<double, double, double, double> value = findContainer.Invoke("rollOutContainer1").margin.Value;
        rollOutMargin = new Tuple<double, double, double, double>(value.Item1, value.Item2 - 30.0, value.Item3, value.Item4);
      }

      findContainer.Invoke("rollOutContainer1").margin.OnNext(rollOutMargin);
      Tuple<double, double, double, double> menuGridMargin;
      if (adaptForRetinaDisplay)
      {
        menuGridMargin = findContainer.Invoke("menuGrid").margin.Value;
      }
      else
      {
        Tuple<double, double, double, double> value = findContainer.Invoke("menuGrid").margin.Value;
        menuGridMargin = new Tuple<double, double, double, double>(value.Item1, value.Item2 - 30.0, value.Item3, value.Item4);
      }

      findContainer.Invoke("menuGrid").margin.OnNext(menuGridMargin);
      // The eye image's button state is paired with InkVisible. InkVisible is marshalled first and
      // then passed through DistinctUntilChanged, so repeated equal values do not re-run
      // ButtonStateHandler. The pair emits only once both streams have a value.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<Tuple<UIUtilsCrossPlatform.ButtonState, bool>>(new ButtonStateHandler(this.Images, setImage), Rx.ObservableModule.combineLatest<UIUtilsCrossPlatform.ButtonState, bool>(UIUtilsCrossPlatform.UIElementToButtonsStateObv(findContainer.Invoke("eyeImage")), System.Reactive.Linq.Observable.DistinctUntilChanged<bool>(UIUtilsCrossPlatform.mapOnThread<bool>(toolsViewModel.InkVisible)))));
      handleDis.Invoke(findContainer.Invoke("eyeImage").mouseUp.Subscribe(new EyeImageMouseUpHandler(toolsViewModel).Invoke));
      // eyeImage.mouseDown has two subscribers: this forwarder into buttonPressed, and
      // EyeImageClickHandler a few lines below.
      handleDis.Invoke(findContainer.Invoke("eyeImage").mouseDown.Subscribe(new ButtonPressedForwarder(buttonPressed).Invoke));
      handleDis.Invoke(findContainer.Invoke("eyeImage").mouseEnter.Subscribe(new ButtonHoveredForwarder(buttonHovered).Invoke));
      // The tooltip stream is built from the InkVisible tooltip string and the InkVisibleHotkey
      // subject. The same observable serves both as the tooltip text source and as the input to
      // the tooltip element built from it.
      IObservable<Tuple<string, FSharpOption<string>>> tooltipObv = ToolbarButtonUtilsCrossPlatform.createTooltipObv<Key>(toolsViewModel, winPars.settingsViewModel, winPars.hotKeyToStr, UIStrings.Strings.tooltips_inkvisible, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(winPars.settingsViewModel.InkVisibleHotkey));
      Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltip = new Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>(tooltipObv, ToolbarButtonUtilsCrossPlatform.createTooltipElement(tooltipObv));
      findContainer.Invoke("eyeImage").tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>.Some(tooltip));
      // One ref cell holding a Guid is given to both AnimateToolbarDown and
      // InkVisibilityChangeHandler, so both read and write the same token rather than separate
      // copies.
      FSharpRef<Guid> translatingGrid1DebounceToken = Operators.Ref<Guid>(Guid.NewGuid());

      // Both top margins are read before any animation handler is subscribed, so the handlers
      // receive the layout's starting values as their baseline.
      double topMarginOriginal = findContainer.Invoke("translatingGrid1").margin.Value.Item2;
      double topMarginShawdowOriginal = findContainer.Invoke("translatingShawdowGrid").margin.Value.Item2;
      handleDis.Invoke(findContainer.Invoke("eyeImage").mouseDown.Subscribe(new EyeImageClickHandler(toolsViewModel).Invoke));
      IDisposable inkVisibleDownSubscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new AnimateToolbarDown(isDocked, toolsViewModel, toolBarWindow, findContainer, translatingGrid1DebounceToken, topMarginOriginal, topMarginShawdowOriginal), toolsViewModel.InkVisibleDown);
      // skip(1) drops the first InkVisible value, then distinctUntilChanged passes only real
      // changes. The handler therefore reacts to toggles, not to the initial state.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<bool>(new InkVisibilityChangeHandler<Key>(winPars, isDocked, toolsViewModel, findContainer, translatingGrid1DebounceToken, topMarginOriginal, topMarginShawdowOriginal), UIUtilsCrossPlatform.mapOnThread<bool>(Rx.ObservableModule.distinctUntilChanged<bool>(Rx.ObservableModule.skip<bool>(1, toolsViewModel.InkVisible)))));
      BehaviorSubject<bool> expandedColors = new BehaviorSubject<bool>(false);
      // upgradeRequested is given to ProPopupTrigger, AboutSideWindowTrigger and
      // SideWindowsHandler. SideWindowsHandler is the one subscribed to it, together with
      // upgradeSideWindow.
      Subject<Unit> upgradeRequested = Rx.Subject<Unit>.broadcast;
      // The list starts empty. passIndent is built over this ref cell and is handed to
      // createButtons, so the button code and the subscriptions below share one collector.
      FSharpRef<FSharpList<IDisposable>> disposeIndents = Operators.Ref<FSharpList<IDisposable>>(ListModule.Empty<IDisposable>());
      ListModule.Iterate<IDisposable>(new DisposeAction(), disposeIndents.Value);

      FSharpFunc<IDisposable, Unit> passIndent = new CollectButtonDisposable(disposeIndents);
      // The nested combineLatest yields (isPro, (HideProTools, expandedColors)), using the view
      // model's expandedColors rather than the local subject created above.
      passIndent.Invoke(UIUtilsCrossPlatform.subscribeOnThread<Tuple<bool, Tuple<bool, bool>>>(new ColorPickerLayoutUpdater<Key>(winPars, findContainer, colorPickerLayout), Rx.ObservableModule.combineLatest<bool, Tuple<bool, bool>>(toolsViewModel.isPro, Rx.ObservableModule.combineLatest<bool, bool>(toolsViewModel.HideProTools, toolsViewModel.expandedColors))));
      // These three child lists and rightMenuGrid are reset to empty arrays before createButtons
      // receives the same subjects to fill.
      findChildren.Invoke("translatingGrid1Children").OnNext(new CrossPlatformUI.Content[0]);
      findChildren.Invoke("leftMenuGrid").OnNext(new CrossPlatformUI.Content[0]);
      findChildren.Invoke("rightMenuGrid").OnNext(new CrossPlatformUI.Content[0]);

      Tuple<FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit>, FSharpFunc<Unit, Unit>> proPopupHandlers;
      FSharpOption<FSharpFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>> proPopupFactory = winPars.createCreateProToolMarketingPopup;
      // A null option means no pro popup factory. The else branch supplies no-op show and hide
      // handlers, so the code below can call showProPopup and hideProPopup either way.
      if (proPopupFactory != null)
      {
        FSharpFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController> createProPopup = proPopupFactory.Value;
        // The popup is visible when ProPopupFitPredicate holds for the edge distances. The popup
        // is added to rootGrid's children, not to toolbarContent.
        IObservable<bool> proPopupVisible = UIUtilsCrossPlatform.mapOnThread<bool>(Rx.ObservableModule.map<Tuple<int, int, int, int>, bool>(new ProPopupFitPredicate(), screenEdgeDist));
        PopupCommon.ProToolMarketingPopupController proPopupController = createProPopup.Invoke(new PopupCommon.CreateProToolMarketingPopupParams(proPopupVisible, toolsViewModel.isPro, toolsViewModel.Lang, new ProPopupTrigger(upgradeRequested), uiScale, new HoverOtherButtonForwarder(buttonHovered)));
        CrossPlatformUI.Content proPopup = proPopupController.proToolMarketingPopup;
        CrossPlatformUI.addChild(findChildren.Invoke("rootGrid"), proPopup);
        proPopupHandlers = new Tuple<FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit>, FSharpFunc<Unit, Unit>>(proPopupController.show, proPopupController.hide);
      }
      else
      {
        proPopupHandlers = new Tuple<FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit>, FSharpFunc<Unit, Unit>>(new NoOpProButtonHandler(), new NoOpUnitHandler());
      }

      FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit> showProPopup = proPopupHandlers.Item1;
      FSharpFunc<Unit, Unit> hideProPopup = proPopupHandlers.Item2;
      // Adapts the ToolbarButtonUtils.ProButtonParams handler to the
      // ToolbarButtonUtilsCrossPlatform.ProButtonParams type that createButtons expects.
      FSharpFunc<ToolbarButtonUtilsCrossPlatform.ProButtonParams, Unit> showProPopupForButton = new ProButtonParamsAdapter(showProPopup);

      FSharpOption<FSharpFunc<PopupCommon.CreateAdvertisingPopupParams, PopupCommon.AdvertisingPopupController>> adOption = winPars.createAdvertisingPopup;
      if (adOption != null)
      {
        FSharpFunc<PopupCommon.CreateAdvertisingPopupParams, PopupCommon.AdvertisingPopupController> adFunc = adOption.Value;
        // As with the pro popup, visibility is a predicate over screenEdgeDist only, recomputed on
        // every distance change.
        IObservable<bool> adVisible = UIUtilsCrossPlatform.mapOnThread<bool>(Rx.ObservableModule.map<Tuple<int, int, int, int>, bool>(new AdPopupFitPredicate(), screenEdgeDist));
        // Cached advert content lives in an "advertisingCache" folder under winPars.localStorageDir.
        PopupCommon.CreateAdvertisingPopupParams adParams = new PopupCommon.CreateAdvertisingPopupParams(adVisible, toolsViewModel.isPro, toolsViewModel.Lang, winPars.advertisingViewModel, uiScale, Path.Combine(winPars.localStorageDir, "advertisingCache"), new AdPopupPressHandler(buttonPressed), new AdPopupHoverHandler(buttonHovered));
        PopupCommon.AdvertisingPopupController advertisingPopupController = adFunc.Invoke(adParams);
        CrossPlatformUI.Content advertisingPopup = advertisingPopupController.advertisingPopup;
        CrossPlatformUI.addChild(findChildren.Invoke("advertisingGridContainer"), advertisingPopup);
        // Presses of any button but the advert itself hide the advert; the filter drops the
        // Advertising presses.
        IDisposable advertHideSubscription = UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new AdButtonSource(advertisingPopupController.hide), Rx.ObservableModule.filter<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new AdButtonFilter(new AdButtonMatcher(ToolbarButtonUtilsCrossPlatform.MenuButtons.Advertising)), buttonPressed));
      }
      // Every button press goes to the dispatcher together with hideProPopup, the popup hide handler or
      // its no-op.
      IDisposable buttonPressedSubscription = UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new MenuButtonsToHidePopupAdapter(hideProPopup), buttonPressed);
      // Arguments are passed in a fixed order: three child subjects, view models, edge distances,
      // the hover and press subjects, passIndent, the pro popup adapter, the picker, an
      // expandedColors callback, images and feature flags from winPars.
      ToolbarButtonsCrossPlatform.createButtons<Key, int, int, bool>(false, findChildren.Invoke("translatingGrid1Children"), findChildren.Invoke("leftMenuGrid"), findChildren.Invoke("rightMenuGrid"), toolsViewModel, winPars.settingsViewModel, screenEdgeDist, buttonHovered, buttonPressed, passIndent, showProPopupForButton, true, new BehaviorSubject<bool>(true), colorPicker, new CreateButtonsHandler(expandedColors), this.Images, winPars.createDotImage, winPars.hotKeyToStr, winPars.enableShapeTools, winPars.enableTextTool, winPars.enableWhiteboardTool, winPars.enableScreenshotTool);
      // Presses go through SetSideMenuVisibleFalse with expandedColors, and MenuVisibilityHandler
      // follows expandedColors. Both subscriptions are collected by passIndent rather than
      // handleDis.
      passIndent.Invoke(UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new SetSideMenuVisibleFalse(expandedColors), buttonPressed));
      passIndent.Invoke(UIUtilsCrossPlatform.robustSubscribe<bool>(new MenuVisibilityHandler(findContainer), expandedColors));
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<Tuple<int, int, int, int>>(new ScreenEdgeDistanceLogger(), screenEdgeDist));
      // ClosedDisposer is given the disposables field and runs on the window's closed stream.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<Unit>(new ClosedDisposer(disposables), toolBarWindow.closed));
      BehaviorSubject<double> sideWindowWidth = new BehaviorSubject<double>(0.0);
      BehaviorSubject<bool> canMenuFitRight = new BehaviorSubject<bool>(true);
      // sideWindowWidth starts at 0.0, so combineLatest can emit as soon as screenEdgeDist
      // has a value. Only changes of the mapped bool reach canMenuFitRight.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<bool>(new BoolSubjectPusher(canMenuFitRight), Rx.ObservableModule.distinctUntilChanged<bool>(Rx.ObservableModule.map<Tuple<Tuple<int, int, int, int>, double>, bool>(new IsDistanceBelowEdge(), Rx.ObservableModule.combineLatest<Tuple<int, int, int, int>, double>(screenEdgeDist, sideWindowWidth)))));
      FSharpRef<bool> menuFitsRight = Operators.Ref<bool>(true);
      IDisposable fitSubscription = UIUtilsCrossPlatform.robustSubscribe<bool>(new SetCanMenuFitRight(menuFitsRight), canMenuFitRight);
      // The window container's margin is recomputed from the side window width and the fit flag.
      // It emits at once because both sources are BehaviorSubjects.
      IDisposable marginSubscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, bool>>(new WindowContainerMarginSetter(findContainer), Rx.ObservableModule.combineLatest<double, bool>(sideWindowWidth, canMenuFitRight));
      // %b formats the bool as the text true or false, so formatFit(false) gives "canMenuFitRight:
      // false".
      FSharpFunc<bool, string> formatFit = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<bool, string>>(new PrintfFormat<FSharpFunc<bool, string>, Unit, string, string, bool>("canMenuFitRight: %b"));
      IDisposable fitLogSubscription = UIUtilsCrossPlatform.robustSubscribe<bool>(new MenuFitLogHandler(formatFit), canMenuFitRight);
      IDisposable mouseEnterSubscription = UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.MouseArgs>(new OtherButtonHoverForward(buttonHovered), findContainer.Invoke("windowContainer").mouseEnter);
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<CrossPlatformUI.MouseArgs>(new OtherButtonHoverSecondary(buttonHovered), findContainer.Invoke("windowContainer").mouseEnter));

      // openSideWindow starts as None (null). The open handler, SideWindowsHandler and
      // HidePreviousWindow all share this cell.
      FSharpRef<FSharpOption<SideWindows.SideWindow>> openSideWindow = Operators.Ref<FSharpOption<SideWindows.SideWindow>>(null);
      SideWindows.CreateSettingsSideWindowParam<Key> settingsParams = new SideWindows.CreateSettingsSideWindowParam<Key>(winPars.settingsViewModel, winPars.hotKeyToStr, toolsViewModel.Lang, toolsViewModel.SystemLang, toolsViewModel.isPro, canMenuFitRight, uiScale, true, winPars.imageFormatConverter, winPars.renderDropShadow);
      // Each side window is wrapped in a Lazy, so its factory runs only when Value is first read.
      Lazy<SideWindows.SideWindow> settingsWindow = LazyExtensions.Create<SideWindows.SideWindow>(new SettingsSideWindowFactory<Key>(winPars, settingsParams));
      SideWindows.CreateHelpSideWindowParam helpParams = new SideWindows.CreateHelpSideWindowParam(toolsViewModel.Lang, canMenuFitRight, winPars.renderDropShadow, winPars.openURL);
      Lazy<SideWindows.SideWindow> helpWindow = LazyExtensions.Create<SideWindows.SideWindow>(new HelpSideWindowFactory<Key>(winPars, helpParams));
      SideWindows.CreateUpgradeSideWindowParam upgradeParams = new SideWindows.CreateUpgradeSideWindowParam(winPars.upgradeViewModel, toolsViewModel.Lang, canMenuFitRight, uiScale, isScale1, this.Images, winPars.renderDropShadow, winPars.openURL);
      Lazy<SideWindows.SideWindow> upgradeSideWindow = LazyExtensions.Create<SideWindows.SideWindow>(new UpgradeSideWindowFactory<Key>(winPars, upgradeParams));
      SideWindows.CreateAboutSideWindowParam aboutParams = new SideWindows.CreateAboutSideWindowParam(winPars.aboutViewModel, toolsViewModel.Lang, canMenuFitRight, isScale1, new AboutSideWindowTrigger(upgradeRequested), winPars.imageFormatConverter, winPars.renderDropShadow, winPars.openURL, new DispatchAdapter(toolBarWindow.dispatch), winPars.hideProRelatedUI);
      Lazy<SideWindows.SideWindow> aboutWindow = LazyExtensions.Create<SideWindows.SideWindow>(new AboutSideWindowFactory<Key>(winPars, aboutParams));
      // openSideWindowHandler is curried: a side window, then an optional object. It carries the
      // press subject, the width and fit subjects and openSideWindow.
      FSharpFunc<SideWindows.SideWindow, FSharpFunc<FSharpOption<object>, Unit>> openSideWindowHandler = new SideWindowOpenHandler(buttonPressed, findContainer, sideWindowWidth, canMenuFitRight, openSideWindow);
      IDisposable upgradeSubscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new SideWindowsHandler(findContainer, buttonPressed, sideWindowWidth, canMenuFitRight, openSideWindow, upgradeSideWindow), upgradeRequested);
      FSharpAsyncBuilder asyncBuilder = ExtraTopLevelOperators.DefaultAsyncBuilder;
      // Delay defers building the body until the async runs. StartImmediate then starts it on the
      // current thread, passing None for the cancellation token, so the body runs synchronously up
      // to its first asynchronous step.
      FSharpAsync<Unit> createSideWindows = asyncBuilder.Delay<Unit>(new CaptureContextAndSleep(findChildren, settingsWindow, helpWindow, upgradeSideWindow, aboutWindow, asyncBuilder));
      FSharpAsync.StartImmediate(createSideWindows, null);
      // Every press, whatever the button, becomes a unit and reaches HidePreviousWindow.
      IDisposable hidePreviousSubscription = UIUtilsCrossPlatform.robustSubscribe<Unit>(new HidePreviousWindow(findContainer, openSideWindow), Rx.ObservableModule.map<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>(new ButtonPressedToUnit(), buttonPressed));

      SideMenuSubscriber sideMenuSubscriber = new SideMenuSubscriber(handleDis, expandedColors);
      Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color> normalColors = new Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>(UIUtilsCrossPlatform.UIColors.black, UIUtilsCrossPlatform.UIColors.black, UIUtilsCrossPlatform.UIColors.darkGray);
      Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color> highlightColors = new Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>(UIUtilsCrossPlatform.UIColors.white, UIUtilsCrossPlatform.UIColors.cyan, UIUtilsCrossPlatform.UIColors.gray);
      // menuEntry pairs an action with the shared normal colours (black, black, dark gray) and
      // highlight colours (white, cyan, gray).
      Func<FSharpFunc<Unit, Unit>, Tuple<Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, FSharpFunc<Unit, Unit>>> menuEntry =
        action => new Tuple<Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, FSharpFunc<Unit, Unit>>(normalColors, highlightColors, action);
      FSharpList<Tuple<Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, Tuple<CrossPlatformUI.Color, CrossPlatformUI.Color, CrossPlatformUI.Color>, FSharpFunc<Unit, Unit>>> menuEntries = ListModule.OfArray(new[]
      {
        menuEntry(new DelayedAboutWindowOpener(aboutWindow, openSideWindowHandler)),
        menuEntry(new DelayedHelpWindowOpener(helpWindow, openSideWindowHandler)),
        menuEntry(new DelayedSettingsWindowOpener(settingsWindow, openSideWindowHandler)),
        menuEntry(new DelayedUpgradeWindowOpener(upgradeSideWindow, openSideWindowHandler)),
        menuEntry(new DelayedForcedUpgradeWindowOpener(upgradeSideWindow, openSideWindowHandler)),
        menuEntry(new DelayedToolbarHider(hideToolbar))
      });
      // Each child of menuStackPanel becomes a (container, children subject) pair through
      // ContentToTupleMapper, in the panel's order.
      Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>>[] menuItems = ArrayModule.Map<CrossPlatformUI.Content, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>>>(new ContentToTupleMapper(), findChildren.Invoke("menuStackPanel").Value);
      // Seq.zip pairs by position and stops at the shorter sequence. The first menu child goes
      // with About, the second with Help, and so on through the six entries; with fewer children,
      // the trailing entries get no item.
      SeqModule.Iterate(sideMenuSubscriber, SeqModule.Zip(menuItems, menuEntries));

      handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<bool>(new MenuTextVisibilityUpdater<Key>(winPars, findContainer), toolsViewModel.isPro));
      // Only values that pass ActiveIdentityFilter from the window's active stream reach
      // OtherButtonPressHandler.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<bool>(new OtherButtonPressHandler(toolsViewModel, buttonPressed, buttonHovered), Rx.ObservableModule.filter<bool>(new ActiveIdentityFilter(), toolBarWindow.active)));
      handleDis.Invoke(UIUtilsCrossPlatform.langSubscribe(new LanguageSubscriberTwo(tooltipTextCallback), toolsViewModel.Lang));
      IDisposable screenShotErrorSubscription = UIUtilsCrossPlatform.subscribeOnThread<string>(new ScreenShotErrorHandler<Key>(winPars, toolsViewModel), toolsViewModel.ScreenShotError);
      // arrowsOnRight starts true. ArrowLayoutUpdater receives it and sees only changes of the
      // mapped bool. ShowUpdateNotice reads the same cell.
      FSharpRef<bool> arrowsOnRight = Operators.Ref<bool>(true);
      ObservableModule.Add<bool>(new ArrowLayoutUpdater(findContainer, arrowsOnRight), Rx.ObservableModule.distinctUntilChanged<bool>(Rx.ObservableModule.map<Tuple<int, int, int, int>, bool>(new PositionToBoolMapper(), screenEdgeDist)));
      FSharpRef<FSharpList<IDisposable>> updateDisposables = Operators.Ref<FSharpList<IDisposable>>(ListModule.Empty<IDisposable>());
      FSharpFunc<Unit, Unit> disposeUpdateList = new DisposeUpdateListAction(findContainer, updateDisposables);
      // disposeUpdateList is invoked once with unit before ShowUpdateNotice is built;
      // ShowUpdateNotice also receives it.
      disposeUpdateList.Invoke(null);
      FSharpFunc<string, Unit> showUpdateNotice = new ShowUpdateNotice<Key>(winPars, findContainer, arrowsOnRight, updateDisposables, disposeUpdateList);
      ObservableModule.Add<UIUtilsCrossPlatform.ButtonState>(new ButtonStateColorUpdater2(textBlockOf), UIUtilsCrossPlatform.UIElementToButtonsStateObv(findContainer.Invoke("ignoreTextBlock")));
      // Each ShowUpdateScreen value is held for two seconds, then marshalled, then passed to the
      // notice presenter.
      ObservableModule.Add<ViewModel.UpdateScreenInfo>(new UpdateInfoPresenter(showUpdateNotice), UIUtilsCrossPlatform.mapOnThread<ViewModel.UpdateScreenInfo>(Rx.ObservableModule.delay<ViewModel.UpdateScreenInfo>(TimeSpan.FromSeconds(2.0), toolsViewModel.ShowUpdateScreen)));
      // The merge delivers every InkWindowPressed value twice: once at once and once 0.5 seconds
      // later. A single true therefore calls the chained handler, and so makeTopMost, two times.
      handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<bool>(new ChainedBoolAction(new NoOpBoolHandler(), makeTopMost), Rx.ObservableModule.merge<bool>(Rx.ObservableModule.delay<bool>(TimeSpan.FromSeconds(0.5), toolsViewModel.InkWindowPressed), toolsViewModel.InkWindowPressed)));
      // distinctUntilChanged means ClickThroughSetter runs only when the pressed state flips,
      // unlike the doubled stream above.
      handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<bool>(new ClickThroughSetter(toolBarWindow), Rx.ObservableModule.distinctUntilChanged<bool>(toolsViewModel.InkWindowPressed)));
    }
  }
}
