/*
 * Closures that place the toolbar's side windows and build them. Each class subclasses FSharpFunc,
 * keeps its captured state in public fields and does its work in Invoke. State is shared through
 * Rx subjects and FSharpRef cells that several closures read or write: the fit-right flag, the
 * hovered and pressed buttons, the previous window and the list of disposables. The attach
 * closures return an async that first switches to a captured SynchronizationContext. On that
 * context it forces four lazily built side windows, adds their content to "windowContainerInner"
 * and then closes each one.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using System.Threading;
using static CrossPlatformUI;
using SideWindows;

public static partial class ToolbarWindowCrossPlatform
{
    /// <summary>
    /// Second layer of a curried four-int formatter. Applying one int to nextStage leaves a
    /// function of two ints, which is handed to CurriedIntToStringAdapter.
    /// </summary>
    [Serializable]
    internal sealed class EdgeFormatStage2 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>
    {
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> nextStage;

        internal EdgeFormatStage2(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> nextStage)
        {
            this.nextStage = nextStage;
        }

        public override FSharpFunc<int, FSharpFunc<int, string>> Invoke(int arg)
        {
            // Only one argument is applied here, so the result still needs two more ints before it
            // yields the string.
            return new CurriedIntToStringAdapter(nextStage.Invoke(arg));
        }
    }

    /// <summary>
    /// Outer layer of the four-int formatter chain. Invoke applies the first int to firstStage and
    /// wraps the remaining three-int function in EdgeFormatStage2, so the four tuple items are
    /// consumed one at a time.
    /// </summary>
    [Serializable]
    internal sealed class EdgeFormatStage1 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>
    {
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> firstStage;

        internal EdgeFormatStage1(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>> firstStage)
        {
            this.firstStage = firstStage;
        }

        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>> Invoke(int arg)
        {
            return new EdgeFormatStage2(firstStage.Invoke(arg));
        }
    }

    /// <summary>
    /// Writes the four screen-edge distances to the Trace listeners through an F# printf-style
    /// format.
    /// </summary>
    [Serializable]
    internal sealed class ScreenEdgeDistanceLogger : FSharpFunc<Tuple<int, int, int, int>, Unit>
    {
        internal ScreenEdgeDistanceLogger()
        {
        }

        public override Unit Invoke(Tuple<int, int, int, int> screenEdgeDist)
        {
            // The format has four %i placeholders, and they match the four nested int stages in
            // the type argument. Adding or removing a placeholder means changing that type and the
            // wrapper chain as well.
            var format = new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>, Unit, string, string, Tuple<int, int, int, int>>("screenEdgeDist %i, %i - %i, %i");
            var formatter = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, string>>>>>(format);
            // InvokeFast applies Item1 to Item4 in order. For example, (10, 20, 30, 40) writes
            // "screenEdgeDist 10, 20 - 30, 40".
            Trace.WriteLine(FSharpFunc<int, int>.InvokeFast<int, int, string>(new EdgeFormatStage1(formatter), screenEdgeDist.Item1, screenEdgeDist.Item2, screenEdgeDist.Item3, screenEdgeDist.Item4));
            // F# unit is represented as null, so returning null is the normal unit result.
            return null;
        }
    }

    /// <summary>
    /// Disposes every IDisposable held in a shared reference cell and then empties the cell.
    /// </summary>
    [Serializable]
    internal sealed class ClosedDisposer : FSharpFunc<Unit, Unit>
    {
        /// <summary>
        /// The list lives in a ref cell, so disposables added through any holder of the same cell
        /// are seen here.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> disposables;

        internal ClosedDisposer(FSharpRef<FSharpList<IDisposable>> disposables)
        {
            this.disposables = disposables;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // Disposal runs from head to tail. If a Dispose call throws, the later items are not
            // disposed and the cell keeps its old list, because the reset below is never reached.
            for (FSharpList<IDisposable> d = disposables.contents; (!d.IsEmpty); d = d.Tail)
            {
                d.Head.Dispose();
            }

            // Clearing the list means a second invocation disposes nothing, and no item is
            // disposed twice.
            disposables.contents = FSharpList<IDisposable>.Empty;
            return null;
        }
    }

    /// <summary>
    /// Pushes each bool it receives into a BehaviorSubject. Current subscribers get the value, and
    /// it also becomes the value replayed to anyone who subscribes later.
    /// </summary>
    [Serializable]
    internal sealed class BoolSubjectPusher : FSharpFunc<bool, Unit>
    {
        public BehaviorSubject<bool> subject;

        internal BoolSubjectPusher(BehaviorSubject<bool> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(bool value)
        {
            subject.OnNext(value);
            return null;
        }
    }

    /// <summary>
    /// Returns true when the side window width is strictly less than the second distance in the
    /// tuple. For example, width 300 with Item2 = 400 gives true, while width 400 with Item2 = 400
    /// gives false.
    /// </summary>
    [Serializable]
    internal sealed class IsDistanceBelowEdge : FSharpFunc<Tuple<Tuple<int, int, int, int>, double>, bool>
    {
        internal IsDistanceBelowEdge()
        {
        }

        /// <summary>
        /// The pair arrives as one tuple, with the distances first and the width second, so it can
        /// be fed from a combined stream of both values.
        /// </summary>
        public override bool Invoke(Tuple<Tuple<int, int, int, int>, double> tupledArg)
        {
            Tuple<int, int, int, int> screenEdgeDist = tupledArg.Item1;
            double sideWindowWidth = tupledArg.Item2;
            return sideWindowWidth < screenEdgeDist.Item2;
        }
    }

    /// <summary>
    /// Copies each fit-right value into a ref cell, so other code can read the latest result at any
    /// time without subscribing.
    /// </summary>
    [Serializable]
    internal sealed class SetCanMenuFitRight : FSharpFunc<bool, Unit>
    {
        public FSharpRef<bool> canMenuFitRightVal;

        internal SetCanMenuFitRight(FSharpRef<bool> canMenuFitRightVal)
        {
            this.canMenuFitRightVal = canMenuFitRightVal;
        }

        public override Unit Invoke(bool fitRight)
        {
            canMenuFitRightVal.contents = fitRight;
            return null;
        }
    }

    // Move the window container if there is not enough space for both side window and toolbar
    [Serializable]
    internal sealed class WindowContainerMarginSetter : FSharpFunc<Tuple<double, bool>, Unit>
    {
        /// <summary>
        /// Resolves a container by its name. It is called on every event rather than once, so
        /// whichever container is registered under that name at that moment is the one that gets
        /// updated.
        /// </summary>
        public FSharpFunc<string, Container> getContainer;

        internal WindowContainerMarginSetter(FSharpFunc<string, Container> getContainer)
        {
            this.getContainer = getContainer;
        }

        public override Unit Invoke(Tuple<double, bool> tupledArg)
        {
            double sideWindowWidth = tupledArg.Item1;
            bool fitsRight = tupledArg.Item2;
            // The left margin is 570 when the flag is true, otherwise 520 minus the incoming
            // width; top is always 28. For example, sideWindowWidth = 200 with a false flag gives (320, 28, 0,
            // 0). The container is looked up by name on every event.
            getContainer.Invoke("windowContainer").margin.OnNext(new Tuple<double, double, double, double>((fitsRight ? 570 : (520 - sideWindowWidth)), 28, 0, 0));
            return null;
        }
    }

    /// <summary>
    /// Forwards the bool to the wrapped mapper and returns its string unchanged.
    /// </summary>
    [Serializable]
    internal sealed class BoolToStringMapper : FSharpFunc<bool, string>
    {
        public FSharpFunc<bool, string> mapper;

        internal BoolToStringMapper(FSharpFunc<bool, string> mapper)
        {
            this.mapper = mapper;
        }

        public override string Invoke(bool value)
        {
            return mapper.Invoke(value);
        }
    }

    /// <summary>
    /// Formats the fit-right flag with the captured formatter and writes it as trace information.
    /// </summary>
    [Serializable]
    internal sealed class MenuFitLogHandler : FSharpFunc<bool, Unit>
    {
        public FSharpFunc<bool, string> format;

        internal MenuFitLogHandler(FSharpFunc<bool, string> format)
        {
            this.format = format;
        }

        public override Unit Invoke(bool fitsRight)
        {
            Trace.TraceInformation(format.Invoke(fitsRight));
            return null;
        }
    }

    /// <summary>
    /// Publishes OtherButton on every mouse event it receives; the mouse arguments are ignored.
    /// </summary>
    [Serializable]
    internal sealed class OtherButtonHoverForward : FSharpFunc<MouseArgs, Unit>
    {
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

        internal OtherButtonHoverForward(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered)
        {
            this.buttonHovered = buttonHovered;
        }

        public override Unit Invoke(MouseArgs mouseArgs)
        {
            buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
            return null;
        }
    }

    /// <summary>
    /// Does the same as OtherButtonHoverForward and publishes OtherButton for any mouse event, but
    /// as a separate instance, so it can be attached to a second event source.
    /// </summary>
    [Serializable]
    internal sealed class OtherButtonHoverSecondary : FSharpFunc<MouseArgs, Unit>
    {
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;

        internal OtherButtonHoverSecondary(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered)
        {
            this.buttonHovered = buttonHovered;
        }

        public override Unit Invoke(MouseArgs mouseArgs)
        {
            buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
            return null;
        }
    }

    /// <summary>
    /// Delays building the settings side window until Invoke. Each call runs
    /// winPars.settingsWindowFactory again with the stored parameters, so any caching has to come
    /// from the caller, for example a Lazy.
    /// </summary>
    [Serializable]
    internal sealed class SettingsSideWindowFactory<Key> : FSharpFunc<Unit, SideWindows.SideWindow>
    {
        public CreateWindowParams<Key> winPars;
        public CreateSettingsSideWindowParam<Key> pars;

        internal SettingsSideWindowFactory(CreateWindowParams<Key> winPars, CreateSettingsSideWindowParam<Key> pars)
        {
            this.winPars = winPars;
            this.pars = pars;
        }

        public override SideWindows.SideWindow Invoke(Unit unitVar)
        {
            return winPars.settingsWindowFactory.Invoke(pars);
        }
    }

    /// <summary>
    /// Same deferred pattern as the settings factory, but calls helpWindowFactory with the help
    /// parameters.
    /// </summary>
    [Serializable]
    internal sealed class HelpSideWindowFactory<Key> : FSharpFunc<Unit, SideWindows.SideWindow>
    {
        public CreateWindowParams<Key> winPars;
        public CreateHelpSideWindowParam pars;

        internal HelpSideWindowFactory(CreateWindowParams<Key> winPars, CreateHelpSideWindowParam pars)
        {
            this.winPars = winPars;
            this.pars = pars;
        }

        public override SideWindows.SideWindow Invoke(Unit unitVar)
        {
            return winPars.helpWindowFactory.Invoke(pars);
        }
    }

    /// <summary>
    /// Same deferred pattern, but calls upgradeWindowFactory with the upgrade parameters.
    /// </summary>
    [Serializable]
    internal sealed class UpgradeSideWindowFactory<Key> : FSharpFunc<Unit, SideWindows.SideWindow>
    {
        public CreateWindowParams<Key> winPars;
        public CreateUpgradeSideWindowParam pars;

        internal UpgradeSideWindowFactory(CreateWindowParams<Key> winPars, CreateUpgradeSideWindowParam pars)
        {
            this.winPars = winPars;
            this.pars = pars;
        }

        public override SideWindows.SideWindow Invoke(Unit unitVar)
        {
            return winPars.upgradeWindowFactory.Invoke(pars);
        }
    }

    /// <summary>
    /// Turns a unit call into a showBuyScreen notification. A plain Subject keeps nothing, so the
    /// signal is lost if no subscriber is attached when it fires.
    /// </summary>
    [Serializable]
    internal sealed class AboutSideWindowTrigger : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> showBuyScreen;

        internal AboutSideWindowTrigger(Subject<Unit> showBuyScreen)
        {
            this.showBuyScreen = showBuyScreen;
        }

        public override Unit Invoke(Unit unit)
        {
            showBuyScreen.OnNext(unit);
            return null;
        }
    }

    /// <summary>
    /// Queues an action by publishing it on a Subject instead of running it. The action runs only
    /// if some subscriber takes it and invokes it, and with no subscriber it is dropped.
    /// </summary>
    [Serializable]
    internal sealed class DispatchAdapter : FSharpFunc<FSharpFunc<Unit, Unit>, Unit>
    {
        public Subject<FSharpFunc<Unit, Unit>> actions;

        internal DispatchAdapter(Subject<FSharpFunc<Unit, Unit>> actions)
        {
            this.actions = actions;
        }

        public override Unit Invoke(FSharpFunc<Unit, Unit> action)
        {
            actions.OnNext(action);
            return null;
        }
    }

    /// <summary>
    /// Same deferred pattern, but calls aboutWindowFactory with the about parameters.
    /// </summary>
    [Serializable]
    internal sealed class AboutSideWindowFactory<Key> : FSharpFunc<Unit, SideWindows.SideWindow>
    {
        public CreateWindowParams<Key> winPars;
        public CreateAboutSideWindowParam pars;

        internal AboutSideWindowFactory(CreateWindowParams<Key> winPars, CreateAboutSideWindowParam pars)
        {
            this.winPars = winPars;
            this.pars = pars;
        }

        public override SideWindows.SideWindow Invoke(Unit unitVar)
        {
            return winPars.aboutWindowFactory.Invoke(pars);
        }
    }

    /// <summary>
    /// Calls showSideWindow with the shared subjects, the previous-window cell and the upgrade
    /// window. Reading upgradeWindow.Value builds that window on the first call and reuses it on
    /// later calls.
    /// </summary>
    [Serializable]
    internal sealed class SideWindowsHandler : FSharpFunc<Unit, Unit>
    {
        public FSharpFunc<string, Container> getContainer;
        public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
        public BehaviorSubject<double> sideWindowWidth;
        public BehaviorSubject<bool> canMenuFitRight;
        /// <summary>
        /// Because this is a ref cell, any update made through it is seen by every closure that
        /// holds the same cell.
        /// </summary>
        public FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;

        internal SideWindowsHandler(FSharpFunc<string, Container> getContainer, Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed, BehaviorSubject<double> sideWindowWidth, BehaviorSubject<bool> canMenuFitRight, FSharpRef<FSharpOption<SideWindows.SideWindow>> previousWindow, Lazy<SideWindows.SideWindow> upgradeWindow)
        {
            this.getContainer = getContainer;
            this.buttonPressed = buttonPressed;
            this.sideWindowWidth = sideWindowWidth;
            this.canMenuFitRight = canMenuFitRight;
            this.previousWindow = previousWindow;
            this.upgradeWindow = upgradeWindow;
        }

        public override Unit Invoke(Unit unitVar)
        {
            showSideWindow(getContainer, buttonPressed, sideWindowWidth, canMenuFitRight, previousWindow, upgradeWindow.Value, null);
            return null;
        }
    }

    /// <summary>
    /// Creates all four side windows, attaches their content to the inner container, and then
    /// closes each one. The returned async is already complete, because the work happens
    /// synchronously inside Invoke.
    /// </summary>
    [Serializable]
    internal sealed class AttachSideWindowsWorkflow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;
        public Lazy<SideWindows.SideWindow> settingsWindowController;
        public Lazy<SideWindows.SideWindow> helpWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;
        public Lazy<SideWindows.SideWindow> aboutWindow;

        internal AttachSideWindowsWorkflow(FSharpFunc<string, BehaviorSubject<Content[]>> getChildren, Lazy<SideWindows.SideWindow> settingsWindowController, Lazy<SideWindows.SideWindow> helpWindow, Lazy<SideWindows.SideWindow> upgradeWindow, Lazy<SideWindows.SideWindow> aboutWindow)
        {
            this.getChildren = getChildren;
            this.settingsWindowController = settingsWindowController;
            this.helpWindow = helpWindow;
            this.upgradeWindow = upgradeWindow;
            this.aboutWindow = aboutWindow;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // Reading Value forces each window to be built on the thread running this Invoke. When
            // AttachSideWindowsOnContext starts it, that is the captured context.
            var settings = settingsWindowController.Value;
            var helpScreen = helpWindow.Value;
            var aboutScreen = aboutWindow.Value;
            var upgrade = upgradeWindow.Value;

            // getChildren is looked up again for each add. The children are added in the order
            // settings, help, about, upgrade.
            CrossPlatformUI.addChild(getChildren.Invoke("windowContainerInner"), settings.SideWindowContent);
            CrossPlatformUI.addChild(getChildren.Invoke("windowContainerInner"), helpScreen.SideWindowContent);
            CrossPlatformUI.addChild(getChildren.Invoke("windowContainerInner"), aboutScreen.SideWindowContent);
            CrossPlatformUI.addChild(getChildren.Invoke("windowContainerInner"), upgrade.SideWindowContent);

            // Each window is closed only after its content has been added to the container, so
            // every window starts out attached but in its closed state.
            settings.Close();
            helpScreen.Close();
            aboutScreen.Close();
            upgrade.Close();

            // Zero produces an async that finishes with unit straight away.
            return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();
        }
    }

    /// <summary>
    /// Async step that runs computation and then hands its unit result to binder, inside the given
    /// activation.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindContinuation2 : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindContinuation2(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// Builds an async that first switches to the captured SynchronizationContext and then runs the
    /// attach workflow there. Nothing runs until the returned async is started.
    /// </summary>
    [Serializable]
    internal sealed class AttachSideWindowsOnContext : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;
        public Lazy<SideWindows.SideWindow> settingsWindowController;
        public Lazy<SideWindows.SideWindow> helpWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;
        public Lazy<SideWindows.SideWindow> aboutWindow;
        /// <summary>
        /// The context on which the windows are built and attached.
        /// </summary>
        public SynchronizationContext context;

        internal AttachSideWindowsOnContext(FSharpFunc<string, BehaviorSubject<Content[]>> getChildren, Lazy<SideWindows.SideWindow> settingsWindowController, Lazy<SideWindows.SideWindow> helpWindow, Lazy<SideWindows.SideWindow> upgradeWindow, Lazy<SideWindows.SideWindow> aboutWindow, SynchronizationContext context)
        {
            this.getChildren = getChildren;
            this.settingsWindowController = settingsWindowController;
            this.helpWindow = helpWindow;
            this.upgradeWindow = upgradeWindow;
            this.aboutWindow = aboutWindow;
            this.context = context;
        }

        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            // SwitchToContext only describes the switch; no thread change happens until the async
            // runs.
            var syncContext = FSharpAsync.SwitchToContext(context);
            var attach = new AttachSideWindowsWorkflow(getChildren, settingsWindowController, helpWindow, upgradeWindow, aboutWindow);
            // The bind makes the switch finish before the attach workflow starts, so the lazy
            // window creation and addChild calls run on the captured context.
            return AsyncPrimitives.MakeAsync<Unit>(new AsyncBindContinuation2(syncContext, attach));
        }
    }

    /// <summary>
    /// Bind step with the same shape as AsyncBindContinuation2: it runs computation and then binder
    /// within the activation ctxt.
    /// </summary>
    [Serializable]
    internal sealed class AsyncBindStep : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation;
        public FSharpFunc<Unit, FSharpAsync<Unit>> binder;

        internal AsyncBindStep(FSharpAsync<Unit> computation, FSharpFunc<Unit, FSharpAsync<Unit>> binder)
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind<Unit, Unit>(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal sealed partial class AttachSideWindowsClosure : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        /// <summary>
        /// Captures the same children lookup and the same four lazily built windows as the other
        /// attach closures. Sharing those Lazy instances means each window is built at most once,
        /// whichever closure forces it first.
        /// </summary>
        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;
        public Lazy<SideWindows.SideWindow> settingsWindowController;
        public Lazy<SideWindows.SideWindow> helpWindow;
        public Lazy<SideWindows.SideWindow> upgradeWindow;
        public Lazy<SideWindows.SideWindow> aboutWindow;
    }
}
