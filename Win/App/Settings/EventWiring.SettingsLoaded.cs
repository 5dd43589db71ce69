/*
 * When the settings window has loaded, its controls are bound to the settings view model's
 * observables. Check boxes and radio buttons are bound directly. The folder-location row gets
 * styling, hover state, click handling and path text from reactive subscriptions. The three
 * reset/deactivate buttons get an enabled flag combined with their pointer state, plus separate
 * mouse-up click handlers. The hotkey grids are combined into one stream of the first match. The
 * helper classes at the end adapt curried callbacks and add/remove functions for routed events on
 * the window's Loaded event.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Forms;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using SideWindows;
using static ViewModel;

namespace App.Settings
{
  internal static partial class EventWiring
  {
    internal sealed partial class SettingsLoadedHandler : FSharpFunc<RoutedEventArgs, Unit>
    {
      /// <summary>
      /// Must run after Loaded, because the grids and the presentation source exist only once the
      /// window is in the visual tree; the resulting subscriptions live as long as their sources.
      /// </summary>
      public override Unit Invoke(RoutedEventArgs e)
      {
        double deviceScale = PresentationSource.FromVisual(@this.settingsWindow).CompositionTarget.TransformToDevice.M11;
        // Each check box is bound two ways to a view model subject; the last argument is true only
        // for the hotkey, ghost-mode, tool-notification and screenshot boxes.
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.rememberWhenClosedGrid, pars.settingsViewModel.RememberContentWhenClosed, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.eachToolOwnSizeGrid, pars.settingsViewModel.EachToolHasOwnSize, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.startOnLoginGrid, pars.settingsViewModel.StartOnWindowsLogin, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.sendCrashDataGrid, pars.settingsViewModel.SendCrashDataToTANK, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.mouseWheelPenSizeGrid, pars.settingsViewModel.mouseWheelAdjustPenSize, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.checkForUpdatesGrid, pars.settingsViewModel.checkForUpdates, false);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.disableHotkeysGrid, pars.settingsViewModel.HotkeysEnabled, true);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.enableGhostModeGrid, pars.settingsViewModel.ToolbarAlwaysVisibleWhenInkVisible, true);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.turnOffToolNotificationsGrid, pars.settingsViewModel.showTooltipForCurrentTool, true);
        // Both radio buttons share the SaveScreenShotMode subject, so selecting one publishes its
        // own mode and the other reflects the change.
        UIUtilsWPF.createRadioButton<SaveScreenShotMode>(@this.settingsWindow.askWhereToSaveGrid, SaveScreenShotMode.Ask, pars.settingsViewModel.SaveScreenShotMode);
        UIUtilsWPF.createRadioButton<SaveScreenShotMode>(@this.settingsWindow.alwaysSaveToFolderGrid, SaveScreenShotMode.PresetFolder, pars.settingsViewModel.SaveScreenShotMode);
        UIUtilsWPF.createCheckBox2(@this.settingsWindow.takeFullDesktopScreenshotGrid, pars.settingsViewModel.ScreenshotOfRegion, true);
        // Each mode value passes through a matcher built with PresetFolder. ObserveOn the context
        // captured here, the WPF dispatcher's, makes the styler touch the folder grid on the UI
        // thread even if the mode is set elsewhere.
        IObservable<bool> obs = FSharp.Control.Reactive.ObservableModule.map(new SaveModeMatcher(SaveScreenShotMode.PresetFolder), pars.settingsViewModel.SaveScreenShotMode).ObserveOn(SynchronizationContext.Current);
        IDisposable dispose = UIUtilsCrossPlatform.robustSubscribe(new FolderLocationStyler(@this), obs);
        // A BehaviorSubject starts with the grid's current pointer state, so the colorizer paints
        // it immediately rather than on the first mouse move.
        BehaviorSubject<UIUtilsCrossPlatform.ButtonState> source = UIUtilsWPF.UIElementToButtonsStateObv(@this.settingsWindow.folderLocationGrid);
        dispose = UIUtilsCrossPlatform.robustSubscribe(new ButtonStateColorizer(@this), source);
        FolderLocationClickHandler folderLocationClick = new FolderLocationClickHandler(pars);
        Grid grid = @this.settingsWindow.folderLocationGrid;
        // CreateEvent turns the add, remove and handler-factory functions into an IEvent; the
        // handler is attached to the grid only while something is subscribed.
        IEvent<MouseButtonEventHandler, MouseButtonEventArgs> currentEvent = Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddFolderLocationMouseHandler(grid), new MouseUpUnsubscriber(grid), new FolderLocationMouseHandlerFactory());
        // Clicks reach the folder-location handler only when the filter built from pars accepts
        // them.
        dispose = UIUtilsCrossPlatform.robustSubscribe(folderLocationClick, FSharp.Control.Reactive.ObservableModule.filter(new FolderLocationMouseFilter(pars), currentEvent));
        FolderPathHandler folderPathHandler = new FolderPathHandler(@this);
        // combineLatest emits only after both the language map and the folder path have produced a
        // value, then again whenever either changes, so the label is re-rendered on language
        // switches too.
        dispose = UIUtilsCrossPlatform.robustSubscribe(folderPathHandler, FSharp.Control.Reactive.ObservableModule.combineLatest(UIUtilsCrossPlatform.langMap(pars.lang), pars.settingsViewModel.SaveScreenFolderPath));

        ButtonStateCombiner combineButtonState = new ButtonStateCombiner();
        ButtonStateSubjectFactory createButtonState = new ButtonStateSubjectFactory();
        // Each entry is (button grid, enabled source, action); the hotkey reset is enabled by the
        // HotkeysEnabled subject.
        Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>> resetHotkeysEntry =
          new Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>(@this.settingsWindow.resetToDefaultButton,
            pars.settingsViewModel.HotkeysEnabled,
            new ResetHotkeysAction(pars.settingsViewModel.ResetHotkeysClick));
        Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>> resetGeneralEntry =
          new Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>(@this.settingsWindow.generalResetToDefaultButton,
            new BehaviorSubject<bool>(true),
            new ResetGeneralSettingsAction(pars.settingsViewModel.ResetGeneralSettingsClick));
        Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>> deactivateEntry =
          new Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>(@this.settingsWindow.deactivateButton,
            FSharp.Control.Reactive.ObservableModule.map(new DeactivationStateToBoolMapper(), pars.settingsViewModel.DeactivationState),
            new DeactivateAction(@this, pars));
        // Cons prepends, so building from the last entry backwards gives the order hotkeys reset,
        // general reset, deactivate.
        FSharpList<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>> resetButtons =
          FSharpList<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>>.Cons(deactivateEntry, FSharpList<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>>.Empty);
        resetButtons = FSharpList<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>>.Cons(resetGeneralEntry, resetButtons);
        resetButtons = FSharpList<Tuple<Grid, IObservable<bool>, FSharpFunc<Unit, Unit>>>.Cons(resetHotkeysEntry, resetButtons);
        // The first map turns each entry into a button-state subject, and the second pairs it with
        // the enabled flag. Each result is (stream of (enabled, state), grid, action).
        FSharpList<Tuple<IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>, Grid, FSharpFunc<Unit, Unit>>> buttonStates =
          ListModule.Map(combineButtonState, ListModule.Map(createButtonState, resetButtons));

        FSharpFunc<Tuple<IObservable<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>, Grid, FSharpFunc<Unit, Unit>>, Unit> bindButtonState = new ButtonStateBinder();
        // Binding is a side effect per button; the list is walked once, and nothing here keeps the
        // returned subscriptions.
        foreach (var buttonState in buttonStates)
        {
          bindButtonState.Invoke(buttonState);
        }

        SettingsViewModel<Keys> settingsViewModel = pars.settingsViewModel;
        grid = @this.settingsWindow.generalResetToDefaultButton;
        // These mouse-up subscriptions are separate from the enabled-state binding above. Each
        // click handler receives pars, and the hotkey reset handler also receives the view model.
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddGeneralResetMouseHandler(grid), new GridMouseUpUnsubscriber(grid), new GeneralResetMouseHandlerFactory()), new GeneralResetClickHandler(pars));
        grid = @this.settingsWindow.resetToDefaultButton;
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddResetMouseHandler(grid), new GridMouseUpDetacher(grid), new MouseButtonRelayFactory()), new ResetClickHandler(pars, settingsViewModel));
        grid = @this.settingsWindow.deactivateButton;
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new AddDeactivateMouseHandler(grid), new GridMouseUpUnhook(grid), new DeactivateMouseHandlerFactory()), new DeactivateClickHandler(pars));

        HotKeyGridsSource toHotKeyObservable = new HotKeyGridsSource(pars);
        HotKeySubscriptionsDisposer subscribeHotKeys = new HotKeySubscriptionsDisposer(@this, pars, validKeyComboPressed, settingsViewModel);
        FirstHotKeyGridFinder findFirstHotKey = new FirstHotKeyGridFinder();
        // Each hotkey grid becomes a stream of optional (labels per language, key-combo subject,
        // action) values.
        FSharpList<IObservable<FSharpOption<Tuple<FSharpList<Tuple<Lang, string>>, BehaviorSubject<Tuple<Keys, FSharpList<Keys>, bool>>, FSharpFunc<Unit, Unit>>>>> hotKeyObservables =
          ListModule.Map(toHotKeyObservable, hotKeyGrids);
        // Observable.CombineLatest emits nothing until every hotkey stream has produced a value.
        // After that, each change yields the full list, which the finder reduces to one result for
        // the subscriber.
        dispose = UIUtilsCrossPlatform.subscribeAndDispose(subscribeHotKeys, FSharp.Control.Reactive.ObservableModule.map(findFirstHotKey, Observable.CombineLatest(hotKeyObservables)));
        // F# represents unit as null, so null is the required return value of an FSharpFunc
        // returning Unit.
        return null;
      }
    }

    /// <summary>
    /// Adds a routed handler to the window's Loaded event; with LoadedUnsubscriber and
    /// RoutedEventHandlerFactory it matches the add, remove and factory arguments CreateEvent
    /// takes.
    /// </summary>
    [Serializable]
    internal sealed class LoadedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SettingsWindow eventTarget;

      [DebuggerNonUserCode]
      internal LoadedSubscriber(SettingsWindow eventTarget)
      {
        // The window is held so the same instance receives both the add and the later remove.
        this.eventTarget = eventTarget;
      }

      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        eventTarget.Loaded += eventDelegate;
        return null;
      }
    }

    [Serializable]
    internal sealed class LoadedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SettingsWindow eventTarget;

      [DebuggerNonUserCode]
      internal LoadedUnsubscriber(SettingsWindow eventTarget)
      {
        this.eventTarget = eventTarget;
      }

      /// <summary>
      /// Removing must use the same delegate instance that was added, or the handler stays
      /// attached.
      /// </summary>
      public override Unit Invoke(RoutedEventHandler eventDelegate)
      {
        eventTarget.Loaded -= eventDelegate;
        return null;
      }
    }

    /// <summary>
    /// Holds a curried callback so it can be exposed through a two-argument delegate method.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [SpecialName]
    [CompilationMapping(SourceConstructFlags.Closure)]
    internal sealed class CallbackInvoker
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;

      public CallbackInvoker(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        this.callback = callback;
      }

      internal void Invoke(object sender, RoutedEventArgs args)
      {
        // InvokeFast applies sender and args together instead of first producing an intermediate
        // partially applied function.
        FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(callback, sender, args);
      }
    }

    [Serializable]
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    {
      [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory()
      {
      }

      /// <summary>
      /// A new invoker and delegate are created per callback, so each subscription gets a distinct
      /// delegate that its unsubscriber can remove.
      /// </summary>
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback)
      {
        return new RoutedEventHandler(new CallbackInvoker(callback).Invoke);
      }
    }
  }
}
