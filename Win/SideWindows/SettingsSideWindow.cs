/*
 * Builds the settings panel for the toolbar and wires its controls to the settings model through
 * reactive subscriptions made in the constructor. The 23 hotkey rows are collected first, because
 * the Loaded handler receives the whole row list together with validKeyComboPressed. Key presses
 * on the view update pressedKeys, and ValidComboEmitter turns those presses into combinations on
 * validKeyComboPressed. The language items are created before the loop over langCombo.Items, so
 * each of them gets a popup-scale subscription. Reset and Close only switch the view between
 * Visible and Collapsed.
 */
using System;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Microsoft.FSharp.Reflection;
using App.Settings;
using static ViewModel;
using Keys = System.Windows.Forms.Keys;

namespace SideWindows
{
    /// <summary>
    /// The Settings side window: the WPF SettingsWindow view, handed to the toolbar as a
    /// WPFElement, with its rows wired by EventWiring. The hotkey rows are wired once the view has
    /// loaded (SettingsLoadedHandler); key presses on the view record a combination for the open
    /// hotkey picker.
    /// </summary>
    [Serializable]
    public class SettingsSideWindow : SideWindow
    {
        /// <summary>
        /// Kept so the wiring handlers that receive this window can reach the view model and the
        /// other sources.
        /// </summary>
        internal CreateSettingsSideWindowParam<Keys> pars;
        /// <summary>
        /// The view whose Visibility Reset and Close switch, and whose alignmentGrid width GetWidth
        /// reads.
        /// </summary>
        internal SettingsWindow settingsWindow;
        /// <summary>
        /// Wrapped once, so SideWindowContent returns the same wrapper on every call.
        /// </summary>
        internal CrossPlatformUI.Content content;

        /// <summary>
        /// One row per hotkey: its key tile, its setting, an optional visibility source for the row,
        /// its name and the languages that show the name smaller.
        /// </summary>
        internal FSharpList<Tuple<Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>>> hotKeyGrids;

        /// <summary>
        /// Pairs of (modifiers, key) that ValidComboEmitter derives from pressedKeys. It is passed
        /// to SettingsLoadedHandler so the hotkey rows can receive the recorded combinations.
        /// </summary>
        internal Subject<Tuple<FSharpList<Keys>, Keys>> validKeyComboPressed;

        /// <summary>The modifiers held and the other keys held, newest first.</summary>
        internal BehaviorSubject<Tuple<FSharpList<Keys>, FSharpList<Keys>>> pressedKeys;

        /// <summary>
        /// All fields are set before any subscription, because the handlers are given this window
        /// and read its fields.
        /// </summary>
        public SettingsSideWindow(CreateSettingsSideWindowParam<Keys> pars)
        {
            this.pars = pars;
            settingsWindow = new SettingsWindow();
            content = CrossPlatformUI.Content.NewWPFElement(settingsWindow);
            validKeyComboPressed = new Subject<Tuple<FSharpList<Keys>, Keys>>();
            // Starts with both lists empty, which is the value a BehaviorSubject replays to each
            // new subscriber until the first key arrives.
            pressedKeys = new BehaviorSubject<Tuple<FSharpList<Keys>, FSharpList<Keys>>>(new Tuple<FSharpList<Keys>, FSharpList<Keys>>(FSharpList<Keys>.Empty, FSharpList<Keys>.Empty));

            SettingsViewModel<Keys> vm = pars.settingsViewModel;
            // A short alias for the view, used by the row table below.
            SettingsWindow w = settingsWindow;
            // The pro tools' rows show only to a Pro user, whose hotkeys for them work.
            FSharpOption<BehaviorSubject<bool>> proOnly = FSharpOption<BehaviorSubject<bool>>.Some(pars.isPro);
            // Every row built here gets an empty list as its last element, so no row is currently
            // set to show its name smaller.
            Tuple<Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>> row(Grid grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>> hotkey, FSharpOption<BehaviorSubject<bool>> visible, FSharpList<Tuple<Lang, string>> name) =>
                new Tuple<Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>>(grid, hotkey, visible, name, FSharpList<Lang>.Empty);
            // Seven rows (text, line, ellipse, rectangle, arrow, whiteboard, blackboard) carry the
            // Pro visibility source, and the rest carry null, which is F# None.
            hotKeyGrids = ListModule.OfArray(new[]
            {
                row(w.inkVisibleHotkeyGrid, vm.InkVisibleHotkey, null, UIStrings.Strings.settings_togglevisibility),
                row(w.toggleToolbarVisibilityHotkeyGrid, vm.ToggleToolbarVisibleHotKey, null, UIStrings.Strings.settings_toggletoolbarvisibility),
                row(w.cursorHotkeyGrid, vm.CursorHotkey, null, UIStrings.Strings.settings_cursor),
                row(w.pencilHotkeyGrid, vm.PencilHotkey, null, UIStrings.Strings.settings_pencil),
                row(w.highlighterHotkeyGrid, vm.HighlighterHotkey, null, UIStrings.Strings.settings_highlighter),
                row(w.textHotkeyGrid, vm.TextHotKey, proOnly, UIStrings.Strings.settings_text),
                row(w.lineHotkeyGrid, vm.LineHotKey, proOnly, UIStrings.Strings.settings_line),
                row(w.ellipseHotkeyGrid, vm.EllipseHotKey, proOnly, UIStrings.Strings.settings_ellipse),
                row(w.rectangleHotkeyGrid, vm.RectangleHotKey, proOnly, UIStrings.Strings.settings_rectangle),
                row(w.arrowHotkeyGrid, vm.ArrowHotKey, proOnly, UIStrings.Strings.settings_arrow),
                row(w.eraserHotkeyGrid, vm.EraserHotkey, null, UIStrings.Strings.settings_eraser),
                row(w.undoHotkeyGrid, vm.UndoHotkey, null, UIStrings.Strings.settings_undo),
                row(w.clearScreenHotkeyGrid, vm.ClearScreenHotkey, null, UIStrings.Strings.settings_clearscreen),
                row(w.whiteboardHotkeyGrid, vm.WhiteboardHotKey, proOnly, UIStrings.Strings.settings_whiteboard),
                row(w.blackboardHotkeyGrid, vm.BlackboardHotKey, proOnly, UIStrings.Strings.settings_blackboard),
                row(w.screenshotHotkeyGrid, vm.TakeScreenshotHotkey, null, UIStrings.Strings.settings_takescreenshot),
                row(w.toggleLastColorHotkeyGrid, vm.LastColorHotkey, null, UIStrings.Strings.settings_togglelastcolor),
                row(w.strokeSizePlusHotkeyGrid, vm.StrokeSizeUpHotkey, null, UIStrings.Strings.settings_strokesizeplus),
                row(w.strokeSizeMinusHotkeyGrid, vm.StrokeSizeDownHotkey, null, UIStrings.Strings.settings_strokesizeminus),
                row(w.miniColorPallet1HotkeyGrid, vm.MiniColorPallet1HotKey, null, UIStrings.Strings.settings_miniColorPallet1),
                row(w.miniColorPallet2HotkeyGrid, vm.MiniColorPallet2HotKey, null, UIStrings.Strings.settings_miniColorPallet2),
                row(w.miniColorPallet3HotkeyGrid, vm.MiniColorPallet3HotKey, null, UIStrings.Strings.settings_miniColorPallet3),
                row(w.miniColorPallet4HotkeyGrid, vm.MiniColorPallet4HotKey, null, UIStrings.Strings.settings_miniColorPallet4)
            });

            // CreateEvent turns the view's Loaded event into an observable, so the row list is
            // handed over only once the view has loaded.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.SettingsLoadedHandler(this, pars, hotKeyGrids, validKeyComboPressed),
                RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new EventWiring.LoadedSubscriber(settingsWindow), new EventWiring.LoadedUnsubscriber(settingsWindow), new EventWiring.RoutedEventHandlerFactory()));
            // The view's texts are refreshed from langMap of the chosen language each time that
            // source emits.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.SettingsTextLocalizer { @this = this }, UIUtilsCrossPlatform.langMap(pars.lang));
            // Each showOnRight value goes to AlignmentToggleHandler, which sets the panel's side
            // margins.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.AlignmentToggleHandler { sideWindow = this }, pars.showOnRight);
            // Each isPro value is passed on to update the parts of the view that depend on
            // activation.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.ActivationVisibilityUpdater { @this = this }, pars.isPro);

            // The language picker: one item per language but T0, the chosen one selected, and a
            // pick sets the language. Each item's Loaded counter-scales the drop-down.
            SeqModule.Iterate(new EventWiring.LanguageItemFactory { @this = this, pars = pars },
                SeqModule.Filter(new EventWiring.IsNonDefaultLanguageFilter(), FSharpType.GetUnionCases(typeof(Lang), null)));
            // Subscribed after the items are created, so there are items for the chosen index to
            // refer to.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.SelectedLanguageIndexUpdater { @this = this }, pars.lang);
            ComboBox langCombo = settingsWindow.langugaeComboBox;
            // User picks in the combo are turned into an observable and passed to
            // LanguageSelectionChangedHandler, which sets the language.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.LanguageSelectionChangedHandler { @this = this, pars = pars },
                RuntimeHelpers.CreateEvent<SelectionChangedEventHandler, SelectionChangedEventArgs>(new EventWiring.SelectionChangedSubscriber(langCombo), new EventWiring.SelectionChangedUnsubscriber(langCombo), new EventWiring.SelectionChangedHandlerFactory()));
            // The nested combineLatest emits only after both the system language and the chosen
            // language have produced a value, and then again on every change of either. The
            // handler receives both languages in mapped and raw form.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.LanguageLabelUpdater { @this = this },
                FSharp.Control.Reactive.ObservableModule.combineLatest(UIUtilsCrossPlatform.langMap(pars.systemLang),
                    FSharp.Control.Reactive.ObservableModule.combineLatest(UIUtilsCrossPlatform.langMap(pars.lang),
                        FSharp.Control.Reactive.ObservableModule.combineLatest<Lang, Lang>(pars.systemLang, pars.lang))));
            // Covers only the items present now, so any item added to the combo later gets no
            // scale subscription.
            foreach (ComboBoxItem item in SeqModule.Cast<ComboBoxItem>(langCombo.Items))
            {
                // combineLatest waits until the item's Loaded has fired once. After that, every
                // change of uiScale re-scales the item.
                UIUtilsCrossPlatform.robustSubscribe(new EventWiring.PopupScaleUpdater { @this = this, pars = pars },
                    FSharp.Control.Reactive.ObservableModule.combineLatest<RoutedEventArgs, double>(
                        RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new EventWiring.ComboBoxItemLoadedSubscriber(item), new EventWiring.ComboBoxItemLoadedUnsubscriber(item), new EventWiring.RoutedEventHandlerFactory2()),
                        pars.uiScale));
            }

            // Keys pressed on the view: a modifier list and a key make a valid combination for the
            // open picker.
            settingsWindow.PreviewKeyDown += new KeyEventHandler(new EventWiring.PressedKeyHandler { sideWindow = this, pressedKeys = pressedKeys }.Invoke);
            // PreviewKeyDown and PreviewKeyUp tunnel, so the view sees the keys before any focused
            // control inside it handles them.
            settingsWindow.PreviewKeyUp += new KeyEventHandler(new EventWiring.KeyPressRecorder(pressedKeys).Invoke);
            // Every pressedKeys value, including the empty one it starts with, is passed on to
            // ValidComboEmitter.
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.ValidComboEmitter(validKeyComboPressed), pressedKeys);
            UIUtilsCrossPlatform.robustSubscribe(new EventWiring.KeyComboListAction(), pressedKeys);
        }

        /// <summary>
        /// A key a hotkey can be made of besides its modifiers: any key but Shift, Control, Alt and
        /// the Windows keys.
        /// </summary>
        internal bool isValidHotKey(Keys key) => !KeyListener.isModifierKey(key);

        /// <summary>
        /// The argument is ignored; resetting only makes the view visible again.
        /// </summary>
        public override void Reset(FSharpOption<object> _arg1) { settingsWindow.Visibility = Visibility.Visible; }

        /// <summary>
        /// Nothing is released here, and the view stays usable after this call.
        /// </summary>
        public override void Dispose() { }

        /// <summary>
        /// Collapsed, unlike Hidden, also removes the view from layout, so it takes no space.
        /// </summary>
        public override void Close() { settingsWindow.Visibility = Visibility.Collapsed; }

        public override CrossPlatformUI.Content SideWindowContent => content;

        /// <summary>The panel and the 12 px margins that AlignmentToggleHandler sets each side.</summary>
        public override double GetWidth() => settingsWindow.alignmentGrid.Width + 24.0;
    }
}
