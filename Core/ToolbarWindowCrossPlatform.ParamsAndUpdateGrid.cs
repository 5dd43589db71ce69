/*
 * Defines the settings bundles a toolbar window is built from and the helpers that show, hide and
 * wire the update banner grid. MiniToolbarParameters pairs an appear-now subject with a
 * stay-visible stream and compares them field by field. CreateWindowParams carries view models,
 * window and popup factories, feature flags and host callbacks as read-only properties.
 * ShowUpdateGrid and HideUpdateGrid share one list of subscriptions held in a mutable ref: showing
 * first disposes whatever is in it, then adds fresh click subscriptions. The Get...Setter helpers
 * look up named content and return functions that push values into it.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static ViewModel;
using Color = CrossPlatformUI.Color;
using static CrossPlatformUI;
using static UIUtilsCrossPlatform;

using ColorPickerControl = ColorPickerControlCommon;
using Popup = PopupCommon;

public static partial class ToolbarWindowCrossPlatform
{
    /// <summary>
    /// Immutable pair of the two signals a mini toolbar reacts to. Two instances are equal when
    /// both members are equal under the generic equality being used.
    /// </summary>
    [Serializable]
    public sealed class MiniToolbarParameters : IEquatable<MiniToolbarParameters>, IStructuralEquatable
    {
        /// <summary>
        /// Pushing a unit here asks the toolbar to appear; the same subject instance is exposed
        /// through toolbarShouldAppear.
        /// </summary>
        internal Subject<Unit> toolbarShouldAppearSubject;
        internal IObservable<bool> toolbarShouldBeVisibleConstantlySource;

        public Subject<Unit> toolbarShouldAppear => toolbarShouldAppearSubject;
        public IObservable<bool> toolbarShouldBeVisibleConstantly => toolbarShouldBeVisibleConstantlySource;

        public MiniToolbarParameters(Subject<Unit> toolbarShouldAppear, IObservable<bool> toolbarShouldBeVisibleConstantly)
        {
            this.toolbarShouldAppearSubject = toolbarShouldAppear;
            this.toolbarShouldBeVisibleConstantlySource = toolbarShouldBeVisibleConstantly;
        }
        public override string ToString()
        {
            return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<MiniToolbarParameters, string>>(
                new PrintfFormat<FSharpFunc<MiniToolbarParameters, string>, Unit, string, string, MiniToolbarParameters>("%+A")).Invoke(this);
        }

        /// <summary>
        /// Starts from 0 and folds in the stay-visible source first, then the appear subject, each
        /// time adding the shifted previous hash. Swapping the two steps changes every hash value,
        /// so it must stay consistent with how the equality methods treat the fields.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp)
        {
            int hash = 0;
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, toolbarShouldBeVisibleConstantlySource) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, toolbarShouldAppearSubject) + ((hash << 6) + (hash >> 2)));
            return hash;
        }

        public override int GetHashCode()
        {
            // Uses the F# generic comparer, so the plain hash matches the structural Equals
            // overloads below.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Returns false when obj is null or of another type. Otherwise the appear subjects are
        /// compared first, and the stay-visible sources only if the subjects match.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp)
        {
            var other = obj as MiniToolbarParameters;
            if (other != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, toolbarShouldAppearSubject, other.toolbarShouldAppearSubject))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, toolbarShouldBeVisibleConstantlySource, other.toolbarShouldBeVisibleConstantlySource);
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Uses the ER (equivalence relation) form of generic equality, which keeps Equals
        /// reflexive. It is the overload reached from Equals(object).
        /// </summary>
        public bool Equals(MiniToolbarParameters obj)
        {
            if (obj != null)
            {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolbarShouldAppearSubject, obj.toolbarShouldAppearSubject))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(toolbarShouldBeVisibleConstantlySource, obj.toolbarShouldBeVisibleConstantlySource);
                }
                return false;
            }
            return false;
        }

        public override bool Equals(object obj)
        {
            var other = obj as MiniToolbarParameters;
            if (other != null)
            {
                return Equals(other);
            }
            return false;
        }
    }

    [Serializable]
    public sealed partial class CreateWindowParams<Key>
    {
        /// <summary>
        /// Everything the toolbar window needs from its host: view models, factories for side
        /// windows, popups and the colour picker, tool enable flags and callbacks. Each field is
        /// exposed unchanged through a same-purpose public property below.
        /// </summary>
        internal EpicPenUIViewModel epicPenViewModelRef;
        internal ToolsViewModel toolsViewModelRef;
        internal SettingsViewModel<Key> settingsViewModelRef;
        internal AboutViewModel aboutViewModelRef;
        internal UpgradeViewModel upgradeViewModelRef;
        internal AdvertisingViewModel advertisingViewModelRef;
        /// <summary>
        /// None means the host supplies no marketing popup, so callers must check before invoking.
        /// </summary>
        internal FSharpOption<FSharpFunc<Popup.CreateProToolMarketingPopupParams, Popup.ProToolMarketingPopupController>> proToolMarketingPopupFactory;
        internal FSharpOption<FSharpFunc<Popup.CreateAdvertisingPopupParams, Popup.AdvertisingPopupController>> advertisingPopupFactory;
        internal FSharpFunc<SideWindows.CreateHelpSideWindowParam, SideWindows.SideWindow> helpWindowFactory;
        internal FSharpFunc<SideWindows.CreateSettingsSideWindowParam<Key>, SideWindows.SideWindow> settingsWindowFactory;
        internal FSharpFunc<SideWindows.CreateAboutSideWindowParam, SideWindows.SideWindow> aboutWindowFactory;
        internal FSharpFunc<SideWindows.CreateUpgradeSideWindowParam, SideWindows.SideWindow> upgradeWindowFactory;
        /// <summary>
        /// Curried: given picker parameters, it returns a function that takes a mutable ref to a
        /// colour callback and builds the controller.
        /// </summary>
        internal FSharpFunc<
            ColorPickerControl.CreateColorPickerParams,
            FSharpFunc<
                FSharpRef<FSharpFunc<Color, Unit>>,
                ColorPickerControl.ColourPickerController>> colorPickerFactory;
        internal FSharpFunc<Tuple<string, Stream>, object> imageFormatConverterFunc;
        internal bool renderDropShadowFlag;
        internal bool renderMenuDropShadowFlag;
        internal bool debugTextBlockVisibleFlag;
        internal FSharpFunc<Tuple<int, double, Color, Color>, BitmapImage> createDotImageFunc;
        internal FSharpFunc<string, Unit> openUrlFunc;
        internal FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStrFunc;
        internal bool enableSettingsWindowFlag;
        internal bool enableUpgradeFlag;
        internal bool enableShapeToolsFlag;
        internal bool enableTextToolFlag;
        internal bool enableScreenshotToolFlag;
        internal bool enableWhiteboardToolFlag;
        internal string localStorageDirPath;
        internal double initialWindowScaleHintValue;
        internal bool hideProRelatedUIFlag;
        internal FSharpFunc<Tuple<string, string>, Unit> showErrorFunc;
        /// <summary>
        /// Given two strings, the host may return no stream (None), an open FileStream, or an error
        /// string.
        /// </summary>
        internal FSharpFunc<Tuple<string, string>, FSharpOption<FSharpResult<FileStream, string>>> getScreenShotSaveStreamFunc;

        public EpicPenUIViewModel epicPenUIViewModel => epicPenViewModelRef;
        public ToolsViewModel toolsViewModel => toolsViewModelRef;
        public SettingsViewModel<Key> settingsViewModel => settingsViewModelRef;
        public AboutViewModel aboutViewModel => aboutViewModelRef;
        public UpgradeViewModel upgradeViewModel => upgradeViewModelRef;
        public AdvertisingViewModel advertisingViewModel => advertisingViewModelRef;

        public FSharpOption<FSharpFunc<Popup.CreateProToolMarketingPopupParams, Popup.ProToolMarketingPopupController>>
        createCreateProToolMarketingPopup => proToolMarketingPopupFactory;
        public FSharpOption<FSharpFunc<Popup.CreateAdvertisingPopupParams, Popup.AdvertisingPopupController>>
        createAdvertisingPopup => advertisingPopupFactory;

        public FSharpFunc<SideWindows.CreateHelpSideWindowParam, SideWindows.SideWindow>
        createHelpWindow => helpWindowFactory;

        public FSharpFunc<SideWindows.CreateSettingsSideWindowParam<Key>, SideWindows.SideWindow>
        createSettingsWindow => settingsWindowFactory;

        public FSharpFunc<SideWindows.CreateAboutSideWindowParam, SideWindows.SideWindow>
        createAboutWindow => aboutWindowFactory;

        public FSharpFunc<SideWindows.CreateUpgradeSideWindowParam, SideWindows.SideWindow>
        createUpgradeWindow => upgradeWindowFactory;
        
        public FSharpFunc<
            ColorPickerControl.CreateColorPickerParams,
            FSharpFunc<
                FSharpRef<FSharpFunc<Color, Unit>>,
                ColorPickerControl.ColourPickerController>>
                createColorPicker => colorPickerFactory;


        public FSharpFunc<Tuple<string, Stream>, object>
        imageFormatConverter => imageFormatConverterFunc;
        public bool renderDropShadow => renderDropShadowFlag;
        public bool renderMenuDropShadow => renderMenuDropShadowFlag;
        public bool debugTextBlockVisible => debugTextBlockVisibleFlag;
        public FSharpFunc<Tuple<int, double, Color, Color>, BitmapImage>
        createDotImage => createDotImageFunc;
        public FSharpFunc<string, Unit>
        openURL => openUrlFunc;
        public FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string>
        hotKeyToStr => hotKeyToStrFunc;
        public bool enableSettingsWindow => enableSettingsWindowFlag;
        public bool enableUpgradeAndActivateProWindow => enableUpgradeFlag;
        public bool enableShapeTools => enableShapeToolsFlag;
        public bool enableTextTool => enableTextToolFlag;
        public bool enableScreenshotTool => enableScreenshotToolFlag;
        public bool enableWhiteboardTool => enableWhiteboardToolFlag;
        public string localStorageDir => localStorageDirPath;
        public double initialWindowScaleHint => initialWindowScaleHintValue;
        public bool hideProRelatedUI => hideProRelatedUIFlag;
        public FSharpFunc<Tuple<string, string>, Unit> showError => showErrorFunc;
        public FSharpFunc<Tuple<string, string>, FSharpOption<FSharpResult<FileStream, string>>> getScreenShotSaveStream => getScreenShotSaveStreamFunc;
    }

    /// <summary>
    /// Disposes every subscription currently in updateDispList, then subscribes the download and
    /// ignore handlers and pushes both onto the list so HideUpdateGrid or the next call can dispose
    /// them. Finally it shows the grid and animates it in. It must run on the UI thread, because
    /// SynchronizationContext.Current is captured here.
    /// </summary>
    internal static void ShowUpdateGrid<Key>(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer, FSharpRef<bool> fitsOnRightVar, FSharpRef<FSharpList<IDisposable>> updateDispList, string downloadURL)
    {
        var list = updateDispList.contents;

        // Walks the immutable list node by node; the empty list has a null tail, so an empty list
        // disposes nothing.
        while (list.TailOrNull != null)
        {
            var head = list.HeadOrDefault;
            var rest = list.TailOrNull;
            head.Dispose();
            list = rest;
        }

        FSharpFunc<MouseArgs, Unit> downloadClickHandler = new DownloadClickHandler<Key>(winPars, getContainer, updateDispList, downloadURL);
        var updateGridMouseUp = getContainer.Invoke("updateGrid").mouseUp;
        // Clicks on the grid reach the download handler 20 ms after mouse-up and are then
        // marshalled back to the captured context.
        var delayedMouseUp = Observable.Delay(updateGridMouseUp, TimeSpan.FromMilliseconds(20));
        var delayedMouseUpOnContext = Observable.ObserveOn(delayedMouseUp, SynchronizationContext.Current);
        var downloadSubscription = robustSubscribe<MouseArgs>(downloadClickHandler, delayedMouseUpOnContext);
        // Consing onto contents keeps this subscription reachable for later disposal.
        updateDispList.contents = FSharpList<IDisposable>.Cons(downloadSubscription, updateDispList.contents);

        FSharpFunc<MouseArgs, Unit> ignoreClickHandler = new IgnoreTextBlockMouseHandler(getContainer, updateDispList);

        // The ignore text block's mouse-up is subscribed without delay or context switch.
        var ignoreSubscription = robustSubscribe<MouseArgs>(ignoreClickHandler, getContainer.Invoke("ignoreTextBlock").mouseUp);
        updateDispList.contents = FSharpList<IDisposable>.Cons(ignoreSubscription, updateDispList.contents);

        getContainer.Invoke("updateGrid").visible.OnNext(true);
        var updateGridMargin = getContainer.Invoke("updateGrid").margin.Value;
        // Two animations run together over the very long duration. The grid's left edge slides
        // from 30 px beside its margin to the margin, and its opacity fades from 0 to 1 linearly.
        // Example: with a left margin of 10, fitsOnRight true animates Left from -20 to 10, and
        // false animates it from 40 to 10.
        var transforms = FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(Tuple.Create(getContainer.Invoke("updateGrid"), CrossPlatformUI.AnimationType.Left, FSharpOption<double>.Some((fitsOnRightVar.contents ? (-30) : (30)) + updateGridMargin.Item1), updateGridMargin.Item1, (FSharpOption<TimeSpan>)null, TimeSpan.FromMilliseconds(UIUtilsCrossPlatform.animationDurationVeryLong), UIUtilsCrossPlatform.animationEase), FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(Tuple.Create(getContainer.Invoke("updateGrid"), CrossPlatformUI.AnimationType.Opacity, FSharpOption<double>.Some(0), 1.0, (FSharpOption<TimeSpan>)null, TimeSpan.FromMilliseconds(UIUtilsCrossPlatform.animationDurationVeryLong), CrossPlatformUI.AnimationEase.Linear), FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty));
        getContainer.Invoke("updateGrid").animate.OnNext(transforms);
    }

    /// <summary>
    /// Reports an OtherButton press and schedules a topmost dispatch for the window after 1/30 s
    /// (about 33 ms). It then marks the tools view model visible. The delay is not awaited, so
    /// Visible is set before the topmost task runs.
    /// </summary>
    internal static void ActivateToolbar(ToolsViewModel toolsViewModel, Window toolBarWindow, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, Unit unitVar0)
    {
        buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
        Task.Delay(TimeSpan.FromSeconds(1 / ((double)30))).ContinueWith(new Action<Task>(new DispatchTopMostTask(toolsViewModel, toolBarWindow).Invoke));
        toolsViewModel.Visible.OnNext(true);
    }

    /// <summary>
    /// Disposes the shared update-grid subscriptions the same way ShowUpdateGrid does, so its
    /// clicks stop being handled, then hides the grid.
    /// </summary>
    internal static void HideUpdateGrid(FSharpFunc<string, Container> getContainer, FSharpRef<FSharpList<IDisposable>> updateDispList, Unit unitVar0)
    {
        var list = updateDispList.contents;

        while (list.TailOrNull != null)
        {
            var head = list.HeadOrDefault;
            var rest = list.TailOrNull;
            head.Dispose();
            list = rest;
        }

        getContainer.Invoke("updateGrid").visible.OnNext(false);
    }

    /// <summary>
    /// Returns a new identity function object each time, for places that need an F# function value
    /// passing input through unchanged.
    /// </summary>
    internal static FSharpFunc<T, T> CreateIdentity<T>()
    {
        return new ToolbarButtonsCrossPlatform.IdentityFunction<T>();
    }

    /// <summary>
    /// Looks up content by name and returns a function that pushes strings into that text block's
    /// text stream. Any other content kind throws a match failure, so the name must refer to a text
    /// block.
    /// </summary>
    internal static FSharpFunc<string, Unit> GetTextBlockTextSetter(FSharpFunc<string, Content> getContent, string str)
    {
        var content = getContent.Invoke(str);
        if (content.IsTextBlock)
        {
            var textBlockContent = (Content.TextBlock)content;
            var textBlock = textBlockContent.Item2;
            var text = textBlock.text;
            return new StringSubjectPusher(text);
        }
        else
        {
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 441, 18);
        }
    }

    /// <summary>
    /// Same lookup pattern as the text setter, but it returns a function that pushes bitmaps into
    /// the image's stream. It throws if the named content is not an image.
    /// </summary>
    internal static FSharpFunc<CrossPlatformUI.BitmapImage, Unit> GetImageContentSetter(FSharpFunc<string, Content> getContent, string str)
    {
        var content = getContent.Invoke(str);
        if (content.IsImage)
        {
            var imageContent = (Content.Image)content;
            var image = imageContent.Item2;
            return new BitmapImagePusher(image);
        }
        else
        {
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 377, 18);
        }
    }


}
