/*
 * Defines ProButtonParams, an immutable bundle of settings for one pro toolbar button with
 * hand-written structural equality and hashing. The members work together so that equal instances
 * hash alike and combine with F# structural comparison. Fields are set once in the constructor and
 * exposed through read-only properties. ToString delegates to F# printf formatting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static CrossPlatformUI;

public static class ToolbarButtonUtils
{
    /// <summary>
    /// Equality and hashing cover all six fields, so two instances with the same observable
    /// reference, row, video, name and text lists and bitmap compare equal.
    /// </summary>
    [Serializable]
    public sealed class ProButtonParams : IEquatable<ProButtonParams>, IStructuralEquatable
    {
        internal IObservable<bool> isProValue;
        internal int rowValue;
        internal string videoValue;
        internal FSharpList<Tuple<ViewModel.Lang, string>> nameValue;
        internal FSharpList<Tuple<ViewModel.Lang, string>> textValue;
        internal BitmapImage marketingStateValue;

        /// <summary>
        /// Stores every argument without checks; marketingButtonState, name and text must be
        /// non-null or hashing and equality will throw.
        /// </summary>
        public ProButtonParams(IObservable<bool> isPro,
                               int row,
                               string video,
                               FSharpList<Tuple<ViewModel.Lang, string>> name,
                               FSharpList<Tuple<ViewModel.Lang, string>> text,
                               BitmapImage marketingButtonState)
        {
            this.isProValue = isPro;
            this.rowValue = row;
            this.videoValue = video;
            this.nameValue = name;
            this.textValue = text;
            this.marketingStateValue = marketingButtonState;
        }
        public IObservable<bool> isPro { get { return isProValue; } }
        public int row { get { return rowValue; } }
        public string video { get { return videoValue; } }
        public FSharpList<Tuple<ViewModel.Lang, string>> name { get { return nameValue; } }
        public FSharpList<Tuple<ViewModel.Lang, string>> text { get { return textValue; } }
        public BitmapImage marketingButtonState { get { return marketingStateValue; } }

        public override string ToString()
        {
            // The "%+A" specifier prints the object structurally with its field names, as F# does
            // for records.
            var format = new PrintfFormat<FSharpFunc<ProButtonParams, string>, Unit, string, string, ProButtonParams>("%+A");
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProButtonParams, string>>(format).Invoke(this);
        }

        /// <summary>
        /// Mixes one value into a running hash by adding the value, the hash shifted left 6 and
        /// right 2, and a fixed constant; starting from hash 0 with value 5 the result is
        /// -1640531527 + 5 = -1640531522.
        /// </summary>
        private static int CombineHash(int hash, int value)
        {
            return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
        }

        /// <summary>
        /// Folds the fields in reverse declaration order, starting from 0; a null video contributes
        /// 0, and the comparer is passed on to the nested list, bitmap and observable hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = CombineHash(hash, marketingStateValue.GetHashCode(comp));
            hash = CombineHash(hash, textValue.GetHashCode(comp));
            hash = CombineHash(hash, nameValue.GetHashCode(comp));
            hash = CombineHash(hash, videoValue == null ? 0 : videoValue.GetHashCode());
            hash = CombineHash(hash, rowValue);
            hash = CombineHash(hash, LanguagePrimitives.GenericHashWithComparer(comp, isProValue));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses F#'s default generic comparer so a plain hash matches the comparer-based
            // overload.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // Any other type or null gives false; the remaining checks short-circuit in
            // declaration order.
            var other = obj as ProButtonParams;
            return other != null
                && LanguagePrimitives.GenericEqualityWithComparer(comp, isProValue, other.isProValue)
                && rowValue == other.rowValue
                && string.Equals(videoValue, other.videoValue)
                && nameValue.Equals(other.nameValue, comp)
                && textValue.Equals(other.textValue, comp)
                && marketingStateValue.Equals(other.marketingStateValue, comp);
        }

        public bool Equals(ProButtonParams obj)
        {
            // Uses F# equivalence-relation equality for the observable and both lists, while row,
            // video and bitmap are compared directly.
            return obj != null
                && LanguagePrimitives.GenericEqualityER(isProValue, obj.isProValue)
                && rowValue == obj.rowValue
                && string.Equals(videoValue, obj.videoValue)
                && LanguagePrimitives.GenericEqualityER(nameValue, obj.nameValue)
                && LanguagePrimitives.GenericEqualityER(textValue, obj.textValue)
                && marketingStateValue.Equals(obj.marketingStateValue);
        }

        public override bool Equals(object obj)
        {
            var other = obj as ProButtonParams;
            // Routes through the typed overload so object-based and typed equality agree.
            return other != null && Equals(other);
        }
    }
}
