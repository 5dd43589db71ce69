/*
 * Wraps toolbar and undo actions as F# function objects, each holding the view model, subject or
 * shared reference cells it works on. The palette selectors read the current palette tuple and
 * publish one of its four colours on CurrentColor. Undo history lives in two FSharpRef lists of
 * page maps (int key to a tuple of stroke and text arrays), stored newest first. The push, pop,
 * undo, drop and clear closures must all be built over the same two ref cells so that their writes
 * stay in step. Undo publishes the earlier state through a subject first and then pops the lists.
 */
using System;
using Microsoft.FSharp.Core;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;

namespace DraleRel
{
    public static partial class Intialise
    {
        internal sealed partial class SelectPaletteColour1 : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// The same view model supplies both the palette that is read and the CurrentColor
            /// subject that is written to.
            /// </summary>
            public global::ViewModel.ToolsViewModel toolbarViewModel;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SelectPaletteColour1(global::ViewModel.ToolsViewModel toolbarViewModel) => this.toolbarViewModel = toolbarViewModel;
            /// <summary>
            /// Publishes the first palette colour to CurrentColor subscribers; SelectPaletteColour2, SelectPaletteColour3 and SelectPaletteColour4 do the
            /// same with the second, third and fourth palette entries.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // The palette is read on every call, not when the object is built, so a palette
                // changed later is still used.
                var pallet = toolbarViewModel.ColorPallet.Value;
                var color = pallet.Item1;
                toolbarViewModel.CurrentColor.OnNext(color);
                // F# unit is null at runtime, so returning null returns (). All closures in this
                // file follow this rule.
                return null;
            }
        }

        [Serializable]
        internal sealed class SelectPaletteColour2 : FSharpFunc<Unit, Unit>
        {
            public global::ViewModel.ToolsViewModel toolbarViewModel;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SelectPaletteColour2(global::ViewModel.ToolsViewModel toolbarViewModel) => this.toolbarViewModel = toolbarViewModel;
            /// <summary>
            /// Same as SelectPaletteColour1 but selects the second palette colour.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                var pallet = toolbarViewModel.ColorPallet.Value;
                var color =  pallet.Item2;
                toolbarViewModel.CurrentColor.OnNext(color);
                return null;
            }
        }

        [Serializable]
        internal sealed class SelectPaletteColour3 : FSharpFunc<Unit, Unit>
        {
            public global::ViewModel.ToolsViewModel toolbarViewModel;
            [global::System.Diagnostics.DebuggerNonUserCode]
            internal SelectPaletteColour3(global::ViewModel.ToolsViewModel toolbarViewModel) => this.toolbarViewModel = toolbarViewModel;
            /// <summary>
            /// Same as SelectPaletteColour1 but selects the third palette colour.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                var pallet = toolbarViewModel.ColorPallet.Value;
                var color = pallet.Item3;
                toolbarViewModel.CurrentColor.OnNext(color);
                return null;
            }
        }

        [Serializable]
        internal sealed class SelectPaletteColour4 : FSharpFunc<Unit, Unit>
        {
            public global::ViewModel.ToolsViewModel toolbarViewModel;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SelectPaletteColour4(global::ViewModel.ToolsViewModel toolbarViewModel) => this.toolbarViewModel = toolbarViewModel;
            /// <summary>
            /// Same as SelectPaletteColour1 but selects the fourth palette colour.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                var pallet = toolbarViewModel.ColorPallet.Value;
                var color = pallet.Item4;
                toolbarViewModel.CurrentColor.OnNext(color);
                return null;
            }
        }

        [Serializable]
        internal sealed class DoNothing : FSharpFunc<Unit, Unit>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal DoNothing(){}

            /// <summary>
            /// Returns unit and touches no state.
            /// </summary>
            public override Unit Invoke(Unit unitVar0) => null;
        }

        [Serializable]
        internal sealed class SignalSubject : FSharpFunc<Unit, Unit>
        {
            [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            public Subject<Unit> subject;
            [System.Diagnostics.DebuggerNonUserCode]
            internal SignalSubject(Subject<Unit> subject) => this.subject = subject;
            /// <summary>
            /// Each call emits exactly one Unit to the subscribers of subject.
            /// </summary>
            public override Unit Invoke(Unit unitVar0)
            {
                // The incoming unit is passed straight through, so subscribers get one
                // notification for each invocation and no data.
                this.subject.OnNext(unitVar0);
                return null;
            }
        }

        [Serializable]
        internal sealed class PopUndoHistory<StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            /// <summary>
            /// strokeHistoryPlusHead holds recorded states newest first, with the current state at
            /// its head. strokeHistory is kept equal to its tail, meaning every state except the
            /// current one. PopUndoHistory, DropUndoHistory and PushUndoState all keep these two lists in that relation.
            /// </summary>
            public FSharpRef<FSharpList<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory;
            public FSharpRef<FSharpList<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PopUndoHistory(
                FSharpRef<FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory,
                FSharpRef<FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead)
            {
                this.strokeHistory = strokeHistory;
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // First step: the current list becomes the old strokeHistory, whose head is the
                // state an undo has just restored. This must run before strokeHistory is
                // reassigned below. Otherwise the current list would take the already-popped list
                // and skip a state.
                Operators.op_ColonEquals<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>
                            (strokeHistoryPlusHead, 
                                Operators.op_Dereference(strokeHistory));
                var history = Operators.op_Dereference(strokeHistory);
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> poppedHistory;
                // TailOrNull is null only for an empty F# list. Popping an empty history therefore
                // leaves both refs empty, since the current list was just set to that empty
                // history.
                if (history.TailOrNull != null)
                {
                    var tail = history.TailOrNull;
                    var head = history.HeadOrDefault;
                    poppedHistory = tail;
                }
                else poppedHistory = FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty;
                // Example: with the current list [C;B;A] and strokeHistory [B;A], a pop gives the
                // current list [B;A] and strokeHistory [A]. The tail relation still holds.
                Operators.op_ColonEquals<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>(strokeHistory, poppedHistory);
                return null;
            }
        }

        [Serializable]
        internal sealed class UndoLastChange<StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            public Subject<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> newUndoStateObv;
            public FSharpRef<FSharpList<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory;
            public FSharpRef<FSharpList<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            [System.Diagnostics.DebuggerNonUserCode]
            internal UndoLastChange(
                Subject<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> newUndoStateObv,
                FSharpRef<FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory,
                    FSharpRef<FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead)
            {
                this.newUndoStateObv = newUndoStateObv;
                this.strokeHistory = strokeHistory;
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // A fresh pop closure is built over the same two ref cells on every call, so its
                // writes land in the refs this closure holds.
                var popHistory = new PopUndoHistory<StrokeItem, TextItem>(strokeHistory, strokeHistoryPlusHead);
                var history = Operators.op_Dereference(strokeHistory);
                // A non-empty history is required. With no earlier state, nothing is published and
                // neither ref changes.
                if (history.TailOrNull != null)
                {
                    var head = history.HeadOrDefault;
                    if (Operators.op_Dereference(strokeHistory).Length > 0)
                    {
                        // The earlier state is published before popping, so subscribers receive
                        // the restored map while the refs still hold the lists from before the
                        // undo. Example: strokeHistory [B;A] publishes B, then the pop leaves the
                        // current list [B;A] and strokeHistory [A].
                        this.newUndoStateObv.OnNext(head);
                        // The unit returned by the pop becomes this call's result.
                        return popHistory.Invoke(null);
                    }
                }
                return null;
            }
        }

        [Serializable]
        internal sealed class DropUndoHistory<StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            public FSharpRef<
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory;
            public FSharpRef<
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            [System.Diagnostics.DebuggerNonUserCode]
            internal DropUndoHistory(
                FSharpRef<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory,
                FSharpRef<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead)
            {
                this.strokeHistory = strokeHistory;
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // Clears every undo step but keeps the state currently shown.
                var historyPlusHead = Operators.op_Dereference(strokeHistoryPlusHead);
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>> currentOnly;
                // A non-empty current list is cut down to its head alone. An empty one stays
                // empty.
                if (historyPlusHead.TailOrNull != null)
                {
                    var tail = historyPlusHead.TailOrNull;
                    var head = historyPlusHead.HeadOrDefault;
                    // Example: [C;B;A] becomes [C]. The newest state survives as the only entry.
                    currentOnly = FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Cons(
                            head, FSharpList<
                                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty);
                }
                else currentOnly = FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty;
                Operators.op_ColonEquals<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>(strokeHistoryPlusHead, currentOnly);
                // strokeHistory is set to empty, which equals the tail of the one-element or empty
                // current list, so the tail relation is kept.
                Operators.op_ColonEquals<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>>(strokeHistory,FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>.Empty);
                return null;
            }
        }

        [Serializable]
        internal sealed class PushUndoState<StrokeItem, TextItem> : FSharpFunc<
            FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>, Unit>
        {
            public FSharpRef<
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory;
            public FSharpRef<
                FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PushUndoState(
                FSharpRef<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistory,
                FSharpRef<
                    FSharpList<
                        FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead)
            {
                this.strokeHistory = strokeHistory;
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
            }
            /// <summary>
            /// Records a new map as the current state, caps the list at 30 states, then rebuilds
            /// strokeHistory from the capped list.
            /// </summary>
            public override Unit Invoke(
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>> map)
            {
                // The new map is prepended, so it becomes the head, which is the current state.
                Operators.op_ColonEquals(strokeHistoryPlusHead, 
                    FSharpList<FSharpMap<int, Tuple<
                        StrokeItem[], TextItem[]>>>.Cons(
                    map, Operators.op_Dereference(strokeHistoryPlusHead)));
                FSharpList<FSharpMap<int, Tuple<
                    StrokeItem[], TextItem[]>>> cappedHistory;
                // Only lists longer than 30 are trimmed. A list of exactly 30 is left as it is.
                if (Operators.op_Dereference(strokeHistoryPlusHead).Length > 30)
                {
                    var historyPlusHead = Operators.op_Dereference(
                        strokeHistoryPlusHead);
                    var maxStates = 30;
                    // Because the list is ordered newest first, taking the first 30 keeps the
                    // newest and drops the oldest. Example: 30 stored states plus one push gives
                    // 31, trimmed back to 30. That leaves at most 29 undo steps.
                    cappedHistory = 
                        SeqModule.ToList(SeqModule.Take(maxStates, historyPlusHead));
                }
                else cappedHistory = Operators.op_Dereference(strokeHistoryPlusHead);
                Operators.op_ColonEquals<
                    FSharpList<FSharpMap<int, Tuple<
                        StrokeItem[], TextItem[]>>>>(strokeHistoryPlusHead, cappedHistory);
                var trimmedHistory = Operators.op_Dereference(strokeHistoryPlusHead);
                FSharpList<FSharpMap<int, Tuple<
                    StrokeItem[], TextItem[]>>> undoSteps;
                // strokeHistory is recomputed as the tail of the trimmed list and not updated on
                // its own, so the trim applies to both lists. After the first push onto an empty
                // list, the current list has one entry and strokeHistory is empty.
                if (trimmedHistory.TailOrNull != null)
                {
                    var tail = trimmedHistory.TailOrNull;
                    var head = trimmedHistory.HeadOrDefault;
                    undoSteps = tail;
                }
                else undoSteps = FSharpList<FSharpMap<int, Tuple<
                    StrokeItem[], TextItem[]>>>.Empty;
                Operators.op_ColonEquals(strokeHistory, undoSteps);
                return null;
            }
        }

        [Serializable]
        internal sealed class EmptyPageEntry<StrokeItem, TextItem> : OptimizedClosures.FSharpFunc<int, Tuple<StrokeItem[], TextItem[]>, Tuple<StrokeItem[], TextItem[]>>
        {
            [System.Diagnostics.DebuggerNonUserCode]
            internal EmptyPageEntry(){}

            /// <summary>
            /// Both the page key and the existing entry are ignored. Each page maps to the same
            /// empty content.
            /// </summary>
            public override Tuple<StrokeItem[], TextItem[]> Invoke(
                int index, Tuple<StrokeItem[], TextItem[]> entry)
            {
                // A new tuple of two empty arrays is built for each key, so no page shares a tuple
                // instance with another page.
                return new Tuple<StrokeItem[], TextItem[]>
                    (ArrayModule.Empty<StrokeItem>(),
                        ArrayModule.Empty<TextItem>());
            }
        }

        [Serializable]
        internal sealed class PushClearedState<StrokeItem, TextItem> : FSharpFunc<Unit, Unit>
        {
            public FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            public FSharpFunc<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>, Unit> addMapToUndoStack;
            [System.Diagnostics.DebuggerNonUserCode]
            internal PushClearedState(FSharpRef<FSharpList<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead, FSharpFunc<FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>, Unit> addMapToUndoStack)
            {
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
                this.addMapToUndoStack = addMapToUndoStack;
            }
            public override Unit Invoke(Unit unitVar0)
            {
                // The current state is the head of the current list.
                var historyPlusHead = Operators.op_Dereference(strokeHistoryPlusHead);
                // An empty current list gives an empty map, which stays empty after mapping. The
                // push still runs and records an empty state.
                var currentState = historyPlusHead.TailOrNull == null
                    ? MapModule.OfList(
                    FSharpList<
                    Tuple<int, Tuple<
                        StrokeItem[], TextItem[]>>>.Empty)
                    : historyPlusHead.HeadOrDefault;
                // MapModule.Map keeps every key of the current state and blanks its content.
                // Example: pages 0 and 1 holding strokes and text become pages 0 and 1 each
                // holding two empty arrays.
                var blankState = MapModule.Map(
                    new EmptyPageEntry<StrokeItem, TextItem>(), currentState);
                // The blank map goes through the supplied push function, not straight into the
                // ref. Clearing therefore becomes a new state that can itself be undone.
                return addMapToUndoStack.Invoke(blankState);
            }
        }

        [Serializable]
        internal sealed partial class RecordPageEdit<StrokeItem, TextItem> : OptimizedClosures.FSharpFunc<
            int, InkWindow.UndoState<
                StrokeItem, TextItem>, Unit>
        {
            /// <summary>
            /// RecordPageEdit is a two-argument closure over an int key and an UndoState. It holds the same
            /// kind of history reference and push function as PushClearedState, so any writes it makes go through
            /// the FSharpRef it was given.
            /// </summary>
            public FSharpRef<FSharpList<
                FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead;
            /// <summary>
            /// The push function given at construction, stored alongside the current-state ref as
            /// PushClearedState does.
            /// </summary>
            public FSharpFunc<FSharpMap<
                int, Tuple<StrokeItem[], TextItem[]>>, Unit> addMapToUndoStack;
            [System.Diagnostics.DebuggerNonUserCode]
            internal RecordPageEdit(
                FSharpRef<FSharpList<
                    FSharpMap<int, Tuple<StrokeItem[], TextItem[]>>>> strokeHistoryPlusHead,
                FSharpFunc<FSharpMap<
                    int, Tuple<StrokeItem[], TextItem[]>>, Unit> addMapToUndoStack)
            {
                // The ref is stored as given, not copied, so this closure sees writes made by the
                // other closures built over the same cell.
                this.strokeHistoryPlusHead = strokeHistoryPlusHead;
                this.addMapToUndoStack = addMapToUndoStack;
            }
        }
    }
}
