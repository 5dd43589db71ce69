using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Collections;

public static partial class Settings
{
    public sealed partial class EPSettings<Key> : IEquatable<global::Settings.EPSettings<Key>>, IStructuralEquatable, IComparable<global::Settings.EPSettings<Key>>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Orders two records field by field in declaration order, and the first field that differs
        /// decides the result. Moving, adding or removing a step changes how saved settings sort.
        /// Option fields put None before Some, and false sorts before true.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            // The cast throws InvalidCastException when obj is not an EPSettings<Key> of the same
            // Key, and gives null when obj is null.
            global::Settings.EPSettings<Key> obj2 = (global::Settings.EPSettings<Key>)obj;
            global::Settings.EPSettings<Key> other = obj2;
            if (this == null)
            {
                return ((global::Settings.EPSettings<Key>)obj != null) ? -1 : 0;
            }
            // A non-null record sorts after null.
            if ((global::Settings.EPSettings<Key>)obj == null)
            {
                return 1;
            }

            // ze supplies its own CompareTo and gets the same comparer, so custom ordering reaches
            // nested values.
            int num = ze.CompareTo((object)other.ze, comp);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zf, other.zf);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zg, other.zg);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zh, other.zh);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zi, other.zi);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zj, other.zj);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.PenSize>>(comp, zk, other.zk);
            if (num != 0)
            {
                return num;
            }
            // zl, zt and zu are plain bools and use CompareFlag rather than the option comparison.
            num = CompareFlag(zl, other.zl);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zm, other.zm);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zn, other.zn);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zo, other.zo);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zp, other.zp);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zq, other.zq);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zr, other.zr);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, zs, other.zs);
            if (num != 0)
            {
                return num;
            }
            num = CompareFlag(zt, other.zt);
            if (num != 0)
            {
                return num;
            }
            num = CompareFlag(zu, other.zu);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.Color>>(comp, zv, other.zv);
            if (num != 0)
            {
                return num;
            }
            // Key bindings zw through aas all go through CompareKeyTuple, so every one of those
            // tuples must be non-null.
            num = CompareKeyTuple(comp, zw, other.zw);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, zx, other.zx);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, zy, other.zy);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, zz, other.zz);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aaa, other.aaa);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aab, other.aab);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aac, other.aac);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aad, other.aad);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aae, other.aae);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aaf, other.aaf);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aag, other.aag);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aah, other.aah);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aai, other.aai);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aaj, other.aaj);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aak, other.aak);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aal, other.aal);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aam, other.aam);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aan, other.aan);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aao, other.aao);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aap, other.aap);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aaq, other.aaq);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aar, other.aar);
            if (num != 0)
            {
                return num;
            }
            num = CompareKeyTuple(comp, aas, other.aas);
            if (num != 0)
            {
                return num;
            }
            // Both values of the pair are compared, the first one before the second.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(comp, aat, other.aat);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Tuple<int, int>>>(comp, aau, other.aau);
            if (num != 0)
            {
                return num;
            }
            // aav is a double, so NaN goes through CompareNumber instead of the plain relational
            // operators.
            num = CompareNumber(comp, aav, other.aav);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Settings.LicenceSettings>>(comp, aaw, other.aaw);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<ViewModel.SaveScreenShotMode>>(comp, aax, other.aax);
            if (num != 0)
            {
                return num;
            }
            // Strings compare ordinally under F# generic comparison, so case and culture-specific
            // letters sort by char code.
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, aay, other.aay);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, aaz, other.aaz);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, aba, other.aba);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, abb, other.abb);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, abc, other.abc);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<bool>>(comp, abd, other.abd);
            if (num != 0)
            {
                return num;
            }
            num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<Settings.LangugaeMode>>(comp, abe, other.abe);
            if (num != 0)
            {
                return num;
            }
            // The last field's result is returned as is, so zero here means every field compared
            // equal.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpOption<string>>(comp, abf, other.abf);
        }

        /// <summary>
        /// Maps false to 0 and true to 1, so false sorts before true. The result is always -1, 0 or
        /// 1.
        /// </summary>
        private static int CompareFlag(bool left, bool right)
        {
            int leftValue = left ? 1 : 0;
            int rightValue = right ? 1 : 0;
            return (leftValue < rightValue) ? (-1) : ((leftValue > rightValue) ? 1 : 0);
        }

        /// <summary>
        /// The three relational tests cover every pair of ordinary numbers, including positive and
        /// negative infinity.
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
            if (left == right)
            {
                return 0;
            }
            // This is reached only when the three tests above all fail, which means at least one
            // operand is NaN. The order of NaN is then left to comp.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
        }

        /// <summary>
        /// Compares a key binding by its main key first, then by its list of keys, then by its
        /// flag. Neither tuple may be null, because Item1 is read without a check.
        /// </summary>
        private static int CompareKeyTuple(IComparer comp, Tuple<Key, FSharpList<Key>, bool> left, Tuple<Key, FSharpList<Key>, bool> right)
        {
            // Key values are compared through F# generic comparison with the given comparer, so
            // Key must be a type that comparison supports.
            int num = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<Key>(comp, left.Item1, right.Item1);
            if (num != 0)
            {
                return num;
            }
            // F# lists compare element by element, and a list that is a prefix of the other sorts
            // first. An empty list sorts before any non-empty one.
            num = left.Item2.CompareTo((object)right.Item2, comp);
            if (num != 0)
            {
                return num;
            }
            return CompareFlag(left.Item3, right.Item3);
        }
    }
}
