/*
 * Builds and wires one hotkey row of the settings side window and the key-capture texts that go
 * with it. HotKeyGridsSource takes a row's grid, its hotkey subject, an optional visibility
 * subject, the localized names and a list of small-font languages. It subscribes the row's name,
 * font size, colours, hotkey text and visibility to the shared language, enabled flag and mouse
 * state. It returns an observable that reports when the row enters or leaves recording. The row's
 * per-row recording flag lives in a BehaviorSubject that is stored with the hotkey in grid.Tag.
 * The smaller function objects read the needs-mod flag, keep it in a ref cell, update the capture
 * texts, clear the enabled flag and attach or detach a MouseLeftButtonUp handler.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using SideWindows;
using static FSharp.Control.Reactive.ObservableModule;
using static UIUtilsCrossPlatform;
using Keys = System.Windows.Forms.Keys;
using Lang = ViewModel.Lang;

namespace App.Settings
{
    internal static partial class EventWiring
    {
        internal sealed partial class GridHolder : FSharpFunc<MouseButtonEventHandler, Unit>
        {
            /// <summary>
            /// Removal half of the event built with CreateEvent in HotKeyGridsSource. It detaches
            /// from PreviewMouseLeftButtonUp, so a handler is only removed if it was attached to
            /// that same routed event.
            /// </summary>
            public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
                grid.PreviewMouseLeftButtonUp -= eventDelegate;
                // Unit has no value here; null is what an F# unit result is at runtime.
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried F# callback (sender, then args) into the method behind a
        /// MouseButtonEventHandler delegate.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class MouseButtonCallbackHandler
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

            public MouseButtonCallbackHandler(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
                this.callback = callback;
            }

            internal void Invoke(object sender, MouseButtonEventArgs args)
            {
                // InvokeFast applies both arguments in one call rather than first building the
                // partially applied function for the sender.
                FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, args);
            }
        }

        [Serializable]
        internal sealed class MouseButtonHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
        {
            [DebuggerNonUserCode]
            internal MouseButtonHandlerFactory()
            {
            }

            /// <summary>
            /// Each call wraps the callback in a new adapter. The same returned delegate instance
            /// has to reach both the add and the remove functions, or removal finds nothing to
            /// detach.
            /// </summary>
            public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback)
            {
                return new MouseButtonCallbackHandler(callback).Invoke;
            }
        }

        [Serializable]
        internal sealed class IsTextBlockPredicate : FSharpFunc<System.Windows.UIElement, bool>
        {
            [DebuggerNonUserCode]
            internal IsTextBlockPredicate()
            {
            }

            public override bool Invoke(System.Windows.UIElement element)
            {
                // Used with SeqModule.Find to pick the row's name label out of the parent grid's
                // children.
                return (object)element is TextBlock;
            }
        }

        [Serializable]
        internal sealed class LocalizedNameUpdater : FSharpFunc<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Unit>
        {
            public FSharpList<Tuple<Lang, string>> nameString;

            public TextBlock nameTextBlock;

            [DebuggerNonUserCode]
            internal LocalizedNameUpdater(FSharpList<Tuple<Lang, string>> nameString, TextBlock nameTextBlock)
            {
                this.nameString = nameString;
                this.nameTextBlock = nameTextBlock;
            }

            /// <summary>
            /// getStr comes from langMap(pars.lang) and picks the entry for the current language
            /// from the (Lang, string) list. Each language change rewrites the label text.
            /// </summary>
            public override Unit Invoke(FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getStr)
            {
                nameTextBlock.Text = getStr.Invoke(nameString);
                return null;
            }
        }

        [Serializable]
        internal sealed class FontSizeByLangUpdater : FSharpFunc<Lang, Unit>
        {
            public FSharpList<Lang> smallLangs;

            public TextBlock nameTextBlock;

            [DebuggerNonUserCode]
            internal FontSizeByLangUpdater(FSharpList<Lang> smallLangs, TextBlock nameTextBlock)
            {
                this.smallLangs = smallLangs;
                this.nameTextBlock = nameTextBlock;
            }

            public override Unit Invoke(Lang lang)
            {
                // A language listed in smallLangs gets a 10-point label; any other language gets
                // 14. For example, if smallLangs holds only one language, switching to it shrinks
                // the name and switching away restores 14.
                nameTextBlock.FontSize = ContainsItem<Lang>(lang, smallLangs) ? 10.0 : 14.0;
                return null;
            }
        }

        [Serializable]
        internal sealed class ButtonStateColorUpdater : FSharpFunc<Tuple<ButtonState, Tuple<Lang, Tuple<bool, string>>>, Unit>
        {
            public System.Windows.Controls.Grid grid;

            [DebuggerNonUserCode]
            internal ButtonStateColorUpdater(System.Windows.Controls.Grid grid)
            {
                this.grid = grid;
            }

            /// <summary>
            /// The nested tuple mirrors the nested combineLatest calls in HotKeyGridsSource:
            /// (button state, (language, (recording flag, hotkey text))).
            /// </summary>
            public override Unit Invoke(Tuple<ButtonState, Tuple<Lang, Tuple<bool, string>>> tupledArg)
            {
                ButtonState buttonState = tupledArg.Item1;
                Tuple<Lang, Tuple<bool, string>> langAndText = tupledArg.Item2;
                string hotkeyText = langAndText.Item2.Item2;
                bool isRecording = langAndText.Item2.Item1;
                // Relies on the row grid's first child being its TextBlock; the cast throws if
                // another element comes first.
                System.Windows.Controls.TextBlock textBlock = (System.Windows.Controls.TextBlock)grid.Children[0];

                // Recording overrides the mouse-state colours, so the row stays cyan with white
                // text while a combination is being captured, whatever the pointer does.
                if (isRecording)
                {
                    grid.Background = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.cyan);
                    textBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(UIUtilsWPF.UIColors.white);
                }
                else
                {
                    // Background by mouse state: Normal gives veryLightGray, MouseDown gives
                    // darkGray and any other tag gives cyan. The text is cyan only on Normal and
                    // white otherwise, so it stays readable against the darker fills.
                    grid.Background = UIUtilsWPF.colToBrush.Invoke(buttonState.Tag != ButtonState.Tags.Normal ? buttonState.Tag != ButtonState.Tags.MouseDown ? UIUtilsWPF.UIColors.cyan : UIUtilsWPF.UIColors.darkGray : UIUtilsWPF.UIColors.veryLightGray);
                    textBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(buttonState.Tag != ButtonState.Tags.Normal ? UIUtilsWPF.UIColors.white : UIUtilsWPF.UIColors.cyan);
                }

                // The text is set in both branches, so the row keeps showing the current hotkey
                // string while it is highlighted as recording.
                textBlock.Text = hotkeyText;
                return null;
            }
        }

        [Serializable]
        internal sealed class ParentVisibilityUpdater : FSharpFunc<bool, Unit>
        {
            public System.Windows.Controls.Grid grid;

            [DebuggerNonUserCode]
            internal ParentVisibilityUpdater(System.Windows.Controls.Grid grid)
            {
                this.grid = grid;
            }

            /// <summary>
            /// Shows or collapses the whole row by acting on the grid's parent; the cast throws if
            /// that parent is not a Grid. Collapsed also frees the row's layout space.
            /// </summary>
            public override Unit Invoke(bool a)
            {
                ((System.Windows.Controls.Grid)grid.Parent).Visibility = (a ? Visibility.Visible : Visibility.Collapsed);
                return null;
            }
        }

        [Serializable]
        internal sealed class ClearShowPressKeyComboAction : FSharpFunc<Unit, Unit>
        {
            public BehaviorSubject<bool> showPressKeyCombo;

            [DebuggerNonUserCode]
            internal ClearShowPressKeyComboAction(BehaviorSubject<bool> showPressKeyCombo)
            {
                this.showPressKeyCombo = showPressKeyCombo;
            }

            /// <summary>
            /// Ending recording for the row. Because the observable returned by HotKeyGridsSource
            /// maps showPressKeyCombo, this makes it emit None.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                showPressKeyCombo.OnNext(false);
                return null;
            }
        }

        [Serializable]
        internal sealed class PressKeyComboStateSelector : FSharpFunc<bool, FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>
        {
            public BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>> hotkey;

            public FSharpList<Tuple<Lang, string>> nameString;

            public BehaviorSubject<bool> showPressKeyCombo;

            [DebuggerNonUserCode]
            internal PressKeyComboStateSelector(BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>> hotkey, FSharpList<Tuple<Lang, string>> nameString, BehaviorSubject<bool> showPressKeyCombo)
            {
                this.hotkey = hotkey;
                this.nameString = nameString;
                this.showPressKeyCombo = showPressKeyCombo;
            }

            public override FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>> Invoke(bool isRecording)
            {
                // Some carries everything a consumer needs to capture a combination for this row:
                // its names, its hotkey subject and the action that ends recording. A false flag
                // yields None, which is null for an F# option.
                return isRecording ? FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>.Some(new Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>(nameString, hotkey, new ClearShowPressKeyComboAction(showPressKeyCombo))) : (FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>)null;
            }
        }

        [Serializable]
        internal sealed class HotKeyGridsSource : FSharpFunc<Tuple<System.Windows.Controls.Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>>, IObservable<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>>
        {
            public CreateSettingsSideWindowParam<Keys> pars;

            [DebuggerNonUserCode]
            internal HotKeyGridsSource(CreateSettingsSideWindowParam<Keys> pars)
            {
                this.pars = pars;
            }

            /// <summary>
            /// Sets up every subscription for one row and returns the observable of its recording
            /// state. The grid is expected to sit inside a parent Grid that also contains the row's
            /// name TextBlock.
            /// </summary>
            public override IObservable<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>> Invoke(Tuple<System.Windows.Controls.Grid, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpOption<BehaviorSubject<bool>>, FSharpList<Tuple<Lang, string>>, FSharpList<Lang>> tupledArg)
            {
                System.Windows.Controls.Grid grid = tupledArg.Item1;
                BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>> hotkey = tupledArg.Item2;
                FSharpOption<BehaviorSubject<bool>> visibility = tupledArg.Item3;
                FSharpList<Tuple<Lang, string>> nameString = tupledArg.Item4;
                FSharpList<Lang> smallLangs = tupledArg.Item5;
                // Starts false, and a BehaviorSubject replays its current value, so subscribers of
                // the returned observable first see None and the row first draws in its
                // non-recording colours.
                BehaviorSubject<bool> showPressKeyCombo = new BehaviorSubject<bool>(false);
                IDisposable disposable = robustSubscribe<bool>(new HotkeyVisualUpdater(grid), pars.settingsViewModel.HotkeysEnabled);
                // A fresh event source over the grid's mouse-button release. GridHolder serves as
                // the remove function and MouseButtonHandlerFactory turns the F# callback into the
                // delegate that is added and removed.
                disposable = robustSubscribe<MouseButtonEventArgs>(new GridFocusHandler(pars, grid), RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new GridMouseUpEventFactory(grid), new GridHolder(grid), new MouseButtonHandlerFactory()));
                // The name label is the first TextBlock among the parent grid's children.
                // SeqModule.Find throws KeyNotFoundException when there is none.
                TextBlock nameTextBlock = (TextBlock)SeqModule.Find(new IsTextBlockPredicate(), SeqModule.Cast<System.Windows.UIElement>(((System.Windows.Controls.Grid)grid.Parent).Children));
                disposable = robustSubscribe<FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>(new LocalizedNameUpdater(nameString, nameTextBlock), langMap(pars.lang));
                disposable = robustSubscribe<Lang>(new FontSizeByLangUpdater(smallLangs, nameTextBlock), pars.lang);
                // Tag keeps the hotkey subject and the recording flag on the grid, so code that
                // only holds the grid can read the hotkey or start recording.
                grid.Tag = new Tuple<BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, BehaviorSubject<bool>>(hotkey, showPressKeyCombo);
                ButtonStateColorUpdater observer = new ButtonStateColorUpdater(grid);
                // Each change of mouse state, language, recording flag or hotkey re-emits the
                // latest values of all four, and every emission repaints the row. For example,
                // with the pointer over the row, not recording, the row turns cyan with white text
                // showing hotkeyToStr of the current hotkey.
                IObservable<Tuple<ButtonState, Tuple<Lang, Tuple<bool, string>>>> observable = combineLatest<ButtonState, Tuple<Lang, Tuple<bool, string>>>(UIUtilsWPF.UIElementToButtonsStateObv(grid), combineLatest<Lang, Tuple<bool, string>>(pars.lang, combineLatest<bool, string>(showPressKeyCombo, map<Tuple<Keys, FSharpList<Keys>, bool>, string>(pars.hotkeyToStr, hotkey))));
                disposable = robustSubscribe<Tuple<ButtonState, Tuple<Lang, Tuple<bool, string>>>>(observer, observable);

                // A null option means None: rows given no visibility subject are never hidden by
                // this code.
                if (visibility != null)
                {
                    disposable = subscribeOnThread<bool>(new ParentVisibilityUpdater(grid), visibility.Value);
                }

                // The returned observable is driven only by showPressKeyCombo, so it changes when
                // recording starts or ends, not when the hotkey itself changes.
                return map<bool, FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>(new PressKeyComboStateSelector(hotkey, nameString, showPressKeyCombo), showPressKeyCombo);
            }
        }

        [Serializable]
        internal sealed class TupleBoolSelector : FSharpFunc<Tuple<Keys, FSharpList<Keys>, bool>, bool>
        {
            [DebuggerNonUserCode]
            internal TupleBoolSelector()
            {
            }

            /// <summary>
            /// Only the third element, needsMod, is returned; the key and its modifiers are
            /// ignored.
            /// </summary>
            public override bool Invoke(Tuple<Keys, FSharpList<Keys>, bool> tupledArg)
            {
                Keys key = tupledArg.Item1;
                FSharpList<Keys> modifiers = tupledArg.Item2;
                bool needsMod = tupledArg.Item3;
                return needsMod;
            }
        }

        [Serializable]
        internal sealed class NeedsModSetter : FSharpFunc<bool, Unit>
        {
            public FSharpRef<bool> needsModRef;

            [DebuggerNonUserCode]
            internal NeedsModSetter(FSharpRef<bool> needsModRef)
            {
                this.needsModRef = needsModRef;
            }

            /// <summary>
            /// Keeps the latest needsMod in a shared ref cell, so code holding the same FSharpRef
            /// can read the last value later without subscribing.
            /// </summary>
            public override Unit Invoke(bool needsMod)
            {
                needsModRef.contents = needsMod;
                return null;
            }
        }

        [Serializable]
        internal sealed class HotkeyTextVisibilityUpdater : FSharpFunc<Tuple<Keys, FSharpList<Keys>, bool>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsSideWindow @this;

            public CreateSettingsSideWindowParam<Keys> pars;

            public bool hotKeyEnabled;

            public FSharpRef<Tuple<Keys, FSharpList<Keys>, bool>> newHotkey;

            [DebuggerNonUserCode]
            internal HotkeyTextVisibilityUpdater(SettingsSideWindow @this, CreateSettingsSideWindowParam<Keys> pars, bool hotKeyEnabled, FSharpRef<Tuple<Keys, FSharpList<Keys>, bool>> newHotkey)
            {
                this.@this = @this;
                this.pars = pars;
                this.hotKeyEnabled = hotKeyEnabled;
                this.newHotkey = newHotkey;
            }

            /// <summary>
            /// Updates the capture texts for each candidate combination and stores it only when it
            /// is complete.
            /// </summary>
            public override Unit Invoke(Tuple<Keys, FSharpList<Keys>, bool> tupledArg)
            {
                Keys key = tupledArg.Item1;
                FSharpList<Keys> modifiers = tupledArg.Item2;
                bool needsMod = tupledArg.Item3;
                // The combination is always rendered with its third element forced to true,
                // whatever flag came in, so the displayed string does not depend on it.
                @this.settingsWindow.hotKeyButtonsTextBlock.Text = pars.hotkeyToStr.Invoke(new Tuple<Keys, FSharpList<Keys>, bool>(key, modifiers, true));
                // Exactly one prompt is visible: needsMod true shows the modifier-key prompt, and
                // false shows the key-combination prompt.
                @this.settingsWindow.pressKeyCombinationTextBlock.Visibility = (needsMod ? Visibility.Collapsed : Visibility.Visible);
                @this.settingsWindow.pressModKeyTextBlock.Visibility = (needsMod ? Visibility.Visible : Visibility.Collapsed);

                // Only a combination that needs no further modifier is kept, and hotKeyEnabled
                // replaces its third element. For example, with hotKeyEnabled true, (F5,
                // [Control], false) is stored as (F5, [Control], true).
                if (!needsMod)
                {
                    newHotkey.contents = new Tuple<Keys, FSharpList<Keys>, bool>(key, modifiers, hotKeyEnabled);
                }

                return null;
            }
        }

        [Serializable]
        internal sealed class HotkeyDisabler : FSharpFunc<Tuple<Keys, FSharpList<Keys>, bool>, Tuple<Keys, FSharpList<Keys>, bool>>
        {
            [DebuggerNonUserCode]
            internal HotkeyDisabler()
            {
            }

            public override Tuple<Keys, FSharpList<Keys>, bool> Invoke(Tuple<Keys, FSharpList<Keys>, bool> tupledArg)
            {
                // Keeps the key and modifiers and sets the third element to false, e.g. (F5,
                // [Control], true) becomes (F5, [Control], false).
                return new Tuple<Keys, FSharpList<Keys>, bool>(tupledArg.Item1, tupledArg.Item2, false);
            }
        }

        [Serializable]
        internal sealed class GridMouseUpSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Windows.Controls.Grid eventTarget;

            [DebuggerNonUserCode]
            internal GridMouseUpSubscriber(System.Windows.Controls.Grid eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            /// <summary>
            /// Attaches to the bubbling MouseLeftButtonUp, not the Preview event that GridHolder
            /// detaches from. Handlers added here are removed by GridMouseUpUnsubscriber2.
            /// </summary>
            public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
                eventTarget.MouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        [Serializable]
        internal sealed class GridMouseUpUnsubscriber2 : FSharpFunc<MouseButtonEventHandler, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public System.Windows.Controls.Grid eventTarget;

            [DebuggerNonUserCode]
            internal GridMouseUpUnsubscriber2(System.Windows.Controls.Grid eventTarget)
            {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate)
            {
                // Counterpart of GridMouseUpSubscriber. It only detaches a delegate that was added
                // to MouseLeftButtonUp on the same grid.
                eventTarget.MouseLeftButtonUp -= eventDelegate;
                return null;
            }
        }
    }
}
