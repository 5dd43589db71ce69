/*
 * Computes structural hash codes for the default-settings parameter record. HashEntry reduces each
 * hotkey entry to one int. An entry is a tuple of a key, a list of keys and a flag.
 * GetHashCode(comp) folds the screenshot-folder string and then each hotkey entry, in a fixed
 * order, into one accumulator. The parameterless override calls GetHashCode(comp) with the generic
 * equality comparer, so both paths give the same hash.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

    public static partial class Settings
    {
        public sealed partial class CreateDefaultSettingsParams<Key> : global::System.IEquatable<Settings.CreateDefaultSettingsParams<Key>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Settings.CreateDefaultSettingsParams<Key>>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Combines the three tuple parts by multiplying the running hash by 33, as (h &lt;&lt;
            /// 5) + h, and XOR-ing in the next part. Example: a key hash of 1 and a list hash of 0
            /// give 33; with the flag true the result is 33 * 33 ^ 1 = 1088.
            /// </summary>
            private static int HashEntry(Tuple<Key, FSharpList<Key>, bool> entry, global::System.Collections.IEqualityComparer comp)
            {
                int keyHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Key>(comp, entry.Item1);
                // The key list is hashed through comp, so its elements use the same comparer as
                // the key itself.
                int keysHash = ((keyHash << 5) + keyHash) ^ entry.Item2.GetHashCode(comp);
                return ((keysHash << 5) + keysHash) ^ (entry.Item3 ? 1 : 0);
            }

            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                bool isNull = this == null;
                int result;
                if (isNull)
                {
                    result = 0;
                }
                else
                {
                    int num = 0;
                    // Each step adds the constant, the field's hash and (num << 6) + (num >> 2) of
                    // the previous value. On this first step num is 0, so the result is just the
                    // constant plus the folder hash. A null folder contributes 0. The folder is
                    // hashed with its own GetHashCode and not with comp. Reordering these lines
                    // changes every hash, and sums wrap on overflow in the default unchecked
                    // context.
                    num = -1640531527 + (((object)this.saveScreenshotFolder == null ? 0 : this.saveScreenshotFolder.GetHashCode()) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.miniColorPallet4HotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.miniColorPallet3HotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.miniColorPallet2HotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.miniColorPallet1HotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.toggleToolbarVisibleHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.lastColorHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.blackboardHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.whiteboardHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.textHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.arrowHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.rectangleHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.ellipseHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.lineHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.strokSizeDownHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.strokeSizeUpHotKey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.screenshotHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.clearHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.undoHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.eraserHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.highlighterHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.pencilHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.cursorHotkey, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.inkVisibleHotkey, comp) + ((num << 6) + (num >> 2)));
                    // The accumulator after the last hotkey entry is the hash.
                    result = num;
                }
                return result;
            }

            public sealed override int GetHashCode()
            {
                bool isNull = this == null;
                int result;
                if (isNull)
                {
                    result = 0;
                }
                else
                {
                    // Passing the generic equality comparer makes this hash agree with
                    // GetHashCode(comp) when it is given that comparer.
                    result = this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
                return result;
            }
        }
    }
