/*
 * Defines a WPF window whose content comes from the InkWindow.xaml resource, plus two value types:
 * a four-int rectangle and a two-case ScreenInfo union. The window's constructor injects the XAML
 * once through FsXaml. Each named element is then exposed as a read-only property that looks the
 * element up by its string name on every read, so these getters only work after that injection.
 * _RECT uses an explicit 16-byte field layout and compares field by field. ScreenInfo is either
 * Primary (holding a Forms Screen) or Secondary (holding an int plus a Screen), with structural
 * equality and hashing keyed on the case first.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using FsXaml;
using Microsoft.FSharp.Core;

public static partial class InkWindow
{
   /// <summary>Window defined in InkWindow.xaml</summary>
   public class InkHostWindow : Window, IComponentConnector
   {
      /// <summary>
      /// Guard that makes InitializeComponent run at most once per window; it starts false and is
      /// set true before injection begins.
      /// </summary>
      private bool __components_initialized;

      /// <summary>
      /// InitializeComponent is implemented explicitly on IComponentConnector, so the constructor
      /// must cast to reach it. Without this call, no XAML content exists and every named-element
      /// getter below has nothing to find.
      /// </summary>
      public InkHostWindow()
      {
         ((IComponentConnector)this).InitializeComponent();
      }

      /// <summary>Gets the TextBlock named captureDimensionsBottomTextBlock</summary>
      public TextBlock captureDimensionsBottomTextBlock
      {
         get
         {
            // No field caches the element here: each read performs a fresh name lookup. The string
            // must stay identical to the element's name in InkWindow.xaml, or the getter cannot
            // resolve the element. The same holds for every property below.
            return MemberAccessor.GetNamedMember<TextBlock>(this, "captureDimensionsBottomTextBlock");
         }
      }

      /// <summary>Gets the TextBlock named captureDimensionsTopTextBlock</summary>
      public TextBlock captureDimensionsTopTextBlock
      {
         get
         {
            return MemberAccessor.GetNamedMember<TextBlock>(this, "captureDimensionsTopTextBlock");
         }
      }

      /// <summary>Gets the Path named closeStroke2</summary>
      public Path closeStroke2
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "closeStroke2");
         }
      }

      /// <summary>Gets the Path named closeStroke1</summary>
      public Path closeStroke1
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "closeStroke1");
         }
      }

      /// <summary>Gets the Ellipse named closeFillShape</summary>
      public Ellipse closeFillShape
      {
         get
         {
            return MemberAccessor.GetNamedMember<Ellipse>(this, "closeFillShape");
         }
      }

      /// <summary>Gets the Canvas named g62</summary>
      public Canvas g62
      {
         get
         {
            return MemberAccessor.GetNamedMember<Canvas>(this, "g62");
         }
      }

      /// <summary>Gets the Canvas named g27</summary>
      public Canvas g27
      {
         get
         {
            return MemberAccessor.GetNamedMember<Canvas>(this, "g27");
         }
      }

      /// <summary>Gets the Grid named closeButtonGrid</summary>
      public Grid closeButtonGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "closeButtonGrid");
         }
      }

      /// <summary>Gets the Path named copyStrokePath</summary>
      public Path copyStrokePath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "copyStrokePath");
         }
      }

      /// <summary>Gets the Polygon named copyAccentPath</summary>
      public Polygon copyAccentPath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Polygon>(this, "copyAccentPath");
         }
      }

      /// <summary>Gets the Polygon named copyFillPath</summary>
      public Polygon copyFillPath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Polygon>(this, "copyFillPath");
         }
      }

      /// <summary>Gets the Grid named copyButtonGrid</summary>
      public Grid copyButtonGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "copyButtonGrid");
         }
      }

      /// <summary>Gets the Path named saveLineStrokePath</summary>
      public Path saveLineStrokePath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "saveLineStrokePath");
         }
      }

      /// <summary>Gets the Path named saveLineFillPath</summary>
      public Path saveLineFillPath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "saveLineFillPath");
         }
      }

      /// <summary>Gets the Grid named saveButtonGrid</summary>
      public Grid saveButtonGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "saveButtonGrid");
         }
      }

      /// <summary>Gets the TranslateTransform named captureButtonsRevealGridTransfrom</summary>
      public TranslateTransform captureButtonsRevealGridTransfrom
      {
         get
         {
            // The lookup string is spelled exactly like the property, so renaming either the
            // property or the XAML element means changing this string to match the XAML name.
            return MemberAccessor.GetNamedMember<TranslateTransform>(this, "captureButtonsRevealGridTransfrom");
         }
      }

      /// <summary>Gets the Grid named captureButtonsRevealGrid</summary>
      public Grid captureButtonsRevealGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "captureButtonsRevealGrid");
         }
      }

      /// <summary>Gets the Grid named captureButtonsGrid</summary>
      public Grid captureButtonsGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "captureButtonsGrid");
         }
      }

      /// <summary>Gets the Rectangle named captureCutoutRectangle2</summary>
      public Rectangle captureCutoutRectangle2
      {
         get
         {
            return MemberAccessor.GetNamedMember<Rectangle>(this, "captureCutoutRectangle2");
         }
      }

      /// <summary>Gets the Rectangle named captureCutoutRectangle</summary>
      public Rectangle captureCutoutRectangle
      {
         get
         {
            return MemberAccessor.GetNamedMember<Rectangle>(this, "captureCutoutRectangle");
         }
      }

      /// <summary>Gets the RectangleGeometry named captureCutoutGeometry</summary>
      public RectangleGeometry captureCutoutGeometry
      {
         get
         {
            return MemberAccessor.GetNamedMember<RectangleGeometry>(this, "captureCutoutGeometry");
         }
      }

      /// <summary>Gets the RectangleGeometry named captureGrayGeometry</summary>
      public RectangleGeometry captureGrayGeometry
      {
         get
         {
            return MemberAccessor.GetNamedMember<RectangleGeometry>(this, "captureGrayGeometry");
         }
      }

      /// <summary>Gets the Path named capturePath</summary>
      public Path capturePath
      {
         get
         {
            return MemberAccessor.GetNamedMember<Path>(this, "capturePath");
         }
      }

      /// <summary>Gets the Grid named captureGrid</summary>
      public Grid captureGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "captureGrid");
         }
      }

      /// <summary>Gets the Grid named inkCanvasGrid</summary>
      public Grid inkCanvasGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "inkCanvasGrid");
         }
      }

      /// <summary>Gets the Canvas named whiteboard</summary>
      public Canvas whiteboard
      {
         get
         {
            return MemberAccessor.GetNamedMember<Canvas>(this, "whiteboard");
         }
      }

      /// <summary>Gets the TextBlock named titleTextBlock</summary>
      public TextBlock titleTextBlock
      {
         get
         {
            return MemberAccessor.GetNamedMember<TextBlock>(this, "titleTextBlock");
         }
      }

      /// <summary>Gets the TextBlock named betaTextBlock</summary>
      public TextBlock betaTextBlock
      {
         get
         {
            return MemberAccessor.GetNamedMember<TextBlock>(this, "betaTextBlock");
         }
      }

      /// <summary>Gets the Grid named BorderMarkersGrid</summary>
      public Grid BorderMarkersGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "BorderMarkersGrid");
         }
      }

      /// <summary>Gets the Grid named rootGrid</summary>
      public Grid rootGrid
      {
         get
         {
            return MemberAccessor.GetNamedMember<Grid>(this, "rootGrid");
         }
      }

      /// <summary>
      /// The flag is set before InjectXaml runs, so a repeat call, even one made while injection is
      /// still in progress, returns without loading the XAML a second time.
      /// </summary>
      void IComponentConnector.InitializeComponent()
      {
         if (!__components_initialized)
         {
            __components_initialized = true;
            InjectXaml.@from("InkWindow.xaml", true, this);
         }
      }

      /// <summary>
      /// The body is empty, so connection ids from the XAML loader wire nothing. Named elements are
      /// reached only through the lookup getters above.
      /// </summary>
      void IComponentConnector.Connect(int connectionId, object target)
      {
      }
   }

   /// <summary>
   /// Explicit layout places four 32-bit ints at byte offsets 0, 4, 8 and 12, giving a 16-byte
   /// struct in left, top, right, bottom order. This is the same shape as the Win32 RECT, so
   /// offsets must not change if the struct is passed to native code.
   /// </summary>
   [Serializable]
   [StructLayout(LayoutKind.Explicit)]
   [Struct]
   [CompilationMapping(SourceConstructFlags.ObjectType)]
   public struct _RECT : IEquatable<_RECT>, IStructuralEquatable, IComparable<_RECT>, IComparable, IStructuralComparable
   {
      [FieldOffset(0)]
      [DefaultValue]
      public int left;

      [FieldOffset(4)]
      [DefaultValue]
      public int top;

      [FieldOffset(8)]
      [DefaultValue]
      public int right;

      [FieldOffset(12)]
      [DefaultValue]
      public int bottom;

      /// <summary>
      /// Ordering is lexicographic in field order: left, then top, right and bottom, stopping at
      /// the first difference. Example: {0,5,9,9} against {0,7,1,1} ties on left, then 5 &lt; 7
      /// returns -1, and right and bottom are never compared.
      /// </summary>
      public int CompareTo(_RECT obj)
      {
         int result = CompareValues(left, obj.left);
         if (result != 0)
         {
            return result;
         }
         result = CompareValues(top, obj.top);
         if (result != 0)
         {
            return result;
         }
         result = CompareValues(right, obj.right);
         if (result != 0)
         {
            return result;
         }
         return CompareValues(bottom, obj.bottom);
      }

      /// <summary>
      /// The unboxing cast throws on null or on any object that is not a boxed _RECT; it does not
      /// return a sign for those inputs.
      /// </summary>
      public int CompareTo(object obj)
      {
         return CompareTo((_RECT)obj);
      }

      /// <summary>
      /// The comparer argument is ignored; ordering is the same fixed field-by-field order as the
      /// typed overload.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
         return CompareTo((_RECT)obj);
      }

      /// <summary>
      /// Yields -1, 0 or 1 by direct comparison instead of subtracting. Subtraction could overflow,
      /// for example int.MinValue minus 1, and so flip the sign.
      /// </summary>
      private static int CompareValues(int first, int second)
      {
         if (first < second)
         {
            return -1;
         }
         return first > second ? 1 : 0;
      }

      /// <summary>
      /// The comparer is not used. The hash folds in bottom, right, top and left in that order.
      /// Each step adds the field to the running hash shifted left by 6 plus shifted right by 2,
      /// then adds the constant. Arithmetic wraps on overflow in the default unchecked context.
      /// Only the four fields feed in, so rectangles that are Equal always hash alike.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         int hash = 0;
         hash = -1640531527 + (bottom + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (right + ((hash << 6) + (hash >> 2)));
         hash = -1640531527 + (top + ((hash << 6) + (hash >> 2)));
         return -1640531527 + (left + ((hash << 6) + (hash >> 2)));
      }

      /// <summary>
      /// Delegates to the comparer overload, which ignores its comparer, so both overloads give the
      /// same hash.
      /// </summary>
      public override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
         // A null or non-_RECT argument fails the type test and returns false, unlike
         // CompareTo(object), which throws for such input.
         if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<_RECT>(obj))
         {
            return false;
         }
         return Equals((_RECT)obj);
      }

      /// <summary>
      /// True only when all four fields match. The nested ifs are equivalent to joining the four
      /// comparisons with &amp;&amp;.
      /// </summary>
      public bool Equals(_RECT obj)
      {
         if (left == obj.left)
         {
            if (top == obj.top)
            {
               if (right == obj.right)
               {
                  if (bottom == obj.bottom)
                  {
                     return true;
                  }
                  return false;
               }
               return false;
            }
            return false;
         }
         return false;
      }

      public override bool Equals(object obj)
      {
         if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<_RECT>(obj))
         {
            return false;
         }
         return Equals((_RECT)obj);
      }
   }

   [Serializable]
   [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
   [DebuggerDisplay("{__DebugDisplay(),nq}")]
   [CompilationMapping(SourceConstructFlags.SumType)]
   public abstract partial class ScreenInfo
      : IEquatable<ScreenInfo>, IStructuralEquatable
   {
      /// <summary>
      /// Case 0 of the union. It wraps a single Forms Screen reference, which may be null because
      /// the constructor does not check it.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(PrimaryDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class Primary : ScreenInfo
      {
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         internal readonly global::System.Windows.Forms.Screen item;

         [DebuggerNonUserCode]
         internal Primary(global::System.Windows.Forms.Screen item)
         {
            // The reference is stored as given. Equality and hashing later compare it through F#
            // generic equality.
            this.item = item;
         }

         [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
         [DebuggerNonUserCode]
         public global::System.Windows.Forms.Screen Item
         {
            [DebuggerNonUserCode]
            get
            {
               return item;
            }
         }
      }

      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(SecondaryDebugView))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public partial class Secondary : ScreenInfo
      {
         /// <summary>
         /// First payload of case 1. It takes part in equality and is mixed into the hash after the
         /// Screen.
         /// </summary>
         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         internal readonly int item1;

         [DebuggerBrowsable(DebuggerBrowsableState.Never)]
         internal readonly global::System.Windows.Forms.Screen item2;

         [DebuggerNonUserCode]
         internal Secondary(int item1, global::System.Windows.Forms.Screen item2)
         {
            this.item1 = item1;
            this.item2 = item2;
         }
      }

      /// <summary>
      /// The constructor is internal, so code outside the assembly can only obtain instances
      /// through NewPrimary and NewSecondary.
      /// </summary>
      [DebuggerNonUserCode]
      internal ScreenInfo()
      {
      }

      [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
      public static ScreenInfo NewPrimary(global::System.Windows.Forms.Screen item)
      {
         return new Primary(item);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsPrimary
      {
         [DebuggerNonUserCode]
         get
         {
            // The case is decided by the runtime type alone; IsPrimary and IsSecondary are
            // mutually exclusive for instances of the two nested cases.
            return this is Primary;
         }
      }

      [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
      public static ScreenInfo NewSecondary(int item1, global::System.Windows.Forms.Screen item2)
      {
         return new Secondary(item1, item2);
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsSecondary
      {
         [DebuggerNonUserCode]
         get
         {
            return this is Secondary;
         }
      }

      /// <summary>
      /// Numbers the cases: 1 for Secondary, 0 otherwise. This matches the index in each factory's
      /// UnionCase attribute and the seeds used in GetHashCode.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int Tag
      {
         [DebuggerNonUserCode]
         get
         {
            int result;
            if (this is Secondary)
            {
               result = 1;
            }
            else
            {
               result = 0;
            }

            return result;
         }
      }

      [SpecialName]
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
         // Debugger text comes from F# structured "%A" formatting of the whole union value, case
         // name and fields included.
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ScreenInfo, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
      }

      public override string ToString()
      {
         // ToString uses the same F# structured formatting as the debugger display, producing the
         // case name followed by its field values.
         return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ScreenInfo, string>, Unit, string, string, ScreenInfo>("%+A")).Invoke(this);
      }

      /// <summary>
      /// The running hash is seeded with the tag, 0 for Primary and 1 for Secondary. This seed
      /// makes the two cases generally hash apart even when they share a Screen. A Primary mixes in
      /// only its Screen's hash, computed through the supplied comparer.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
         if (this is Primary)
         {
            Primary primary = (Primary)this;
            int hash = 0;
            return -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Windows.Forms.Screen>(comp, primary.item) + ((hash << 6) + (hash >> 2)));
         }
         // Any instance that is not Primary is cast to Secondary; with only the two nested cases
         // deriving from ScreenInfo, this cast holds.
         Secondary secondary = (Secondary)this;
         int secondaryHash = 1;
         // The Screen is folded in first, with the same shift-and-add step used by _RECT, then
         // item1 on the next line.
         secondaryHash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::System.Windows.Forms.Screen>(comp, secondary.item2) + ((secondaryHash << 6) + (secondaryHash >> 2)));
         return -1640531527 + (secondary.item1 + ((secondaryHash << 6) + (secondaryHash >> 2)));
      }

      public sealed override int GetHashCode()
      {
         return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false for null or non-ScreenInfo objects. The tags are compared before any cast,
      /// so the case casts below only ever see matching cases.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
         ScreenInfo other = obj as ScreenInfo;
         if (other != null)
         {
            int thisTag = (this is Secondary) ? 1 : 0;
            int otherTag = (other is Secondary) ? 1 : 0;
            if (thisTag != otherTag)
            {
               return false;
            }

            if (this is Primary)
            {
               Primary primary = (Primary)this;
               Primary otherPrimary = (Primary)other;
               return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Windows.Forms.Screen>(comp, primary.item, otherPrimary.item);
            }
            Secondary secondary = (Secondary)this;
            Secondary otherSecondary = (Secondary)other;
            // The cheap int comparison runs first, so the Screen comparison happens only when
            // item1 already matches.
            if (secondary.item1 != otherSecondary.item1)
            {
               return false;
            }

            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::System.Windows.Forms.Screen>(comp, secondary.item2, otherSecondary.item2);
         }
         return false;
      }

      /// <summary>
      /// This overload follows the same tag, then int, then Screen order as the comparer overload.
      /// It uses F# generic equality directly instead of a supplied comparer.
      /// </summary>
      public bool Equals(ScreenInfo obj)
      {
         if (obj != null)
         {
            int thisTag = (this is Secondary) ? 1 : 0;
            int otherTag = (obj is Secondary) ? 1 : 0;
            if (thisTag != otherTag)
            {
               return false;
            }

            if (this is Primary)
            {
               Primary primary = (Primary)this;
               Primary otherPrimary = (Primary)obj;
               return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Windows.Forms.Screen>(primary.item, otherPrimary.item);
            }
            Secondary secondary = (Secondary)this;
            Secondary otherSecondary = (Secondary)obj;
            if (secondary.item1 != otherSecondary.item1)
            {
               return false;
            }

            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::System.Windows.Forms.Screen>(secondary.item2, otherSecondary.item2);
         }
         return false;
      }

      /// <summary>
      /// Routes every object comparison through the typed overload, so both entry points agree. A
      /// null or non-ScreenInfo argument gives false.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
         ScreenInfo screenInfo = obj as ScreenInfo;
         if (screenInfo != null)
         {
            return Equals(screenInfo);
         }
         return false;
      }
   }
}
