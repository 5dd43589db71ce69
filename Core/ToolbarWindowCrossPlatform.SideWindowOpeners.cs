using System;
using System.Reactive.Subjects;
using System.Threading;
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

public static partial class ToolbarWindowCrossPlatform
{
    internal sealed partial class AttachSideWindowsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Keeps the four side windows as Lazy values, so none of them is built when this closure
        /// is created.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal AttachSideWindowsClosure(Microsoft.FSharp.Core.FSharpFunc<string, BehaviorSubject<CrossPlatformUI.Content[]>> getChildren, System.Lazy<SideWindows.SideWindow> settingsWindowController, System.Lazy<SideWindows.SideWindow> helpWindow, System.Lazy<SideWindows.SideWindow> upgradeWindow, System.Lazy<SideWindows.SideWindow> aboutWindow) 
        {
            this.getChildren = getChildren;
            this.settingsWindowController = settingsWindowController;
            this.helpWindow = helpWindow;
            this.upgradeWindow = upgradeWindow;
            this.aboutWindow = aboutWindow;
        }
        /// <summary>
        /// Returns a cold async: nothing sleeps or attaches until the caller starts it. Each start
        /// begins its own 1000 ms wait.
        /// </summary>
        public override Microsoft.FSharp.Control.FSharpAsync<Microsoft.FSharp.Core.Unit> Invoke(Microsoft.FSharp.Core.Unit unitVar) 
        {
            // Captured on the invoking thread, before the sleep, so the continuation gets the
            // caller's context and not the thread the timer resumes on. This is null when invoked
            // from a thread with no synchronization context.
            var context = SynchronizationContext.Current;
            var sleep = FSharpAsync.Sleep(1000);
            FSharpFunc<Unit, FSharpAsync<Unit>> continuation = new AttachSideWindowsOnContext(getChildren, settingsWindowController, helpWindow, upgradeWindow, aboutWindow, context);
            // Binds the sleep to the continuation, so the side windows are attached only after the
            // 1000 ms delay has elapsed.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindStep(sleep, continuation));
        }
    }
    
    /// <summary>
    /// Closes whichever side window is recorded in previousWindow, then hides the shared
    /// "windowContainer".
    /// </summary>
    internal sealed class SideWindowCloser : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SideWindowCloser(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow) 
        {
            this.getContainer = getContainer;
            this.previousWindow = previousWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // A null contents value is the empty option, which means no window is open. In that
            // case only the container is hidden.
            var previous = previousWindow.contents;
            if (previous != null)
            {
                var window = previous.Value;
                // The open window is closed before its container is hidden, so the close happens
                // while the container is still visible.
                window.Close();
            }
            
            // Looked up by name on every call rather than held, so the container present at close
            // time is the one hidden.
            getContainer.Invoke("windowContainer").visible.OnNext(false);
            return null;
        }
    }
    
    /// <summary>
    /// A menu-button handler that discards every value it receives.
    /// </summary>
    internal sealed class IgnoreMenuButton : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
    {
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal IgnoreMenuButton() {}
        public override Microsoft.FSharp.Core.Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button) 
        {
            return null;
        }
    }
    
#if false // repeat of ButtonStateColorUpdater (ToolbarWindowCrossPlatform.SideWindowStartupAndSideMenu.cs), left out of the build
    /// <summary>
    /// Repaints one menu item from its button state. The background is set on the grid and the
    /// foreground on the label text block.
    /// </summary>
    internal sealed class ButtonStateColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    {
        public BehaviorSubject<Content[]> gridChildren;
        public Container grid;
        public Color forNorm;
        public Color forHover;
        public Color forDown;
        public Color backNorm;
        public Color backHover;
        public Color backDown;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal ButtonStateColorUpdater(BehaviorSubject<CrossPlatformUI.Content[]> gridChildren, CrossPlatformUI.Container grid, CrossPlatformUI.Color forNorm, CrossPlatformUI.Color forHover, CrossPlatformUI.Color forDown, CrossPlatformUI.Color backNorm, CrossPlatformUI.Color backHover, CrossPlatformUI.Color backDown) 
        {
            this.gridChildren = gridChildren;
            this.grid = grid;
            this.forNorm = forNorm;
            this.forHover = forHover;
            this.forDown = forDown;
            this.backNorm = backNorm;
            this.backHover = backHover;
            this.backDown = backDown;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(UIUtilsCrossPlatform.ButtonState state) 
        {
            // Default maps to the normal colours and hover to the hover colours. Any other state
            // falls through to the pressed colours, including states added later.
            grid.background.OnNext(Microsoft.FSharp.Core.FSharpOption<CrossPlatformUI.Color>.Some((state.IsNormal ? backNorm : (state.IsHover ? backHover : (backDown)))));
            Color foreColor = default(Color);
            foreColor = (state.IsNormal ? forNorm : (state.IsHover ? forHover : (forDown)));
            // Reads the children's current value on every state change, not a copy taken at setup.
            // An empty array throws IndexOutOfRangeException here.
            var firstChild = gridChildren.Value[0];
            if (firstChild.IsTextBlock)
            {
                var textBlockCase = (Content.TextBlock)firstChild;
                var textBlock = textBlockCase.Item2;
                textBlock.color.OnNext(foreColor);
                return null;
            }
            
            // Reached whenever the first child is not a text block. The label must stay the first
            // child for colour updates to work.
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 1553, 22);
        }
    }
#endif
    
#if false // repeat of GridWidthUpdater (ToolbarWindowCrossPlatform.SideWindowStartupAndSideMenu.cs), left out of the build
    /// <summary>
    /// Keeps the item's grid as wide as its label plus the label container's horizontal margins.
    /// </summary>
    internal sealed class GridWidthUpdater : FSharpFunc<Tuple<double, double>, Unit>
    {
        public Container grid;
        public double right;
        public double left;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal GridWidthUpdater(CrossPlatformUI.Container grid, double right, double left) 
        {
            this.grid = grid;
            this.right = right;
            this.left = left;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Tuple<double, double> tupledArg) 
        {
            // Only the first component of the expected size is used, so height changes are
            // ignored. For example, a label width of 80 with left 10 and right 12 gives a grid
            // width of 102.
            var width = tupledArg.Item1;
            grid.width.OnNext(FSharpOption<double>.Some(width + left + right));
            return null;
        }
    }
#endif
    
    /// <summary>
    /// The mouse-up action for one menu item: it runs the item's action and then hides the side
    /// menu.
    /// </summary>
    [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
    [System.Serializable]
    internal sealed class MouseUpHandler
    {
        public BehaviorSubject<bool> sideMenuVisible;
        public FSharpFunc<Unit, Unit> click;
        public MouseUpHandler(BehaviorSubject<bool> sideMenuVisible, Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit> click)
        {
            this.sideMenuVisible = sideMenuVisible;
            this.click = click;
        }
        
        internal void Invoke(MouseArgs args)
        {
            // The action runs before the menu is hidden. If the action throws, the menu stays
            // visible.
            click.Invoke(null);
            sideMenuVisible.OnNext(false);
        }
    }
    
    /// <summary>
    /// Wires one menu item: state colours, label-driven width, and the click that runs the action
    /// and closes the menu.
    /// </summary>
    internal sealed class SideMenuSetup : FSharpFunc<Tuple<Tuple<Container, BehaviorSubject<Content[]>>, Tuple<Tuple<Color, Color, Color>, Tuple<Color, Color, Color>, FSharpFunc<Unit, Unit>>>, Unit>
    {
        public FSharpRef<FSharpList<IDisposable>> disposables;
        public BehaviorSubject<bool> sideMenuVisible;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal SideMenuSetup(Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Collections.FSharpList<System.IDisposable>> disposables, BehaviorSubject<bool> sideMenuVisible) 
        {
            this.disposables = disposables;
            this.sideMenuVisible = sideMenuVisible;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Tuple<Tuple<Container, BehaviorSubject<Content[]>>, Tuple<Tuple<Color, Color, Color>, Tuple<Color, Color, Color>, FSharpFunc<Unit, Unit>>> tupledArg) 
        {
            var gridParts = tupledArg.Item1;
            var styleParts = tupledArg.Item2;
            var gridChildren = gridParts.Item2;
            var grid = gridParts.Item1;
            // The style tuple is ordered foreground colours, background colours, then the click
            // action.
            var backColors = styleParts.Item2;
            var foreColors = styleParts.Item1;
            var click = styleParts.Item3;
            var foreNorm = foreColors.Item1;
            var foreHover = foreColors.Item2;
            var foreDown = foreColors.Item3;
            var backNorm = backColors.Item1;
            var backHover = backColors.Item2;
            var backDown = backColors.Item3;
            // The same variable is reassigned for each subscription. Only the value it holds at
            // the end is added to the disposables list.
            IDisposable subscription;
            var buttonStates = UIUtilsCrossPlatform.UIElementToButtonsStateObv(grid);
            subscription = UIUtilsCrossPlatform.robustSubscribe<UIUtilsCrossPlatform.ButtonState>(new ButtonStateColorUpdater(gridChildren, grid, foreNorm, foreHover, foreDown, backNorm, backHover, backDown), buttonStates);
            var firstChild = gridChildren.Value[0];
            if (firstChild.IsTextBlock)
            {
                var textBlockCase = (Content.TextBlock)firstChild;
                var textBlock = textBlockCase.Item2;
                var textContainer = textBlockCase.Item1;
                // The margin is read once, at setup. Later changes to the container's margin do
                // not affect the width computed by GridWidthUpdater.
                var margin = textContainer.margin.Value;
                var right = margin.Item3;
                // Item1 is taken as the left margin and Item3 as the right margin. Both are added
                // to the label width.
                var left = margin.Item1;
                subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, double>>(new GridWidthUpdater(grid, right, left), textBlock.expectedSize);
            }
            else
            {
                // Setup requires the item's first child to be a text block. Any other content
                // fails here, after the colour subscription has already been made.
                throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 1561, 18);
            }
            
            // Hiding the menu happens inside MouseUpHandler, after the item's click action has
            // run.
            subscription = grid.mouseUp.Subscribe(new System.Action<MouseArgs>(new MouseUpHandler(sideMenuVisible, click).Invoke));
            // Prepends to a list shared by reference with the caller, so every set-up item adds
            // its entry to the same list.
            disposables.contents = FSharpList<IDisposable>.Cons(subscription, disposables.contents);
            return null;
        }
    }
    
    /// <summary>
    /// Shows the about window through showSideWindow with the shared size, fit and previous-window
    /// state.
    /// </summary>
    internal sealed class OpenAboutWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> aboutWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal OpenAboutWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> aboutWindow) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.aboutWindow = aboutWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // Reading Value builds the about window on its first open and reuses the same instance
            // afterwards. The shared previousWindow ref lets showSideWindow see which panel is
            // currently open.
            ToolbarWindowCrossPlatform.showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, aboutWindow.Value, null);
            return null;
        }
    }
    
    /// <summary>
    /// Opens the about window after a short delay rather than immediately.
    /// </summary>
    internal sealed class DelayedOpenAboutWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> aboutWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DelayedOpenAboutWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> aboutWindow) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.aboutWindow = aboutWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // Defers the open by 20, counted as delayFunc counts it, instead of opening from
            // inside the click. This way MouseUpHandler can finish hiding the menu before the
            // panel appears.
            UIUtilsCrossPlatform.delayFunc(20, new OpenAboutWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, aboutWindow));
            return null;
        }
    }
    
    /// <summary>
    /// Shows the help window through showSideWindow with the shared state.
    /// </summary>
    internal sealed class OpenHelpWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> helpWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal OpenHelpWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> helpWindow) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.helpWindow = helpWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // Builds the help window on first access through Lazy.Value. The previousWindow ref is
            // shared with the other openers and with SideWindowCloser.
            ToolbarWindowCrossPlatform.showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, helpWindow.Value, null);
            return null;
        }
    }
    
    /// <summary>
    /// Opens the help window after a short delay.
    /// </summary>
    internal sealed class DelayedOpenHelpWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> helpWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DelayedOpenHelpWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> helpWindow) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.helpWindow = helpWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // Same deferral as the about item: the help panel opens after a delay of 20 rather
            // than inside the click handler.
            UIUtilsCrossPlatform.delayFunc(20, new OpenHelpWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, helpWindow));
            return null;
        }
    }
    
    /// <summary>
    /// Shows the settings window through showSideWindow with the shared state.
    /// </summary>
    internal sealed class OpenSettingsWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> settingsWindowController;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal OpenSettingsWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> settingsWindowController) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.settingsWindowController = settingsWindowController;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // The settings window is created on first open through Lazy.Value and reused
            // afterwards.
            ToolbarWindowCrossPlatform.showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, settingsWindowController.Value, null);
            return null;
        }
    }
    
    /// <summary>
    /// Opens the settings window after a short delay.
    /// </summary>
    internal sealed class DelayedOpenSettingsWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> settingsWindowController;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DelayedOpenSettingsWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> settingsWindowController) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.settingsWindowController = settingsWindowController;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // Opens the settings panel after a delay of 20, like the other side panels.
            UIUtilsCrossPlatform.delayFunc(20, new OpenSettingsWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, settingsWindowController));
            return null;
        }
    }
    
    /// <summary>
    /// Shows the upgrade window through showSideWindow with the shared state.
    /// </summary>
    internal sealed class OpenUpgradeWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal OpenUpgradeWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> upgradeWindow) 
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.upgradeWindow = upgradeWindow;
        }
        public override Microsoft.FSharp.Core.Unit Invoke(Microsoft.FSharp.Core.Unit unitVar0) 
        {
            // The upgrade window is created on first open through Lazy.Value and reused
            // afterwards.
            ToolbarWindowCrossPlatform.showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, upgradeWindow.Value, null);
            return null;
        }
    }
    
    internal sealed partial class DelayedOpenUpgradeWindow : FSharpFunc<Unit, Unit>
    {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;
        [System.Diagnostics.DebuggerNonUserCodeAttribute]
        internal DelayedOpenUpgradeWindow(Microsoft.FSharp.Core.FSharpFunc<string, CrossPlatformUI.Container> getContainer, System.Reactive.Subjects.Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, Microsoft.FSharp.Core.FSharpRef<Microsoft.FSharp.Core.FSharpOption<SideWindows.SideWindow>> previousWindow, System.Lazy<SideWindows.SideWindow> upgradeWindow) 
        {
            // Holds the same shared state as the other delayed openers, with upgradeWindow as the
            // panel to open.
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.upgradeWindow = upgradeWindow;
        }
    }
}
