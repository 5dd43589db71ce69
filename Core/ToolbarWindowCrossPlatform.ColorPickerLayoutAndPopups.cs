using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Reactive.Subjects;
using System.Reactive.Linq;

public static partial class ToolbarWindowCrossPlatform {

#if false // set-B twin of InkVisibilityChangeHandler (ToolbarWindowCrossPlatform.InkVisibilityAnimation.cs), its fields never declared; left out of the build
  internal sealed partial class ToolbarLayoutHandler<Key> : FSharpFunc<bool, Unit>
  {
    internal ToolbarLayoutHandler
      (ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars,
       System.Reactive.Subjects.BehaviorSubject<bool> isDocked,
       ViewModel.ToolsViewModel toolsViewModel,
       FSharpFunc<string, CrossPlatformUI.Container> getContainer,
       FSharpRef<System.Guid> translatingGrid1DebounceToken,
       double topMarginOriginal,
       double topMarginShawdowOriginal)
    {
      this.winPars = winPars;
      this.isDocked = isDocked;
      this.toolsViewModel = toolsViewModel;
      this.getContainer = getContainer;
      this.translatingGrid1DebounceToken = translatingGrid1DebounceToken;
      this.topMarginOriginal = topMarginOriginal;
      this.topMarginShawdowOriginal = topMarginShawdowOriginal;
    }
    /// <summary>
    /// Slides the toolbar, its vertical clip and its shadow when the drawing layer is shown or
    /// hidden. The three animations are queued together, so they run as one step.
    /// </summary>
    public override Unit Invoke(bool visible)
    {
      if (visible)
      {
      }
      else
      {
        // Only hiding replaces the token. A fresh Guid makes it differ from any value read from
        // translatingGrid1DebounceToken before this call.
        this.translatingGrid1DebounceToken.contents = System.Guid.NewGuid();
      }
      FSharpFunc<bool, FSharpFunc<string, string>> inkVisibleFormat =
        Microsoft.FSharp.Core.PrintfModule.PrintFormatToStringThen<FSharpFunc<bool, FSharpFunc<string, string>>>(
          new Microsoft.FSharp.Core.PrintfFormat<
              FSharpFunc<bool, FSharpFunc<string, string>>, Unit, string, string, Tuple<bool, string>>(
              "InkVisible %b %s"));
      ToolbarWindowCrossPlatform.BoolStringFunctionAdapter inkVisibleLog =
        new ToolbarWindowCrossPlatform.BoolStringFunctionAdapter(inkVisibleFormat);
      DateTime dateTime = DateTime.UtcNow;
      // Logs the state with a UTC timestamp in round-trip "o" format.
      Trace.TraceInformation(FSharpFunc<bool, string>.InvokeFast<string>(inkVisibleLog, visible, dateTime.ToString("o")));
      // Each disabled tool row adds 30 to the offset, because that row's height is absent from the
      // toolbar.
      double originalRow1TranslatingGridTopMargin;
      if (this.winPars.enableShapeToolsFlag)
      {
        originalRow1TranslatingGridTopMargin = 0.0;
      }
      else
      {
        originalRow1TranslatingGridTopMargin = 30.0;
      }
      double reminder;
      if (this.winPars.enableScreenshotToolFlag)
      {
         reminder = 0.0;
      }
      else
      {
        reminder = 30.0;
      }

      double topMarginR3 = originalRow1TranslatingGridTopMargin + reminder;
      double topMarginR2;
      if (this.winPars.enableWhiteboardToolFlag)
      {
        topMarginR2 = 0.0;
      }
      else
      {
        topMarginR2 = 30.0;
      }
      // topMarginR1 is the sum over the three optional rows, from 0 to 90. For example, with shape
      // tools off and the other two on, it is 30.
      reminder = topMarginR2 + topMarginR3;
      double topMarginR1 = reminder;


      double topMarginR3R2R1;
      // The adl flag picks the base slide distance, either -300 or -360.
      if (this.toolsViewModel.HideProTools.Value)
      {
        topMarginR3R2R1 = -300.0;
      }
      else
      {
        topMarginR3R2R1 = -330.0 - 30;
      }
      // Final slide offset. For example, adl false with all rows enabled gives -360, and adl true
      // with all rows disabled gives -300 + 90 = -210.
      reminder = topMarginR1 + topMarginR3R2R1;
      // Showing animates from the offset plus topMarginOriginal to topMarginOriginal. Hiding animates
      // from topMarginOriginal to the offset plus topMarginOriginal, so the grid moves up by the offset.
      var setVal = new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(this.getContainer.Invoke("translatingGrid1"), (CrossPlatformUI.AnimationType.Top), FSharpOption<double>.Some((visible ? (reminder) : (0.0)) + this.topMarginOriginal), (visible ? (0.0) : (reminder)) + this.topMarginOriginal, null, TimeSpan.FromMilliseconds(200.0), UIUtilsCrossPlatform.animationEase);
      // Only a docked toolbar moves its clip grid, by 480 - 120 = 360 over 200 ms. Undocked, both
      // ends and the duration are 0, so nothing visibly moves.
      var setVal1 = new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(this.getContainer.Invoke("toolbarVerticleClipTranslationGrid"), (CrossPlatformUI.AnimationType.Top), FSharpOption<double>.Some(visible ? (this.isDocked.Value ? ((480.0) - 120.0) : (0.0)) : (0.0)), (visible ? (0.0) : (this.isDocked.Value ? ((480.0) - 120.0) : (0.0))), null, TimeSpan.FromMilliseconds(this.isDocked.Value ? (200.0) : (0.0)), UIUtilsCrossPlatform.animationEase);

      // The shadow uses the same offset as translatingGrid1, but topMarginShawdowOriginal is added
      // to both ends. This keeps its own resting position.
      var setVal2 =
        new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(
          this.getContainer.Invoke("translatingShawdowGrid"),
          (CrossPlatformUI.AnimationType.Top), 
          FSharpOption<double>.Some((visible ?
              ((this.toolsViewModel.HideProTools.Value ? (-300.0) : (-330.0 - 30))
                 + topMarginR1)
              : (0.0))
            + this.topMarginShawdowOriginal),
          (visible ?
              (0.0) 
              : ((this.toolsViewModel.HideProTools.Value ? (-300.0)
                  : (-330.0 - 30)) + topMarginR1)
            ) + this.topMarginShawdowOriginal,
          null,
          TimeSpan.FromMilliseconds(200.0),
          UIUtilsCrossPlatform.animationEase);

      // All three animations go through translatingGrid1's animate subject in a single list, even
      // though they target different containers.
      this.getContainer.Invoke("translatingGrid1").animate
          .OnNext(
            ListModule.OfArray<
                 Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double,
                 FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>(
              new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double,
                FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>
                   [] {
                     setVal,
                     setVal1,
                     setVal2}));
      // F# Unit is represented as null in C#.
      return null; }}
#endif

  internal sealed class ButtonDisposableCollector : FSharpFunc<IDisposable, Unit>
  {
    public FSharpRef<FSharpList<IDisposable>> buttonDisps;
    internal ButtonDisposableCollector(FSharpRef<FSharpList<IDisposable>> buttonDisps)
    {
      this.buttonDisps = buttonDisps;
    }
    public override Unit Invoke(IDisposable d)
    {
      // New disposables are prepended, so the list holds the most recent one first.
      this.buttonDisps.contents = FSharpList<IDisposable>.Cons(d, this.buttonDisps.contents);
      return null;
    }
  }
  internal sealed class ColorPickerLayoutUpdater<Key> : FSharpFunc<Tuple<bool, Tuple<bool, bool>>, Unit>
  {
    public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
    public FSharpFunc<string, CrossPlatformUI.Container> getContainer;
    public BehaviorSubject<ColorPickerControlCommon.ColorPickerLayoutParams> colorPickerParams;
    internal ColorPickerLayoutUpdater
      (ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars,
       FSharpFunc<string, CrossPlatformUI.Container> getContainer,
       BehaviorSubject<ColorPickerControlCommon.ColorPickerLayoutParams> colorPickerParams)
    {
      this.winPars = winPars;
      this.getContainer = getContainer;
      this.colorPickerParams = colorPickerParams;
    }
    /// <summary>
    /// The argument is (isPro, (hideProTools, expandedColors)). Sizes are set for the background, colour grid,
    /// side menu and colour picker.
    /// </summary>
    public override Unit Invoke(Tuple<bool, Tuple<bool, bool>> tupledArg)
    {
      bool isPro = tupledArg.Item1;
      Tuple<bool, bool> hideProAndExpanded = tupledArg.Item2;
      bool hideProTools = hideProAndExpanded.Item1;
      bool expandedColors = hideProAndExpanded.Item2;
      // Height = 284 when hideProTools or 344 otherwise, plus 30, plus 15 with expandedColors, minus
      // 30 per disabled row. For example, hideProTools without expandedColors and all rows enabled
      // gives 314, and pro tools shown with expandedColors and screenshot off gives 359.
      this.getContainer.Invoke("toolbarBlackBG").height.OnNext(
        FSharpOption<double>.Some(
          (winPars.enableScreenshotToolFlag ? (0.0) : (-30.0))
          + ((winPars.enableWhiteboardToolFlag ? (0.0) : (-30.0))
           + ((winPars.enableShapeToolsFlag ? (0.0) : (-30.0))
           + ((hideProTools ? 284.0 : 344.0) + 30 + (expandedColors ? 15 : 0))))));
      Tuple<double, double, double, double> margin =
        this.getContainer.Invoke("colorsGrid").margin.Value;
      double right = margin.Item3;
      double left = margin.Item1;
      double bottom = margin.Item4;
      // Only the top margin (Item2) changes, and left, right and bottom are kept. Note that the 30
      // binds to the pro-tools-shown branch only. hideProTools without expandedColors gives
      // 252 - 15 = 237, and pro tools shown with expandedColors gives 312.
      this.getContainer.Invoke("colorsGrid").margin.OnNext(
        new Tuple<double, double, double, double>(
          left, 
          (hideProTools ? 252.0 : 282.0 + 30) + (expandedColors ? 0 : (-15)),
          right,
          bottom));
      margin =
        this.getContainer.Invoke("slidingMenuGrid").margin.Value;
      right = margin.Item3;
      left = margin.Item1;
      bottom = margin.Item4;
      // The side menu top stacks several offsets. With isPro the offset is +30. Without isPro, upgrade
      // enabled gives -30 and disabled gives +30. Settings disabled adds 30, and each disabled row
      // subtracts 30. For example, hideProTools, not isPro, upgrade on, no expandedColors, settings on, all rows
      // on: 240 - 30 = 210.
      this.getContainer.Invoke("slidingMenuGrid").margin.OnNext(
        new Tuple<double, double, double, double>(
          left,
          (hideProTools ? 240 : 300) + (isPro ? 30 : (winPars.enableUpgradeFlag ? (-30) : (30))) + (expandedColors ? 15 : 0) + (winPars.enableSettingsWindowFlag ? (0) : (30))  
          + (winPars.enableShapeToolsFlag ? (0) : (-30)) +
           (winPars.enableWhiteboardToolFlag ? (0) : (-30)) +
           (winPars.enableScreenshotToolFlag ? (0) : (-30)),
          right,
          bottom));
      ColorPickerControlCommon.ColorPickerLayoutParams layout = this.colorPickerParams.Value;
      double leftMargin = layout.leftMargin;
      double rightMargin = layout.rightMargin;
      // The first two layout values are carried over unchanged. Only the third is set, to 148 or
      // 208, plus 15 with expandedColors.
      this.colorPickerParams.OnNext(
        new ColorPickerControlCommon.ColorPickerLayoutParams(
          leftMargin, rightMargin, 
          (hideProTools ? (148.0) : (208.0)) + (expandedColors ? 15 : 0)));
      return null; } }

  internal sealed class NoOpProButtonHandler : FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit>
  {
    /// <summary>
    /// Accepts pro button params and does nothing.
    /// </summary>
    public override Unit Invoke(ToolbarButtonUtils.ProButtonParams unused) { return null; }
  }
  internal sealed class NoOpUnitHandler : FSharpFunc<Unit, Unit>
  {
    public override Unit Invoke(Unit unused) { return null; }
  }
  /// <summary>
  /// True only when the second value is strictly greater than 282, so 282 itself fails.
  /// </summary>
  internal sealed class ProPopupFitPredicate : FSharpFunc<Tuple<int, int, int, int>, bool>
  {
    public override bool Invoke(Tuple<int, int, int, int> tupledArg)
    {
      return 282 < tupledArg.Item2;
    }
  }
  internal sealed class ProPopupTrigger : FSharpFunc<Unit, Unit>
  {
    public Subject<Unit> showBuyScreen;
    internal ProPopupTrigger(Subject<Unit> showBuyScreen)
    {
      this.showBuyScreen = showBuyScreen;
    }
    public override Unit Invoke(Unit unit)
    {
      this.showBuyScreen.OnNext(unit);
      return null;
    }
  }
  internal sealed class HoverOtherButtonForwarder : FSharpFunc<Unit, Unit>
  {
    public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;
    internal HoverOtherButtonForwarder(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered)
    {
      this.buttonHovered = buttonHovered;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      this.buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.OtherButton);
      return null;
    }
  }
  internal sealed class ProButtonParamsAdapter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.ProButtonParams, Unit>
  {
    public FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit> showMarketingPopUp;
    internal ProButtonParamsAdapter(FSharpFunc<ToolbarButtonUtils.ProButtonParams, Unit> showMarketingPopUp
      )
    {
      this.showMarketingPopUp = showMarketingPopUp;
    }
    public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.ProButtonParams p)
    {
      // Copies each field into the ToolbarButtonUtils form that showMarketingPopUp accepts.
      var toolbarParams = new ToolbarButtonUtils.ProButtonParams(p.proFlag, p.rowIndex, p.videoSource, p.nameLocalized, p.textLocalized, p.marketingImage);
      this.showMarketingPopUp.Invoke(toolbarParams);
      return null;
    }
  }
  /// <summary>
  /// Same threshold as ProPopupFitPredicate: the second value must exceed 282.
  /// </summary>
  internal sealed class AdPopupFitPredicate : FSharpFunc<Tuple<int, int, int, int>, bool>
  {
    public override bool Invoke(Tuple<int, int, int, int> tupledArg)
    {
      return 282 < tupledArg.Item2;
    }
  }
  internal sealed class AdPopupPressHandler : FSharpFunc<Unit, Unit>
  {
    public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed;
    internal AdPopupPressHandler(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonPressed)
    {
      this.buttonPressed = buttonPressed;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      this.buttonPressed.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.Advertising);
      return null;
    }
  }
  internal sealed class AdPopupHoverHandler : FSharpFunc<Unit, Unit>
  {
    public Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered;
    internal AdPopupHoverHandler(Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons> buttonHovered)
    {
      this.buttonHovered = buttonHovered;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      this.buttonHovered.OnNext(ToolbarButtonUtilsCrossPlatform.MenuButtons.Advertising);
      return null;
    }
  }
  internal sealed class AdButtonSource : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
  {
    public FSharpFunc<Unit, Unit> func2;
    internal AdButtonSource(FSharpFunc<Unit, Unit> func2)
    {
      this.func2 = func2;
    }
    public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
    {
      // The button value is ignored, and any button runs func2.
      return this.func2.Invoke(null);
    }
  }
  internal sealed class AdButtonMatcher : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
  {
    public ToolbarButtonUtilsCrossPlatform.MenuButtons x;
    internal AdButtonMatcher(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
    {
      this.x = x;
    }
    public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons y)
    {
      // Compares with F# generic equality, not reference identity.
      return this.x.Equals(y, LanguagePrimitives.GenericEqualityComparer);
    }
  }
  internal sealed class AdButtonFilter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
  {
    public FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> func1;
    internal AdButtonFilter(FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> func1)
    {
      this.func1 = func1;
    }
    public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
    {
      // Negates func1, so only buttons that func1 rejects pass.
      return (this.func1.Invoke(x) != true);
    }
  }
  internal sealed class MenuButtonsToHidePopupAdapter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
  {
    public FSharpFunc<Unit, Unit> hideMarketingPopoup;
    internal MenuButtonsToHidePopupAdapter(FSharpFunc<Unit, Unit> hideMarketingPopoup)
    {
      this.hideMarketingPopoup = hideMarketingPopoup;
    }
    public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons x)
    {
      // Hides the marketing popup whatever button arrived.
      return this.hideMarketingPopoup.Invoke(null);
    }
  }
  internal sealed class CreateButtonsHandler : FSharpFunc<Unit, Unit>
  {
    public BehaviorSubject<bool> sideMenuVisible;
    internal CreateButtonsHandler(BehaviorSubject<bool> sideMenuVisible)
    {
      this.sideMenuVisible = sideMenuVisible;
    }
    public override Unit Invoke(Unit unitVar0)
    {
      sideMenuVisible.OnNext(true);
      return null;
    }
  }
  internal sealed class SetSideMenuVisibleFalse : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
  {
    public BehaviorSubject<bool> sideMenuVisible;
    internal SetSideMenuVisibleFalse(BehaviorSubject<bool> sideMenuVisible)
    {
      this.sideMenuVisible = sideMenuVisible;
    }
    /// <summary>
    /// Any menu button event hides the side menu, and the button value is ignored.
    /// </summary>
    public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
    {
      this.sideMenuVisible.OnNext(false);
      return null;
    }
  }
  internal sealed class MenuVisibilityHandler : FSharpFunc<bool, Unit>
  {
    public FSharpFunc<string, CrossPlatformUI.Container> getContainer;
    internal MenuVisibilityHandler(FSharpFunc<string, CrossPlatformUI.Container> getContainer)
    {
      this.getContainer = getContainer;
    }
    public override Unit Invoke(bool visible)
    {
      this.getContainer.Invoke("slidingMenuGrid").visible.OnNext(visible);
      return null;
    }
  }
  internal sealed class IntToStringAdapter : FSharpFunc<int, string>
  {
    public FSharpFunc<int, string> wrappedFunc;
    internal IntToStringAdapter(FSharpFunc<int, string> wrappedFunc)
    {
      this.wrappedFunc = wrappedFunc;
    }
    public override string Invoke(int value)
    {
      return this.wrappedFunc.Invoke(value);
    }
  }
  internal sealed class CurriedIntToStringAdapter : FSharpFunc<int, FSharpFunc<int, string>>
  {
    public FSharpFunc<int, FSharpFunc<int, string>> wrappedFunc;
    internal CurriedIntToStringAdapter(FSharpFunc<int, FSharpFunc<int, string>> wrappedFunc)
    {
      this.wrappedFunc = wrappedFunc;
    }
    /// <summary>
    /// Applies the first int now and wraps the partial result, so the second int is applied later
    /// through IntToStringAdapter.
    /// </summary>
    public override FSharpFunc<int, string> Invoke(int value)
    {
      FSharpFunc<int, string> innerFunc;
      innerFunc = this.wrappedFunc.Invoke(value);
      return new ToolbarWindowCrossPlatform.IntToStringAdapter(innerFunc);
    }
  }

}
