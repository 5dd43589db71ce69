using System;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using static CrossPlatformUI;
using static ViewModel;
using static ToolbarButtonUtilsCrossPlatform;

public static partial class ToolbarWindowCrossPlatform
{
    internal sealed class ToolbarSetupWithArg : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;
        public Subject<MenuButtons> buttonPressed;

        internal ToolbarSetupWithArg(ToolsViewModel toolsViewModel, Window toolBarWindow, Subject<MenuButtons> buttonPressed)
        {
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
            this.buttonPressed = buttonPressed;
        }

        /// <summary>
        /// F# represents unit as null, so returning null is the unit result. The incoming unit is
        /// passed through unchanged.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            ActivateToolbar(toolsViewModel, toolBarWindow, buttonPressed, unit);
            return null;
        }
    }

    internal sealed class ToolbarSetupNoArg : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;
        public Subject<MenuButtons> buttonPressed;

        internal ToolbarSetupNoArg(ToolsViewModel toolsViewModel, Window toolBarWindow, Subject<MenuButtons> buttonPressed)
        {
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
            this.buttonPressed = buttonPressed;
        }

        public override Unit Invoke(Unit unit)
        {
            // Passing null here is the same as passing unit, so this behaves like
            // ToolbarSetupWithArg.
            ActivateToolbar(toolsViewModel, toolBarWindow, buttonPressed, null);
            return null;
        }
    }

    /// <summary>
    /// Pushes each image into a BehaviorSubject, so later subscribers first receive the most recent
    /// image.
    /// </summary>
    internal sealed class BitmapImagePusher : FSharpFunc<BitmapImage, Unit>
    {
        public BehaviorSubject<BitmapImage> imageSubject;

        internal BitmapImagePusher(BehaviorSubject<BitmapImage> imageSubject)
        {
            this.imageSubject = imageSubject;
        }

        public override Unit Invoke(BitmapImage image)
        {
            imageSubject.OnNext(image);
            return null;
        }
    }

    /// <summary>
    /// Pushes each string into a BehaviorSubject, so later subscribers first receive the latest
    /// value.
    /// </summary>
    internal sealed class StringSubjectPusher : FSharpFunc<string, Unit>
    {
        public BehaviorSubject<string> stringSubject;

        internal StringSubjectPusher(BehaviorSubject<string> stringSubject)
        {
            this.stringSubject = stringSubject;
        }

        public override Unit Invoke(string value)
        {
            stringSubject.OnNext(value);
            return null;
        }
    }

    /// <summary>
    /// Click handler for the update panel's download link. It checks the link, opens it through
    /// winPars and then hides the panel.
    /// </summary>
    internal sealed class DownloadClickHandler<Key> : FSharpFunc<MouseArgs, Unit>
    {
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getContainer;
        public FSharpRef<FSharpList<IDisposable>> updateDispList;
        public string downloadURL;

        internal DownloadClickHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer, FSharpRef<FSharpList<IDisposable>> updateDispList, string downloadURL)
        {
            this.winPars = winPars;
            this.getContainer = getContainer;
            this.updateDispList = updateDispList;
            this.downloadURL = downloadURL;
        }

        public override Unit Invoke(MouseArgs args)
        {
            // new Uri throws before the checks if downloadURL is null or not an absolute URI, so a
            // bad link fails here rather than at the message below.
            Uri uri = new Uri(downloadURL);
            // The link is opened only when it is well formed and its scheme text begins with
            // "http", so both http and https pass.
            if (uri.IsWellFormedOriginalString() && uri.OriginalString.StartsWith("http"))
            {
                // The link is opened before the update panel is hidden, so if openUrlFunc throws,
                // the panel stays visible.
                winPars.openUrlFunc.Invoke(downloadURL);
                HideUpdateGrid(getContainer, updateDispList, null);
                return null;
            }
            // A rejected link leaves the update panel showing and raises to the caller.
            throw new Exception("Download url was not well formed");
        }
    }

    /// <summary>
    /// Hides the update panel without opening anything.
    /// </summary>
    internal sealed class IgnoreTextBlockMouseHandler : FSharpFunc<MouseArgs, Unit>
    {
        public FSharpFunc<string, Container> getContainer;
        public FSharpRef<FSharpList<IDisposable>> updateDispList;

        internal IgnoreTextBlockMouseHandler(FSharpFunc<string, Container> getContainer, FSharpRef<FSharpList<IDisposable>> updateDispList)
        {
            this.getContainer = getContainer;
            this.updateDispList = updateDispList;
        }

        public override Unit Invoke(MouseArgs args)
        {
            HideUpdateGrid(getContainer, updateDispList, null);
            return null;
        }
    }

    internal sealed class ShowTopMostAction : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;

        internal ShowTopMostAction(ToolsViewModel toolsViewModel, Window toolBarWindow)
        {
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
        }

        public override Unit Invoke(Unit unit)
        {
            // ace is set before makeTopMost is signalled, so anything reacting to makeTopMost
            // already sees ace as true.
            toolsViewModel.Visible.OnNext(true);
            toolBarWindow.makeTopMost.OnNext(null);
            return null;
        }
    }

    internal sealed class DispatchTopMostTask
    {
        public ToolsViewModel toolsViewModel;
        public Window toolBarWindow;

        public DispatchTopMostTask(ToolsViewModel toolsViewModel, Window toolBarWindow)
        {
            this.toolsViewModel = toolsViewModel;
            this.toolBarWindow = toolBarWindow;
        }

        /// <summary>
        /// The task's outcome is never inspected. The top-most action is queued through the
        /// window's dispatch subject whether the task completed, faulted or was cancelled.
        /// </summary>
        internal void Invoke(Task task)
        {
            toolBarWindow.dispatch.OnNext(new ShowTopMostAction(toolsViewModel, toolBarWindow));
        }
    }

#if false // repeat of EpicPenUI.IntialiseEpicPenUIParams (ToolbarWindowCrossPlatform.ToolbarOpenAndInitParams.cs), left out of the build
    public static class EpicPenUI
    {
        /// <summary>
        /// Immutable bundle of the view models and startup settings the interface is initialised
        /// with. The fields are set once in the constructor and exposed only through getters.
        /// </summary>
        public sealed class IntialiseEpicPenUIParams<Key>
        {
            internal EpicPenUIViewModel epicPenUiViewModel;
            internal ToolsViewModel toolsViewModelRef;
            internal SettingsViewModel<Key> settingsViewModelRef;
            internal AboutViewModel aboutViewModelRef;
            internal UpgradeViewModel upgradeViewModelRef;
            internal AdvertisingViewModel advertisingViewModelRef;
            internal object parentWindowRef;
            internal string localStorageDirRef;
            internal double toolbarScaleHintRef;
            internal FSharpFunc<string, Unit> traceWriteLineRef;
            internal bool debugModeFlag;

            public EpicPenUIViewModel epicPenUIViewModel
            {
                get { return epicPenUiViewModel; }
            }

            public ToolsViewModel toolsViewModel
            {
                get { return toolsViewModelRef; }
            }

            public SettingsViewModel<Key> settingsViewModel
            {
                get { return settingsViewModelRef; }
            }

            public AboutViewModel aboutViewModel
            {
                get { return aboutViewModelRef; }
            }

            public UpgradeViewModel upgradeViewModel
            {
                get { return upgradeViewModelRef; }
            }

            public AdvertisingViewModel advertisingViewModel
            {
                get { return advertisingViewModelRef; }
            }

            public object parentWindow
            {
                get { return parentWindowRef; }
            }

            public string localStorageDir
            {
                get { return localStorageDirRef; }
            }

            public double initialToolbarUIScaleHint
            {
                get { return toolbarScaleHintRef; }
            }

            public FSharpFunc<string, Unit> globalTraceWriteLine
            {
                get { return traceWriteLineRef; }
            }

            public bool debugMode
            {
                get { return debugModeFlag; }
            }

            public IntialiseEpicPenUIParams(EpicPenUIViewModel epicPenUIViewModel, ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel,
                                            AboutViewModel aboutViewModel, UpgradeViewModel upgradeViewModel, AdvertisingViewModel advertisingViewModel,
                                            object parentWindow, string localStorageDir, double initialToolbarUIScaleHint, FSharpFunc<string, Unit> globalTraceWriteLine, bool debugMode)
            {
                epicPenUiViewModel = epicPenUIViewModel;
                toolsViewModelRef = toolsViewModel;
                settingsViewModelRef = settingsViewModel;
                aboutViewModelRef = aboutViewModel;
                upgradeViewModelRef = upgradeViewModel;
                advertisingViewModelRef = advertisingViewModel;
                parentWindowRef = parentWindow;
                localStorageDirRef = localStorageDir;
                toolbarScaleHintRef = initialToolbarUIScaleHint;
                traceWriteLineRef = globalTraceWriteLine;
                debugModeFlag = debugMode;
            }

            /// <summary>
            /// %+A prints the record in F#'s structured format, including every public property.
            /// </summary>
            public override string ToString()
            {
                return ExtraTopLevelOperators.PrintFormatToString(
                    new PrintfFormat<FSharpFunc<IntialiseEpicPenUIParams<Key>, string>, Unit, string, string, IntialiseEpicPenUIParams<Key>>("%+A")).Invoke(this);
            }
        }
    }
#endif
}
