/*
 * Builds one slide menu's container and wires its reactive behaviour, using small function objects
 * in place of F# closures. SlideMenuFactory.Invoke creates a fixed-size transparent grid, then
 * subscribes it to the vertical offset and menu-visibility streams. It also hides this menu when a
 * button of another kind is hovered. Every subscription is handed to handleDis, which owns its
 * disposal, and the grid, a fresh content subject and the menu are returned together.
 */
using System;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Rxx = FSharp.Control.Reactive.ObservableModule;
using UIUtils = UIUtilsCrossPlatform;
using static CrossPlatformUI;
using System.Threading;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    internal sealed partial class MenuGridHolder : FSharpFunc<bool, Unit>
    {
        public override Unit Invoke(bool visible)
        {
            // Queues a fade to full opacity with a zero TimeSpan and linear easing before the
            // visibility is pushed; the target opacity is 1.0 whether visible is true or false.
            var fadeIn = Tuple.Create(menuGrid,
                                      AnimationType.Opacity,
                                      FSharpOption<double>.None,
                                      1.0,
                                      FSharpOption<TimeSpan>.None,
                                      TimeSpan.FromSeconds(0.0),
                                      AnimationEase.Linear);
            menuGrid.animate.OnNext(ListModule.Singleton(fadeIn));
            menuGrid.visible.OnNext(visible);
            // Null stands for F# unit.
            return null;
        }
    }

    [Serializable]
    internal sealed class MenuHideAction : FSharpFunc<MenuButtons, Unit>
    {
        public BehaviorSubject<bool> menuVisible;

        internal MenuHideAction(BehaviorSubject<bool> menuVisible)
        {
            this.menuVisible = menuVisible;
        }

        /// <summary>
        /// Ignores which button arrived; every call pushes false, hiding the menu.
        /// </summary>
        public override Unit Invoke(MenuButtons button)
        {
            menuVisible.OnNext(false);
            return null;
        }
    }

    [Serializable]
    internal sealed class ButtonEqualityPredicate : FSharpFunc<MenuButtons, bool>
    {
        public MenuButtons expected;

        internal ButtonEqualityPredicate(MenuButtons expected)
        {
            this.expected = expected;
        }

        public override bool Invoke(MenuButtons button)
        {
            // Uses F# generic structural equality, so union cases with equal contents match.
            return expected.Equals(button, LanguagePrimitives.GenericEqualityComparer);
        }
    }

    [Serializable]
    internal sealed class NegatedButtonPredicate : FSharpFunc<MenuButtons, bool>
    {
        public FSharpFunc<MenuButtons, bool> predicate;

        internal NegatedButtonPredicate(FSharpFunc<MenuButtons, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Invoke(MenuButtons button)
        {
            // Inverts whatever the wrapped predicate returns for the same button.
            return !predicate.Invoke(button);
        }
    }

    /// <summary>
    /// Holds the streams and subjects one menu needs so Invoke can build and wire it on demand.
    /// </summary>
    [Serializable]
    internal sealed class SlideMenuFactory : FSharpFunc<Unit, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>>
    {
        public IObservable<double> vertOffset;
        public FSharpFunc<IDisposable, Unit> handleDis;
        public SubjectBase<MenuButtons> buttonHovered;
        public SlideMenu slideMenu;
        public BehaviorSubject<bool> menuVisible;
        public IObservable<bool> isMenuVisible;

        internal SlideMenuFactory(
            IObservable<double> vertOffset,
            FSharpFunc<IDisposable, Unit> handleDis,
            SubjectBase<MenuButtons> buttonHovered,
            SlideMenu slideMenu,
            BehaviorSubject<bool> menuVisible,
            IObservable<bool> isMenuVisible)
        {
            this.vertOffset = vertOffset;
            this.handleDis = handleDis;
            this.buttonHovered = buttonHovered;
            this.slideMenu = slideMenu;
            this.menuVisible = menuVisible;
            this.isMenuVisible = isMenuVisible;
        }

        public override Tuple<Container, BehaviorSubject<Content[]>, SlideMenu> Invoke(Unit unitVar0)
        {
            var grid = createNewContainer();
            grid.height.OnNext(FSharpOption<double>.Some(30.0));
            // Each item gets a 30-unit cell, so a menu with 4 items is 120 wide and 30 high.
            grid.width.OnNext(FSharpOption<double>.Some(30.0 * slideMenu.ItemList.Length));
            grid.background.OnNext(FSharpOption<Color>.Some(Colors.transparent));
            grid.verticalAlignment.OnNext(VerticalAlignment.Top);
            grid.horozontalAlignment.OnNext(HorizontalAlignment.Left);
            //subscriptions
            handleDis.Invoke(UIUtils.robustSubscribe<double>(new MenuVerticalOffsetSetter(grid),
                                                             vertOffset.ObserveOn(SynchronizationContext.Current)));
            // The synchronization context is captured when Invoke runs, so both grid subscriptions
            // deliver updates on the calling thread's context; Invoke should therefore run on the
            // UI thread.
            handleDis.Invoke(UIUtils.robustSubscribe<bool>(new MenuGridHolder(grid),
                                                           isMenuVisible.ObserveOn(SynchronizationContext.Current)));
            // Matches hovered buttons against this menu's own kind.
            FSharpFunc<MenuButtons, bool> isThisMenu = new ButtonEqualityPredicate(slideMenu.MenuKind);
            // Only hover events for a different menu kind pass the negated filter, so hovering
            // another button closes this menu while hovering its own does not.
            handleDis.Invoke(UIUtils.robustSubscribe<MenuButtons>(new MenuHideAction(menuVisible),
                                                                  Rxx.filter<MenuButtons>(new NegatedButtonPredicate(isThisMenu), buttonHovered)));
            // The content subject starts with an empty array, so early subscribers see no items
            // until content is pushed.
            return Tuple.Create(grid, new BehaviorSubject<Content[]>(new Content[] { }), slideMenu);
        }
    }
}
