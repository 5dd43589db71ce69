/*
 * Orders two settings records field by field in a fixed sequence, as a lexicographic comparison
 * does: each field is compared only when every field before it ties, and the first nonzero result
 * is returned. Optional fields go through F#'s generic comparer, which puts None before any Some
 * and then compares the contents. Each hotkey tuple is split and compared by key, then by key
 * list, then by flag. A few fields are compared through the non-generic IComparer and clamped to
 * -1, 0 or 1. A null argument sorts before any instance, and 0 comes back only when every field
 * ties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static ViewModel;

public static partial class Settings
{
    public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, System.IComparable, IStructuralComparable
    {
        /// <summary>
        /// Returns a negative number when this instance sorts before obj, a positive number when it
        /// sorts after, and 0 only when all compared fields tie. The order of the blocks below is
        /// the priority order of the settings. Moving a block changes how any sorted collection of
        /// settings is arranged. A new field needs its own block, placed at the priority it should
        /// have.
        /// </summary>
        public int CompareTo(EPSettings<Key> obj)
        {
            // The null test comes before any field is read, because every later step dereferences
            // obj. Returning 1 places this instance after null, so nulls come first when a list of
            // settings is sorted, and null against null never reaches this method on an instance.
            if (obj == null)
            {
                return 1;
            }
            // brushSize is compared first, so it has the highest priority. It goes through its own
            // structural CompareTo with the F# generic comparer, which orders its inner values as
            // well. brushSize must be non-null on this instance, since the call is made on it.
            int index1 = brushSize.CompareTo((object) obj.brushSize, LanguagePrimitives.GenericComparer);
            // Every field ends in this pair of early returns. Any nonzero result decides the whole
            // comparison and is passed back unchanged, and only a 0 lets control fall through to
            // the next field. Only a few fields below clamp their result to -1 or 1, so callers
            // should test the sign of the value and not its size.
            if (index1 < 0)
                return index1;
            if (index1 > 0)
                return index1;
            // textSize is an optional pen size ordered by F#'s generic comparison: None sorts
            // before any Some, and two Some values are ordered by comparing their pen sizes. For
            // example, None on this side against Some on the other gives a negative result, and
            // none of the later fields is read.
            int index2 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, textSize, obj.textSize);
            if (index2 < 0)
                return index2;
            if (index2 > 0)
                return index2;
            // highlighterSize follows the textSize rule and is reached only when brushSize and
            // textSize both tie, so a difference here never overrides a difference in either of
            // those.
            int index3 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, highlighterSize, obj.highlighterSize);
            if (index3 < 0)
                return index3;
            if (index3 > 0)
                return index3;
            // lineSize, then arrowSize, ellipseSize and rectangleSize, each use the same option
            // rule. If two settings differ in both lineSize and rectangleSize, lineSize alone
            // decides, because it is checked first.
            int index4 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, lineSize, obj.lineSize);
            if (index4 < 0)
                return index4;
            if (index4 > 0)
                return index4;
            // arrowSize is checked before ellipseSize and rectangleSize, even though it is
            // declared after lineSize in the comparison chain; the written order here, not any
            // field list elsewhere, sets the priority.
            int index5 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, arrowSize, obj.arrowSize);
            if (index5 < 0)
                return index5;
            if (index5 > 0)
                return index5;
            // ellipseSize is reached only when every size option above it, from brushSize through
            // arrowSize, has tied.
            int index6 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, ellipseSize, obj.ellipseSize);
            if (index6 < 0)
                return index6;
            if (index6 > 0)
                return index6;
            // rectangleSize is the last pen size compared. After it, the chain moves on to the
            // behaviour flags, so any size difference outranks every flag difference.
            int index7 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<PenSize>>(LanguagePrimitives.GenericComparer, rectangleSize, obj.rectangleSize);
            if (index7 < 0)
                return index7;
            if (index7 > 0)
                return index7;
            // rememberContentWhenClosed goes through the non-generic IComparer, and the result is clamped to its sign, so
            // a raw 5 becomes 1 and a raw -3 becomes -1. Compare runs a second time whenever the
            // first result is not negative, so it must give the same answer for the same pair.
            int index8 = ((IComparer) LanguagePrimitives.GenericComparer).Compare(rememberContentWhenClosed, obj.rememberContentWhenClosed) < 0 ? -1 : ((IComparer) LanguagePrimitives.GenericComparer).Compare(rememberContentWhenClosed, obj.rememberContentWhenClosed) <= 0 ? 0 : 1;
            // Because the clamp above yields only -1, 0 or 1, these returns hand back exactly one
            // of those three values, unlike the option fields, whose results pass through at
            // whatever size their comparer produced.
            if (index8 < 0)
                return index8;
            if (index8 > 0)
                return index8;
            // eachToolTracksItsOwnSize is an optional flag ordered None, then Some false, then
            // Some true, because options put None before Some and booleans put false before true.
            // For example, Some true against None gives a positive result, and Some false against
            // Some false gives 0, passing on to the next flag.
            int index9 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, eachToolTracksItsOwnSize, obj.eachToolTracksItsOwnSize);
            if (index9 < 0)
                return index9;
            if (index9 > 0)
                return index9;
            // toolbarAlwaysVisibleWhenInkVisible uses the same None, false, true order and is
            // consulted only when eachToolTracksItsOwnSize ties.
            int index10 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, toolbarAlwaysVisibleWhenInkVisible, obj.toolbarAlwaysVisibleWhenInkVisible);
            if (index10 < 0)
                return index10;
            if (index10 > 0)
                return index10;
            // showCurrentToolTooltip follows the same rule. It comes after the two toolbar-related
            // flags above, so a difference in either of those decides before this one is read.
            int index11 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, showCurrentToolTooltip, obj.showCurrentToolTooltip);
            if (index11 < 0)
                return index11;
            if (index11 > 0)
                return index11;
            // mouseWheelChangesPenSize follows the same None, false, true order. Some true against
            // Some false gives a positive result.
            int index12 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, mouseWheelChangesPenSize, obj.mouseWheelChangesPenSize);
            if (index12 < 0)
                return index12;
            if (index12 > 0)
                return index12;
            // toolbarDoesNotMoveWhenSystemTrayIconClicked is reached only when every earlier size
            // and flag field ties. Its result follows the same option rule.
            int index13 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, toolbarDoesNotMoveWhenSystemTrayIconClicked, obj.toolbarDoesNotMoveWhenSystemTrayIconClicked);
            if (index13 < 0)
                return index13;
            if (index13 > 0)
                return index13;
            // startOnWindowsLogin is ordered the same way: None, then Some false, then Some true.
            int index14 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, startOnWindowsLogin, obj.startOnWindowsLogin);
            if (index14 < 0)
                return index14;
            if (index14 > 0)
                return index14;
            // checkForUpdatesOnStartup is the last optional flag before the two IComparer-based
            // fields that follow. Those two fields return clamped values rather than raw ones.
            int index15 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, checkForUpdatesOnStartup, obj.checkForUpdatesOnStartup);
            if (index15 < 0)
                return index15;
            if (index15 > 0)
                return index15;
            // Uses the same sign-clamped comparison as rememberContentWhenClosed, here for sendStatistics and then enableHotkeys.
            int index16 = ((IComparer) LanguagePrimitives.GenericComparer).Compare(sendStatistics, obj.sendStatistics) < 0 ? -1 : ((IComparer) LanguagePrimitives.GenericComparer).Compare(sendStatistics, obj.sendStatistics) <= 0 ? 0 : 1;
            if (index16 < 0)
                return index16;
            if (index16 > 0)
                return index16;
            // enableHotkeys is consulted only when sendStatistics ties. It runs Compare twice in
            // the same way, so the comparer must give the same answer for the same pair, and a
            // nonzero result here is exactly -1 or 1.
            int index17 = ((IComparer) LanguagePrimitives.GenericComparer).Compare(enableHotkeys, obj.enableHotkeys) < 0 ? -1 : ((IComparer) LanguagePrimitives.GenericComparer).Compare(enableHotkeys, obj.enableHotkeys) <= 0 ? 0 : 1;
            if (index17 < 0)
                return index17;
            if (index17 > 0)
                return index17;
            // brushColor is the last setting before the hotkey chain. None sorts before any color,
            // and two Some colors are ordered by the color type's own comparison under the generic
            // comparer.
            int index18 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Color>>(LanguagePrimitives.GenericComparer, brushColor, obj.brushColor);
            if (index18 < 0)
                return index18;
            if (index18 > 0)
                return index18;
            // inkVisibleHotkey is a (key, list of keys, flag) tuple compared inline, part by part: Item1 first,
            // then the list, then the flag. Both tuples must be non-null, since their items are
            // read directly without a check.
            Tuple<Key, FSharpList<Key>, bool> tuple1 = inkVisibleHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple2 = obj.inkVisibleHotkey;
            // One comparer instance is used for both the key and the list in this block. The key
            // part and each list element are therefore ordered by the same rules, and the list
            // comparison hands this comparer to its elements.
            IComparer genericComparer1 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple3 = tuple1;
            Tuple<Key, FSharpList<Key>, bool> tuple4 = tuple2;
            // All six items are copied out before any comparison runs, even though the lists and
            // flags are needed only when the keys tie. The order of the reads has no effect on the
            // result.
            Key item11 = tuple3.Item1;
            FSharpList<Key> item21 = tuple3.Item2;
            bool flag1 = tuple3.Item3;
            Key item12 = tuple4.Item1;
            FSharpList<Key> item22 = tuple4.Item2;
            bool flag2 = tuple4.Item3;
            // Item1 is the first part of the hotkey tuple. When the two Item1 values differ, that
            // result becomes the tuple's result, and neither the list nor the flag is examined.
            int index19 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer1, item11, item12);
            // The key lists are compared structurally with the same comparer, element by element
            // from the head. When one list is a prefix of the other, the shorter one sorts first.
            // For example, [a] against [a; b] is negative, and an empty list sorts before any
            // non-empty one.
            int index20 = index19 != 0 ? index19 : item21.CompareTo((object) item22, genericComparer1);
            // Each flag is mapped to 0 for false and 1 for true, and the two numbers are compared,
            // so false sorts first. With flag1 true and flag2 false, 1 is greater than 0 and the
            // result is 1. This step is reached only when both the key and the list tie.
            int index21 = index20 != 0 ? index20 : (!flag1 ? 0 : 1) < (!flag2 ? 0 : 1) ? -1 : (!flag1 ? 0 : 1) > (!flag2 ? 0 : 1) ? 1 : 0;
            if (index21 < 0)
                return index21;
            if (index21 > 0)
                return index21;
            // cursorHotkey and each tuple field after it, through miniColorPallet4HotKey, repeat the inkVisibleHotkey steps. Their written
            // order sets their priority: cursorHotkey is consulted only when inkVisibleHotkey ties, pencilHotkey only when cursorHotkey ties,
            // and so on down the chain.
            Tuple<Key, FSharpList<Key>, bool> tuple5 = cursorHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple6 = obj.cursorHotkey;
            IComparer genericComparer2 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple7 = tuple5;
            Tuple<Key, FSharpList<Key>, bool> tuple8 = tuple6;
            Key item13 = tuple7.Item1;
            FSharpList<Key> item23 = tuple7.Item2;
            bool flag3 = tuple7.Item3;
            Key item14 = tuple8.Item1;
            FSharpList<Key> item24 = tuple8.Item2;
            bool flag4 = tuple8.Item3;
            // cursorHotkey collapses its three nested results into one value before the early
            // returns. As with inkVisibleHotkey, a key difference outranks a list difference, and
            // a list difference outranks a flag difference.
            int index22 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer2, item13, item14);
            int index23 = index22 != 0 ? index22 : item23.CompareTo((object) item24, genericComparer2);
            int index24 = index23 != 0 ? index23 : (!flag3 ? 0 : 1) < (!flag4 ? 0 : 1) ? -1 : (!flag3 ? 0 : 1) > (!flag4 ? 0 : 1) ? 1 : 0;
            if (index24 < 0)
                return index24;
            if (index24 > 0)
                return index24;
            // pencilHotkey is reached only when inkVisibleHotkey and cursorHotkey both tie in key,
            // list and flag.
            Tuple<Key, FSharpList<Key>, bool> tuple9 = pencilHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple10 = obj.pencilHotkey;
            IComparer genericComparer3 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple11 = tuple9;
            Tuple<Key, FSharpList<Key>, bool> tuple12 = tuple10;
            Key item15 = tuple11.Item1;
            FSharpList<Key> item25 = tuple11.Item2;
            bool flag5 = tuple11.Item3;
            Key item16 = tuple12.Item1;
            FSharpList<Key> item26 = tuple12.Item2;
            bool flag6 = tuple12.Item3;
            int index25 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer3, item15, item16);
            int index26 = index25 != 0 ? index25 : item25.CompareTo((object) item26, genericComparer3);
            int index27 = index26 != 0 ? index26 : (!flag5 ? 0 : 1) < (!flag6 ? 0 : 1) ? -1 : (!flag5 ? 0 : 1) > (!flag6 ? 0 : 1) ? 1 : 0;
            if (index27 < 0)
                return index27;
            if (index27 > 0)
                return index27;
            // highlighterHotkey uses the same key, list, flag order. Two settings whose
            // highlighter keys differ only in their flag still compare unequal here, with the
            // false flag first.
            Tuple<Key, FSharpList<Key>, bool> tuple13 = highlighterHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple14 = obj.highlighterHotkey;
            IComparer genericComparer4 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple15 = tuple13;
            Tuple<Key, FSharpList<Key>, bool> tuple16 = tuple14;
            Key item17 = tuple15.Item1;
            FSharpList<Key> item27 = tuple15.Item2;
            bool flag7 = tuple15.Item3;
            Key item18 = tuple16.Item1;
            FSharpList<Key> item28 = tuple16.Item2;
            bool flag8 = tuple16.Item3;
            int index28 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer4, item17, item18);
            int index29 = index28 != 0 ? index28 : item27.CompareTo((object) item28, genericComparer4);
            int index30 = index29 != 0 ? index29 : (!flag7 ? 0 : 1) < (!flag8 ? 0 : 1) ? -1 : (!flag7 ? 0 : 1) > (!flag8 ? 0 : 1) ? 1 : 0;
            if (index30 < 0)
                return index30;
            if (index30 > 0)
                return index30;
            // eraserHotkey is compared after the three drawing-tool hotkeys above.
            Tuple<Key, FSharpList<Key>, bool> tuple17 = eraserHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple18 = obj.eraserHotkey;
            IComparer genericComparer5 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple19 = tuple17;
            Tuple<Key, FSharpList<Key>, bool> tuple20 = tuple18;
            Key item19 = tuple19.Item1;
            FSharpList<Key> item29 = tuple19.Item2;
            bool flag9 = tuple19.Item3;
            Key item110 = tuple20.Item1;
            FSharpList<Key> item210 = tuple20.Item2;
            bool flag10 = tuple20.Item3;
            int index31 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer5, item19, item110);
            int index32 = index31 != 0 ? index31 : item29.CompareTo((object) item210, genericComparer5);
            int index33 = index32 != 0 ? index32 : (!flag9 ? 0 : 1) < (!flag10 ? 0 : 1) ? -1 : (!flag9 ? 0 : 1) > (!flag10 ? 0 : 1) ? 1 : 0;
            if (index33 < 0)
                return index33;
            if (index33 > 0)
                return index33;
            // undoHotkey follows the same steps. With equal keys, an undo list of [] against a
            // non-empty list makes this instance sort first.
            Tuple<Key, FSharpList<Key>, bool> tuple21 = undoHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple22 = obj.undoHotkey;
            IComparer genericComparer6 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple23 = tuple21;
            Tuple<Key, FSharpList<Key>, bool> tuple24 = tuple22;
            Key item111 = tuple23.Item1;
            FSharpList<Key> item211 = tuple23.Item2;
            bool flag11 = tuple23.Item3;
            Key item112 = tuple24.Item1;
            FSharpList<Key> item212 = tuple24.Item2;
            bool flag12 = tuple24.Item3;
            int index34 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer6, item111, item112);
            int index35 = index34 != 0 ? index34 : item211.CompareTo((object) item212, genericComparer6);
            int index36 = index35 != 0 ? index35 : (!flag11 ? 0 : 1) < (!flag12 ? 0 : 1) ? -1 : (!flag11 ? 0 : 1) > (!flag12 ? 0 : 1) ? 1 : 0;
            if (index36 < 0)
                return index36;
            if (index36 > 0)
                return index36;
            // clearHotkey is consulted only after undoHotkey ties.
            Tuple<Key, FSharpList<Key>, bool> tuple25 = clearHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple26 = obj.clearHotkey;
            IComparer genericComparer7 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple27 = tuple25;
            Tuple<Key, FSharpList<Key>, bool> tuple28 = tuple26;
            Key item113 = tuple27.Item1;
            FSharpList<Key> item213 = tuple27.Item2;
            bool flag13 = tuple27.Item3;
            Key item114 = tuple28.Item1;
            FSharpList<Key> item214 = tuple28.Item2;
            bool flag14 = tuple28.Item3;
            int index37 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer7, item113, item114);
            int index38 = index37 != 0 ? index37 : item213.CompareTo((object) item214, genericComparer7);
            int index39 = index38 != 0 ? index38 : (!flag13 ? 0 : 1) < (!flag14 ? 0 : 1) ? -1 : (!flag13 ? 0 : 1) > (!flag14 ? 0 : 1) ? 1 : 0;
            if (index39 < 0)
                return index39;
            if (index39 > 0)
                return index39;
            // screenshotHotkey is the last of the action hotkeys before the stroke-size pair.
            Tuple<Key, FSharpList<Key>, bool> tuple29 = screenshotHotkey;
            Tuple<Key, FSharpList<Key>, bool> tuple30 = obj.screenshotHotkey;
            IComparer genericComparer8 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple31 = tuple29;
            Tuple<Key, FSharpList<Key>, bool> tuple32 = tuple30;
            Key item115 = tuple31.Item1;
            FSharpList<Key> item215 = tuple31.Item2;
            bool flag15 = tuple31.Item3;
            Key item116 = tuple32.Item1;
            FSharpList<Key> item216 = tuple32.Item2;
            bool flag16 = tuple32.Item3;
            int index40 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer8, item115, item116);
            int index41 = index40 != 0 ? index40 : item215.CompareTo((object) item216, genericComparer8);
            int index42 = index41 != 0 ? index41 : (!flag15 ? 0 : 1) < (!flag16 ? 0 : 1) ? -1 : (!flag15 ? 0 : 1) > (!flag16 ? 0 : 1) ? 1 : 0;
            if (index42 < 0)
                return index42;
            if (index42 > 0)
                return index42;
            // strokeSizeUpHotKey is compared before strokSizeDownHotKey. Two settings that differ
            // in both are therefore ordered by the up hotkey alone.
            Tuple<Key, FSharpList<Key>, bool> tuple33 = strokeSizeUpHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple34 = obj.strokeSizeUpHotKey;
            IComparer genericComparer9 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple35 = tuple33;
            Tuple<Key, FSharpList<Key>, bool> tuple36 = tuple34;
            Key item117 = tuple35.Item1;
            FSharpList<Key> item217 = tuple35.Item2;
            bool flag17 = tuple35.Item3;
            Key item118 = tuple36.Item1;
            FSharpList<Key> item218 = tuple36.Item2;
            bool flag18 = tuple36.Item3;
            int index43 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer9, item117, item118);
            int index44 = index43 != 0 ? index43 : item217.CompareTo((object) item218, genericComparer9);
            int index45 = index44 != 0 ? index44 : (!flag17 ? 0 : 1) < (!flag18 ? 0 : 1) ? -1 : (!flag17 ? 0 : 1) > (!flag18 ? 0 : 1) ? 1 : 0;
            if (index45 < 0)
                return index45;
            if (index45 > 0)
                return index45;
            // strokSizeDownHotKey is reached only when strokeSizeUpHotKey ties in key, list and
            // flag.
            Tuple<Key, FSharpList<Key>, bool> tuple37 = strokSizeDownHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple38 = obj.strokSizeDownHotKey;
            IComparer genericComparer10 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple39 = tuple37;
            Tuple<Key, FSharpList<Key>, bool> tuple40 = tuple38;
            Key item119 = tuple39.Item1;
            FSharpList<Key> item219 = tuple39.Item2;
            bool flag19 = tuple39.Item3;
            Key item120 = tuple40.Item1;
            FSharpList<Key> item220 = tuple40.Item2;
            bool flag20 = tuple40.Item3;
            int index46 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer10, item119, item120);
            int index47 = index46 != 0 ? index46 : item219.CompareTo((object) item220, genericComparer10);
            int index48 = index47 != 0 ? index47 : (!flag19 ? 0 : 1) < (!flag20 ? 0 : 1) ? -1 : (!flag19 ? 0 : 1) > (!flag20 ? 0 : 1) ? 1 : 0;
            if (index48 < 0)
                return index48;
            if (index48 > 0)
                return index48;
            // lineHotKey begins the shape-tool hotkeys. It is compared before ellipseHotKey,
            // rectangleHotKey and arrowHotKey, in that order.
            Tuple<Key, FSharpList<Key>, bool> tuple41 = lineHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple42 = obj.lineHotKey;
            IComparer genericComparer11 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple43 = tuple41;
            Tuple<Key, FSharpList<Key>, bool> tuple44 = tuple42;
            Key item121 = tuple43.Item1;
            FSharpList<Key> item221 = tuple43.Item2;
            bool flag21 = tuple43.Item3;
            Key item122 = tuple44.Item1;
            FSharpList<Key> item222 = tuple44.Item2;
            bool flag22 = tuple44.Item3;
            int index49 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer11, item121, item122);
            int index50 = index49 != 0 ? index49 : item221.CompareTo((object) item222, genericComparer11);
            int index51 = index50 != 0 ? index50 : (!flag21 ? 0 : 1) < (!flag22 ? 0 : 1) ? -1 : (!flag21 ? 0 : 1) > (!flag22 ? 0 : 1) ? 1 : 0;
            if (index51 < 0)
                return index51;
            if (index51 > 0)
                return index51;
            Tuple<Key, FSharpList<Key>, bool> tuple45 = ellipseHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple46 = obj.ellipseHotKey;
            IComparer genericComparer12 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple47 = tuple45;
            Tuple<Key, FSharpList<Key>, bool> tuple48 = tuple46;
            Key item123 = tuple47.Item1;
            FSharpList<Key> item223 = tuple47.Item2;
            bool flag23 = tuple47.Item3;
            Key item124 = tuple48.Item1;
            FSharpList<Key> item224 = tuple48.Item2;
            bool flag24 = tuple48.Item3;
            int index52 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer12, item123, item124);
            int index53 = index52 != 0 ? index52 : item223.CompareTo((object) item224, genericComparer12);
            int index54 = index53 != 0 ? index53 : (!flag23 ? 0 : 1) < (!flag24 ? 0 : 1) ? -1 : (!flag23 ? 0 : 1) > (!flag24 ? 0 : 1) ? 1 : 0;
            if (index54 < 0)
                return index54;
            if (index54 > 0)
                return index54;
            // rectangleHotKey is checked after ellipseHotKey and before arrowHotKey. This order
            // differs from the order of the size options near the top, where arrowSize came first.
            Tuple<Key, FSharpList<Key>, bool> tuple49 = rectangleHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple50 = obj.rectangleHotKey;
            IComparer genericComparer13 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple51 = tuple49;
            Tuple<Key, FSharpList<Key>, bool> tuple52 = tuple50;
            Key item125 = tuple51.Item1;
            FSharpList<Key> item225 = tuple51.Item2;
            bool flag25 = tuple51.Item3;
            Key item126 = tuple52.Item1;
            FSharpList<Key> item226 = tuple52.Item2;
            bool flag26 = tuple52.Item3;
            int index55 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer13, item125, item126);
            int index56 = index55 != 0 ? index55 : item225.CompareTo((object) item226, genericComparer13);
            int index57 = index56 != 0 ? index56 : (!flag25 ? 0 : 1) < (!flag26 ? 0 : 1) ? -1 : (!flag25 ? 0 : 1) > (!flag26 ? 0 : 1) ? 1 : 0;
            if (index57 < 0)
                return index57;
            if (index57 > 0)
                return index57;
            Tuple<Key, FSharpList<Key>, bool> tuple53 = arrowHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple54 = obj.arrowHotKey;
            IComparer genericComparer14 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple55 = tuple53;
            Tuple<Key, FSharpList<Key>, bool> tuple56 = tuple54;
            Key item127 = tuple55.Item1;
            FSharpList<Key> item227 = tuple55.Item2;
            bool flag27 = tuple55.Item3;
            Key item128 = tuple56.Item1;
            FSharpList<Key> item228 = tuple56.Item2;
            bool flag28 = tuple56.Item3;
            int index58 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer14, item127, item128);
            int index59 = index58 != 0 ? index58 : item227.CompareTo((object) item228, genericComparer14);
            int index60 = index59 != 0 ? index59 : (!flag27 ? 0 : 1) < (!flag28 ? 0 : 1) ? -1 : (!flag27 ? 0 : 1) > (!flag28 ? 0 : 1) ? 1 : 0;
            if (index60 < 0)
                return index60;
            if (index60 > 0)
                return index60;
            // textHotKey follows the shape-tool hotkeys and uses the same three-part comparison.
            Tuple<Key, FSharpList<Key>, bool> tuple57 = textHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple58 = obj.textHotKey;
            IComparer genericComparer15 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple59 = tuple57;
            Tuple<Key, FSharpList<Key>, bool> tuple60 = tuple58;
            Key item129 = tuple59.Item1;
            FSharpList<Key> item229 = tuple59.Item2;
            bool flag29 = tuple59.Item3;
            Key item130 = tuple60.Item1;
            FSharpList<Key> item230 = tuple60.Item2;
            bool flag30 = tuple60.Item3;
            int index61 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer15, item129, item130);
            int index62 = index61 != 0 ? index61 : item229.CompareTo((object) item230, genericComparer15);
            int index63 = index62 != 0 ? index62 : (!flag29 ? 0 : 1) < (!flag30 ? 0 : 1) ? -1 : (!flag29 ? 0 : 1) > (!flag30 ? 0 : 1) ? 1 : 0;
            if (index63 < 0)
                return index63;
            if (index63 > 0)
                return index63;
            // whiteboardHotKey is compared before blackboardHotKey, so two settings that differ in
            // both are ordered by the whiteboard hotkey.
            Tuple<Key, FSharpList<Key>, bool> tuple61 = whiteboardHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple62 = obj.whiteboardHotKey;
            IComparer genericComparer16 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple63 = tuple61;
            Tuple<Key, FSharpList<Key>, bool> tuple64 = tuple62;
            Key item131 = tuple63.Item1;
            FSharpList<Key> item231 = tuple63.Item2;
            bool flag31 = tuple63.Item3;
            Key item132 = tuple64.Item1;
            FSharpList<Key> item232 = tuple64.Item2;
            bool flag32 = tuple64.Item3;
            int index64 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer16, item131, item132);
            int index65 = index64 != 0 ? index64 : item231.CompareTo((object) item232, genericComparer16);
            int index66 = index65 != 0 ? index65 : (!flag31 ? 0 : 1) < (!flag32 ? 0 : 1) ? -1 : (!flag31 ? 0 : 1) > (!flag32 ? 0 : 1) ? 1 : 0;
            if (index66 < 0)
                return index66;
            if (index66 > 0)
                return index66;
            Tuple<Key, FSharpList<Key>, bool> tuple65 = blackboardHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple66 = obj.blackboardHotKey;
            IComparer genericComparer17 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple67 = tuple65;
            Tuple<Key, FSharpList<Key>, bool> tuple68 = tuple66;
            Key item133 = tuple67.Item1;
            FSharpList<Key> item233 = tuple67.Item2;
            bool flag33 = tuple67.Item3;
            Key item134 = tuple68.Item1;
            FSharpList<Key> item234 = tuple68.Item2;
            bool flag34 = tuple68.Item3;
            int index67 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer17, item133, item134);
            int index68 = index67 != 0 ? index67 : item233.CompareTo((object) item234, genericComparer17);
            int index69 = index68 != 0 ? index68 : (!flag33 ? 0 : 1) < (!flag34 ? 0 : 1) ? -1 : (!flag33 ? 0 : 1) > (!flag34 ? 0 : 1) ? 1 : 0;
            if (index69 < 0)
                return index69;
            if (index69 > 0)
                return index69;
            // lastColorHotKey is reached only when every hotkey above it ties completely.
            Tuple<Key, FSharpList<Key>, bool> tuple69 = lastColorHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple70 = obj.lastColorHotKey;
            IComparer genericComparer18 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple71 = tuple69;
            Tuple<Key, FSharpList<Key>, bool> tuple72 = tuple70;
            Key item135 = tuple71.Item1;
            FSharpList<Key> item235 = tuple71.Item2;
            bool flag35 = tuple71.Item3;
            Key item136 = tuple72.Item1;
            FSharpList<Key> item236 = tuple72.Item2;
            bool flag36 = tuple72.Item3;
            int index70 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer18, item135, item136);
            int index71 = index70 != 0 ? index70 : item235.CompareTo((object) item236, genericComparer18);
            int index72 = index71 != 0 ? index71 : (!flag35 ? 0 : 1) < (!flag36 ? 0 : 1) ? -1 : (!flag35 ? 0 : 1) > (!flag36 ? 0 : 1) ? 1 : 0;
            if (index72 < 0)
                return index72;
            if (index72 > 0)
                return index72;
            // toggleToolbarVisibleHotKey is the last single-purpose hotkey before the four
            // numbered palette hotkeys.
            Tuple<Key, FSharpList<Key>, bool> tuple73 = toggleToolbarVisibleHotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple74 = obj.toggleToolbarVisibleHotKey;
            IComparer genericComparer19 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple75 = tuple73;
            Tuple<Key, FSharpList<Key>, bool> tuple76 = tuple74;
            Key item137 = tuple75.Item1;
            FSharpList<Key> item237 = tuple75.Item2;
            bool flag37 = tuple75.Item3;
            Key item138 = tuple76.Item1;
            FSharpList<Key> item238 = tuple76.Item2;
            bool flag38 = tuple76.Item3;
            int index73 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer19, item137, item138);
            int index74 = index73 != 0 ? index73 : item237.CompareTo((object) item238, genericComparer19);
            int index75 = index74 != 0 ? index74 : (!flag37 ? 0 : 1) < (!flag38 ? 0 : 1) ? -1 : (!flag37 ? 0 : 1) > (!flag38 ? 0 : 1) ? 1 : 0;
            if (index75 < 0)
                return index75;
            if (index75 > 0)
                return index75;
            // The four palette hotkeys are compared in their numeric order, 1 through 4. A
            // difference in palette 1 decides before palette 2 is read, and so on.
            Tuple<Key, FSharpList<Key>, bool> tuple77 = miniColorPallet1HotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple78 = obj.miniColorPallet1HotKey;
            IComparer genericComparer20 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple79 = tuple77;
            Tuple<Key, FSharpList<Key>, bool> tuple80 = tuple78;
            Key item139 = tuple79.Item1;
            FSharpList<Key> item239 = tuple79.Item2;
            bool flag39 = tuple79.Item3;
            Key item140 = tuple80.Item1;
            FSharpList<Key> item240 = tuple80.Item2;
            bool flag40 = tuple80.Item3;
            int index76 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer20, item139, item140);
            int index77 = index76 != 0 ? index76 : item239.CompareTo((object) item240, genericComparer20);
            int index78 = index77 != 0 ? index77 : (!flag39 ? 0 : 1) < (!flag40 ? 0 : 1) ? -1 : (!flag39 ? 0 : 1) > (!flag40 ? 0 : 1) ? 1 : 0;
            if (index78 < 0)
                return index78;
            if (index78 > 0)
                return index78;
            Tuple<Key, FSharpList<Key>, bool> tuple81 = miniColorPallet2HotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple82 = obj.miniColorPallet2HotKey;
            IComparer genericComparer21 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple83 = tuple81;
            Tuple<Key, FSharpList<Key>, bool> tuple84 = tuple82;
            Key item141 = tuple83.Item1;
            FSharpList<Key> item241 = tuple83.Item2;
            bool flag41 = tuple83.Item3;
            Key item142 = tuple84.Item1;
            FSharpList<Key> item242 = tuple84.Item2;
            bool flag42 = tuple84.Item3;
            int index79 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer21, item141, item142);
            int index80 = index79 != 0 ? index79 : item241.CompareTo((object) item242, genericComparer21);
            int index81 = index80 != 0 ? index80 : (!flag41 ? 0 : 1) < (!flag42 ? 0 : 1) ? -1 : (!flag41 ? 0 : 1) > (!flag42 ? 0 : 1) ? 1 : 0;
            if (index81 < 0)
                return index81;
            if (index81 > 0)
                return index81;
            Tuple<Key, FSharpList<Key>, bool> tuple85 = miniColorPallet3HotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple86 = obj.miniColorPallet3HotKey;
            IComparer genericComparer22 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple87 = tuple85;
            Tuple<Key, FSharpList<Key>, bool> tuple88 = tuple86;
            Key item143 = tuple87.Item1;
            FSharpList<Key> item243 = tuple87.Item2;
            bool flag43 = tuple87.Item3;
            Key item144 = tuple88.Item1;
            FSharpList<Key> item244 = tuple88.Item2;
            bool flag44 = tuple88.Item3;
            int index82 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer22, item143, item144);
            int index83 = index82 != 0 ? index82 : item243.CompareTo((object) item244, genericComparer22);
            int index84 = index83 != 0 ? index83 : (!flag43 ? 0 : 1) < (!flag44 ? 0 : 1) ? -1 : (!flag43 ? 0 : 1) > (!flag44 ? 0 : 1) ? 1 : 0;
            if (index84 < 0)
                return index84;
            if (index84 > 0)
                return index84;
            // miniColorPallet4HotKey is the last tuple in the chain. After it, the comparison
            // moves on to the stored window geometry.
            Tuple<Key, FSharpList<Key>, bool> tuple89 = miniColorPallet4HotKey;
            Tuple<Key, FSharpList<Key>, bool> tuple90 = obj.miniColorPallet4HotKey;
            IComparer genericComparer23 = LanguagePrimitives.GenericComparer;
            Tuple<Key, FSharpList<Key>, bool> tuple91 = tuple89;
            Tuple<Key, FSharpList<Key>, bool> tuple92 = tuple90;
            Key item145 = tuple91.Item1;
            FSharpList<Key> item245 = tuple91.Item2;
            bool flag45 = tuple91.Item3;
            Key item146 = tuple92.Item1;
            FSharpList<Key> item246 = tuple92.Item2;
            bool flag46 = tuple92.Item3;
            int index85 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(genericComparer23, item145, item146);
            int index86 = index85 != 0 ? index85 : item245.CompareTo((object) item246, genericComparer23);
            int index87 = index86 != 0 ? index86 : (!flag45 ? 0 : 1) < (!flag46 ? 0 : 1) ? -1 : (!flag45 ? 0 : 1) > (!flag46 ? 0 : 1) ? 1 : 0;
            if (index87 < 0)
                return index87;
            if (index87 > 0)
                return index87;
            // lastScreenSize is an optional pair of ints. None sorts before any Some, and two Some
            // pairs are compared by their first component, then by their second. For example, Some
            // (1920, 1080) against Some (1920, 1200) ties on 1920 and then gives a negative result
            // from 1080 against 1200.
            int index88 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(LanguagePrimitives.GenericComparer, lastScreenSize, obj.lastScreenSize);
            if (index88 < 0)
                return index88;
            if (index88 > 0)
                return index88;
            // Follows the same rule as lastScreenSize.
            int index89 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(LanguagePrimitives.GenericComparer, lastScreenPos, obj.lastScreenPos);
            if (index89 < 0)
                return index89;
            if (index89 > 0)
                return index89;
            IComparer genericComparer24 = LanguagePrimitives.GenericComparer;
            // lastUIScale is a plain double, so it has no None case. It is compared with operators
            // first and falls back to the generic comparer only when none of the operators settles
            // the pair.
            double ownScale = lastUIScale;
            double otherScale = obj.lastUIScale;
            // The ordinary cases are settled by the operators. For example, 1.25 against 1.5 gives
            // -1 from the first test, and 2.0 against 2.0 gives 0 from the equality test. All
            // three tests are false only when a NaN is involved, and only then is the generic
            // comparer consulted, so the ordering of NaN is left to it.
            int index90 = ownScale < otherScale ? -1 : ownScale > otherScale ? 1 : ownScale == otherScale ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(genericComparer24, ownScale, otherScale);
            if (index90 < 0)
                return index90;
            if (index90 > 0)
                return index90;
            // licence is optional. None sorts first, and two Some values are ordered by the
            // licence settings type's own comparison under the generic comparer.
            int index91 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<LicenceSettings>>(LanguagePrimitives.GenericComparer, licence, obj.licence);
            if (index91 < 0)
                return index91;
            if (index91 > 0)
                return index91;
            // saveScreenshotMode uses the same option rule: None first, then the mode values in
            // their own order.
            int index92 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<SaveScreenShotMode>>(LanguagePrimitives.GenericComparer, saveScreenshotMode, obj.saveScreenshotMode);
            if (index92 < 0)
                return index92;
            if (index92 > 0)
                return index92;
            // saveScreenshotFolder is an optional string. F#'s generic comparison orders strings
            // ordinally, character code by character code, so "B" sorts before "a" because 'B' has
            // the lower code. The comparison is not culture-aware, and the result is not clamped.
            int index93 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, saveScreenshotFolder, obj.saveScreenshotFolder);
            if (index93 < 0)
                return index93;
            if (index93 > 0)
                return index93;
            // screenshotOfRegion through arrowToolTipShown are optional flags with the same None, false, true order as eachToolTracksItsOwnSize.
            int index94 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, screenshotOfRegion, obj.screenshotOfRegion);
            if (index94 < 0)
                return index94;
            if (index94 > 0)
                return index94;
            // lineToolTipShown and the three tooltip flags after it are compared line, ellipse,
            // rectangle, arrow. A difference in an earlier flag decides before a later one is
            // read.
            int index95 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, lineToolTipShown, obj.lineToolTipShown);
            if (index95 < 0)
                return index95;
            if (index95 > 0)
                return index95;
            int index96 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, ellipseToolTipShown, obj.ellipseToolTipShown);
            if (index96 < 0)
                return index96;
            if (index96 > 0)
                return index96;
            int index97 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, rectangleToolTipShown, obj.rectangleToolTipShown);
            if (index97 < 0)
                return index97;
            if (index97 > 0)
                return index97;
            int index98 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(LanguagePrimitives.GenericComparer, arrowToolTipShown, obj.arrowToolTipShown);
            if (index98 < 0)
                return index98;
            if (index98 > 0)
                return index98;
            // language is optional. None sorts before any Some, and Some values are ordered by the
            // language type's own comparison. This is the last early return before installId.
            int index99 = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<LangugaeMode>>(LanguagePrimitives.GenericComparer, language, obj.language);
            if (index99 < 0)
                return index99;
            if (index99 > 0)
                return index99;
            // installId is the last field, and its result is returned as is, so 0 here means every
            // compared field tied. A field appended after installId needs its own nonzero early return
            // above this line, or it will never be consulted.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(LanguagePrimitives.GenericComparer, installId, obj.installId);
        }
    }
}
