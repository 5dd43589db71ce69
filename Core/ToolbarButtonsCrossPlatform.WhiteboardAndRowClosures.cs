/*
 * Holds the F# function objects behind the toolbar's whiteboard, ink and menu buttons, each of
 * which captures its dependencies as fields and does its work in Invoke. The whiteboard handlers
 * all share the ToolsViewModel: they read the current isPro and WhiteboardMode values through
 * .Value and publish a new mode through OnNext. The gate is checked at the moment of the click,
 * not when the handler is built. The row-button initializer forwards one row button and its index,
 * together with the shared menu grids and subjects, to intialiseRowButton. The mouse handlers turn
 * clicks into pushes on the shared buttonPressed and menuClicked subjects.
 */
using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static CrossPlatformUI;
using static ViewModel;

//contains the code for setting up the toolbar menu buttons, creating the 3 menus
public static partial class ToolbarButtonsCrossPlatform {

	/// <summary>
	/// Syncs a menu selection into the view model. The selection arrives as an untyped option, and
	/// F# represents None as null.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class WhiteboardMenuSync : FSharpFunc<FSharpOption<object>, Unit> {
		public ToolsViewModel toolsViewModel;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal WhiteboardMenuSync(ToolsViewModel toolsViewModel) : base() {
			this.toolsViewModel = toolsViewModel;
		}

		/// <summary>
		/// Does nothing unless isPro is true and the option is Some. Otherwise the boxed value is
		/// unboxed to WhiteboardMode, so a payload of any other type fails at the cast. Every path
		/// returns null, which is how F# unit is represented.
		/// </summary>
		public override Unit Invoke(FSharpOption<object> wbm) {
			//we can only set whitebaords if thedrawing tools are enabled
			if((bool)this.toolsViewModel.isPro.Value) {
				if(!(wbm == null)) {
					FSharpOption<object> option = wbm;

					object selected = option.Value;
					this.toolsViewModel.WhiteboardMode.OnNext(LanguagePrimitives.IntrinsicFunctions.UnboxGeneric<WhiteboardMode>(selected));
					return (Unit)null;
				} else {
					return (Unit)null;
				}
			}
			else {
				return (Unit)null;
			}
		}
	}

	/// <summary>
	/// Backs a single button that switches the whiteboard on and off instead of selecting a
	/// specific mode.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class WhiteboardModeToggle : FSharpFunc<Unit, Unit> {
		public ToolsViewModel toolsViewModel;

		/// <summary>
		/// Holds the mode to switch back to when turning the whiteboard on. Only its current Value
		/// is read, at click time.
		/// </summary>
		public BehaviorSubject<WhiteboardMode> value;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal WhiteboardModeToggle(ToolsViewModel toolsViewModel, BehaviorSubject<WhiteboardMode> value) : base() {
			this.toolsViewModel = toolsViewModel;
			this.value = value;
		}

		/// <summary>
		/// When the current mode is Off, the mode in value is published, for example White. When
		/// any other mode is current, Off is published, so repeated clicks alternate between Off
		/// and the remembered mode. Nothing happens when isPro is false.
		/// </summary>
		public override Unit Invoke(Unit unit) {
			//we can only set whitebaords if thedrawing tools are enabled
			if((bool)this.toolsViewModel.isPro.Value) {
				//set the visibility to hidden if we hit button while it is already visible
				this.toolsViewModel.WhiteboardMode.OnNext(this.toolsViewModel.WhiteboardMode.Value.Equals(WhiteboardMode.Off, LanguagePrimitives.GenericEqualityComparer) ? this.value.Value : WhiteboardMode.Off);
				return (Unit)null;
			}
			else {
				return (Unit)null;
			}
		}
	}

	/// <summary>
	/// Predicate over a mode's union tag. It is true only for White and Black, so Off and any other
	/// case count as inactive.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class IsWhiteboardActive : FSharpFunc<WhiteboardMode, bool> {
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal IsWhiteboardActive() : base() {
		}

		public override bool Invoke(WhiteboardMode mode) {
			return mode.Tag == WhiteboardMode.Tags.White || mode.Tag == WhiteboardMode.Tags.Black;
		}
	}

	/// <summary>
	/// Forces White mode regardless of the current mode. Like the other whiteboard setters, it is
	/// ignored when isPro is false.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class SelectWhiteMode : FSharpFunc<Unit, Unit> {
		public ToolsViewModel toolsViewModel;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal SelectWhiteMode(ToolsViewModel toolsViewModel) : base() {
			this.toolsViewModel = toolsViewModel;
		}

		public override Unit Invoke(Unit unit) {
			//we can only set whitebaords if thedrawing tools are enabled
			if((bool)this.toolsViewModel.isPro.Value) {
				this.toolsViewModel.WhiteboardMode.OnNext(WhiteboardMode.White);
				return (Unit)null;
			}
			else {
				return (Unit)null;
			}
		}
	}

	/// <summary>
	/// Same as the white selector, but it publishes Black.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class SelectBlackMode : FSharpFunc<Unit, Unit> {
		public ToolsViewModel toolsViewModel;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal SelectBlackMode(ToolsViewModel toolsViewModel) : base() {
			this.toolsViewModel = toolsViewModel;
		}

		public override Unit Invoke(Unit unit) {
			//we can only set whitebaords if thedrawing tools are enabled
			if((bool)this.toolsViewModel.isPro.Value) {
				this.toolsViewModel.WhiteboardMode.OnNext(WhiteboardMode.Black);
				return (Unit)null;
			}
			else {
				return (Unit)null;
			}
		}
	}

	/// <summary>
	/// Returns the optional row button unchanged, including None.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class IdentityRowButton : FSharpFunc<FSharpOption<ToolbarButtonUtilsCrossPlatform.RowButton>, FSharpOption<ToolbarButtonUtilsCrossPlatform.RowButton>> {
		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal IdentityRowButton() : base() {
		}

		public override FSharpOption<ToolbarButtonUtilsCrossPlatform.RowButton> Invoke(FSharpOption<ToolbarButtonUtilsCrossPlatform.RowButton> x) {
			return x;
		}
	}

	/// <summary>
	/// Flips InkVisible from its current Value, so true becomes false and back. Unlike the
	/// whiteboard handlers, it has no isPro gate.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class EyeClickHandler : FSharpFunc<Unit, Unit> {
		public ToolsViewModel toolsViewModel;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal EyeClickHandler(ToolsViewModel toolsViewModel) : base() {
			this.toolsViewModel = toolsViewModel;
		}

		public override Unit Invoke(Unit unit) {
			//toggle the state of whether the tools are open
			this.toolsViewModel.InkVisible.OnNext(!this.toolsViewModel.InkVisible.Value);
			return null;
		}
	}

	/// <summary>
	/// Captures everything every row button needs so that only the index and the button vary per
	/// call. Deriving from the optimized two-argument function type lets a caller pass both
	/// arguments in one call instead of through a partial application.
	/// </summary>
	[Serializable]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class RowButtonInitializer<TEdgeFirst, TEdgeSecond, THighRes> : OptimizedClosures.FSharpFunc<int, ToolbarButtonUtilsCrossPlatform.RowButton, Unit> {
		public BehaviorSubject<Content[]> translatingGrid1Children;

		public BehaviorSubject<Content[]> leftMenuGrid;

		public BehaviorSubject<Content[]> rightMenuGrid;

		/// <summary>
		/// Stays generic in its element types so that the same types can flow unchanged into
		/// intialiseRowButton.
		/// </summary>
		public IObservable<Tuple<int, int, TEdgeFirst, TEdgeSecond>> screenEdgeDist;

		public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

		public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

		public FSharpFunc<IDisposable, Unit> handleDis;

		public FSharpFunc<ToolbarButtonUtilsCrossPlatform.ProButtonParams, Unit> showMarketingPopup;

		public bool may2019Update;

		public IObservable<THighRes> useHighRes;

		/// <summary>
		/// Is given to intialiseRowButton as its fourth argument, right after the three grids. This
		/// differs from the constructor order, so the order must be kept if either signature
		/// changes.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public BehaviorSubject<bool> FlagSubject;

		[System.Diagnostics.DebuggerNonUserCodeAttribute()]
		internal RowButtonInitializer(BehaviorSubject<Content[]> translatingGrid1Children, BehaviorSubject<Content[]> leftMenuGrid, BehaviorSubject<Content[]> rightMenuGrid, IObservable<Tuple<int, int, TEdgeFirst, TEdgeSecond>> screenEdgeDist, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, FSharpFunc<ToolbarButtonUtilsCrossPlatform.ProButtonParams, Unit> showMarketingPopup, bool may2019Update, IObservable<THighRes> useHighRes, BehaviorSubject<bool> flagSubject) : base() {
			this.translatingGrid1Children = translatingGrid1Children;
			this.leftMenuGrid = leftMenuGrid;
			this.rightMenuGrid = rightMenuGrid;
			this.screenEdgeDist = screenEdgeDist;
			this.buttonHovered = buttonHovered;
			this.buttonPressed = buttonPressed;
			this.handleDis = handleDis;
			this.showMarketingPopup = showMarketingPopup;
			this.may2019Update = may2019Update;
			this.useHighRes = useHighRes;
			this.FlagSubject = flagSubject;
		}

		/// <summary>
		/// Forwards all captured fields plus index and rowButton. The same grids and subjects are
		/// shared across every row button built by one instance.
		/// </summary>
		public override Unit Invoke(int index, ToolbarButtonUtilsCrossPlatform.RowButton rowButton) {
			//sets up the menu buttons  
			ToolbarButtonUtilsCrossPlatform.intialiseRowButton<TEdgeFirst, TEdgeSecond, THighRes>(this.translatingGrid1Children, this.leftMenuGrid, this.rightMenuGrid, this.FlagSubject, this.screenEdgeDist, this.buttonHovered, this.buttonPressed, this.handleDis, this.showMarketingPopup, this.may2019Update, this.useHighRes, index, rowButton);
			return null;
		}
	}

	/// <summary>
	/// Mouse handler attached to menu buttons. It ignores the mouse arguments and reacts only to
	/// the event firing.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class MenuButtonMouseHandler {
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public bool isSideMenu;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Subject<Unit> menuClicked;

		public MenuButtonMouseHandler(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, bool isSideMenu, Subject<Unit> menuClicked) : base() {
			this.buttonPressed = buttonPressed;
			this.isSideMenu = isSideMenu;
			this.menuClicked = menuClicked;
		}

		/// <summary>
		/// buttonPressed is published before menuClicked, so its subscribers see OtherButton before
		/// the general click notification arrives.
		/// </summary>
		internal void Invoke(CrossPlatformUI.MouseArgs args) {

			//record which button has been pushed
			if(!this.isSideMenu) {
				// Side-menu buttons skip this push and only raise menuClicked.
				this.buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
			}

			//tell everything that a menu button has been pressed
			this.menuClicked.OnNext(null);
		}
	}

	/// <summary>
	/// Mouse handler for clicks outside the menu buttons.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
	[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
	internal sealed class LeftButtonDownHandler {
		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		public Subject<Unit> menuClicked;

		public LeftButtonDownHandler(Subject<Unit> menuClicked) : base() {
			this.menuClicked = menuClicked;
		}

		/// <summary>
		/// Only raises menuClicked when the left button is reported down. Events with other buttons
		/// are dropped.
		/// </summary>
		internal void Invoke(CrossPlatformUI.MouseArgs e) {
			bool leftButtonDown = e.leftButtonDown;

			//tell everything that the menu somewhere else has been clicked
			if(leftButtonDown)
				this.menuClicked.OnNext(null);

		}
	}
}
