/*
 * Defines the data records that describe toolbar and menu buttons, along with value-based equality
 * and hashing for them. ProButtonParams holds a pro button's settings and is compared field by
 * field in a fixed order. It is hashed by folding the same fields in reverse order with a
 * shift-and-add mix. MenuUIElements gets equality and hashing over its CentreContent, Body and
 * Footer members in the same style. ButtonRenderInfo is a closed two-case union that describes a
 * button either as sets of four bitmaps or as a caller-supplied render function. Button bundles a
 * button's streams, value, render info, click action, menu kind and optional pro settings behind
 * read-only properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using System.Runtime.CompilerServices;
using System.Reactive.Concurrency;
using System.Collections.Concurrent;
using System.Reactive.Threading.Tasks;
using System.Diagnostics;
using static CrossPlatformUI;
using static ViewModel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    /// <summary>
    /// Provides params for constructing a pro button
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class ProButtonParams : IEquatable<ProButtonParams>, IStructuralEquatable
    {
        /// <summary>
        /// Observable stream behind isPro. It is compared and hashed with F# generic equality, so
        /// records holding different observable instances usually differ unless the observable type
        /// overrides Equals.
        /// </summary>
        internal IObservable<bool> proFlag;
        /// <summary>
        /// Row index exposed as row. In the hash it contributes its raw int value.
        /// </summary>
        internal int rowIndex;
        /// <summary>
        /// Video source exposed as video. It may be null: the hash then uses 0, and static
        /// object.Equals treats two nulls as equal.
        /// </summary>
        internal string videoSource;
        /// <summary>
        /// Localized names as (Lang, string) pairs. Equality on F# lists is element by element and
        /// in order, so the same pairs in a different order are unequal.
        /// </summary>
        internal FSharpList<Tuple<Lang, string>> nameLocalized;
        /// <summary>
        /// Localized text, stored and compared in the same ordered way as nameLocalized.
        /// </summary>
        internal FSharpList<Tuple<Lang, string>> textLocalized;
        /// <summary>
        /// Image exposed as marketingButtonState. It is the last field compared by Equals and the
        /// first field folded into the hash.
        /// </summary>
        internal BitmapImage marketingImage;

        /// <summary>
        /// Determines if this button is a pro button
        /// </summary>
        public IObservable<bool> isPro { get { return proFlag; } }

        /// <summary>
        /// The row that this button resides in
        /// </summary>
        public int row { get { return rowIndex; } }

        /// <summary>
        /// The video of the pro button
        /// </summary>
        public string video { get { return videoSource; } }

        /// <summary>
        /// The name of the button
        /// </summary>
        public FSharpList<Tuple<Lang, string>> name { get { return nameLocalized; } }

        /// <summary>
        /// The text of the button
        /// </summary>
        public FSharpList<Tuple<Lang, string>> text { get { return textLocalized; } }

        /// <summary>
        /// The marketing image of the pro button
        /// </summary>
        public BitmapImage marketingButtonState { get { return marketingImage; } }

        /// <summary>
        /// Stores every argument as given, with no validation or copying. Null references are
        /// accepted and only show up when the equality or hash members touch them. The fields are
        /// internal and not readonly, so code in the same assembly can reassign them; doing so
        /// changes later Equals and GetHashCode results.
        /// </summary>
        public ProButtonParams(
            IObservable<bool> isPro,
            int row,
            string video,
            FSharpList<Tuple<Lang, string>> name,
            FSharpList<Tuple<Lang, string>> text,
            BitmapImage marketingButtonState
        )
        {
            this.proFlag = isPro;
            this.rowIndex = row;
            this.videoSource = video;
            this.nameLocalized = name;
            this.textLocalized = text;
            this.marketingImage = marketingButtonState;
        }

        #region "Auto Generated Equality related members"
        
        /// <summary>
        /// Renders the whole record with F# structured formatting (%+A), so the output lists every
        /// field by name. A new format object is built on each call.
        /// </summary>
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<ProButtonParams, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<ProButtonParams, string>, Microsoft.FSharp.Core.Unit, string, string, ProButtonParams>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Structural hash used by IStructuralEquatable callers. The comparer is passed to the
        /// marketing image, the text and name lists, and the pro flag. The video uses string's own
        /// hash and the row is added directly. Integer overflow wraps, because C# arithmetic is
        /// unchecked by default.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                // Fields are folded in the reverse of their declaration order, each step as hash =
                // seed + (fieldHash + (hash << 6) + (hash >> 2)). Reordering the steps changes
                // every hash value. Example: with a marketing image hash of 5, the first step
                // gives -1640531527 + 5 + 0 = -1640531522.
                var seed = -1640531527;
                // Starting at 0 means the shifts add nothing on the first step, so the first
                // result is just seed plus the marketing image hash.
                var hash = 0;
                hash = (seed + (this.marketingImage.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                hash = (seed + (this.textLocalized.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                hash = (seed + (this.nameLocalized.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                // A null video is folded in as 0 rather than dereferenced.
                var videoHash = this.videoSource != null ? this.videoSource.GetHashCode() : 0;
                hash = (seed + (videoHash + (((hash) << 6) + ((hash) >> 2))));
                // The row is used as its own hash, so rows 1 and 2 give inputs that differ by
                // exactly 1 at this step.
                hash = (seed + (this.rowIndex + (((hash) << 6) + ((hash) >> 2))));
                // The pro flag is folded in last, through F# generic hashing with the supplied
                // comparer.
                hash = (seed + (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<IObservable<bool>>(comp, this.proFlag) + (((hash) << 6) + ((hash) >> 2))));
                return hash;
            }
        }
        /// <summary><c>GetHashCode</c> implementation specialized to the incoming context</summary>
        sealed public override int GetHashCode()
        {
            // Delegates to the comparer-taking overload with F# GenericEqualityComparer, so both
            // hash paths share one algorithm.
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Comparer-aware equality for IStructuralEquatable. It checks isPro, row, video, name,
        /// text and then the marketing image, and returns false at the first mismatch, so later
        /// fields are not evaluated. A null obj or an object of another type gives false.
        /// </summary>
        public System.Boolean Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }

            {
                var objTyped = obj as ProButtonParams;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    // The pro flag is compared with F# generic equality, using the caller's
                    // comparer.
                    if (!(Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<IObservable<bool>>(comp, this.isPro, objTyped.isPro)))
                    {
                        return false;
                    }
                    else
                    {
                        // Rows must match exactly; no other ordering or tolerance applies.
                        if (!(this.row == objTyped.row))
                        {
                            return false;
                        }
                        else
                        {
                            // Static object.Equals is safe for null: two null videos match, null
                            // against non-null does not, and otherwise string values are compared.
                            if (!(object.Equals(this.video, objTyped.video)))
                            {
                                return false;
                            }
                            else
                            {
                                // List Equals with the comparer compares each (Lang, string) pair
                                // in sequence, and lists of different lengths are unequal.
                                if (!(this.name.Equals(objTyped.name, comp)))
                                {
                                    return false;
                                }
                                else
                                {
                                    if (!(this.text.Equals(objTyped.text, comp)))
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // The marketing image is the final check, so its Equals
                                        // result becomes the method's result.
                                        return this.marketingButtonState.Equals(objTyped.marketingButtonState, comp);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Typed equality for IEquatable. It checks the fields in the same order as the comparer
        /// overload, but uses F# ER generic equality for the pro flag and both lists, and the
        /// image's own Equals with no comparer. A null argument returns false.
        /// </summary>
        public bool Equals(ProButtonParams obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                if (obj == null)
                {
                    return false;
                }
                else
                {
                    if
                    (
                        !
                        (
                            Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<IObservable<bool>>
                            (
                                this.isPro,
                                obj.isPro
                            )
                        )
                    )
                    {
                        return false;
                    }
                    else
                    {
                        // Same exact row check as the comparer overload.
                        if (!(this.row == obj.row))
                        {
                            return false;
                        }
                        else
                        {
                            // Null-tolerant video comparison, as in the comparer overload.
                            if (!(object.Equals(this.video, obj.video)))
                            {
                                return false;
                            }
                            else
                            {
                                // Names are compared structurally and in order, with the ER form
                                // of F# generic equality.
                                if
                                (
                                    !
                                    (
                                        Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic
                                        <FSharpList<Tuple<Lang, string>>>
                                        (
                                            this.name,
                                            obj.name
                                        )
                                    )
                                )
                                {
                                    return false;
                                }
                                else
                                {
                                    // Text lists are compared the same way as names.
                                    if
                                    (
                                        !
                                        (
                                            Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic
                                            <FSharpList<Tuple<Lang, string>>>
                                            (
                                                this.text,
                                                obj.text
                                            )
                                        )
                                    )
                                    {
                                        return false;
                                    }
                                    else
                                    {
                                        // The image's own Equals decides the final result.
                                        return this.marketingButtonState.Equals(obj.marketingButtonState);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary><c>Equals</c> implementation specialized to the incoming context</summary>
        sealed public override bool Equals(System.Object obj)
        {
            // Routes object equality through the typed overload, so Equals(object) and
            // Equals(ProButtonParams) agree. Non-ProButtonParams values and null give false.
            var objTyped = obj as ProButtonParams;
            if (objTyped == null)
            {
                return false;
            }
            else
            {
                return this.Equals(objTyped);
            }
        }
        #endregion

    }

    /// <summary>
    /// Contains all information about the Menu's UI Elements
    /// </summary>
    public sealed partial class MenuUIElements : IEquatable<MenuUIElements>, IStructuralEquatable
    {
        #region "Auto Generated Equality related members"
        
        /// <summary>
        /// Structured %+A rendering of the menu elements, as in ProButtonParams.ToString.
        /// </summary>
        public override string ToString()
        {
            return Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<MenuUIElements, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<MenuUIElements, string>, Microsoft.FSharp.Core.Unit, string, string, MenuUIElements>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Structural hash over Footer, Body and CentreContent, folded in that order, which is the
        /// reverse of the equality order. Each step has the same seed-plus-shift form as
        /// ProButtonParams. Example: a Footer hash of 10 makes the first step -1640531527 + 10 + 0
        /// = -1640531517.
        /// </summary>
        public int GetHashCode(System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return 0;
            }
            else
            {
                var seed = -1640531527;
                var hash = 0;
                // The comparer is passed through to each member's own GetHashCode.
                hash = (seed + (this.Footer.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                hash = (seed + (this.Body.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                hash = (seed + (this.CentreContent.GetHashCode(comp) + (((hash) << 6) + ((hash) >> 2))));
                return hash;
            }
        }
        /// <summary><c>GetHashCode</c> implementation specialized to the incoming context</summary>
        sealed public override int GetHashCode()
        {
            // Delegates with F# GenericEqualityComparer, matching the ProButtonParams pattern.
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares CentreContent, Body and Footer with the caller's comparer, stopping at the
        /// first mismatch. A null obj or a different type gives false.
        /// </summary>
        public System.Boolean Equals(System.Object obj, System.Collections.IEqualityComparer comp)
        {
            if (this == null)
            {
                return obj == null;
            }

            {
                var objTyped = obj as MenuUIElements;
                if (objTyped == null)
                {
                    return false;
                }
                else
                {
                    if (!(this.CentreContent.Equals(objTyped.CentreContent, comp)))
                    {
                        return false;
                    }
                    else
                    {
                        if (!(this.Body.Equals(objTyped.Body, comp)))
                        {
                            return false;
                        }
                        else
                        {
                            return this.Footer.Equals(objTyped.Footer, comp);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Typed equality over the same three members, using each member's own Equals without a
        /// comparer. A null argument returns false.
        /// </summary>
        public bool Equals(MenuUIElements obj)
        {
            if (this == null)
            {
                return obj == null;
            }
            else
            {
                if (obj == null)
                {
                    return false;
                }
                else
                {
                    if (!(this.CentreContent.Equals(obj.CentreContent)))
                    {
                        return false;
                    }
                    else
                    {
                        if (!(this.Body.Equals(obj.Body)))
                        {
                            return false;
                        }
                        else
                        {
                            return this.Footer.Equals(obj.Footer);
                        }
                    }
                }
            }
        }
        /// <summary><c>Equals</c> implementation specialized to the incoming context</summary>
        sealed public override bool Equals(System.Object obj)
        {
            // Object equality goes through the typed overload, so both equality entry points
            // agree.
            var objTyped = obj as MenuUIElements;
            if (objTyped == null)
            {
                return false;
            }
            else
            {
                return this.Equals(objTyped);
            }
        }
        #endregion

    }
        
    /// <summary>
    /// Closed union of the two ways a button can be drawn. The internal constructor stops
    /// subclassing outside the assembly, and the static New methods are the intended way to build
    /// instances.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [Serializable]
    public abstract class ButtonRenderInfo
    {
        /// <summary>
        /// Internal, so only the nested cases below derive from this type within the code shown.
        /// </summary>
        internal ButtonRenderInfo() { }

        /// <summary>
        /// Wraps the four button bitmaps and an optional second set of four for the menu. Nothing
        /// is checked or copied.
        /// </summary>
        public static ButtonRenderInfo NewButtonBitmaps(Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage> _buttonStates, FSharpOption<Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage>> _menuButtonStates)
        {
            return new ButtonRenderInfo.ButtonBitmaps(_buttonStates, _menuButtonStates);
        }
        /// <summary>
        /// Type test for the bitmap case. It is an alternative to reading Tag or pattern matching
        /// on the subclass.
        /// </summary>
        public bool IsButtonBitmaps
        {
            get
            {
                return this is ButtonRenderInfo.ButtonBitmaps;
            }
        }
        /// <summary>
        /// Wraps a function that receives a tuple of Container, BehaviorSubject of Content arrays
        /// and a bool, and returns unit.
        /// </summary>
        public static ButtonRenderInfo NewCustom(Microsoft.FSharp.Core.FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Microsoft.FSharp.Core.Unit> item)
        {
            return new ButtonRenderInfo.Custom(item);
        }
        public bool IsCustom
        {
            get
            {
                return this is ButtonRenderInfo.Custom;
            }
        }
        /// <summary>
        /// Case number: 1 for Custom and 0 otherwise, which covers ButtonBitmaps. These values
        /// match the case indices in the CompilationMapping attributes on the case fields.
        /// </summary>
        public int Tag
        {
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            get
            {
                return this is ButtonRenderInfo.Custom ? 1 : 0;
            }
        }
        /// <summary>
        /// Backs the DebuggerDisplay attributes. The nq option shows the formatted text without
        /// surrounding quotes, and the %+0.8A format string sets the F# structured rendering.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        [System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ButtonRenderInfo, string>>(new PrintfFormat<FSharpFunc<ButtonRenderInfo, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }

        public override string ToString()
        {
            // Full %+A rendering of whichever case this instance is.
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ButtonRenderInfo, string>>(new PrintfFormat<FSharpFunc<ButtonRenderInfo, string>, Unit, string, string, ButtonRenderInfo>("%+A")).Invoke(this);
        }
        
        /// <summary>
        /// Bitmap case: both fields are readonly, so the tuples it references are fixed after
        /// construction.
        /// </summary>
        [Serializable]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ButtonRenderInfo.ButtonBitmapsDebugProxy))]
        [System.Runtime.CompilerServices.SpecialName]
        public class ButtonBitmaps : ButtonRenderInfo
        {
            /// <summary>
            /// Exactly four bitmaps, held by position in the tuple.
            /// </summary>
            internal readonly Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage> _buttonStates;
            /// <summary>
            /// Optional second set of four bitmaps. None is a valid value.
            /// </summary>
            internal readonly FSharpOption<Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage>> _menuButtonStates;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal ButtonBitmaps(Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage> _buttonStates, FSharpOption<Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage>> _menuButtonStates)
            {
                this._buttonStates = _buttonStates;
                this._menuButtonStates = _menuButtonStates;
            }
            /// <summary>
            /// The attribute marks this as field 0 of case 0 in the F# union metadata.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage> buttonStates
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._buttonStates;
                }
            }
            /// <summary>
            /// Field 1 of case 0, the optional menu bitmaps.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpOption<Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage>> menuButtonStates
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._menuButtonStates;
                }
            }
        }
        
        /// <summary>
        /// Custom case: holds a single render function instead of bitmaps.
        /// </summary>
        [Serializable]
        [System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
        [System.Diagnostics.DebuggerTypeProxy(typeof(ButtonRenderInfo.CustomDebugProxy))]
        [System.Runtime.CompilerServices.SpecialName]
        public class Custom : ButtonRenderInfo
        {
            /// <summary>
            /// F# function value, invoked through FSharpFunc.Invoke with the three-part tuple as
            /// its single argument.
            /// </summary>
            internal readonly Microsoft.FSharp.Core.FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Microsoft.FSharp.Core.Unit> item;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            internal Custom(Microsoft.FSharp.Core.FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Microsoft.FSharp.Core.Unit> item)
            {
                this.item = item;
            }
            /// <summary>
            /// Field 0 of case 1, which is consistent with Tag returning 1 for this case.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Microsoft.FSharp.Core.FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Microsoft.FSharp.Core.Unit> Item
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this.item;
                }
            }
        }
        
        /// <summary>
        /// Debugger proxy for ButtonBitmaps. The debugger shows these two properties in place of
        /// the raw fields.
        /// </summary>
        internal class ButtonBitmapsDebugProxy
        {
            /// <summary>
            /// Hidden from debugger views, so only the proxy properties appear.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal ButtonRenderInfo.ButtonBitmaps _obj;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public ButtonBitmapsDebugProxy(ButtonRenderInfo.ButtonBitmaps obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage> buttonStates
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    // Reads the case's internal field directly.
                    return this._obj._buttonStates;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public FSharpOption<Tuple<BitmapImage, BitmapImage, BitmapImage, BitmapImage>> menuButtonStates
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._obj._menuButtonStates;
                }
            }
        }
        
        /// <summary>
        /// Debugger proxy for Custom, exposing only its function.
        /// </summary>
        internal class CustomDebugProxy
        {
            /// <summary>
            /// Hidden in the debugger, like the bitmap proxy's reference.
            /// </summary>
            [System.Diagnostics.DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
            internal ButtonRenderInfo.Custom _obj;
            [System.Diagnostics.DebuggerNonUserCodeAttribute]
            public CustomDebugProxy(ButtonRenderInfo.Custom obj)
            {
                this._obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Microsoft.FSharp.Core.FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Microsoft.FSharp.Core.Unit> Item
            {
                [System.Diagnostics.DebuggerNonUserCodeAttribute]
                get
                {
                    return this._obj.item;
                }
            }
        }
    }

    [CustomEquality]
    [CustomComparison]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class Button : IComparable
    {
        /// <summary>
        /// Stream of tooltip pairs: a string and an optional second string.
        /// </summary>
        internal IObservable<Tuple<string, FSharpOption<string>>> TooltipStream;
        /// <summary>
        /// Optional stream of the same pair shape, for a submenu tooltip. None means the button has
        /// no such stream.
        /// </summary>
        internal FSharpOption<IObservable<Tuple<string, FSharpOption<string>>>> SubMenuStream;
        /// <summary>
        /// Optional value of any type, boxed as object.
        /// </summary>
        internal FSharpOption<object> ValueOption;
        /// <summary>
        /// Chooses between the bitmap and custom drawing cases.
        /// </summary>
        internal ButtonRenderInfo RenderInfo;
        /// <summary>
        /// Optional stream of selection state. None is allowed.
        /// </summary>
        internal FSharpOption<IObservable<bool>> SelectedStream;
        /// <summary>
        /// Optional unit-to-unit function for clicks. None means no click handler is stored.
        /// </summary>
        internal FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> ClickAction;
        /// <summary>
        /// Menu button kind, exposed as buttonType.
        /// </summary>
        internal MenuButtons MenuKind;
        /// <summary>
        /// Pro settings. None means the button carries no ProButtonParams.
        /// </summary>
        internal FSharpOption<ProButtonParams> ProParams;

        /// <summary>
        /// The properties below are read-only views of the internal fields. Only code in the same
        /// assembly can change what they return.
        /// </summary>
        public IObservable<Tuple<string, FSharpOption<string>>> tooltip { get { return TooltipStream; } }
        public FSharpOption<IObservable<Tuple<string, FSharpOption<string>>>> toolTipSubMenu { get { return SubMenuStream; } }
        public FSharpOption<object> value { get { return ValueOption; } }
        public ButtonRenderInfo render { get { return RenderInfo; } }
        public FSharpOption<IObservable<bool>> selected { get { return SelectedStream; } }
        public FSharpOption<Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit>> handleClick { get { return ClickAction; } }
        public MenuButtons buttonType { get { return MenuKind; } }
        public FSharpOption<ProButtonParams> proButton { get { return ProParams; } }
    }
}
