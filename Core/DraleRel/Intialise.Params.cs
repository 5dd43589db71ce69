using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using static DraleRel.InkWindow;
using static Settings;
using static ViewModel;

namespace DraleRel
{
    public static partial class Intialise
    {
        /// <summary>
        /// The system the program runs on (selects the update channel).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public sealed class Platform
        {
            public static class Tags
            {
                public const int Windows = 0;
                public const int Mac = 1;
                public const int Linux = 2;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            internal Platform(int _tag) => this._tag = _tag;
            public int Tag => _tag;
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static Platform Windows { get; } = new Platform(Tags.Windows);
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static Platform Mac { get; } = new Platform(Tags.Mac);
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static Platform Linux { get; } = new Platform(Tags.Linux);
            public bool IsWindows => Tag == Tags.Windows;
            public bool IsMac => Tag == Tags.Mac;
            public bool IsLinux => Tag == Tags.Linux;
        }

        /// <summary>
        /// What a platform hands the start-up (intialiseMelriTra): its storage, ink windows,
        /// screenshot, hotkey registrar, UI and build facts. Key, StrokeItem and TextItem are the
        /// platform's key, stroke and text types (on Windows: Keys, Stroke, UIElement).
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class IntialiseEpicPenParams<Key, StrokeItem, TextItem>
        {
            public IntialiseEpicPenParams(
                EPFileSystem<Key> persistence,
                string localStorageDir,
                CreateDefaultSettingsParams<Key> createDefaultSettingsParams,
                string inkFileName,
                string textFileName,
                FSharpFunc<IEnumerable<StrokeItem>, byte[]> getDrawnAsBytes,
                FSharpFunc<IEnumerable<TextItem>, byte[]> getTextAsBytes,
                FSharpFunc<byte[], StrokeItem[]> getDrawnFromBytes,
                FSharpFunc<byte[], TextItem[]> getTextFromBytes,
                FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, Tuple<Key, FSharpList<Key>, bool>> getHotkey,
                FSharpFunc<Unit, Tuple<int, int>> getScreenDimensions,
                FSharpFunc<Unit, FSharpList<ScreenInfo>> getScreens,
                FSharpFunc<LoadWindowParams<StrokeItem, TextItem>, InkWindowInfo<StrokeItem, TextItem>> createInkWindow,
                FSharpFunc<InkWindowInfo<StrokeItem, TextItem>, FSharpFunc<bool, Unit>> setInkVisible,
                FSharpFunc<Tuple<FSharpOption<Rect>, bool, SettingsViewModel<Key>, ToolsViewModel>, FSharpAsync<FSharpResult<Unit, string>>> takeScreenshot,
                FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>, FSharpFunc<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>, Unit>> registerHotkey,
                FSharpFunc<ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Key>, BehaviorSubject<double>> initialiseUI,
                Licensing.Activator activator,
                string[] commandLineArgs,
                string parsedSettingsFile,
                string appVersion,
                bool isBeta,
                bool namedVersionHeader,
                Platform platform,
                bool isMSStore,
                FSharpFunc<Tuple<string, string, bool>, Unit> startDownload,
                FSharpFunc<string, Unit> performUpdate,
                string gitSHA,
                FSharpOption<DateTime> buildDate,
                bool debugMode)
            {
                this.persistence = persistence;
                this.localStorageDir = localStorageDir;
                this.createDefaultSettingsParams = createDefaultSettingsParams;
                this.inkFileName = inkFileName;
                this.textFileName = textFileName;
                this.getDrawnAsBytes = getDrawnAsBytes;
                this.getTextAsBytes = getTextAsBytes;
                this.getDrawnFromBytes = getDrawnFromBytes;
                this.getTextFromBytes = getTextFromBytes;
                this.getHotkey = getHotkey;
                this.getScreenDimensions = getScreenDimensions;
                this.getScreens = getScreens;
                this.createInkWindow = createInkWindow;
                this.setInkVisible = setInkVisible;
                this.takeScreenshot = takeScreenshot;
                this.registerHotkey = registerHotkey;
                this.initialiseUI = initialiseUI;
                this.activator = activator;
                this.commandLineArgs = commandLineArgs;
                this.parsedSettingsFile = parsedSettingsFile;
                this.appVersion = appVersion;
                this.isBeta = isBeta;
                this.namedVersionHeader = namedVersionHeader;
                this.platform = platform;
                this.isMSStore = isMSStore;
                this.startDownload = startDownload;
                this.performUpdate = performUpdate;
                this.gitSHA = gitSHA;
                this.buildDate = buildDate;
                this.debugMode = debugMode;
            }
            /// <summary>The program's storage (settings, ink and text files, advert cache).</summary>
            public EPFileSystem<Key> persistence { get; }
            public string localStorageDir { get; }
            /// <summary>The platform's default hotkeys and screenshot folder.</summary>
            public CreateDefaultSettingsParams<Key> createDefaultSettingsParams { get; }
            /// <summary>The files the ink and text are kept in between runs.</summary>
            public string inkFileName { get; }
            public string textFileName { get; }
            public FSharpFunc<IEnumerable<StrokeItem>, byte[]> getDrawnAsBytes { get; }
            public FSharpFunc<IEnumerable<TextItem>, byte[]> getTextAsBytes { get; }
            public FSharpFunc<byte[], StrokeItem[]> getDrawnFromBytes { get; }
            public FSharpFunc<byte[], TextItem[]> getTextFromBytes { get; }
            /// <summary>Gives a hotkey as it is to be stored.</summary>
            public FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, Tuple<Key, FSharpList<Key>, bool>> getHotkey { get; }
            public FSharpFunc<Unit, Tuple<int, int>> getScreenDimensions { get; }
            /// <summary>The screens now; one ink window is made for each.</summary>
            public FSharpFunc<Unit, FSharpList<ScreenInfo>> getScreens { get; }
            /// <summary>The platform's ink window for one screen.</summary>
            public FSharpFunc<LoadWindowParams<StrokeItem, TextItem>, InkWindowInfo<StrokeItem, TextItem>> createInkWindow { get; }
            public FSharpFunc<InkWindowInfo<StrokeItem, TextItem>, FSharpFunc<bool, Unit>> setInkVisible { get; }
            /// <summary>Takes a screenshot: region (None: whole screen), to the clipboard or not.</summary>
            public FSharpFunc<Tuple<FSharpOption<Rect>, bool, SettingsViewModel<Key>, ToolsViewModel>, FSharpAsync<FSharpResult<Unit, string>>> takeScreenshot { get; }
            /// <summary>Registers a global hotkey: (key up, key down, allowed, suspended), then the hotkey.</summary>
            public FSharpFunc<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>, FSharpFunc<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>, Unit>> registerHotkey { get; }
            /// <summary>Starts the toolbar UI with the view models and the last UI scale; gives the UI scale.</summary>
            public FSharpFunc<ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Key>, BehaviorSubject<double>> initialiseUI { get; }
            public Licensing.Activator activator { get; }
            public string[] commandLineArgs { get; }
            /// <summary>Stored as the settings' install id.</summary>
            public string parsedSettingsFile { get; }
            /// <summary>"a.b.c"; also the value of the update request's version header.</summary>
            public string appVersion { get; }
            public bool isBeta { get; }
            /// <summary>Selects the name of the update request's version header.</summary>
            public bool namedVersionHeader { get; }
            public Platform platform { get; }
            public bool isMSStore { get; }
            public FSharpFunc<Tuple<string, string, bool>, Unit> startDownload { get; }
            public FSharpFunc<string, Unit> performUpdate { get; }
            public string gitSHA { get; }
            public FSharpOption<DateTime> buildDate { get; }
            public bool debugMode { get; }
        }
    }
}
