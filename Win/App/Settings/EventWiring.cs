/*
 * Builds the F# function objects that wire a settings side window to its view model. Grid click
 * handlers push unit values into view-model subjects to reset general settings or hotkeys, or they
 * start the deactivation async. Grid mouse events are attached and detached through paired
 * add/remove function objects, and a factory turns a curried F# callback into a
 * MouseButtonEventHandler. Deactivation runs as an F# async; a failure result is posted back to
 * the window's dispatcher to set an error message. Hotkey-related handlers act only while
 * HotkeysEnabled is true.
 */
using System;
using System.Reactive.Subjects;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using SideWindows;
using static UIUtilsCrossPlatform;
using static ViewModel;
using Keys = System.Windows.Forms.Keys;
using Color = System.Windows.Media.Color;

namespace App.Settings
{
    internal static partial class EventWiring {
        internal sealed partial class ResetHotkeysAction : FSharpFunc<Unit, Unit> {
            /// <summary>
            /// Forwards the unit argument to objectArg, so anything subscribed to that subject runs
            /// synchronously inside this call; the return value is F# unit, represented as null.
            /// </summary>
            public override Unit Invoke(Unit arg) {
                objectArg.OnNext(arg);
                return null;
            }
        }

        /// <summary>
        /// Same shape as ResetHotkeysAction, but it holds its own subject reference, passed in at
        /// construction.
        /// </summary>
        internal sealed class ResetGeneralSettingsAction : FSharpFunc<Unit, Unit> {
            public Subject<Unit> objectArg;

            internal ResetGeneralSettingsAction(Subject<Unit> objectArg) {
                this.objectArg = objectArg;
            }

            public override Unit Invoke(Unit arg) {
                objectArg.OnNext(arg);
                return null;
            }
        }

        /// <summary>
        /// Maps a DeactivationState to a bool by union case: only the case with tag 1 gives false,
        /// and every other case gives true.
        /// </summary>
        internal sealed class DeactivationStateToBoolMapper : FSharpFunc<DeactivationState, bool> {
            internal DeactivationStateToBoolMapper() {
            }

            /// <summary>
            /// The comparison is on the union tag only, so any data the case carries does not
            /// affect the result.
            /// </summary>
            public override bool Invoke(DeactivationState state) {
                return state.Tag != 1;
            }
        }

        internal sealed partial class DeactivationErrorTextUpdater {
            public SettingsSideWindow sideWindow;
            public DeactivationFailure Failure;

            internal DeactivationErrorTextUpdater(SettingsSideWindow sideWindow, DeactivationFailure failure) {
                this.sideWindow = sideWindow;
                this.Failure = failure;
            }

            /// <summary>
            /// Picks the message from the failure's union tag: tag 0 shows "Network Error", and
            /// every other tag falls through to "Deactivation Error".
            /// </summary>
            internal void Invoke() {
                TextBlock errorTextBlock = sideWindow.settingsWindow.deactivateErrorTextBlock;
                string text;
                if (Failure.Tag == 0) {
                    text = "Network Error";
                } else {
                    text = "Deactivation Error";
                }
                errorTextBlock.Text = text;
            }
        }

        internal sealed partial class DeactivationFailureHandler : FSharpFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<Unit>> {
            public SettingsSideWindow sideWindow;

            internal DeactivationFailureHandler(SettingsSideWindow sideWindow) {
                this.sideWindow = sideWindow;
            }

            public override FSharpAsync<Unit> Invoke(FSharpResult<Unit, DeactivationFailure> result) {
                // In FSharpResult, tag 1 is the Error case; for Ok (tag 0) nothing is shown and an
                // empty async is returned.
                if (result.Tag == 1) {
                    DeactivationFailure failure = result.ErrorValue;
                    // InvokeAsync queues the text update on the window's dispatcher without
                    // waiting for it. This is needed because the async continuation may run off
                    // the UI thread, and WPF controls can only be touched from their owning
                    // thread.
                    sideWindow.settingsWindow.Dispatcher.InvokeAsync(new Action(new DeactivationErrorTextUpdater(sideWindow, failure).Invoke));
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }
                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        /// <summary>
        /// One bind step of the F# async builder: it runs computation and then feeds its result
        /// into binder, inside the activation context it is given.
        /// </summary>
        internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn> {
            public FSharpAsync<FSharpResult<Unit, DeactivationFailure>> computation;
            public FSharpFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<Unit>> binder;

            internal AsyncBindStep(FSharpAsync<FSharpResult<Unit, DeactivationFailure>> computation, FSharpFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<Unit>> binder) {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) {
                // Bind chains binder after computation within ctxt, so cancellation and exception
                // continuations carry through to the handler's async.
                return AsyncPrimitives.Bind<Unit, FSharpResult<Unit, DeactivationFailure>>(ctxt, computation, binder);
            }
        }

        internal sealed partial class DeactivateClickAsync : FSharpFunc<Unit, FSharpAsync<Unit>> {
            public SettingsSideWindow sideWindow;
            public CreateSettingsSideWindowParam<Keys> pars;

            internal DeactivateClickAsync(SettingsSideWindow sideWindow, CreateSettingsSideWindowParam<Keys> pars) {
                this.sideWindow = sideWindow;
                this.pars = pars;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar) {
                // DeactivateClick is a reference cell, so the function read here is whatever it
                // holds at the moment the async starts, not when the wiring was built.
                FSharpAsync<FSharpResult<Unit, DeactivationFailure>> deactivation = pars.settingsViewModel.DeactivateClick.contents.Invoke(null);
                FSharpFunc<FSharpResult<Unit, DeactivationFailure>, FSharpAsync<Unit>> handler = new DeactivationFailureHandler(sideWindow);
                // MakeAsync wraps the bind step as a new async, so no deactivation work runs until
                // that async is started.
                return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(deactivation, handler));
            }
        }

        /// <summary>
        /// Starts deactivation in the background and shows any failure in the settings window's
        /// error text block.
        /// </summary>
        internal sealed class DeactivateAction : FSharpFunc<Unit, Unit> {
            public SettingsSideWindow sideWindow;
            public CreateSettingsSideWindowParam<Keys> pars;

            internal DeactivateAction(SettingsSideWindow sideWindow, CreateSettingsSideWindowParam<Keys> pars) {
                this.sideWindow = sideWindow;
                this.pars = pars;
            }

            public override Unit Invoke(Unit unitVar) {
                // Delay defers constructing DeactivateClickAsync's work until Start runs it, so
                // the view model's function is invoked on the async's own thread and not during
                // this call.
                FSharpAsync<Unit> work = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new DeactivateClickAsync(sideWindow, pars));
                // Fire-and-forget start with a null cancellation token, so the default token is
                // used; this Invoke returns at once without waiting for the result.
                FSharpAsync.Start(work, null);
                return null;
            }
        }

        /// <summary>
        /// Takes a tuple of the button-state observable, the target grid and its click action, and
        /// passes all three unchanged to SubscribeGridMouseUp.
        /// </summary>
        internal sealed class ButtonStateBinder : FSharpFunc<Tuple<IObservable<Tuple<bool, ButtonState>>, Grid, FSharpFunc<Unit, Unit>>, Unit> {
            internal ButtonStateBinder() {
            }

            public override Unit Invoke(Tuple<IObservable<Tuple<bool, ButtonState>>, Grid, FSharpFunc<Unit, Unit>> button) {
                SubscribeGridMouseUp(button.Item1, button.Item2, button.Item3);
                return null;
            }
        }

        /// <summary>
        /// Add half of an add/remove pair for the general-reset grid's bubbling MouseLeftButtonUp
        /// event; GridMouseUpUnsubscriber is its remove counterpart.
        /// </summary>
        internal sealed class AddGeneralResetMouseHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal AddGeneralResetMouseHandler(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Removes the handler by delegate equality, so it only detaches a delegate equal to the
        /// one that was added.
        /// </summary>
        internal sealed class GridMouseUpUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal GridMouseUpUnsubscriber(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Adapts a curried F# callback (sender, then args) to the two-argument delegate signature
        /// that WPF mouse events need.
        /// </summary>
        internal sealed class MouseButtonCallbackCarrier {
            public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

            public MouseButtonCallbackCarrier(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, MouseButtonEventArgs e) {
                // InvokeFast calls the curried function with both arguments at once, avoiding a
                // partial application for each event.
                FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
            }
        }

        /// <summary>
        /// Turns an F# callback into a MouseButtonEventHandler, so it can be passed to the add and
        /// remove handlers above.
        /// </summary>
        internal sealed class GeneralResetMouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
            internal GeneralResetMouseHandlerFactory() {
            }

            public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                return new MouseButtonEventHandler(new MouseButtonCallbackCarrier(callback).Invoke);
            }
        }

        /// <summary>
        /// Ignores the mouse event arguments and emits unit on ResetGeneralSettingsClick, with no
        /// HotkeysEnabled check.
        /// </summary>
        internal sealed class GeneralResetClickHandler : FSharpFunc<MouseButtonEventArgs, Unit> {
            public CreateSettingsSideWindowParam<Keys> pars;

            internal GeneralResetClickHandler(CreateSettingsSideWindowParam<Keys> pars) {
                this.pars = pars;
            }

            public override Unit Invoke(MouseButtonEventArgs e) {
                pars.settingsViewModel.ResetGeneralSettingsClick.OnNext(null);
                return null;
            }
        }

        /// <summary>
        /// Add half of the hotkey-reset grid's MouseLeftButtonUp pair; GridMouseUpDetacher removes
        /// it again.
        /// </summary>
        internal sealed class AddResetMouseHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal AddResetMouseHandler(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        internal sealed class GridMouseUpDetacher : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal GridMouseUpDetacher(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Same curried-to-delegate adapter as MouseButtonCallbackCarrier, here for the
        /// hotkey-reset event.
        /// </summary>
        internal sealed class MouseButtonCallbackRelay {
            public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

            public MouseButtonCallbackRelay(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, MouseButtonEventArgs e) {
                FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
            }
        }

        internal sealed class MouseButtonRelayFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
            internal MouseButtonRelayFactory() {
            }

            public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                return new MouseButtonEventHandler(new MouseButtonCallbackRelay(callback).Invoke);
            }
        }

        /// <summary>
        /// Emits on ResetHotkeysClick only while hotkeys are enabled; clicks while they are
        /// disabled are dropped.
        /// </summary>
        internal sealed class ResetClickHandler : FSharpFunc<MouseButtonEventArgs, Unit> {
            public CreateSettingsSideWindowParam<Keys> pars;
            public SettingsViewModel<Keys> settingsViewModel;

            internal ResetClickHandler(CreateSettingsSideWindowParam<Keys> pars, SettingsViewModel<Keys> settingsViewModel) {
                this.pars = pars;
                this.settingsViewModel = settingsViewModel;
            }

            public override Unit Invoke(MouseButtonEventArgs e) {
                // The enabled flag is read from the view model inside pars, but the click is
                // pushed to the separately stored settingsViewModel.
                if (pars.settingsViewModel.HotkeysEnabled.Value) {
                    settingsViewModel.ResetHotkeysClick.OnNext(null);
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Add half of the deactivate grid's MouseLeftButtonUp pair, with GridMouseUpUnhook as its
        /// remove counterpart.
        /// </summary>
        internal sealed class AddDeactivateMouseHandler : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal AddDeactivateMouseHandler(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        internal sealed class GridMouseUpUnhook : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid eventTarget;

            internal GridMouseUpUnhook(Grid eventTarget) {
                this.eventTarget = eventTarget;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                eventTarget.MouseLeftButtonUp -= eventDelegate;
                return null;
            }
        }

        /// <summary>
        /// Curried-to-delegate adapter for the deactivate event, the same as the two relays above.
        /// </summary>
        internal sealed class MouseButtonCallbackWrapper {
            public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;

            public MouseButtonCallbackWrapper(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                this.callback = callback;
            }

            internal void Invoke(object sender, MouseButtonEventArgs e) {
                FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(callback, sender, e);
            }
        }

        internal sealed class DeactivateMouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler> {
            internal DeactivateMouseHandlerFactory() {
            }

            public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) {
                return new MouseButtonEventHandler(new MouseButtonCallbackWrapper(callback).Invoke);
            }
        }

        /// <summary>
        /// Starts deactivation when the deactivate grid is clicked.
        /// </summary>
        internal sealed class DeactivateClickHandler : FSharpFunc<MouseButtonEventArgs, Unit> {
            public CreateSettingsSideWindowParam<Keys> pars;

            internal DeactivateClickHandler(CreateSettingsSideWindowParam<Keys> pars) {
                this.pars = pars;
            }

            public override Unit Invoke(MouseButtonEventArgs e) {
                // Ignore discards the FSharpResult, so unlike DeactivateAction no handler is bound
                // here and the error text block is not updated on this path.
                FSharpAsync<Unit> work = FSharpAsync.Ignore<FSharpResult<Unit, DeactivationFailure>>(pars.settingsViewModel.DeactivateClick.contents.Invoke(null));
                FSharpAsync.Start(work, null);
                return null;
            }
        }

        /// <summary>
        /// Restyles a hotkey grid from the enabled flag: it sets the label colour and the cursor
        /// together so the grid looks clickable only when enabled.
        /// </summary>
        internal sealed class HotkeyVisualUpdater : FSharpFunc<bool, Unit> {
            public Grid grid;

            internal HotkeyVisualUpdater(Grid grid) {
                this.grid = grid;
            }

            public override Unit Invoke(bool hkEnabled) {
                // The grid's first child must be a TextBlock; an empty grid or another first child
                // makes this line throw.
                TextBlock label = (TextBlock)grid.Children[0];
                SolidColorBrush brush;
                if (hkEnabled) {
                    // Enabled uses the RGB colour 0,173,237 and a hand cursor; disabled uses
                    // DarkGray and the arrow cursor.
                    brush = new SolidColorBrush(Color.FromRgb(0, 173, 237));
                } else {
                    brush = new SolidColorBrush(Colors.DarkGray);
                }
                label.Foreground = brush;
                Cursor cursor;
                if (hkEnabled) {
                    cursor = Cursors.Hand;
                } else {
                    cursor = Cursors.Arrow;
                }
                grid.Cursor = cursor;
                return null;
            }
        }

        /// <summary>
        /// Starts editing a hotkey grid on click, but only while hotkeys are enabled.
        /// </summary>
        internal sealed class GridFocusHandler : FSharpFunc<MouseButtonEventArgs, Unit> {
            public CreateSettingsSideWindowParam<Keys> pars;
            public Grid grid;

            internal GridFocusHandler(CreateSettingsSideWindowParam<Keys> pars, Grid grid) {
                this.pars = pars;
                this.grid = grid;
            }

            public override Unit Invoke(MouseButtonEventArgs e) {
                if (pars.settingsViewModel.HotkeysEnabled.Value) {
                    // grid.Tag must hold exactly this tuple of the key-state subject and the
                    // editing flag subject, or the cast throws; only the editing flag is used
                    // here.
                    var subjects = (Tuple<BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, BehaviorSubject<bool>>)grid.Tag;
                    BehaviorSubject<bool> editing = subjects.Item2;
                    // Focus is taken before editing is set to true, so subscribers that react to
                    // the editing flag run with the grid already focused.
                    grid.Focus();
                    editing.OnNext(true);
                    return null;
                }
                return null;
            }
        }

        /// <summary>
        /// Attaches to PreviewMouseLeftButtonUp, the tunnelling event, so the handler runs before
        /// child elements receive the bubbling MouseLeftButtonUp.
        /// </summary>
        internal sealed class GridMouseUpEventFactory : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid grid;

            internal GridMouseUpEventFactory(Grid grid) {
                this.grid = grid;
            }

            public override Unit Invoke(MouseButtonEventHandler eventDelegate) {
                grid.PreviewMouseLeftButtonUp += eventDelegate;
                return null;
            }
        }

        internal sealed partial class GridHolder : FSharpFunc<MouseButtonEventHandler, Unit> {
            public Grid grid;

            internal GridHolder(Grid grid) {
                this.grid = grid;
            }
        }
    }
}
