/*
 * Structural equality for a settings parameter object under a caller-supplied equality comparer.
 * The object holds a set of hotkey entries, each a tuple of a key, a list of keys and a flag, plus
 * a screenshot folder path. Two instances are equal when each matching pair of entries agrees in
 * all three parts and the folder strings match.
 */
using Microsoft.FSharp.Core;

#pragma warning disable CS1591

public static partial class Settings
{
  public sealed partial class CreateDefaultSettingsParams<Key> : global::System.IEquatable<global::Settings.CreateDefaultSettingsParams<Key>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<global::Settings.CreateDefaultSettingsParams<Key>>, global::System.IComparable, global::System.Collections.IStructuralComparable
  {
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp)
    {
      // A null receiver counts as equal only to a null argument.
      if ((object) this == null)
        return obj == null;
      global::Settings.CreateDefaultSettingsParams<Key> other = obj as global::Settings.CreateDefaultSettingsParams<Key>;
      // A null argument, or an object of another type, is never equal.
      if (other == null)
        return false;

      // The local function captures comp, so the key and the key list use the same comparer that
      // the caller passed in.
      bool EntryEquals(global::System.Tuple<Key, global::Microsoft.FSharp.Collections.FSharpList<Key>, bool> left, global::System.Tuple<Key, global::Microsoft.FSharp.Collections.FSharpList<Key>, bool> right)
      {
        // The key goes through F# generic equality with comp rather than Key's own Equals, so a
        // custom comparer also applies to it.
        if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1))
          return false;
        // The key list is compared element by element through the list's own structural Equals,
        // using comp again.
        if (!left.Item2.Equals((object) right.Item2, comp))
          return false;
        return left.Item3 == right.Item3;
      }

      // The && chain stops at the first differing entry, so later entries are not compared. The
      // folder is compared last with ordinal, case-sensitive string equality, and two null folders
      // count as equal.
      return EntryEquals(this.inkVisibleHotkey, other.inkVisibleHotkey)
        && EntryEquals(this.cursorHotkey, other.cursorHotkey)
        && EntryEquals(this.pencilHotkey, other.pencilHotkey)
        && EntryEquals(this.highlighterHotkey, other.highlighterHotkey)
        && EntryEquals(this.eraserHotkey, other.eraserHotkey)
        && EntryEquals(this.undoHotkey, other.undoHotkey)
        && EntryEquals(this.clearHotkey, other.clearHotkey)
        && EntryEquals(this.screenshotHotkey, other.screenshotHotkey)
        && EntryEquals(this.strokeSizeUpHotKey, other.strokeSizeUpHotKey)
        && EntryEquals(this.strokSizeDownHotKey, other.strokSizeDownHotKey)
        && EntryEquals(this.lineHotKey, other.lineHotKey)
        && EntryEquals(this.ellipseHotKey, other.ellipseHotKey)
        && EntryEquals(this.rectangleHotKey, other.rectangleHotKey)
        && EntryEquals(this.arrowHotKey, other.arrowHotKey)
        && EntryEquals(this.textHotKey, other.textHotKey)
        && EntryEquals(this.whiteboardHotKey, other.whiteboardHotKey)
        && EntryEquals(this.blackboardHotKey, other.blackboardHotKey)
        && EntryEquals(this.lastColorHotKey, other.lastColorHotKey)
        && EntryEquals(this.toggleToolbarVisibleHotKey, other.toggleToolbarVisibleHotKey)
        && EntryEquals(this.miniColorPallet1HotKey, other.miniColorPallet1HotKey)
        && EntryEquals(this.miniColorPallet2HotKey, other.miniColorPallet2HotKey)
        && EntryEquals(this.miniColorPallet3HotKey, other.miniColorPallet3HotKey)
        && EntryEquals(this.miniColorPallet4HotKey, other.miniColorPallet4HotKey)
        && string.Equals(this.saveScreenshotFolder, other.saveScreenshotFolder);
    }
  }
}
