using System;
using Microsoft.FSharp.Core;

// ReSharper disable InconsistentNaming
public static partial class Settings
{
    /// <summary>
    /// F# Record type for providing static information and file paths for settings
    /// </summary>
    public sealed partial class CreateDefaultSettingsParams<Key> : IEquatable<Settings.CreateDefaultSettingsParams<Key>>, IComparable, System.Collections.IStructuralEquatable, IComparable<Settings.CreateDefaultSettingsParams<Key>>, System.Collections.IStructuralComparable
    {
        /// <summary>
        /// Orders two key binding entries field by field: main key first, then the list of
        /// alternative keys, then the on/off flag. The first field that differs decides the result,
        /// so later fields only matter when every earlier field is equal.
        /// </summary>
        private static int CompareParamsWith(Tuple<Key, Microsoft.FSharp.Collections.FSharpList<Key>, bool> left, Tuple<Key, Microsoft.FSharp.Collections.FSharpList<Key>, bool> right, System.Collections.IComparer comp)
        {
            // The main key goes through the supplied comparer rather than Key's own ordering, so a
            // caller can change how keys rank by passing a different comparer.
            int keyResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1);
            if (keyResult != 0)
            {
                return keyResult;
            }
            // The alternative key lists are compared with the same comparer, element by element.
            // Two lists with equal elements in the same order compare as equal; reordering the
            // alternatives can change the result.
            int listResult = left.Item2.CompareTo((object)right.Item2, comp);
            if (listResult != 0)
            {
                return listResult;
            }
            // The flag is compared last, with false ordering before true.
            return left.Item3.CompareTo(right.Item3);
        }

        /// <summary>
        /// Orders two settings records by their binding entries in a fixed sequence, then by the
        /// screenshot folder. Moving a field in this sequence changes the sort order of any collection
        /// that holds these records.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast throws InvalidCastException when obj is a different type, so mixing record
            // types in one sorted collection fails here rather than returning a result.
            Settings.CreateDefaultSettingsParams<Key> other = (Settings.CreateDefaultSettingsParams<Key>)obj;
            // A null argument sorts before this instance, so every non-null record compares
            // greater than null.
            if ((Settings.CreateDefaultSettingsParams<Key>)obj == null)
            {
                return 1;
            }
            // Each entry is checked in turn and any nonzero result returns at once. For example,
            // if the ink-visible hotkeys differ, the cursor hotkeys and all later ones are never
            // looked at.
            int num = CompareParamsWith(this.inkVisibleHotkey, other.inkVisibleHotkey, comp);
            if (num < 0)
            {
                return num;
            }
            if (num > 0)
            {
                return num;
            }
            int num2 = CompareParamsWith(this.cursorHotkey, other.cursorHotkey, comp);
            if (num2 < 0)
            {
                return num2;
            }
            if (num2 > 0)
            {
                return num2;
            }
            int num3 = CompareParamsWith(this.pencilHotkey, other.pencilHotkey, comp);
            if (num3 < 0)
            {
                return num3;
            }
            if (num3 > 0)
            {
                return num3;
            }
            int num4 = CompareParamsWith(this.highlighterHotkey, other.highlighterHotkey, comp);
            if (num4 < 0)
            {
                return num4;
            }
            if (num4 > 0)
            {
                return num4;
            }
            int num5 = CompareParamsWith(this.eraserHotkey, other.eraserHotkey, comp);
            if (num5 < 0)
            {
                return num5;
            }
            if (num5 > 0)
            {
                return num5;
            }
            int num6 = CompareParamsWith(this.undoHotkey, other.undoHotkey, comp);
            if (num6 < 0)
            {
                return num6;
            }
            if (num6 > 0)
            {
                return num6;
            }
            int num7 = CompareParamsWith(this.clearHotkey, other.clearHotkey, comp);
            if (num7 < 0)
            {
                return num7;
            }
            if (num7 > 0)
            {
                return num7;
            }
            int num8 = CompareParamsWith(this.screenshotHotkey, other.screenshotHotkey, comp);
            if (num8 < 0)
            {
                return num8;
            }
            if (num8 > 0)
            {
                return num8;
            }
            int num9 = CompareParamsWith(this.strokeSizeUpHotKey, other.strokeSizeUpHotKey, comp);
            if (num9 < 0)
            {
                return num9;
            }
            if (num9 > 0)
            {
                return num9;
            }
            int num10 = CompareParamsWith(this.strokSizeDownHotKey, other.strokSizeDownHotKey, comp);
            if (num10 < 0)
            {
                return num10;
            }
            if (num10 > 0)
            {
                return num10;
            }
            int num11 = CompareParamsWith(this.lineHotKey, other.lineHotKey, comp);
            if (num11 < 0)
            {
                return num11;
            }
            if (num11 > 0)
            {
                return num11;
            }
            int num12 = CompareParamsWith(this.ellipseHotKey, other.ellipseHotKey, comp);
            if (num12 < 0)
            {
                return num12;
            }
            if (num12 > 0)
            {
                return num12;
            }
            int num13 = CompareParamsWith(this.rectangleHotKey, other.rectangleHotKey, comp);
            if (num13 < 0)
            {
                return num13;
            }
            if (num13 > 0)
            {
                return num13;
            }
            int num14 = CompareParamsWith(this.arrowHotKey, other.arrowHotKey, comp);
            if (num14 < 0)
            {
                return num14;
            }
            if (num14 > 0)
            {
                return num14;
            }
            int num15 = CompareParamsWith(this.textHotKey, other.textHotKey, comp);
            if (num15 < 0)
            {
                return num15;
            }
            if (num15 > 0)
            {
                return num15;
            }
            int num16 = CompareParamsWith(this.whiteboardHotKey, other.whiteboardHotKey, comp);
            if (num16 < 0)
            {
                return num16;
            }
            if (num16 > 0)
            {
                return num16;
            }
            int num17 = CompareParamsWith(this.blackboardHotKey, other.blackboardHotKey, comp);
            if (num17 < 0)
            {
                return num17;
            }
            if (num17 > 0)
            {
                return num17;
            }
            int num18 = CompareParamsWith(this.lastColorHotKey, other.lastColorHotKey, comp);
            if (num18 < 0)
            {
                return num18;
            }
            if (num18 > 0)
            {
                return num18;
            }
            int num19 = CompareParamsWith(this.toggleToolbarVisibleHotKey, other.toggleToolbarVisibleHotKey, comp);
            if (num19 < 0)
            {
                return num19;
            }
            if (num19 > 0)
            {
                return num19;
            }
            int num20 = CompareParamsWith(this.miniColorPallet1HotKey, other.miniColorPallet1HotKey, comp);
            if (num20 < 0)
            {
                return num20;
            }
            if (num20 > 0)
            {
                return num20;
            }
            int num21 = CompareParamsWith(this.miniColorPallet2HotKey, other.miniColorPallet2HotKey, comp);
            if (num21 < 0)
            {
                return num21;
            }
            if (num21 > 0)
            {
                return num21;
            }
            int num22 = CompareParamsWith(this.miniColorPallet3HotKey, other.miniColorPallet3HotKey, comp);
            if (num22 < 0)
            {
                return num22;
            }
            if (num22 > 0)
            {
                return num22;
            }
            int num23 = CompareParamsWith(this.miniColorPallet4HotKey, other.miniColorPallet4HotKey, comp);
            if (num23 < 0)
            {
                return num23;
            }
            if (num23 > 0)
            {
                return num23;
            }
            // The screenshot folder is the final tie-breaker, used only when all twenty-three entries
            // are equal. Ordinal comparison ranks by character code, ignoring culture and case
            // folding, so "B" orders before "a". A null path orders before any non-null path.
            return string.CompareOrdinal(this.saveScreenshotFolder, other.saveScreenshotFolder);
        }
    }
}
