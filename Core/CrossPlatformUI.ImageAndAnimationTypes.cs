/*
 * Value types for the CrossPlatformUI layer: the end of Border's equality, a BitmapImage record
 * pairing two image objects, an AnimationType union of seven cases with no data, and an
 * AnimationEase union whose Expodential case carries a double. Equality, hashing and ordering are
 * structural. Records compare field by field. Unions compare first by a case tag and then, for
 * Expodential, by its number. Most types offer a typed Equals, an object Equals that narrows with
 * a cast and forwards to the typed one, and an IStructuralEquatable form that takes an external
 * comparer; GetHashCode() forwards to the comparer form with F#'s generic equality comparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Reflection;
using Microsoft.FSharp.Quotations;
using Newtonsoft.Json;

using System.Reactive;
using System.Reactive.Subjects;

public static partial class CrossPlatformUI
{
    public sealed partial class Border : IEquatable<Border>, IStructuralEquatable
    {
        /// <summary>
        /// Structural equality under a comparer the caller supplies: Border instances match only
        /// when colorSubject and then edgeWidthsSubject compare equal through comp, and a null or
        /// non-Border obj yields false. The color check short-circuits, so edgeWidthsSubject is
        /// never examined when the colors differ.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if ((this != null))
            {
                Border other = obj as Border;
                if ((other != null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, colorSubject, other.colorSubject))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, edgeWidthsSubject, other.edgeWidthsSubject);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// Typed equality with the same field order as the comparer form, but it uses F#'s default
        /// generic equality for each field instead of an external comparer, so the two forms can
        /// disagree only where comp treats the fields differently.
        /// </summary>
        public bool Equals(Border obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(colorSubject, obj.colorSubject))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(edgeWidthsSubject, obj.edgeWidthsSubject);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// Any obj that is not a Border, including null, is unequal; otherwise the typed Equals
        /// decides, so both entry points share one definition of field equality.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            Border other = obj as Border;
            if ((other != null))
            {
                return Equals(other);
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Immutable pair of two untyped objects, image and imageX2, set once by the constructor;
    /// equality and hashing consider both, so two instances are equal only when both slots match.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class BitmapImage : IEquatable<BitmapImage>, IStructuralEquatable
    {
        /// <summary>
        /// Backing storage for the image property, read directly by the equality and hash methods
        /// below.
        /// </summary>
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal object imageData;
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal object imageX2Data;

        /// <summary>
        /// CompilationMapping index 0 marks image as the record's first field, which fixes its
        /// position when F# reflection or printing walks the fields.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public object image
        {
            get
            {
                return imageData;
            }
        }

        /// <summary>
        /// Second record field (index 1); it has no setter, so a BitmapImage never changes after
        /// construction.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public object imageX2
        {
            get
            {
                return imageX2Data;
            }
        }

        /// <summary>
        /// Stores both arguments exactly as given; no null check is made here.
        /// </summary>
        public BitmapImage(object image, object imageX2)
        {
            imageData = image;
            imageX2Data = imageX2;
        }
        /// <summary>
        /// Formats through F#'s structured %+A printer, which walks the record's fields to build
        /// the text.
        /// </summary>
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<BitmapImage, string>, Unit, string, string, BitmapImage>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Combines imageX2Data first, then imageData. Each step adds the field hash, a fixed
        /// constant and a shift-mix (h &lt;&lt; 6) + (h &gt;&gt; 2) of the running value, so the
        /// two slots are weighted differently and swapping the images generally changes the result.
        /// Example with both field hashes 0, in the default unchecked context: the first step gives
        /// -1640531527. The second adds -1914802624 and -410132882 to the constant, which wraps to
        /// 329500263.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if ((this != null))
            {
                int h = 0;
                h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, imageX2Data) + ((h << 6) + (h >> 2)));
                h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, imageData) + ((h << 6) + (h >> 2)));
                return h;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Hash used by dictionaries and sets; it goes through F#'s generic equality comparer so it
        /// agrees with the comparer-based Equals.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares imageData first and imageX2Data second through comp; a mismatch on the first
        /// slot ends the check.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if ((this != null))
            {
                BitmapImage other = obj as BitmapImage;
                if ((other != null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, imageData, other.imageData))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, imageX2Data, other.imageX2Data);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// Typed equality over the same two slots using F#'s default generic equality; a null
        /// argument is never equal to an instance.
        /// </summary>
        public bool Equals(BitmapImage obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(imageData, obj.imageData))
                    {
                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(imageX2Data, obj.imageX2Data);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// A non-BitmapImage or null argument returns false before any field is touched.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            BitmapImage other = obj as BitmapImage;
            if ((other != null))
            {
                return Equals(other);
            }
            else
            {
                return false;
            }
        }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class AnimationType : IEquatable<AnimationType>, IStructuralEquatable, IComparable<AnimationType>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// The case number of this union of seven cases with no data, 0 for Opacity through 6 for
        /// Width; equality, hashing and ordering all reduce to this tag.
        /// </summary>
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// One shared instance per case, created when the type is initialized; the public case
        /// properties return only these seven objects.
        /// </summary>
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Opacity = new AnimationType(0);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Scale = new AnimationType(1);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Left = new AnimationType(2);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Right = new AnimationType(3);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Top = new AnimationType(4);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Bottom = new AnimationType(5);
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationType _unique_Width = new AnimationType(6);

        /// <summary>
        /// Internal, so code outside this assembly cannot create instances; callers obtain cases
        /// through the static properties.
        /// </summary>
        [DebuggerNonUserCode]
        internal AnimationType(int _tag)
        {
            this._tag = _tag;
        }

        /// <summary>
        /// Returns the shared Opacity instance rather than allocating, so repeated reads are
        /// reference-equal.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Opacity
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Opacity;
            }
        }

        /// <summary>
        /// Case tests compare the tag, not the reference, so they hold for any instance carrying
        /// that tag.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsOpacity
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 0);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Scale
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Scale;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsScale
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 1);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Left
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Left;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLeft
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 2);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Right
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Right;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsRight
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 3);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Top
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Top;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsTop
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 4);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Bottom
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Bottom;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsBottom
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 5);
            }
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationType Width
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Width;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsWidth
        {
            [DebuggerNonUserCode]
            get
            {
                return (_tag == 6);
            }
        }

        /// <summary>
        /// Exposes the raw case number (Opacity 0, Scale 1, Left 2, Right 3, Top 4, Bottom 5, Width
        /// 6), matching the CompilationMapping indices on the case properties.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return _tag;
            }
        }

        /// <summary>
        /// Feeds the DebuggerDisplay attribute on the type, which names this method with nq so the
        /// debugger shows the text without quotes.
        /// </summary>
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AnimationType, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AnimationType, string>, Unit, string, string, AnimationType>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by tag. Null sorts before any instance, and two nulls are equal. Otherwise the
        /// result is the tag difference rather than just -1, 0 or 1: Opacity.CompareTo(Width) gives
        /// 0 - 6 = -6, and Bottom.CompareTo(Left) gives 5 - 2 = 3. Callers must test only the sign.
        /// </summary>
        public int CompareTo(AnimationType obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    int thisTag = _tag;
                    int otherTag = obj._tag;
                    if ((thisTag == otherTag))
                    {
                        return 0;
                    }
                    else
                    {
                        return (thisTag - otherTag);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((obj != null))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The direct cast throws InvalidCastException for a non-AnimationType argument; a null
        /// argument passes the cast and compares as smaller, returning 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((AnimationType)obj);
        }

        /// <summary>
        /// Same tag ordering as the typed CompareTo; comp is accepted for the IStructuralComparable
        /// contract, but the tags are compared directly, so comp has no effect.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            AnimationType other = (AnimationType)obj;
            if ((this != null))
            {
                if ((other != null))
                {
                    int thisTag = _tag;
                    int otherTag = other._tag;
                    if ((thisTag == otherTag))
                    {
                        return 0;
                    }
                    else
                    {
                        return (thisTag - otherTag);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((other != null))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// The hash is the tag itself, so equal cases always hash alike and the seven cases hash to
        /// 0 through 6; comp is not consulted.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if ((this != null))
            {
                return _tag;
            }
            else
            {
                return 0;
            }
        }

        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Two AnimationType values are equal exactly when their tags match, whatever their
        /// instance identity; non-AnimationType or null arguments give false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if ((this != null))
            {
                AnimationType other = obj as AnimationType;
                if ((other != null))
                {
                    int thisTag = _tag;
                    int thatTag = other._tag;
                    return (thisTag == thatTag);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// Typed tag comparison; a null argument is unequal to any instance.
        /// </summary>
        public bool Equals(AnimationType obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    int tagThis = _tag;
                    int tagOther = obj._tag;
                    return (tagThis == tagOther);
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return (obj == null);
            }
        }

        /// <summary>
        /// Narrows with as, so unrelated types and null return false instead of throwing, then
        /// defers to the tag check.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            AnimationType other = obj as AnimationType;
            if ((other != null))
            {
                return Equals(other);
            }
            else
            {
                return false;
            }
        }
    }
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class AnimationEase : IEquatable<AnimationEase>, IStructuralEquatable, IComparable<AnimationEase>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// AnimationEase has two cases, each a subclass: _Linear, which carries no data and is held
        /// here as one shared instance, and Expodential, which carries a double item. The case is
        /// found by type tests rather than a stored tag.
        /// </summary>
        [CompilerGenerated]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly AnimationEase _unique_Linear = new _Linear();

        /// <summary>
        /// Internal and parameterless, so only the case subclasses in this assembly can derive from
        /// the abstract base.
        /// </summary>
        [DebuggerNonUserCode]
        internal AnimationEase()
        {
        }

        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public static AnimationEase Linear
        {
            [DebuggerNonUserCode]
            get
            {
                return _unique_Linear;
            }
        }

        /// <summary>
        /// Tests the runtime type, not reference equality with the shared Linear instance.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsLinear
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is _Linear);
            }
        }

        /// <summary>
        /// Allocates a fresh Expodential on every call, so two eases built from the same number are
        /// distinct objects; CompareTo still returns 0 for them and they hash alike. No range check
        /// is made on item.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static AnimationEase NewExpodential(double item)
        {
            return new Expodential(item);
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public bool IsExpodential
        {
            [DebuggerNonUserCode]
            get
            {
                return (this is Expodential);
            }
        }

        /// <summary>
        /// Derived from the runtime type: Expodential is 1 and everything else, including Linear,
        /// is 0, matching the CompilationMapping case indices.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [DebuggerNonUserCode]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                if ((this is Expodential))
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
        }

        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AnimationEase, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<AnimationEase, string>, Unit, string, string, AnimationEase>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Orders by case first, so Linear sorts before every Expodential (0 - 1 = -1). Two
        /// Expodential values compare their items with &lt;, &gt; and ==, and all three fail only
        /// when a NaN is involved; that case is handed to F#'s generic comparer. Two Linear values
        /// are equal, and null sorts before any instance.
        /// </summary>
        public int CompareTo(AnimationEase obj)
        {
            if ((this != null))
            {
                if ((obj != null))
                {
                    int thisTag = (this is Expodential) ? 1 : (0);
                    int otherTag = (obj is Expodential) ? 1 : (0);
                    if ((thisTag == otherTag))
                    {
                        if ((this is Expodential))
                        {
                            Expodential thisCase = (Expodential)this;
                            Expodential otherCase = (Expodential)obj;
                            // The comparer is fetched up front but is used only in the NaN
                            // fallback below.
                            IComparer comparer = (LanguagePrimitives.GenericComparer);
                            double thisItem = thisCase.item;
                            double otherItem = otherCase.item;
                            if (thisItem < otherItem)
                            {
                                return -1;
                            }
                            else if (thisItem > otherItem)
                            {
                                return 1;
                            }
                            else if (thisItem == otherItem)
                            {
                                return 0;
                            }
                            else
                            {
                                // Reached only when item is NaN on at least one side, since every
                                // other pair of doubles satisfies one of the three tests above.
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comparer, thisItem, otherItem);
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return (thisTag - otherTag);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((obj != null))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Direct cast: a non-AnimationEase argument throws InvalidCastException, and null compares
        /// as smaller, returning 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            return CompareTo((AnimationEase)obj);
        }

        /// <summary>
        /// Mirrors the typed CompareTo, except that the NaN fallback uses the caller's comp instead
        /// of F#'s generic comparer, so NaN ordering can depend on the comparer passed in.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            AnimationEase other = (AnimationEase)obj;
            if ((this != null))
            {
                if ((other != null))
                {
                    int thisTag = (this is Expodential) ? 1 : (0);
                    int otherTag = (other is Expodential) ? 1 : (0);
                    if ((thisTag == otherTag))
                    {
                        if ((this is Expodential))
                        {
                            Expodential thisCase = (Expodential)this;
                            Expodential otherCase = (Expodential)other;
                            double thisItem = thisCase.item;
                            double otherItem = otherCase.item;
                            if (thisItem < otherItem)
                            {
                                return -1;
                            }
                            else if (thisItem > otherItem)
                            {
                                return 1;
                            }
                            else if (thisItem == otherItem)
                            {
                                return 0;
                            }
                            else
                            {
                                return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, thisItem, otherItem);
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return (thisTag - otherTag);
                    }
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if ((other != null))
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Linear hashes to 0. Expodential starts from 1 and mixes in its item's hash once: h =
        /// -1640531527 + hash(item) + ((1 &lt;&lt; 6) + (1 &gt;&gt; 2)), which is hash(item) -
        /// 1640531463. For example, an item hash of 0 gives -1640531463.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if ((this != null))
            {
                int h = 0;
                if ((this is Expodential))
                {
                    Expodential thisCase = (Expodential)this;
                    h = 1;
                    h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, thisCase.item) + ((h << 6) + (h >> 2)));
                    return h;
                }
                else
                {
                    // Here the instance is not Expodential, so the expression always yields 0, the
                    // Linear hash.
                    int hashValue = (this is Expodential) ? 1 : (0);
                    return hashValue;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Default hashing goes through F#'s generic equality comparer so it matches the
        /// comparer-based hash above.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
    }
}
