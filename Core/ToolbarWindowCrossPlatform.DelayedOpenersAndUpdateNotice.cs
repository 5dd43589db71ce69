using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using static ToolbarButtonUtilsCrossPlatform;
using SideWindows;
using System;
using System.Reactive.Subjects;
using static ToolbarButtonUtilsCrossPlatform.MenuButtons;
using static UIStrings;
using static UIStrings.Strings;
using Color = CrossPlatformUI.Color;
using UIColors = UIUtilsCrossPlatform.UIColors;



public static partial class ToolbarWindowCrossPlatform {

    internal sealed partial class DelayedOpenUpgradeWindow : FSharpFunc<Unit, Unit> {
        public override Unit Invoke(Unit unitVar0) {
            UIUtilsCrossPlatform.delayFunc(20, new OpenUpgradeWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, upgradeWindow));
            // F# represents unit as null, so returning null completes the call.
            return null;
        }
    }

    [Serializable]
    internal sealed class DelayedUpgradeWindowShow : FSharpFunc<Unit, Unit> {
        public FSharpFunc<string, Container> getContainer;
        public Subject<MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindow>> previousWindow;
        public Lazy<SideWindow> upgradeWindow;
        internal DelayedUpgradeWindowShow(FSharpFunc<string, Container> getContainer, Subject<MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, FSharpRef<FSharpOption<SideWindow>> previousWindow, Lazy<SideWindow> upgradeWindow) {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.upgradeWindow = upgradeWindow;
        }
        public override Unit Invoke(Unit unitVar0) {
            // upgradeWindow.Value is read only here, so the lazy panel is built when it is first
            // shown rather than when this closure is created.
            showSideWindow(this.getContainer, this.buttonPressed, this.sideWindowWidth, this.canMenuFitRight,
                  this.previousWindow, this.upgradeWindow.Value, FSharpOption<object>.Some((object)true));
            return null;
        }
    }

    [Serializable]
    internal sealed class DelayedUpgradeWindowOpen : FSharpFunc<Unit, Unit> {
        public FSharpFunc<string, Container> getContainer;
        public Subject<MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        public FSharpRef<FSharpOption<SideWindow>> previousWindow;
        public Lazy<SideWindow> upgradeWindow;
        internal DelayedUpgradeWindowOpen(FSharpFunc<string, Container> getContainer, Subject<MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, FSharpRef<FSharpOption<SideWindow>> previousWindow, Lazy<SideWindow> upgradeWindow) {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.upgradeWindow = upgradeWindow;
        }
        public override Unit Invoke(Unit unitVar0) {
            // Two 20-unit delays run back to back: this one schedules DelayedUpgradeWindowShow,
            // and that one shows the panel. So the panel appears only after both delays have
            // passed.
            UIUtilsCrossPlatform.delayFunc(20, new DelayedUpgradeWindowShow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, upgradeWindow));
            return null;
        }
    }

    [Serializable]
    internal sealed class DelayedHideToolbar : FSharpFunc<Unit, Unit> {
        public FSharpFunc<Unit, Unit> hideToolbar;
        internal DelayedHideToolbar(FSharpFunc<Unit, Unit> hideToolbar) {
            this.hideToolbar = hideToolbar;
        }
        public override Unit Invoke(Unit unitVar0) {
            // hideToolbar runs after the delay, not at the moment this closure is invoked.
            UIUtilsCrossPlatform.delayFunc(20, this.hideToolbar);
            return null;
        }
    }

    [Serializable]
    internal sealed class ShadowLayoutHandler<Key> : FSharpFunc<bool, Unit> {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getContainer;
        internal ShadowLayoutHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer) {
            this.winPars = winPars;
            this.getContainer = getContainer;
        }
        public override Unit Invoke(bool isPro) {
            // Upgrade and activate entries show only when the argument is false and
            // enableUpgradeFlag is set. For example, isPro=false with the flag set gives visible
            // entries 30 high, and isPro=true always gives hidden entries 0 high.
            var showUpgrade = isPro ? false : this.winPars.enableUpgradeFlag;
            var height = showUpgrade ? 30.0 : 0.0;
            var upgradeHeight = FSharpOption<double>.Some(height);
            
            this.getContainer.Invoke("menuUpgradeTextBlockParent").visible.OnNext(showUpgrade);
            this.getContainer.Invoke("menuUpgradeTextBlockBGParent").visible.OnNext(showUpgrade);
            this.getContainer.Invoke("menuActivateProTextBlockParent").visible.OnNext(showUpgrade);
            this.getContainer.Invoke("menuActivateProTextBlockBGParent").visible.OnNext(showUpgrade);
            
            // The ParentParent containers get visibility only, never a height.
            this.getContainer.Invoke("menuUpgradeTextBlockBGParentParent").visible.OnNext(showUpgrade);
            this.getContainer.Invoke("menuActivateProTextBlockBGParentParent").visible.OnNext(showUpgrade);
            
            this.getContainer.Invoke("menuUpgradeTextBlockParent").height.OnNext(upgradeHeight);
            this.getContainer.Invoke("menuUpgradeTextBlockBGParent").height.OnNext(upgradeHeight);
            this.getContainer.Invoke("menuActivateProTextBlockParent").height.OnNext(upgradeHeight);
            this.getContainer.Invoke("menuActivateProTextBlockBGParent").height.OnNext(upgradeHeight);
            
            // Settings entries ignore the argument and follow enableSettingsWindowFlag alone.
            this.getContainer.Invoke("menuSettingsTextBlockParent").visible.OnNext(this.winPars.enableSettingsWindowFlag);
            this.getContainer.Invoke("menuSettingsTextBlockBGParent").visible.OnNext(this.winPars.enableSettingsWindowFlag);
            
            this.getContainer.Invoke("menuSettingsTextBlockBGParentParent").visible.OnNext(this.winPars.enableSettingsWindowFlag);
            
            // The height is set to 0 as well as hiding the entry, so a hidden entry takes no
            // space.
            this.getContainer.Invoke("menuSettingsTextBlockParent").height.OnNext(FSharpOption<double>.Some(this.winPars.enableSettingsWindowFlag ? 30.0 : 0.0));
            this.getContainer.Invoke("menuSettingsTextBlockBGParent").height.OnNext(FSharpOption<double>.Some(this.winPars.enableSettingsWindowFlag ? 30.0 : 0.0));
            return null;
        }
    }

    [Serializable]
    internal sealed class ToolbarActiveHandler : FSharpFunc<bool, Unit> {
        public ViewModel.ToolsViewModel toolsViewModel;
        public Subject<MenuButtons> buttonPressed;
        public Subject<MenuButtons> buttonHovered;
        internal ToolbarActiveHandler(ViewModel.ToolsViewModel toolsViewModel, Subject<MenuButtons> buttonPressed, Subject<MenuButtons> buttonHovered) {
            this.toolsViewModel = toolsViewModel;
            this.buttonPressed = buttonPressed;
            this.buttonHovered = buttonHovered;
        }
        public override Unit Invoke(bool active) {
            this.buttonHovered.OnNext(OtherButton);
            // A hover of OtherButton is always sent. The press is skipped while keepMenuOpen is
            // set, so the open menu is not replaced.
            if (this.toolsViewModel.debug) {
                return null;
            }
            this.buttonPressed.OnNext(OtherButton);
            return null;
        }
    }

    [Serializable]
    internal sealed class ActiveFilter : FSharpFunc<bool, bool> {
        public override bool Invoke(bool value) {
            // Returns true only for false input, so a filter built with it passes only false
            // values.
            return !value;
        }
    }

    [Serializable]
    internal sealed class LanguageRefreshHandler : FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>, Unit> {
        public FSharpFunc<string, Content> getContent;
        internal LanguageRefreshHandler(FSharpFunc<string, Content> getContent) {
            this.getContent = getContent;
        }
        public override Unit Invoke(FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string> getStr) {
            // The three notice texts are looked up again through the given getter, so all of them
            // follow the current language. The result of the last setter is returned.
            var str = getStr.Invoke(update_updateavailable);
            var setText = GetTextBlockTextSetter(this.getContent, "updateAvailableTextBlock");
            setText.Invoke(str);
            str = getStr.Invoke(update_clickheretodownload);
            setText = GetTextBlockTextSetter(this.getContent, "clickToDownloadTextBlock");
            setText.Invoke(str);
            str = getStr.Invoke(update_ignore);
            setText = GetTextBlockTextSetter(this.getContent, "ignoreTextBlock");
            return setText.Invoke(str);
        }
    }

    [Serializable]
    internal sealed class ScreenshotErrorReporter<Key> : FSharpFunc<string, Unit> {
        public CreateWindowParams<Key> winPars;
        public ViewModel.ToolsViewModel toolsViewModel;
        internal ScreenshotErrorReporter(CreateWindowParams<Key> winPars, ViewModel.ToolsViewModel toolsViewModel) {
            this.winPars = winPars;
            this.toolsViewModel = toolsViewModel;
        }
        public override Unit Invoke(string message) {
            // The language is read on each call, so a language change applies to the next error.
            // The localized text comes first in the tuple and the caller's message second.
            return this.winPars.showErrorFunc.Invoke(new Tuple<string, string>(getString(this.toolsViewModel.Lang.Value, screenshot_errorsavingscreenshot), message));
        }
    }

    [Serializable]
    internal sealed class FitsOnRightLayoutUpdater : FSharpFunc<bool, Unit> {
        public FSharpFunc<string, Container> getContainer;
        public FSharpRef<bool> fitsOnRightVar;
        internal FitsOnRightLayoutUpdater(FSharpFunc<string, Container> getContainer, FSharpRef<bool> fitsOnRightVar) {
            this.getContainer = getContainer;
            this.fitsOnRightVar = fitsOnRightVar;
        }
        public override Unit Invoke(bool fitsOnRight) {
            // Store the flag before touching the layout so that ShowUpdateGrid, which shares this
            // ref, reads the current value.
            this.fitsOnRightVar.contents = fitsOnRight;
            // Exactly one of the two arrows is visible at any time.
            this.getContainer.Invoke("updateLeftArrowPolygon").visible.OnNext(fitsOnRight);
            this.getContainer.Invoke("updateRightArrowPolygon").visible.OnNext(!fitsOnRight);
            // Only the first margin item is replaced, with 580 when it fits on the right and 264
            // otherwise. The other three items are read back and kept, so a margin of (264, 10, 0,
            // 5) becomes (580, 10, 0, 5).
            var margin = this.getContainer.Invoke("updateGrid").margin.Value;
            var top = margin.Item2;
            var right = margin.Item3;
            var bottom = margin.Item4;
            this.getContainer.Invoke("updateGrid").margin.OnNext(new Tuple<double, double, double, double>(fitsOnRight ? 580.0 : 264.0, top, right, bottom));
            return null;
        }
    }

    [Serializable]
    internal sealed class IsWideEnoughPredicate : FSharpFunc<Tuple<int, int, int, int>, bool> {
        public override bool Invoke(Tuple<int, int, int, int> tupledArg) {
            // The comparison is strict, so an Item2 of exactly 272 gives false.
            return tupledArg.Item2 > 272;
        }
    }

    [Serializable]
    internal sealed class IgnoreButtonColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit> {
        public FSharpFunc<string, Content> getContent;
        internal IgnoreButtonColorUpdater(FSharpFunc<string, Content> getContent) {
            this.getContent = getContent;
        }
        public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state) {
            // Tag 1 gives dark gray, and every other tag gives cyan.
            GetTextBlock(this.getContent, "ignoreTextBlock").color.OnNext(state.Tag == 1 ? UIColors.darkGray : UIColors.cyan);
            return null;
        }
    }

    [Serializable]
    internal sealed class UpdateScreenInfoHandler<Key> : FSharpFunc<ViewModel.UpdateScreenInfo, Unit> {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getContainer;
        public FSharpRef<bool> fitsOnRightVar;
        public FSharpRef<FSharpList<IDisposable>> updateDispList;
        internal UpdateScreenInfoHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer, FSharpRef<bool> fitsOnRightVar, FSharpRef<FSharpList<IDisposable>> updateDispList) {
            this.winPars = winPars;
            this.getContainer = getContainer;
            this.fitsOnRightVar = fitsOnRightVar;
            this.updateDispList = updateDispList;
        }
        public override Unit Invoke(ViewModel.UpdateScreenInfo updateInfo) {
            // Only the download link is passed on, and the other fields of the update info are
            // ignored. The fits-on-right flag and the disposables list are shared refs, so
            // ShowUpdateGrid sees the state written by other handlers.
            ShowUpdateGrid<Key>(this.winPars, this.getContainer, this.fitsOnRightVar, this.updateDispList, updateInfo.downloadLink);
            return null;
        }
    }

    [Serializable]
    internal sealed class DelayedShowHandler : FSharpFunc<bool, Unit> {
        public Window toolBarWindow;
        internal DelayedShowHandler(Window toolBarWindow) {
            this.toolBarWindow = toolBarWindow;
        }
        /// <summary>
        /// The value is ignored, and every emission raises the window to topmost again.
        /// </summary>
        public override Unit Invoke(bool x) {
            this.toolBarWindow.makeTopMost.OnNext(null);
            return null;
        }
    }

#if false // repeat of ClickThroughSetter (ToolbarWindowCrossPlatform.UpdateNoticeAndToolbarState.cs), left out of the build
    [Serializable]
    internal sealed class ClickThroughSetter : FSharpFunc<bool, Unit> {
        public Window toolBarWindow;
        internal ClickThroughSetter(Window toolBarWindow) {
            this.toolBarWindow = toolBarWindow;
        }
        public override Unit Invoke(bool clickThrough) {
            // The value is forwarded unchanged, so true makes the toolbar click-through and false
            // turns that off.
            this.toolBarWindow.clickThrough.OnNext(clickThrough);
            return null;
        }
    }
#endif

#if false // second version of ToolbarState's fields (set B); the build uses ToolbarWindowCrossPlatform.UpdateNoticeAndToolbarState.cs with the Invoke in ToolbarWindowCrossPlatform.ToolbarStateSetup.cs
    [Serializable]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed partial class ToolbarState<Key> {
        /// <summary>
        /// Holds the toolbar's shared state. The FSharpRef fields are mutable cells shared by
        /// reference, so every closure holding the same cell sees its updates.
        /// </summary>
        public CreateWindowParams<Key> winPars;
        public Images.ImageCache Images;
        public BehaviorSubject<bool> isDocked;
        public ViewModel.ToolsViewModel toolsViewModel;
        public IObservable<bool> isWindowVisible;
        public Container toolBarWindowContainer;
        public Window toolBarWindow;
        public FSharpFunc<string, Content> getContent;
        public FSharpFunc<string, Container> getContainer;
        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;
        public ToolbarContent toolbarContent;
        public Subject<Unit> mouseUpExt;
        public FSharpRef<int> notifyIconClicksSinceDock;
        public FSharpFunc<Unit, Unit> hideToolbar;
        public FSharpRef<FSharpList<IDisposable>> disposables;
        public Subject<MenuButtons> buttonPressed;
        public Subject<MenuButtons> buttonHovered;
        public ToolbarState(CreateWindowParams<Key> winPars, Images.ImageCache Images, BehaviorSubject<bool> isDocked, ViewModel.ToolsViewModel toolsViewModel, IObservable<bool> isWindowVisible, Container toolBarWindowContainer, Window toolBarWindow, FSharpFunc<string, Content> getContent, FSharpFunc<string, Container> getContainer, FSharpFunc<string, BehaviorSubject<Content[]>> getChildren, ToolbarContent toolbarContent, Subject<Unit> mouseUpExt, FSharpRef<int> notifyIconClicksSinceDock, FSharpFunc<Unit, Unit> hideToolbar, FSharpRef<FSharpList<IDisposable>> disposables, Subject<MenuButtons> buttonPressed, Subject<MenuButtons> buttonHovered) {
            this.winPars = winPars;
            this.Images = Images;
            this.isDocked = isDocked;
            this.toolsViewModel = toolsViewModel;
            this.isWindowVisible = isWindowVisible;
            this.toolBarWindowContainer = toolBarWindowContainer;
            this.toolBarWindow = toolBarWindow;
            this.getContent = getContent;
            this.getContainer = getContainer;
            this.getChildren = getChildren;
            this.toolbarContent = toolbarContent;
            this.mouseUpExt = mouseUpExt;
            this.notifyIconClicksSinceDock = notifyIconClicksSinceDock;
            this.hideToolbar = hideToolbar;
            this.disposables = disposables;
            this.buttonPressed = buttonPressed;
            this.buttonHovered = buttonHovered;
        }
    }
#endif
}
