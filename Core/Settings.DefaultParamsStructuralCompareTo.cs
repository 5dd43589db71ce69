/*
 * Gives the settings record a structural ordering that uses a caller-supplied comparer. CompareTo
 * walks the record's hotkey tuples one field at a time in a fixed sequence. It hands each pair to
 * CompareParamsWith and returns the first nonzero result; if every tuple ties, it compares the
 * screenshot folder strings. CompareParamsWith orders one tuple by its first item, then its list,
 * then its flag, passing the same comparer down to Key values. Nothing is stored or changed, so
 * the result depends only on the two records and the comparer.
 */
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
        /// Compares two tuples of the same shape over their three items in order and stops at the
        /// first difference. The IComparer is passed down, not a default, so the caller's rules
        /// apply to Key values both in the first item and inside the list. Example: for left (k,
        /// [a], true) and right (k, [b], false) with a before b, the keys tie and the list result
        /// is negative, so that result is returned and the flags are never compared.
        /// </summary>
        private static int CompareParamsWith(Tuple<Key, Microsoft.FSharp.Collections.FSharpList<Key>, bool> left, Tuple<Key, Microsoft.FSharp.Collections.FSharpList<Key>, bool> right, System.Collections.IComparer comp)
        {
            // This is F# generic comparison for a type parameter. It hands comp on to Key values
            // that are structurally comparable, so Key ordering can follow the caller's comparer.
            int keyResult = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1);
            if (keyResult != 0)
            {
                return keyResult;
            }
            // The cast to object selects the IStructuralComparable overload that takes comp. F#
            // lists compare element by element with that comparer, and the first unequal element
            // decides. If one list is a prefix of the other, the shorter orders first, so an empty
            // list precedes any non-empty one.
            int listResult = left.Item2.CompareTo((object)right.Item2, comp);
            if (listResult != 0)
            {
                return listResult;
            }
            // This is reached only when both key and list tie. Boolean.CompareTo ranks false
            // before true, so a tuple whose flag is false sorts ahead of an otherwise equal tuple
            // whose flag is true.
            return left.Item3.CompareTo(right.Item3);
        }

        /// <summary>
        /// Orders two settings records by their binding entries in a fixed sequence, then by the
        /// screenshot folder. Moving a field in this sequence changes the sort order of any collection
        /// that holds these records.
        /// </summary>
        public int CompareTo(object obj, System.Collections.IComparer comp)
        {
            // The cast comes before the null test. A null obj casts to null without error, but an
            // object of any other type makes this cast throw InvalidCastException.
            Settings.CreateDefaultSettingsParams<Key> other = (Settings.CreateDefaultSettingsParams<Key>)obj;
            // A null argument ranks this record after it, and 1 is returned before any field is
            // read.
            if ((Settings.CreateDefaultSettingsParams<Key>)obj == null)
            {
                return 1;
            }
            // Each entry is checked in turn and any nonzero result returns at once. For example,
            // if the ink-visible hotkeys differ, the cursor hotkeys and all later ones are never
            // looked at.
            int inkVisibleOrder = CompareParamsWith(this.inkVisibleHotkey, other.inkVisibleHotkey, comp);
            // Both sign checks return the same value, so together they act as a nonzero test. The
            // value from CompareParamsWith passes out unchanged in sign and size, so callers
            // should test its sign rather than expect exactly -1 or 1.
            if (inkVisibleOrder < 0)
            {
                return inkVisibleOrder;
            }
            if (inkVisibleOrder > 0)
            {
                return inkVisibleOrder;
            }
            // This is reached only when the ink-visible tuples tie. Each following block repeats
            // the same pattern with the next field in the sequence.
            int cursorOrder = CompareParamsWith(this.cursorHotkey, other.cursorHotkey, comp);
            if (cursorOrder < 0)
            {
                return cursorOrder;
            }
            if (cursorOrder > 0)
            {
                return cursorOrder;
            }
            int pencilOrder = CompareParamsWith(this.pencilHotkey, other.pencilHotkey, comp);
            if (pencilOrder < 0)
            {
                return pencilOrder;
            }
            if (pencilOrder > 0)
            {
                return pencilOrder;
            }
            int highlighterOrder = CompareParamsWith(this.highlighterHotkey, other.highlighterHotkey, comp);
            if (highlighterOrder < 0)
            {
                return highlighterOrder;
            }
            if (highlighterOrder > 0)
            {
                return highlighterOrder;
            }
            int eraserOrder = CompareParamsWith(this.eraserHotkey, other.eraserHotkey, comp);
            if (eraserOrder < 0)
            {
                return eraserOrder;
            }
            if (eraserOrder > 0)
            {
                return eraserOrder;
            }
            int undoOrder = CompareParamsWith(this.undoHotkey, other.undoHotkey, comp);
            if (undoOrder < 0)
            {
                return undoOrder;
            }
            if (undoOrder > 0)
            {
                return undoOrder;
            }
            int clearOrder = CompareParamsWith(this.clearHotkey, other.clearHotkey, comp);
            if (clearOrder < 0)
            {
                return clearOrder;
            }
            if (clearOrder > 0)
            {
                return clearOrder;
            }
            // This compares the screenshot hotkey tuple. The screenshot folder path is a separate
            // string field that is compared only at the very end.
            int screenshotOrder = CompareParamsWith(this.screenshotHotkey, other.screenshotHotkey, comp);
            if (screenshotOrder < 0)
            {
                return screenshotOrder;
            }
            if (screenshotOrder > 0)
            {
                return screenshotOrder;
            }
            int strokeSizeUpOrder = CompareParamsWith(this.strokeSizeUpHotKey, other.strokeSizeUpHotKey, comp);
            if (strokeSizeUpOrder < 0)
            {
                return strokeSizeUpOrder;
            }
            if (strokeSizeUpOrder > 0)
            {
                return strokeSizeUpOrder;
            }
            int strokeSizeDownOrder = CompareParamsWith(this.strokSizeDownHotKey, other.strokSizeDownHotKey, comp);
            if (strokeSizeDownOrder < 0)
            {
                return strokeSizeDownOrder;
            }
            if (strokeSizeDownOrder > 0)
            {
                return strokeSizeDownOrder;
            }
            int lineOrder = CompareParamsWith(this.lineHotKey, other.lineHotKey, comp);
            if (lineOrder < 0)
            {
                return lineOrder;
            }
            if (lineOrder > 0)
            {
                return lineOrder;
            }
            int ellipseOrder = CompareParamsWith(this.ellipseHotKey, other.ellipseHotKey, comp);
            if (ellipseOrder < 0)
            {
                return ellipseOrder;
            }
            if (ellipseOrder > 0)
            {
                return ellipseOrder;
            }
            int rectangleOrder = CompareParamsWith(this.rectangleHotKey, other.rectangleHotKey, comp);
            if (rectangleOrder < 0)
            {
                return rectangleOrder;
            }
            if (rectangleOrder > 0)
            {
                return rectangleOrder;
            }
            int arrowOrder = CompareParamsWith(this.arrowHotKey, other.arrowHotKey, comp);
            if (arrowOrder < 0)
            {
                return arrowOrder;
            }
            if (arrowOrder > 0)
            {
                return arrowOrder;
            }
            int textOrder = CompareParamsWith(this.textHotKey, other.textHotKey, comp);
            if (textOrder < 0)
            {
                return textOrder;
            }
            if (textOrder > 0)
            {
                return textOrder;
            }
            int whiteboardOrder = CompareParamsWith(this.whiteboardHotKey, other.whiteboardHotKey, comp);
            if (whiteboardOrder < 0)
            {
                return whiteboardOrder;
            }
            if (whiteboardOrder > 0)
            {
                return whiteboardOrder;
            }
            int blackboardOrder = CompareParamsWith(this.blackboardHotKey, other.blackboardHotKey, comp);
            if (blackboardOrder < 0)
            {
                return blackboardOrder;
            }
            if (blackboardOrder > 0)
            {
                return blackboardOrder;
            }
            int lastColorOrder = CompareParamsWith(this.lastColorHotKey, other.lastColorHotKey, comp);
            if (lastColorOrder < 0)
            {
                return lastColorOrder;
            }
            if (lastColorOrder > 0)
            {
                return lastColorOrder;
            }
            int toggleToolbarVisibleOrder = CompareParamsWith(this.toggleToolbarVisibleHotKey, other.toggleToolbarVisibleHotKey, comp);
            if (toggleToolbarVisibleOrder < 0)
            {
                return toggleToolbarVisibleOrder;
            }
            if (toggleToolbarVisibleOrder > 0)
            {
                return toggleToolbarVisibleOrder;
            }
            // The four mini palette tuples are compared in ascending number, so pallet 1 decides
            // before pallet 2, and so on. They are the last tuple fields before the folder
            // tie-breaker.
            int miniColorPallet1Order = CompareParamsWith(this.miniColorPallet1HotKey, other.miniColorPallet1HotKey, comp);
            if (miniColorPallet1Order < 0)
            {
                return miniColorPallet1Order;
            }
            if (miniColorPallet1Order > 0)
            {
                return miniColorPallet1Order;
            }
            int miniColorPallet2Order = CompareParamsWith(this.miniColorPallet2HotKey, other.miniColorPallet2HotKey, comp);
            if (miniColorPallet2Order < 0)
            {
                return miniColorPallet2Order;
            }
            if (miniColorPallet2Order > 0)
            {
                return miniColorPallet2Order;
            }
            int miniColorPallet3Order = CompareParamsWith(this.miniColorPallet3HotKey, other.miniColorPallet3HotKey, comp);
            if (miniColorPallet3Order < 0)
            {
                return miniColorPallet3Order;
            }
            if (miniColorPallet3Order > 0)
            {
                return miniColorPallet3Order;
            }
            int miniColorPallet4Order = CompareParamsWith(this.miniColorPallet4HotKey, other.miniColorPallet4HotKey, comp);
            if (miniColorPallet4Order < 0)
            {
                return miniColorPallet4Order;
            }
            // If pallet 4 also ties, every tuple field has matched, and control falls through to
            // the folder comparison.
            if (miniColorPallet4Order > 0)
            {
                return miniColorPallet4Order;
            }
            // The screenshot folder is the final tie-breaker, used only when all twenty-three entries
            // are equal. Ordinal comparison ranks by character code, ignoring culture and case
            // folding, so "B" orders before "a". A null path orders before any non-null path.
            return string.CompareOrdinal(this.saveScreenshotFolder, other.saveScreenshotFolder);
        }
    }
}
