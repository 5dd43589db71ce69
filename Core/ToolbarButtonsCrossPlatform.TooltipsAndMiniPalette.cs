using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static ViewModel;
using TooltipText = System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>;
using Tooltip = System.Tuple<System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>, CrossPlatformUI.Content>;
using PaletteEntry = System.Tuple<ViewModel.Color, System.Tuple<System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>, CrossPlatformUI.Content>, System.Reactive.Subjects.Subject<Microsoft.FSharp.Core.Unit>>;

public static partial class ToolbarButtonsCrossPlatform
{
    internal sealed partial class IdentityFunction<T> : FSharpFunc<T, T>
    {
        internal IdentityFunction()
        {
        }

        public override T Invoke(T x)
        {
            return x;
        }
    }

    /* Creates the observable tooltip text of a button from its descriptions and its hotkey */
    internal sealed class HotkeyTooltipSource<Key> : OptimizedClosures.FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, TooltipText>
    {
        public ToolsViewModel toolsViewModel;
        public SettingsViewModel<Key> settingsViewModel;
        public FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr;

        internal HotkeyTooltipSource(ToolsViewModel toolsViewModel,
                                     SettingsViewModel<Key> settingsViewModel,
                                     FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr)
        {
            this.toolsViewModel = toolsViewModel;
            this.settingsViewModel = settingsViewModel;
            this.hotKeyToStr = hotKeyToStr;
        }

        public override TooltipText Invoke(FSharpList<Tuple<Lang, string>> str,
                                           FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> hotkey)
        {
            // The fields captured at construction are passed on with both arguments in one call.
            // This two argument form lets F# callers supply the text and the hotkey together
            // instead of going through a curried chain.
            return ToolbarButtonUtilsCrossPlatform.createTooltipObv<Key>(toolsViewModel, settingsViewModel, hotKeyToStr, str, hotkey);
        }
    }

    internal sealed class ButtonListFilter : FSharpFunc<FSharpOption<ToolbarButtonUtilsCrossPlatform.Button>, FSharpOption<ToolbarButtonUtilsCrossPlatform.Button>>
    {
        internal ButtonListFilter()
        {
        }

        public override FSharpOption<ToolbarButtonUtilsCrossPlatform.Button> Invoke(FSharpOption<ToolbarButtonUtilsCrossPlatform.Button> x)
        {
            // The option is returned unchanged, so every button option passes through as given.
            return x;
        }
    }

    internal sealed class BrushModeMatcher : FSharpFunc<BrushMode, bool>
    {
        internal BrushModeMatcher()
        {
        }

        public override bool Invoke(BrushMode brushMode)
        {
            return brushMode.Tag == BrushMode.Tags.Eraser;
        }
    }

    /* Changes the brush mode to the eraser */
    internal sealed class SetEraserBrushAction : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal SetEraserBrushAction(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Eraser);
            // null is how F# represents the unit value in .NET, so this is the ordinary unit
            // return.
            return null;
        }
    }

    internal sealed class UndoClickHandler : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> subject;

        internal UndoClickHandler(Subject<Unit> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(Unit arg)
        {
            // The argument is forwarded as received, so undo subscribers get one unit value per
            // click.
            subject.OnNext(arg);
            return null;
        }
    }

    internal sealed class ClearClickHandler : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> subject;

        internal ClearClickHandler(Subject<Unit> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(Unit arg)
        {
            subject.OnNext(arg);
            return null;
        }
    }

    internal sealed class CameraActiveFilter : FSharpFunc<BrushMode, bool>
    {
        internal CameraActiveFilter()
        {
        }

        public override bool Invoke(BrushMode brushMode)
        {
            return brushMode.Tag == BrushMode.Tags.Screenshot;
        }
    }

    /* Tells the tools view model that a screenshot should be taken */
    internal sealed class CameraToggleOnClick : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal CameraToggleOnClick(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // null is the unit value, so this signals one screenshot request with no payload.
            toolsViewModel.TakeScreenshotClicked.OnNext(null);
            return null;
        }
    }

    /* Pairs a tooltip text with the element that displays it */
    internal sealed class TooltipElementPairing : FSharpFunc<TooltipText, Tooltip>
    {
        internal TooltipElementPairing()
        {
        }

        public override Tooltip Invoke(TooltipText text)
        {
            // The element is built from the same observable that is stored beside it, so the shown
            // tooltip follows the text as it changes.
            return new Tooltip(text, ToolbarButtonUtilsCrossPlatform.createTooltipElement(text));
        }
    }

    /* When the mouse is pushed down and it is not a side menu, emit an "other button" so the menu knows
     * that a non menu button was pushed. Then we emit a stream element
     * of click so that the tools view model knows what the color to change to is */
    internal sealed class SideMenuButtonHandler
    {
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public bool isSideMenu;
        public Subject<Unit> click;

        public SideMenuButtonHandler(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, bool isSideMenu, Subject<Unit> click)
        {
            this.buttonPressed = buttonPressed;
            this.isSideMenu = isSideMenu;
            this.click = click;
        }

        internal void Invoke(CrossPlatformUI.MouseArgs args)
        {
            // Side menu blocks do not report OtherButton, so only toolbar blocks tell the menu
            // that a non menu button was pressed.
            if (!isSideMenu)
            {
                buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
            }
            // The click is sent after OtherButton, so subscribers to buttonPressed see the press
            // before the tools view model reacts to the colour.
            click.OnNext(null);
        }
    }

    /* When the mouse enters with the left button down, emit a stream element of click so that the tools view model knows what the color to change to is */
    internal sealed class LeftClickHandler
    {
        public Subject<Unit> click;

        public LeftClickHandler(Subject<Unit> click)
        {
            this.click = click;
        }

        internal void Invoke(CrossPlatformUI.MouseArgs e)
        {
            // Entering a block only counts as a click while the left button is held, so dragging
            // across the blocks picks each colour passed over and plain hovering does nothing.
            if (e.leftButtonDown)
            {
                click.OnNext(null);
            }
        }
    }

    /* Creates one color block of the mini color pallet */
    internal sealed class ToolbarButtonBuilder : OptimizedClosures.FSharpFunc<int, PaletteEntry, Unit>
    {
        public FSharpFunc<IDisposable, Unit> handleDis;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public bool isSideMenu;
        public BehaviorSubject<CrossPlatformUI.Content[]> gridChildren;

        internal ToolbarButtonBuilder(FSharpFunc<IDisposable, Unit> handleDis,
                                      Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed,
                                      bool isSideMenu,
                                      BehaviorSubject<CrossPlatformUI.Content[]> gridChildren)
        {
            this.handleDis = handleDis;
            this.buttonPressed = buttonPressed;
            this.isSideMenu = isSideMenu;
            this.gridChildren = gridChildren;
        }

        public override Unit Invoke(int i, PaletteEntry entry)
        {
            ViewModel.Color col = entry.Item1;
            Tooltip tooltip = entry.Item2;
            Subject<Unit> click = entry.Item3;

            CrossPlatformUI.Container block = CrossPlatformUI.createNewContainer();

            /* Make the width and height of the button 15 pixels */
            block.width.OnNext(FSharpOption<double>.Some(15.0));
            // The size matches the 15 pixel offset step below, so neighbouring blocks touch
            // without gaps or overlap.
            block.height.OnNext(FSharpOption<double>.Some(15.0));

            /* Set the displacement, every second block of color goes to the right
             * and every 2 blocks we move down a row */
            double xOffset = (i % 2) == 1 ? 15.0 : 0.0;

            // Each block is 15 pixels square, so its left margin is 0 or 15 by column and its top
            // margin is 15 per finished pair. For i = 0, 1, 2, 3 the offsets are (0, 0), (15, 0),
            // (0, 15) and (15, 15), which gives two columns and two rows.
            block.margin.OnNext(new Tuple<double, double, double, double>(xOffset, 15.0 * (i / 2), 0.0, 0.0));

            // The view model colour is converted to the UI colour type before it is used as the
            // background.
            block.background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(UIUtilsCrossPlatform.vmColToAbsCol(col)));
            block.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
            block.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
            block.tooltip.OnNext(FSharpOption<Tooltip>.Some(tooltip));

            block.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));

            // Both subscriptions go to handleDis so they can be disposed with the toolbar. Nothing
            // here removes them when the grid is cleared.
            handleDis.Invoke(block.mouseDown.Subscribe(new SideMenuButtonHandler(buttonPressed, isSideMenu, click).Invoke));

            handleDis.Invoke(block.mouseEnter.Subscribe(new LeftClickHandler(click).Invoke));

            /* Add our newly created element to our child components */
            CrossPlatformUI.addChild(gridChildren, CrossPlatformUI.Content.NewRectangle(item: block));
            return null;
        }
    }

    /* Clears the mini color pallet and fills it with a block for each of the given colors */
    internal sealed class MiniPalettePopulator : FSharpFunc<Tuple<ViewModel.Color, ViewModel.Color, ViewModel.Color, ViewModel.Color>, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public FSharpFunc<IDisposable, Unit> handleDis;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public bool isSideMenu;
        public BehaviorSubject<CrossPlatformUI.Content[]> gridChildren;
        public Tooltip[] tooltips;

        internal MiniPalettePopulator(ToolsViewModel toolsViewModel,
                                      FSharpFunc<IDisposable, Unit> handleDis,
                                      Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed,
                                      bool isSideMenu,
                                      BehaviorSubject<CrossPlatformUI.Content[]> gridChildren,
                                      Tooltip[] tooltips)
        {
            this.toolsViewModel = toolsViewModel;
            this.handleDis = handleDis;
            this.buttonPressed = buttonPressed;
            this.isSideMenu = isSideMenu;
            this.gridChildren = gridChildren;
            this.tooltips = tooltips;
        }

        /// <summary>
        /// Exactly four colours are expected, one per block. The tooltips array must hold at least
        /// four entries, or building the entries throws on the missing index.
        /// </summary>
        public override Unit Invoke(Tuple<ViewModel.Color, ViewModel.Color, ViewModel.Color, ViewModel.Color> colors)
        {
            // The grid is emptied first because addChild appends. Without this, every new set of
            // colours would pile another four blocks on top of the old ones.
            gridChildren.OnNext(new CrossPlatformUI.Content[0]);

            /* Pair each color with its tooltip and the stream that tells the tools view model it was clicked */
            PaletteEntry[] entries =
            {
                new PaletteEntry(colors.Item1, tooltips[0], toolsViewModel.MiniColorPallet1Clicked),
                new PaletteEntry(colors.Item2, tooltips[1], toolsViewModel.MiniColorPallet2Clicked),
                new PaletteEntry(colors.Item3, tooltips[2], toolsViewModel.MiniColorPallet3Clicked),
                new PaletteEntry(colors.Item4, tooltips[3], toolsViewModel.MiniColorPallet4Clicked)
            };

            // One builder serves all four blocks, so they share the same grid, side menu flag and
            // buttonPressed stream.
            ToolbarButtonBuilder makeButton = new ToolbarButtonBuilder(handleDis, buttonPressed, isSideMenu, gridChildren);
            // The index alone decides where a block sits. Colours 1 and 2 form the top row and
            // colours 3 and 4 the row below, so reordering the entries moves the blocks.
            for (int i = 0; i < entries.Length; i++)
            {
                makeButton.Invoke(i, entries[i]);
            }
            return null;
        }
    }

#if false // set-A twin of MenuCustomRenderer<Key> (ToolbarButtonsCrossPlatform.ClickHandlersAndColorMenus.cs), which has the body; left out of the build
    internal sealed partial class CustomMenuRenderer<Key> : FSharpFunc<Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, bool>, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public SettingsViewModel<Key> settingsViewModel;
        public FSharpFunc<IDisposable, Unit> handleDis;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        /// <summary>
        /// This is the curried form of the tooltip builder. It takes the descriptions first and
        /// then the optional hotkey.
        /// </summary>
        public FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpFunc<FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, TooltipText>> createTooltipObv;

        internal CustomMenuRenderer(ToolsViewModel toolsViewModel,
                                    SettingsViewModel<Key> settingsViewModel,
                                    FSharpFunc<IDisposable, Unit> handleDis,
                                    Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed,
                                    FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpFunc<FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, TooltipText>> createTooltipObv)
        {
            this.toolsViewModel = toolsViewModel;
            this.settingsViewModel = settingsViewModel;
            this.handleDis = handleDis;
            this.buttonPressed = buttonPressed;
            this.createTooltipObv = createTooltipObv;
        }
    }
#endif
}
