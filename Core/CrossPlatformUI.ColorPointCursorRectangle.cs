/*
 * Gives the UI value types structural equality, ordering and hashing: Color, Point, MouseArgs,
 * Cursor and Rectangle. Each type is immutable after construction and is marked as an F# record or
 * union through CompilationMapping attributes. Every CompareTo compares fields in a fixed order
 * and stops at the first one that differs. Every GetHashCode folds the fields into one int by the
 * same add-and-shift step. The parameterless Equals, GetHashCode and CompareTo overloads route to
 * the typed or comparer-taking ones, so each pair of overloads gives matching results for the same
 * inputs.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Disposables;

public static partial class CrossPlatformUI
{
    public sealed partial class Color : IEquatable<Color>, IStructuralEquatable, IComparable<Color>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Prints with F#'s "%+A" structured formatter, so the text comes from the record's fields
        /// and not from a hand-written layout.
        /// </summary>
        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Color, string>, Unit, string, string, Color>("%+A")).Invoke(this);

        /// <summary>
        /// A null argument counts as smaller than any colour, so this returns 1. Ordering of two
        /// non-null colours comes from CompareColors.
        /// </summary>
        public int CompareTo(Color obj) => obj == null ? 1 : CrossPlatformUI.CompareColors(this, obj, null);

        /// <summary>
        /// The cast needs a Color or null. Null becomes a null Color and yields 1, and any other
        /// type throws InvalidCastException before any comparison runs.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Color)obj);

        /// <summary>
        /// Does the same null check as the typed overload, but orders two non-null colours through
        /// CompareColorChannels. The caller's comparer is not forwarded to it.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) { var other = (Color)obj; return other == null ? 1 : CrossPlatformUI.CompareColorChannels(this, other, null); }

        public int GetHashCode(IEqualityComparer comp)
        {
            // Starts from zero and folds in alpha2, blue, green, then alpha, the reverse of the
            // order Equals checks them. Each step adds the field to (hash << 6) + (hash >> 2) and
            // then adds the constant. With alpha2 = 0 the first step gives -1640531527 + (0 + 0) =
            // -1640531527, and int overflow in later steps just wraps.
            int hash = 0;
            hash = -1640531527 + (alpha2 + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (blue + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (green + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (alpha + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so a plain GetHashCode call gives the same value as
        /// the structural overload called with that comparer.
        /// </summary>
        public sealed override int GetHashCode() { var comp = LanguagePrimitives.GenericEqualityComparer; return GetHashCode(comp); }

        /// <summary>
        /// Returns true only when obj is a Color and alpha, green, blue and alpha2 all match,
        /// checked in that order. The comparer argument does not affect the result.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) { var other = obj as Color; if (other != null) { if (alpha == other.alpha) { if (green == other.green) { if (blue == other.blue) { return alpha2 == other.alpha2; } else { return false; } } else { return false; } } else { return false; } } else { return false; } }

        /// <summary>
        /// Checks the same four fields in the same order as the structural overload, so the two
        /// Equals paths agree for any pair of colours.
        /// </summary>
        public bool Equals(Color obj) => obj != null ? (alpha == obj.alpha ? (green == obj.green ? (blue == obj.blue ? (alpha2 == obj.alpha2) : false) : false) : false) : false;

        /// <summary>
        /// A non-Color or null argument fails the "as" cast and gives false, and the typed Equals
        /// is never called for it.
        /// </summary>
        public sealed override bool Equals(object obj) { var other = obj as Color; return other != null && Equals(other); }
    }

    /// <summary>
    /// An immutable 2D coordinate. Ordering is by X, then Y, and hashing runs through F#'s generic
    /// hash for each double.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class Point : IEquatable<Point>, IStructuralEquatable, IComparable<Point>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These backing fields are set only by the constructor and are hidden from the debugger. X
        /// and Y expose them as record fields 0 and 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double xValue;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double yValue;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public double X => xValue;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double Y => yValue;

        /// <summary>
        /// Stores both coordinates as given, with no range or NaN check, so any double, including
        /// NaN or infinity, can end up in a Point.
        /// </summary>
        public Point(double x, double y)
        {
            xValue = x;
            yValue = y;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Point, string>, Unit, string, string, Point>("%+A")).Invoke(this);

        /// <summary>
        /// Null sorts below any Point. Otherwise the structural overload runs with F#'s generic
        /// comparer, so both entry points share one ordering.
        /// </summary>
        public int CompareTo(Point obj) => obj == null ? 1 : CompareTo((object)obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((Point)obj);

        /// <summary>
        /// Compares X first and looks at Y only when the X values tie. For example, (1,5) against
        /// (2,0) returns -1 from X alone, and (1,5) against (1,3) returns 1 from Y.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Point)obj;
            if (other == null)
            {
                return 1;
            }
            double left = xValue;
            double right = other.xValue;
            // The <, > and == tests settle every pair of ordinary doubles. Only when they all
            // fail, which happens when at least one value is NaN, does the call go to the supplied
            // comparer to decide.
            int result = left < right ? -1 : left > right ? 1 : left == right ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
            if (result != 0)
            {
                return result;
            }
            left = yValue;
            right = other.yValue;
            // Y uses the same three-way test and NaN fallback as X. Its result is returned
            // directly because Y is the last field compared.
            return left < right ? -1 : left > right ? 1 : left == right ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
        }

        /// <summary>
        /// Hashes Y first and X second with the same fold as Color. Each double goes through F#'s
        /// generic hash with the given comparer rather than through its raw bits.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, yValue) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, xValue) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode() { var comp = LanguagePrimitives.GenericEqualityComparer; return GetHashCode(comp); }

        /// <summary>
        /// Uses plain ==, so under this overload a Point whose X or Y is NaN never equals another
        /// Point, not even one holding the same NaN.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) { var other = obj as Point; if (other != null) { if (xValue == other.xValue) { return yValue == other.yValue; } else { return false; } } else { return false; } }

        /// <summary>
        /// Counts two NaNs in the same coordinate as equal, so Point(NaN, 0).Equals(Point(NaN, 0))
        /// is true here. The structural overload above returns false for the same pair.
        /// </summary>
        public bool Equals(Point obj) => obj != null ? ((xValue == obj.xValue || (double.IsNaN(xValue) && double.IsNaN(obj.xValue))) ? (yValue == obj.yValue || (double.IsNaN(yValue) && double.IsNaN(obj.yValue))) : false) : false;

        public sealed override bool Equals(object obj) { var other = obj as Point; return other != null && Equals(other); }
    }

    /// <summary>
    /// Pairs a pointer position with the left-button state. Ordering, hashing and equality all go
    /// through the contained Point before the bool is considered.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed class MouseArgs : IEquatable<MouseArgs>, IStructuralEquatable, IComparable<MouseArgs>, IComparable, IStructuralComparable
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal Point mousePoint;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal bool leftDown;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Point point => mousePoint;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public bool leftButtonDown => leftDown;

        /// <summary>
        /// Stores both values as given. The point argument is kept by reference, not copied.
        /// </summary>
        public MouseArgs(Point point, bool leftButtonDown)
        {
            mousePoint = point;
            leftDown = leftButtonDown;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<MouseArgs, string>, Unit, string, string, MouseArgs>("%+A")).Invoke(this);

        /// <summary>
        /// Null sorts below any MouseArgs. Non-null values take the structural path with F#'s
        /// generic comparer.
        /// </summary>
        public int CompareTo(MouseArgs obj) => obj == null ? 1 : CompareTo((object)obj, LanguagePrimitives.GenericComparer);

        public int CompareTo(object obj) => CompareTo((MouseArgs)obj);

        /// <summary>
        /// Orders by point first, through Point's comparer-taking CompareTo. The button state
        /// decides only when the points compare equal.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (MouseArgs)obj;
            if (other == null)
            {
                return 1;
            }
            // Passes the caller's comparer down so that NaN coordinates in the point are ordered
            // by the same comparer as the rest.
            int result = mousePoint.CompareTo((object)other.mousePoint, comp);
            if (result != 0)
            {
                return result;
            }
            // Maps the bools to 0 and 1, so released sorts before pressed. With equal points,
            // false against true gives -1.
            int left = leftDown ? 1 : 0;
            int right = other.leftDown ? 1 : 0;
            return left < right ? -1 : left > right ? 1 : 0;
        }

        /// <summary>
        /// Folds the button state (1 or 0) in first and then the point's comparer-based hash. For
        /// example, leftDown = true makes the first step -1640531527 + 1 = -1640531526.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + ((leftDown ? 1 : 0) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (mousePoint.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public sealed override int GetHashCode() { var comp = LanguagePrimitives.GenericEqualityComparer; return GetHashCode(comp); }

        /// <summary>
        /// Hands the comparer to Point's structural Equals, so a NaN coordinate makes two MouseArgs
        /// unequal on this path.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) { var other = obj as MouseArgs; if (other != null) { if (mousePoint.Equals(other.mousePoint, comp)) { return leftDown == other.leftDown; } else { return false; } } else { return false; } }

        /// <summary>
        /// Uses Point's typed Equals, which treats matching NaN coordinates as equal. This overload
        /// can therefore return true where the structural one returns false.
        /// </summary>
        public bool Equals(MouseArgs obj) => obj != null ? (mousePoint.Equals(obj.mousePoint) ? (leftDown == obj.leftDown) : false) : false;

        public sealed override bool Equals(object obj) { var other = obj as MouseArgs; return other != null && Equals(other); }
    }

    /// <summary>
    /// A two-case value with no payload. Tag 0 is NoCursor and tag 1 is Hand, and every comparison,
    /// hash and equality check works on the tag alone.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.SumType)]
    [global::System.Diagnostics.DebuggerDisplay("{__DebugDisplay(),nq}")]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [Serializable]
    public sealed class Cursor : IEquatable<Cursor>, IStructuralEquatable, IComparable<Cursor>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Holds the case number. It is read-only and exposed through Tag.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// Each case has one shared instance, and the NoCursor and Hand properties return it. Code
        /// that only uses these properties always holds one of these two objects.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Cursor _unique_NoCursor = new Cursor(0);
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly Cursor _unique_Hand = new Cursor(1);

        /// <summary>
        /// The constructor is internal, so code outside the assembly cannot create tags other than
        /// the two shared instances.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        internal Cursor(int _tag) { this._tag = _tag; }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static Cursor NoCursor
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            get { return _unique_NoCursor; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsNoCursor
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 0; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public static Cursor Hand
        {
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            get { return _unique_Hand; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public bool IsHand
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return Tag == 1; }
        }

        /// <summary>
        /// Returns 0 for NoCursor and 1 for Hand, the same numbers IsNoCursor and IsHand test
        /// against.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCode]
        public int Tag
        {
            [global::System.Diagnostics.DebuggerNonUserCode]
            get { return _tag; }
        }

        /// <summary>
        /// The DebuggerDisplay attribute on the class calls this to build the text the debugger
        /// shows for a Cursor, using the "%+0.8A" format.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.Runtime.CompilerServices.SpecialName]
        internal object __DebugDisplay() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Cursor, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Cursor, string>, Unit, string, string, Cursor>("%+A")).Invoke(this);

        /// <summary>
        /// Orders by tag, with null below any Cursor. NoCursor against Hand gives 0 - 1 = -1, and
        /// Hand against NoCursor gives 1.
        /// </summary>
        public int CompareTo(Cursor obj)
        {
            if (this != null)
            {
                if (obj != null)
                {
                    int a = _tag;
                    int b = obj._tag;
                    if (a == b)
                    {
                        return 0;
                    }
                    else
                    {
                        // The tags are only 0 or 1, so the difference is always -1, 0 or 1 and
                        // cannot overflow.
                        return a - b;
                    }
                }
                return 1;
            }
            else
            {
                if (obj != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// The cast throws InvalidCastException for a non-Cursor argument. A null argument reaches
        /// the typed overload and yields 1.
        /// </summary>
        public int CompareTo(object obj) => CompareTo((Cursor)obj);

        /// <summary>
        /// Gives the same tag-based ordering as the typed overload. The comparer is not needed
        /// because the tags are plain ints.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Cursor)obj;
            if (this != null)
            {
                if (other != null)
                {
                    int a = _tag;
                    int b = other._tag;
                    if (a == b)
                    {
                        return 0;
                    }
                    else
                    {
                        return a - b;
                    }
                }
                return 1;
            }
            else
            {
                if (other != null)
                {
                    return -1;
                }
                return 0;
            }
        }

        /// <summary>
        /// The hash is the tag itself, so NoCursor hashes to 0 and Hand to 1, which keeps equal
        /// cursors on equal hashes.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            if (this != null)
            {
                return _tag;
            }
            return 0;
        }

        public sealed override int GetHashCode() { var comp = LanguagePrimitives.GenericEqualityComparer; return GetHashCode(comp); }

        /// <summary>
        /// Two cursors are equal exactly when their tags match. A null or non-Cursor argument gives
        /// false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) { var other = obj as Cursor; if (other != null) { return _tag == other._tag; } return false; }

        /// <summary>
        /// Checks reference identity first. With the shared instances that check usually decides,
        /// and the tag comparison still covers any other Cursor object with the same tag.
        /// </summary>
        public bool Equals(Cursor obj) => obj != null ? ((object)this == (object)obj || _tag == obj._tag) : false;

        public sealed override bool Equals(object obj) { var other = obj as Cursor; return other != null && Equals(other); }
    }

    [CompilationMapping(SourceConstructFlags.RecordType)]
    [Serializable]
    public sealed partial class Rectangle : IEquatable<Rectangle>, IStructuralEquatable, IComparable<Rectangle>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// These hidden backing fields are set once by the constructor and read through the x, y,
        /// width and height properties.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double rectX;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double rectY;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double rectWidth;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        internal double rectHeight;

        /// <summary>
        /// x and y return the x and y given to the constructor. Indexes 0 to 3 fix the field
        /// order for F# reflection and printing.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public double x => rectX;

        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public double y => rectY;

        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public double width => rectWidth;

        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public double height => rectHeight;

        /// <summary>
        /// Stores the four values as given, with no check for negative sizes or NaN.
        /// </summary>
        public Rectangle(double x, double y, double width, double height)
        {
            rectX = x;
            rectY = y;
            rectWidth = width;
            rectHeight = height;
        }

        public override string ToString() => ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<Rectangle, string>, Unit, string, string, Rectangle>("%+A")).Invoke(this);

        /// <summary>
        /// Null sorts below any Rectangle. X is compared here first, and the later fields are
        /// handled by another method only when X ties.
        /// </summary>
        public int CompareTo(Rectangle obj)
        {
            if (obj == null)
            {
                return 1;
            }
            // This comparer is used only to settle NaN values of X, so the typed path always
            // settles them with F#'s generic comparer.
            IComparer comp = LanguagePrimitives.GenericComparer;
            double left = rectX;
            double right = obj.rectX;
            // With x = 0 against x = 3 this returns -1 at once, and CompareRectanglesAfterX is
            // never called.
            int result = left < right ? -1 : left > right ? 1 : left == right ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
            if (result != 0)
            {
                return result;
            }
            // Only reached when the X values tie. The rest of the ordering comes from CompareRectanglesAfterX.
            return CrossPlatformUI.CompareRectanglesAfterX(this, obj, null);
        }

        public int CompareTo(object obj) => CompareTo((Rectangle)obj);

        /// <summary>
        /// Follows the same X-first order as the typed overload, but NaN values of X are settled by
        /// the comparer the caller supplies.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
            var other = (Rectangle)obj;
            if (other == null)
            {
                return 1;
            }
            double left = rectX;
            double right = other.rectX;
            int result = left < right ? -1 : left > right ? 1 : left == right ? 0 : LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
            if (result != 0)
            {
                return result;
            }
            // Only reached when the X values tie. The rest of the ordering comes from CompareRectanglesAfterXWith, which is
            // given the caller's comparer.
            return CrossPlatformUI.CompareRectanglesAfterXWith(comp, this, other, null);
        }

        /// <summary>
        /// Folds in height, width, y, then x, each through F#'s generic hash with the supplied
        /// comparer, using the same add-and-shift step as the other types.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, rectHeight) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, rectWidth) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, rectY) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<double>(comp, rectX) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        /// <summary>
        /// Uses F#'s generic equality comparer, so the plain and structural hash overloads agree.
        /// </summary>
        public sealed override int GetHashCode() { var comp = LanguagePrimitives.GenericEqualityComparer; return GetHashCode(comp); }
    }
}
