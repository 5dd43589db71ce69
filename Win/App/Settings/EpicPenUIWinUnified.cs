/*
 * Turns keyboard and mouse input in a settings panel into reactive state, and fills the panel's
 * texts and colours from that state. Key presses are mapped from WPF keys to Windows Forms keys
 * and kept in a subject as a pair: held modifiers first, then other held keys; the hotkey subject
 * keeps its enabled flag when a new combination is stored. The folder-location grid goes through a
 * chain of small function objects: one pairs the grid with a button-state stream, one combines
 * that stream with an activation stream, and SubscribeGridMouseUp attaches the click handler and
 * the visual update. Other function objects update label texts, colours and the cursor when the
 * language, the save mode or the folder path changes.
 */
namespace App.Settings
{
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

internal static partial class EventWiring
    {
        /// <summary>
        /// Maps a WPF key to a Windows Forms key by name, so keys spelled alike in both enums match
        /// directly, for example Key.A gives "A" and parses to Keys.A. Returns null, which is F#
        /// None, when no mapping exists.
        /// </summary>
        internal static FSharpOption<global::System.Windows.Forms.Keys> ConvertKey(global::System.Windows.Input.Key key)
        {
            System.Windows.Forms.Keys parsedKey;
            var defaultKey = default(System.Windows.Forms.Keys);
            parsedKey = defaultKey;
            // The Forms enum has no member named LeftShift, RightShift, LeftCtrl or RightCtrl, so
            // these names fail to parse and fall through to the switch below.
            if (System.Enum.TryParse(key.ToString(), out parsedKey))
            {
                return FSharpOption<System.Windows.Forms.Keys>.Some(parsedKey);
            }
            else
            {
                // Both sides of each modifier collapse into one generic Keys value, so left and
                // right Shift count as the same key in a hotkey.
                switch (key)
                {
                case global::System.Windows.Input.Key.LeftShift:
                case global::System.Windows.Input.Key.RightShift:
                    return FSharpOption<System.Windows.Forms.Keys>.Some(System.Windows.Forms.Keys.Shift);
                case global::System.Windows.Input.Key.LeftCtrl:
                case global::System.Windows.Input.Key.RightCtrl:
                    return FSharpOption<System.Windows.Forms.Keys>.Some(System.Windows.Forms.Keys.Control);
                default:
                    // Any key whose name neither parses nor matches a case ends up here, so
                    // callers must handle the None result.
                    return null;
                }
            }
        }
        /// <summary>
        /// Removes every copy of the released key from the non-modifier list and rebuilds the
        /// modifier list from the live keyboard state, so the old first item is never reused. For
        /// example, with held keys [A; B], releasing A publishes (current modifiers, [B]).
        /// </summary>
        internal static void ReleasePressedKey(BehaviorSubject<Tuple<FSharpList<System.Windows.Forms.Keys>, FSharpList<System.Windows.Forms.Keys>>> pressedKeys, System.Windows.Forms.Keys key)
        {
            Tuple<FSharpList<System.Windows.Forms.Keys>, FSharpList<System.Windows.Forms.Keys>> pressedKeysValue = pressedKeys.Value;
            FSharpList<System.Windows.Forms.Keys> pressedkeys = pressedKeysValue.Item2;
            // Modifiers are read again here instead of being filtered, so releasing Shift while
            // its state is still set on the keyboard can leave Shift in the list until the next
            // update.
            pressedKeys.OnNext(new Tuple<FSharpList<System.Windows.Forms.Keys>, FSharpList<System.Windows.Forms.Keys>>(GetModifierKeys(null), ListModule.Filter<System.Windows.Forms.Keys>(
            new KeyNotEqualsPredicate(key)
            , pressedkeys)));
        }
        /// <summary>
        /// Adds a newly pressed key in front of the held non-modifier keys, keeps only the keys
        /// that pass HotKeyValidator for this window, drops duplicates and publishes the result
        /// with the current modifiers.
        /// </summary>
        internal static void AddPressedKey(SideWindows.SettingsSideWindow @this, BehaviorSubject<Tuple<FSharpList<System.Windows.Forms.Keys>, FSharpList<System.Windows.Forms.Keys>>> pressedKeys, System.Windows.Forms.Keys key)
        {
            FSharpList<System.Windows.Forms.Keys> modifierKeys = GetModifierKeys(null);
            var validKeys = ListModule.Filter<System.Windows.Forms.Keys>(
            new HotKeyValidator(@this)
            , FSharpList<System.Windows.Forms.Keys>.Cons(key, pressedKeys.Value.Item2));
            // Distinct keeps the first copy of each key, so a repeated key moves to the front. For
            // example, held [B; A] plus A gives [A; B; A], which becomes [A; B]. An empty filter
            // result publishes an empty key list.
            pressedKeys.OnNext(new Tuple<FSharpList<System.Windows.Forms.Keys>, FSharpList<System.Windows.Forms.Keys>>(modifierKeys, SeqModule.ToList<System.Windows.Forms.Keys>(SeqModule.Distinct<System.Windows.Forms.Keys>(validKeys))));
        }
        /// <summary>
        /// Builds the candidate list [Control; Alt; Shift], each paired with whether the WPF
        /// keyboard reports it as held, keeps the held ones and returns only the keys, in that
        /// fixed order. For example, with Shift and Control down the result is [Control; Shift].
        /// The unit argument is not used, so callers pass null.
        /// </summary>
        internal static FSharpList<System.Windows.Forms.Keys> GetModifierKeys(Unit unit)
        {
            return ListModule.Map<Tuple<bool, System.Windows.Forms.Keys>, System.Windows.Forms.Keys>(
            new SecondItemSelector()
            , ListModule.Filter<Tuple<bool, System.Windows.Forms.Keys>>(
            new FirstItemSelector()
            , FSharpList<Tuple<bool, System.Windows.Forms.Keys>>.Cons(new Tuple<bool, System.Windows.Forms.Keys>((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control, System.Windows.Forms.Keys.Control), FSharpList<Tuple<bool, System.Windows.Forms.Keys>>.Cons(new Tuple<bool, System.Windows.Forms.Keys>((Keyboard.Modifiers & ModifierKeys.Alt) == ModifierKeys.Alt, System.Windows.Forms.Keys.Alt), FSharpList<Tuple<bool, System.Windows.Forms.Keys>>.Cons(new Tuple<bool, System.Windows.Forms.Keys>((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift, System.Windows.Forms.Keys.Shift), FSharpList<Tuple<bool, System.Windows.Forms.Keys>>.Empty)))));
        }
        /// <summary>
        /// Replaces the key and modifiers of the hotkey while keeping its enabled flag. The
        /// published tuple is (key, modifiers, isEnabled).
        /// </summary>
        internal static void SetHotKey(BehaviorSubject<Tuple<System.Windows.Forms.Keys, FSharpList<System.Windows.Forms.Keys>, bool>> hotKey, FSharpList<System.Windows.Forms.Keys> modifiers, System.Windows.Forms.Keys key)
        {
            Tuple<System.Windows.Forms.Keys, FSharpList<System.Windows.Forms.Keys>, bool> hotKeyValue = hotKey.Value;
            bool isEnabled = hotKeyValue.Item3;
            hotKey.OnNext(new Tuple<System.Windows.Forms.Keys, FSharpList<System.Windows.Forms.Keys>, bool>(key, modifiers, isEnabled));
        }
        /// <summary>
        /// Walks the F# list from its head using F# structural equality and returns true at the
        /// first match. The empty list is the node whose tail is null, so the loop stops there and
        /// an empty list yields false. For example, 3 in [1; 3] matches on the second node.
        /// </summary>
        internal static bool ContainsItem<T>(T e, FSharpList<T> list)
        {
            while (list.TailOrNull != null)
            {
                var current = list;
                FSharpList<T> tl = current.TailOrNull;
                T hd = current.HeadOrDefault;
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(e, hd))
                {
                    return true;
                }
                else
                {
                    list = tl;
                }
            }
            return false;
        }
        /// <summary>
        /// Attaches onClick to the grid's left-button-up event, through an event built from add and
        /// remove function objects on the grid. It then subscribes ButtonStateVisualizer to the
        /// combined activation and button-state stream on the UI thread helper. The returned
        /// disposable is that visual subscription.
        /// </summary>
        internal static IDisposable SubscribeGridMouseUp(IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>> buttonStates, Grid grid, FSharpFunc<Unit, Unit> onClick)
        {
            CommonExtensions.AddToObservable<System.Windows.Input.MouseButtonEventArgs>(
            RuntimeHelpers.CreateEvent<System.Windows.Input.MouseButtonEventHandler, System.Windows.Input.MouseButtonEventArgs>(
            new MouseUpHandlerAdder(grid)
            , 
            new MouseUpHandlerRemover(grid)
            , 
            new MouseButtonHandlerFactory3()), 
            new TaggedClickHandler(grid, onClick));
            return UIUtilsCrossPlatform.subscribeOnThread<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>(
            new ButtonStateVisualizer(grid)
            , buttonStates);
        }
    /// <summary>
    /// Sets every label of the settings panel from the text lookup it is given; the lookup turns a
    /// list of per-language strings into one string, so calling it again after a language change
    /// relabels the whole panel.
    /// </summary>
    [Serializable]
internal sealed class SettingsTextLocalizer : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Unit>
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::SideWindows.SettingsSideWindow @this;
    public override Unit Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr)
    {
        this.@this.settingsWindow.headerTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.menu_settings);
        this.@this.settingsWindow.generalTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_general);
        this.@this.settingsWindow.rememberWhenClosedTextbox.Text = getStr.Invoke(global::UIStrings.Strings.settings_rememberwhenclosed);
        this.@this.settingsWindow.eachToolOwnSizeTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_eachtoolhasownsize);
        this.@this.settingsWindow.startOnLoginTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_startonwindowslogin);
        this.@this.settingsWindow.sendCrashDataTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_sendcrashdata);
        this.@this.settingsWindow.screenshotTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_screenshot);
        this.@this.settingsWindow.alwaysAskWhereTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_alwaysaskwheretosave);
        this.@this.settingsWindow.alwaysSaveToTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_alwaysaveto);
        this.@this.settingsWindow.takeFullDesktopScreenshotTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_alwaystakescreenshotofentiredesktop);
        this.@this.settingsWindow.hotkeysTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_hotkeys);
        this.@this.settingsWindow.mouseWheelPenSizeTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_mousewheeladjustspensize);
        this.@this.settingsWindow.checkForUpdatesTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_checkforupdates);
        this.@this.settingsWindow.generalResetToDefaultTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_resettodefault);
        this.@this.settingsWindow.resetToDefaultTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_resettodefault);
        this.@this.settingsWindow.activationTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_activation);
        this.@this.settingsWindow.deactivateTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_deactivate);
        this.@this.settingsWindow.resetToDefaultTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_resettodefault);
        this.@this.settingsWindow.disableHotkeysTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_disablehotkeys);
        this.@this.settingsWindow.pressKeyCombinationTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_presskeycombination);
        this.@this.settingsWindow.ghostModeTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_ghostmode_ghostmode);
        this.@this.settingsWindow.enablingThisModeTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_ghostmode_enablingthiswill);
        this.@this.settingsWindow.enableGhostModeTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_ghostmode_enableghostmode);
        this.@this.settingsWindow.turnOffToolNotificationsTextBlock.Text = getStr.Invoke(global::UIStrings.Strings.settings_ghostmode_turnofftoolnotifications);
        return null;
    }
}

/// <summary>
/// Predicate that matches one captured save mode, using F# generic equality on the union value.
/// </summary>
[Serializable]
internal sealed class SaveModeMatcher : FSharpFunc<ViewModel.SaveScreenShotMode, bool>
{
[DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
public ViewModel.SaveScreenShotMode Mode;
[DebuggerNonUserCode]
internal SaveModeMatcher(ViewModel.SaveScreenShotMode mode)
{
    this.Mode = mode;
}
public override bool Invoke(ViewModel.SaveScreenShotMode y)
{
    return Mode.Equals(y, LanguagePrimitives.GenericEqualityComparer);
}
}
/// <summary>
/// Shows whether the folder location can be used: a blue (RGB 0, 173, 237) label and a hand cursor
/// when enabled, a dark gray label and no cursor of its own when disabled. A null cursor lets the
/// grid fall back to the cursor inherited from its parent.
/// </summary>
[Serializable]
internal sealed class FolderLocationStyler : FSharpFunc<bool, Unit>
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::SideWindows.SettingsSideWindow @this;
    [DebuggerNonUserCode]
    internal FolderLocationStyler(global::SideWindows.SettingsSideWindow @this)
    {
        this.@this = @this;
    }
    public override Unit Invoke(bool folderEnabled)
    {
        // A new brush is made on every call.
        this.@this.settingsWindow.folderLocationTextBlock.Foreground = (folderEnabled)
        ? (global::System.Windows.Media.Brush)new global::System.Windows.Media.SolidColorBrush(global::System.Windows.Media.Color.FromRgb(0, 173, 237))
        : (global::System.Windows.Media.Brush)new global::System.Windows.Media.SolidColorBrush(global::System.Windows.Media.Colors.DarkGray);
        this.@this.settingsWindow.folderLocationGrid.Cursor = (folderEnabled)
        ? global::System.Windows.Input.Cursors.Hand
        : null;
        return null;
    }
}
/// <summary>
/// Colours the folder-location grid by button state. A Normal state gives a very light gray
/// background with cyan text, MouseDown gives a dark gray background, and any other tag gives a
/// cyan background; every state other than Normal uses white text.
/// </summary>
[Serializable]
internal sealed class ButtonStateColorizer : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::SideWindows.SettingsSideWindow @this;
    [DebuggerNonUserCode]
    internal ButtonStateColorizer(global::SideWindows.SettingsSideWindow @this)
    {
        this.@this = @this;
    }
    public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
    {
        // The nested conditional tests Normal first, so only MouseDown and the remaining tags
        // reach the later branches.
        this.@this.settingsWindow.folderLocationGrid.Background = global::UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal
        ? global::UIUtilsWPF.UIColors.veryLightGray
        : state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.MouseDown
        ? global::UIUtilsWPF.UIColors.darkGray
        : global::UIUtilsWPF.UIColors.cyan);
        this.@this.settingsWindow.folderLocationTextBlock.Foreground = global::UIUtilsWPF.colToBrush.Invoke(state.Tag == UIUtilsCrossPlatform.ButtonState.Tags.Normal
        ? global::UIUtilsWPF.UIColors.cyan
        : global::UIUtilsWPF.UIColors.white);
        return null;
    }
}
[Serializable]
internal sealed partial class FolderLocationClickHandler : FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>
{
    public global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars;
    [DebuggerNonUserCode]
    internal FolderLocationClickHandler(global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars)
    {
        this.pars = pars;
    }
    /// <summary>
    /// Asks for the folder screenshots are saved to, starting at the current one. A cancelled
    /// dialog changes nothing.
    /// </summary>
    public override Unit Invoke(global::System.Windows.Input.MouseButtonEventArgs args)
    {
        // The dialog is disposed when the block ends, after the chosen path has been read.
        using (var dialog = new global::System.Windows.Forms.FolderBrowserDialog())
        {
            // Seeding the dialog with the current path makes it open on the folder already in use.
            dialog.SelectedPath = pars.settingsViewModel.SaveScreenFolderPath.Value;
            if (dialog.ShowDialog() == global::System.Windows.Forms.DialogResult.OK)
            {
                pars.settingsViewModel.SaveScreenFolderPath.OnNext(dialog.SelectedPath);
            }
        }
        return null;
    }
}
/// <summary>
/// Adds a handler to the grid's left-button-up event; together with MouseUpUnsubscriber it forms
/// the add and remove pair needed to turn that event into an observable.
/// </summary>
[Serializable]
internal sealed class AddFolderLocationMouseHandler : FSharpFunc<global::System.Windows.Input.MouseButtonEventHandler, Unit>
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Grid eventTarget;
    [DebuggerNonUserCode]
    internal AddFolderLocationMouseHandler(global::System.Windows.Controls.Grid eventTarget)
    {
        this.eventTarget = eventTarget;
    }
    public override Unit Invoke(global::System.Windows.Input.MouseButtonEventHandler eventDelegate)
    {
        eventTarget.MouseLeftButtonUp += eventDelegate;
        return null;
    }
}
/// <summary>
/// Removes a handler added by AddFolderLocationMouseHandler from the same grid, so that disposing a
/// subscription detaches it from the event.
/// </summary>
[Serializable]
internal sealed class MouseUpUnsubscriber : FSharpFunc<global::System.Windows.Input.MouseButtonEventHandler, Unit>
{
[DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::System.Windows.Controls.Grid eventTarget;
    [DebuggerNonUserCode]
internal MouseUpUnsubscriber(global::System.Windows.Controls.Grid eventTarget)
{
this.eventTarget = eventTarget;
}
public override Unit Invoke(global::System.Windows.Input.MouseButtonEventHandler eventDelegate)
{
eventTarget.MouseLeftButtonUp -= eventDelegate;
return null;
}
}
/// <summary>
/// Adapts a curried F# callback, taking the sender and then the event args, into the two-argument
/// shape a MouseButtonEventHandler delegate needs.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.Closure)]
internal sealed class MouseEventForwarder
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback;
    public MouseEventForwarder(FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
        this.callback = callback;
    }
    internal void Invoke(object sender, global::System.Windows.Input.MouseButtonEventArgs args)
    {
        // InvokeFast applies both arguments in one call instead of building a partial application
        // for each event.
        FSharpFunc<object, global::System.Windows.Input.MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
    }
}
/// <summary>
/// Wraps a curried callback in a MouseButtonEventHandler delegate, so F# event code can attach it
/// to WPF mouse events; it keeps no state.
/// </summary>
[Serializable]
internal sealed class FolderLocationMouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>>, global::System.Windows.Input.MouseButtonEventHandler>
{
    [DebuggerNonUserCode]
    internal FolderLocationMouseHandlerFactory() { }
    public override global::System.Windows.Input.MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, Unit>> callback)
    {
        return new global::System.Windows.Input.MouseButtonEventHandler(new MouseEventForwarder(callback).Invoke);
    }
}
/// <summary>
/// Lets a mouse event through only while screenshots are saved to a preset folder; the event args
/// are not read, so the result depends only on the current save mode.
/// </summary>
[Serializable]
internal sealed class FolderLocationMouseFilter : FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, bool>
{
    public global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars;
    [DebuggerNonUserCode]
    internal FolderLocationMouseFilter(global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars)
    {
        this.pars = pars;
    }
    public override bool Invoke(global::System.Windows.Input.MouseButtonEventArgs args)
    {
        return pars.settingsViewModel.SaveScreenShotMode.Value.Equals(ViewModel.SaveScreenShotMode.PresetFolder, LanguagePrimitives.GenericEqualityComparer);
    }
}
/// <summary>
/// Shows the save folder, or the localized label for the desktop when the path equals the user's
/// desktop folder.
/// </summary>
[Serializable]
internal sealed class FolderPathHandler : FSharpFunc<Tuple<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, string>, Unit>
{
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public global::SideWindows.SettingsSideWindow @this;
    [DebuggerNonUserCode]
    internal FolderPathHandler(global::SideWindows.SettingsSideWindow @this)
    {
        this.@this = @this;
    }
    public override Unit Invoke(Tuple<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, string> tupledArg)
    {
        FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr = tupledArg.Item1;
        string folderPath = tupledArg.Item2;
        // The comparison is an exact, case-sensitive string match, so a path that differs only by
        // a trailing separator or by case is shown as written rather than as the desktop label.
        this.@this.settingsWindow.folderLocationTextBlock.Text = ((folderPath == global::System.Environment.GetFolderPath(global::System.Environment.SpecialFolder.Desktop)) ? getStr.Invoke(global::UIStrings.Strings.settings_desktop) : folderPath);
        return null;
    }
}
/// <summary>
/// Second step of the button pipeline: takes the (grid, activation stream, mouse-up callback)
/// triple along with its button-state subject, and returns the triple SubscribeGridMouseUp expects.
/// Its stream pairs the latest activation flag with the latest button state.
/// </summary>
[Serializable]
internal sealed class ButtonStateCombiner : FSharpFunc<Tuple<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, BehaviorSubject<UIUtilsCrossPlatform.ButtonState>>, Tuple<IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>, Grid, FSharpFunc<Unit, Unit>>>
{
    [DebuggerNonUserCode]
    internal ButtonStateCombiner() { }
    public override Tuple<IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>, Grid, FSharpFunc<Unit, Unit>> Invoke(Tuple<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, BehaviorSubject<UIUtilsCrossPlatform.ButtonState>> tupledArg)
    {
        var buttonAndstateObv = tupledArg.Item1;
        BehaviorSubject<UIUtilsCrossPlatform.ButtonState> state = tupledArg.Item2;
        IObservable<bool> actObv = buttonAndstateObv.Item2;
        FSharpFunc<Unit, Unit> mouseUpCallback = buttonAndstateObv.Item3;
        Grid el = buttonAndstateObv.Item1;
        // combineLatest emits nothing until both sources have produced a value, then emits again
        // each time either one changes.
        return new Tuple<IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>, Grid, FSharpFunc<Unit, Unit>>(global::FSharp.Control.Reactive.ObservableModule.combineLatest<bool, UIUtilsCrossPlatform.ButtonState>(actObv, state), el, mouseUpCallback);
    }
}
/// <summary>
/// First step of the button pipeline: keeps the (grid, activation stream, mouse-up callback) triple
/// unchanged and pairs it with the button-state subject that UIElementToButtonsStateObv derives
/// from the same grid.
/// </summary>
[Serializable]
internal sealed class ButtonStateSubjectFactory : FSharpFunc<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, Tuple<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, BehaviorSubject<UIUtilsCrossPlatform.ButtonState>>>
{
    [DebuggerNonUserCode]
    internal ButtonStateSubjectFactory() { }
    public override Tuple<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, BehaviorSubject<UIUtilsCrossPlatform.ButtonState>> Invoke(Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>> tupledArg)
    {
        var el = tupledArg.Item1;
        var actObv = tupledArg.Item2;
        var mouseUpCallback = tupledArg.Item3;
        // The state subject is created for the grid passed in, so each grid gets its own state
        // stream and the triple stays in its original order.
        return new Tuple<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>, BehaviorSubject<UIUtilsCrossPlatform.ButtonState>>(new Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>(el, actObv, mouseUpCallback), global::UIUtilsWPF.UIElementToButtonsStateObv(el));
    }
}
[Serializable]
internal sealed partial class ResetHotkeysAction : FSharpFunc<Unit, Unit>
{
    /// <summary>
    /// Subject used by this action to publish a unit signal that a hotkey reset was requested.
    /// </summary>
    [DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public Subject<Unit> objectArg;
    [DebuggerNonUserCode]
    internal ResetHotkeysAction(Subject<Unit> objectArg)
    {
        this.objectArg = objectArg;
    }
}
}
}
