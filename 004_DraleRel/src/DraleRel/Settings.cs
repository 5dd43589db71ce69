using System;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace DraleRel
{
    public static partial class Settings
    {
        public sealed partial class CreateDefaultSettingsParams<Key> : global::System.IEquatable<Settings.CreateDefaultSettingsParams<Key>>, global::System.Collections.IStructuralEquatable, global::System.IComparable<Settings.CreateDefaultSettingsParams<Key>>, global::System.IComparable, global::System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Hashes one shortcut entry by folding the main key, the alternative key list and the
            /// on/off flag in that order, multiplying by 33 at each step. With key hash 3 and list
            /// hash 0 this gives 99, then 99 * 33 = 3267, and XOR 1 for an enabled flag gives 3266.
            /// </summary>
            private static int HashEntry(Tuple<Key, FSharpList<Key>, bool> entry, global::System.Collections.IEqualityComparer comp)
            {
                int keyHash = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Key>(comp, entry.Item1);
                // The key list is hashed through the same comparer, so its element hashes match
                // the main key's.
                int keysHash = ((keyHash << 5) + keyHash) ^ entry.Item2.GetHashCode(comp);
                return ((keysHash << 5) + keysHash) ^ (entry.Item3 ? 1 : 0);
            }

            public int GetHashCode(global::System.Collections.IEqualityComparer comp)
            {
                bool flag = this == null;
                int result;
                if (flag)
                {
                    result = 0;
                }
                else
                {
                    int num = 0;
                    // Each step mixes the previous value into the next, so the result depends on
                    // field order. The fields folded here must be the ones equality compares, or
                    // equal records could hash differently. The arithmetic relies on unchecked int
                    // wrapping. A null text value counts as 0.
                    num = -1640531527 + (((object)this.acd == null ? 0 : this.acd.GetHashCode()) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.acc, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.acb, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.aca, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abz, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.aby, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abx, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abw, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abv, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abu, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abt, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abs, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abr, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abq, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abp, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abo, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abn, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abm, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abl, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abk, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abj, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abi, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abh, comp) + ((num << 6) + (num >> 2)));
                    num = -1640531527 + (HashEntry(this.abg, comp) + ((num << 6) + (num >> 2)));
                    result = num;
                }
                return result;
            }

            public sealed override int GetHashCode()
            {
                bool flag = this == null;
                int result;
                if (flag)
                {
                    result = 0;
                }
                else
                {
                    // Uses the F# structural comparer so the plain hash agrees with structural
                    // equality.
                    result = this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
                return result;
            }
        }
    }
}
