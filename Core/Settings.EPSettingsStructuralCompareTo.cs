/*
 * Gives EPSettings<Key> a structural ordering. CompareTo checks the fields in a fixed order and
 * returns the first non-zero result, so earlier fields outrank later ones, and 0 means every field
 * compared equal. Option, tuple and string fields go through F#'s generic comparison with the
 * caller's IComparer. Three private helpers handle the plain bools, the double scale and the
 * hotkey tuples, and CompareKeyTuple reuses CompareFlag for its own bool part. Reordering the
 * checks changes how any sorted collection of settings is ordered.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;

public static partial class Settings
{
    public sealed partial class EPSettings<Key> : IEquatable<global::Settings.EPSettings<Key>>, IStructuralEquatable, IComparable<global::Settings.EPSettings<Key>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The comparer passed in is forwarded to every nested comparison, so a caller-supplied
        /// IComparer decides the ordering of all field values and not only the top level.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // A null obj survives this cast and is handled below. An obj of any other type makes
            // the cast throw InvalidCastException before any field is read.
            global::Settings.EPSettings<Key> other = (global::Settings.EPSettings<Key>)obj;
            // Null sorts before any instance. A null receiver gives -1 against a non-null obj and
            // 0 against another null.
            if (this == null)
            {
                return ((global::Settings.EPSettings<Key>)obj != null) ? -1 : 0;
            }
            // Reached only with a non-null receiver, so a null obj ranks below it and the method
            // returns 1.
            if ((global::Settings.EPSettings<Key>)obj == null)
            {
                return 1;
            }

            // brushSize supplies its own CompareTo and gets the same comparer, so custom ordering reaches
            // nested values.
            int num = brushSize.CompareTo((object)other.brushSize, comp);
            // Every step returns at the first difference. For example, if the brushSize values
            // differ, none of the later fields are examined and that result is final.
            if (num != 0)
            {
                return num;
            }
            // Under F# generic comparison None sorts before Some. So when brushSize ties, a
            // settings value with no textSize ranks below one that has a textSize.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, textSize, other.textSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, highlighterSize, other.highlighterSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, lineSize, other.lineSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, arrowSize, other.arrowSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, ellipseSize, other.ellipseSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, rectangleSize, other.rectangleSize);
            if (num != 0)
            {
                return num;
            }
            // rememberContentWhenClosed, sendStatistics and enableHotkeys are plain bools and use CompareFlag rather than the option comparison.
            num = CompareFlag(rememberContentWhenClosed, other.rememberContentWhenClosed);
            if (num != 0)
            {
                return num;
            }
            // For these bool options the order is None, then Some false, then Some true. For
            // example, None against Some false gives a negative result.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, eachToolTracksItsOwnSize, other.eachToolTracksItsOwnSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, toolbarAlwaysVisibleWhenInkVisible, other.toolbarAlwaysVisibleWhenInkVisible);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, showCurrentToolTooltip, other.showCurrentToolTooltip);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, mouseWheelChangesPenSize, other.mouseWheelChangesPenSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, toolbarDoesNotMoveWhenSystemTrayIconClicked, other.toolbarDoesNotMoveWhenSystemTrayIconClicked);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, startOnWindowsLogin, other.startOnWindowsLogin);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, checkForUpdatesOnStartup, other.checkForUpdatesOnStartup);
            if (num != 0)
            {
                return num;
            }
            num = CompareFlag(sendStatistics, other.sendStatistics);
            if (num != 0)
            {
                return num;
            }
            num = CompareFlag(enableHotkeys, other.enableHotkeys);
            if (num != 0)
            {
                return num;
            }
            // brushColor is compared only after every size and flag above has tied, so two
            // settings that differ only in colour are ordered by this line.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.Color>>(comp, brushColor, other.brushColor);
            if (num != 0)
            {
                return num;
            }
            // Key bindings inkVisibleHotkey through miniColorPallet4HotKey all go through CompareKeyTuple, so every one of those
            // tuples must be non-null.
            num = CompareKeyTuple(comp, inkVisibleHotkey, other.inkVisibleHotkey);
            // This is the first of a run of hotkey checks. Each one compares the whole binding
            // tuple, and the first binding that differs decides the result.
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, cursorHotkey, other.cursorHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, pencilHotkey, other.pencilHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, highlighterHotkey, other.highlighterHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, eraserHotkey, other.eraserHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, undoHotkey, other.undoHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, clearHotkey, other.clearHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, screenshotHotkey, other.screenshotHotkey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, strokeSizeUpHotKey, other.strokeSizeUpHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, strokSizeDownHotKey, other.strokSizeDownHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, lineHotKey, other.lineHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, ellipseHotKey, other.ellipseHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, rectangleHotKey, other.rectangleHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, arrowHotKey, other.arrowHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, textHotKey, other.textHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, whiteboardHotKey, other.whiteboardHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, blackboardHotKey, other.blackboardHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, lastColorHotKey, other.lastColorHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, toggleToolbarVisibleHotKey, other.toggleToolbarVisibleHotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, miniColorPallet1HotKey, other.miniColorPallet1HotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, miniColorPallet2HotKey, other.miniColorPallet2HotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, miniColorPallet3HotKey, other.miniColorPallet3HotKey);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, miniColorPallet4HotKey, other.miniColorPallet4HotKey);
            if (num != 0)
            {
                return num;
            }
            // Tuples compare element by element. For example, Some(1920, 1080) against Some(1920,
            // 1200) ties on the first item and gives a negative result because 1080 < 1200.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(comp, lastScreenSize, other.lastScreenSize);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(comp, lastScreenPos, other.lastScreenPos);
            if (num != 0)
            {
                return num;
            }
            // lastUIScale is a double, so NaN goes through CompareNumber instead of the plain relational
            // operators.
            num = CompareNumber(comp, lastUIScale, other.lastUIScale);
            if (num != 0)
            {
                return num;
            }
            // The licence contents are ordered by LicenceSettings' own comparison, reached through
            // the same comparer. Its rules are not defined here.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Settings.LicenceSettings>>(comp, licence, other.licence);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.SaveScreenShotMode>>(comp, saveScreenshotMode, other.saveScreenshotMode);
            if (num != 0)
            {
                return num;
            }
            // F# generic comparison orders strings ordinally by character code, not by culture. So
            // two folder paths that differ only in letter case still compare as different.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, saveScreenshotFolder, other.saveScreenshotFolder);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, screenshotOfRegion, other.screenshotOfRegion);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, lineToolTipShown, other.lineToolTipShown);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, ellipseToolTipShown, other.ellipseToolTipShown);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, rectangleToolTipShown, other.rectangleToolTipShown);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, arrowToolTipShown, other.arrowToolTipShown);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Settings.LangugaeMode>>(comp, language, other.language);
            if (num != 0)
            {
                return num;
            }
            // The last field's result is returned directly. A 0 here means every earlier field
            // also tied, so the two settings are structurally equal.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, installId, other.installId);
        }

        /// <summary>
        /// Maps false to 0 and true to 1, so false sorts first. For example, CompareFlag(false,
        /// true) gives 0 &lt; 1 and returns -1, and two equal flags return 0.
        /// </summary>
        private static int CompareFlag(bool left, bool right)
        {
            int leftValue = left ? 1 : 0;
            int rightValue = right ? 1 : 0;
            return (leftValue < rightValue) ? (-1) : ((leftValue > rightValue) ? 1 : 0);
        }

        /// <summary>
        /// Ordinary numbers are settled by the three relational tests. A NaN on either side makes
        /// all three tests false, so control falls through to the comparer.
        /// </summary>
        private static int CompareNumber(IComparer comp, double left, double right)
        {
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
            // For example, with left = 2.5 and right = 2.5 neither of the tests above holds, and
            // this one returns 0.
            if (left == right)
            {
                return 0;
            }
            // Only NaN operands reach this line. For example, with left = NaN and right = 1.0, the
            // result is whatever the supplied comparer's generic double comparison gives.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
        }

        /// <summary>
        /// Orders two hotkey bindings by the main key first, then by the list of extra keys, then
        /// by the bool flag. Both tuples are read without a null check.
        /// </summary>
        private static int CompareKeyTuple(IComparer comp, Tuple<Key, FSharpList<Key>, bool> left, Tuple<Key, FSharpList<Key>, bool> right)
        {
            // The main keys are compared generically, so the result depends on how Key orders
            // under the supplied comparer.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1);
            if (num != 0)
            {
                return num;
            }
            // F# lists compare element by element, and a list that is a strict prefix of the other
            // sorts first. For example, [a] against [a; b] gives a negative result.
            num = left.Item2.CompareTo((object)right.Item2, comp);
            if (num != 0)
            {
                return num;
            }
            // Reached only when the key and the list both tie. For example, (k, [a], false)
            // against (k, [a], true) returns -1.
            return CompareFlag(left.Item3, right.Item3);
        }
    }
}
