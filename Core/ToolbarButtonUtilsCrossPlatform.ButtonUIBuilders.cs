/*
 * Builds cross-platform toolbar UI from reactive streams: a localized tooltip text stream with an
 * optional hotkey label, the tooltip content that renders it, a 30-by-30 clickable button, a pair
 * of slide menus, and the slide animations that move the menus and button strip. Tooltip data
 * flows from createTooltipObv into createTooltipElement, and createNormalButtonUI wires both into
 * the button's container. AnimateMenuPosition uses FindButtonIndex to turn the selected value's
 * tag into a position, then pushes left and opacity animation requests onto each grid's animate
 * subject. Disposables from mouse subscriptions are handed to the caller's handleDis function.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using static CrossPlatformUI;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    /// <summary>
    /// Emits (text, hotkey option) pairs for a tooltip, re-emitting when the language, the hotkey
    /// binding or the hotkeys-enabled setting changes; the hotkey part is Some only while
    /// HotkeysEnabled is true.
    /// </summary>
    public static IObservable<Tuple<string, FSharpOption<string>>> createTooltipObv<Key>(ViewModel.ToolsViewModel toolsViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel, FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr, FSharpList<Tuple<ViewModel.Lang, string>> str, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> hotkey)
    {
        var onlyString = toolsViewModel.Lang //When the language changes, get the new tooltip.
            .Select(a => str.First(b => b.Item1.Equals(a)).Item2) //Convert from key into string. 
            .Select(_normalString =>
            {
                return _normalString;
            });
        // An F# None option is null at runtime, so this is the no-hotkey case, and the hotkey part
        // of every pair is None.
        if (hotkey == null)
        {
            return onlyString.Select(a => new Tuple<string, FSharpOption<string>>(a, FSharpOption<string>.None));
        }
        var hotKeyObvValue = hotkey.Value;

        var hotKeyObv = hotKeyObvValue.Select(hotKeyToStr.Invoke);  //Otherwise combine the string with the hotkey.
        // combineLatest emits only after every source has produced a value, so no tooltip appears
        // until the hotkey, the enabled flag and the language have each emitted once.
        var enabledAndText = ObservableModule.combineLatest(settingsViewModel.HotkeysEnabled, onlyString);
        return ObservableModule.combineLatest(hotKeyObv, enabledAndText)
        .Select(res =>
        {
            // The combined value nests as (hotkey text, (enabled, localized text)), matching the
            // order the two combineLatest calls were given their sources.
            var (hotKeyString, (useHotKey, normalString)) = res;
            return new Tuple<string, FSharpOption<string>>(normalString, useHotKey ? FSharpOption<string>.Some(hotKeyString) : FSharpOption<string>.None);
        });
    }

    /// <summary>
    /// Returns a stack panel holding a plain text block and a bold hotkey text block, both kept up
    /// to date from the toolTip stream.
    /// </summary>
    public static Content createTooltipElement(IObservable<Tuple<string, FSharpOption<string>>> toolTip)
    {
        var tooltipContainer = CrossPlatformUI.createNewContainer();
        var tooltipTextBlockNormal = CrossPlatformUI.createNewTextBlock();
        var tooltipHotKeyContainer = CrossPlatformUI.createNewContainer();
        var tooltipTextBlockHotKey = CrossPlatformUI.createNewTextBlock();
        tooltipTextBlockHotKey.fontWeight.OnNext(FontWeight.Bold);

        var toolTipContents = CrossPlatformUI.createNewContainer();
        // The panel's children are fixed at creation; later updates change only the text of these
        // two blocks.
        var lowerLeftToolTipContents = new BehaviorSubject<Content[]>(
        new Content[]
        {
            Content.NewTextBlock(tooltipContainer, tooltipTextBlockNormal),
            Content.NewTextBlock(tooltipHotKeyContainer, tooltipTextBlockHotKey)
        });

        var subscription = UIUtilsCrossPlatform.robustSubscribe(FuncConvert.ToFSharpFunc(new Action<Tuple<string, FSharpOption<string>>>((res) =>
        {
            var (normalString, hotkeyStringO) = res;
            tooltipTextBlockNormal.text.OnNext(normalString);
            // A None hotkey clears the bold block to an empty string, so a hotkey shown earlier
            // does not stay visible after hotkeys are disabled.
            if (hotkeyStringO == null)
            {
                tooltipTextBlockHotKey.text.OnNext("");
            }
            else
            {
                var hotkeyString = hotkeyStringO.Value;
                tooltipTextBlockHotKey.text.OnNext(hotkeyString);
            }
        })), toolTip);

        return Content.NewStackPanel(toolTipContents, lowerLeftToolTipContents);
    }

    /// <summary>
    /// Builds a 30-by-30 button anchored top-left with a hand cursor, draws it either through a
    /// custom renderer or through four state bitmaps, and reports hover and press through the given
    /// subjects.
    /// </summary>
    public static Content createNormalButtonUI<a>(IObservable<double> offset, SubjectBase<MenuButtons> buttonHovered, SubjectBase<MenuButtons> buttonPressed, bool may2019Update, FSharpFunc<IDisposable, Unit> handleDis, IObservable<a> useHighRes, Button normalButton)
    {
        // Starts as false and nothing in this method pushes another value, so the visibility
        // subscription receives only that initial value.
        var isHidden = new BehaviorSubject<bool>(false);

        // A button without a SelectedStream is treated as never selected.
        var isSelected = normalButton.SelectedStream == null ? new BehaviorSubject<bool>(false) as IObservable<bool> : normalButton.SelectedStream.Value;

        var buttonContainer = CrossPlatformUI.createNewContainer();
        var buttonContainerContents = new BehaviorSubject<Content[]>(new Content[] { });
        buttonContainer.width.OnNext(FSharpOption<double>.Some(30));
        buttonContainer.height.OnNext(FSharpOption<double>.Some(30));

        buttonContainer.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
        buttonContainer.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
        buttonContainer.cursor.OnNext(FSharpOption<Cursor>.Some(Cursor.Hand));

        var renderInfo = normalButton.RenderInfo;
        if (renderInfo is ButtonRenderInfo.Custom custom)
        {
            // The custom renderer receives the container and its contents subject and fills in the
            // visuals itself; the false flag is passed as is.
            custom.item.Invoke(new Tuple<Container, BehaviorSubject<Content[]>, bool>(buttonContainer, buttonContainerContents, false));
        }
        else if (renderInfo is ButtonRenderInfo.ButtonBitmaps bitmaps)
        {
            var (normalImage, hoverImage, clickImage, selectedImage) = bitmaps._buttonStates;
            // The four images cover the normal, hover, click and selected states; a render info
            // matching neither case leaves the button without content.
            UIUtilsCrossPlatform.imageToButton(normalImage, hoverImage, clickImage, selectedImage, null, isSelected, null, handleDis, useHighRes, buttonContainer, buttonContainerContents);
        }

        // ObserveOn captures SynchronizationContext.Current at call time, so this must run on a
        // thread that has a context, typically the UI thread; Rx rejects a null context.
        UIUtilsCrossPlatform.robustSubscribe(new VisibilityToggler(buttonContainer), isHidden.ObserveOn(SynchronizationContext.Current));

        UIUtilsCrossPlatform.robustSubscribe(new MarginOffsetSetter(buttonContainer), offset.ObserveOn(SynchronizationContext.Current));

        var tooltipElem = createTooltipElement(normalButton.TooltipStream);
        // The same TooltipStream feeds both the tooltip option and the element built from it.
        buttonContainer.tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>>.Some(new Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>(normalButton.TooltipStream, tooltipElem)));

        if (normalButton.ClickAction != null)
        {
            var clickAction = normalButton.ClickAction.Value;
            // The click action runs on mouse up with null, which is the runtime value of F# unit.
            handleDis.Invoke(buttonContainer.mouseUp.Subscribe(args => clickAction.Invoke(null)));
        }

        // Mouse down and mouse enter publish the button's MenuKind; every subscription goes to
        // handleDis so the caller controls its lifetime.
        handleDis.Invoke(buttonContainer.mouseDown.Subscribe(args =>
        {
            buttonPressed.OnNext(normalButton.MenuKind);
        }));

        handleDis.Invoke(buttonContainer.mouseEnter.Subscribe(args =>
        {
            buttonHovered.OnNext(normalButton.MenuKind);
        }));

        return Content.NewGrid(buttonContainer, buttonContainerContents);
    }

    /// <summary>
    /// Applies SlideMenuFactory to a two-element list of unit values, calling it once per element
    /// to produce two separate menus, and returns them as a pair in list order.
    /// </summary>
    internal static Tuple<Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>> CreateSlideMenus(IObservable<double> vertOffset, FSharpFunc<IDisposable, Unit> handleDis, SubjectBase<MenuButtons> buttonHovered, SlideMenu slideMenu, BehaviorSubject<bool> menuVisible, IObservable<bool> isMenuVisible, Unit unitVar0)
    {
        var items = ListModule.Map<Unit, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>>(
            new SlideMenuFactory(vertOffset, handleDis, buttonHovered, slideMenu, menuVisible, isMenuVisible),
            FSharpList<Unit>.Cons(unitVar0, FSharpList<Unit>.Cons(unitVar0, FSharpList<Unit>.Empty)));
        return new Tuple<Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>, Tuple<Container, BehaviorSubject<Content[]>, SlideMenu>>(items[0], items[1]);
    }

    /// <summary>
    /// Slides the button strip and the left and right menus so the chosen index lines up,
    /// optionally fading the menus; menuPosModeVar holds the mode in effect before this move and is
    /// read but not updated here.
    /// </summary>
    internal static void AnimateMenuPosition(SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpRef<MenuPositionMode> menuPosModeVar, bool animate, bool fullAnimation, MenuPositionMode positionMode, bool opacityOnly, Container menuLeft, Container menuRight, Container buttonGrid)
    {
        // A marketing index takes priority, then the index of the button whose tag matches the
        // menu's current value, then the stored current index.
        var currentIndex = showProToolMarketingIndexValue.Value == null ? (slideMenu.ValueSubject.Value == null ? currentValueIndex.Value : FindButtonIndex(slideMenu, slideMenu.ValueSubject.Value.Value)) : showProToolMarketingIndexValue.Value.Value;
        var showingEmptyMenu = menuPosModeVar.contents.Tag == MenuPositionMode.Tags.Centre;
        // Left mode pushes the menu index past the last item and Right mode uses -1, moving the
        // menus fully to one side.
        var menuIndex = positionMode.Tag == MenuPositionMode.Tags.Left ? slideMenu.ItemList.Length : ((positionMode.Tag == MenuPositionMode.Tags.Right) ? -1 : currentIndex);

        // Only the button grid is moved unless the menus are currently centred or a full animation
        // is requested.
        var gridList = (menuPosModeVar.contents.Equals(MenuPositionMode.Centre) || fullAnimation)
                        ? FSharpList<Tuple<MenuGridTypes, Container>>.Cons(
                            new Tuple<MenuGridTypes, Container>(MenuGridTypes.LeftMenu, menuLeft),
                            FSharpList<Tuple<MenuGridTypes, Container>>.Cons(
                            new Tuple<MenuGridTypes, Container>(MenuGridTypes.RightMenu, menuRight),
                            FSharpList<Tuple<MenuGridTypes, Container>>.Cons(
                            new Tuple<MenuGridTypes, Container>(MenuGridTypes.Button, buttonGrid),
                            FSharpList<Tuple<MenuGridTypes, Container>>.Empty)))
                        : FSharpList<Tuple<MenuGridTypes, Container>>.Cons(
                            new Tuple<MenuGridTypes, Container>(MenuGridTypes.Button, buttonGrid),
                            FSharpList<Tuple<MenuGridTypes, Container>>.Empty);

        var remainingLists = gridList;
        // The empty F# list is the only cell with a null tail, so this visits each non-empty cell
        // exactly once.
        while (remainingLists.TailOrNull != null)
        {
            var entry = remainingLists.HeadOrDefault;
            var grid = entry.Item2;
            var gridType = entry.Item1;

            var index = gridType.Tag == MenuGridTypes.Tags.Button
                                    ? currentIndex
                                : menuIndex;

            // Menus snap instantly unless they are leaving the centred state; the button strip
            // always takes 128 ms when animated.
            var durationMs = gridType.Tag == MenuGridTypes.Tags.Button ? 128 :
                                    (showingEmptyMenu ? 128 : 0);

            if (!opacityOnly)
            {
                // Targets, with i the relevant index: button -30i, left menu -30(i+1), right menu
                // 30(13-i)+150. Example: index 2 centred gives -60, -90 and 480; Right mode (menu
                // index -1) puts the left menu at 0 and the right menu at 570.
                grid.animate.OnNext(FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(
                new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>
                (grid
                        , AnimationType.Left
                        , null
                            , gridType.Tag == MenuGridTypes.Tags.Button ? -index * 30.0
                            : (gridType.Tag == MenuGridTypes.Tags.LeftMenu ? (-index - 1) * 30.0 : ((-index + 13) * 30.0 + 150.0))
                        , null
                        , new TimeSpan(0, 0, 0, 0, (animate ? durationMs : 0)),
                        AnimationEase.NewExpodential(3)),
                FSharpList<
                        Tuple<Container
                    , AnimationType
                    , FSharpOption<double>
                    , double
                    , FSharpOption<TimeSpan>
                    , TimeSpan
                    , AnimationEase
                    >>.Empty));
            }

            if (animate)
            {
                // Only the menu grids fade, and only when animating with fullAnimation; the entry
                // passes 1 in the optional slot and 0.0 in the value slot.
                if (gridType.Tag != MenuGridTypes.Tags.Button && fullAnimation)
                {
                    grid.animate.OnNext(FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(
                            new Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>
                            (grid
                            , AnimationType.Opacity
                            , FSharpOption<double>.Some(1)
                            , 0.0
                            , null
                            , new TimeSpan(0, 0, 0, 0, (animate && showingEmptyMenu ? durationMs : 0)),
                            AnimationEase.Linear),
                            FSharpList<Tuple<Container
                            , AnimationType
                            , FSharpOption<double>
                            , double
                            , FSharpOption<TimeSpan>
                            , TimeSpan
                            , AnimationEase
                        >>.Empty));
                }
            }
            remainingLists = remainingLists.TailOrNull;
        }
    }

    /// <summary>
    /// Returns the index of the first button the ButtonTagMatcher accepts for tag; F#'s
    /// List.findIndex throws KeyNotFoundException when no button matches.
    /// </summary>
    internal static int FindButtonIndex(SlideMenu slideMenu, object tag) => ListModule.FindIndex<Button>(new ButtonTagMatcher(tag), slideMenu.ItemList);
}
