using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static ViewModel;

namespace DraleRel
{
    public static partial class Intialise
    {
        internal sealed partial class BindSaveToQuit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            internal BindSaveToQuit(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Runs computation, then passes its unit result to binder within the same async
                // activation.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed class SaveThenQuit : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ToolsViewModel toolbarViewModel;

            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            internal SaveThenQuit(ToolsViewModel toolbarViewModel, FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings, FSharpAsyncBuilder builder)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.saveSettings = saveSettings;
                this.builder = builder;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The save runs to completion before the quit (QuitEpicPen) is bound and runs.
                FSharpAsync<Unit> saving = saveSettings.Invoke(null);
                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = QuitEpicPen(toolbarViewModel);
                FSharpFunc<AsyncActivation<Unit>, AsyncReturn> bound = new Intialise.BindSaveToQuit(saving, continuation);
                return AsyncPrimitives.MakeAsync(bound);
            }
        }

        [Serializable]
        internal sealed class BindSwitchToSave : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            internal BindSwitchToSave(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Same bind shape as BindSaveToQuit, used to chain the context switch to the save step.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed class SwitchContextThenSave : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ToolsViewModel toolbarViewModel;

            public SynchronizationContext context;

            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            internal SwitchContextThenSave(ToolsViewModel toolbarViewModel, SynchronizationContext context, FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings, FSharpAsyncBuilder builder)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.context = context;
                this.saveSettings = saveSettings;
                this.builder = builder;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The save runs on the captured context, usually the interface thread, since
                // settings may be read from UI-bound objects; a null context here would fail when
                // the switch runs.
                FSharpAsync<Unit> switching = FSharpAsync.SwitchToContext(context);
                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new Intialise.SaveThenQuit(toolbarViewModel, saveSettings, builder);
                FSharpFunc<AsyncActivation<Unit>, AsyncReturn> bound = new Intialise.BindSwitchToSave(switching, continuation);
                return AsyncPrimitives.MakeAsync(bound);
            }
        }

        [Serializable]
        internal sealed class BindDelayToSwitch : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            internal BindDelayToSwitch(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Same bind shape as BindSaveToQuit, used to chain the delay to the context-switch step.
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
            }
        }

        [Serializable]
        internal sealed class DelayThenSave : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public ToolsViewModel toolbarViewModel;

            public SynchronizationContext context;

            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            internal DelayThenSave(ToolsViewModel toolbarViewModel, SynchronizationContext context, FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings, FSharpAsyncBuilder builder)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.context = context;
                this.saveSettings = saveSettings;
                this.builder = builder;
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                // The short pause gives AboutToQuit subscribers a moment to run before the save
                // starts; it is a delay, not a guarantee.
                FSharpAsync<Unit> delay = FSharpAsync.Sleep(20);
                FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new Intialise.SwitchContextThenSave(toolbarViewModel, context, saveSettings, builder);
                FSharpFunc<AsyncActivation<Unit>, AsyncReturn> bound = new Intialise.BindDelayToSwitch(delay, continuation);
                return AsyncPrimitives.MakeAsync(bound);
            }
        }

        [Serializable]
        internal sealed class StartQuitSequence : FSharpFunc<Unit, Unit>
        {
            public ToolsViewModel toolbarViewModel;

            public SynchronizationContext context;

            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            internal StartQuitSequence(ToolsViewModel toolbarViewModel, SynchronizationContext context, FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.context = context;
                this.saveSettings = saveSettings;
            }

            /// <summary>
            /// Quit sequence: notify AboutToQuit synchronously first, then start the async chain of
            /// a 20 ms sleep, a switch to the captured context and a settings save. This method
            /// returns before the save finishes.
            /// </summary>
            public override Unit Invoke(Unit unitVar)
            {
                // The signal is sent before any async work, so listeners react while the interface
                // is still fully live.
                toolbarViewModel.AboutToQuit.OnNext(null);
                FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                FSharpAsync<Unit> computation = builder.Delay<Unit>(new Intialise.DelayThenSave(toolbarViewModel, context, saveSettings, builder));
                // Fire and forget: failures in the chain are not observed by the caller.
                FSharpAsync.Start(computation, null);
                return null;
            }
        }

        [Serializable]
        internal sealed class IgnoreColour : FSharpFunc<Color, Unit>
        {
            internal IgnoreColour()
            {
            }

            public override Unit Invoke(Color color)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed class SaveOnColour : FSharpFunc<Color, FSharpAsync<Unit>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Color, Unit> func1;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> func2;

            internal SaveOnColour(FSharpFunc<Color, Unit> func1, FSharpFunc<Unit, FSharpAsync<Unit>> func2)
            {
                this.func1 = func1;
                this.func2 = func2;
            }

            public override FSharpAsync<Unit> Invoke(Color x)
            {
                // Applies func1 and passes its result to func2; here the colour is discarded and
                // only the save is started.
                return func2.Invoke(func1.Invoke(x));
            }
        }

        [Serializable]
        internal sealed class StartInBackground : FSharpFunc<FSharpAsync<Unit>, Unit>
        {
            internal StartInBackground()
            {
            }

            public override Unit Invoke(FSharpAsync<Unit> computation)
            {
                // Starts on the thread pool with no cancellation token; exceptions are not
                // returned to the caller.
                FSharpAsync.Start(computation, null);
                return null;
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed class ColourSaver
        {
            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            public ColourSaver(FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
            {
                this.saveSettings = saveSettings;
            }

            /// <summary>
            /// Every colour change starts an independent save, so rapid changes can leave several
            /// saves running at once.
            /// </summary>
            internal void Invoke(Color color)
            {
                FSharpFunc<Color, Unit> ignoreColor = new Intialise.IgnoreColour();
                FSharpFunc<Color, FSharpAsync<Unit>> saveOnColor = new Intialise.SaveOnColour(ignoreColor, saveSettings);
                FSharpFunc<FSharpAsync<Unit>, Unit> start = new Intialise.StartInBackground();
                start.Invoke(saveOnColor.Invoke(color));
            }
        }

        [Serializable]
        internal sealed class IsSubscribeMethod : FSharpFunc<MethodInfo, bool>
        {
            internal IsSubscribeMethod()
            {
            }

            public override bool Invoke(MethodInfo methodInfo)
            {
                // Ordinal, case-sensitive name match.
                return string.Equals(methodInfo.Name, "Subscribe");
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class SaveOnNextObserver : IObserver<object>
        {
            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            public SaveOnNextObserver(FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
            {
                this.saveSettings = saveSettings;
            }

            /// <summary>
            /// Any emitted value triggers a fresh, unawaited save; errors and completion from the
            /// source are ignored.
            /// </summary>
            void IObserver<object>.OnNext(object o)
            {
                FSharpAsync<Unit> saving = saveSettings.Invoke(null);
                FSharpAsync.Start(saving, null);
            }

            void IObserver<object>.OnError(Exception e)
            {
            }

            void IObserver<object>.OnCompleted()
            {
            }
        }

        [CompilationMapping(SourceConstructFlags.Closure)]
        [Serializable]
        internal sealed partial class SaveOnNextBoolObserver : IObserver<bool>
        {
            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            public SaveOnNextBoolObserver(FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
            {
                this.saveSettings = saveSettings;
            }

            /// <summary>
            /// Same as the object observer, for sources whose Subscribe expects
            /// IObserver&lt;bool&gt;.
            /// </summary>
            void IObserver<bool>.OnNext(bool o)
            {
                FSharpAsync<Unit> saving = saveSettings.Invoke(null);
                FSharpAsync.Start(saving, null);
            }

            void IObserver<bool>.OnError(Exception e)
            {
            }

            void IObserver<bool>.OnCompleted()
            {
            }
        }

        [Serializable]
        internal sealed class SaveOnSettingChange<Key> : FSharpFunc<PropertyInfo, Unit>
        {
            public SettingsViewModel<Key> settingsViewModel;

            public FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings;

            internal SaveOnSettingChange(SettingsViewModel<Key> settingsViewModel, FSharpFunc<Unit, FSharpAsync<Unit>> saveSettings)
            {
                this.settingsViewModel = settingsViewModel;
                this.saveSettings = saveSettings;
            }

            /// <summary>
            /// Hooks a save onto a settings property whose value exposes a public Subscribe method;
            /// properties without one are skipped.
            /// </summary>
            public override Unit Invoke(PropertyInfo propInfo)
            {
                // A null property value throws here on GetType, and the exception propagates to
                // whoever iterates the properties.
                object value = propInfo.GetValue(settingsViewModel);
                MethodInfo[] methods = value.GetType().GetMethods();
                // TryFind returns the first match in GetMethods order, so when a type has several
                // Subscribe overloads, which one is chosen depends on reflection order.
                FSharpOption<MethodInfo> foundSubscribe = ArrayModule.TryFind<MethodInfo>(new Intialise.IsSubscribeMethod(), methods);
                if (foundSubscribe != null)
                {
                    MethodInfo subscribe = foundSubscribe.Value;
                    object objectObserver = new Intialise.SaveOnNextObserver(this.saveSettings);
                    object boolObserver = new Intialise.SaveOnNextBoolObserver(this.saveSettings);
                    // Assumes the first parameter of the first method named "Subscribe" is a
                    // generic type such as IObserver<T>; GenericTypeArguments[0] throws if it is
                    // not generic.
                    ParameterInfo observerParameter = subscribe.GetParameters()[0];
                    Type itemType = observerParameter.ParameterType.GenericTypeArguments[0];
                    // Only an item type of exactly bool gets the IObserver<bool> wrapper; every
                    // other item type gets the IObserver<object> one, so a property whose
                    // Subscribe takes any other element type will fail at Invoke with an argument
                    // mismatch.
                    object observer = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Type>(itemType, typeof(bool)) ? boolObserver : objectObserver;
                    object[] arguments = new object[]
                    {
                        observer
                    };
                    subscribe.Invoke(value, arguments);
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class fk : FSharpFunc<string, ushort>
        {
            internal fk()
            {
            }

            public override ushort Invoke(string ui)
            {
                // HexNumber accepts surrounding whitespace but no "0x" prefix; an empty part or a
                // value above FFFF throws, and the caller maps that to None.
                return ushort.Parse(ui, NumberStyles.HexNumber);
            }
        }

        [Serializable]
        internal sealed class fl : FSharpFunc<string, FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>>
        {
            internal fl()
            {
            }

            public override FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>> Invoke(string str)
            {
                FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>> result;
                try
                {
                    ushort[] tUInt16;
                    string[] tChar = str.Split(new char[]
                    {
                        '-'
                    });
                    FSharpFunc<string, ushort> fk = new Intialise.fk();
                    string[] array = tChar;
                    if (array == null)
                    {
                        throw new ArgumentNullException("array");
                    }
                    ushort[] array2 = new ushort[array.Length];
                    for (int i = 0; i < array2.Length; i++)
                    {
                        array2[i] = fk.Invoke(array[i]);
                    }
                    tUInt16 = array2;
                    // Exactly six parts are read: fewer than six throws IndexOutOfRange, which the
                    // catch turns into None, while extra parts after the sixth are silently
                    // ignored. For example "1A-FF-0-10-ffff-2" gives (26, 255, 0, 16, 65535, 2).
                    Tuple<ushort, ushort, ushort, ushort, ushort, ushort> tUInt17 = new Tuple<ushort, ushort, ushort, ushort, ushort, ushort>(tUInt16[0], tUInt16[1], tUInt16[2], tUInt16[3], tUInt16[4], tUInt16[5]);
                    Tuple<ushort, ushort, ushort, ushort, ushort, ushort> tUInt18 = tUInt17;
                    result = new FSharpOption<Tuple<ushort, ushort, ushort, ushort, ushort, ushort>>(tUInt18);
                }
                catch (Exception ex)
                {
                    // Any parse failure, including a null input string, yields None; the exception
                    // is unwrapped but never used.
                    object obj = ex is RuntimeWrappedException ? (ex as RuntimeWrappedException).WrappedException : ex;
                    Exception exception = (Exception)obj;
                    result = null;
                }
                return result;
            }
        }

        // fm, fn and fo (the end of an activation) repeat ActivateFirstTime (Intialise.Activation.cs), which is
        // built; fo lacks its body.
#if REPEATED_RENDERING
        [Serializable]
        internal sealed class fm : FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public ActivationResult value;

            internal fm(ActivationResult value)
            {
                this.value = value;
            }

            public override AsyncReturn Invoke(AsyncActivation<ActivationResult> ctxt)
            {
                ActivationResult value = this.value;
                // Completes immediately with the stored value; no scheduling or cancellation check
                // happens.
                return ctxt.OnSuccess(value);
            }
        }

        [Serializable]
        internal sealed class fn : FSharpFunc<Unit, FSharpAsync<ActivationResult>>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            public ActivationResult result;

            internal fn(FSharpAsyncBuilder builder, ActivationResult result)
            {
                this.builder = builder;
                this.result = result;
            }

            public override FSharpAsync<ActivationResult> Invoke(Unit unitVar)
            {
                ActivationResult result = this.result;
                // Wraps an already finished result so it can be returned from async code without
                // further work.
                FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn> fm = new Intialise.fm(result);
                return AsyncPrimitives.MakeAsync(fm);
            }
        }

        [Serializable]
        internal sealed partial class fo : FSharpFunc<AsyncActivation<ActivationResult>, AsyncReturn>
        {
            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<ActivationResult>> binder;
        }
#endif
    }
}
