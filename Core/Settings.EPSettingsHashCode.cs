/*
 * Produces the hash code of an EPSettings value by folding its setting fields, one at a time and
 * in a fixed order, into a single int accumulator. Each field is first hashed with the supplied
 * comparer, so options, tuples and nested settings are hashed by structure. The result is then
 * mixed in by a local shift-and-add step. The parameterless override passes F#'s generic equality
 * comparer into this same routine.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Settings {
    public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, IComparable, IStructuralComparable {
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                // Adds the constant, the new value, the accumulator shifted left by six and the
                // accumulator shifted right by two. For example, from acc 0 and value 5 the result
                // is -1640531522.
                int Mix(int acc, int value) => -1640531527 + (value + ((acc << 6) + (acc >> 2)));
                // Sends every field through the given comparer, so values held inside options and
                // tuples are hashed by structure.
                int Hash<T>(T value) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, value);
                // Hashes one hotkey binding tuple from its key, its list of keys and its flag.
                int HashBinding(Tuple<Key, FSharpList<Key>, bool> binding) {
                    int keyHash = Hash<Key>(binding.Item1);
                    // Since + binds tighter than ^, this is (keyHash * 33) ^ listHash, and the
                    // next line repeats the step with the flag as 1 or 0. For keyHash 1, list hash
                    // 0 and flag true, this gives 33, then 1089 ^ 1 = 1088.
                    int combined = (keyHash << 5) + keyHash ^ binding.Item2.GetHashCode(comp);
                    return (combined << 5) + combined ^ (binding.Item3 ? 1 : 0);
                }

                // Field order is part of the result, so reordering any of these lines changes the
                // hash of every settings value.
                int hash = 0;
                hash = Mix(hash, Hash<FSharpOption<string>>(this.installId));
                hash = Mix(hash, Hash<FSharpOption<Settings.LangugaeMode>>(this.language));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.arrowToolTipShown));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.rectangleToolTipShown));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ellipseToolTipShown));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.lineToolTipShown));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.screenshotOfRegion));
                hash = Mix(hash, Hash<FSharpOption<string>>(this.saveScreenshotFolder));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.SaveScreenShotMode>>(this.saveScreenshotMode));
                hash = Mix(hash, Hash<FSharpOption<Settings.LicenceSettings>>(this.licence));
                // The UI scale is a plain double rather than an option, but it is still hashed
                // through the comparer.
                hash = Mix(hash, Hash<double>(this.lastUIScale));
                hash = Mix(hash, Hash<FSharpOption<Tuple<int, int>>>(this.lastScreenPos));
                hash = Mix(hash, Hash<FSharpOption<Tuple<int, int>>>(this.lastScreenSize));

                // The array fixes the order in which the hotkey bindings are mixed, and each entry
                // gets exactly one Mix call.
                var keyBindings = new[] {
                    this.miniColorPallet4HotKey, this.miniColorPallet3HotKey, this.miniColorPallet2HotKey, this.miniColorPallet1HotKey, this.toggleToolbarVisibleHotKey, this.lastColorHotKey,
                    this.blackboardHotKey, this.whiteboardHotKey, this.textHotKey, this.arrowHotKey, this.rectangleHotKey,
                    this.ellipseHotKey, this.lineHotKey,
                    this.strokSizeDownHotKey, this.strokeSizeUpHotKey, this.screenshotHotkey, this.clearHotkey, this.undoHotkey,
                    this.eraserHotkey, this.highlighterHotkey, this.pencilHotkey, this.cursorHotkey, this.inkVisibleHotkey
                };
                foreach (Tuple<Key, FSharpList<Key>, bool> binding in keyBindings)
                    hash = Mix(hash, HashBinding(binding));

                hash = Mix(hash, Hash<FSharpOption<ViewModel.Color>>(this.brushColor));
                // Plain bool fields are mixed in directly as 1 or 0 instead of going through the
                // comparer.
                hash = Mix(hash, this.enableHotkeys ? 1 : 0);
                hash = Mix(hash, this.sendStatistics ? 1 : 0);
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.checkForUpdatesOnStartup));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.startOnWindowsLogin));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.toolbarDoesNotMoveWhenSystemTrayIconClicked));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.mouseWheelChangesPenSize));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.showCurrentToolTooltip));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.toolbarAlwaysVisibleWhenInkVisible));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.eachToolTracksItsOwnSize));
                hash = Mix(hash, this.rememberContentWhenClosed ? 1 : 0);
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.rectangleSize));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.ellipseSize));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.arrowSize));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.lineSize));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.highlighterSize));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.textSize));
                // The brush size hashes itself with the same comparer.
                hash = Mix(hash, this.brushSize.GetHashCode(comp));
                return hash;
            }
            return 0;
        }

        public override sealed int GetHashCode() {
            // Delegates to the comparer overload, so both overloads give the same hash when that
            // comparer is used.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
