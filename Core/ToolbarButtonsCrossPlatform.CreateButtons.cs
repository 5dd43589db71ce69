/*
 * Builds every toolbar button and slide menu and hands each one, with its position, to a row
 * initialiser that places it in the grids passed in. Local helpers assemble each Button from a
 * tooltip stream, four-state bitmap sets, an optional parameter, optional active-state and click
 * handlers, and optional PRO parameters. Slide menus share selection through BehaviorSubject state
 * kept in step with the view model by pairs of subscriptions, one inbound and one outbound.
 * isMinitoolbar and the enable flags decide which rows exist and in what order. Subscriptions
 * whose handles are kept go to handleDis, and the method returns nothing.
 */
using static ColorPickerControlCommon;
using static CrossPlatformUI;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;
using static Images;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Reactive.Subjects;
using static ViewModel;
using Color = CrossPlatformUI.Color;
using BitmapSet = System.Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>;
using Button = ToolbarButtonUtilsCrossPlatform.Button;
using ButtonRenderInfo = ToolbarButtonUtilsCrossPlatform.ButtonRenderInfo;
using MenuButtons = ToolbarButtonUtilsCrossPlatform.MenuButtons;
using ProButtonParams = ToolbarButtonUtilsCrossPlatform.ProButtonParams;
using RowButton = ToolbarButtonUtilsCrossPlatform.RowButton;
using SlideMenu = ToolbarButtonUtilsCrossPlatform.SlideMenu;

public static partial class ToolbarButtonsCrossPlatform
{
    /// <summary>
    /// Creates the list of buttons that goes in the famous toolbar.
    /// </summary>
    /// <param name="dotDrawer">Draws a dot given a size and a color.</param>
    /// <param name="translatingGrid1Children">Box with the toolbar buttons in it.</param>
    /// <param name="screenEdgeDist">Distances of the toolbar from the edge of the screen.</param>
    /// <param name="showMarketingPopup">should produce a popup which describes the PRO features.</param>
    /// <param name="enableShapeTools"><c>true</c> iff they are supposed to be here.</param>
    /// <param name="enableWhiteboardTool">Allow change to whiteboard mode?</param>
    /// <param name="enableScreenshotTool">Make screenshot button visible.</param>
    public static void createButtons<Key, a, b, c>(bool isMinitoolbar, BehaviorSubject<Content[]> translatingGrid1Children, BehaviorSubject<Content[]> leftMenuGrid, BehaviorSubject<Content[]> rightMenuGrid, ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel, IObservable<Tuple<int, int, a, b>> screenEdgeDist, Subject<MenuButtons> buttonHovered, Subject<MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, bool may2019Update, IObservable<c> useHighRes, ColourPickerController colorPickerControl, FSharpFunc<Unit, Unit> makeSideMenuVisible, ImageCache Images, FSharpFunc<Tuple<int, double, Color, Color>, BitmapImage> dotDrawer, FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr, bool enableShapeTools, bool enableTextTool, bool enableWhiteboardTool, bool enableScreenshotTool)
    {
        // One tooltip source is shared by every button here and by the custom menu renderer. It is
        // curried: it takes the localised text list first, then an optional hotkey subject, and
        // gives an observable of tooltip text plus optional hotkey text.
        FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpFunc<FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, IObservable<Tuple<string, FSharpOption<string>>>>> makeTooltip = new HotkeyTooltipSource<Key>(toolsViewModel, settingsViewModel, hotKeyToStr);

        // Calls the curried tooltip source with both arguments in one step. Buttons without a
        // hotkey pass null, which F# reads as None.
        IObservable<Tuple<string, FSharpOption<string>>> tooltip(FSharpList<Tuple<Lang, string>> text, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> hotkey) =>
            FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast(makeTooltip, text, hotkey);

        // Wraps a hotkey subject in Some, so the tooltip can follow the live hotkey binding.
        FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> withHotkey(BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> hotkey) =>
            FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(hotkey);

        // Every bitmap put in a set goes through the function made by CreateIdentity before it is
        // stored.
        BitmapImage identity(BitmapImage image) => CreateIdentity<BitmapImage>().Invoke(image);

        // Tuple order is normal, hover, click, selected, which Item1 to Item4 read back in
        // penSizeButton. Several menu sets below put the click image in the selected slot.
        BitmapSet bitmaps(BitmapImage normal, BitmapImage hover, BitmapImage click, BitmapImage selected) =>
            new BitmapSet(identity(normal), identity(hover), identity(click), identity(selected));

        // Pairs a button's own bitmap set with Some menu set, for buttons shown inside slide
        // menus. Buttons that stand alone use NewButtonBitmaps with null (None) instead.
        ButtonRenderInfo withMenuBitmaps(BitmapSet button, BitmapSet menu) =>
            ButtonRenderInfo.NewButtonBitmaps(button, FSharpOption<BitmapSet>.Some(menu));

        // Every PRO descriptor reads toolsViewModel.isPro and adds a level number, a feature key,
        // settings text, marketing text and a marketing image. This method uses levels 1 (text), 2
        // (shapes) and 7 (whiteboard, blackboard).
        FSharpOption<ProButtonParams> proFeature(int level, string feature, FSharpList<Tuple<Lang, string>> settingsText, FSharpList<Tuple<Lang, string>> marketingText, BitmapImage marketingImage) =>
            FSharpOption<ProButtonParams>.Some(new ProButtonParams(toolsViewModel.isPro, level, feature, settingsText, marketingText, identity(marketingImage)));

        // Button arguments are, in order: tooltip, second tooltip, parameter, render info,
        // active-state stream, click action, menu kind and PRO parameters. This helper leaves the
        // second tooltip, active stream and click action as None. The boxed parameter matches the
        // value type seeded into the slide menu's state subject, e.g. BrushMode.Pencil.
        Button toolButton(IObservable<Tuple<string, FSharpOption<string>>> tip, object parameter, ButtonRenderInfo renderInfo, MenuButtons tooltipLoc, FSharpOption<ProButtonParams> proParams) =>
            new Button(tip, null, FSharpOption<object>.Some(parameter), renderInfo, null, null, tooltipLoc, proParams);

        // Pairs the open and close handlers a slide menu takes, as Some tuple.
        FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>> slideHandlers(FSharpFunc<Unit, Unit> open, FSharpFunc<Unit, Unit> close) =>
            FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>>.Some(Tuple.Create(open, close));

        // Maps the view model's brush mode onto the UI thread. Each active-state or visibility
        // stream below calls it separately.
        IObservable<BrushMode> brushModeOnThread() => UIUtilsCrossPlatform.mapOnThread<BrushMode>(toolsViewModel.BrushMode);

        // Makes a one-element row list. Later every section is an FSharpList so that a disabled
        // section can simply be the empty list.
        FSharpList<RowButton> row(RowButton item) => FSharpList<RowButton>.Cons(item, FSharpList<RowButton>.Empty);

        // Makes a button which changes the pen type in Ink Canvas
        FSharpOption<Button> penButton = FSharpOption<Button>.Some(toolButton(
            tooltip(UIStrings.Strings.tooltips_pen, withHotkey(settingsViewModel.PencilHotkey)),
            BrushMode.Pencil,
            withMenuBitmaps(
                bitmaps(Images.PenButton(), Images.PenButtonHover(), Images.PenButtonClick(), Images.PenButtonSelected()),
                bitmaps(Images.PenMenuButton(), Images.PenMenuButtonHover(), Images.PenMenuButtonClick(), Images.PenMenuButtonClick())),
            MenuButtons.PenTypeButton,
            null));

        // Button which sets ink canvas to use highlighter type.
        FSharpOption<Button> highlighterButton = FSharpOption<Button>.Some(toolButton(
            tooltip(UIStrings.Strings.tooltips_highlighter, withHotkey(settingsViewModel.HighlighterHotkey)),
            BrushMode.Highlighter,
            withMenuBitmaps(
                bitmaps(Images.HighlighterButton(), Images.HighlighterButtonHover(), Images.HighlighterButtonClick(), Images.HighlighterButtonSelected()),
                bitmaps(Images.HighlighterMenuButton(), Images.HighlighterMenuButtonHover(), Images.HighlighterMenuButtonClick(), Images.HighlighterMenuButtonClick())),
            MenuButtons.PenTypeButton,
            null));

        // Text Entry Button
        FSharpOption<Button> textButton = enableTextTool
            ? FSharpOption<Button>.Some(toolButton(
                tooltip(UIStrings.Strings.tooltips_text, withHotkey(settingsViewModel.TextHotKey)),
                BrushMode.Text,
                withMenuBitmaps(
                    bitmaps(Images.TextButton(), Images.TextButtonHover(), Images.TextButtonClick(), Images.TextButtonSelected()),
                    bitmaps(Images.TextMenu(), Images.TextMenuHover(), Images.TextMenuClick(), Images.TextMenuClick())),
                MenuButtons.PenTypeButton,
                proFeature(1, "text", UIStrings.Strings.settings_text, UIStrings.Strings.marketing_text, Images.TextButtonSelectedMarketing())))
            : null;

        // textButton is None when enableTextTool is false. List.choose keeps only the results its
        // chooser returns as Some, so with text disabled this list holds two buttons instead of
        // three.
        FSharpList<Button> penTypeButtons = ListModule.Choose<FSharpOption<Button>, Button>(new ButtonListFilter(), ListModule.OfArray(new[] { penButton, highlighterButton, textButton }));

        // Has / (line/arrow) button
        Button lineButton = toolButton(
            tooltip(UIStrings.Strings.tooltips_line, withHotkey(settingsViewModel.LineHotKey)),
            BrushMode.Line,
            withMenuBitmaps(
                bitmaps(Images.LineButton(), Images.LineButtonHover(), Images.LineButtonClick(), Images.LineButtonSelected()),
                bitmaps(Images.LineMenu(), Images.LineMenuHover(), Images.LineMenuClick(), Images.LineMenuClick())),
            MenuButtons.ShapeTypeButton,
            proFeature(2, "line", UIStrings.Strings.settings_line, UIStrings.Strings.marketing_line, Images.LineButtonSelectedMarketing()));

        // Same pattern as the line button, with PRO level 2. The ellipse menu set repeats the
        // click image in its selected slot.
        Button ellipseButton = toolButton(
            tooltip(UIStrings.Strings.tooltips_ellipse, withHotkey(settingsViewModel.EllipseHotKey)),
            BrushMode.Ellipse,
            withMenuBitmaps(
                bitmaps(Images.EllipseButton(), Images.EllipseButtonHover(), Images.EllipseButtonClick(), Images.EllipseButtonSelected()),
                bitmaps(Images.EllipseMenu(), Images.EllipseMenuHover(), Images.EllipseMenuClick(), Images.EllipseMenuClick())),
            MenuButtons.ShapeTypeButton,
            proFeature(2, "ellipse", UIStrings.Strings.settings_ellipse, UIStrings.Strings.marketing_ellipse, Images.EllipseButtonSelectedMarketing()));

        // The rectangle tool uses the Square image family, and its parameter is
        // BrushMode.Rectangle.
        Button rectangleButton = toolButton(
            tooltip(UIStrings.Strings.tooltips_rectangle, withHotkey(settingsViewModel.RectangleHotKey)),
            BrushMode.Rectangle,
            withMenuBitmaps(
                bitmaps(Images.SquareButton(), Images.SquareButtonHover(), Images.SquareButtonClick(), Images.SquareButtonSelected()),
                bitmaps(Images.SquareMenu(), Images.SquareMenuHover(), Images.SquareMenuClick(), Images.SquareMenuClick())),
            MenuButtons.ShapeTypeButton,
            proFeature(2, "rectangle", UIStrings.Strings.settings_rectangle, UIStrings.Strings.marketing_rectangle, Images.SquareButtonSelectedMarketing()));

        // The arrow tool is the last of the four shape buttons and also carries PRO level 2.
        Button arrowButton = toolButton(
            tooltip(UIStrings.Strings.tooltips_arrow, withHotkey(settingsViewModel.ArrowHotKey)),
            BrushMode.Arrow,
            withMenuBitmaps(
                bitmaps(Images.ArrowButton(), Images.ArrowButtonHover(), Images.ArrowButtonClick(), Images.ArrowButtonSelected()),
                bitmaps(Images.ArrowMenu(), Images.ArrowMenuHover(), Images.ArrowMenuClick(), Images.ArrowMenuClick())),
            MenuButtons.ShapeTypeButton,
            proFeature(2, "arrow", UIStrings.Strings.settings_arrow, UIStrings.Strings.marketing_arrow, Images.ArrowButtonSelectedMarketing()));

        // This order (line, ellipse, rectangle, arrow) is the order of the shape slide menu. On
        // the mini toolbar the same buttons follow the pen types in the combined side menu.
        FSharpList<Button> shapeButtons = ListModule.OfArray(new[] { lineButton, ellipseButton, rectangleButton, arrowButton });

        // Eraser button
        Button eraserButton = new Button(
            tooltip(UIStrings.Strings.tooltips_eraser, withHotkey(settingsViewModel.EraserHotkey)), null, null,
            withMenuBitmaps(
                bitmaps(Images.EraserButton(), Images.EraserButtonHover(), Images.EraserButtonClick(), Images.EraserButtonSelected()),
                bitmaps(Images.EraserButton(), Images.EraserButtonHover(), Images.EraserButtonClick(), Images.EraserButtonSelected())),
            FSharpOption<IObservable<bool>>.Some(ObservableModule.map<BrushMode, bool>(new BrushModeMatcher(), brushModeOnThread())),
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new SetEraserBrushAction(toolsViewModel)),
            MenuButtons.OtherButton,
            null);

        // Undo Button
        Button undoButton = new Button(
            tooltip(UIStrings.Strings.tooltips_undo, withHotkey(settingsViewModel.UndoHotkey)), null, null,
            withMenuBitmaps(
                bitmaps(Images.UndoButton(), Images.UndoButtonHover(), Images.UndoButtonClick(), Images.UndoButtonClick()),
                bitmaps(Images.UndoButton(), Images.UndoButtonHover(), Images.UndoButtonClick(), Images.UndoButtonClick())),
            null,
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new UndoClickHandler(toolsViewModel.UndoClicked)),
            MenuButtons.OtherButton,
            null);

        // Clear Button
        Button clearButton = new Button(
            tooltip(UIStrings.Strings.tooltips_clear, withHotkey(settingsViewModel.ClearScreenHotkey)), null, null,
            withMenuBitmaps(
                bitmaps(Images.BinButton(), Images.BinButtonHover(), Images.BinButtonClick(), Images.BinButtonClick()),
                bitmaps(Images.BinButton(), Images.BinButtonHover(), Images.BinButtonClick(), Images.BinButtonClick())),
            null,
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ClearClickHandler(toolsViewModel.ClearClicked)),
            MenuButtons.OtherButton,
            null);

        // Parameters are WhiteboardMode values, matching the whiteboard slide menu's state. Both
        // buttons are PRO level 7 and take their marketing image from the menu click family.
        FSharpList<Button> newWhiteboardButtons = ListModule.OfArray(new[]
        {
            toolButton(
                tooltip(UIStrings.Strings.tooltips_whiteboard, withHotkey(settingsViewModel.WhiteboardHotKey)),
                WhiteboardMode.White,
                withMenuBitmaps(
                    bitmaps(Images.WhiteboardButton(), Images.WhiteboardButtonHover(), Images.WhiteboardButtonClick(), Images.WhiteboardButtonSelected()),
                    bitmaps(Images.WhiteboardMenu(), Images.WhiteboardMenuHover(), Images.WhiteboardMenuClick(), Images.WhiteboardMenuClick())),
                MenuButtons.WhiteboardTypeButton,
                proFeature(7, "whiteboard", UIStrings.Strings.settings_whiteboard, UIStrings.Strings.marketing_whiteboard, Images.WhiteboardMenuClickMarketing())),
            toolButton(
                tooltip(UIStrings.Strings.tooltips_blackboard, withHotkey(settingsViewModel.BlackboardHotKey)),
                WhiteboardMode.Black,
                withMenuBitmaps(
                    bitmaps(Images.BlackboardButton(), Images.BlackboardButtonHover(), Images.BlackboardButtonClick(), Images.BlackboardButtonSelected()),
                    bitmaps(Images.BlackboardMenu(), Images.BlackboardMenuHover(), Images.BlackboardMenuClick(), Images.BlackboardMenuClick())),
                MenuButtons.WhiteboardTypeButton,
                proFeature(7, "blackboard", UIStrings.Strings.settings_blackboard, UIStrings.Strings.marketing_blackboard, Images.BlackboardMenuClickMarketing()))
        });

        // The camera looks active when CameraActiveFilter maps the current brush mode to true. It
        // is only placed on the toolbar when enableScreenshotTool is set.
        Button cameraButton = new Button(
            tooltip(UIStrings.Strings.tooltips_screenshot, withHotkey(settingsViewModel.TakeScreenshotHotkey)), null, null,
            withMenuBitmaps(
                bitmaps(Images.CameraButton(), Images.CameraButtonHover(), Images.CameraButtonClick(), Images.CameraButtonClick()),
                bitmaps(Images.CameraButton(), Images.CameraButtonHover(), Images.CameraButtonClick(), Images.CameraButtonClick())),
            FSharpOption<IObservable<bool>>.Some(ObservableModule.map<BrushMode, bool>(new CameraActiveFilter(), brushModeOnThread())),
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new CameraToggleOnClick(toolsViewModel)),
            MenuButtons.OtherButton,
            null);

        // Has no hotkey and no menu bitmap set, and a click runs makeSideMenuVisible.
        Button menuButton = new Button(
            tooltip(UIStrings.Strings.tooltips_menu, null), null, null,
            ButtonRenderInfo.NewButtonBitmaps(bitmaps(Images.MenuButton(), Images.MenuButtonHover(), Images.MenuButtonClick(), Images.MenuButtonClick()), null),
            null,
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(makeSideMenuVisible),
            MenuButtons.ContextMenuButton,
            null);

        // Rendered by MenuCustomRenderer with no click action of its own. The renderer gets
        // buttonPressed, handleDis and the shared tooltip source to report presses and build
        // tooltips itself.
        Button customMenuButton = new Button(
            tooltip(UIStrings.Strings.tooltips_menu, null), null, null,
            ButtonRenderInfo.NewCustom(new MenuCustomRenderer<Key>(toolsViewModel, settingsViewModel, buttonPressed, handleDis, makeTooltip)),
            null,
            null,
            MenuButtons.ContextMenuButton,
            null);

        // Reuses the menu tooltip text and is drawn by RectangleButtonFactory. Clicks go to a
        // handler wrapping colorPickerControl.
        Button colorPickerButton = new Button(
            tooltip(UIStrings.Strings.tooltips_menu, null), null, null,
            ButtonRenderInfo.NewCustom(new RectangleButtonFactory(toolsViewModel, handleDis)),
            null,
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new ColorPickerClickHandler(colorPickerControl)),
            MenuButtons.ColorPickerButton,
            null);

        // Looks active exactly when the brush mode equals BrushMode.Cursor.
        Button cursorButton = new Button(
            tooltip(UIStrings.Strings.tooltips_cursor, withHotkey(settingsViewModel.CursorHotkey)), null, null,
            ButtonRenderInfo.NewButtonBitmaps(bitmaps(Images.CursorButton(), Images.CursorButtonHover(), Images.CursorButtonClick(), Images.CursorButtonSelected()), null),
            FSharpOption<IObservable<bool>>.Some(ObservableModule.map<BrushMode, bool>(new BrushModeEqualityPredicate(BrushMode.Cursor), brushModeOnThread())),
            FSharpOption<FSharpFunc<Unit, Unit>>.Some(new CursorClickHandler(toolsViewModel)),
            MenuButtons.OtherButton,
            null);

        // In the full toolbar the cursor comes first. The mini toolbar places it near the end, in
        // miniCursorRow.
        FSharpList<RowButton> cursorRow = !isMinitoolbar ? row(RowButton.NewNormalButton(cursorButton)) : FSharpList<RowButton>.Empty;

        // Both branches build one pen slide menu with the same inbound/outbound wiring. They
        // differ in items and in the filter, visibility and handler classes they use.
        FSharpList<RowButton> penTypeMenu;
        if (!isMinitoolbar)
        {
            // Seeded with Pencil so the menu has a selection before the view model emits any brush
            // mode.
            var penState = new BehaviorSubject<FSharpOption<object>>(FSharpOption<object>.Some(BrushMode.Pencil));
            // Inbound: distinct brush-mode changes that pass PenModeFilter are relayed into
            // penState on the UI thread.
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<BrushMode>(new BrushModeToOptionRelay(penState), ObservableModule.filter<BrushMode>(new PenModeFilter(toolsViewModel), ObservableModule.distinctUntilChanged<BrushMode>(toolsViewModel.BrushMode))));
            // Outbound: a BehaviorSubject replays its current value to each new subscriber, so
            // skip(1) keeps that replayed value from being sent back to the view model at setup.
            // Only later menu selections reach it.
            handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(new BrushModeForwarder(toolsViewModel), ObservableModule.skip<FSharpOption<object>>(1, penState)));
            // Slide menu of the pen-type buttons, sharing penState. It has no main-click action,
            // and its visibility comes from PenSlideMenuVisibility over the brush mode.
            penTypeMenu = row(RowButton.NewSlideMenu(new SlideMenu(
                MenuButtons.PenTypeButton,
                penTypeButtons,
                penState,
                null,
                ObservableModule.map<BrushMode, bool>(new PenSlideMenuVisibility(toolsViewModel), brushModeOnThread()),
                slideHandlers(new PenMenuOpenHandler(toolsViewModel), new PenMenuCloseHandler(toolsViewModel)))));
        }
        else
        {
            // Mini toolbar: one menu holds pen types then shapes. With text enabled that is seven
            // items: pen, highlighter, text, line, ellipse, rectangle, arrow.
            FSharpList<Button> sidemenuitems = ListModule.Concat(new[] { penTypeButtons, shapeButtons });
            // Same Pencil seed as the full toolbar, so the combined menu starts on the pen.
            var pencilState = new BehaviorSubject<FSharpOption<object>>(FSharpOption<object>.Some(BrushMode.Pencil));
            // Inbound relay like the full toolbar's, but filtered by PenModeFilterCompact.
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<BrushMode>(new BrushModeToOption(pencilState), ObservableModule.filter<BrushMode>(new PenModeFilterCompact(toolsViewModel), ObservableModule.distinctUntilChanged<BrushMode>(toolsViewModel.BrushMode))));
            // skip(1) drops the replayed seed, for the same reason as in the full-toolbar branch.
            handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(new ForwardOptionBrushMode(toolsViewModel), ObservableModule.skip<FSharpOption<object>>(1, pencilState)));
            // The visibility and open/close handlers here are the Compact variants.
            penTypeMenu = row(RowButton.NewSlideMenu(new SlideMenu(
                MenuButtons.PenTypeButton,
                sidemenuitems,
                pencilState,
                null,
                ObservableModule.map<BrushMode, bool>(new PenSlideMenuVisibilityCompact(toolsViewModel), brushModeOnThread()),
                slideHandlers(new PenMenuOpenHandlerCompact(toolsViewModel), new PenMenuCloseHandlerCompact(toolsViewModel)))));
        }

        FSharpList<RowButton> shapeMenu;
        // With shape tools on and isMinitoolbar set, the shape buttons appear both in this menu
        // and in the combined side menu above.
        if (enableShapeTools)
        {
            // Seeded with Line, the first shape button.
            var shapeState = new BehaviorSubject<FSharpOption<object>>(FSharpOption<object>.Some(BrushMode.Line));
            // Only brush modes accepted by IsShapeMode update the shape menu's selection.
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<BrushMode>(new BrushModeToOptionRelay2(shapeState), ObservableModule.filter<BrushMode>(new IsShapeMode(), ObservableModule.distinctUntilChanged<BrushMode>(toolsViewModel.BrushMode))));
            // skip(1) drops the replayed seed, so only later shape picks go to the view model
            // through ForwardOptionBrushModeChecked.
            handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(new ForwardOptionBrushModeChecked(toolsViewModel), ObservableModule.skip<FSharpOption<object>>(1, shapeState)));
            // Visibility is IsEraserLikeMode over the brush mode. The open and close handlers are
            // SelectHighlighterModeRequest and SelectPencilModeRequest.
            shapeMenu = row(RowButton.NewSlideMenu(new SlideMenu(
                MenuButtons.ShapeTypeButton,
                shapeButtons,
                shapeState,
                null,
                ObservableModule.map<BrushMode, bool>(new IsEraserLikeMode(), brushModeOnThread()),
                slideHandlers(new SelectHighlighterModeRequest(toolsViewModel), new SelectPencilModeRequest(toolsViewModel)))));
        }
        else
            shapeMenu = FSharpList<RowButton>.Empty;

        // The eraser gets its own row only in the full toolbar. The mini toolbar puts it in the
        // tools slide menu.
        FSharpList<RowButton> eraserRow = !isMinitoolbar ? row(RowButton.NewNormalButton(eraserButton)) : FSharpList<RowButton>.Empty;

        // Shared pen-size hub, seeded Medium. The tool-size stream, the size steps below and the
        // size menu all read or write it.
        var _currentPenSize = new BehaviorSubject<PenSize>(PenSize.Medium);

        // Nested combineLatest gives (rectangle, (ellipse, (arrow, (line, (highlighter, (text,
        // (pen, brush mode))))))). It emits nothing until every source has emitted once, then
        // re-emits on any change.
        var sizesAndMode = ObservableModule.combineLatest(toolsViewModel.RectangleSize,
            ObservableModule.combineLatest(toolsViewModel.EllipseSize,
            ObservableModule.combineLatest(toolsViewModel.ArrowSize,
            ObservableModule.combineLatest(toolsViewModel.LineSize,
            ObservableModule.combineLatest(toolsViewModel.HighlighterSize,
            ObservableModule.combineLatest(toolsViewModel.TextSize,
            ObservableModule.combineLatest(toolsViewModel.PenSize, toolsViewModel.BrushMode)))))));
        // Adds the EachToolHasOwnSize setting as the outermost element of the tuple.
        var toolSizes = ObservableModule.combineLatest(settingsViewModel.EachToolHasOwnSize, sizesAndMode);

        // PenSizeMonitor receives each combined value and holds _currentPenSize.
        handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe(new PenSizeMonitor(_currentPenSize), toolSizes));

        // distinctUntilChanged means PenSizeHotkeyUpdater sees a size only when it differs from
        // the previous one, so repeated pushes of the same size cause no extra writes.
        IDisposable penSizeWriteSubscription = UIUtilsCrossPlatform.robustSubscribe<PenSize>(
            new PenSizeHotkeyUpdater<Key>(toolsViewModel, settingsViewModel),
            ObservableModule.distinctUntilChanged<PenSize>(_currentPenSize));

        // The size hotkeys and the mouse wheel step the current tool's size, written back as above, on
        // the toolbar's thread.
        handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<Unit>(new PenSizeStep(_currentPenSize, 1), toolsViewModel.PenSizeIncreasedClick));
        handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<Unit>(new PenSizeStep(_currentPenSize, -1), toolsViewModel.PenSizeDecreaseClick));

        // Curried factory: a scale, then a flag for the menu variant, gives a four-image set. It
        // is built from dotDrawer and the value 30.
        FSharpFunc<double, FSharpFunc<bool, BitmapSet>> penSizeIcons = new PenSizeIconFactory(dotDrawer, 30);

        // Builds one entry for the pen-size menu from a localised name, the PenSize it selects and
        // an icon scale.
        Button penSizeButton(FSharpList<Tuple<Lang, string>> sizeName, PenSize size, double scale)
        {
            // The flag false gives the button's own icon set for this scale.
            BitmapSet plain = FSharpFunc<double, bool>.InvokeFast(penSizeIcons, scale, false);
            // The flag true gives the set used inside the slide menu.
            BitmapSet menu = FSharpFunc<double, bool>.InvokeFast(penSizeIcons, scale, true);
            // The main tooltip is the general pen-size text, and the second tooltip is the size's
            // own name. The PenSize is the parameter the menu state carries.
            return new Button(
                tooltip(UIStrings.Strings.tooltips_penSize, null),
                FSharpOption<IObservable<Tuple<string, FSharpOption<string>>>>.Some(tooltip(sizeName, null)),
                FSharpOption<object>.Some(size),
                withMenuBitmaps(
                    bitmaps(plain.Item1, plain.Item2, plain.Item3, plain.Item4),
                    bitmaps(menu.Item1, menu.Item2, menu.Item3, menu.Item4)),
                null,
                null,
                MenuButtons.PenSizeButton,
                null);
        }

        // Menu order runs from smallest to largest, with icon scales rising 0.2, 0.3, 0.5, 0.7,
        // 0.8.
        FSharpList<Button> penSizeButtons = ListModule.OfArray(new[]
        {
            penSizeButton(UIStrings.Strings.pensize_vsmall, PenSize.VerySmall, 0.2),
            penSizeButton(UIStrings.Strings.pensize_small, PenSize.Small, 0.3),
            penSizeButton(UIStrings.Strings.pensize_medium, PenSize.Medium, 0.5),
            penSizeButton(UIStrings.Strings.pensize_large, PenSize.Large, 0.7),
            penSizeButton(UIStrings.Strings.pensize_vlarge, PenSize.VeryLarge, 0.8)
        });

        // Seeded from whatever size _currentPenSize holds at this moment, so the menu opens on the
        // current size.
        var penSizeChanged = new BehaviorSubject<FSharpOption<object>>(FSharpOption<object>.Some(_currentPenSize.Value));

        // Pushes every _currentPenSize value into the menu state.
        IDisposable penSizeToMenuSubscription = UIUtilsCrossPlatform.robustSubscribe<PenSize>(new PenSizeSync(penSizeChanged), _currentPenSize);

        // The reverse direction, from menu to hub. If the menu picks Large, Some Large goes to
        // ForwardCurrentToolSize; when that reaches _currentPenSize, PenSizeSync pushes Some Large
        // back, and distinctUntilChanged drops the repeat, which ends the loop.
        IDisposable menuToPenSizeSubscription = UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(
            new ForwardCurrentToolSize(_currentPenSize), ObservableModule.distinctUntilChanged<FSharpOption<object>>(penSizeChanged));
        // Visibility subject for the size menu, starting false. Nothing in this method pushes to
        // it.
        var penSizeVisible = new BehaviorSubject<bool>(false);

        // The open and close handlers wrap the same increase and decrease subjects that the
        // PenSizeStep subscriptions above listen to.
        FSharpList<RowButton> penSizeSlideMenu = row(RowButton.NewSlideMenu(new SlideMenu(
            MenuButtons.PenSizeButton,
            penSizeButtons,
            penSizeChanged,
            null,
            penSizeVisible,
            slideHandlers(new ForwardUnitSubject(toolsViewModel.PenSizeIncreasedClick), new ForwardUnitSubjectAlt(toolsViewModel.PenSizeDecreaseClick)))));

        // The full toolbar shows undo and clear as plain rows. The mini toolbar groups eraser,
        // undo and clear in one slide menu.
        FSharpList<RowButton> tools;
        if (!isMinitoolbar)
        {
            // Maps each button to a row with ButtonToRowMapper, giving two rows.
            tools = ListModule.Map<Button, RowButton>(new ButtonToRowMapper(), ListModule.OfArray(new[] { undoButton, clearButton }));
        }
        else
        {
            // The group is tagged PenTypeButton. Its state starts as None (null), its visibility
            // is a fresh false subject, and it has no open/close handlers.
            tools = row(RowButton.NewSlideMenu(new SlideMenu(
                MenuButtons.PenTypeButton,
                ListModule.OfArray(new[] { eraserButton, undoButton, clearButton }),
                new BehaviorSubject<FSharpOption<object>>(null),
                null,
                new BehaviorSubject<bool>(false),
                null)));
        }

        FSharpList<RowButton> whiteboardButton;
        if (enableWhiteboardTool)
        {
            // Local whiteboard mode, seeded White, that sits between the view model and the menu
            // state.
            var whiteboardMode = new BehaviorSubject<WhiteboardMode>(WhiteboardMode.White);
            // The Off-equality predicate is handed to WhiteboardModeFilter, which screens the view
            // model's modes before they reach the local subject.
            FSharpFunc<WhiteboardMode, bool> isOff = new WhiteboardModeEquals(WhiteboardMode.Off);
            // Inbound: distinct view-model whiteboard modes that pass the filter go into
            // whiteboardMode on the UI thread.
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<WhiteboardMode>(new ForwardWhiteboardMode(whiteboardMode), ObservableModule.filter<WhiteboardMode>(new WhiteboardModeFilter(isOff), ObservableModule.distinctUntilChanged<WhiteboardMode>(toolsViewModel.WhiteboardMode))));

            // Menu state seeded from the local mode (White), boxed as an option like the other
            // menus.
            var newWhiteboardState = new BehaviorSubject<FSharpOption<object>>(FSharpOption<object>.Some(whiteboardMode.Value));
            // These two subscriptions keep the local mode and the menu state in step, as with pen
            // size; distinctUntilChanged on the menu side stops the echo.
            IDisposable newWhiteboardStateSubscription = UIUtilsCrossPlatform.robustSubscribe<WhiteboardMode>(new WhiteboardModeToOption(newWhiteboardState), whiteboardMode);
            IDisposable whiteboardStateToModeSubscription = UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(new ForwardOptionWhiteboardMode(whiteboardMode), ObservableModule.distinctUntilChanged<FSharpOption<object>>(newWhiteboardState));
            // skip(1) keeps the replayed initial state from reaching the view model. Only later
            // menu choices reach WhiteboardMenuSync.
            handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<FSharpOption<object>>(new WhiteboardMenuSync(toolsViewModel), ObservableModule.skip<FSharpOption<object>>(1, newWhiteboardState)));

            // Unlike the other slide menus, this one has a main-click action,
            // WhiteboardModeToggle, which gets the local mode. Its visibility comes from the view
            // model's whiteboard mode on the UI thread.
            whiteboardButton = row(RowButton.NewSlideMenu(new SlideMenu(
                MenuButtons.WhiteboardTypeButton,
                newWhiteboardButtons,
                newWhiteboardState,
                FSharpOption<FSharpFunc<Unit, Unit>>.Some(new WhiteboardModeToggle(toolsViewModel, whiteboardMode)),
                ObservableModule.map<WhiteboardMode, bool>(new IsWhiteboardActive(), UIUtilsCrossPlatform.mapOnThread<WhiteboardMode>(toolsViewModel.WhiteboardMode)),
                slideHandlers(new SelectWhiteMode(toolsViewModel), new SelectBlackMode(toolsViewModel)))));
        }
        else
            whiteboardButton = FSharpList<RowButton>.Empty;

        // Chooser for the trailing row list, where the screenshot entry may be None.
        var screenshotFilter = new IdentityRowButton();
        // None when the screenshot tool is disabled, so the chooser drops it.
        FSharpOption<RowButton> optScreenshot = enableScreenshotTool
            ? FSharpOption<RowButton>.Some(RowButton.NewNormalButton(cameraButton))
            : null;

        // Trailing rows in order: screenshot (if enabled), menu, custom menu and color picker.
        FSharpList<RowButton> rowButtonList = ListModule.Choose<FSharpOption<RowButton>, RowButton>(screenshotFilter, ListModule.OfArray(new[]
        {
            optScreenshot,
            FSharpOption<RowButton>.Some(RowButton.NewNormalButton(menuButton)),
            FSharpOption<RowButton>.Some(RowButton.NewNormalButton(customMenuButton)),
            FSharpOption<RowButton>.Some(RowButton.NewNormalButton(colorPickerButton))
        }));

        // Mini toolbar only: the cursor sits after the trailing row list.
        FSharpList<RowButton> miniCursorRow = isMinitoolbar ? row(RowButton.NewNormalButton(cursorButton)) : FSharpList<RowButton>.Empty;

        FSharpList<RowButton> eyeButton;
        if (isMinitoolbar)
        {
            // Mini toolbar only: an eye button with the menu tooltip text whose click goes to
            // EyeClickHandler.
            eyeButton = row(RowButton.NewNormalButton(new Button(
                tooltip(UIStrings.Strings.tooltips_menu, null), null, null,
                ButtonRenderInfo.NewButtonBitmaps(bitmaps(Images.EyeButton(), Images.EyeButtonHover(), Images.EyeButtonClick(), Images.EyeButtonClick()), null),
                null,
                FSharpOption<FSharpFunc<Unit, Unit>>.Some(new EyeClickHandler(toolsViewModel)),
                MenuButtons.ContextMenuButton,
                null)));
        }
        else
            eyeButton = FSharpList<RowButton>.Empty;

        // Disabled or mode-specific sections are empty lists, so later rows shift forward. With
        // every flag on, the full toolbar gets 12 rows (1+1+1+1+1+2+1+4) and the mini toolbar gets
        // 11 (pen, shape, size, tools, whiteboard, four trailing, cursor, eye).
        FSharpList<RowButton> buttonsFull = ListModule.Concat(new[]
        {
            cursorRow,
            penTypeMenu,
            shapeMenu,
            eraserRow,
            penSizeSlideMenu,
            tools,
            whiteboardButton,
            rowButtonList,
            miniCursorRow,
            eyeButton
        });

        // One initialiser is shared by all rows and receives the grids, edge distances, hover and
        // press subjects, the disposal sink, the marketing popup, the feature flags and isPro. It
        // is curried as index, then row.
        FSharpFunc<int, FSharpFunc<RowButton, Unit>> initialiseRowButton = new RowButtonInitializer<a, b, c>(
            translatingGrid1Children,
            leftMenuGrid,
            rightMenuGrid,
            screenEdgeDist,
            buttonHovered,
            buttonPressed,
            handleDis,
            showMarketingPopup,
            may2019Update,
            useHighRes,
            toolsViewModel.isPro);

        // Positions start at 0 and follow the order in buttonsFull. For example, on the full
        // toolbar with screenshots on, the camera gets index 8.
        int index = 0;
        foreach (RowButton rowButton in buttonsFull)
        {
            // Each row is initialised in turn with its position.
            FSharpFunc<int, RowButton>.InvokeFast(initialiseRowButton, index, rowButton);
            index++;
        }
    }
}
