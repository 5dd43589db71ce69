/*
 * Defines immutable records for two popups. Each popup gets a parameter record and a controller
 * record, and each controller pairs a built Content with F# function values that act on it. Every
 * property is get-only and set once in its constructor, so the subjects, observables and functions
 * passed in are shared by reference, not copied. Every ToString formats its record with F#
 * structured printing.
 */
using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using static ViewModel;
using static CrossPlatformUI;
using static ToolbarButtonUtils;

public static class PopupCommon
{

#region Pro messages

  /// <summary>
  /// Callers run these functions through Invoke, passing null as the F# Unit value.
  /// </summary>
  public sealed class ProToolMarketingPopupController
  {
    public Content proToolMarketingPopup { get; }

    /// <summary>
    /// Unlike the advertising controller's show, this one takes ProButtonParams, so the caller
    /// supplies button-specific parameters on every call.
    /// </summary>
    public FSharpFunc<ProButtonParams, Unit> show { get; }

    public FSharpFunc<Unit, Unit> hide { get; }

    /// <summary>
    /// A function rather than a stored flag, so each call reads the showing state at call time
    /// instead of a value captured at construction.
    /// </summary>
    public FSharpFunc<Unit, bool> isShowing { get; }
    /// <summary>
    /// Stores each argument exactly as given, with no null checks.
    /// </summary>
    public ProToolMarketingPopupController(Content proToolMarketingPopup, FSharpFunc<ProButtonParams, Unit> show, FSharpFunc<Unit, Unit> hide, FSharpFunc<Unit, bool> isShowing)
    {
      this.proToolMarketingPopup = proToolMarketingPopup;
      this.show = show;
      this.hide = hide;
      this.isShowing = isShowing;
    }
    /// <summary>
    /// Builds a printf formatter for this exact type on every call and applies it to this instance;
    /// "%+A" yields F# structured output of the record's properties.
    /// </summary>
    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<ProToolMarketingPopupController, string>>(new PrintfFormat<FSharpFunc<ProToolMarketingPopupController, string>, Unit, string, string, ProToolMarketingPopupController>("%+A")).Invoke(this);
  }
  public sealed class CreateProToolMarketingPopupParams
  {
    /// <summary>
    /// A plain IObservable, so consumers can only subscribe to it, while the BehaviorSubject
    /// properties also expose a current Value and accept OnNext.
    /// </summary>
    public IObservable<bool> showOnRightObv { get; }
    /// <summary>
    /// A BehaviorSubject replays its latest value to each new subscriber, so the current pro state
    /// is known immediately on subscription.
    /// </summary>
    public BehaviorSubject<bool> isPro { get; }
    public BehaviorSubject<Lang> lang { get; }
    public FSharpFunc<Unit, Unit> buyClicked { get; }
    public BehaviorSubject<double> uiScale { get; }
    public FSharpFunc<Unit, Unit> mouseEnter { get; }
    public CreateProToolMarketingPopupParams(IObservable<bool> showOnRightObv, BehaviorSubject<bool> isPro, BehaviorSubject<Lang> lang, FSharpFunc<Unit, Unit> buyClicked, BehaviorSubject<double> uiScale, FSharpFunc<Unit, Unit> mouseEnter)
    {
      this.showOnRightObv = showOnRightObv;
      this.isPro = isPro;
      this.lang = lang;
      this.buyClicked = buyClicked;
      this.uiScale = uiScale;
      this.mouseEnter = mouseEnter;
    }
    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CreateProToolMarketingPopupParams, string>>(new PrintfFormat<FSharpFunc<CreateProToolMarketingPopupParams, string>, Unit, string, string, CreateProToolMarketingPopupParams>("%+A")).Invoke(this);
  }

#endregion

#region advertising popup

  public sealed class AdvertisingPopupController
  {
    public Content advertisingPopup { get; }

    public FSharpFunc<Unit, Unit> show { get; }

    public FSharpFunc<Unit, Unit> hide { get; }
    public AdvertisingPopupController(Content advertisingPopup, FSharpFunc<Unit, Unit> show, FSharpFunc<Unit, Unit> hide)
    {
      this.advertisingPopup = advertisingPopup;
      this.show = show;
      this.hide = hide;
    }
    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AdvertisingPopupController, string>>(new PrintfFormat<FSharpFunc<AdvertisingPopupController, string>, Unit, string, string, AdvertisingPopupController>("%+A")).Invoke(this);
  }
  public sealed class CreateAdvertisingPopupParams
  {
    public IObservable<bool> showOnRightObv { get; }
    public BehaviorSubject<bool> isPro { get; }
    public BehaviorSubject<Lang> lang { get; }
    public AdvertisingViewModel viewModel { get; }
    public BehaviorSubject<double> uiScale { get; }
    /// <summary>
    /// Kept as a raw string; nothing here checks that the directory exists or is non-empty.
    /// </summary>
    public string adContentDir { get; }
    public FSharpFunc<Unit, Unit> popoutCallback { get; }
    public FSharpFunc<Unit, Unit> mouseEnter { get; }
    public CreateAdvertisingPopupParams(IObservable<bool> showOnRightObv, BehaviorSubject<bool> isPro, BehaviorSubject<Lang> lang, AdvertisingViewModel viewModel, BehaviorSubject<double> uiScale, string adContentDir, FSharpFunc<Unit, Unit> popoutCallback, FSharpFunc<Unit, Unit> mouseEnter)
    {
      this.showOnRightObv = showOnRightObv;
      this.isPro = isPro;
      this.lang = lang;
      this.viewModel = viewModel;
      this.uiScale = uiScale;
      this.adContentDir = adContentDir;
      this.popoutCallback = popoutCallback;
      this.mouseEnter = mouseEnter;
    }
    /// <summary>
    /// Same per-call "%+A" formatting as the other records in this file.
    /// </summary>
    public override string ToString() =>
      ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<CreateAdvertisingPopupParams, string>>(new PrintfFormat<FSharpFunc<CreateAdvertisingPopupParams, string>, Unit, string, string, CreateAdvertisingPopupParams>("%+A")).Invoke(this);
  }

#endregion

}
