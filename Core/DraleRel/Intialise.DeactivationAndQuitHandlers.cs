/*
 * Builds deactivation, ink-window and licence-status handlers as F# functions that close over
 * shared view-model state and do nothing until invoked. They read shared references, such as the
 * current ink-window list, when they run rather than when they are built. Content reset saves the
 * visible window's ink and text before hiding the other windows.
 */
using Licensing;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static Settings;
using System;
using System.Reactive.Subjects;
using static ViewModel;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;

namespace DraleRel
{
    public static partial class Intialise
    {
        /// <summary>
        /// The async is wrapped in Delay, so Deactivating is published each time the async is
        /// started, not when the function is called. The activator's deactivation result is passed
        /// to AfterDeactivation, which receives the same subject, licence reference and builder.
        /// </summary>
        public static FSharpFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>> CheckDeactivationAuth<Key>(SettingsViewModel<Key> settingsViewModel, BehaviorSubject<LicencingStatus> licencingStatus, FSharpRef<FSharpOption<LicenceSettings>> currentLicence, Licensing.Activator activator) {
            FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
            return FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>(unitVar0 => builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpResult<Unit, DeactivationFailure>>>(unitVar => {
                settingsViewModel.DeactivationState.OnNext(DeactivationState.Deactivating);
                return builder.Bind(activator.AsyncDeactivateProductMachine.Invoke(null), AfterDeactivation(settingsViewModel, licencingStatus, currentLicence, builder));
            })));
        }
        public static FSharpFunc<Unit, Unit> CloseInkWindows<StrokeItem, TextItem>(FSharpRef<FSharpList<InkWindow.InkWindowInfo<StrokeItem, TextItem>>> currentInkWindows) {
            return FuncConvert.FromFunc<Unit, Unit>(unitVar0 => {
                // Each window is closed through its own invoke function. The list is read from the
                // reference when the handler runs, so windows added after construction are
                // included.
                ListModule.Iterate(FuncConvert.FromFunc<InkWindow.InkWindowInfo<StrokeItem, TextItem>, Unit>(window => window.invoke.Invoke(window.close)), currentInkWindows.Value);
                return null;
            });
        }
        public static FSharpFunc<LicencingStatus, Unit> PublishLicencingStatus(BehaviorSubject<LicencingStatus> licencingStatus) {
            return FuncConvert.FromFunc<LicencingStatus, Unit>(status => {
                // A BehaviorSubject keeps this as its latest value, so later subscribers also
                // receive it.
                licencingStatus.OnNext(status);
                return null;
            });
        }
        public static FSharpFunc<Unit, Unit> ResetEpicPen<Key, StrokeItem, TextItem>(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, SettingsViewModel<Key> settingsViewModel, string inkFileName, string textFileName, FSharpRef<FSharpList<InkWindow.InkWindowInfo<StrokeItem, TextItem>>> currentInkWindows) {
            return FuncConvert.FromFunc<Unit, Unit>(unitVar0 => {
                if (settingsViewModel.RememberContentWhenClosed.Value) {
                    // Find returns the first window with ink visible and throws
                    // KeyNotFoundException when none has it.
                    InkWindow.InkWindowInfo<StrokeItem, TextItem> current = ListModule.Find(FuncConvert.FromFunc<InkWindow.InkWindowInfo<StrokeItem, TextItem>, bool>(w => w.inkVisible), currentInkWindows.Value);
                    FSharpAsync<Unit> strokeSavingTask = pars.persistence.writeFileAsync.Invoke(new Tuple<FSharpOption<string>, string, byte[]>(null, inkFileName, pars.getDrawnAsBytes.Invoke(current.ink.Invoke(null))));
                    // Each write runs to completion before the next starts. The null first tuple
                    // element is the F# None option.
                    FSharpAsync.RunSynchronously(strokeSavingTask, null, null);
                    FSharpAsync<Unit> textSavingTask = pars.persistence.writeFileAsync.Invoke(new Tuple<FSharpOption<string>, string, byte[]>(null, textFileName, pars.getTextAsBytes.Invoke(current.text.Invoke(null))));
                    FSharpAsync.RunSynchronously(textSavingTask, null, null);
                    FSharpList<InkWindow.InkWindowInfo<StrokeItem, TextItem>> windowsToDestroy = ListModule.Filter(FuncConvert.FromFunc<InkWindow.InkWindowInfo<StrokeItem, TextItem>, bool>(w => !w.inkVisible), currentInkWindows.Value);
                    // The other windows are made ink-invisible through their own invoke functions,
                    // and only after both files are written.
                    ListModule.Iterate(FuncConvert.FromFunc<InkWindow.InkWindowInfo<StrokeItem, TextItem>, Unit>(window => window.invoke.Invoke(FuncConvert.FromAction(() => FSharpFunc<InkWindow.InkWindowInfo<StrokeItem, TextItem>, bool>.InvokeFast(pars.setInkVisible, window, false)))), windowsToDestroy);
                }
                return null;
            });
        }
    }
}
