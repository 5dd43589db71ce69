using static DraleRel.InkWindow;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using static DraleRel.Core;


namespace DraleRel
{
    public static partial class Intialise
    {
        internal sealed partial class RecordPageEdit<StrokeItem, TextItem> : OptimizedClosures.FSharpFunc<int, UndoState<StrokeItem, TextItem>, Unit>
        {
            /// <summary>
            /// Records one edit to page index as a new snapshot of all pages and pushes it through
            /// addMapToUndoStack.
            /// </summary>
            public override Unit Invoke(int index, UndoState<StrokeItem, TextItem> undoState)
            {
                FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> history = strokeHistoryPlusHead.contents;
                // F# lists mark the empty list with a null tail. An empty history therefore yields
                // an empty map instead of reading the head of an empty list.
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> map = !(history.TailOrNull == null) ? history.HeadOrDefault : MapModule.OfList(FSharpList<Tuple<int, Tuple<StrokeItem[], TextItem[]>>>.Empty);
                // A page with no entry yet starts from empty stroke and text arrays, so the first
                // edit on a new page records against nothing.
                StrokeItem[] strokes = map.ContainsKey(index) ? map[index].Item1 : new StrokeItem[0];
                TextItem[] texts = map.ContainsKey(index) ? map[index].Item2 : new TextItem[0];
                Tuple<StrokeItem[], TextItem[]> entry;
                // Each case replaces only its own part of the page entry. Text keeps the page's
                // current strokes, Stroke keeps its current texts, and Composit replaces both.
                if (undoState is UndoState<StrokeItem, TextItem>.Text)
                {
                    TextItem[] editedTexts = ((UndoState<StrokeItem, TextItem>.Text)undoState).item;
                    entry = new Tuple<StrokeItem[], TextItem[]>(strokes, editedTexts);
                }
                else
                {
                    // A state that is neither Text nor Composit is cast to Stroke, so Stroke must
                    // be the only remaining case.
                    if (!(undoState is UndoState<StrokeItem, TextItem>.Composit))
                    {
                        entry = new Tuple<StrokeItem[], TextItem[]>(((UndoState<StrokeItem, TextItem>.Stroke)undoState).item, texts);
                    }
                    else
                    {
                        UndoState<StrokeItem, TextItem>.Composit composit = (UndoState<StrokeItem, TextItem>.Composit)undoState;
                        StrokeItem[] editedStrokes = composit.item1;
                        TextItem[] editedTexts = composit.item2;
                        entry = new Tuple<StrokeItem[], TextItem[]>(editedStrokes, editedTexts);
                    }
                }

                StrokeItem[] newStrokes = entry.Item1;
                TextItem[] newTexts = entry.Item2;
                // MapModule.Add returns a new map and replaces any entry already stored under
                // index. The current head map is left unchanged, so earlier undo states stay
                // intact. Example: a head of {2: (s, t)} with a Text t2 on page 2 pushes {2: (s,
                // t2)}.
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> updatedMap = MapModule.Add(index, new Tuple<StrokeItem[], TextItem[]>(newStrokes, newTexts), map);
                return addMapToUndoStack.Invoke(updatedMap);
            }
        }

        [Serializable]
        internal sealed class PageEntryOrEmpty<StrokeItem, TextItem> : OptimizedClosures.FSharpFunc<int, FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>, Tuple<StrokeItem[], TextItem[]>>
        {
            [DebuggerNonUserCode]
            internal PageEntryOrEmpty()
            {
            }

            /// <summary>
            /// Looks up a page's strokes and texts, giving two empty arrays when the page has no
            /// entry, never null.
            /// </summary>
            public override Tuple<StrokeItem[], TextItem[]> Invoke(int index, FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> map) => 
                map.ContainsKey(index) ? 
                    map[index] : 
                    new Tuple<StrokeItem[], TextItem[]>(new StrokeItem[0], new TextItem[0]);
        }

        [Serializable]
        internal sealed class ReportScreenshotError : FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            [DebuggerNonUserCode]
            internal ReportScreenshotError(ViewModel.ToolsViewModel toolbarViewModel, FSharpAsyncBuilder builder)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.builder = builder;
            }

            /// <summary>
            /// Continuation run after the screenshot computation completes. It always ends with an
            /// empty async, so an error never becomes an exception here.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(FSharpResult<Unit, string> result)
            {
                // FSharpResult uses tag 0 for Ok and tag 1 for Error. Only errors are forwarded to
                // ScreenShotError, and an Ok result finishes with no further action.
                if (result.Tag != 1)
                {
                    return builder.Zero();
                }
                else
                {
                    string error = result.ErrorValue;
                    toolbarViewModel.ScreenShotError.OnNext(error);
                    return builder.Zero();
                }
            }
        }

        [Serializable]
        internal sealed class BindScreenshotResult : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsync<FSharpResult<Unit, string>> computation;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> binder;

            [DebuggerNonUserCode]
            internal BindScreenshotResult(FSharpAsync<FSharpResult<Unit, string>> computation, FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> binder)
            {
                this.computation = computation;
                this.binder = binder;
            }

            /// <summary>
            /// Runs computation and then passes its result to binder; this is the expansion of a
            /// let! binding.
            /// </summary>
            public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt) => AsyncPrimitives.Bind(ctxt, computation, binder);
        }

        [Serializable]
        internal sealed class RunScreenshot<Key, StrokeItem, TextItem> : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            public ViewModel.ToolsViewModel toolbarViewModel;
            public ViewModel.SettingsViewModel<Key> settingsViewModel;
            public FSharpOption<Rect> rect;
            public bool toClipboard;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpAsyncBuilder builder;

            [DebuggerNonUserCode]
            internal RunScreenshot(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, 
                FSharpOption<Rect> rect, bool toClipboard, FSharpAsyncBuilder builder)
            {
                this.pars = pars;
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.rect = rect;
                this.toClipboard = toClipboard;
                this.builder = builder;
            }

            /// <summary>
            /// Body of the delayed async. Because it is wrapped in Delay, pars.takeScreenshot is called only
            /// when the async starts, not when StartScreenshot builds it.
            /// </summary>
            public override FSharpAsync<Unit> Invoke(Unit unitVar)
            {
                Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel> arg = new Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>(rect, toClipboard, settingsViewModel, toolbarViewModel);
                FSharpAsync<FSharpResult<Unit, string>> computation = pars.takeScreenshot.Invoke(arg);
                FSharpFunc<FSharpResult<Unit, string>, FSharpAsync<Unit>> reportError = new ReportScreenshotError(toolbarViewModel, builder);
                return AsyncPrimitives.MakeAsync<Unit>(new BindScreenshotResult(computation, reportError));
            }
        }

        [Serializable]
        internal sealed class StartScreenshot<Key, StrokeItem, TextItem> : FSharpFunc<Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>, Unit>
        {
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;

            [DebuggerNonUserCode]
            internal StartScreenshot(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars)
            {
                this.pars = pars;
            }

            public override Unit Invoke(Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel> request)
            {
                FSharpOption<Rect> rect = request.Item1;
                bool toClipboard = request.Item2;
                ViewModel.SettingsViewModel<Key> settingsViewModel = request.Item3;
                ViewModel.ToolsViewModel toolbarViewModel = request.Item4;
                FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
                // FSharpAsync.Start queues the work and returns at once, so callers do not wait
                // for the screenshot. A null cancellation token is F# None, meaning the default
                // token.
                FSharpAsync<Unit> computation = builder.Delay<Unit>(new RunScreenshot<Key, StrokeItem, TextItem>(pars, toolbarViewModel, settingsViewModel, rect, toClipboard, builder));
                FSharpAsync.Start(computation, null);
                // F# represents the unit value as null, so every Unit return of null in these
                // closures is the normal unit result.
                return null;
            }
        }

        [Serializable]
        internal sealed class TakeScreenshotOrPickRegion<Key> : FSharpFunc<Unit, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;
            public ViewModel.SettingsViewModel<Key> settingsViewModel;
            public FSharpFunc<Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>, Unit> takeScreenShotInternal;

            [DebuggerNonUserCode]
            internal TakeScreenshotOrPickRegion(ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, FSharpFunc<Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>, Unit> takeScreenShotInternal)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.takeScreenShotInternal = takeScreenShotInternal;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // In region mode no capture happens here. The brush switches to Screenshot mode
                // and the capture is left to that mode.
                if (settingsViewModel.ScreenshotOfRegion.Value)
                {
                    toolbarViewModel.BrushMode.OnNext(ViewModel.BrushMode.Screenshot);
                    return null;
                }
                // The null first item is F# None for the rectangle, and false is the bool flag
                // passed to pars.takeScreenshot.
                Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel> arg = new Tuple<FSharpOption<Rect>, bool, ViewModel.SettingsViewModel<Key>, ViewModel.ToolsViewModel>(null, false, settingsViewModel, toolbarViewModel);

                return takeScreenShotInternal.Invoke(arg);
            }
        }

        [Serializable]
        internal sealed class ShowOrHideInk : FSharpFunc<Tuple<bool, bool>, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;

            [DebuggerNonUserCode]
            internal ShowOrHideInk(ViewModel.ToolsViewModel toolbarViewModel)
            {
                this.toolbarViewModel = toolbarViewModel;
            }

            public override Unit Invoke(Tuple<bool, bool> allowHideAndVisible)
            {
                bool allowHide = allowHideAndVisible.Item1;
                bool visible = allowHideAndVisible.Item2;
                // When the first flag is set, InkVisible follows the second flag either way.
                // Otherwise only a true value is pushed, so this path can show ink but never hide
                // it. Example: (false, false) does nothing, while (true, false) hides ink.
                if (allowHide)
                {
                    toolbarViewModel.InkVisible.OnNext(visible);
                    return null;
                }
                if (visible)
                {
                    toolbarViewModel.InkVisible.OnNext(visible);
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class ShowToolbarWithInk : FSharpFunc<Tuple<bool, bool>, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;

            [DebuggerNonUserCode]
            internal ShowToolbarWithInk(ViewModel.ToolsViewModel toolbarViewModel)
            {
                this.toolbarViewModel = toolbarViewModel;
            }

            public override Unit Invoke(Tuple<bool, bool> settingAndInkVisible)
            {
                bool alwaysVisibleWhenInkVisible = settingAndInkVisible.Item1;
                bool inkVisible = settingAndInkVisible.Item2;
                // The toolbar is shown only when both flags are true. This handler never hides it.
                bool showToolbar = alwaysVisibleWhenInkVisible ? inkVisible : false;
                if (showToolbar)
                {
                    toolbarViewModel.Visible.OnNext(true);
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class SelectCursor : FSharpFunc<Unit, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;

            [DebuggerNonUserCode]
            internal SelectCursor(ViewModel.ToolsViewModel toolbarViewModel)
            {
                this.toolbarViewModel = toolbarViewModel;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                toolbarViewModel.BrushMode.OnNext(ViewModel.BrushMode.Cursor);
                return null;
            }
        }

        [Serializable]
        internal sealed class IgnoreHook : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal IgnoreHook()
            {
            }

            /// <summary>
            /// Intentionally does nothing, for hooks that must be supplied but need no action.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed class UndoUnlessCursor : FSharpFunc<Unit, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;

            [DebuggerNonUserCode]
            internal UndoUnlessCursor(ViewModel.ToolsViewModel toolbarViewModel)
            {
                this.toolbarViewModel = toolbarViewModel;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Undo is forwarded only while BrushMode's current case has a tag other than 0. In
                // the tag-0 mode the shortcut is ignored.
                if (toolbarViewModel.BrushMode.Value.Tag != ViewModel.BrushMode.Tags.Cursor)
                {
                    toolbarViewModel.UndoClicked.OnNext(null);
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class NoAction : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal NoAction() { }
            public override Unit Invoke(Unit unitVar0)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed class ShiftKeyUp : FSharpFunc<Unit, Unit>
        {
            public BehaviorSubject<bool> isShiftKeyDown;

            [DebuggerNonUserCode]
            internal ShiftKeyUp(BehaviorSubject<bool> isShiftKeyDown)
            {
                this.isShiftKeyDown = isShiftKeyDown;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Each Shift transition is traced before isShiftKeyDown is updated, so subscribers
                // see the new value after the trace line.
                trace("SHIFT_UP");
                isShiftKeyDown.OnNext(false);
                return null;
            }
        }

        [Serializable]
        internal sealed class ShiftKeyDown : FSharpFunc<Unit, Unit>
        {
            public BehaviorSubject<bool> isShiftKeyDown;

            [DebuggerNonUserCode]
            internal ShiftKeyDown(BehaviorSubject<bool> isShiftKeyDown)
            {
                this.isShiftKeyDown = isShiftKeyDown;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                trace("SHIFT_DOWN");
                isShiftKeyDown.OnNext(true);
                return null;
            }
        }

        [Serializable]
        internal sealed class ShowToolbarForHotkey<Key> : FSharpFunc<Unit, Unit>
        {
            public ViewModel.ToolsViewModel toolbarViewModel;
            public ViewModel.SettingsViewModel<Key> settingsViewModel;
            public bool requireToolbarVisible;

            [DebuggerNonUserCode]
            internal ShowToolbarForHotkey(ViewModel.ToolsViewModel toolbarViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, bool requireToolbarVisible)
            {
                this.toolbarViewModel = toolbarViewModel;
                this.settingsViewModel = settingsViewModel;
                this.requireToolbarVisible = requireToolbarVisible;
            }

            public override Unit Invoke(Unit unitVar0)
            {
                // Toolbar and ink are forced visible only when the caller asks for it and the
                // ToolbarAlwaysVisibleWhenInkVisible setting is on.
                bool forceVisible = requireToolbarVisible && settingsViewModel.ToolbarAlwaysVisibleWhenInkVisible.Value;
                if (forceVisible)
                {
                    toolbarViewModel.Visible.OnNext(true);
                    toolbarViewModel.InkVisible.OnNext(true);
                }
                // Focus is requested whenever requireToolbarVisible is true, even when the setting
                // above left visibility unchanged.
                if (requireToolbarVisible)
                {
                    toolbarViewModel.Focus.OnNext(null);
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class RunInSequence : FSharpFunc<Unit, Unit>
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> func1;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<Unit, Unit> func2;

            [DebuggerNonUserCode]
            internal RunInSequence(FSharpFunc<Unit, Unit> func1, FSharpFunc<Unit, Unit> func2)
            {
                this.func1 = func1;
                this.func2 = func2;
            }

            /// <summary>
            /// Runs func1 before func2, passing func1's unit result on, so any effects of func1 are
            /// already visible when func2 runs.
            /// </summary>
            public override Unit Invoke(Unit x)
            {
                Unit func1Result = func1.Invoke(x);
                return func2.Invoke(func1Result);
            }
        }

        [Serializable]
        internal sealed class KeyToText<Key> : FSharpFunc<Key, string>
        {
            [DebuggerNonUserCode]
            internal KeyToText() { }
            public override string Invoke(Key value)
            {
                // Gives the key's text as ToString produces it for the concrete Key type.
                return value.ToString();
            }
        }

        [Serializable]
        internal sealed class NoOperation : FSharpFunc<Unit, Unit>
        {
            [DebuggerNonUserCode]
            internal NoOperation() { }
            public override Unit Invoke(Unit unitVar0)
            {
                return null;
            }
        }

        [Serializable]
        internal sealed class ch : FSharpFunc<Tuple<bool, bool>, bool>
        {
            public bool proTool;
            [DebuggerNonUserCode]
            internal ch(bool proTool)
            {
                this.proTool = proTool;
            }

            public override bool Invoke(Tuple<bool, bool> tupledArg)
            {
                bool item = tupledArg.Item1;
                bool item2 = tupledArg.Item2;
                // The second flag passes through unless the first flag is false and proTool is
                // set. Example: with proTool true, (false, true) gives false and (true, true)
                // gives true. With proTool false the result is always the second flag.
                if (item)
                {
                    return item2;
                }
                if (!proTool)
                {
                    return item2;
                }
                return false;
            }
        }

        // ci and cj (hotkey registration) repeat fx (Intialise.HotkeyRegistration.cs), which is built; cj lacks its body.
#if REPEATED_RENDERING
        [Serializable]
        internal sealed class ci<Key, StrokeItem, TextItem> : FSharpTypeFunc
        {
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            public FSharpTypeFunc globalTraceWriteLine;
            public ViewModel.ToolsViewModel toolbarViewModel;
            public string settingsString;
            public ViewModel.SettingsViewModel<Key> settingsViewModel;

            [DebuggerNonUserCode]
            internal ci(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, FSharpTypeFunc globalTraceWriteLine, 
                ViewModel.ToolsViewModel toolbarViewModel, string settingsString, ViewModel.SettingsViewModel<Key> settingsViewModel)
            {
                this.pars = pars;
                this.globalTraceWriteLine = globalTraceWriteLine;
                this.toolbarViewModel = toolbarViewModel;
                this.settingsString = settingsString;
                this.settingsViewModel = settingsViewModel;
            }

            /// <summary>
            /// F# generic closures are type functions. Each type argument T gets its own cj, which
            /// holds the shared captured values and this instance as sp.
            /// </summary>
            [DebuggerNonUserCode]
            public override object Specialize<T>() => 
                new cj<Key, StrokeItem, TextItem, T>(pars, globalTraceWriteLine, toolbarViewModel, settingsString, 
                    settingsViewModel, this);
        }

        [Serializable]
        internal sealed partial class cj<Key, StrokeItem, TextItem, a> : OptimizedClosures.FSharpFunc<bool, bool, FSharpFunc<Unit, Unit>, a, BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>, Unit>
        {
            public IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars;
            public FSharpTypeFunc globalTraceWriteLine;
            public ViewModel.ToolsViewModel toolbarViewModel;
            public string settingsString;
            public ViewModel.SettingsViewModel<Key> settingsViewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public ci<Key, StrokeItem, TextItem> sp;
        }
#endif
    }
}
