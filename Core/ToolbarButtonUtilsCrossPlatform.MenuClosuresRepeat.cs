/*
 * Builds and animates a horizontal sliding toolbar menu out of reactive closures.
 * MenuLayoutUpdater fixes five layout settings and returns a MenuSlideAnimator. Given the right
 * menu and the button grid, that animator picks a selected index and pushes Left and Opacity steps
 * into each container's animate subject. ToolbarMenuFactory creates the menu grid and ties its
 * margin and visibility to observables. It also hides the menu when a hovered button differs from
 * slideMenu.vs, and every subscription it makes is passed to handleDis. The small predicate and
 * negator closures compose into that hover filter.
 */
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using static CrossPlatformUI;
using AnimationStep = System.Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<System.TimeSpan>, System.TimeSpan, CrossPlatformUI.AnimationEase>;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    internal sealed partial class MenuLayoutUpdater : OptimizedClosures.FSharpFunc<bool, bool, MenuPositionMode, bool, Container, FSharpFunc<Container, FSharpFunc<Container, Unit>>>
    {
        /// <summary>
        /// Holds the state shared by every animator this updater creates. Each animator reads these
        /// fields through its outerClosure reference rather than through its own copies.
        /// </summary>
        internal MenuLayoutUpdater(SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpFunc<object, int> getIndex, FSharpRef<MenuPositionMode> menuPosModeVar)
        {
            this.slideMenu = slideMenu;
            this.currentValueIndex = currentValueIndex;
            this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
            this.getIndex = getIndex;
            this.menuPosModeVar = menuPosModeVar;
        }

        /// <summary>
        /// Curried step: the five settings are fixed here and the two remaining containers come
        /// later. A new animator is built on each call, so settings from one call never reach
        /// another.
        /// </summary>
        public override FSharpFunc<Container, FSharpFunc<Container, Unit>> Invoke(bool animate, bool fullAnimation, MenuPositionMode positionMode, bool opacityOnly, Container menuLeft)
        {
            return new MenuSlideAnimator(slideMenu, currentValueIndex, showProToolMarketingIndexValue, getIndex, menuPosModeVar, this, animate, fullAnimation, positionMode, opacityOnly, menuLeft);
        }
    }

    internal sealed class MenuSlideAnimator : OptimizedClosures.FSharpFunc<Container, Container, Unit>
    {
        public SlideMenu slideMenu;
        public BehaviorSubject<int> currentValueIndex;
        public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;
        public FSharpFunc<object, int> getIndex;
        public FSharpRef<MenuPositionMode> menuPosModeVar;
        public MenuLayoutUpdater outerClosure;
        public bool animate;
        public bool fullAnimation;
        public MenuPositionMode positionMode;
        public bool opacityOnly;
        public Container menuLeft;

        internal MenuSlideAnimator(SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpFunc<object, int> getIndex, FSharpRef<MenuPositionMode> menuPosModeVar, MenuLayoutUpdater outerClosure, bool animate, bool fullAnimation, MenuPositionMode positionMode, bool opacityOnly, Container menuLeft)
        {
            this.slideMenu = slideMenu;
            this.currentValueIndex = currentValueIndex;
            this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
            this.getIndex = getIndex;
            this.menuPosModeVar = menuPosModeVar;
            this.outerClosure = outerClosure;
            this.animate = animate;
            this.fullAnimation = fullAnimation;
            this.positionMode = positionMode;
            this.opacityOnly = opacityOnly;
            this.menuLeft = menuLeft;
        }

        /// <summary>
        /// Returns Unit as null. All of its work is done by pushing animation lists into the
        /// containers' animate subjects.
        /// </summary>
        public override Unit Invoke(Container menuRight, Container buttonGrid)
        {
            MenuLayoutUpdater outer = outerClosure;

            // The selected index is chosen by priority. A Some value in
            // showProToolMarketingIndexValue wins. Otherwise getIndex maps the Some value of
            // slideMenu.vu, and if both are None, currentValueIndex is used. For example, None and
            // Some x with getIndex x = 2 give 2.
            int selectedIndex;
            FSharpOption<int> proToolIndex = outer.showProToolMarketingIndexValue.Value;
            if (proToolIndex != null)
            {
                selectedIndex = proToolIndex.Value;
            }
            else
            {
                FSharpOption<object> selectedValue = outer.slideMenu.vu.Value;
                if (selectedValue != null)
                    selectedIndex = outer.getIndex.Invoke(selectedValue.Value);
                else
                    selectedIndex = outer.currentValueIndex.Value;
            }

            // Read from the shared ref at call time, not from the positionMode argument, so the
            // two can disagree within one call.
            bool isCentred = outer.menuPosModeVar.Value.IsCentre;

            // Left mode puts menu grids at slideMenu.vt.Length, Right mode at -1, and any other
            // mode reuses the selected index. With vt.Length 5 and Left mode, the left menu goes
            // to (-5 - 1) * 30 = -180.
            int menuIndex;
            if (positionMode.IsLeft)
                menuIndex = outer.slideMenu.vt.Length;
            else if (positionMode.IsRight)
                menuIndex = -1;
            else
                menuIndex = selectedIndex;

            FSharpList<Tuple<MenuGridTypes, Container>> grids;
            // Both menus move only when the shared mode is Centre or a full animation is asked
            // for. Otherwise only the button grid is repositioned and the menus stay where they
            // are.
            if (outer.menuPosModeVar.Value.Equals(MenuPositionMode.Centre, LanguagePrimitives.GenericEqualityComparer) || fullAnimation)
            {
                grids = FSharpList<Tuple<MenuGridTypes, Container>>.Cons(new Tuple<MenuGridTypes, Container>(MenuGridTypes.LeftMenu, menuLeft),
                        FSharpList<Tuple<MenuGridTypes, Container>>.Cons(new Tuple<MenuGridTypes, Container>(MenuGridTypes.RightMenu, menuRight),
                        FSharpList<Tuple<MenuGridTypes, Container>>.Cons(new Tuple<MenuGridTypes, Container>(MenuGridTypes.Button, buttonGrid),
                        FSharpList<Tuple<MenuGridTypes, Container>>.Empty)));
            }
            else
            {
                grids = FSharpList<Tuple<MenuGridTypes, Container>>.Cons(new Tuple<MenuGridTypes, Container>(MenuGridTypes.Button, buttonGrid), FSharpList<Tuple<MenuGridTypes, Container>>.Empty);
            }

            foreach (Tuple<MenuGridTypes, Container> entry in grids)
            {
                MenuGridTypes gridType = entry.Item1;
                Container grid = entry.Item2;

                // The button grid always follows the selected index and animates over 128 ms. The
                // menu grids use menuIndex and only take 128 ms when centred; otherwise they jump
                // with a zero duration.
                int index = gridType.IsButton ? selectedIndex : menuIndex;
                int durationMs = (gridType.IsButton || isCentred) ? 128 : 0;

                if (!opacityOnly)
                {
                    // Each cell is 30 wide. With index 2, the button grid goes to -60, the left
                    // menu to (-2 - 1) * 30 = -90, and the right menu to (-2 + 13) * 30 + 150 =
                    // 480. In Right mode (index -1) the right menu lands at 570.
                    double left;
                    if (gridType.IsButton)
                        left = -index * 30.0;
                    else if (gridType.IsLeftMenu)
                        left = (-index - 1) * 30.0;
                    else
                        left = (-index + 13) * 30.0 + 150.0;

                    // When animate is false the duration is forced to zero, so the Left value is
                    // applied at once instead of easing in with the exponential ease of strength
                    // 3.
                    grid.animate.OnNext(FSharpList<AnimationStep>.Cons(
                        new AnimationStep(grid, AnimationType.Left, null, left, null, new TimeSpan(0, 0, 0, 0, animate ? durationMs : 0), AnimationEase.NewExpodential(3.0)),
                        FSharpList<AnimationStep>.Empty));
                }

                // Fades menu grids from 1 to 0, and only on an animated full run. The button grid
                // is never faded here. The fade is instant unless the shared mode is centred.
                if (animate && !gridType.IsButton && fullAnimation)
                {
                    grid.animate.OnNext(FSharpList<AnimationStep>.Cons(
                        new AnimationStep(grid, AnimationType.Opacity, FSharpOption<double>.Some(1.0), 0.0, null, new TimeSpan(0, 0, 0, 0, isCentred ? 128 : 0), AnimationEase.Linear),
                        FSharpList<AnimationStep>.Empty));
                }
            }
            return null;
        }
    }

    internal sealed class MenuMarginUpdater : FSharpFunc<double, Unit>
    {
        public Container menuGrid;

        internal MenuMarginUpdater(Container menuGrid)
        {
            this.menuGrid = menuGrid;
        }

        /// <summary>
        /// Puts vertOffset into the second of the four margin values and zeroes the other three on
        /// every emission.
        /// </summary>
        public override Unit Invoke(double vertOffset)
        {
            menuGrid.margin.OnNext(new Tuple<double, double, double, double>(0.0, vertOffset, 0.0, 0.0));
            return null;
        }
    }

    internal sealed class MenuVisibilityHandler : FSharpFunc<bool, Unit>
    {
        public Container menuGrid;

        internal MenuVisibilityHandler(Container menuGrid)
        {
            this.menuGrid = menuGrid;
        }

        /// <summary>
        /// Sets opacity back to 1 with zero duration before applying visibility, whatever the value
        /// is. An earlier opacity animation on this grid therefore cannot leave it transparent.
        /// </summary>
        public override Unit Invoke(bool visible)
        {
            menuGrid.animate.OnNext(FSharpList<AnimationStep>.Cons(
                new AnimationStep(menuGrid, AnimationType.Opacity, null, 1.0, null, TimeSpan.FromSeconds(0.0), AnimationEase.Linear),
                FSharpList<AnimationStep>.Empty));
            menuGrid.visible.OnNext(visible);
            return null;
        }
    }

    internal sealed class MenuHideOnSelect : FSharpFunc<MenuButtons, Unit>
    {
        public BehaviorSubject<bool> menuVisible;

        internal MenuHideOnSelect(BehaviorSubject<bool> menuVisible)
        {
            this.menuVisible = menuVisible;
        }

        /// <summary>
        /// The hovered button value is ignored. Any emission that reaches this closure hides the
        /// menu, so the choice of which buttons count is made by the upstream filter.
        /// </summary>
        public override Unit Invoke(MenuButtons button)
        {
            menuVisible.OnNext(false);
            return null;
        }
    }

    internal sealed class MenuButtonsEqualityPredicate : FSharpFunc<MenuButtons, bool>
    {
        public MenuButtons expected;

        internal MenuButtonsEqualityPredicate(MenuButtons expected)
        {
            this.expected = expected;
        }

        public override bool Invoke(MenuButtons button)
        {
            // Compares with F# generic equality, so union cases are compared structurally rather
            // than by reference.
            return expected.Equals((object)button, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    internal sealed class BoolNegator : FSharpFunc<bool, bool>
    {
        internal BoolNegator()
        {
        }

        public override bool Invoke(bool value)
        {
            return !value;
        }
    }

    internal sealed class ComposedPredicate : FSharpFunc<MenuButtons, bool>
    {
        public FSharpFunc<MenuButtons, bool> func1;
        public FSharpFunc<bool, bool> func2;

        internal ComposedPredicate(FSharpFunc<MenuButtons, bool> func1, FSharpFunc<bool, bool> func2)
        {
            this.func1 = func1;
            this.func2 = func2;
        }

        public override bool Invoke(MenuButtons button)
        {
            // Applies func1 first and feeds its result to func2. With the equality predicate and
            // BoolNegator, this yields true for every button other than the expected one.
            return func2.Invoke(func1.Invoke(button));
        }
    }

    internal sealed class ToolbarMenuFactory : FSharpFunc<Unit, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>>
    {
        public IObservable<double> vertOffset;
        public FSharpFunc<IDisposable, Unit> handleDis;
        public SubjectBase<MenuButtons> buttonHovered;
        public SlideMenu slideMenu;
        public BehaviorSubject<bool> menuVisible;
        public IObservable<bool> isMenuVisible;

        internal ToolbarMenuFactory(IObservable<double> vertOffset, FSharpFunc<IDisposable, Unit> handleDis, SubjectBase<MenuButtons> buttonHovered, SlideMenu slideMenu, BehaviorSubject<bool> menuVisible, IObservable<bool> isMenuVisible)
        {
            this.vertOffset = vertOffset;
            this.handleDis = handleDis;
            this.buttonHovered = buttonHovered;
            this.slideMenu = slideMenu;
            this.menuVisible = menuVisible;
            this.isMenuVisible = isMenuVisible;
        }

        public override Tuple<Container, BehaviorSubject<Content[]>, SlideMenu> Invoke(Unit unit)
        {
            // Creates a fresh grid on every call, 30 high and 30 per entry of slideMenu.vt wide.
            // For example, 5 entries give a width of 150.
            Container menuGrid = CrossPlatformUI.createNewContainer();
            menuGrid.height.OnNext(FSharpOption<double>.Some(30.0));
            menuGrid.width.OnNext(FSharpOption<double>.Some(30.0 * slideMenu.vt.Length));
            menuGrid.background.OnNext(FSharpOption<Color>.Some(Colors.transparent));
            menuGrid.verticalAlignment.OnNext(VerticalAlignment.Top);
            menuGrid.horozontalAlignment.OnNext(HorizontalAlignment.Left);

            // Each subscription is handed to handleDis, so its lifetime is managed by whoever
            // supplied that function.
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<double>(new MenuMarginUpdater(menuGrid), vertOffset));
            handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<bool>(new MenuVisibilityHandler(menuGrid), isMenuVisible));

            // True for any hovered button not equal to slideMenu.vs. Hovering a different toolbar
            // button therefore sets menuVisible to false, while hovering this menu's own button
            // leaves it alone.
            FSharpFunc<MenuButtons, bool> isOtherButton = new ComposedPredicate(new MenuButtonsEqualityPredicate(slideMenu.vs), new BoolNegator());
            handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<MenuButtons>(new MenuHideOnSelect(menuVisible), ObservableModule.filter<MenuButtons>(isOtherButton, buttonHovered)));

            // Each call returns a new content subject that starts with an empty array, together
            // with the same slideMenu instance that was passed in.
            return new Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>(menuGrid, new BehaviorSubject<Content[]>(new Content[0]), slideMenu);
        }
    }

    internal sealed partial class SlideMenuBuilder : FSharpFunc<Unit, Tuple<Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>>>
    {
        /// <summary>
        /// Holds the same six inputs that ToolbarMenuFactory takes, under the same names.
        /// </summary>
        public IObservable<double> vertOffset;
        public FSharpFunc<IDisposable, Unit> handleDis;
        public SubjectBase<MenuButtons> buttonHovered;
        public SlideMenu slideMenu;
        public BehaviorSubject<bool> menuVisible;
        public IObservable<bool> isMenuVisible;

        internal SlideMenuBuilder(IObservable<double> vertOffset, FSharpFunc<IDisposable, Unit> handleDis, SubjectBase<MenuButtons> buttonHovered, SlideMenu slideMenu, BehaviorSubject<bool> menuVisible, IObservable<bool> isMenuVisible)
        {
            this.vertOffset = vertOffset;
            this.handleDis = handleDis;
            this.buttonHovered = buttonHovered;
            this.slideMenu = slideMenu;
            this.menuVisible = menuVisible;
            this.isMenuVisible = isMenuVisible;
        }
    }
}
