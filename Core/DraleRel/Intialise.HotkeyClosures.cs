using static DraleRel.InkWindow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.IO;

namespace DraleRel
{
    public static partial class Intialise
    {
        // Left out of the build: ScreenshotRequest, PublishScreenshotError, BindScreenshotPublish (screenshot) and
        // RecordWindowEdit, ClearedPageEntry (undo) repeat the screenshot and undo closures (Intialise.cs,
        // Intialise.ScreenshotAndHotkeyClosures.cs); SubscribeWith has no body; the update loop, fl to the end of this
        // block, repeats checkForUpdatesForever (Intialise.UpdateCheckLoop.cs) and lacks ei, fb and fd2 (B2's fd).
#if REPEATED_RENDERING
        /// <summary>
        /// Captures the parameters for a screenshot request so the request can be rebuilt each time
        /// Invoke is called. Each invocation creates a new async.
        /// </summary>
        [Serializable]
        internal sealed class ScreenshotRequest<Key, StrokeItem, TextItem> : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpOption<Rect> tupledArg0;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public bool tupledArg1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ViewModel.SettingsViewModel<Key> tupledArg2;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ViewModel.ToolsViewModel tupledArg3;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ScreenshotRequest(Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, FSharpOption<Rect> tupledArg0, bool tupledArg1, ViewModel.SettingsViewModel<Key> tupledArg2, ViewModel.ToolsViewModel tupledArg3)
            {
                this.pars = pars;
                this.tupledArg0 = tupledArg0;
                this.tupledArg1 = tupledArg1;
                this.tupledArg2 = tupledArg2;
                this.tupledArg3 = tupledArg3;
            }

            /// <summary>
            /// Runs the screenshot computation takeScreenshot with the captured tuple, then passes its result
            /// to PublishScreenshotError. The whole step is wrapped as one async, so nothing runs until the returned
            /// async is started.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<FSharpResult<Unit, string>> computation = this.pars.takeScreenshot.Invoke(Tuple.Create<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>(this.tupledArg0, this.tupledArg1, this.tupledArg2, this.tupledArg3));
                FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> delayedReporting = new Intialise.PublishScreenshotError(this.tupledArg3);
                
                return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)new Intialise.BindScreenshotPublish(computation, delayedReporting));
            }
        }

        [Serializable]
        internal sealed class PublishScreenshotError : FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ViewModel.ToolsViewModel tupledArg3;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal PublishScreenshotError(ViewModel.ToolsViewModel tupledArg3)
            {
                this.tupledArg3 = tupledArg3;
            }

            public override FSharpAsync<Unit> Invoke(FSharpResult<Unit, string> _arg3)
            {
                // Tag 1 is the Error case of FSharpResult. Only errors are published, and Ok
                // completes silently.
                if (_arg3.Tag == 1)
                {
                    string error = _arg3.ErrorValue;
                    // Publish screenshot error
                    this.tupledArg3.ScreenShotError.OnNext(error);

                    // Both branches finish with an empty async. A failed screenshot is reported
                    // but never rethrown, so whatever awaits this async still continues normally.
                    return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
                }

                return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
            }
        }

        [Serializable]
        internal sealed class BindScreenshotPublish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpResult<Unit, string>> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> binder;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindScreenshotPublish(FSharpAsync<FSharpResult<Unit, string>> computation, FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// Sequences computation then binder. The binder sees the Result value, so screenshot
            /// failures arrive as data rather than as exceptions.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, FSharpResult<Unit, string>>(ctxt, this.computation, this.binder);
            }
        }

        /// <summary>
        /// Writes an UndoState into stroke history for one index, merging it with the latest stored
        /// strokes and texts for that index before handing the new map to pa. Both history refs are
        /// shared, so later invocations see what pa stored.
        /// </summary>
        [Serializable]
        internal sealed class RecordWindowEdit<StrokeItem, TextItem> : FSharpFunc<UndoState<StrokeItem, TextItem>, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;

            /// <summary>
            /// The key in the snapshot map that this closure reads and writes. Every call on this
            /// instance touches only this slot.
            /// </summary>
            public int index;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RecordWindowEdit(FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory, FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead, int index)
            {
                this.strokeHistory = strokeHistory;
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
                this.index = index;
            }

            public override Unit Invoke(UndoState<StrokeItem, TextItem> undoState)
            {
                // Picks the newest snapshot map from the head of the plus-head history. If that
                // list is empty (TailOrNull is null only on the empty list), an empty map is used
                // so the lookup below still works.
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> m = this.strokeHistoryPlusHead.contents.TailOrNull == null ? MapModule.OfList<int, Tuple<StrokeItem[], TextItem[]>>(FSharpList<Tuple<int, Tuple<StrokeItem[], TextItem[]>>>.Empty) : this.strokeHistoryPlusHead.contents.HeadOrDefault;

                // A slot that has never been written reads as empty strokes and empty texts, so a
                // partial undo state for a new index still yields a complete pair.
                StrokeItem[] strokes = m.ContainsKey(index) ? m[index].Item1 : new StrokeItem[0];
                TextItem[] texts = m.ContainsKey(index) ? m[index].Item2 : new TextItem[0];

                Tuple<StrokeItem[], TextItem[]> tuple1;
                
                UndoState<StrokeItem, TextItem> undoState1 = undoState;
                UndoState<StrokeItem, TextItem>.Stroke stroke;
                Tuple<StrokeItem[], TextItem[]> tuple;
                // Each undo kind replaces only its own half. Text keeps the current strokes for
                // this index, Stroke keeps the current texts, and Composit replaces both. The
                // untouched half comes from the newest snapshot, not from the state passed in.
                if (undoState1 is UndoState<StrokeItem, TextItem>.Text)
                {
                    UndoState<StrokeItem, TextItem>.Text text = (UndoState<StrokeItem, TextItem>.Text)undoState;

                    tuple = Tuple.Create<StrokeItem[], TextItem[]>(strokes, text.item);
                }
                else
                {
                    if (undoState1 is UndoState<StrokeItem, TextItem>.Composit)
                    {
                        UndoState<StrokeItem, TextItem>.Composit composit = (UndoState<StrokeItem, TextItem>.Composit)undoState;

                        tuple = Tuple.Create<StrokeItem[], TextItem[]>(composit.item1, composit.item2);
                    }
                    else
                    {
                        stroke = (UndoState<StrokeItem, TextItem>.Stroke)undoState;
                        tuple = Tuple.Create<StrokeItem[], TextItem[]>(stroke.item, texts);
                    }
                }
                tuple1 = tuple;
                
                TextItem[] r = tuple1.Item2;
                StrokeItem[] s = tuple1.Item1;
                
                FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> mutable_strokeHistory = this.strokeHistory;
                FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> mutable_strokeHistoryPlusHead = this.strokeHistoryPlusHead;
                Tuple<StrokeItem[], TextItem[]> tuple2 = Tuple.Create<StrokeItem[], TextItem[]>(s, r);
                
                // Map.Add returns a new map and overwrites any existing entry for this index.
                // Earlier snapshots in the history lists therefore stay unchanged, and pa receives
                // a new snapshot that differs only at this index.
                Intialise.pa<StrokeItem, TextItem>(mutable_strokeHistory, mutable_strokeHistoryPlusHead, m.Add(index, tuple2));
                
                // Unit is represented as null, so returning null is the unit result.
                return null;
                
            }
        }

        [Serializable]
        internal sealed class SubscribeWith<T> : FSharpFunc<IObservable<T>, IDisposable>
        {
            /// <summary>
            /// The callback stored for subscribing to an observable. No Invoke is defined in this
            /// class.
            /// </summary>
            public FSharpFunc<T, Unit> func;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SubscribeWith(FSharpFunc<T, Unit> func)
            {
                this.func = func;
            }
        }

        [Serializable]
        internal sealed class ClearedPageEntry<StrokeItem, TextItem> : OptimizedClosures.FSharpFunc<int, Tuple<StrokeItem[], TextItem[]>, Tuple<StrokeItem[], TextItem[]>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal ClearedPageEntry()
            {
            }

            /// <summary>
            /// Ignores both the index and the existing pair and always yields an empty stroke array
            /// and an empty text array. Used wherever a slot should be cleared.
            /// </summary>
            public override Tuple<StrokeItem[], TextItem[]> Invoke(int index, Tuple<StrokeItem[], TextItem[]> _arg4)
            {
                return Tuple.Create<StrokeItem[], TextItem[]>(new StrokeItem[0], new TextItem[0]);
            }
        }

        [Serializable]
        internal sealed class fl<Key, StrokeItem, TextItem> : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;

            public ViewModel.ToolsViewModel toolbarViewModel;

            public ViewModel.SettingsViewModel<Key> settingsViewModel;

            public FSharpRef<string> mainWebsite;

            public FSharpRef<string> latestVersion;

            public FSharpRef<string> latestVersionDownload;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal fl(Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, FSharpRef<string> mainWebsite, FSharpRef<string> latestVersion, FSharpRef<string> latestVersionDownload)
            {
                this.pars = pars;
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.mainWebsite = mainWebsite;
                this.latestVersion = latestVersion;
                this.latestVersionDownload = latestVersionDownload;
            }

            /// <summary>
            /// Repeats the body while the condition from ei holds. The body is wrapped in Delay so
            /// that a fresh iteration async is built each time round.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                return ExtraTopLevelOperators.DefaultAsyncBuilder.While((FSharpFunc<Unit, bool>)
                    new Intialise.ei(),
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)
                    new fk<Key, StrokeItem, TextItem>(this.pars, this.toolbarViewModel, this.settingsViewModel, this.mainWebsite, this.latestVersion, this.latestVersionDownload)));
            }
        }

        [Serializable]
        internal sealed class fk<Key, StrokeItem, TextItem> : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;

            public ViewModel.ToolsViewModel toolbarViewModel;

            public ViewModel.SettingsViewModel<Key> settingsViewModel;

            public FSharpRef<string> mainWebsite;

            public FSharpRef<string> latestVersion;

            public FSharpRef<string> latestVersionDownload;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal fk(Intialise.IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, FSharpRef<string> mainWebsite, FSharpRef<string> latestVersion, FSharpRef<string> latestVersionDownload)
            {
                this.pars = pars;
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.mainWebsite = mainWebsite;
                this.latestVersion = latestVersion;
                this.latestVersionDownload = latestVersionDownload;
            }

            /// <summary>
            /// One loop iteration: the update check built by fb (wrapped by fd2), then the 24-hour
            /// wait. The wait is bound after the check, so the first check runs at once and each
            /// later one starts a day after the previous one finished.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> computation;

                FSharpAsync<Unit> computation1 = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)new fb<Key, StrokeItem, TextItem>(this.pars, this.toolbarViewModel, this.settingsViewModel, this.mainWebsite, this.latestVersion, this.latestVersionDownload));
                
                computation = AsyncPrimitives.MakeAsync<Unit>(new fd2(computation1));
                
                FSharpFunc<Unit, FSharpAsync<Unit>> part2 =
                    new DailyWait(ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>((FSharpFunc<Unit, FSharpAsync<Unit>>)
                    new SleepOneDay()));
                    return AsyncPrimitives.MakeAsync<Unit>(new fj(computation, part2));
            }
        }

        [Serializable]
        internal sealed class fj : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation1;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> part2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal fj(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<Unit>> part2)
            {
                this.computation1 = computation1;
                this.part2 = part2;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation1, this.part2);
            }
        }

        [Serializable]
        internal sealed class DailyWait : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation2;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal DailyWait(FSharpAsync<Unit> computation2)
            {
                this.computation2 = computation2;
            }

            /// <summary>
            /// Returns the same pre-built delayed computation every time. Because it is delayed,
            /// each bind still starts a fresh sleep.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar0)
            {
                return this.computation2;
            }
        }

        [Serializable]
        internal sealed class SleepOneDay : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SleepOneDay()
            {
            }

            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                FSharpAsync<Unit> computation;
                
                // 24 hours is 86,400,000 ms, which fits in the int that Sleep takes. The cast
                // would overflow for spans above about 24.8 days.
                TimeSpan timeSpan = TimeSpan.FromHours(24);
                computation = FSharpAsync.Sleep((int)timeSpan.TotalMilliseconds);
                
                FSharpFunc<Unit, FSharpAsync<Unit>> binder = (FSharpFunc<Unit, FSharpAsync<Unit>>)
                    new FinishAfterSleep();
                return AsyncPrimitives.MakeAsync<Unit>(new BindSleepToFinish(computation, binder));
            }
        }

        [Serializable]
        internal sealed class FinishAfterSleep : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal FinishAfterSleep()
            {
            }

            /// <summary>
            /// Continues with an async that completes immediately, so the iteration ends right
            /// after the sleep.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit _arg17)
            {
                return AsyncPrimitives.MakeAsync<Unit>((FSharpFunc<AsyncActivation<Unit>, AsyncReturn>)
                    new CompleteUnit());
            }
        }

        [Serializable]
        internal sealed class BindSleepToFinish : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpAsync<Unit> computation;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal BindSleepToFinish(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                return AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
            }
        }

        [Serializable]
        internal sealed class CompleteUnit : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal CompleteUnit()
            {
            }

            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
            {
                // Completes the async with unit and no further work.
                return ctxt.OnSuccess((Unit)null);
            }
        }

#endif

        [Serializable]
        internal sealed class RunHotkeyAction<Key> : FSharpFunc<Unit, Unit>
        {
            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ViewModel.ToolsViewModel toolbarViewModel;

            [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
            public ViewModel.SettingsViewModel<Key> settingsViewModel;

            /// <summary>
            /// Passed through to ShowToolbarAfterHotkey unchanged. This closure itself never branches on it.
            /// </summary>
            public bool requireToolbarVisible;

            public FSharpFunc<Unit, Unit> downFunc;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal RunHotkeyAction(ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, bool requireToolbarVisible, FSharpFunc<Unit, Unit> downFunc)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.requireToolbarVisible = requireToolbarVisible;
                this.downFunc = downFunc;
            }

            /// <summary>
            /// Runs the wrapped action first and only then calls ShowToolbarAfterHotkey with its result. That order
            /// means the toolbar check sees the state after the action, not before it.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                Unit downResult = this.downFunc.Invoke(x);
                Intialise.ShowToolbarAfterHotkey<Key>(this.toolbarViewModel, this.settingsViewModel, this.requireToolbarVisible, downResult);
                return null;
            }
        }

        [Serializable]
        internal sealed class KeyToString<Key> : FSharpFunc<Key, string>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal KeyToString()
            {
            }

            /// <summary>
            /// Turns a key into text with the key type's own ToString. A null reference-type key
            /// would throw here.
            /// </summary>
            public override string Invoke(Key key)
            {
                return key.ToString();
            }
        }

        [Serializable]
        internal sealed class NoKeyUpAction : FSharpFunc<Unit, Unit>
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal NoKeyUpAction()
            {
            }

            /// <summary>
            /// A do-nothing action that returns unit. It can be used where a callback is required
            /// but no work is wanted.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed partial class fv : FSharpFunc<Tuple<bool, bool>, bool>
        {
            public bool proTool;

            [global::System.Diagnostics.DebuggerNonUserCode]
            internal fv(bool proTool)
            {
                this.proTool = proTool;
            }
        }
    }
}
