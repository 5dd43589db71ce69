/*
 * Builds and drives a WPF popup that promotes a pro toolbar feature with a video, localized title
 * and text, a buy button and a learn-more link. The factory at the end creates the control and
 * wires it to the caller's observables: the side value places the arrows and margin and fills a
 * shared ref cell, the first Loaded event wires hover colors and clicks, language changes refill
 * the texts, and UI scale combined with a `showMenu` subject either hides the popup or calls
 * `ShowForButton`. `ShowForButton` picks the video file, positions the arrows and button stack
 * from the button's row, and slides the content in by animating an opacity-mask transform. The
 * returned controller only pushes values into `showMenu`.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Core;

public static class ProToolMarketingPopoup
{
  /// <summary>
  /// UserControl whose content is injected from ProToolMarketingPopup.xaml; each named-element
  /// property below looks the element up by name on every access rather than caching a field.
  /// </summary>
  public class ProToolMarketingPopup : UserControl, IComponentConnector
  {
    private bool componentsInitialized;

    public ProToolMarketingPopup()
    {
      ((IComponentConnector)this).InitializeComponent();
    }

    public TranslateTransform rightArrowPolygonTransform
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TranslateTransform>(this, "rightArrowPolygonTransform"); }
    }

    public System.Windows.Shapes.Polygon rightArrowPolygon
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Shapes.Polygon>(this, "rightArrowPolygon"); }
    }

    public TranslateTransform leftArrowPolygonTransform
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TranslateTransform>(this, "leftArrowPolygonTransform"); }
    }

    public System.Windows.Shapes.Polygon leftArrowPolygon
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<System.Windows.Shapes.Polygon>(this, "leftArrowPolygon"); }
    }

    public TextBlock activateButtonTextBlock
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TextBlock>(this, "activateButtonTextBlock"); }
    }

    public Border buyButtonBorder
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<Border>(this, "buyButtonBorder"); }
    }

    public TextBlock learnMoreTextBlock
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TextBlock>(this, "learnMoreTextBlock"); }
    }

    public TextBlock textTextBlock
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TextBlock>(this, "textTextBlock"); }
    }

    public TextBlock nameTextBlock
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TextBlock>(this, "nameTextBlock"); }
    }

    public TextBlock videoTextBlock
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TextBlock>(this, "videoTextBlock"); }
    }

    public MediaElement marketingVideo
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<MediaElement>(this, "marketingVideo"); }
    }

    public TranslateTransform stackPanelTransform
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<TranslateTransform>(this, "stackPanelTransform"); }
    }

    public Grid alignmentGrid
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<Grid>(this, "alignmentGrid"); }
    }

    public Grid rootGrid
    {
      get { return FsXaml.MemberAccessor.GetNamedMember<Grid>(this, "rootGrid"); }
    }

    /// <summary>
    /// The flag makes a second call a no-op, so the XAML is injected into this instance at most
    /// once.
    /// </summary>
    void IComponentConnector.InitializeComponent()
    {
      if (!componentsInitialized)
      {
        componentsInitialized = true;
        FsXaml.InjectXaml.@from("ProToolMarketingPopup.xaml", true, this);
      }
    }

    /// <summary>
    /// Left empty because no event wiring comes through here; named elements are reached through
    /// the getters above.
    /// </summary>
    void IComponentConnector.Connect(int connectionId, object target)
    {
    }
  }

  /// <summary>
  /// Maps a button state to the buy button background: magenta on hover, gray while pressed, green
  /// otherwise.
  /// </summary>
  private static System.Drawing.Color BuyButtonStateColor(UIUtilsCrossPlatform.ButtonState state)
  {
    switch (state.Tag)
    {
      case UIUtilsCrossPlatform.ButtonState.Tags.Hover:
        return UIUtilsWPF.UIColors.magenta;
      case UIUtilsCrossPlatform.ButtonState.Tags.Pressed:
        return UIUtilsWPF.UIColors.gray;
      default:
        return UIUtilsWPF.UIColors.green;
    }
  }

  /// <summary>
  /// Same mapping as the buy button, but the resting color is cyan.
  /// </summary>
  private static System.Drawing.Color LearnMoreStateColor(UIUtilsCrossPlatform.ButtonState state)
  {
    switch (state.Tag)
    {
      case UIUtilsCrossPlatform.ButtonState.Tags.Hover:
        return UIUtilsWPF.UIColors.magenta;
      case UIUtilsCrossPlatform.ButtonState.Tags.Pressed:
        return UIUtilsWPF.UIColors.gray;
      default:
        return UIUtilsWPF.UIColors.cyan;
    }
  }

  /// <summary>
  /// Callers pass only `Some` values, since `pars.Value` is read without a check.
  /// </summary>
  internal static void ShowForButton(
    ProToolMarketingPopup proToolMarketingPopup,
    TranslateTransform translateTransform,
    FSharpRef<bool> canMenuFitRightVal,
    FSharpOption<ToolbarButtonUtils.ProButtonParams> pars,
    bool useHDVideo)
  {
    ToolbarButtonUtils.ProButtonParams p = pars.Value;
    string marketingVideoFilename = string.Format("{0}{1}.mp4", p.video, useHDVideo ? "@x2" : "");
    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "video", marketingVideoFilename);
    if (File.Exists(path))
    {
      proToolMarketingPopup.marketingVideo.Source = new Uri(path);
      // When the file is absent the source is cleared and the expected filename is shown as text
      // instead.
      proToolMarketingPopup.videoTextBlock.Text = "";
    }
    else
    {
      proToolMarketingPopup.marketingVideo.Source = null;
      proToolMarketingPopup.videoTextBlock.Text = marketingVideoFilename;
    }

    proToolMarketingPopup.marketingVideo.Opacity = 0.0;
    // Hides the video for 200 ms, the length of the slide animation below; the opacity change goes
    // through the Dispatcher because the delay runs on a thread-pool thread.
    Task.Run(async () =>
    {
      await Task.Delay(200);
      proToolMarketingPopup.Dispatcher.Invoke(() =>
      {
        proToolMarketingPopup.marketingVideo.Opacity = 1.0;
      });
    });

    proToolMarketingPopup.Visibility = Visibility.Visible;
    // Rows are 30 units apart; for row 3, top = 4*30-215 = -95 and buyBtnTop = max(0, 90-180) = 0,
    // while row 8 gives top 55 and buyBtnTop 60, so the buttons stay at 0 until row 7.
    double top = (p.row + 1) * 30.0 - 215.0;
    double buyBtnTop = Math.Max(0.0, p.row * 30.0 - 180.0);
    proToolMarketingPopup.leftArrowPolygonTransform.Y = top;
    proToolMarketingPopup.rightArrowPolygonTransform.Y = top;
    proToolMarketingPopup.stackPanelTransform.Y = buyBtnTop;

    proToolMarketingPopup.Visibility = Visibility.Visible;
    // Removing the running animation first lets the new local X take effect, because an active
    // animation would override it.
    translateTransform.BeginAnimation(TranslateTransform.XProperty, null);
    // The mask starts one popup-width to the left when the side flag is true, or to the right
    // otherwise, then eases to 0 over 200 ms.
    translateTransform.X = canMenuFitRightVal.contents ? -proToolMarketingPopup.ActualWidth : proToolMarketingPopup.ActualWidth;
    translateTransform.BeginAnimation(TranslateTransform.XProperty,
      new DoubleAnimation(
        0.0, //to
        new Duration(new TimeSpan(0, 0, 0, 0, 200))) // duration
      {
        EasingFunction = new ExponentialEase { Exponent = 3.0 }
      });
  }

  /// <summary>
  /// Creates the popup and its subscriptions and returns a controller; the subscription handles are
  /// not kept past each assignment.
  /// </summary>
  public static PopupCommon.ProToolMarketingPopupController createCreateProToolMarketingPopup(PopupCommon.CreateProToolMarketingPopupParams pars)
  {
    var proToolMarketingPopup = new ProToolMarketingPopup();
    IDisposable subscription = UIUtilsCrossPlatform.robustSubscribe<bool>(
      FuncConvert.FromAction<bool>(showOnRight =>
      {
        // Exactly one arrow is visible; on the right side the left arrow shows and the left margin
        // is 580, otherwise the right arrow shows and the margin is 254.
        proToolMarketingPopup.leftArrowPolygon.Visibility =
          showOnRight ? Visibility.Visible : Visibility.Collapsed;
        proToolMarketingPopup.rightArrowPolygon.Visibility =
          showOnRight ? Visibility.Collapsed : Visibility.Visible;
        proToolMarketingPopup.HorizontalAlignment = HorizontalAlignment.Left;
        proToolMarketingPopup.Margin =
          new Thickness(showOnRight ? 580.0 : 254.0, 58.0, 0.0, 0.0);
      }),
      pars.showOnRightObv);

    // Stays hidden until a button is shown through the controller.
    proToolMarketingPopup.Visibility = Visibility.Hidden;

    // Sliding the mask's transform, not the grid itself, is what reveals the content in
    // `ShowForButton`.
    var imgOpacityMask = UIUtilsWPF.WindowOpacityMask();
    var translateTransform = new TranslateTransform(0.0, 0.0);
    imgOpacityMask.Transform = translateTransform;
    proToolMarketingPopup.rootGrid.OpacityMask = imgOpacityMask;

    // `FirstAsync` limits this to the first Loaded event, so the color subscriptions and click
    // handlers are attached once.
    subscription = UIUtilsCrossPlatform.robustSubscribe<RoutedEventArgs>(
      FuncConvert.FromAction<RoutedEventArgs>(_ =>
      {
        var buyButtonBorder = proToolMarketingPopup.buyButtonBorder;
        var eventSubscription = UIUtilsCrossPlatform.robustSubscribe<System.Drawing.Color>(
          FuncConvert.FromAction<System.Drawing.Color>(brush =>
          {
            proToolMarketingPopup.buyButtonBorder.Background = UIUtilsWPF.colToBrush.Invoke(brush);
          }),
          UIUtilsWPF.UIElementToButtonsStateObv(buyButtonBorder).Select(BuyButtonStateColor));

        eventSubscription = UIUtilsCrossPlatform.robustSubscribe<System.Drawing.Color>(
          FuncConvert.FromAction<System.Drawing.Color>(brush =>
          {
            proToolMarketingPopup.learnMoreTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(brush);
          }),
          UIUtilsWPF.UIElementToButtonsStateObv(proToolMarketingPopup.learnMoreTextBlock).Select(LearnMoreStateColor));

        var buyClicked = pars.buyClicked;
        // The learn-more link hides the popup and calls the caller's `buyClicked` with null.
        proToolMarketingPopup.learnMoreTextBlock.MouseUp += (sender, args) =>
        {
          proToolMarketingPopup.Visibility = Visibility.Hidden;
          buyClicked.Invoke(null);
        };

        // The buy button hides the popup and opens the shop payment page in the browser.
        proToolMarketingPopup.buyButtonBorder.MouseUp += (sender, args) =>
        {
          proToolMarketingPopup.Visibility = Visibility.Hidden;
          UIUtilsWPF.openUrl("https://shop.example/payment?ref=toolbar");
        };
      }),
      Observable.FromEvent<RoutedEventHandler, RoutedEventArgs>(
        handler => (sender, args) => handler(args),
        handler => proToolMarketingPopup.Loaded += handler,
        handler => proToolMarketingPopup.Loaded -= handler).FirstAsync());

    // Holds the latest side value from `showOnRightObv`; `ShowForButton` reads it to choose the
    // slide direction.
    var canMenuFitRightVal = new FSharpRef<bool>(false);
    subscription = ObservableModule.subscribe<bool>(
      FuncConvert.FromAction<bool>(s => canMenuFitRightVal.contents = s),
      pars.showOnRightObv);

    // Starts at None so `combineLatest` below can emit as soon as the other source has a value.
    var showMenu = new BehaviorSubject<FSharpOption<ToolbarButtonUtils.ProButtonParams>>(
      FSharpOption<ToolbarButtonUtils.ProButtonParams>.None);

    subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<FSharpOption<ToolbarButtonUtils.ProButtonParams>, ViewModel.Lang>>(
      FuncConvert.FromAction<Tuple<FSharpOption<ToolbarButtonUtils.ProButtonParams>, ViewModel.Lang>>(tupledArg =>
      {
        var p = tupledArg.Item1;
        var lang = tupledArg.Item2;
        // An F# None option is null here, so texts are left unchanged while nothing is shown.
        if (p == null)
        {
          return;
        }
        proToolMarketingPopup.nameTextBlock.Text = UIStrings.getString(lang, p.Value.name);
        proToolMarketingPopup.textTextBlock.Text = UIStrings.getString(lang, p.Value.text);
      }),
      ObservableModule.combineLatest<FSharpOption<ToolbarButtonUtils.ProButtonParams>, ViewModel.Lang>(showMenu, pars.lang));

    // `langMap` supplies a lookup function for the current language; these two fixed labels are
    // refilled whenever it changes.
    subscription = UIUtilsCrossPlatform.robustSubscribe(
      FuncConvert.FromAction<FSharpFunc<Microsoft.FSharp.Collections.FSharpList<Tuple<ViewModel.Lang, string>>, string>>(getStr =>
      {
        proToolMarketingPopup.learnMoreTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_clickhereformoreinfo);
        proToolMarketingPopup.activateButtonTextBlock.Text = getStr.Invoke(UIStrings.Strings.upgrade_buynow);
      }),
      UIUtilsCrossPlatform.langMap(pars.lang));

    // When the video ends it is set back to 1 ms from the start.
    proToolMarketingPopup.marketingVideo.MediaEnded += (sender, args) =>
    {
      proToolMarketingPopup.marketingVideo.Position = TimeSpan.FromMilliseconds(1.0);
    };

    subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<double, FSharpOption<ToolbarButtonUtils.ProButtonParams>>>(
      FuncConvert.FromAction<Tuple<double, FSharpOption<ToolbarButtonUtils.ProButtonParams>>>(tupledArg =>
      {
        var screenScale = tupledArg.Item1;
        var proButton = tupledArg.Item2;
        // Any scale above 1.0 selects the @x2 video file.
        var useHDVideo = screenScale > 1.0;
        // None clears the video source and collapses the popup; Some runs the full show path with
        // the latest scale.
        if (proButton == null)
        {
          proToolMarketingPopup.marketingVideo.Source = null;
          proToolMarketingPopup.Visibility = Visibility.Collapsed;
          return;
        }
        ShowForButton(proToolMarketingPopup, translateTransform, canMenuFitRightVal, proButton, useHDVideo);
      }),
      ObservableModule.combineLatest<double, FSharpOption<ToolbarButtonUtils.ProButtonParams>>(pars.uiScale, showMenu));

    var mouseEnter = pars.mouseEnter;
    // Pointer entry is forwarded to the caller with a null argument.
    proToolMarketingPopup.MouseEnter += (sender, args) => mouseEnter.Invoke(null);

    // The controller wraps the WPF element, a show action that pushes `Some` into `showMenu`, a
    // hide action that pushes None, and a function that returns false.
    return new PopupCommon.ProToolMarketingPopupController(
      CrossPlatformUI.Content.NewWPFElement(proToolMarketingPopup),
      FuncConvert.FromAction<ToolbarButtonUtils.ProButtonParams>(a =>
        showMenu.OnNext(FSharpOption<ToolbarButtonUtils.ProButtonParams>.Some(a))),
      FuncConvert.FromAction(() =>
        showMenu.OnNext(FSharpOption<ToolbarButtonUtils.ProButtonParams>.None)),
      FuncConvert.FromFunc(() => false));
  }
}
