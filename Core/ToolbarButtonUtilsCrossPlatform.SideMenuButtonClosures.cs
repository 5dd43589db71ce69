/*
 * Builds and wires the buttons of a sliding toolbar menu as F#-style function objects that capture
 * shared reactive state. SubMenuButtonToContent turns each (index, Button) pair into a 30-unit
 * grid cell. It picks bitmap or custom rendering, an optional pro-lock overlay, a selected-state
 * stream and a tooltip, then subscribes mouse handlers whose subscriptions are passed to
 * handleDis. A click publishes the button's index, re-animates the menu to the centre, and then
 * either runs the button or shows locked-tool marketing. Many closures capture the same
 * BehaviorSubjects, FSharpRef and containers, so a value one closure writes is seen by the others.
 * The small predicates and setters match buttons by value or identity and push visibility or
 * margin changes into containers.
 */
using System;
using System.Threading;
using Microsoft.FSharp.Core;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using FSharp.Control.Reactive;
using Newtonsoft.Json;

public static partial class ToolbarButtonUtilsCrossPlatform
{
    internal sealed partial class MenuPositionChangeHandler : FSharpFunc<Tuple<bool, MenuPositionMode>, Unit>
    {
        /// <summary>
        /// Reacts to a change of menu state and position mode by re-animating the menu into the
        /// given mode. Only the mode from the tuple is passed on: the first item is read but does
        /// not affect the call. Its flag pattern to AnimateMenuPosition (false, true, mode, false)
        /// differs from both the centre handler and the click handler.
        /// </summary>
        public override Unit Invoke(Tuple<bool, MenuPositionMode> tupledArg)
        {
            bool menuActive = tupledArg.Item1;
            MenuPositionMode positionMode = tupledArg.Item2;
            ToolbarButtonUtilsCrossPlatform.AnimateMenuPosition(this.slideMenu, this.currentValueIndex, this.showProToolMarketingIndexValue, this.menuPosModeVar, false, true, positionMode, false, this.leftMenuGrid.Item1, this.rightMenuGrid.Item1, this.translatingButtonsGrid);
            return null;
        }
    }

    [Serializable]
    internal sealed class BoolEqualsTrue : FSharpFunc<bool, bool>
    {
        internal BoolEqualsTrue()
        {
        }

        /// <summary>
        /// Returns its argument unchanged (true gives true, false gives false), so it works as an
        /// identity predicate for filtering or mapping boolean streams.
        /// </summary>
        public override bool Invoke(bool y)
        {
            bool x = true;
            return x == y;
        }
    }

    /// <summary>
    /// Recentres the slide menu whenever a (marketing index, menu value) pair arrives. Both tuple
    /// items are ignored: the mode is fixed to Centre and the flags (true, false, Centre, false)
    /// are constant.
    /// </summary>
    [Serializable]
    internal sealed class CentreSlideMenuHandler : FSharpFunc<Tuple<FSharpOption<int>, FSharpOption<object>>, Unit>
    {
        public SlideMenu slideMenu;

        /// <summary>
        /// Shared with the other closures: ButtonClickHandler writes the clicked index here, and
        /// the same subject is handed to AnimateMenuPosition.
        /// </summary>
        public BehaviorSubject<int> currentValueIndex;

        public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;

        /// <summary>
        /// A mutable F# reference cell, so every closure holding it sees the same current menu
        /// position mode.
        /// </summary>
        public FSharpRef<MenuPositionMode> menuPosModeVar;

        /// <summary>
        /// Only Item1, the container, is passed to AnimateMenuPosition; the content subject and
        /// SlideMenu in the tuple are carried but not used here.
        /// </summary>
        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid;

        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid;

        public CrossPlatformUI.Container translatingButtonsGrid;

        internal CentreSlideMenuHandler(SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpRef<MenuPositionMode> menuPosModeVar, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid, CrossPlatformUI.Container translatingButtonsGrid)
        {
            this.slideMenu = slideMenu;
            this.currentValueIndex = currentValueIndex;
            this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
            this.menuPosModeVar = menuPosModeVar;
            this.rightMenuGrid = rightMenuGrid;
            this.leftMenuGrid = leftMenuGrid;
            this.translatingButtonsGrid = translatingButtonsGrid;
        }

        public override Unit Invoke(Tuple<FSharpOption<int>, FSharpOption<object>> tupledArg)
        {
            FSharpOption<int> marketingIndex = tupledArg.Item1;
            FSharpOption<object> menuValue = tupledArg.Item2;
            ToolbarButtonUtilsCrossPlatform.AnimateMenuPosition(this.slideMenu, this.currentValueIndex, this.showProToolMarketingIndexValue, this.menuPosModeVar, true, false, MenuPositionMode.Centre, false, this.leftMenuGrid.Item1, this.rightMenuGrid.Item1, this.translatingButtonsGrid);
            return null;
        }
    }

    /// <summary>
    /// Predicate mapped over the isPro stream to produce a showLock stream for one button.
    /// </summary>
    [Serializable]
    internal sealed class ProButtonLockedFilter : FSharpFunc<bool, bool>
    {
        public Button TargetButton;

        internal ProButtonLockedFilter(Button targetButton)
        {
            this.TargetButton = targetButton;
        }

        /// <summary>
        /// A button with no ProParams (None, which is null at runtime) is never locked. A pro
        /// button shows the lock only while the user is not pro: isPro false gives true, isPro true
        /// gives false.
        /// </summary>
        public override bool Invoke(bool isPro)
        {
            if (Operators.IsNull(this.TargetButton.ProParams))
            {
                return false;
            }
            return !isPro;
        }
    }

    /// <summary>
    /// Decides whether a menu row's current value matches one button's value, which drives that
    /// button's selected image.
    /// </summary>
    [Serializable]
    internal sealed class OptionObjectEqualityPredicate : FSharpFunc<FSharpOption<object>, bool>
    {
        public FSharpOption<object> expected;

        internal OptionObjectEqualityPredicate(FSharpOption<object> expected)
        {
            this.expected = expected;
        }

        public override bool Invoke(FSharpOption<object> value)
        {
            // Uses F# structural equality on options. Some 3 matches Some 3, and None matches
            // None, so a button without a value counts as selected while the row's value is None.
            return LanguagePrimitives.GenericEquality<FSharpOption<object>>(this.expected, value);
        }
    }

    /// <summary>
    /// Handles mouse-up on one sub-menu button and carries everything needed to move the menu and
    /// to run or gate the button.
    /// </summary>
    [Serializable]
    internal sealed class ButtonClickHandler
    {
        public SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

        public BehaviorSubject<bool> isPro;

        public FSharpFunc<ProButtonParams, Unit> showMarketingPopup;

        public SlideMenu slideMenu;

        public BehaviorSubject<int> currentValueIndex;

        public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;

        public FSharpRef<MenuPositionMode> menuPosModeVar;

        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid;

        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid;

        public CrossPlatformUI.Container translatingButtonsGrid;

        public SlideMenu menuRow;

        /// <summary>
        /// Position of the button within its row; it is pushed into currentValueIndex on click.
        /// </summary>
        public int ButtonIndex;

        public Button TargetButton;

        public ButtonClickHandler(SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<bool> isPro, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, FSharpRef<MenuPositionMode> menuPosModeVar, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid, CrossPlatformUI.Container translatingButtonsGrid, SlideMenu menuRow, int buttonIndex, Button targetButton)
        {
            this.buttonPressed = buttonPressed;
            this.isPro = isPro;
            this.showMarketingPopup = showMarketingPopup;
            this.slideMenu = slideMenu;
            this.currentValueIndex = currentValueIndex;
            this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
            this.menuPosModeVar = menuPosModeVar;
            this.rightMenuGrid = rightMenuGrid;
            this.leftMenuGrid = leftMenuGrid;
            this.translatingButtonsGrid = translatingButtonsGrid;
            this.menuRow = menuRow;
            this.ButtonIndex = buttonIndex;
            this.TargetButton = targetButton;
        }

        /// <summary>
        /// The order matters. The index is published first, so currentValueIndex already holds this
        /// button's index when it is handed to AnimateMenuPosition. The animation then runs with
        /// flags (true, true, Centre, true) before the button is run or gated, so the menu moves
        /// even when the click only opens marketing.
        /// </summary>
        internal void Invoke(CrossPlatformUI.MouseArgs args)
        {
            this.currentValueIndex.OnNext(this.ButtonIndex);
            CrossPlatformUI.Container menuLeft = this.leftMenuGrid.Item1;
            CrossPlatformUI.Container menuRight = this.rightMenuGrid.Item1;
            ToolbarButtonUtilsCrossPlatform.AnimateMenuPosition(this.slideMenu, this.currentValueIndex, this.showProToolMarketingIndexValue, this.menuPosModeVar, true, true, MenuPositionMode.Centre, true, menuLeft, menuRight, this.translatingButtonsGrid);
            FSharpOption<ProButtonParams> proParams = this.TargetButton.ProParams;
            // ProParams is an F# option, and None is represented as null, so this test separates
            // plain buttons from pro buttons.
            if (!Operators.IsNull(proParams))
            {
                FSharpOption<ProButtonParams> fSharpOption = proParams;
                ProButtonParams value3 = fSharpOption.Value;
                // Reads the subject's current value at click time, not a value captured when the
                // handler was built.
                if (this.isPro.Value)
                {
                    ToolbarButtonUtilsCrossPlatform.SelectAndRun(this.menuRow, this.TargetButton, null);
                    return;
                }
                // Only a button with ProParams, clicked by a user who is not pro, takes this path.
                // Every other click ends in SelectAndRun.
                ToolbarButtonUtilsCrossPlatform.ShowLockedToolMarketing(this.showMarketingPopup, this.buttonPressed, this.slideMenu, this.showProToolMarketingIndexValue, this.TargetButton, value3);
                return;
            }
            else
            {
                ToolbarButtonUtilsCrossPlatform.SelectAndRun(this.menuRow, this.TargetButton, null);
            }
        }
    }

    /// <summary>
    /// Publishes the row's MenuKind on mouse-down, before the mouse-up click logic runs.
    /// </summary>
    [Serializable]
    internal sealed class ButtonPressHandler
    {
        public SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

        public SlideMenu menuRow;

        public ButtonPressHandler(SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, SlideMenu menuRow)
        {
            this.buttonPressed = buttonPressed;
            this.menuRow = menuRow;
        }

        internal void Invoke(CrossPlatformUI.MouseArgs args)
        {
            // Sends the kind of the whole row, not the button, so every button in a row reports
            // the same value.
            this.buttonPressed.OnNext(this.menuRow.MenuKind);
        }
    }

    /// <summary>
    /// Publishes the row's MenuKind when the pointer enters a button, mirroring ButtonPressHandler
    /// on a separate subject.
    /// </summary>
    [Serializable]
    internal sealed class ButtonHoverHandler
    {
        public SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

        public SlideMenu menuRow;

        public ButtonHoverHandler(SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered, SlideMenu menuRow)
        {
            this.buttonHovered = buttonHovered;
            this.menuRow = menuRow;
        }

        internal void Invoke(CrossPlatformUI.MouseArgs args)
        {
            this.buttonHovered.OnNext(this.menuRow.MenuKind);
        }
    }

    /// <summary>
    /// Two-argument optimized F# closure that maps a button's index and definition to a UI Content
    /// cell; THighRes is only passed through to imageToButton.
    /// </summary>
    [Serializable]
    internal sealed class SubMenuButtonToContent<THighRes> : OptimizedClosures.FSharpFunc<int, Button, CrossPlatformUI.Content>
    {
        public SubjectBase<MenuButtons> buttonHovered;

        public SubjectBase<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;

        public FSharpFunc<IDisposable, Unit> handleDis;

        public BehaviorSubject<bool> isPro;

        public FSharpFunc<ProButtonParams, Unit> showMarketingPopup;

        public IObservable<THighRes> useHighRes;

        public SlideMenu slideMenu;

        public BehaviorSubject<int> currentValueIndex;

        public BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue;

        /// <summary>
        /// When false, no button in the row gets a pro overlay, even if it has ProParams.
        /// </summary>
        public bool menuHasProButtons;

        public FSharpRef<MenuPositionMode> menuPosModeVar;

        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid;

        public Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid;

        public CrossPlatformUI.Container translatingButtonsGrid;

        public SlideMenu menuRow;

        /// <summary>
        /// Back buttons are rendered and given tooltips but get no click, press or hover
        /// subscriptions.
        /// </summary>
        public bool isBack;

        internal SubMenuButtonToContent(SubjectBase<MenuButtons> buttonHovered, SubjectBase<MenuButtons> buttonPressed, FSharpFunc<System.IDisposable, Unit> handleDis, BehaviorSubject<bool> isPro, FSharpFunc<ProButtonParams, Unit> showMarketingPopup, IObservable<THighRes> useHighRes, SlideMenu slideMenu, BehaviorSubject<int> currentValueIndex, BehaviorSubject<FSharpOption<int>> showProToolMarketingIndexValue, bool menuHasProButtons, FSharpRef<MenuPositionMode> menuPosModeVar, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightMenuGrid, Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftMenuGrid, CrossPlatformUI.Container translatingButtonsGrid, SlideMenu menuRow, bool isBack)
        {
            this.buttonHovered = buttonHovered;
            this.buttonPressed = buttonPressed;
            this.handleDis = handleDis;
            this.isPro = isPro;
            this.showMarketingPopup = showMarketingPopup;
            this.useHighRes = useHighRes;
            this.slideMenu = slideMenu;
            this.currentValueIndex = currentValueIndex;
            this.showProToolMarketingIndexValue = showProToolMarketingIndexValue;
            this.menuHasProButtons = menuHasProButtons;
            this.menuPosModeVar = menuPosModeVar;
            this.rightMenuGrid = rightMenuGrid;
            this.leftMenuGrid = leftMenuGrid;
            this.translatingButtonsGrid = translatingButtonsGrid;
            this.menuRow = menuRow;
            this.isBack = isBack;
        }

        /// <summary>
        /// Builds one button cell. Rendering comes first, then the tooltip, and mouse handlers are
        /// attached last, after an early return for back buttons. Each subscription is handed to
        /// handleDis, which takes the IDisposable, and its owner decides when it ends.
        /// </summary>
        public override CrossPlatformUI.Content Invoke(int i, Button button)
        {
            ButtonRenderInfo renderInfo = button.RenderInfo;
            // Built for every button, but used only when the pro overlay below is created.
            IObservable<bool> showLock = ObservableModule.map<bool, bool>(new ProButtonLockedFilter(button), this.isPro);
            FSharpOption<Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>> proOverlay;
            // An overlay needs bitmap states, so Custom-rendered buttons get none even in a menu
            // with pro buttons.
            if (this.menuHasProButtons)
            {
                if (renderInfo is ButtonRenderInfo.Custom)
                {
                    proOverlay = null;
                }
                else
                {
                    ButtonRenderInfo.ButtonBitmaps bitmaps = (ButtonRenderInfo.ButtonBitmaps)renderInfo;
                    FSharpOption<Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>> menuButtonStates = bitmaps._menuButtonStates;
                    // Reads the option's Value directly, so a ButtonBitmaps button reaching this
                    // point must carry menu button states.
                    Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage> menuStates = menuButtonStates.Value;
                    CrossPlatformUI.BitmapImage overlayImage = menuStates.Item1;
                    // A fresh subject starting at false, created per button and not kept anywhere
                    // else in this class.
                    IObservable<bool> showingProMarketing = new BehaviorSubject<bool>(false);
                    // The overlay tuple reuses the normal-state bitmap and fixes a near-black
                    // colour and the value 2.0, with showLock controlling when the lock is
                    // visible.
                    proOverlay = new FSharpOption<Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>>(new Tuple<CrossPlatformUI.BitmapImage, IObservable<bool>, IObservable<bool>, CrossPlatformUI.Color, double>(overlayImage, showingProMarketing, showLock, UIUtilsCrossPlatform.UIColors.nearBlack, 2.0));
                }
            }
            else
            {
                proOverlay = null;
            }
            CrossPlatformUI.Container container = CrossPlatformUI.createNewContainer();
            container.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
            container.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
            // Every cell is a fixed 30 by 30 square aligned top-left, placed in a row by its left
            // margin.
            container.width.OnNext(FSharpOption<double>.Some(30.0));
            container.height.OnNext(FSharpOption<double>.Some(30.0));
            // Left margin grows with the index: i = 0 gives 0, and i = 3 gives 90, so cells sit
            // side by side without overlapping.
            container.margin.OnNext(new Tuple<double, double, double, double>((double)i * 30.0, 0.0, 0.0, 0.0));
            container.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));
            // Starts empty, and the renderer fills it with the cell's children.
            BehaviorSubject<CrossPlatformUI.Content[]> subject = new BehaviorSubject<CrossPlatformUI.Content[]>(new CrossPlatformUI.Content[0]);
            CrossPlatformUI.Container imageContainer;
            if (renderInfo is ButtonRenderInfo.Custom)
            {
                ButtonRenderInfo.Custom custom = (ButtonRenderInfo.Custom)renderInfo;
                // A Custom renderer draws into the container itself and receives the container,
                // the child subject and true.
                custom.item.Invoke(new Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, bool>(container, subject, true));
            }
            else
            {
                ButtonRenderInfo.ButtonBitmaps bitmaps = (ButtonRenderInfo.ButtonBitmaps)renderInfo;
                FSharpOption<Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>> menuButtonStates = bitmaps._menuButtonStates;
                Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage> menuStates = menuButtonStates.Value;
                CrossPlatformUI.BitmapImage normalImage = menuStates.Item1;
                CrossPlatformUI.BitmapImage hoverImage = menuStates.Item2;
                CrossPlatformUI.BitmapImage clickImage = menuStates.Item3;
                // Items 1 to 4 of the state tuple are used in order as normal, hover, click and
                // selected images.
                CrossPlatformUI.BitmapImage selectedImage = menuStates.Item4;
                FSharpOption<object> valueOption = button.ValueOption;
                OptionObjectEqualityPredicate equalityPredicate = new OptionObjectEqualityPredicate(valueOption);
                BehaviorSubject<FSharpOption<object>> valueSubject = this.menuRow.ValueSubject;
                // The selected flag is the row's ValueSubject mapped through the equality
                // predicate. Its notifications are marshalled to the SynchronizationContext
                // current on the thread building this cell.
                imageContainer = UIUtilsCrossPlatform.imageToButton<THighRes>(normalImage, hoverImage, clickImage, selectedImage, proOverlay, ObservableModule.map<FSharpOption<object>, bool>(equalityPredicate, Observable.ObserveOn<FSharpOption<object>>(valueSubject, SynchronizationContext.Current)), null, this.handleDis, this.useHighRes, container, subject);
            }
            FSharpOption<IObservable<Tuple<string, FSharpOption<string>>>> subMenuStream = button.SubMenuStream;
            IObservable<Tuple<string, FSharpOption<string>>> tooltipSource;
            // A sub-menu stream, when present (Some, non-null), replaces the button's plain
            // tooltip stream.
            if (subMenuStream != null)
            {
                tooltipSource = subMenuStream.Value;
            }
            else
            {
                tooltipSource = button.TooltipStream;
            }
            CrossPlatformUI.Content tooltipElement = ToolbarButtonUtilsCrossPlatform.createTooltipElement(tooltipSource);
            // The same source stream is stored beside the element built from it, so the
            // container's tooltip keeps both.
            Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltip = new Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>(tooltipSource, tooltipElement);
            container.tooltip.OnNext(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>.Some(tooltip));
            if (this.isBack)
            {
                CrossPlatformUI.Content content = CrossPlatformUI.Content.NewGrid(container, subject);
                return content;
            }
            // Mouse-up, not mouse-down, triggers the click logic. The handler captures i and
            // button per cell, so each cell reports its own index.
            this.handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseUp, new Action<CrossPlatformUI.MouseArgs>(new ButtonClickHandler(this.buttonPressed, this.isPro, this.showMarketingPopup, this.slideMenu, this.currentValueIndex, this.showProToolMarketingIndexValue, this.menuPosModeVar, this.rightMenuGrid, this.leftMenuGrid, this.translatingButtonsGrid, this.menuRow, i, button).Invoke)));
            this.handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseDown, new Action<CrossPlatformUI.MouseArgs>(new ButtonPressHandler(this.buttonPressed, this.menuRow).Invoke)));
            this.handleDis.Invoke(ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>(container.mouseEnter, new Action<CrossPlatformUI.MouseArgs>(new ButtonHoverHandler(this.buttonHovered, this.menuRow).Invoke)));
            CrossPlatformUI.Content result = CrossPlatformUI.Content.NewGrid(container, subject);
            return result;
        }
    }

    /// <summary>
    /// Maps a "hidden" flag onto the container's visible subject: true hides the toolbar buttons
    /// and false shows them.
    /// </summary>
    [Serializable]
    internal sealed class ApplyMenuVisibility : FSharpFunc<bool, Unit>
    {
        public CrossPlatformUI.Container toolBarButtonGrid;

        internal ApplyMenuVisibility(CrossPlatformUI.Container toolBarButtonGrid)
        {
            this.toolBarButtonGrid = toolBarButtonGrid;
        }

        public override Unit Invoke(bool hidden)
        {
            this.toolBarButtonGrid.visible.OnNext(!hidden);
            return null;
        }
    }

    /// <summary>
    /// Finds the button whose value equals a given tag.
    /// </summary>
    [Serializable]
    internal sealed class ButtonTagMatcher : FSharpFunc<Button, bool>
    {
        public object TagValue;

        internal ButtonTagMatcher(object tagValue)
        {
            this.TagValue = tagValue;
        }

        /// <summary>
        /// Buttons without a value never match. Otherwise F# generic equality compares the
        /// unwrapped value with the tag, so a boxed 5 matches another boxed 5.
        /// </summary>
        public override bool Invoke(Button b)
        {
            FSharpOption<object> valueOption = b.ValueOption;
            if (Operators.IsNull(valueOption))
            {
                return false;
            }
            return LanguagePrimitives.GenericEquality<object>(valueOption.Value, this.TagValue);
        }
    }

    [Serializable]
    internal sealed partial class ButtonFilter : FSharpFunc<Button, bool>
    {
        /// <summary>
        /// Button to look for; Invoke tests other buttons against it.
        /// </summary>
        public Button target;

        internal ButtonFilter(Button target)
        {
            this.target = target;
        }

        /// <summary>
        /// Uses F# generic equality rather than a plain reference check, so the result depends on
        /// how Button defines equality.
        /// </summary>
        public override bool Invoke(Button b)
        {
            return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<Button>(b, this.target);
        }
    }

    /// <summary>
    /// Moves a menu grid vertically by setting its top margin.
    /// </summary>
    [Serializable]
    internal sealed class MenuVerticalOffsetSetter : FSharpFunc<double, Unit>
    {
        public CrossPlatformUI.Container menuGrid;

        internal MenuVerticalOffsetSetter(CrossPlatformUI.Container menuGrid)
        {
            this.menuGrid = menuGrid;
        }

        public override Unit Invoke(double vertOffset)
        {
            // Replaces the whole margin, so the left, right and bottom sides are reset to 0. For
            // example, an offset of 12.5 gives (0, 12.5, 0, 0).
            this.menuGrid.margin.OnNext(new Tuple<double, double, double, double>(0.0, vertOffset, 0.0, 0.0));
            return null;
        }
    }

    [Serializable]
    internal sealed partial class MenuGridHolder : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// The container this closure keeps for its Invoke to act on.
        /// </summary>
        public CrossPlatformUI.Container menuGrid;

        internal MenuGridHolder(CrossPlatformUI.Container menuGrid)
        {
            this.menuGrid = menuGrid;
        }
    }
}
