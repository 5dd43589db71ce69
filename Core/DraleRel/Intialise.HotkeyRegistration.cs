using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using System.Runtime.InteropServices;
using static DraleRel.InkWindow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static Settings;
using static ViewModel;

namespace DraleRel
{
    public static partial class Intialise
    {
        internal sealed partial class fv : FSharpFunc<Tuple<bool, bool>, bool>
        {
            /// <summary>
            /// Takes (isPro, hotkeysEnabled) and says whether global hotkeys may be active.
            /// </summary>
            public override bool Invoke(Tuple<bool, bool> tupledArg)
            {
                bool a = tupledArg.Item1;
                bool e = tupledArg.Item2;
                if (a)
                {
                    return e;
                }
                // Hotkeys are blocked only for a Pro-only tool used without Pro. Otherwise the
                // user's setting decides: (true, e) gives e, (false, e) gives false when proTool,
                // else e.
                if (proTool)
                {
                    return false;
                }
                return e;
            }
        }

        [Serializable]
        internal sealed class DropRepeatedValues : FSharpFunc<IObservable<bool>, IObservable<bool>>
        {
            [DebuggerNonUserCode]
            internal DropRepeatedValues()
            {
            }

            /// <summary>
            /// Passes on only changed values, so a repeated true or false does not re-register or
            /// clear the hotkeys.
            /// </summary>
            public override IObservable<bool> Invoke(IObservable<bool> source)
            {
                return FSharp.Control.Reactive.ObservableModule.distinctUntilChanged<bool>(source);
            }
        }

        [Serializable]
        internal sealed class fx<Key, StrokeItem, TextItem> : FSharpFunc<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public List<string> globalTraceStack;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string settingsString;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsViewModel<Key> settingsViewModel;
            public bool requireToolbarVisible;
            public bool proTool;
            public FSharpFunc<Unit, Unit> downFunc;

            [DebuggerNonUserCode]
            internal fx(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, List<string> globalTraceStack, ToolsViewModel toolbarViewModel, string settingsString, SettingsViewModel<Key> settingsViewModel, bool requireToolbarVisible, bool proTool, FSharpFunc<Unit, Unit> downFunc)
            {
                this.pars = pars;
                this.globalTraceStack = globalTraceStack;
                this.toolbarViewModel = toolbarViewModel;
                this.settingsString = settingsString;
                this.settingsViewModel = settingsViewModel;
                this.requireToolbarVisible = requireToolbarVisible;
                this.proTool = proTool;
                this.downFunc = downFunc;
            }

            /// <summary>
            /// Registers one hotkey subject. The hotkey is logged first, then gated by Pro status,
            /// the user setting and temporary suspension.
            /// </summary>
            public override Unit Invoke(BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>> hotKey)
            {
                // Built before the try so the hotkey can still be cleared when logging fails.
                FSharpFunc<Unit, Unit> clear = new RunHotkeyAction<Key>(toolbarViewModel, settingsViewModel, requireToolbarVisible, downFunc);

                // Logging only. A failure while formatting the key or list must not stop the
                // hotkey from being set up.
                try
                {
                    // BehaviorSubject.Value holds the current key tuple. Reading it throws if the
                    // subject has been disposed or has faulted, which the catch records.
                    Tuple<Key, FSharpList<Key>, bool> hotKeyValue = hotKey.Value;
                    FSharpList<Key> hotKeysList = hotKeyValue.Item2;
                    Key mainKey = hotKeyValue.Item1;
                    // Trace reads like "setHotKey: K; A, B": the main key, then the key list
                    // joined by ", ". An empty list leaves nothing after "; ".
                    GlobalTraceWriteLine<string>(globalTraceStack, string.Concat("setHotKey: " + mainKey.ToString() + "; ",
                        StringModule.Concat(", ", SeqModule.Map<Key, string>(new KeyToString<Key>(), hotKeysList))));
                }
                catch (Exception ex)
                {
                    GlobalTraceWriteLine<string>(globalTraceStack, "setHotKey error: " + ex.Message);
                    // The raw settings text is logged with the error so a bad stored hotkey can be
                    // traced.
                    GlobalTraceWriteLine<string>(globalTraceStack, "setHotKey settingsString: " + settingsString);
                }

                // combineLatest emits nothing until both isPro and HotkeysEnabled have produced a
                // value, so hotkeys stay in their first state until then. The outer
                // DistinctUntilChanged drops repeats that fv maps to the same answer, for example
                // when isPro changes but hotkeys stay disabled.
                IObservable<bool> hotkeysAllowed = Observable.DistinctUntilChanged<bool>(
                    FSharp.Control.Reactive.ObservableModule.map<Tuple<bool, bool>, bool>(new fv(proTool),
                        FSharp.Control.Reactive.ObservableModule.combineLatest<bool, bool>(toolbarViewModel.isPro, settingsViewModel.HotkeysEnabled)));

                // registerHotkey is applied to the tuple first, then to the hotKey subject. The suspension
                // stream is de-duplicated so that repeated suspend signals do not toggle the
                // hotkey again.
                pars.registerHotkey.Invoke(Tuple.Create<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>(
                    new NoKeyUpAction(), clear, hotkeysAllowed,
                    Observable.DistinctUntilChanged<bool>(settingsViewModel.HotkeysTemporailySuspended))).Invoke(hotKey);

                // Unit is represented as null in F#, so null is the normal return here.
                return null;
            }
        }

        // The closures of this block repeat CloseInkWindows/ResetEpicPen (Intialise.DeactivationAndQuitHandlers.cs), the save
        // hooks IsSubscribeMethod, SaveOnNextObserver, SaveOnNextBoolObserver (Intialise.QuitAndSaveHooks.cs) and the activation
        // (Intialise.Activation.cs), which are built; CloseInkWindowAction, HideInkWindowAction and gj lack bodies.
#if REPEATED_RENDERING
        [Serializable]
        internal sealed class CloseInkWindowAction<StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            public InkWindowInfo<StrokeItem, TextItem> w;

            [DebuggerNonUserCode]
            internal CloseInkWindowAction(InkWindowInfo<StrokeItem, TextItem> w)
            {
                this.w = w;
            }
        }

        [Serializable]
        internal sealed class HideInkWindowAction<Key, StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            public InkWindowInfo<StrokeItem, TextItem> w;

            [DebuggerNonUserCode]
            internal HideInkWindowAction(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, InkWindowInfo<StrokeItem, TextItem> w)
            {
                this.pars = pars;
                this.w = w;
            }
        }

        [Serializable]
        internal sealed class MatchesSubscribe : FSharpFunc<MethodInfo, bool>
        {
            [DebuggerNonUserCode]
            internal MatchesSubscribe()
            {
            }

            /// <summary>
            /// Matches by name only, so every Subscribe overload passes this filter.
            /// </summary>
            public override bool Invoke(MethodInfo methodInfo)
            {
                return string.Equals(methodInfo.Name, "Subscribe");
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class SaveSettingsOnNext<Key, StrokeItem, TextItem> : IObserver<object>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Lang systemLang;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsViewModel<Key> settingsViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpOption<LicenceSettings>> currentLicence;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BehaviorSubject<double> toolbarUIScale;

            /// <summary>
            /// Every notification starts a fresh run of op without waiting. Runs that overlap are
            /// not serialised here. The value itself is ignored.
            /// </summary>
            void IObserver<object>.OnNext(object o)
            {
                FSharpAsync<Unit> a = op<Key, StrokeItem, TextItem>(pars, toolbarViewModel, systemLang, settingsViewModel, currentLicence, toolbarUIScale, null);
                // A null cancellation token means the default token, so the run cannot be
                // cancelled from here.
                FSharpAsync.Start(a, null);
            }

            /// <summary>
            /// Errors and completion are ignored. After either one the source sends nothing more,
            /// and op is no longer triggered from this observer.
            /// </summary>
            void IObserver<object>.OnError(Exception e)
            {
            }

            void IObserver<object>.OnCompleted()
            {
            }
        }

        [Serializable]
        [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
        internal sealed class SaveSettingsOnNextBool<Key, StrokeItem, TextItem> : IObserver<bool>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Lang systemLang;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsViewModel<Key> settingsViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpOption<LicenceSettings>> currentLicence;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BehaviorSubject<double> toolbarUIScale;

            /// <summary>
            /// Same as the object observer: every bool, true or false, starts op, and the value is
            /// not inspected.
            /// </summary>
            void IObserver<bool>.OnNext(bool o)
            {
                FSharpAsync<Unit> a = op<Key, StrokeItem, TextItem>(pars, toolbarViewModel, systemLang, settingsViewModel, currentLicence,
                    toolbarUIScale, null);

                FSharpAsync.Start(a, null);
            }

            void IObserver<bool>.OnError(Exception e)
            {
            }

            void IObserver<bool>.OnCompleted()
            {
            }
        }

        [Serializable]
        internal sealed class gd : FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ActivationResult _arg10;

            [DebuggerNonUserCode]
            internal gd(ActivationResult _arg10)
            {
                this._arg10 = _arg10;
            }

            /// <summary>
            /// Ends the async step at once with the stored activation result.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<ActivationResult> ctxt)
            {
                return ctxt.OnSuccess(_arg10);
            }
        }

        [Serializable]
        internal sealed class ge : FSharpFunc<Unit, FSharpAsync<ActivationResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ActivationResult _arg10;

            [DebuggerNonUserCode]
            internal ge(ActivationResult _arg10)
            {
                this._arg10 = _arg10;
            }

            /// <summary>
            /// The continuation after the toolbar step. It ignores the unit result and hands back
            /// the captured activation result.
            /// </summary>
            public override FSharpAsync<ActivationResult> Invoke(Unit _arg11)
            {
                return AsyncPrimitives.MakeAsync<ActivationResult>(new gd(_arg10));
            }
        }

        [Serializable]
        internal sealed class gf : FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<ActivationResult>> binder;

            [DebuggerNonUserCode]
            internal gf(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<ActivationResult>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// Runs computation first, then binder with its unit result. An exception in
            /// computation skips binder.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<ActivationResult> ctxt)
            {
                return AsyncPrimitives.Bind<ActivationResult, Unit>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed class gg<Key, StrokeItem, TextItem> : FSharpFunc<Unit, FSharpAsync<ActivationResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Lang systemLang;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsViewModel<Key> settingsViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpOption<LicenceSettings>> currentLicence;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BehaviorSubject<double> toolbarUIScale;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ActivationResult _arg10;

            [DebuggerNonUserCode]
            internal gg(
                IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars0,
                ToolsViewModel toolbarViewModel0,
                Lang systemLang0, SettingsViewModel<Key> settingsViewModel0,
                FSharpRef<FSharpOption<LicenceSettings>> currentLicence0,
                BehaviorSubject<double> toolbarUIScale0,
                ActivationResult _arg10_0)
            {
                pars = pars0;
                toolbarViewModel = toolbarViewModel0;
                systemLang = systemLang0;
                settingsViewModel = settingsViewModel0;
                currentLicence = currentLicence0;
                toolbarUIScale = toolbarUIScale0;
                _arg10 = _arg10_0;
            }

            /// <summary>
            /// Reopens the toolbar through op, then yields the same ActivationResult that was
            /// captured. Callers receive the activation outcome unchanged, whatever op did.
            /// </summary>
            public override FSharpAsync<ActivationResult> Invoke(Unit unitVar)
            {
                // op is called here, when the step is invoked, not when gg is built. Each
                // invocation creates a new computation.
                FSharpAsync<Unit> computation = op<Key, StrokeItem, TextItem>(pars, toolbarViewModel, systemLang, settingsViewModel, currentLicence,
                    toolbarUIScale, null);
                FSharpFunc<Unit, FSharpAsync<ActivationResult>> binder = new ge(_arg10);

                return AsyncPrimitives.MakeAsync<ActivationResult>(new gf(computation, binder));
            }
        }

        [Serializable]
        internal sealed class gh : FSharpFunc<Unit, FSharpAsync<ActivationResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<ActivationResult> computation2;

            [DebuggerNonUserCode]
            internal gh(FSharpAsync<ActivationResult> computation2)
            {
                this.computation2 = computation2;
            }

            /// <summary>
            /// Returns the same stored computation on every call. Invoking this twice runs that
            /// computation twice.
            /// </summary>
            public override FSharpAsync<ActivationResult> Invoke(Unit unitVar0)
            {
                return computation2;
            }
        }

        [Serializable]
        internal sealed class gi : FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<ActivationResult>> part2;

            [DebuggerNonUserCode]
            internal gi(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ActivationResult>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            /// <summary>
            /// Runs computation1 and then part2 in order. Cancellation and exceptions pass through
            /// the context as Bind handles them.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<ActivationResult> ctxt)
            {
                return AsyncPrimitives.Bind<ActivationResult, Unit>(ctxt, computation1, part2);
            }
        }

        [Serializable]
        internal sealed partial class gj<Key, StrokeItem, TextItem> : FSharpFunc<ActivationResult, FSharpAsync<ActivationResult>>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Lang systemLang;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public SettingsViewModel<Key> settingsViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BehaviorSubject<LicencingStatus> licencingStatus;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpOption<LicenceSettings>> currentLicence;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public BehaviorSubject<double> toolbarUIScale;
            public Tuple<ushort, ushort, ushort, ushort, ushort, ushort> activationCode;

            [DebuggerNonUserCode]
            internal gj(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ToolsViewModel toolbarViewModel, Lang systemLang,
                SettingsViewModel<Key> settingsViewModel, BehaviorSubject<LicencingStatus> licencingStatus,
                FSharpRef<FSharpOption<LicenceSettings>> currentLicence, BehaviorSubject<double> toolbarUIScale,
                Tuple<ushort, ushort, ushort, ushort, ushort, ushort> activationCode)
            {
                this.pars = pars;
                this.toolbarViewModel = toolbarViewModel;
                this.systemLang = systemLang;
                this.settingsViewModel = settingsViewModel;
                this.licencingStatus = licencingStatus;
                this.currentLicence = currentLicence;
                this.toolbarUIScale = toolbarUIScale;
                this.activationCode = activationCode;
            }
        }
#endif
    }
}
