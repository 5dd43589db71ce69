/*
 * Defines the shared contract for side-menu windows and the immutable parameter records their
 * constructors take. Each record's constructor copies its arguments into get-only properties with
 * no checks, so a null passed in stays null. Live settings such as lang, showOnRight and uiScale
 * come in as BehaviorSubject values, which hold a current value and push each change to
 * subscribers. Flags like renderDropShadow are plain values fixed when the record is built.
 */
using System;
using System.IO;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using static ViewModel;

namespace SideWindows
{
    /// <summary>
    /// A window opened from the side menu (Help, About, Settings, Upgrade). The side menu adds
    /// SideWindowContent to its container; Reset is called on each opening, with None or with an
    /// argument for the window (Some true opens Upgrade on its forced view).
    /// </summary>
    [Serializable]
    public abstract class SideWindow
    {
        /// <summary>
        /// arg is untyped, so each window decides how to read it and must also accept None;
        /// HelpSideWindow ignores it and only makes its content visible again.
        /// </summary>
        public abstract void Reset(FSharpOption<object> arg);

        /// <summary>
        /// HelpSideWindow's override is empty, so a window may hold nothing to release here.
        /// </summary>
        public abstract void Dispose();

        /// <summary>
        /// Close hides rather than destroys: HelpSideWindow pushes false to its content container's
        /// visibility, and a later Reset can push true to show it again.
        /// </summary>
        public abstract void Close();

        /// <summary>
        /// HelpSideWindow returns the root of the layout it loaded in its constructor, so the same
        /// instance comes back on every read.
        /// </summary>
        public abstract Content SideWindowContent { get; }

        /// <summary>
        /// HelpSideWindow reads a mutable cell that starts at 0.0, so a width of zero is possible
        /// before any layout has happened.
        /// </summary>
        public abstract double GetWidth();
    }

    /// <summary>
    /// Inputs for HelpSideWindow, whose constructor subscribes to lang and showOnRight and binds
    /// openURL to its buttons.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CreateHelpSideWindowParam
    {
        public CreateHelpSideWindowParam(BehaviorSubject<Lang> lang, BehaviorSubject<bool> showOnRight, bool renderDropShadow, FSharpFunc<string, Unit> openURL)
        {
            this.lang = lang;
            this.showOnRight = showOnRight;
            this.renderDropShadow = renderDropShadow;
            this.openURL = openURL;
        }

        public BehaviorSubject<Lang> lang { get; }
        public BehaviorSubject<bool> showOnRight { get; }
        public bool renderDropShadow { get; }
        public FSharpFunc<string, Unit> openURL { get; }
    }

    /// <summary>
    /// Key is the hotkey key type; hotkeyToStr turns a (key, list of keys, bool) triple into
    /// display text.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CreateSettingsSideWindowParam<Key>
    {
        public CreateSettingsSideWindowParam(SettingsViewModel<Key> settingsViewModel, FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotkeyToStr, BehaviorSubject<Lang> lang, BehaviorSubject<Lang> systemLang, BehaviorSubject<bool> isPro, BehaviorSubject<bool> showOnRight, BehaviorSubject<double> uiScale, bool may2019Update, FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter, bool renderDropShadow)
        {
            this.settingsViewModel = settingsViewModel;
            this.hotkeyToStr = hotkeyToStr;
            this.lang = lang;
            this.systemLang = systemLang;
            this.isPro = isPro;
            this.showOnRight = showOnRight;
            this.uiScale = uiScale;
            this.may2019Update = may2019Update;
            this.imageFormatConverter = imageFormatConverter;
            this.renderDropShadow = renderDropShadow;
        }

        public SettingsViewModel<Key> settingsViewModel { get; }
        /// <summary>
        /// The tuple is built by callers in the order (Key, FSharpList&lt;Key&gt;, bool); swapping
        /// elements changes the type and will not compile.
        /// </summary>
        public FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotkeyToStr { get; }
        public BehaviorSubject<Lang> lang { get; }
        public BehaviorSubject<Lang> systemLang { get; }
        public BehaviorSubject<bool> isPro { get; }
        public BehaviorSubject<bool> showOnRight { get; }
        public BehaviorSubject<double> uiScale { get; }
        public bool may2019Update { get; }
        /// <summary>
        /// Takes a (string, Stream) pair and returns object, so callers must cast the result
        /// themselves.
        /// </summary>
        public FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter { get; }
        public bool renderDropShadow { get; }
    }

    /// <summary>
    /// Unlike the BehaviorSubject fields, useHighRes is a plain IObservable, so it has no current
    /// value to read and only reports through subscription.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CreateAboutSideWindowParam
    {
        public CreateAboutSideWindowParam(AboutViewModel viewModel, BehaviorSubject<Lang> lang, BehaviorSubject<bool> showOnRight, IObservable<bool> useHighRes, FSharpFunc<Unit, Unit> upgradeClicked, FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter, bool renderDropShadow, FSharpFunc<string, Unit> openURL, FSharpFunc<FSharpFunc<Unit, Unit>, Unit> dispatch, bool hideProRelatedUI)
        {
            this.viewModel = viewModel;
            this.lang = lang;
            this.showOnRight = showOnRight;
            this.useHighRes = useHighRes;
            this.upgradeClicked = upgradeClicked;
            this.imageFormatConverter = imageFormatConverter;
            this.renderDropShadow = renderDropShadow;
            this.openURL = openURL;
            this.dispatch = dispatch;
            this.hideProRelatedUI = hideProRelatedUI;
        }

        public AboutViewModel viewModel { get; }
        public BehaviorSubject<Lang> lang { get; }
        public BehaviorSubject<bool> showOnRight { get; }
        public IObservable<bool> useHighRes { get; }
        public FSharpFunc<Unit, Unit> upgradeClicked { get; }
        public FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter { get; }
        public bool renderDropShadow { get; }
        public FSharpFunc<string, Unit> openURL { get; }
        /// <summary>
        /// dispatch receives a unit-to-unit function to run; the record places no ordering or
        /// threading rule on it.
        /// </summary>
        public FSharpFunc<FSharpFunc<Unit, Unit>, Unit> dispatch { get; }
        public bool hideProRelatedUI { get; }
    }

    /// <summary>
    /// Like the Settings record, this carries uiScale as a BehaviorSubject, plus an image cache for
    /// the window's pictures.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class CreateUpgradeSideWindowParam
    {
        public CreateUpgradeSideWindowParam(UpgradeViewModel viewModel, BehaviorSubject<Lang> lang, BehaviorSubject<bool> showOnRight, BehaviorSubject<double> uiScale, IObservable<bool> useHighRes, Images.ImageCache images, bool renderDropShadow, FSharpFunc<string, Unit> openURL)
        {
            this.viewModel = viewModel;
            this.lang = lang;
            this.showOnRight = showOnRight;
            this.uiScale = uiScale;
            this.useHighRes = useHighRes;
            this.images = images;
            this.renderDropShadow = renderDropShadow;
            this.openURL = openURL;
        }

        public UpgradeViewModel viewModel { get; }
        public BehaviorSubject<Lang> lang { get; }
        public BehaviorSubject<bool> showOnRight { get; }
        public BehaviorSubject<double> uiScale { get; }
        public IObservable<bool> useHighRes { get; }
        public Images.ImageCache images { get; }
        public bool renderDropShadow { get; }
        public FSharpFunc<string, Unit> openURL { get; }
    }
}
