using System;
using System.Collections;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Settings {
    [System.Serializable]
    public sealed partial class EPSettings<Key> : IEquatable<EPSettings<Key>>, IStructuralEquatable, IComparable<EPSettings<Key>>, IComparable, IStructuralComparable {
        public int GetHashCode(IEqualityComparer comp) {
            if (this != null) {
                // Mix is order-sensitive and wraps silently on overflow, so moving any field line
                // changes every hash computed after it. Example: Mix(0, 1) = -1640531527 + 1 =
                // -1640531526.
                int Mix(int acc, int value) => -1640531527 + (value + ((acc << 6) + (acc >> 2)));
                // Nested values are hashed with the caller's comparer, so a custom comparer
                // reaches option contents and tuple items too.
                int Hash<T>(T value) => LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, value);
                int HashBinding(Tuple<Key, FSharpList<Key>, bool> binding) {
                    int keyHash = Hash<Key>(binding.Item1);
                    // Addition binds tighter than XOR, so this is (keyHash * 33) ^ listHash. With
                    // keyHash = 1 it gives 33 ^ listHash.
                    int combined = (keyHash << 5) + keyHash ^ binding.Item2.GetHashCode(comp);
                    return (combined << 5) + combined ^ (binding.Item3 ? 1 : 0);
                }

                int hash = 0;
                hash = Mix(hash, Hash<FSharpOption<string>>(this.CountdownCommand));
                hash = Mix(hash, Hash<FSharpOption<Settings.LangugaeMode>>(this.LanguageMode));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowLastStroke));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.PressureBar));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.PenTip));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.DefaultShowBottomRight));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.DefaultShowBottomLeft));
                hash = Mix(hash, Hash<FSharpOption<string>>(this.ScreenShotFolder));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.SaveScreenShotMode>>(this.SaveScreenShotMode));
                hash = Mix(hash, Hash<FSharpOption<Settings.LicenceSettings>>(this.Licences));
                hash = Mix(hash, Hash<double>(this.clockScale));
                hash = Mix(hash, Hash<FSharpOption<Tuple<int, int>>>(this.WarningColorAndSeconds));
                hash = Mix(hash, Hash<FSharpOption<Tuple<int, int>>>(this.QColorAndSeconds));

                // The array order fixes the order in which bindings enter the hash. Adding or
                // moving a key binding changes the result.
                var keyBindings = new[] {
                    this.KeyTouchMouse, this.KeyPenTrigger, this.KeyRedo, this.KeyUndo, this.KeyUp, this.KeyDown,
                    this.KeyPenSizeM, this.KeyPenSizeS, this.KeyZoomIn, this.KeyZoomOut, this.KeyCountdown,
                    this.KeyClear, this.KeyScreenShot,
                    this.KeyColor0, this.KeyColor1, this.KeyColor2, this.KeyColor3, this.KeyColor4,
                    this.KeyColor5, this.KeyColor6, this.KeyColor7, this.KeyColor8, this.KeyColor9
                };
                foreach (Tuple<Key, FSharpList<Key>, bool> binding in keyBindings)
                    hash = Mix(hash, HashBinding(binding));

                hash = Mix(hash, Hash<FSharpOption<ViewModel.Color>>(this.BackgoundColorOption));
                // Plain bool fields are mixed in directly as 0 or 1, without going through the
                // comparer.
                hash = Mix(hash, this.CloseOnMouseUp ? 1 : 0);
                hash = Mix(hash, this.AllowZoom ? 1 : 0);
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowBottomRightOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowBottomLeftOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowMidLeftOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowMidRightOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowMarkersOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ShowLinesOption));
                hash = Mix(hash, Hash<FSharpOption<bool>>(this.ExtraButtonShowGrid));
                hash = Mix(hash, this.draw_If_And_Only_If_Pen_Is_Near ? 1 : 0);
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.DefaultPenSizeOption));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.PenSize0Option));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.PenSize1Option));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.PenSize2Option));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.PenSize3Option));
                hash = Mix(hash, Hash<FSharpOption<ViewModel.PenSize>>(this.PenSize4Option));
                hash = Mix(hash, this.PenSizeHotkeys.GetHashCode(comp));
                return hash;
            }
            return 0;
        }

        public override sealed int GetHashCode() {
            // The parameterless overload delegates with the F# generic equality comparer, so both
            // overloads agree when given that comparer.
            return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
