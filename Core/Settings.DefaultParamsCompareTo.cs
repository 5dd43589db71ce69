/*
 * Orders two default-settings parameter records by comparing their hotkey entries one pair at a
 * time in a fixed sequence, then the screenshot folder path. CompareTo builds two matching arrays
 * of hotkey tuples and passes each pair to CompareEntries, which compares the key, then the key
 * list, then the flag. The first nonzero result decides the order.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Settings {
    public sealed partial class CreateDefaultSettingsParams<Key> : IEquatable<Settings.CreateDefaultSettingsParams<Key>>,
        IStructuralEquatable, IComparable<Settings.CreateDefaultSettingsParams<Key>>, IComparable, IStructuralComparable {
        public int CompareTo(Settings.CreateDefaultSettingsParams<Key> obj) {
            // A null argument sorts before any instance, so a non-null receiver returns 1.
            if (obj == null) {
                return 1;
            }

            IComparer comparer = LanguagePrimitives.GenericComparer;

            // Both arrays must list the same fields in the same order, because entries are paired
            // by index; that order also sets which hotkey takes priority.
            Tuple<Key, FSharpList<Key>, bool>[] ownEntries = {
                inkVisibleHotkey, cursorHotkey, pencilHotkey, highlighterHotkey, eraserHotkey, undoHotkey, clearHotkey, screenshotHotkey, strokeSizeUpHotKey, strokSizeDownHotKey, lineHotKey, ellipseHotKey,
                rectangleHotKey, arrowHotKey, textHotKey, whiteboardHotKey, blackboardHotKey, lastColorHotKey, toggleToolbarVisibleHotKey, miniColorPallet1HotKey, miniColorPallet2HotKey, miniColorPallet3HotKey, miniColorPallet4HotKey
            };
            Tuple<Key, FSharpList<Key>, bool>[] otherEntries = {
                obj.inkVisibleHotkey, obj.cursorHotkey, obj.pencilHotkey, obj.highlighterHotkey, obj.eraserHotkey, obj.undoHotkey, obj.clearHotkey, obj.screenshotHotkey, obj.strokeSizeUpHotKey, obj.strokSizeDownHotKey, obj.lineHotKey, obj.ellipseHotKey,
                obj.rectangleHotKey, obj.arrowHotKey, obj.textHotKey, obj.whiteboardHotKey, obj.blackboardHotKey, obj.lastColorHotKey, obj.toggleToolbarVisibleHotKey, obj.miniColorPallet1HotKey, obj.miniColorPallet2HotKey, obj.miniColorPallet3HotKey, obj.miniColorPallet4HotKey
            };

            for (int index = 0; index < ownEntries.Length; index++) {
                int result = CompareEntries(comparer, ownEntries[index], otherEntries[index]);
                if (result != 0) {
                    return result;
                }
            }

            // Reached only when all 23 hotkey pairs tie; ordinal comparison uses character codes,
            // not culture rules.
            return string.CompareOrdinal(saveScreenshotFolder, obj.saveScreenshotFolder);
        }

        private static int CompareEntries(IComparer comparer,
            Tuple<Key, FSharpList<Key>, bool> left, Tuple<Key, FSharpList<Key>, bool> right) {
            int result = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(comparer, left.Item1, right.Item1);
            if (result != 0) {
                return result;
            }

            // The lists are compared element by element using the F# generic comparer.
            result = left.Item2.CompareTo((object)right.Item2, comparer);
            if (result != 0) {
                return result;
            }

            // Mapping false to 0 and true to 1 puts false before true, so false against true gives
            // -1.
            int leftFlag = left.Item3 ? 1 : 0;
            int rightFlag = right.Item3 ? 1 : 0;
            if (leftFlag < rightFlag) {
                return -1;
            }
            return leftFlag > rightFlag ? 1 : 0;
        }
    }
}
