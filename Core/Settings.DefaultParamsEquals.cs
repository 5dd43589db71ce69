/*
 * Gives the default-settings parameter object value equality: two instances are equal when every
 * hotkey tuple (a key, a list of keys and a flag) matches element by element and the screenshot
 * folder strings match. The object overload narrows its argument to this type and hands it to the
 * typed overload, so both paths give the same answer.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;

public static partial class Settings
{
  public sealed partial class CreateDefaultSettingsParams<Key> : IEquatable<Settings.CreateDefaultSettingsParams<Key>>, IStructuralEquatable, IComparable<Settings.CreateDefaultSettingsParams<Key>>, IComparable, IStructuralComparable
  {
    /// <summary>
    /// Tuples are compared element by element, and the key lists by content and order, so two
    /// distinct list instances holding [A; B] are equal, while [A; B] and [B; A] are not.
    /// </summary>
    public bool Equals(Settings.CreateDefaultSettingsParams<Key> obj)
    {
      if (this != null)
      {
        // A null obj fails here. Every term is joined by &&, so the nesting does not change the
        // result, and evaluation stops at the first field that differs.
        if (obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.inkVisibleHotkey, obj.inkVisibleHotkey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.cursorHotkey, obj.cursorHotkey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.pencilHotkey, obj.pencilHotkey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.highlighterHotkey, obj.highlighterHotkey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.eraserHotkey, obj.eraserHotkey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.undoHotkey, obj.undoHotkey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.clearHotkey, obj.clearHotkey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.screenshotHotkey, obj.screenshotHotkey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.strokeSizeUpHotKey, obj.strokeSizeUpHotKey))) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.strokSizeDownHotKey, obj.strokSizeDownHotKey))) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.lineHotKey, obj.lineHotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.ellipseHotKey, obj.ellipseHotKey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.rectangleHotKey, obj.rectangleHotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.arrowHotKey, obj.arrowHotKey)) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.textHotKey, obj.textHotKey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.whiteboardHotKey, obj.whiteboardHotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.blackboardHotKey, obj.blackboardHotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.lastColorHotKey, obj.lastColorHotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.toggleToolbarVisibleHotKey, obj.toggleToolbarVisibleHotKey) && (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.miniColorPallet1HotKey, obj.miniColorPallet1HotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.miniColorPallet2HotKey, obj.miniColorPallet2HotKey)))))
          return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.miniColorPallet3HotKey, obj.miniColorPallet3HotKey) && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Tuple<Key, FSharpList<Key>, bool>>(this.miniColorPallet4HotKey, obj.miniColorPallet4HotKey) && string.Equals(this.saveScreenshotFolder, obj.saveScreenshotFolder);
        // Reached when obj is null or any hotkey from the ink-visible one through the second mini
        // palette differs.
        return false;
      }
      // Reached only when this is null, so the result is true just when obj is null as well.
      return obj == null;
    }

    /// <summary>
    /// Overriding the object overload lets collections and dictionaries that call Equals(object)
    /// compare these parameters by value.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
      // as yields null for null, for any other type, and for this class built with a different Key
      // type argument.
      Settings.CreateDefaultSettingsParams<Key> settingsParams = obj as Settings.CreateDefaultSettingsParams<Key>;
      if (settingsParams != null)
        return this.Equals(settingsParams);
      // For example, comparing against a string returns false instead of throwing.
      return false;
    }
  }
}
