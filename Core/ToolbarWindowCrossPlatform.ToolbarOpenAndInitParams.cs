/*
 * Wires the toolbar open action. ToolbarOpenHandler publishes MenuButtons.OtherButton, sets ink
 * visibility at once, and schedules a delayed step. That step, ToolbarDispatchHandler, runs as a
 * task continuation. It pushes a MakeToolbarVisible function onto the window's dispatch subject,
 * and whatever observes that subject decides where it runs. The handlers share the same view
 * model, window and makeTopMost references, handed down through fields. NotifyIconClickHandler
 * forwards to a wrapped function, and the nested record gathers the startup inputs for the UI.
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using static ViewModel;
using static CrossPlatformUI;
using static ToolbarButtonUtilsCrossPlatform;

public static partial class ToolbarWindowCrossPlatform
{
  /// <summary>
  /// An F# closure object; its Invoke returns makeTopMost's result, so the caller receives Unit
  /// from the raise step.
  /// </summary>
  internal sealed class MakeToolbarVisible : FSharpFunc<Unit, Unit>
  {
    public ToolsViewModel toolsViewModel;
    public FSharpFunc<Unit, Unit> makeTopMost;
    internal MakeToolbarVisible(ToolsViewModel toolsViewModel, FSharpFunc<Unit, Unit> makeTopMost)
    {
      this.toolsViewModel = toolsViewModel;
      this.makeTopMost = makeTopMost;
    }
    public override Unit Invoke(Unit unit)
    {
      // Visible is set before makeTopMost runs, so the toolbar is shown before it is raised.
      toolsViewModel.Visible.OnNext(true);
      return makeTopMost.Invoke(null);
    }
  }

  /// <summary>
  /// Not an FSharpFunc; its Invoke matches Action&lt;Task&gt; so it can serve as the ContinueWith
  /// callback.
  /// </summary>
  internal sealed class ToolbarDispatchHandler
  {
    public ToolsViewModel toolsViewModel;
    public Window toolBarWindow;
    public FSharpFunc<Unit, Unit> makeTopMost;
    public ToolbarDispatchHandler(ToolsViewModel toolsViewModel, Window toolBarWindow, FSharpFunc<Unit, Unit> makeTopMost)
    {
      this.toolsViewModel = toolsViewModel;
      this.toolBarWindow = toolBarWindow;
      this.makeTopMost = makeTopMost;
    }
    internal void Invoke(Task task)
    {
      // The completed task argument is ignored. A fresh MakeToolbarVisible is built on each call
      // from the captured fields.
      toolBarWindow.dispatch.OnNext(new MakeToolbarVisible(toolsViewModel, makeTopMost));
    }
  }

  internal sealed class ToolbarOpenHandler : FSharpFunc<Unit, Unit>
  {
    public ToolsViewModel toolsViewModel;
    public Window toolBarWindow;
    public FSharpFunc<Unit, Unit> makeTopMost;
    public Subject<MenuButtons> buttonPressed;
    internal ToolbarOpenHandler(ToolsViewModel toolsViewModel, Window toolBarWindow, FSharpFunc<Unit, Unit> makeTopMost, Subject<MenuButtons> buttonPressed)
    {
      this.toolsViewModel = toolsViewModel;
      this.toolBarWindow = toolBarWindow;
      this.makeTopMost = makeTopMost;
      this.buttonPressed = buttonPressed;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      // Published first, so subscribers see the button press before the visibility changes below.
      buttonPressed.OnNext(MenuButtons.OtherButton);
      // 1.0/30.0 s is about 33.3 ms. The continuation is not awaited, so Invoke returns at once
      // and InkVisible becomes true roughly 33 ms before the toolbar's Visible is set.
      Task.Delay(TimeSpan.FromSeconds(1.0 / 30.0)).ContinueWith(new Action<Task>(new ToolbarDispatchHandler(toolsViewModel, toolBarWindow, makeTopMost).Invoke));
      toolsViewModel.InkVisible.OnNext(true);
      // Returns null as the F# Unit value.
      return null;
    }
  }

  internal sealed class NotifyIconClickHandler : FSharpFunc<Unit, Unit>
  {
    public FSharpFunc<Unit, Unit> notifyIconClick;
    internal NotifyIconClickHandler(FSharpFunc<Unit, Unit> notifyIconClick)
    {
      this.notifyIconClick = notifyIconClick;
    }
    /// <summary>
    /// Passes the wrapped function's result straight through.
    /// </summary>
    public override Unit Invoke(Unit unitVar0)
    {
      return notifyIconClick.Invoke(null);
    }
  }

  public static partial class EpicPenUI
  {
    /// <summary>
    /// The generic Key only flows into SettingsViewModel&lt;Key&gt;; no other member depends on it.
    /// </summary>
    public sealed class IntialiseEpicPenUIParams<Key>
    {
      public EpicPenUIViewModel epicPenUIViewModel { get; }
      public ToolsViewModel toolsViewModel { get; }
      public SettingsViewModel<Key> settingsViewModel { get; }
      public AboutViewModel aboutViewModel { get; }
      public UpgradeViewModel upgradeViewModel { get; }
      public AdvertisingViewModel advertisingViewModel { get; }
      /// <summary>
      /// Typed as object, so no specific window type is fixed here.
      /// </summary>
      public object parentWindow { get; }
      public string localStorageDir { get; }
      /// <summary>
      /// Stored as given; no range is enforced on this hint here.
      /// </summary>
      public double initialToolbarUIScaleHint { get; }
      public FSharpFunc<string, Unit> globalTraceWriteLine { get; }
      public bool debugMode { get; }
      public IntialiseEpicPenUIParams(EpicPenUIViewModel epicPenUIViewModel, ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel, AboutViewModel aboutViewModel, UpgradeViewModel upgradeViewModel, AdvertisingViewModel advertisingViewModel, object parentWindow, string localStorageDir, double initialToolbarUIScaleHint, FSharpFunc<string, Unit> globalTraceWriteLine, bool debugMode)
      {
        this.epicPenUIViewModel = epicPenUIViewModel;
        this.toolsViewModel = toolsViewModel;
        this.settingsViewModel = settingsViewModel;
        this.aboutViewModel = aboutViewModel;
        this.upgradeViewModel = upgradeViewModel;
        this.advertisingViewModel = advertisingViewModel;
        this.parentWindow = parentWindow;
        this.localStorageDir = localStorageDir;
        this.initialToolbarUIScaleHint = initialToolbarUIScaleHint;
        this.globalTraceWriteLine = globalTraceWriteLine;
        this.debugMode = debugMode;
      }
      /// <summary>
      /// Uses the same per-call "%+A" structured formatting as the popup records.
      /// </summary>
      public override string ToString() =>
        ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<IntialiseEpicPenUIParams<Key>, string>>(new PrintfFormat<FSharpFunc<IntialiseEpicPenUIParams<Key>, string>, Unit, string, string, IntialiseEpicPenUIParams<Key>>("%+A")).Invoke(this);
    }
  }
}
