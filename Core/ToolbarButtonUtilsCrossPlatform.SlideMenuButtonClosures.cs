/*
 * Closure objects that build and drive a slide-out toolbar menu, each holding captured reactive
 * subjects or UI objects and exposing an Invoke that is either subscribed to mouse events or
 * passed as an F# function to observable operators. ButtonToContent builds a 30-by-30 grid cell
 * for each menu button at a horizontal offset of index times 30. It subscribes that cell's mouse
 * up, down, enter and wheel events to the relay classes here, and hands every subscription to
 * handleDis. The press and hover relays push MenuKind values into shared subjects, while
 * ButtonClickResolver decides between showing marketing for a locked pro tool and selecting the
 * button's value. The smaller functions test options, combine flags, choose a menu position from
 * available space, and write layout values into shared state.
 */
using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using FSharp.Control.Reactive;

public static partial class ToolbarButtonUtilsCrossPlatform
{
	internal sealed partial class ButtonPressContext
	{
		public ButtonPressContext(SubjectBase<MenuButtons> buttonPressed, Button normalButton)
		{
			this.buttonPressed = buttonPressed;
			this.normalButton = normalButton;
		}

		/// <summary>
		/// Ignores the mouse arguments and publishes the button's MenuKind, so subscribers to
		/// buttonPressed learn which menu kind was pressed, not where it was pressed.
		/// </summary>
		internal void Invoke(CrossPlatformUI.MouseArgs _)
		{
			buttonPressed.OnNext(normalButton.MenuKind);
		}
	}

	/// <summary>
	/// Same shape as ButtonPressContext, but it feeds the hover subject instead of the press
	/// subject.
	/// </summary>
	internal sealed class ButtonHoverRelay
	{
		public SubjectBase<MenuButtons> buttonHovered;
		public Button normalButton;

		public ButtonHoverRelay(SubjectBase<MenuButtons> buttonHovered, Button normalButton)
		{
			this.buttonHovered = buttonHovered;
			this.normalButton = normalButton;
		}

		internal void Invoke(CrossPlatformUI.MouseArgs _)
		{
			buttonHovered.OnNext(normalButton.MenuKind);
		}
	}

	/// <summary>
	/// F# represents None as null, so a non-null option is Some. For example, Some 3 gives true and
	/// None gives false.
	/// </summary>
	internal sealed class OptionHasValueTest : FSharpFunc<FSharpOption<int>, bool>
	{
		internal OptionHasValueTest()
		{
		}

		public override bool Invoke(FSharpOption<int> option)
		{
			return option != null;
		}
	}

	/// <summary>
	/// Ignores the pressed menu kind and pushes None (null) into the marketing index subject. The
	/// null return is the F# Unit value.
	/// </summary>
	internal sealed class ClearProMarketingIndex : FSharpFunc<MenuButtons, Unit>
	{
		public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;

		internal ClearProMarketingIndex(BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue)
		{
			this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
		}

		public override Unit Invoke(MenuButtons _)
		{
			showProToolMarketingIndexValue.OnNext(null);
			return null;
		}
	}

	/// <summary>
	/// True only for buttons whose ProParams is Some, meaning buttons tied to a pro tool.
	/// </summary>
	internal sealed class ButtonPredicate : FSharpFunc<Button, bool>
	{
		internal ButtonPredicate()
		{
		}

		public override bool Invoke(Button b)
		{
			return b.ProParams != null;
		}
	}

	/// <summary>
	/// Logical AND of the pair, so (true, false) gives false and only (true, true) gives true.
	/// </summary>
	internal sealed class CombineFlags : FSharpFunc<Tuple<bool, bool>, bool>
	{
		internal CombineFlags()
		{
		}

		public override bool Invoke(Tuple<bool, bool> flags)
		{
			return flags.Item1 && flags.Item2;
		}
	}

	internal sealed class BoolNotFunction : FSharpFunc<bool, bool>
	{
		internal BoolNotFunction()
		{
		}

		public override bool Invoke(bool value)
		{
			return !value;
		}
	}

	/// <summary>
	/// Only the first two tuple items are read, so T1 and T2 exist just to match the shape of the
	/// incoming tuple.
	/// </summary>
	internal sealed class MenuPositionCalculator<T1, T2> : FSharpFunc<Tuple<int, int, T1, T2>, MenuPositionMode>
	{
		public SlideMenu slideMenu;

		internal MenuPositionCalculator(SlideMenu slideMenu)
		{
			this.slideMenu = slideMenu;
		}

		public override MenuPositionMode Invoke(Tuple<int, int, T1, T2> args)
		{
			int firstSpace = args.Item1;
			int secondSpace = args.Item2;
			// The width counts one slot fewer than the item count, at 30 per slot. With 5 items
			// this gives (5 - 1) * 30 = 120.
			int menuWidth = (slideMenu.ItemList.Length - 1) * 30;
			// firstSpace is checked first, so Right wins when both sides are short. With a width
			// of 120, spaces of 100 and 50 give Right, spaces of 200 and 50 give Left, and Centre
			// needs both spaces to be at least 120.
			if (firstSpace < menuWidth)
			{
				return MenuPositionMode.Right;
			}
			if (secondSpace < menuWidth)
			{
				return MenuPositionMode.Left;
			}
			return MenuPositionMode.Centre;
		}
	}

	/// <summary>
	/// Writes into a shared ref cell, so every closure holding the same FSharpRef sees the latest
	/// mode.
	/// </summary>
	internal sealed class MenuPositionSetter : FSharpFunc<MenuPositionMode, Unit>
	{
		public FSharpRef<MenuPositionMode> menuPosModeVar;

		internal MenuPositionSetter(FSharpRef<MenuPositionMode> menuPosModeVar)
		{
			this.menuPosModeVar = menuPosModeVar;
		}

		public override Unit Invoke(MenuPositionMode value)
		{
			menuPosModeVar.contents = value;
			return null;
		}
	}

	internal sealed class ApplyVerticalOffset : FSharpFunc<double, Unit>
	{
		public CrossPlatformUI.Container toolBarButtonGrid;

		internal ApplyVerticalOffset(CrossPlatformUI.Container toolBarButtonGrid)
		{
			this.toolBarButtonGrid = toolBarButtonGrid;
		}

		public override Unit Invoke(double vertOffset)
		{
			// Only the second margin component changes: it gets the offset plus 14, so an offset
			// of 6 gives 20, and the other components stay 0.
			toolBarButtonGrid.margin.OnNext(new Tuple<double, double, double, double>(0d, vertOffset + 14d, 0d, 0d));
			return null;
		}
	}

	internal sealed class ProButtonVisibilityTest : FSharpFunc<bool, bool>
	{
		public Button button;

		internal ProButtonVisibilityTest(Button button)
		{
			this.button = button;
		}

		/// <summary>
		/// A button without ProParams never shows the lock, whatever isPro holds. A pro button
		/// shows it only while the user is not pro.
		/// </summary>
		public override bool Invoke(bool isPro)
		{
			if (button.ProParams == null)
			{
				return false;
			}
			return !isPro;
		}
	}

	/// <summary>
	/// Handles mouse-up on one menu button, using a separate instance per button so that each
	/// instance captures its own button.
	/// </summary>
	internal sealed class ButtonClickResolver
	{
		public SubjectBase<MenuButtons> buttonPressed;
		public BehaviorSubject<bool> isPro;
		public FSharpFunc<ProButtonParams, Unit> showMarketingPopup;
		public SlideMenu slideMenu;
		public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;
		public Button button;

		public ButtonClickResolver(SubjectBase<MenuButtons> buttonPressed, BehaviorSubject<bool> isPro, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, SlideMenu slideMenu, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, Button button)
		{
			this.buttonPressed = buttonPressed;
			this.isPro = isPro;
			this.showMarketingPopup = showMarketingPopup;
			this.slideMenu = slideMenu;
			this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
			this.button = button;
		}

		internal void Invoke(CrossPlatformUI.MouseArgs _)
		{
			// isCurrentValue becomes true only when both the button and the menu hold Some value
			// and F# generic equality holds between them. It is computed before any selection, so
			// it reflects the state before this click.
			bool isCurrentValue = false;
			FSharpOption<object> buttonValue = button.ValueOption;
			if (buttonValue != null)
			{
				FSharpOption<object> currentValue = slideMenu.ValueSubject.Value;
				if (currentValue != null)
				{
					isCurrentValue = LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<object>(currentValue.Value, buttonValue.Value);
				}
			}

			FSharpOption<ProButtonParams> proParams = button.ProParams;
			// A pro button clicked by a non-pro user shows marketing instead of selecting its
			// value. Every other button selects its value.
			if (proParams != null && !isPro.Value)
			{
				ShowLockedToolMarketing(showMarketingPopup, buttonPressed, slideMenu, showProToolMarketingIndexValue, button, proParams.Value);
			}
			else
			{
				SelectButtonValue(slideMenu, button, null);
			}

			// Clicking the value that was already selected also runs the menu's ToggleAction, if
			// one is set.
			if (isCurrentValue)
			{
				FSharpOption<FSharpFunc<Unit, Unit>> toggleAction = slideMenu.ToggleAction;
				if (toggleAction != null)
				{
					toggleAction.Value.Invoke(null);
				}
			}

			// ProParams and isPro.Value are read again. When the button is still locked, marketing
			// is shown and the method returns before RunButtonClick; otherwise the button's click
			// runs.
			proParams = button.ProParams;
			if (proParams != null && !isPro.Value)
			{
				ShowLockedToolMarketing(showMarketingPopup, buttonPressed, slideMenu, showProToolMarketingIndexValue, button, proParams.Value);
				return;
			}
			RunButtonClick(button, null);
		}
	}

	/// <summary>
	/// Publishes the menu's MenuKind, not the individual button's, so any mouse-down inside the
	/// menu reports the menu as pressed.
	/// </summary>
	internal sealed class MenuButtonDownRelay
	{
		public SubjectBase<MenuButtons> buttonPressed;
		public SlideMenu slideMenu;

		public MenuButtonDownRelay(SubjectBase<MenuButtons> buttonPressed, SlideMenu slideMenu)
		{
			this.buttonPressed = buttonPressed;
			this.slideMenu = slideMenu;
		}

		internal void Invoke(CrossPlatformUI.MouseArgs _)
		{
			buttonPressed.OnNext(slideMenu.MenuKind);
		}
	}

	internal sealed class MenuButtonEnterRelay
	{
		public SubjectBase<MenuButtons> buttonHovered;
		public SlideMenu slideMenu;
		public BehaviorSubject<bool> menuVisible;

		public MenuButtonEnterRelay(SubjectBase<MenuButtons> buttonHovered, SlideMenu slideMenu, BehaviorSubject<bool> menuVisible)
		{
			this.buttonHovered = buttonHovered;
			this.slideMenu = slideMenu;
			this.menuVisible = menuVisible;
		}

		internal void Invoke(CrossPlatformUI.MouseArgs _)
		{
			// The hover kind is published before the menu is made visible.
			buttonHovered.OnNext(slideMenu.MenuKind);
			menuVisible.OnNext(true);
		}
	}

	internal sealed class MouseWheelScroller
	{
		public FSharpFunc<Unit, Unit> scrollUp;
		public FSharpFunc<Unit, Unit> scrollDown;

		public MouseWheelScroller(FSharpFunc<Unit, Unit> scrollUp, FSharpFunc<Unit, Unit> scrollDown)
		{
			this.scrollUp = scrollUp;
			this.scrollDown = scrollDown;
		}

		internal void Invoke(double delta)
		{
			// A negative delta scrolls up, and zero or a positive delta scrolls down. For example,
			// -120 calls scrollUp and 120 calls scrollDown.
			if (delta < 0d)
			{
				scrollUp.Invoke(null);
				return;
			}
			scrollDown.Invoke(null);
		}
	}

	/// <summary>
	/// A two-argument F# function from a button's index and the button to its UI content, so it can
	/// be mapped over the menu's buttons with their positions.
	/// </summary>
	internal sealed class ButtonToContent<T> : OptimizedClosures.FSharpFunc<int, Button, CrossPlatformUI.Content>
	{
		public SubjectBase<MenuButtons> buttonHovered;
		public SubjectBase<MenuButtons> buttonPressed;
		public FSharpFunc<IDisposable, Unit> handleDis;
		public BehaviorSubject<bool> isPro;
		public FSharpFunc<ProButtonParams, Unit> showMarketingPopup;
		public IObservable<T> useHighRes;
		public SlideMenu slideMenu;
		public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;
		public IObservable<bool> showingProMarketing;
		public BehaviorSubject<bool> menuVisible;
		public BehaviorSubject<bool> isHovering;

		internal ButtonToContent(SubjectBase<MenuButtons> buttonHovered, SubjectBase<MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, BehaviorSubject<bool> isPro, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, IObservable<T> useHighRes, SlideMenu slideMenu, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, IObservable<bool> showingProMarketing, BehaviorSubject<bool> menuVisible, BehaviorSubject<bool> isHovering)
		{
			this.buttonHovered = buttonHovered;
			this.buttonPressed = buttonPressed;
			this.handleDis = handleDis;
			this.isPro = isPro;
			this.showMarketingPopup = showMarketingPopup;
			this.useHighRes = useHighRes;
			this.slideMenu = slideMenu;
			this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
			this.showingProMarketing = showingProMarketing;
			this.menuVisible = menuVisible;
			this.isHovering = isHovering;
		}

		public override CrossPlatformUI.Content Invoke(int index, Button button)
		{
			// A per-button stream that is true while the lock overlay should show. It is derived
			// from isPro through ProButtonVisibilityTest.
			IObservable<bool> showLock = ObservableModule.map<bool, bool>(new ProButtonVisibilityTest(button), isPro);

			// Stays None for ordinary buttons. Pro buttons get an overlay made of the marketing
			// image, the shared showingProMarketing stream, this button's lock stream, magenta and
			// 0.
			FSharpOption<Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>> proOverlay = null;
			FSharpOption<ProButtonParams> proParams = button.ProParams;
			if (proParams != null)
			{
				proOverlay = FSharpOption<Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>>.Some(
					new Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>(
						proParams.Value.marketingImage, showingProMarketing, showLock, UIUtilsCrossPlatform.UIColors.magenta, 0d));
			}

			CrossPlatformUI.Container container = CrossPlatformUI.createNewContainer();
			container.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
			container.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
			container.width.OnNext(FSharpOption<double>.Some(30d));
			container.height.OnNext(FSharpOption<double>.Some(30d));
			// The first margin component is index * 30, which matches the 30-wide cells. Index 2
			// therefore starts at 60, so the cells sit side by side.
			container.margin.OnNext(new Tuple<double, double, double, double>(index * 30d, 0d, 0d, 0d));
			container.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));
			// Starts empty; the renderer below fills the children through this subject.
			BehaviorSubject<CrossPlatformUI.Content[]> children = new BehaviorSubject<CrossPlatformUI.Content[]>(new CrossPlatformUI.Content[0]);

			ButtonRenderInfo renderInfo = button.RenderInfo;
			// Render info must be Custom or ButtonBitmaps. Custom gets the container and children
			// and draws them itself, and any other case would fail the cast to ButtonBitmaps.
			ButtonRenderInfo.Custom custom = renderInfo as ButtonRenderInfo.Custom;
			if (custom != null)
			{
				custom.item.Invoke(new Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, bool>(container, children, false));
			}
			else
			{
				Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage> states = ((ButtonRenderInfo.ButtonBitmaps)renderInfo)._buttonStates;
				// The four bitmaps are passed in tuple order, together with the selection stream,
				// the hover subject and the optional pro overlay.
				UIUtilsCrossPlatform.imageToButton<T>(states.Item1, states.Item2, states.Item3, states.Item4, proOverlay, slideMenu.SelectedStream, FSharpOption<BehaviorSubject<bool>>.Some(isHovering), handleDis, useHighRes, container, children);
			}

			// The same tooltip stream drives both the tooltip element and the container's tooltip
			// option.
			CrossPlatformUI.Content tooltip = createTooltipElement(button.TooltipStream);
			container.tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>.Some(
				new Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>(button.TooltipStream, tooltip)));

			// Every subscription is handed to handleDis. The resolver is created fresh here, so it
			// captures this button.
			handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseUp, new ButtonClickResolver(buttonPressed, isPro, showMarketingPopup, slideMenu, showProToolMarketingIndexValue, button).Invoke));
			handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseDown, new MenuButtonDownRelay(buttonPressed, slideMenu).Invoke));
			handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseEnter, new MenuButtonEnterRelay(buttonHovered, slideMenu, menuVisible).Invoke));

			// The mouse-wheel handler is subscribed only when the menu supplies ScrollHandlers, so
			// menus without them ignore the wheel.
			FSharpOption<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>>> scrollHandlers = slideMenu.ScrollHandlers;
			if (scrollHandlers != null)
			{
				FSharpFunc<Unit, Unit> scrollUp = scrollHandlers.Value.Item1;
				FSharpFunc<Unit, Unit> scrollDown = scrollHandlers.Value.Item2;
				handleDis.Invoke(ObservableExtensions.Subscribe<double>(container.mouseWheel, new MouseWheelScroller(scrollUp, scrollDown).Invoke));
			}

			// The container and its children subject are returned together as a grid.
			return CrossPlatformUI.Content.NewGrid(container, children);
		}
	}

	internal sealed partial class MenuPositionChangeHandler : FSharpFunc<Tuple<bool, MenuPositionMode>, Unit>
	{
		public SlideMenu slideMenu;
		public BehaviorSubject<int> currentValueIndex;
		public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;
		public FSharpRef<MenuPositionMode> menuPosModeVar;
		public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid;
		public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid;
		public CrossPlatformUI.Container translatingButtonsGrid;

		/// <summary>
		/// Captures the menu, the current index and marketing index subjects, the shared position
		/// ref, and the grids used for layout. rightMenuGrid and leftMenuGrid each pair a container
		/// with its children subject and a menu.
		/// </summary>
		internal MenuPositionChangeHandler(SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpRef<MenuPositionMode> menuPosModeVar, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid, CrossPlatformUI.Container translatingButtonsGrid)
		{
			this.slideMenu = slideMenu;
			this.currentValueIndex = currentValueIndex;
			this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
			this.menuPosModeVar = menuPosModeVar;
			this.rightMenuGrid = rightMenuGrid;
			this.leftMenuGrid = leftMenuGrid;
			this.translatingButtonsGrid = translatingButtonsGrid;
		}
	}
}
