/*
 * Shows, wires and tears down a hotkey picker in the settings side window.
 * HotKeySubscriptionsDisposer takes an optional picker request. None hides the grid, resumes
 * hotkeys and returns an empty list. Some shows the grid, suspends hotkeys, creates a key listener
 * and subscribes the other closures to streams built from that listener. HotkeyConfirmHandler,
 * NeedsModSetter and HotkeyTextVisibilityUpdater are handed the same two FSharpRef cells, which
 * carry the needs-modifier flag and the pending combination to the OK click. Every subscription
 * and the listener come back in one list, so disposing that list ends the open picker's wiring.
 */
namespace App.Settings
{
    internal static partial class EventWiring
    {
        /// <summary>
        /// Adapts a curried F# callback (sender, then args) to the two-argument shape that a WPF
        /// MouseButtonEventHandler delegate needs.
        /// </summary>
        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed class MouseButtonHandlerAdapter
        {
            /// <summary>
            /// The curried callback from the F# side. Invoke forwards each mouse event to it, and
            /// the adapter holds no other state.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback;

            public MouseButtonHandlerAdapter(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
            {
                this.callback = callback;
            }

            /// <summary>
            /// Its (object, MouseButtonEventArgs) signature matches MouseButtonEventHandler, which
            /// lets MouseButtonHandlerFactory2 turn this method group straight into that delegate.
            /// </summary>
            internal void Invoke(object sender, global::System.Windows.Input.MouseButtonEventArgs args)
            {
                // InvokeFast applies both arguments in one call instead of building the partially
                // applied closure first.
                global::Microsoft.FSharp.Core.FSharpFunc<object, global::System.Windows.Input.MouseButtonEventArgs>.InvokeFast<global::Microsoft.FSharp.Core.Unit>(callback, sender, args);
            }
        }

        /// <summary>
        /// Handler factory for CreateEvent: each F# callback added to the event is wrapped in a new
        /// adapter and delegate.
        /// </summary>
        [global::System.Serializable]
        internal sealed class MouseButtonHandlerFactory2 : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>>, global::System.Windows.Input.MouseButtonEventHandler>
        {
            /// <summary>
            /// Captures nothing, so one instance can serve every handler the event creates.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal MouseButtonHandlerFactory2()
            {
            }

            /// <summary>
            /// Each call builds a fresh adapter and delegate around the given callback. .NET
            /// removes an event handler by delegate equality, and delegates bound to different
            /// adapter instances are not equal. Detaching therefore needs the very delegate made
            /// here; calling Invoke again for the same callback would produce one that matches
            /// nothing attached.
            /// </summary>
            public override global::System.Windows.Input.MouseButtonEventHandler Invoke(global::Microsoft.FSharp.Core.FSharpFunc<object, global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>> callback)
            {
                return new global::System.Windows.Input.MouseButtonEventHandler(new global::App.Settings.EventWiring.MouseButtonHandlerAdapter(callback).Invoke);
            }
        }

        /// <summary>
        /// Click handler for the OK button of an open picker. The two FSharpRef cells are shared
        /// with the other subscriptions made when the picker opened, so a click reads their values
        /// at click time, not at creation.
        /// </summary>
        [global::System.Serializable]
        internal sealed class HotkeyConfirmHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Windows.Input.MouseButtonEventArgs, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Owner of HotkeysTemporailySuspended, which a confirmed click sets back to false.
            /// </summary>
            public global::ViewModel.SettingsViewModel<global::System.Windows.Forms.Keys> settingsViewModel;

            /// <summary>
            /// Stored hotkey as (key, modifier list, flag). OnNext on a BehaviorSubject replaces
            /// Value and pushes the new tuple to current subscribers. That includes the
            /// HotkeyDisabler-mapped stream that the open picker feeds into its text updater.
            /// </summary>
            public global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> hotKey;

            /// <summary>
            /// Closes the picker. It is called with null because F# represents unit as null, and
            /// only after the hotkey is stored and hotkeys are resumed.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> dismiss;

            /// <summary>
            /// The same cell NeedsModSetter receives when the picker opens. While it holds true,
            /// Invoke returns without acting.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<bool> needsModRef;

            /// <summary>
            /// Pending combination, starting as the hotkey stored when the picker opened. It is
            /// read only when OK is released, so the value the cell holds at that moment is what
            /// gets stored.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpRef<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> newHotkey;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal HotkeyConfirmHandler(global::ViewModel.SettingsViewModel<global::System.Windows.Forms.Keys> settingsViewModel, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> hotKey, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> dismiss, global::Microsoft.FSharp.Core.FSharpRef<bool> needsModRef, global::Microsoft.FSharp.Core.FSharpRef<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> newHotkey)
            {
                this.settingsViewModel = settingsViewModel;
                this.hotKey = hotKey;
                this.dismiss = dismiss;
                this.needsModRef = needsModRef;
                this.newHotkey = newHotkey;
            }

            /// <summary>
            /// args is unused; only the release itself matters. Both cells are dereferenced here
            /// rather than copied in the constructor, which is why updates made after the picker
            /// opened are seen.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Windows.Input.MouseButtonEventArgs args)
            {
                // Clicks are ignored while this flag is set. Nothing is stored, hotkeys stay
                // suspended and the picker stays open.
                if (needsModRef.contents)
                {
                    // F# unit is represented as null, so null is the unit result of a handler that
                    // did nothing. Example: with the flag true, a release leaves hotKey unchanged
                    // and HotkeysTemporailySuspended receives nothing.
                    return null;
                }

                // Stores the pending combination first, then resumes hotkeys, then closes.
                // Resuming first could let the old hotkey fire before the new one is stored.
                hotKey.OnNext(newHotkey.contents);
                settingsViewModel.HotkeysTemporailySuspended.OnNext(false);
                // dismiss runs last. Its unit result becomes the handler's result.
                return dismiss.Invoke(null);
            }
        }

        [global::System.Serializable]
        internal sealed partial class PickerTitleUpdater : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, string>, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Side window whose settingsWindow holds the picker title text block.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::SideWindows.SettingsSideWindow @this;

            /// <summary>
            /// Title as (Lang, string) pairs, captured when the picker opens. A language change
            /// picks a different pair from this list. A different title needs a new picker request.
            /// </summary>
            public global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>> name;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PickerTitleUpdater(global::SideWindows.SettingsSideWindow @this, global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>> name)
            {
                this.@this = @this;
                this.name = name;
            }

            /// <summary>
            /// Runs on every value from the language stream, so the title follows language changes
            /// while the picker is open. getStr picks the string for the current language out of
            /// the (Lang, string) pairs.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, string> getStr)
            {
                // Overwrites the text on each emission. The most recent language therefore decides
                // the title, and nothing keeps the previous text.
                @this.settingsWindow.hotkeyPickerTitleTextBlock.Text = getStr.Invoke(name);
                // null is F# unit.
                return null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class OkayButtonStateUpdater : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<bool, global::UIUtilsCrossPlatform.ButtonState>, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// Side window whose settingsWindow supplies the OK grid and its text block.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::SideWindows.SettingsSideWindow @this;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OkayButtonStateUpdater(global::SideWindows.SettingsSideWindow @this)
            {
                this.@this = @this;
            }

            /// <summary>
            /// While a modifier key is needed the button shows one fixed look, whatever its mouse state: no
            /// cursor override, dark grey background, white text. Otherwise background and text
            /// follow the ButtonState tag: 0 gives very light grey with cyan text, 2 gives dark
            /// grey with white text, any other tag gives cyan with white text.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<bool, global::UIUtilsCrossPlatform.ButtonState> tupledArg)
            {
                // Item1 comes from needsMod and Item2 from the button's state stream, in the order
                // combineLatest(needsMod, okayButtonState) builds the pair.
                bool needsMod = tupledArg.Item1;
                global::UIUtilsCrossPlatform.ButtonState buttonState = tupledArg.Item2;
                // Cursor, background and text colour are set in three separate steps from the same
                // needsMod and state, so one emission restyles all three.
                global::System.Windows.Controls.Grid okayButton = @this.settingsWindow.setHotkeyOkayButton;
                global::System.Windows.Input.Cursor cursor;
                if (needsMod)
                {
                    // A null Cursor removes the override, so the element uses its parent's cursor
                    // and the hand no longer suggests the button is clickable.
                    cursor = null;
                }
                else
                {
                    // Hand while OK can be clicked, which covers every mouse state when no
                    // modifier is needed.
                    cursor = global::System.Windows.Input.Cursors.Hand;
                }

                okayButton.Cursor = cursor;
                okayButton = @this.settingsWindow.setHotkeyOkayButton;
                // colToBrush converts a System.Drawing colour into a WPF brush. It is invoked once
                // here for the background and once more below for the text.
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Drawing.Color, global::System.Windows.Media.SolidColorBrush> backgroundToBrush = global::UIUtilsWPF.colToBrush;
                global::System.Drawing.Color backgroundColor;
                if (needsMod)
                {
                    // Same background as the MouseDown case below. The text is white in both
                    // cases, so a blocked button and a pressed one differ only in the cursor.
                    backgroundColor = global::UIUtilsWPF.UIColors.darkGray;
                }
                else
                {
                    // Example: with needsMod false and state Normal, this gives very light grey
                    // and the text switch gives cyan. Pressing the mouse moves to dark grey with
                    // white text.
                    switch (buttonState.Tag)
                    {
                        case global::UIUtilsCrossPlatform.ButtonState.Tags.Normal:
                            backgroundColor = global::UIUtilsWPF.UIColors.veryLightGray;
                            break;
                        case global::UIUtilsCrossPlatform.ButtonState.Tags.MouseDown:
                            backgroundColor = global::UIUtilsWPF.UIColors.darkGray;
                            break;
                        // Any tag other than Normal and MouseDown lands here, so every further
                        // ButtonState tag also gets a cyan background.
                        default:
                            backgroundColor = global::UIUtilsWPF.UIColors.cyan;
                            break;
                    }
                }

                okayButton.Background = backgroundToBrush.Invoke(backgroundColor);
                global::System.Windows.Controls.TextBlock okayButtonText = @this.settingsWindow.setHotkeyOkayButtonTextblock;
                global::Microsoft.FSharp.Core.FSharpFunc<global::System.Drawing.Color, global::System.Windows.Media.SolidColorBrush> foregroundToBrush = global::UIUtilsWPF.colToBrush;
                global::System.Drawing.Color foregroundColor;
                if (needsMod)
                {
                    foregroundColor = global::UIUtilsWPF.UIColors.white;
                }
                else
                {
                    // Only Normal is singled out for text. MouseDown and the default share white,
                    // giving white on dark grey or white on cyan.
                    switch (buttonState.Tag)
                    {
                        case global::UIUtilsCrossPlatform.ButtonState.Tags.Normal:
                            foregroundColor = global::UIUtilsWPF.UIColors.cyan;
                            break;
                        default:
                            foregroundColor = global::UIUtilsWPF.UIColors.white;
                            break;
                    }
                }

                // Written last, after cursor and background, from the same tuple.
                okayButtonText.Foreground = foregroundToBrush.Invoke(foregroundColor);
                return null;
            }
        }

        /// <summary>
        /// Handles a valid combination reported by validKeyComboPressed. It stores the keys and
        /// closes the picker without a click on OK.
        /// </summary>
        [global::System.Serializable]
        internal sealed class ValidKeyComboHandler : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, global::System.Windows.Forms.Keys>, global::Microsoft.FSharp.Core.Unit>
        {
            /// <summary>
            /// The same subject HotkeyConfirmHandler writes to. It is handed to SetHotKey together
            /// with the keys.
            /// </summary>
            public global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> hotKey;

            /// <summary>
            /// Picker close function, given null as unit after SetHotKey returns.
            /// </summary>
            public global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> dismiss;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ValidKeyComboHandler(global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> hotKey, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> dismiss)
            {
                this.hotKey = hotKey;
                this.dismiss = dismiss;
            }

            /// <summary>
            /// Unlike HotkeyConfirmHandler, this reads neither needsModRef nor newHotkey. It acts
            /// on every value validKeyComboPressed emits while subscribed, whatever the OK button
            /// shows.
            /// </summary>
            public override global::Microsoft.FSharp.Core.Unit Invoke(global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, global::System.Windows.Forms.Keys> keyCombo)
            {
                // The tuple arrives as (modifier list, key) and is passed on in that order.
                global::App.Settings.EventWiring.SetHotKey(hotKey, keyCombo.Item1, keyCombo.Item2);
                // Closes the picker with unit, right after the keys are passed on.
                return dismiss.Invoke(null);
            }
        }

        [global::System.Serializable]
        [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::Microsoft.FSharp.Core.CompilationMapping(global::Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
        internal sealed partial class KeyListenerDisposable : global::System.IDisposable
        {
            /// <summary>
            /// Listener whose listener stream feeds the picker's streams and whose dispose function
            /// this wrapper calls.
            /// </summary>
            public global::KeyListener.Listener<global::System.Windows.Forms.Keys> listener;

            public KeyListenerDisposable(global::KeyListener.Listener<global::System.Windows.Forms.Keys> listener)
            {
                this.listener = listener;
            }

            /// <summary>
            /// IDisposable implementation, which lets the listener sit in the same IDisposable list
            /// as the subscriptions and end with them.
            /// </summary>
            void global::System.IDisposable.Dispose()
            {
                // dispose is an F# unit -> unit function, so passing null supplies unit.
                listener.dispose.Invoke(null);
            }
        }

        [global::System.Serializable]
        internal sealed partial class HotKeySubscriptionsDisposer : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>, global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>>
        {
            /// <summary>
            /// Side window holding the picker grid, the title block and the OK button.
            /// </summary>
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public global::SideWindows.SettingsSideWindow @this;

            /// <summary>
            /// Creation parameters. Only lang is read here, to drive the title.
            /// </summary>
            public global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars;

            /// <summary>
            /// A plain Subject keeps no value. Only combinations emitted after this picker
            /// subscribes reach ValidKeyComboHandler; earlier ones are not replayed.
            /// </summary>
            public global::System.Reactive.Subjects.Subject<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, global::System.Windows.Forms.Keys>> validKeyComboPressed;

            /// <summary>
            /// Its HotkeysTemporailySuspended stream is set true when a picker opens, and false on
            /// None or on confirmation.
            /// </summary>
            public global::ViewModel.SettingsViewModel<global::System.Windows.Forms.Keys> settingsViewModel;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal HotKeySubscriptionsDisposer(global::SideWindows.SettingsSideWindow @this, global::SideWindows.CreateSettingsSideWindowParam<global::System.Windows.Forms.Keys> pars, global::System.Reactive.Subjects.Subject<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, global::System.Windows.Forms.Keys>> validKeyComboPressed, global::ViewModel.SettingsViewModel<global::System.Windows.Forms.Keys> settingsViewModel)
            {
                this.@this = @this;
                this.pars = pars;
                this.validKeyComboPressed = validKeyComboPressed;
                this.settingsViewModel = settingsViewModel;
            }

            /// <summary>
            /// Runs for each picker request. Nothing here keeps a reference to the subscriptions or
            /// the listener, so the returned list is the only handle for ending them.
            /// </summary>
            public override global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>> o)
            {
                global::System.Windows.Controls.Grid hotkeyPickerGrid = @this.settingsWindow.hotkeyPickerGrid;
                global::System.Windows.Visibility visibility;
                // An F# None option is null, so a null check is the Some/None test.
                if (o != null)
                {
                    // Shown for any Some, whatever its contents.
                    visibility = global::System.Windows.Visibility.Visible;
                }
                else
                {
                    // Hidden rather than Collapsed keeps the grid's layout space reserved.
                    visibility = global::System.Windows.Visibility.Hidden;
                }

                // Set before the None branch returns, so closing hides the grid before hotkeys are
                // resumed.
                hotkeyPickerGrid.Visibility = visibility;
                // A closed picker gets no subscriptions, and hotkeys are resumed whether or not
                // they were suspended.
                if (o == null)
                {
                    settingsViewModel.HotkeysTemporailySuspended.OnNext(false);
                    // Empty list: a closed picker leaves nothing to dispose.
                    return global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Empty;
                }

                // Unpacks the Some value: title pairs, the hotkey subject the picker edits, and
                // the function that closes it.
                global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>> pickerTitle = o.Value.Item1;
                global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> hotKey = o.Value.Item2;
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit> dismiss = o.Value.Item3;
                // Hotkeys are suspended before the listener is created, so pressing the
                // combination being recorded does not trigger the existing hotkey.
                settingsViewModel.HotkeysTemporailySuspended.OnNext(true);
                global::KeyListener.Listener<global::System.Windows.Forms.Keys> keyListener = global::KeyListener.createKeyListener<global::System.Windows.Forms.Keys>();
                // Value of a BehaviorSubject is its latest item. It is read here and again for
                // newHotkey below, and this code emits nothing in between.
                global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool> currentHotKey = hotKey.Value;
                // Read once when the picker opens. Later changes to hotKey.Value do not reach this
                // copy.
                bool hotKeySet = currentHotKey.Item3;
                // TupleBoolSelector maps every listener tuple to a bool. This is the listener's
                // share of needsMod.
                global::System.IObservable<bool> listenerNeedsMod = global::FSharp.Control.Reactive.ObservableModule.map<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>, bool>(new global::App.Settings.EventWiring.TupleBoolSelector(), keyListener.listener);
                // Gives needsMod a starting false. Without it, combineLatest below would not
                // emit until the first key event, and the OK button would keep its old look until
                // then.
                global::System.Reactive.Subjects.BehaviorSubject<bool> initialNeedsMod = new global::System.Reactive.Subjects.BehaviorSubject<bool>(false);
                // Merge subscribes to both sources, and the BehaviorSubject emits false to each
                // new subscriber. Each subscription to needsMod therefore starts with false before
                // any listener value.
                global::System.IObservable<bool> needsMod = global::System.Reactive.Linq.Observable.Merge<bool>(listenerNeedsMod, initialNeedsMod);
                // Starts false, so OK works before any key is pressed. NeedsModSetter, which
                // receives this cell, is subscribed to needsMod.
                global::Microsoft.FSharp.Core.FSharpRef<bool> needsModRef = new global::Microsoft.FSharp.Core.FSharpRef<bool>(false);
                // Starts as the current hotkey, so confirming before anything updates the cell
                // writes back the same value.
                global::Microsoft.FSharp.Core.FSharpRef<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>> newHotkey = new global::Microsoft.FSharp.Core.FSharpRef<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>(hotKey.Value);
                // needsMod is subscribed twice, here and in the combineLatest inside the return.
                // Each subscription gets its own false from the BehaviorSubject and its own map
                // over the listener stream.
                global::System.IDisposable needsModSubscription = global::UIUtilsCrossPlatform.robustSubscribe<bool>(new global::App.Settings.EventWiring.NeedsModSetter(needsModRef), needsMod);
                // Listener states and the stored hotkey (mapped through HotkeyDisabler) feed one
                // updater. Tuple and F# list compare by value, so DistinctUntilChanged drops an
                // update whose modifier list, key and flag all equal the previous one.
                global::System.IDisposable hotkeyTextSubscription = global::UIUtilsCrossPlatform.robustSubscribe<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>(new global::App.Settings.EventWiring.HotkeyTextVisibilityUpdater(@this, pars, hotKeySet, newHotkey), global::System.Reactive.Linq.Observable.DistinctUntilChanged<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>(global::System.Reactive.Linq.Observable.Merge<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>(keyListener.listener, global::FSharp.Control.Reactive.ObservableModule.map<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>, global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>(new global::App.Settings.EventWiring.HotkeyDisabler(), hotKey))));
                // The OK grid, used as the event source for confirmation.
                global::System.Windows.Controls.Grid okayButton = @this.settingsWindow.setHotkeyOkayButton;
                // Builds an F# event over the grid's MouseUp. The subscriber and unsubscriber
                // closures add and remove the handler, so disposing confirmSubscription detaches
                // it from the button.
                global::Microsoft.FSharp.Control.IEvent<global::System.Windows.Input.MouseButtonEventHandler, global::System.Windows.Input.MouseButtonEventArgs> okayButtonMouseUp = global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Input.MouseButtonEventHandler, global::System.Windows.Input.MouseButtonEventArgs>(new global::App.Settings.EventWiring.GridMouseUpSubscriber(okayButton), new global::App.Settings.EventWiring.GridMouseUpUnsubscriber2(okayButton), new global::App.Settings.EventWiring.MouseButtonHandlerFactory2());
                // MouseUp, so confirmation happens on release over the grid. Example: at release,
                // needsModRef false pushes newHotkey's tuple into hotKey, while true leaves
                // everything as it was.
                global::System.IDisposable confirmSubscription = global::UIUtilsCrossPlatform.robustSubscribe<global::System.Windows.Input.MouseButtonEventArgs>(new global::App.Settings.EventWiring.HotkeyConfirmHandler(settingsViewModel, hotKey, dismiss, needsModRef, newHotkey), okayButtonMouseUp);
                // Title pairs are captured here once for the life of this picker.
                global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, string>, global::Microsoft.FSharp.Core.Unit> titleUpdater = new global::App.Settings.EventWiring.PickerTitleUpdater(@this, pickerTitle);
                global::System.Reactive.Subjects.BehaviorSubject<global::ViewModel.Lang> lang = pars.lang;
                // langMap turns the language subject into a stream of chooser functions.
                // PickerTitleUpdater applies each chooser to the captured pairs.
                global::System.IDisposable titleSubscription = global::UIUtilsCrossPlatform.robustSubscribe<global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, string>>(titleUpdater, global::UIUtilsCrossPlatform.langMap(lang));
                // The last two subscriptions are created inside the return expression. The
                // listener's wrapper is the list's final element, after all six subscriptions.
                // Walking the list from its head therefore disposes the listener after everything
                // that reads its stream.
                global::App.Settings.EventWiring.OkayButtonStateUpdater okayButtonStateUpdater = new global::App.Settings.EventWiring.OkayButtonStateUpdater(@this);
                // Same field as okayButton above, read again.
                okayButton = @this.settingsWindow.setHotkeyOkayButton;
                // A BehaviorSubject already has a value, so together with the initial false of
                // needsMod the combineLatest below emits as soon as it is subscribed.
                global::System.Reactive.Subjects.BehaviorSubject<global::UIUtilsCrossPlatform.ButtonState> okayButtonState = global::UIUtilsWPF.UIElementToButtonsStateObv(okayButton);
                // Every subscription and the key listener go into the returned list. Leaving one
                // out would keep it alive after the picker closes. For example, a listener left
                // undisposed would keep reporting keys into state that no longer belongs to a
                // shown picker.
                return global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(needsModSubscription, global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(hotkeyTextSubscription, global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(confirmSubscription, global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(titleSubscription, global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(global::UIUtilsCrossPlatform.robustSubscribe<global::System.Tuple<bool, global::UIUtilsCrossPlatform.ButtonState>>(okayButtonStateUpdater, global::FSharp.Control.Reactive.ObservableModule.combineLatest<bool, global::UIUtilsCrossPlatform.ButtonState>(needsMod, okayButtonState)), global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(global::UIUtilsCrossPlatform.robustSubscribe<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, global::System.Windows.Forms.Keys>>(new global::App.Settings.EventWiring.ValidKeyComboHandler(hotKey, dismiss), validKeyComboPressed), global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Cons(new global::App.Settings.EventWiring.KeyListenerDisposable(keyListener), global::Microsoft.FSharp.Collections.FSharpList<global::System.IDisposable>.Empty)))))));
            }
        }

        /// <summary>
        /// Callers must pass only Some. A None is null here, and reading o.Value would throw.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OptionValueExtractor : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>, global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>
        {
            /// <summary>
            /// Captures nothing, so one instance can be reused.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OptionValueExtractor()
            {
            }

            /// <summary>
            /// Returns the tuple held by a Some, unchanged.
            /// </summary>
            public override global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>> Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>> o)
            {
                return o.Value;
            }
        }

        /// <summary>
        /// Some/None test through null, matching the check in HotKeySubscriptionsDisposer.
        /// </summary>
        [global::System.Serializable]
        internal sealed class OptionHasValue : global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>, bool>
        {
            /// <summary>
            /// Captures nothing, so one instance can be reused.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal OptionHasValue()
            {
            }

            /// <summary>
            /// true for Some, false for None.
            /// </summary>
            public override bool Invoke(global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>> o)
            {
                return o != null;
            }
        }

        [global::System.Serializable]
        internal sealed partial class FirstHotKeyGridFinder : global::Microsoft.FSharp.Core.FSharpFunc<global::System.Collections.Generic.IList<global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>>, global::Microsoft.FSharp.Core.FSharpOption<global::System.Tuple<global::Microsoft.FSharp.Collections.FSharpList<global::System.Tuple<global::ViewModel.Lang, string>>, global::System.Reactive.Subjects.BehaviorSubject<global::System.Tuple<global::System.Windows.Forms.Keys, global::Microsoft.FSharp.Collections.FSharpList<global::System.Windows.Forms.Keys>, bool>>, global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit, global::Microsoft.FSharp.Core.Unit>>>>
        {
            /// <summary>
            /// The constructor takes no arguments and sets nothing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FirstHotKeyGridFinder()
            {
            }
        }
    }
}
