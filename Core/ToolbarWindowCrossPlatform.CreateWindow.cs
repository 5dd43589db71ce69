using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using static ToolbarButtonUtilsCrossPlatform;
using SideWindow = SideWindows.SideWindow;

public static partial class ToolbarWindowCrossPlatform
{
    /// <summary>
    /// Builds the toolbar window from its layout and runs the toolbar's setup once. Returns the
    /// window content, to be rendered by the platform side, and the function the tray icon calls
    /// on a click to bring the toolbar and the ink back.
    /// </summary>
    public static Tuple<Content, FSharpFunc<Unit, Unit>> createWindow<Key>(CreateWindowParams<Key> winPars)
    {
        ViewModel.ToolsViewModel toolsViewModel = winPars.toolsViewModel;
        Layout layout = CrossPlatformUI.loadLayout("ToolbarWindow.xaml");
        Content.Window root = (Content.Window)layout.root;
        Container toolBarWindowContainer = root.Item1;
        Window layoutWindow = root.Item3;
        BehaviorSubject<double> uiScale = new BehaviorSubject<double>(winPars.initialWindowScaleHint);
        Window toolBarWindow = new Window(new Subject<Unit>(), new BehaviorSubject<TopMostMode>(TopMostMode.NotTopMost), new BehaviorSubject<bool>(false),
            new BehaviorSubject<double>(0.0), new BehaviorSubject<double>(0.0), layoutWindow.width, layoutWindow.height,
            layoutWindow.minWidth, layoutWindow.minHeight, uiScale, new BehaviorSubject<double>(winPars.initialWindowScaleHint),
            new BehaviorSubject<FSharpOption<Rectangle>>(null), new Subject<Unit>(), new Subject<Unit>(), new Subject<Unit>(),
            new Subject<FSharpFunc<Unit, Unit>>(), new BehaviorSubject<bool>(false), new BehaviorSubject<bool>(true),
            new BehaviorSubject<Tuple<int, int, int, int>>(new Tuple<int, int, int, int>(0, 0, 0, 0)), new Subject<Unit>(), new Subject<Unit>(), new Subject<Unit>(),
            new BehaviorSubject<double>(1.0), new BehaviorSubject<string>(""), new Subject<Unit>());
        Content windowContent = Content.NewWindow(toolBarWindowContainer, root.Item2, toolBarWindow);
        ToolbarContent toolbarContent = new ToolbarContent(layout.getContainer.Invoke("rootGrid"), layout.getChildren.Invoke("rootGrid"));

        Images.ImageCache images = new Images.ImageCache(winPars.imageFormatConverter);
        BehaviorSubject<bool> isDocked = new BehaviorSubject<bool>(false);
        // The toolbar shows while the view model wants it visible; hidden ink only rolls it up.
        IObservable<bool> isWindowVisible = toolsViewModel.Visible;
        // Raises the toolbar above the topmost ink windows, whatever DelayedShowHandler is handed;
        // a hidden toolbar stays hidden.
        FSharpFunc<bool, Unit> raiseToolbar = new DelayedShowHandler(toolBarWindow);
        FSharpFunc<Unit, Unit> makeTopMost = FuncConvert.FromAction<Unit>(_ => raiseToolbar.Invoke(true));
        FSharpFunc<Unit, Unit> hideToolbar = new DockClickResetHandler(toolsViewModel, Operators.Ref<int>(0));
        FSharpRef<FSharpList<IDisposable>> disposables = Operators.Ref<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
        FSharpFunc<IDisposable, Unit> handleDis = new CollectButtonDisposable(disposables);
        Subject<MenuButtons> buttonPressed = new Subject<MenuButtons>();
        Subject<MenuButtons> buttonHovered = new Subject<MenuButtons>();
        // Mouse-ups outside the toolbar window. No cross-platform source exists for them (the
        // platform's global mouse hook is not handed to createWindow), so nothing feeds it here.
        Subject<Unit> mouseUpExt = new Subject<Unit>();

        ToolbarState<Key> state = new ToolbarState<Key>(winPars, images, isDocked, toolsViewModel, isWindowVisible, toolBarWindowContainer, toolBarWindow,
            layout.getContent, layout.getContainer, layout.getChildren, toolbarContent, makeTopMost, mouseUpExt, hideToolbar, disposables, handleDis, buttonPressed, buttonHovered);
        state.Invoke(null);

        FSharpFunc<Unit, Unit> notifyIconClick = new ToolbarOpenHandler(toolsViewModel, toolBarWindow, makeTopMost, buttonPressed);
        return new Tuple<Content, FSharpFunc<Unit, Unit>>(windowContent, new NotifyIconClickHandler(notifyIconClick));
    }

    /// <summary>
    /// Opens a side window beside the toolbar. The OtherButton press closes the side window open
    /// before (HidePreviousWindow) and the side menu; then the window is reset with arg (None, or
    /// Some true for the upgrade window's forced view), its width placed, and it is shown.
    /// </summary>
    internal static void showSideWindow(FSharpFunc<string, Container> getContainer, Subject<MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, FSharpRef<FSharpOption<SideWindow>> previousWindow, SideWindow window, FSharpOption<object> arg)
    {
        buttonPressed.OnNext(MenuButtons.OtherButton);
        window.Reset(arg);
        sideWindowWidth.OnNext(window.GetWidth());
        getContainer.Invoke("windowContainer").visible.OnNext(true);
        previousWindow.contents = FSharpOption<SideWindow>.Some(window);
    }

    [Serializable]
    internal sealed class SideWindowOpenHandler : OptimizedClosures.FSharpFunc<SideWindow, FSharpOption<object>, Unit>
    {
        public Subject<MenuButtons> buttonPressed;
        public FSharpFunc<string, Container> getContainer;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindow>> previousWindow;

        internal SideWindowOpenHandler(Subject<MenuButtons> buttonPressed, FSharpFunc<string, Container> getContainer, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, FSharpRef<FSharpOption<SideWindow>> previousWindow)
        {
            this.buttonPressed = buttonPressed;
            this.getContainer = getContainer;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
        }

        public override Unit Invoke(SideWindow window, FSharpOption<object> arg)
        {
            showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, window, arg);
            return null;
        }
    }

    /// <summary>
    /// The text block of the named text-block content; any other content fails the match.
    /// </summary>
    internal static TextBlock GetTextBlock(FSharpFunc<string, Content> getContent, string str)
    {
        Content content = getContent.Invoke(str);
        if (content.IsTextBlock)
        {
            return ((Content.TextBlock)content).Item2;
        }
        throw new MatchFailureException("ToolbarWindowCrossPlatform.fs", 0, 0);
    }

    [Serializable]
    internal sealed class ContentLookup : FSharpFunc<string, FSharpFunc<BitmapImage, Unit>>
    {
        public FSharpFunc<string, Content> getContent;

        internal ContentLookup(FSharpFunc<string, Content> getContent)
        {
            this.getContent = getContent;
        }

        public override FSharpFunc<BitmapImage, Unit> Invoke(string str)
        {
            return GetImageContentSetter(getContent, str);
        }
    }

    [Serializable]
    internal sealed class LanguageTextHandler : FSharpFunc<string, FSharpFunc<string, Unit>>
    {
        public FSharpFunc<string, Content> getContent;

        internal LanguageTextHandler(FSharpFunc<string, Content> getContent)
        {
            this.getContent = getContent;
        }

        public override FSharpFunc<string, Unit> Invoke(string str)
        {
            return GetTextBlockTextSetter(getContent, str);
        }
    }

    [Serializable]
    internal sealed class TextBlockLookup : FSharpFunc<string, TextBlock>
    {
        public FSharpFunc<string, Content> getContent;

        internal TextBlockLookup(FSharpFunc<string, Content> getContent)
        {
            this.getContent = getContent;
        }

        public override TextBlock Invoke(string str)
        {
            return GetTextBlock(getContent, str);
        }
    }

    /// <summary>
    /// When the toolbar window closes, the toolbar is hidden if the condition holds.
    /// </summary>
    [Serializable]
    internal sealed class ToolbarClosedHandler : FSharpFunc<Unit, Unit>
    {
        public FSharpFunc<Unit, bool> condition;
        public FSharpFunc<Unit, Unit> hideToolbar;

        internal ToolbarClosedHandler(FSharpFunc<Unit, bool> condition, FSharpFunc<Unit, Unit> hideToolbar)
        {
            this.condition = condition;
            this.hideToolbar = hideToolbar;
        }

        public override Unit Invoke(Unit unitVar)
        {
            if (condition.Invoke(null))
            {
                return hideToolbar.Invoke(null);
            }
            return null;
        }
    }

    [Serializable]
    internal sealed class ToolbarHideCondition : FSharpFunc<Unit, bool>
    {
        internal ToolbarHideCondition()
        {
        }

        public override bool Invoke(Unit unitVar)
        {
            return true;
        }
    }

    /// <summary>
    /// Shows the named debug border only when the debug text blocks are asked for.
    /// </summary>
    [Serializable]
    internal sealed class ContainerDebugHandler<Key> : FSharpFunc<string, Unit>
    {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getContainer;

        internal ContainerDebugHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer)
        {
            this.winPars = winPars;
            this.getContainer = getContainer;
        }

        public override Unit Invoke(string name)
        {
            getContainer.Invoke(name).visible.OnNext(winPars.debugTextBlockVisible);
            return null;
        }
    }
}
