/*
 * Defines value-style equality, hashing and text output for three UI description types: animation
 * eases, stroke records and shape unions. AnimationEase separates Expodential, which carries a
 * double, from every other case, and debugger proxies show that double while hiding the raw field.
 * StrokeProperties bundles three BehaviorSubject streams for thickness, color and visibility.
 * Shape pairs one such record with a tuple of two point subjects under a Rectangle, Line or
 * Ellipse case. On both records, equality and hashing work on the subject objects rather than
 * their current values, and Shape's comparer-taking overloads pass the caller's IEqualityComparer
 * down into StrokeProperties.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
using HashCompare = Microsoft.FSharp.Core.LanguagePrimitives.HashCompare;

public static partial class CrossPlatformUI
{
    /// <summary>Represents how fast an animation should run through stages.</summary>
    public abstract partial class AnimationEase : IEquatable<AnimationEase>, IStructuralEquatable, IComparable<AnimationEase>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Structural equality used by comparer-driven collections. A null or non-AnimationEase
        /// argument gives false. Two eases match when both are Expodential with equal items, or
        /// when neither is Expodential. The comparer is never consulted and items are compared with
        /// ==, so two NaN items are unequal here, unlike in the typed overload below.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is AnimationEase)
                {
                    var objTyped = (AnimationEase)obj;
                    // Both sides must agree on being Expodential before any item is read; this
                    // guard is what lets the casts below succeed.
                    if ((this is AnimationEase.Expodential) == (objTyped is AnimationEase.Expodential))
                    {
                        if (this is AnimationEase.Expodential)
                        {
                            return ((AnimationEase.Expodential)(this)).item == ((AnimationEase.Expodential)(objTyped)).item;
                        }
                        else
                        {
                            // Any two non-Expodential eases, for example two _Linear instances,
                            // count as equal without further checks.
                            return true;
                        }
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
                return !(obj != null);
            }
        }
        /// <summary>
        /// Typed equality, reached directly and through Equals(object). It follows the same case
        /// rules as the comparer overload, but a null argument returns false explicitly and two NaN
        /// items count as equal. So Expodential(NaN) equals Expodential(NaN), while
        /// Expodential(2.0) and Expodential(3.0) differ.
        /// </summary>
        public bool Equals(AnimationEase obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    if ((this is AnimationEase.Expodential) == (obj is AnimationEase.Expodential))
                    {
                        if (this is AnimationEase.Expodential)
                        {
                            var a = (AnimationEase.Expodential)(this);
                            var b = (AnimationEase.Expodential)(obj);
                            // The NaN clause keeps the relation reflexive, because NaN == NaN is
                            // false for doubles.
                            return (a.item == b.item)
                                || ((System.Double.IsNaN(a.item)) && (System.Double.IsNaN(b.item)));
                        }
                        else
                        {
                            return true;
                        }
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
                return !(obj != null);
            }
        }
        /// <summary>
        /// Sealed so subclasses cannot replace it. A failed 'as' cast, from null or another type,
        /// yields false; otherwise the typed overload decides, including its NaN rule.
        /// </summary>
        public sealed override bool Equals(object obj)
        {
            var objTyped = (obj as AnimationEase);
            if (objTyped != null)
            {
                return (this).Equals(objTyped);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// A case with no data. Its constructor is internal, so instances come only from code in
        /// this assembly, and equality treats all of them alike.
        /// </summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(LinearDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        internal class _Linear : AnimationEase
        {
            [DebuggerNonUserCode]
            internal _Linear()
            {
            }
        }
        /// <summary>Represents an ease that is exponential, so it runs faster and faster which frame</summary>
        [Serializable]
        [SpecialName]
        [DebuggerTypeProxy(typeof(ExpodentialDebugProxy))]
        [DebuggerDisplay("{__DebugDisplay(),nq}")]
        public class Expodential : AnimationEase
        {
            /// <summary>
            /// Backing value for Item, hidden from debugger windows so that the proxy's Item is
            /// shown instead of a duplicate entry.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly double item;
            /// <summary>
            /// With an internal constructor, code outside the assembly cannot build an Expodential
            /// directly and can only read the value through Item.
            /// </summary>
            [DebuggerNonUserCode]
            internal Expodential(double item)
            {
                this.item = item;
            }
            /// <summary>
            /// CompilationMapping marks this as field 0 of union case 1 for FSharp.Core reflection
            /// and printing; it is the only public read path for the double.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public double Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return this.item;
                }
            }
        }
        /// <summary>
        /// The debugger shows this in place of a _Linear value, as named by DebuggerTypeProxy
        /// above; it keeps the instance but exposes no members.
        /// </summary>
        [SpecialName]
        internal class LinearDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnimationEase._Linear _obj;
            [DebuggerNonUserCode]
            public LinearDebugProxy(_Linear obj)
            {
                _obj = obj;
            }
        }
        /// <summary>
        /// Debugger view of an Expodential; _obj is hidden, so the window shows just Item, read
        /// live from the wrapped instance.
        /// </summary>
        [SpecialName]
        internal class ExpodentialDebugProxy
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal AnimationEase.Expodential _obj;
            [DebuggerNonUserCode]
            public ExpodentialDebugProxy(Expodential obj)
            {
                _obj = obj;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            [DebuggerNonUserCode]
            public double Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return _obj.item;
                }
            }
        }
    }
    /// <summary>Record that represents the style of the stroke of a UI element, or its border in the case of a rectangle.</summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class StrokeProperties : IEquatable<StrokeProperties>, IStructuralEquatable
    {
        /// <summary>
        /// The three subjects are fixed at construction and never reassigned; only the values
        /// flowing through them change.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BehaviorSubject<double> thicknessSubject;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BehaviorSubject<CrossPlatformUI.Color> colorSubject;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly BehaviorSubject<bool> visibleSubject;
        /// <summary>Represents the thickness of the stroke.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public BehaviorSubject<double> thickness
        {
            // Returns the subject itself, not its current value, so callers can both subscribe to
            // it and push new thicknesses with OnNext.
            get
            {
                return this.thicknessSubject;
            }
        }
        /// <summary> Represents the color of the stroke.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public BehaviorSubject<CrossPlatformUI.Color> color
        {
            get
            {
                return this.colorSubject;
            }
        }
        /// <summary> a flag that represents if the shape is currently visible or not.</summary>
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public BehaviorSubject<bool> visible
        {
            get
            {
                return this.visibleSubject;
            }
        }
        /// <summary>
        /// Stores the given subjects as-is, with no null checks. Several records may share one
        /// subject, and a value pushed into it is seen through all of them.
        /// </summary>
        public StrokeProperties(BehaviorSubject<double> thickness, BehaviorSubject<Color> color, BehaviorSubject<bool> visible)
        {
            this.thicknessSubject = thickness;
            this.colorSubject = color;
            this.visibleSubject = visible;
        }
        public override string ToString()
        {
            // Formats with the '%+A' pattern through the FSharp.Core printing functions, giving a
            // structured dump of the record.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<StrokeProperties, string>, Unit, string, string, StrokeProperties>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Hash under a caller-supplied comparer, also used by Shape hashing for its stroke. Fields
        /// are folded in the order visible, color, thickness, with each step computing acc =
        /// -1640531527 + (h + (acc &lt;&lt; 6) + (acc &gt;&gt; 2)). Starting from acc = 0, a
        /// visible hash of 10 gives -1640531517 after the first step, and that value is then
        /// shifted and mixed into the color step.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int acc = (0);
                // On this first step acc is 0, so both shift terms vanish and acc becomes the
                // constant plus the visible hash.
                acc = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, this.visibleSubject) + ((acc << 6) + (acc >> 2)));
                acc = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Color>>(comp, this.colorSubject) + ((acc << 6) + (acc >> 2)));
                // Reordering these steps changes the hash values produced, though equal records
                // would still hash alike.
                acc = -1640531527 + (HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, this.thicknessSubject) + ((acc << 6) + (acc >> 2)));
                return acc;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Delegates to the comparer overload, passing the F# generic equality comparer.
        /// </summary>
        public override int GetHashCode()
        {
            return (this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// A non-StrokeProperties argument gives false. Otherwise the thickness, color and visible
        /// subjects are compared in that order through the comparer, and the &amp;&amp; chain stops
        /// at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is StrokeProperties)
                {
                    var objTyped = (StrokeProperties)obj;
                    return ((HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<double>>(comp, this.thicknessSubject, objTyped.thicknessSubject)) && (HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Color>>(comp, this.colorSubject, objTyped.colorSubject))) && (HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<bool>>(comp, this.visibleSubject, objTyped.visibleSubject));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj != null);
            }
        }
        /// <summary>
        /// Typed equality with F# equivalence-relation semantics, applied to the three subjects in
        /// order; a null argument returns false. The subjects are compared as objects, so records
        /// built from different subject instances are unequal even when those subjects hold the
        /// same current values.
        /// </summary>
        public bool Equals(StrokeProperties obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    return (HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<double>>(this.thicknessSubject, obj.thicknessSubject)) && ((HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<Color>>(this.colorSubject, obj.colorSubject)) && (HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<bool>>(this.visibleSubject, obj.visibleSubject)));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj != null);
            }
        }
        /// <summary>
        /// Returns false for null or other types, and otherwise defers to the typed overload.
        /// </summary>
        public override bool Equals(object obj)
        {
            var objTyped = (obj as StrokeProperties);
            if (objTyped != null)
            {
                return (this).Equals(objTyped);
            }
            else
            {
                return false;
            }
        }
    }
    /// <summary>A union that represents the shape of a UI element.</summary>
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SerializableAttribute]
    [DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public abstract partial class Shape : IEquatable<Shape>, IStructuralEquatable
    {
        /// <summary>
        /// The internal constructor limits cases to subclasses in this assembly; callers build
        /// shapes through the NewRectangle, NewLine and NewEllipse factories.
        /// </summary>
        [DebuggerNonUserCode]
        internal Shape()
        {
        }
        /// <summary>
        /// Wraps the stroke record and the pair of point subjects in a Rectangle without validating
        /// either; item2.Item1 and item2.Item2 are the two points that hashing and equality read.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Shape NewRectangle(StrokeProperties item1, Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>> item2)
        {
            return new Shape.Rectangle(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsRectangle
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Shape.Rectangle;
            }
        }
        /// <summary>
        /// Same inputs as NewRectangle, producing the Line case (tag 1).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Shape NewLine(StrokeProperties item1, Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>> item2)
        {
            return new Shape.Line(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsLine
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Shape.Line;
            }
        }
        /// <summary>
        /// Same inputs as NewRectangle, producing the Ellipse case (tag 2).
        /// </summary>
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        public static Shape NewEllipse(StrokeProperties item1, Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>> item2)
        {
            return new Shape.Ellipse(item1, item2);
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public bool IsEllipse
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Shape.Ellipse;
            }
        }
        [DebuggerNonUserCode]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public int Tag
        {
            [DebuggerNonUserCode]
            get
            {
                return this is Shape.Ellipse ? 2 : this is Shape.Line ? 1 : 0;
            }
        }
        [SpecialName]
        [DebuggerNonUserCode]
        internal object __DebugDisplay()
        {
            // Text for the DebuggerDisplay attribute on this class; it uses the format '%+0.8A'
            // where ToString uses '%+A'.
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Shape, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Shape, string>, Unit, string, string, Shape>("%+A")).Invoke(this);
        }
        /// <summary>
        /// Hash under a comparer. The accumulator starts at the case tag, and the two point hashes
        /// are combined as (h1 * 33) ^ h2, written as a shift plus an add. That result is mixed
        /// into acc, and the stroke record's own comparer hash is mixed in last. For a Line with
        /// point hashes 1 and 2, 33 ^ 2 = 35. Since acc starts at 1, (1 &lt;&lt; 6) + (1 &gt;&gt;
        /// 2) = 64, so acc becomes -1640531527 + 99 before the stroke step.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                int acc = (0);
                {
                    Shape matchValue = this;
                    if (matchValue is Shape.Rectangle)
                    {
                        var x = ((Shape.Rectangle)(matchValue));
                        // Starting acc at the tag feeds the case into the hash, so a Rectangle and
                        // a Line with the same stroke and points do not start from the same value.
                        acc = 0;
                        int startHash = HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1);
                        acc = -1640531527 + ((((startHash << 5) + startHash) ^ HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2)) + ((acc << 6) + (acc >> 2)));
                        acc = -1640531527 + ((x.item1).GetHashCode(comp) + ((acc << 6) + (acc >> 2)));
                    }
                    else if (matchValue is Shape.Line)
                    {
                        var x = ((Shape.Line)(matchValue));
                        acc = 1;
                        int startHash = HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1);
                        acc = -1640531527 + ((((startHash << 5) + startHash) ^ HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2)) + ((acc << 6) + (acc >> 2)));
                        acc = -1640531527 + ((x.item1).GetHashCode(comp) + ((acc << 6) + (acc >> 2)));
                    }
                    else
                    {
                        // Any instance that is neither a Rectangle nor a Line is handled as an
                        // Ellipse here.
                        var x = ((Shape.Ellipse)(matchValue));
                        acc = 2;
                        int startHash = HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1);
                        acc = -1640531527 + ((((startHash << 5) + startHash) ^ HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2)) + ((acc << 6) + (acc >> 2)));
                        acc = -1640531527 + ((x.item1).GetHashCode(comp) + ((acc << 6) + (acc >> 2)));
                    }
                }
                return acc;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Sealed, and delegates to the comparer overload with the F# generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode()
        {
            return (this).GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
        /// <summary>
        /// The other object must be a Shape of the same case. The strokes are then compared through
        /// StrokeProperties.Equals(object, comp), and the two points one at a time through the
        /// comparer, stopping at the first mismatch.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            if (this != null)
            {
                if (obj is Shape)
                {
                    var objTyped = (Shape)obj;
                    {
                        Shape matchValue = this;
                        if (matchValue is Shape.Rectangle)
                        {
                            var x = ((Shape.Rectangle)(matchValue));
                            // A different case on the other side returns false before any field is
                            // read.
                            if (objTyped is Shape.Rectangle)
                            {
                                var y = ((Shape.Rectangle)(objTyped));
                                return x.item1.Equals(y.item1, comp) && ((HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1, y.item2.Item1)) && (HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2, y.item2.Item2)));
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else if (matchValue is Shape.Line)
                        {
                            var x = ((Shape.Line)(matchValue));
                            if (objTyped is Shape.Line)
                            {
                                var y = ((Shape.Line)(objTyped));
                                return x.item1.Equals(y.item1, comp) && ((HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1, y.item2.Item1)) && (HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2, y.item2.Item2)));
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            var x = ((Shape.Ellipse)(matchValue));
                            if (objTyped is Shape.Ellipse)
                            {
                                var y = ((Shape.Ellipse)(objTyped));
                                return x.item1.Equals(y.item1, comp) && ((HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item1, y.item2.Item1)) && (HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<Point>>(comp, x.item2.Item2, y.item2.Item2)));
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj != null);
            }
        }
        /// <summary>
        /// Typed equality compares Tag values first, so the casts of obj in each branch cannot
        /// fail. The stroke records then use their typed Equals, and the point tuples are compared
        /// whole, element by element, with F# equivalence-relation equality.
        /// </summary>
        public bool Equals(Shape obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    {
                        var thisTag = (this).Tag;
                        var objTag = (obj).Tag;
                        // Unequal tags, such as Rectangle (0) against Ellipse (2), end the
                        // comparison with false.
                        if (thisTag == objTag)
                        {
                            Shape matchValue = this;
                            if (matchValue is Shape.Rectangle)
                            {
                                var x = ((Shape.Rectangle)(matchValue));
                                var y = ((Shape.Rectangle)(obj));
                                return x.item1.Equals(y.item1) && ((HashCompare.GenericEqualityERIntrinsic<Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>>>(x.item2, y.item2)));
                            }
                            else if (matchValue is Shape.Line)
                            {
                                var x = ((Shape.Line)(matchValue));
                                var y = ((Shape.Line)(obj));
                                return x.item1.Equals(y.item1) && ((HashCompare.GenericEqualityERIntrinsic<Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>>>(x.item2, y.item2)));
                            }
                            else
                            {
                                var x = ((Shape.Ellipse)(matchValue));
                                var y = ((Shape.Ellipse)(obj));
                                return x.item1.Equals(y.item1) && ((HashCompare.GenericEqualityERIntrinsic<Tuple<BehaviorSubject<Point>, BehaviorSubject<Point>>>(x.item2, y.item2)));
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return !(obj != null);
            }
        }
    }
}
