/*
 * Defines the menu-related value types used by the toolbar button code: three F# style unions
 * (MenuButtons, MenuGridTypes, MenuPositionMode) and a three-field record (MenuUIElements). Each
 * union case has no data, so an instance is just an integer tag. Every case is exposed as a shared
 * singleton. Equality, hashing and ordering all reduce to comparing those tags. The record holds
 * three Content values under the names centre, left and right.
 */
using static CrossPlatformUI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class ToolbarButtonUtilsCrossPlatform
{
	public sealed partial class MenuButtons : IEquatable<MenuButtons>, IComparable<MenuButtons>, IStructuralEquatable, IComparable, IStructuralComparable
	{
		/// <summary>
		/// Returns one shared instance, so repeated reads give the same reference. Its tag is 7,
		/// which is what IsAdvertising tests.
		/// </summary>
		public static MenuButtons Advertising
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 7)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_Advertising;
			}
		}

		/// <summary>
		/// Shared instance with tag 8. It sorts after Advertising because CompareTo subtracts tags.
		/// </summary>
		public static MenuButtons OtherButton
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 8)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_OtherButton;
			}
		}

		/// <summary>
		/// The tag decides the case. Every comparison, hash and Is* check below reads it.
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

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsAdvertising => Tag == 7;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsOtherButton => Tag == 8;

		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			// Formats this value with FSharp.Core's structured "%+0.8A" printf specifier to
			// produce the debugger text.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuButtons, string>>(new PrintfFormat<FSharpFunc<MenuButtons, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			// Uses the "%+A" structured format, so a case with no fields prints as its case name.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuButtons, string>>(new PrintfFormat<FSharpFunc<MenuButtons, string>, Unit, string, string, MenuButtons>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Orders values by tag, so the sign of the result follows case order. A null argument
		/// sorts before any value. Two nulls compare equal.
		/// </summary>
		public int CompareTo(MenuButtons obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					if (tag == tag2)
					{
						return 0;
					}
					// Tags are small non-negative case indices, so the subtraction cannot
					// overflow. For example, Advertising (7) compared with OtherButton (8) gives
					// -1.
					return tag - tag2;
				}
				return 1;
			}
			if ((object)obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			// The cast throws InvalidCastException for a non-MenuButtons argument. A null argument
			// passes the cast and yields 1.
			return CompareTo((MenuButtons)obj);
		}

		/// <summary>
		/// The comparer argument is ignored. Ordering is the same tag subtraction as the typed
		/// overload.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			MenuButtons menuButtons = (MenuButtons)obj;
			if ((object)this != null)
			{
				if ((object)menuButtons != null)
				{
					int tag = _tag;
					int tag2 = menuButtons._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if ((object)menuButtons != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// The hash is the tag itself, so equal cases hash alike. The comparer is not consulted.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				return _tag;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			// Routes the plain override through the structural overload so both give the same
			// hash.
			IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
			return GetHashCode(genericEqualityComparer);
		}

		/// <summary>
		/// An argument of another type is unequal rather than an error. The comparer is unused.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				if (obj is MenuButtons menuButtons)
				{
					int tag = _tag;
					int tag2 = menuButtons._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		/// <summary>
		/// Equality is by tag, not by reference. Two instances built with the same tag are equal
		/// even if they are not the shared singleton.
		/// </summary>
		public bool Equals(MenuButtons obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		public sealed override bool Equals(object obj)
		{
			// A null argument or one of another type fails the pattern, so the result is false
			// rather than an exception.
			if (obj is MenuButtons other)
			{
				return Equals(other);
			}
			return false;
		}
	}

	/// <summary>
	/// Serializable union with three cases. DebuggerDisplay routes debugger text through
	/// __DebugDisplay.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public sealed class MenuGridTypes : IEquatable<MenuGridTypes>, IComparable<MenuGridTypes>, IStructuralEquatable, IComparable, IStructuralComparable
	{
		/// <summary>
		/// These constants must stay in step with the UnionCase indices on the case properties and
		/// with the singleton fields. Comparisons and Is* checks rely on these numbers.
		/// </summary>
		public static class Tags
		{
			public const int Button = 0;
			public const int LeftMenu = 1;
			public const int RightMenu = 2;
		}

		public static MenuGridTypes Button
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
			[DebuggerNonUserCode]
			get
			{
				// Each case property returns the same static instance on every call.
				return _unique_Button;
			}
		}

		public static MenuGridTypes LeftMenu
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_LeftMenu;
			}
		}

		public static MenuGridTypes RightMenu
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_RightMenu;
			}
		}

		/// <summary>
		/// Set once in the constructor. It is the only state an instance carries.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;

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

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsButton => Tag == Tags.Button;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsLeftMenu => Tag == Tags.LeftMenu;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsRightMenu => Tag == Tags.RightMenu;

		/// <summary>
		/// The singletons are created when the type initialises, one per tag constant.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuGridTypes _unique_Button = new MenuGridTypes(Tags.Button);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuGridTypes _unique_LeftMenu = new MenuGridTypes(Tags.LeftMenu);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuGridTypes _unique_RightMenu = new MenuGridTypes(Tags.RightMenu);

		/// <summary>
		/// Internal, so outside code can reach values only through the three case properties.
		/// </summary>
		[DebuggerNonUserCode]
		internal MenuGridTypes(int _tag)
		{
			this._tag = _tag;
		}

		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			// Debugger text uses the "%+0.8A" structured format.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuGridTypes, string>>(new PrintfFormat<FSharpFunc<MenuGridTypes, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			// Renders the case through "%+A" structured formatting.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuGridTypes, string>>(new PrintfFormat<FSharpFunc<MenuGridTypes, string>, Unit, string, string, MenuGridTypes>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Ordering follows tag order Button &lt; LeftMenu &lt; RightMenu. For example, LeftMenu
		/// (1) against RightMenu (2) gives 1 - 2 = -1. A null argument returns 1.
		/// </summary>
		public int CompareTo(MenuGridTypes obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if ((object)obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			// A wrong-type argument throws on the cast instead of returning a result.
			return CompareTo((MenuGridTypes)obj);
		}

		/// <summary>
		/// The comparer is ignored, so structural comparison matches the typed CompareTo.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			MenuGridTypes menuGridTypes = (MenuGridTypes)obj;
			if ((object)this != null)
			{
				if ((object)menuGridTypes != null)
				{
					int tag = _tag;
					int tag2 = menuGridTypes._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if ((object)menuGridTypes != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Hash equals the tag; for example, RightMenu hashes to 2.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				return _tag;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
			return GetHashCode(genericEqualityComparer);
		}

		/// <summary>
		/// Non-MenuGridTypes arguments, including null, give false here.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				if (obj is MenuGridTypes menuGridTypes)
				{
					int tag = _tag;
					int tag2 = menuGridTypes._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		/// <summary>
		/// Compares tags only, so separately constructed instances with equal tags are equal.
		/// </summary>
		public bool Equals(MenuGridTypes obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		/// <summary>
		/// Falls back to false for null or another type, otherwise defers to the typed Equals.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			if (obj is MenuGridTypes other)
			{
				return Equals(other);
			}
			return false;
		}
	}

	/// <summary>
	/// Serializable three-case union whose instances differ only by tag.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("{__DebugDisplay(),nq}")]
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	[CompilationMapping(SourceConstructFlags.SumType)]
	public sealed class MenuPositionMode : IEquatable<MenuPositionMode>, IComparable<MenuPositionMode>, IStructuralEquatable, IComparable, IStructuralComparable
	{
		/// <summary>
		/// Case indices 0 to 2. The UnionCase attributes and singleton fields below use the same
		/// numbers.
		/// </summary>
		public static class Tags
		{
			public const int Centre = 0;
			public const int Left = 1;
			public const int Right = 2;
		}

		public static MenuPositionMode Centre
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 0)]
			[DebuggerNonUserCode]
			get
			{
				// Shared instance; reading the property never allocates.
				return _unique_Centre;
			}
		}

		public static MenuPositionMode Left
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 1)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_Left;
			}
		}

		public static MenuPositionMode Right
		{
			[CompilationMapping(SourceConstructFlags.UnionCase, 2)]
			[DebuggerNonUserCode]
			get
			{
				return _unique_Right;
			}
		}

		/// <summary>
		/// Assigned only by the constructor and never changed afterwards.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal readonly int _tag;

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

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsCentre => Tag == Tags.Centre;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsLeft => Tag == Tags.Left;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		[DebuggerNonUserCode]
		public bool IsRight => Tag == Tags.Right;

		/// <summary>
		/// One static instance per case, created at type initialisation.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuPositionMode _unique_Centre = new MenuPositionMode(Tags.Centre);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuPositionMode _unique_Left = new MenuPositionMode(Tags.Left);

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal static readonly MenuPositionMode _unique_Right = new MenuPositionMode(Tags.Right);

		/// <summary>
		/// Internal constructor; callers normally use Centre, Left or Right.
		/// </summary>
		[DebuggerNonUserCode]
		internal MenuPositionMode(int _tag)
		{
			this._tag = _tag;
		}

		[DebuggerNonUserCode]
		internal object __DebugDisplay()
		{
			// Debugger text from the "%+0.8A" structured format.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuPositionMode, string>>(new PrintfFormat<FSharpFunc<MenuPositionMode, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
		}

		public override string ToString()
		{
			// Prints the case via "%+A" structured formatting.
			return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MenuPositionMode, string>>(new PrintfFormat<FSharpFunc<MenuPositionMode, string>, Unit, string, string, MenuPositionMode>("%+A")).Invoke(this);
		}

		/// <summary>
		/// Sorts Centre &lt; Left &lt; Right by tag difference, with null before any value. For
		/// example, Right (2) compared with Centre (0) returns 2.
		/// </summary>
		public int CompareTo(MenuPositionMode obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if ((object)obj != null)
			{
				return -1;
			}
			return 0;
		}

		public int CompareTo(object obj)
		{
			// Casts first, so an argument of another type throws InvalidCastException.
			return CompareTo((MenuPositionMode)obj);
		}

		/// <summary>
		/// Comparer unused; same ordering as the typed overload.
		/// </summary>
		public int CompareTo(object obj, IComparer comp)
		{
			MenuPositionMode menuPositionMode = (MenuPositionMode)obj;
			if ((object)this != null)
			{
				if ((object)menuPositionMode != null)
				{
					int tag = _tag;
					int tag2 = menuPositionMode._tag;
					if (tag == tag2)
					{
						return 0;
					}
					return tag - tag2;
				}
				return 1;
			}
			if ((object)menuPositionMode != null)
			{
				return -1;
			}
			return 0;
		}

		/// <summary>
		/// Returns the tag as the hash, matching tag-based Equals.
		/// </summary>
		public int GetHashCode(IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				return _tag;
			}
			return 0;
		}

		public sealed override int GetHashCode()
		{
			IEqualityComparer genericEqualityComparer = LanguagePrimitives.GenericEqualityComparer;
			return GetHashCode(genericEqualityComparer);
		}

		/// <summary>
		/// Returns false for an argument of another type instead of throwing.
		/// </summary>
		public bool Equals(object obj, IEqualityComparer comp)
		{
			if ((object)this != null)
			{
				if (obj is MenuPositionMode menuPositionMode)
				{
					int tag = _tag;
					int tag2 = menuPositionMode._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		/// <summary>
		/// True when both tags match, false when only one side is null.
		/// </summary>
		public bool Equals(MenuPositionMode obj)
		{
			if ((object)this != null)
			{
				if ((object)obj != null)
				{
					int tag = _tag;
					int tag2 = obj._tag;
					return tag == tag2;
				}
				return false;
			}
			return (object)obj == null;
		}

		/// <summary>
		/// Null or foreign-typed arguments return false.
		/// </summary>
		public sealed override bool Equals(object obj)
		{
			if (obj is MenuPositionMode other)
			{
				return Equals(other);
			}
			return false;
		}
	}

	[Serializable]
	[CompilationMapping(SourceConstructFlags.RecordType)]
	public sealed partial class MenuUIElements : IEquatable<MenuUIElements>, IStructuralEquatable
	{
		/// <summary>
		/// Backing field for the centre property. It is set only by the constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Content CentreContent;

		/// <summary>
		/// Backs the left property despite its name. The constructor's left argument is stored
		/// here.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Content Body;

		/// <summary>
		/// Backs the right property. The constructor's right argument is stored here.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		internal Content Footer;

		/// <summary>
		/// Field indices 0 to 2 on these properties give the record's field order, matching the
		/// constructor's parameter order.
		/// </summary>
		[CompilationMapping(SourceConstructFlags.Field, 0)]
		public Content centre => CentreContent;

		[CompilationMapping(SourceConstructFlags.Field, 1)]
		public Content left => Body;

		[CompilationMapping(SourceConstructFlags.Field, 2)]
		public Content right => Footer;

		/// <summary>
		/// Stores the three values as given, with no null checks. Argument order is centre, left,
		/// right.
		/// </summary>
		public MenuUIElements(Content centre, Content left, Content right)
		{
			CentreContent = centre;
			Body = left;
			Footer = right;
		}
	}
}
