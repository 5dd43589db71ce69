/*
 * Builds the reactive UI for toolbar slide menus. createSlideMenuUI wires shared BehaviorSubjects
 * (hover, menu colour, active button index, menu-open state) into observable pipelines and builds
 * three grids. The first is a 30×30 clipping grid that follows vertOffset. The other two are menu
 * containers produced by SlideMenuBuilder, whose rows are filled from each menu's own buttons.
 * intialiseRowButton handles one row button: a slide menu gets the full createSlideMenuUI result
 * split across three child lists, while a normal button adds a single element to the first list.
 * Subscriptions handed to handleDis are disposed by the caller.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static CrossPlatformUI;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    /// <summary>
    /// The returned MenuUIElements holds the translating grid, then the Item1 menu grid, then the
    /// Item2 menu grid. intialiseRowButton adds them in that order to its translating, left and
    /// right child lists.
    /// </summary>
    public static ToolbarButtonUtilsCrossPlatform.MenuUIElements createSlideMenuUI<a, b, c>(IObservable<double> vertOffset, IObservable<Tuple<int, int, a, b>> screenEdgeDist, SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered, SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, BehaviorSubject<bool> isPro, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, bool may2019Update, IObservable<c> useHighRes, ToolbarButtonUtilsCrossPlatform.SlideMenu slideMenu)
    {
        // Starts false; it feeds showingPopup and, at the end of this method, drives the
        // visibility of newGrid1.
        BehaviorSubject<bool> hovered = new BehaviorSubject<bool>(false);
        BehaviorSubject<int> menuColor = new BehaviorSubject<int>(0);
        // A null FSharpOption is None, so no button starts out active. The same subject is shared
        // with the press handler, the tap handler and the layout updater, so they all see one
        // index.
        BehaviorSubject<FSharpOption<int>> activeButtonIndex = new BehaviorSubject<FSharpOption<int>>(null);
        IObservable<bool> buttonActive = ObservableModule.map<FSharpOption<int>, bool>(new ToolbarButtonUtilsCrossPlatform.OptionHasValueMapper(), activeButtonIndex);
        // ButtonPressHandler receives activeButtonIndex, so button presses reach the shared index
        // through this subscription.
        IDisposable newDisp = UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuButtons>(new ToolbarButtonUtilsCrossPlatform.ButtonPressHandler(activeButtonIndex), buttonPressed);
        // Computed once here from slideMenu.vt with ButtonExistsTest and passed into every
        // RowButtonContentMapper below.
        bool ex = SeqModule.Exists<ToolbarButtonUtilsCrossPlatform.Button>(new ToolbarButtonUtilsCrossPlatform.ButtonExistsTest(), slideMenu.vt);
        BehaviorSubject<bool> menuOpenState = new BehaviorSubject<bool>(false);
        // combineLatest emits only after both sides have a value. Both sources are
        // BehaviorSubjects, so a first pair (false, false) is available at once, and
        // BoolPairCombiner folds each pair to one bool.
        IObservable<bool> showingPopup = ObservableModule.map<Tuple<bool, bool>, bool>((FSharpFunc<Tuple<bool, bool>, bool>)new ToolbarButtonUtilsCrossPlatform.BoolPairCombiner(), ObservableModule.combineLatest<bool, bool>(ObservableModule.map<bool, bool>(new ToolbarButtonUtilsCrossPlatform.BoolIdentity(), hovered), menuOpenState));
        FSharpFunc<object, int> runMarketingPopup = new ToolbarButtonUtilsCrossPlatform.ObjectToIndexConverter(slideMenu);
        FSharpFunc<Tuple<ToolbarButtonUtilsCrossPlatform.Button, ProButtonParams>, Unit> buttonFunc = new ToolbarButtonUtilsCrossPlatform.ProButtonTapHandler(showMarketingPopup, buttonPressed, slideMenu, activeButtonIndex);
        // Repeated modes are dropped by distinctUntilChanged, so downstream layout code reruns
        // only when the mode derived from screenEdgeDist actually changes.
        IObservable<ToolbarButtonUtilsCrossPlatform.MenuPositionMode> menuPosMode = ObservableModule.distinctUntilChanged<ToolbarButtonUtilsCrossPlatform.MenuPositionMode>(ObservableModule.map<Tuple<int, int, a, b>, ToolbarButtonUtilsCrossPlatform.MenuPositionMode>((FSharpFunc<Tuple<int, int, a, b>, ToolbarButtonUtilsCrossPlatform.MenuPositionMode>)new ToolbarButtonUtilsCrossPlatform.ScreenEdgeToMenuMode<a, b>(slideMenu), screenEdgeDist));
        // This mutable cell starts at Centre and is rewritten by the subscription below on each
        // new mode. MenuLayoutUpdater is given the same cell, so it can read the latest mode
        // without subscribing itself.
        FSharpRef<ToolbarButtonUtilsCrossPlatform.MenuPositionMode> prevMenuPosMode = Operators.Ref<ToolbarButtonUtilsCrossPlatform.MenuPositionMode>(ToolbarButtonUtilsCrossPlatform.MenuPositionMode.Centre);
        handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<ToolbarButtonUtilsCrossPlatform.MenuPositionMode>(new ToolbarButtonUtilsCrossPlatform.MenuModeRefSetter(prevMenuPosMode), menuPosMode));
        // updateMenuHiddenElms is curried over three bools, a mode and three containers. It is
        // passed to the observers and row mappers below, so every layout change goes through this
        // one function.
        FSharpFunc<bool, FSharpFunc<bool, FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuPositionMode, FSharpFunc<bool, FSharpFunc<CrossPlatformUI.Container, FSharpFunc<CrossPlatformUI.Container, FSharpFunc<CrossPlatformUI.Container, Unit>>>>>>> updateMenuHiddenElms = new ToolbarButtonUtilsCrossPlatform.MenuLayoutUpdater(slideMenu, menuColor, activeButtonIndex, runMarketingPopup, prevMenuPosMode);
        FSharpFunc<Unit, Tuple<Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>> buildMenus = new ToolbarButtonUtilsCrossPlatform.SlideMenuBuilder(vertOffset, handleDis, buttonHovered, slideMenu, menuOpenState, showingPopup);
        // buildMenus is invoked once with Unit (null). It returns a pair of (container, children
        // subject, SlideMenu) triples that the rest of the method fills and returns.
        Tuple<Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>> menuCont = buildMenus.Invoke(null);
        Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu> menuElmR = menuCont.Item2;
        Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu> menuCont1 = menuCont.Item1;
        // Fixed at 30×30 and anchored top-left. With clipToBounds set, only a 30-pixel window of
        // the wider newGrid2 inside it is drawn.
        Container newGrid1 = createNewContainer();
        ((SubjectBase<VerticalAlignment>)newGrid1.verticalAlignment).OnNext(VerticalAlignment.Top);
        ((SubjectBase<HorizontalAlignment>)newGrid1.horozontalAlignment).OnNext(HorizontalAlignment.Left);
        ((SubjectBase<FSharpOption<double>>)newGrid1.height).OnNext(FSharpOption<double>.Some(30));
        ((SubjectBase<FSharpOption<double>>)newGrid1.width).OnNext(FSharpOption<double>.Some(30));
        ((SubjectBase<bool>)newGrid1.clipToBounds).OnNext(true);
        BehaviorSubject<Content[]> translatingGrid1Children = new BehaviorSubject<Content[]>(new Content[0]);
        // Each vertOffset value repositions newGrid1 through subscribeOnThread.
        handleDis.Invoke(UIUtilsCrossPlatform.subscribeOnThread<double>(new ToolbarButtonUtilsCrossPlatform.ContainerOffsetSetter2(newGrid1), vertOffset));
        Container newGrid2 = createNewContainer();
        BehaviorSubject<Content[]> leftMenuGridChildren = new BehaviorSubject<Content[]>(new Content[0]);
        ((SubjectBase<VerticalAlignment>)newGrid2.verticalAlignment).OnNext(VerticalAlignment.Top);
        ((SubjectBase<HorizontalAlignment>)newGrid2.horozontalAlignment).OnNext(HorizontalAlignment.Left);
        ((SubjectBase<FSharpOption<double>>)newGrid2.width).OnNext(FSharpOption<double>.Some(30 * slideMenu.vt.Length));
        ((SubjectBase<FSharpOption<double>>)newGrid2.height).OnNext(FSharpOption<double>.Some(30));
        ((SubjectBase<FSharpOption<Color>>)newGrid2.background).OnNext(FSharpOption<Color>.Some(Colors.green));
        BehaviorSubject<bool> hovering_ = new BehaviorSubject<bool>(false);
        // Nests newGrid2 with its own child subject inside newGrid1's children.
        CrossPlatformUI.addChild(translatingGrid1Children, Content.NewGrid(newGrid2, leftMenuGridChildren));
        // hovering_ and buttonActive go into every mapped button, so the buttons react to shared
        // state rather than to state of their own.
        FSharpList<Content> list = ListModule.MapIndexed<ToolbarButtonUtilsCrossPlatform.Button, Content>(new ToolbarButtonUtilsCrossPlatform.ButtonContentMapper<c>(isPro, handleDis, buttonPressed, buttonHovered, useHighRes, slideMenu, buttonActive, menuOpenState, buttonFunc, hovering_), slideMenu.vt);
        FSharpFunc<Content, Unit> addToLeftMenu = new ToolbarButtonUtilsCrossPlatform.ContentChildAdder(leftMenuGridChildren);
        // An F# list ends in an Empty cell whose TailOrNull is null, so this loop visits each real
        // element once and adds nothing for an empty list.
        for (FSharpList<Content> remaining = list; remaining.TailOrNull != null; remaining = remaining.TailOrNull)
        {
            Content content = remaining.HeadOrDefault;
            addToLeftMenu.Invoke(content);
        }
        // Starts false. It is merged with showingPopup filtered by TrueFilter, and the combined
        // stream is paired with the position mode below.
        BehaviorSubject<bool> menuHovered = new BehaviorSubject<bool>(false);
        // MenuPositionObserver reruns whenever the hover/popup stream or the menu position mode
        // emits. combineLatest waits until both have produced a value.
        handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, ToolbarButtonUtilsCrossPlatform.MenuPositionMode>>(new ToolbarButtonUtilsCrossPlatform.MenuPositionObserver(updateMenuHiddenElms, menuElmR, menuCont1, newGrid2), ObservableModule.combineLatest<bool, ToolbarButtonUtilsCrossPlatform.MenuPositionMode>(ObservableModule.merge<bool>(menuHovered, ObservableModule.filter<bool>((FSharpFunc<bool, bool>)new ToolbarButtonUtilsCrossPlatform.TrueFilter(true), showingPopup)), menuPosMode)));
        // Pairs the active index with slideMenu.vu and passes them through mapOnThread.
        // distinctUntilChanged skips identical pairs, so MenuStateObserver only sees real changes.
        IDisposable spDis = UIUtilsCrossPlatform.robustSubscribe<Tuple<FSharpOption<int>, FSharpOption<object>>>(new ToolbarButtonUtilsCrossPlatform.MenuStateObserver(updateMenuHiddenElms, menuElmR, menuCont1, newGrid2), ObservableModule.distinctUntilChanged<Tuple<FSharpOption<int>, FSharpOption<object>>>(UIUtilsCrossPlatform.mapOnThread<Tuple<FSharpOption<int>, FSharpOption<object>>>(ObservableModule.combineLatest<FSharpOption<int>, FSharpOption<object>>(activeButtonIndex, slideMenu.vu))));
        // Two entries, both flagged false: menuCont1 first, then menuElmR. The flag is handed to
        // RowButtonContentMapper for each menu.
        FSharpList<Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>> allLeftMenus = FSharpList<Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>>.Cons(new Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>(false, menuCont1), FSharpList<Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>>.Cons(new Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>(false, menuElmR), FSharpList<Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>>.Empty));
        // Each menu is filled from its own SlideMenu's buttons (item.vt), not from the outer
        // slideMenu. Its content is appended to that menu's own children subject.
        for (FSharpList<Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>>> menus = allLeftMenus; menus.TailOrNull != null; menus = menus.TailOrNull)
        {
            Tuple<bool, Tuple<Container, BehaviorSubject<Content[]>, ToolbarButtonUtilsCrossPlatform.SlideMenu>> tuple = menus.HeadOrDefault;
            ToolbarButtonUtilsCrossPlatform.SlideMenu item = tuple.Item2.Item3;
            BehaviorSubject<Content[]> delegateVar = tuple.Item2.Item2;
            bool flag = tuple.Item1;
            FSharpList<Content> list2 = ListModule.MapIndexed<ToolbarButtonUtilsCrossPlatform.Button, Content>(new ToolbarButtonUtilsCrossPlatform.RowButtonContentMapper<c>(isPro, handleDis, buttonPressed, buttonHovered, useHighRes, menuColor, ex, buttonFunc, updateMenuHiddenElms, menuElmR, menuCont1, newGrid2, item, flag), item.vt);
            FSharpList<Content> theseMenuGrids_1 = list2;
            FSharpFunc<Content, Unit> appendToMenu = new ToolbarButtonUtilsCrossPlatform.ContentAppender(delegateVar);
            for (FSharpList<Content> remainingGrids = theseMenuGrids_1; remainingGrids.TailOrNull != null; remainingGrids = remainingGrids.TailOrNull)
            {
                Content menuGrid = remainingGrids.HeadOrDefault;
                appendToMenu.Invoke(menuGrid);
            }
        }
        // The visibility of newGrid1 follows the hovered subject.
        IDisposable marketingPopupHovered = UIUtilsCrossPlatform.subscribeOnThread<bool>(new ToolbarButtonUtilsCrossPlatform.ContainerVisibilitySetter2(newGrid1), hovered);
        // Wraps each container with its children subject as a grid Content.
        return new ToolbarButtonUtilsCrossPlatform.MenuUIElements(Content.NewGrid(newGrid1, translatingGrid1Children), Content.NewGrid(menuCont1.Item1, menuCont1.Item2), Content.NewGrid(menuElmR.Item1, menuElmR.Item2));
    }

    /// <summary>
    /// index sets the vertical offset. A slide menu sits at -2 + 30*index and a normal button at -2
    /// + 30*(index+1); for index 2 that gives 58 and 88 respectively.
    /// </summary>
    public static void intialiseRowButton<a, b, c>(BehaviorSubject<Content[]> translatingGrid1Children, BehaviorSubject<Content[]> leftMenuGrid, BehaviorSubject<Content[]> rightMenuGrid, BehaviorSubject<bool> isPro, IObservable<Tuple<int, int, a, b>> screenEdgeDist, SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered, SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, bool may2019Update, IObservable<c> useHighRes, int index, ToolbarButtonUtilsCrossPlatform.RowButton rowButton)
    {
        ToolbarButtonUtilsCrossPlatform.RowButton rowButton1 = rowButton;
        RowButton.SlideMenu slideMenu;
        ToolbarButtonUtilsCrossPlatform.SlideMenu item;
        // Any case that is not NormalButton is cast to RowButton.SlideMenu.
        if (!(rowButton1 is ToolbarButtonUtilsCrossPlatform.RowButton.NormalButton))
        {
            slideMenu = (ToolbarButtonUtilsCrossPlatform.RowButton.SlideMenu)rowButton1;
            item = slideMenu.item;
            // A fresh BehaviorSubject holds the constant offset, so this menu's grid is placed
            // once and never moves.
            ToolbarButtonUtilsCrossPlatform.MenuUIElements menuButtonUI = createSlideMenuUI<a, b, c>(new BehaviorSubject<double>(-2 + 30 * index), screenEdgeDist, buttonHovered, buttonPressed, handleDis, isPro, showMarketingPopup, may2019Update, useHighRes, item);
            CrossPlatformUI.addChild(translatingGrid1Children, menuButtonUI.vb);
            CrossPlatformUI.addChild(leftMenuGrid, menuButtonUI.vc);
            CrossPlatformUI.addChild(rightMenuGrid, menuButtonUI.vd);
        }
        else
        {
            ToolbarButtonUtilsCrossPlatform.RowButton.NormalButton normalButton = (ToolbarButtonUtilsCrossPlatform.RowButton.NormalButton)rowButton1;
            ToolbarButtonUtilsCrossPlatform.Button item1 = normalButton.item;
            BehaviorSubject<Content[]> delegateVar = translatingGrid1Children;
            ToolbarButtonUtilsCrossPlatform.Button button = item1;
            // Only the translating list gains a child here; the left and right menu lists are left
            // unchanged.
            CrossPlatformUI.addChild(delegateVar, ToolbarButtonUtilsCrossPlatform.createNormalButtonUI<c>(new BehaviorSubject<double>(-2 + 30 * (index + 1)), buttonHovered, buttonPressed, may2019Update, handleDis, useHighRes, button));
        }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public sealed partial class MenuButtons : IEquatable<ToolbarButtonUtilsCrossPlatform.MenuButtons>, IStructuralEquatable, IComparable<ToolbarButtonUtilsCrossPlatform.MenuButtons>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Holds the union case number that this MenuButtons value represents.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
    }
}
