/*
 * Wires an About side panel's controls to live state. Function objects derived from FSharpFunc
 * receive values from observables or events and write text, colours, visibility, margins or image
 * sources onto controls reached through an AboutSideWindow's aboutWindow. BindAboutWindow turns an
 * image into a clickable link whose bitmap follows the resolution setting and the button state,
 * keeping each subscription in the panel's dispList. Event adapters come as a subscriber that adds
 * a handler, an unsubscriber that removes it, and a factory that wraps a curried callback into a
 * WPF delegate through a bridge object. A chain of curried wrappers lets one printf-style
 * formatter take all five version arguments in a single call.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Windows;
using FSharp.Control.Reactive;
using System.Reactive.Subjects;

namespace App.Settings
{
  internal static class AboutWindowHelpers
  {
    /// <summary>
    /// Returns the double-resolution bitmap (imageX2) when highRes is true and the normal one
    /// (image) otherwise, cast to the WPF ImageSource the Image control expects.
    /// </summary>
    internal static System.Windows.Media.ImageSource SelectImageSource(bool highRes, CrossPlatformUI.BitmapImage hr) { if (highRes)
    { return (System.Windows.Media.ImageSource)hr.imageX2; }
    else
    { return (System.Windows.Media.ImageSource)hr.image; } }
    /// <summary>
    /// Sets a hand cursor, opens url on left-button release, and swaps the picture whenever the
    /// resolution flag or the button state changes. Both subscriptions are prepended to
    /// aboutSideWindow.dispList, and that list is the only place this method keeps them, so
    /// removing either Cons leaves a live handler with nothing here to dispose it.
    /// </summary>
    internal static void BindAboutWindow(SideWindows.AboutSideWindow aboutSideWindow, Image image, string url, CrossPlatformUI.BitmapImage normalImage, CrossPlatformUI.BitmapImage selectedImage)
    { image.Cursor = Cursors.Hand;
      IDisposable subscription;
      // CreateEvent builds an F# event from an add function, a remove function and a delegate
      // factory; the handler is attached when something subscribes and detached when that
      // subscription is disposed.
      var clickEvent = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(
        new ImageMouseUpSubscriber(image),
        new ImageMouseUpUnsubscriber(image),
        new MouseEventHandlerFactory());
      // robustSubscribe returns the IDisposable that detaches UrlOpener from the image's
      // MouseLeftButtonUp event.
      subscription = UIUtilsCrossPlatform.robustSubscribe<MouseButtonEventArgs>(new UrlOpener(url), clickEvent);
      aboutSideWindow.dispList.contents = FSharpList<IDisposable>.Cons(subscription, aboutSideWindow.dispList.contents);
      var imageUpdater = new ImageSourceUpdater(image, normalImage, selectedImage);
      var buttonStates = UIUtilsWPF.UIElementToButtonsStateObv(image);
      // combineLatest emits nothing until useHighRes and the button-state stream have each
      // produced a value. After that it emits a (highRes, state) pair on every change of either,
      // so the image is redrawn both when it is hovered or selected and when the resolution
      // setting flips.
      subscription = UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, UIUtilsCrossPlatform.ButtonState>>(imageUpdater, FSharp.Control.Reactive.ObservableModule.combineLatest<bool, UIUtilsCrossPlatform.ButtonState>(aboutSideWindow.pars.useHighRes, buttonStates));
      aboutSideWindow.dispList.contents = FSharpList<IDisposable>.Cons(subscription, aboutSideWindow.dispList.contents);
    }
    /// <summary>
    /// Sets opacity to 0 and clears any running opacity animation with a null BeginAnimation, so a
    /// second call restarts the fade from hidden instead of resuming mid-way. The new animation has
    /// no From value, so it starts from 0. It waits 1000 ms, then rises to 1.0 over 1000 ms, and
    /// the element is fully visible about two seconds after the call.
    /// </summary>
    internal static void FadeInElement(UIElement elem)
    { elem.Opacity = 0.0;
      elem.BeginAnimation(UIElement.OpacityProperty, null);
      var animation = new DoubleAnimation(1.0, new Duration(new System.TimeSpan(0, 0, 0, 0, 1000)));
      animation.BeginTime = new Nullable<System.TimeSpan>(new System.TimeSpan(0, 0, 0, 0, 1000));
      elem.BeginAnimation(UIElement.OpacityProperty, animation); }

    internal sealed class BetaRunUpdater : FSharpFunc<bool, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      public override Unit Invoke(bool isBeta)  
      { this.@this.aboutWindow.betaRun.Text = isBeta ? "Beta" : ""; return null; }
    }
  
    /// <summary>
    /// Collapsed rather than Hidden, so testModeGrid takes no layout space while test mode is off.
    /// </summary>
    internal sealed class TestModeVisibilityUpdater : FSharpFunc<bool, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      public override Unit Invoke(bool testMode)  
      { this.@this.aboutWindow.testModeGrid.Visibility = testMode ? Visibility.Visible : Visibility.Collapsed; return null; }
    }
  
    /// <summary>
    /// Last link of the curried version-formatting chain: it applies the suffix string and returns
    /// the finished text.
    /// </summary>
    internal sealed class StringTransform : FSharpFunc<string, string>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, string> Inner;
      [DebuggerNonUserCode]
      internal StringTransform(FSharpFunc<string, string> inner) { this.Inner = inner; }
      public override string Invoke(string value) => this.Inner.Invoke(value);
    }
  
    /// <summary>
    /// Applies the patch number, then wraps the remaining string-to-string function in
    /// StringTransform.
    /// </summary>
    internal sealed class IntToStringTransform : FSharpFunc<int, FSharpFunc<string, string>>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<string, string>> Inner;
      [DebuggerNonUserCode]
      internal IntToStringTransform(FSharpFunc<int, FSharpFunc<string, string>> inner) { this.Inner = inner; }
      public override FSharpFunc<string, string> Invoke(int value) { var inner = Inner.Invoke(value);
        return new StringTransform(inner); }
    }
  
    /// <summary>
    /// Applies the minor number and hands the rest of the function to IntToStringTransform.
    /// </summary>
    internal sealed class CurriedIntTransform : FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> Inner;
      [DebuggerNonUserCode]
      internal CurriedIntTransform(FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> inner) { this.Inner = inner; }
      public override FSharpFunc<int, FSharpFunc<string, string>> Invoke(int value) { var inner = Inner.Invoke(value);
        return new IntToStringTransform(inner); }
    }
  
    /// <summary>
    /// Applies the major number and hands the rest of the function to CurriedIntTransform.
    /// </summary>
    internal sealed class CurriedThreeIntTransform : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>> Inner;
      [DebuggerNonUserCode]
      internal CurriedThreeIntTransform(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>> inner) { this.Inner = inner; }
      public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>> Invoke(int value) { var inner = Inner.Invoke(value);
        return new CurriedIntTransform(inner); }
    }
  
    /// <summary>
    /// Outermost wrapper. It applies the label string, and each later wrapper peels off one more
    /// argument in the order label, major, minor, patch, suffix, which matches the placeholders of
    /// the format passed in.
    /// </summary>
    internal sealed class VersionFormatter : FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>> Inner;
      [DebuggerNonUserCode]
      internal VersionFormatter(FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>> inner) { this.Inner = inner; }
      public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>> Invoke(string value) { var inner = Inner.Invoke(value);
        return new CurriedThreeIntTransform(inner); }
    }
  
    internal sealed class AboutContentUpdater : FSharpFunc<Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>>, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      /// <summary>
      /// The argument nests as (isBeta, (status, ((major, minor, patch), strF))). strF resolves a
      /// list of (Lang, string) pairs from UIStrings to a single string and is applied to every
      /// label here.
      /// </summary>
      public override Unit Invoke(Tuple<bool, Tuple<ViewModel.LicencingStatus, Tuple<Tuple<int, int, int>, FSharpFunc<FSharpList<Tuple<ViewModel.Lang, string>>, string>>>> tupledArg)  
      { var isBeta = tupledArg.Item1;
        // Despite its name, this local holds the whole rest of the tuple; the licensing status
        // itself is its Item1, read into status below.
        var licencingStatus = tupledArg.Item2;
        var patch = licencingStatus.Item2.Item1.Item3;
        var minor = licencingStatus.Item2.Item1.Item2;
        var major = licencingStatus.Item2.Item1.Item1;
        var status = licencingStatus.Item1;
        var strF = licencingStatus.Item2.Item2;
        this.@this.aboutWindow.headerTextBlock.Text = strF.Invoke(UIStrings.Strings.menu_about);
        // The format "%s %i.%i.%i%s" takes the label, major, minor, patch and suffix. For example,
        // label "Version" with 2, 5, 1 and suffix " - abc1234" yields "Version 2.5.1 - abc1234".
        var format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<string, string>>>>>, Unit, string, string, Tuple<string, int, int, int, string>>("%s %i.%i.%i%s"));
        var versionLabel = strF.Invoke(UIStrings.Strings.about_version);
        // Beta builds append " - " plus the first seven characters of GitSHA. Substring(0, 7)
        // needs GitSHA to be non-null and at least seven characters long, or it throws. Non-beta
        // builds append nothing.
        var betaSuffix = isBeta ? PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>(" - %s")).Invoke(this.@this.pars.viewModel.GitSHA.Substring(0, 7)) : "";
        // InvokeFast applies all five arguments in one call. VersionFormatter wraps the format so
        // that each partial application goes through the wrapper chain.
        this.@this.aboutWindow.versionTextRun.Text = FSharpFunc<string, int>.InvokeFast<int, int, string, string>(new VersionFormatter(format), versionLabel, major, minor, patch, betaSuffix);
        this.@this.aboutWindow.licencedToTextBlock.Text = strF.Invoke(UIStrings.Strings.about_licencedto);
        this.@this.aboutWindow.upgradeTextBlock.Text = strF.Invoke(UIStrings.Strings.about_formoretools);
        string licenceTypeText;
        // An unlicensed status shows the personal-use-only text. A licensed status is chosen by
        // the union tag of licenceType: tag 1 gives the academic text, tag 2 the business text,
        // and any other tag the personal-licence text.
        if (status.IsNotLicenced)
        { licenceTypeText = strF.Invoke(UIStrings.Strings.about_forpersonaluseonly); }
        else
        { switch (((ViewModel.LicencingStatus.Licenced)status).Item.licenceType.Tag)
          { case 1:
              licenceTypeText = strF.Invoke(UIStrings.Strings.about_acedemiclicence);
              break;
            case 2:
              licenceTypeText = strF.Invoke(UIStrings.Strings.about_businesslicence);
              break;
            default:
              licenceTypeText = strF.Invoke(UIStrings.Strings.about_personallicence);
              break; } }
        this.@this.aboutWindow.licenceTypeTextBlock.Text = licenceTypeText;
        // The licensee name is cleared when unlicensed, so a name from an earlier licensed state
        // does not remain on screen.
        this.@this.aboutWindow.LicenceeNameTextBlock.Text = status.IsNotLicenced ? "" : 
          ((ViewModel.LicencingStatus.Licenced)status).Item.licenceeName;
        return null; }
    }
  
    internal sealed class LogoTypeUpdater : FSharpFunc<ViewModel.LicencingStatus, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      /// <summary>
      /// Unlicensed shows "basic" in the fixed colour FromArgb(255, 162, 170, 175). Licence tag 1
      /// shows "edu" in magenta, and every other licensed tag, including 2, shows "pro" in cyan.
      /// The tag test here has two outcomes, while the text labels above distinguish three cases.
      /// </summary>
      public override Unit Invoke(ViewModel.LicencingStatus status)  
      { string logoType;
        if (status.IsNotLicenced)
        { logoType = "basic"; }
        else
        { logoType = ((ViewModel.LicencingStatus.Licenced)status).Item.licenceType.Tag == 1 ? "edu" : "pro"; }
        this.@this.aboutWindow.logoTypeTextBlock.Text = logoType;
        System.Drawing.Color logoColor;
        if (status.IsNotLicenced)
        { logoColor = System.Drawing.Color.FromArgb(255, 162, 170, 175); }
        else
        { logoColor = ((ViewModel.LicencingStatus.Licenced)status).Item.licenceType.Tag == 1 ? UIUtilsWPF.UIColors.magenta : UIUtilsWPF.UIColors.cyan; }
        this.@this.aboutWindow.logoTypeTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(logoColor);
        // The two branches are exact opposites: unlicensed hides the licensed-to label and name
        // and shows the upgrade prompt, and licensed does the reverse, so only one of the two
        // groups is ever visible.
        if (status.IsNotLicenced)
        { this.@this.aboutWindow.licencedToTextBlock.Visibility = Visibility.Collapsed;
          this.@this.aboutWindow.LicenceeNameTextBlock.Visibility = Visibility.Collapsed;
          this.@this.aboutWindow.upgradeTextBlock.Visibility = Visibility.Visible; }
        else
        { this.@this.aboutWindow.licencedToTextBlock.Visibility = Visibility.Visible;
          this.@this.aboutWindow.LicenceeNameTextBlock.Visibility = Visibility.Visible;
          this.@this.aboutWindow.upgradeTextBlock.Visibility = Visibility.Collapsed; }
        return null; }
    }
  
    internal sealed class UpgradeColorUpdater : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      /// <summary>
      /// NotSelected gives cyan, AlreadySelected gives magenta, and any other button state gives
      /// gray. Each change rebuilds the brush through colToBrush.
      /// </summary>
      public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)  
      { this.@this.aboutWindow.upgradeTextBlock.Foreground = UIUtilsWPF.colToBrush.Invoke(state.IsNotSelected ? UIUtilsWPF.UIColors.cyan : state.IsAlreadySelected ? UIUtilsWPF.UIColors.magenta : UIUtilsWPF.UIColors.gray);
        return null; }
    }
  
    /// <summary>
    /// Adds a handler to a TextBlock's MouseLeftButtonUp. It serves as the add half of a
    /// CreateEvent pair, together with MouseUpUnsubscriber and a handler factory.
    /// </summary>
    internal sealed class MouseUpSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public TextBlock eventTarget;
      [DebuggerNonUserCode]
      internal MouseUpSubscriber(TextBlock eventTarget) { this.eventTarget = eventTarget; }
      public override Unit Invoke(MouseButtonEventHandler eventDelegate) { eventTarget.MouseLeftButtonUp += eventDelegate;
        return null; }
    }
  
    /// <summary>
    /// Removes the same delegate instance that MouseUpSubscriber added; removal matches on delegate
    /// identity, so it must receive the delegate that was added.
    /// </summary>
    internal sealed class MouseUpUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public TextBlock eventTarget;
      [DebuggerNonUserCode]
      internal MouseUpUnsubscriber(TextBlock eventTarget) { this.eventTarget = eventTarget; }
      public override Unit Invoke(MouseButtonEventHandler eventDelegate) { eventTarget.MouseLeftButtonUp -= eventDelegate;
        return null; }
    }
  
    /// <summary>
    /// Adapts a curried F# callback to the (sender, args) signature of MouseButtonEventHandler.
    /// InvokeFast applies both arguments in one step.
    /// </summary>
    internal sealed class MouseHandlerBridge
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
      public MouseHandlerBridge(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) { this.callback = callback; }
      internal void Invoke(object sender, MouseButtonEventArgs args)
      { FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args); }
    }
  
    /// <summary>
    /// Each call creates a new bridge and delegate, so the unsubscriber must be given the delegate
    /// produced by that same call for removal to work.
    /// </summary>
    internal sealed class MouseHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    { [DebuggerNonUserCode]
      internal MouseHandlerFactory() { }
      public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) =>
          new MouseButtonEventHandler(new MouseHandlerBridge(callback).Invoke);
    }
  
    /// <summary>
    /// Discards the mouse arguments and runs func2 with unit, passed as null.
    /// </summary>
    internal sealed class MouseClickAdapter : FSharpFunc<MouseButtonEventArgs, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Unit, Unit> func2;
      [DebuggerNonUserCode]
      internal MouseClickAdapter(FSharpFunc<Unit, Unit> func2) { this.func2 = func2; }
      public override Unit Invoke(MouseButtonEventArgs x) => this.func2.Invoke(null);
    }
  
    internal sealed class MarginUpdater : FSharpFunc<bool, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutSideWindow @this;
      /// <summary>
      /// showOnRight true gives a 6-unit left margin and no right margin; false gives the reverse.
      /// Top and bottom margins stay at 0.
      /// </summary>
      public override Unit Invoke(bool showOnRight)  
      { this.@this.aboutWindow.Margin = new Thickness(showOnRight ? 6.0 : 0.0, 0.0, showOnRight ? 0.0 : 6.0, 0.0);
        return null; }
    }
  
    internal sealed class ResetInvoker : FSharpFunc<RoutedEventArgs, Unit>
    { public SideWindows.AboutSideWindow Owner;
      [DebuggerNonUserCode]
      internal ResetInvoker(SideWindows.AboutSideWindow owner) { this.Owner = owner; }
      /// <summary>
      /// Calls reset on the owning panel for any routed event and ignores the event arguments.
      /// </summary>
      public override Unit Invoke(RoutedEventArgs x) { Owner.reset();
        return null; }
    }
  
    /// <summary>
    /// Add half of an F# event over the AboutWindow's Loaded event; LoadedUnsubscriber removes the
    /// same delegate.
    /// </summary>
    internal sealed class LoadedSubscriber : FSharpFunc<RoutedEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutWindow eventTarget;
      [DebuggerNonUserCode]
      internal LoadedSubscriber(SideWindows.AboutWindow eventTarget) { this.eventTarget = eventTarget; }
      public override Unit Invoke(RoutedEventHandler eventDelegate) { eventTarget.Loaded += eventDelegate;
        return null; }
    }
  
    internal sealed class LoadedUnsubscriber : FSharpFunc<RoutedEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public SideWindows.AboutWindow eventTarget;
      [DebuggerNonUserCode]
      internal LoadedUnsubscriber(SideWindows.AboutWindow eventTarget) { this.eventTarget = eventTarget; }
      public override Unit Invoke(RoutedEventHandler eventDelegate) { eventTarget.Loaded -= eventDelegate;
        return null; }
    }
  
    /// <summary>
    /// Same adaptation as MouseHandlerBridge, but for RoutedEventHandler, so the Loaded event can
    /// drive a curried callback.
    /// </summary>
    internal sealed class RoutedEventBridge
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback;
      public RoutedEventBridge(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) { this.callback = callback; }
      internal void Invoke(object sender, RoutedEventArgs args)
      { FSharpFunc<object, RoutedEventArgs>.InvokeFast<Unit>(this.callback, sender, args); }
    }
  
    internal sealed class RoutedEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>
    { [DebuggerNonUserCode]
      internal RoutedEventHandlerFactory() { }
      public override RoutedEventHandler Invoke(FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>> callback) =>
          new RoutedEventHandler(new RoutedEventBridge(callback).Invoke);
    }
  
    /// <summary>
    /// The index is ignored, and every call returns a new animation. Each one waits 200 ms and then
    /// eases toward 1.0 over 800 ms, so it ends 1000 ms after it begins. All of them share the one
    /// ExponentialEase instance captured at construction.
    /// </summary>
    internal sealed class EaseAnimationFactory : FSharpFunc<int, DoubleAnimation>
    { public ExponentialEase ease;
      [DebuggerNonUserCode]
      internal EaseAnimationFactory(ExponentialEase ease) { this.ease = ease; }
      public override DoubleAnimation Invoke(int index)  
      { var a = new DoubleAnimation(1.0, new Duration(new System.TimeSpan(0, 0, 0, 0, 800)));
        a.BeginTime = new Nullable<System.TimeSpan>(new System.TimeSpan(0, 0, 0, 0, 200));
        a.EasingFunction = ease;
        return a; }
    }
  
    internal sealed class TimelineAdder : FSharpFunc<DoubleAnimation, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public TimelineCollection objectArg;
      [DebuggerNonUserCode]
      internal TimelineAdder(TimelineCollection objectArg) { this.objectArg = objectArg; }
      /// <summary>
      /// Appends each animation to the captured TimelineCollection in the order the calls arrive.
      /// </summary>
      public override Unit Invoke(DoubleAnimation animation) { this.objectArg.Add(animation);
        return null; }
    }
  
    /// <summary>
    /// Add half of the image click event built in BindAboutWindow; ImageMouseUpUnsubscriber removes
    /// the same delegate when the subscription is disposed.
    /// </summary>
    internal sealed class ImageMouseUpSubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Image image;
      [DebuggerNonUserCode]
      internal ImageMouseUpSubscriber(Image image) { this.image = image; }
      public override Unit Invoke(MouseButtonEventHandler eventDelegate) { this.image.MouseLeftButtonUp += eventDelegate;
        return null; }
    }
  
    internal sealed class ImageMouseUpUnsubscriber : FSharpFunc<MouseButtonEventHandler, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Image image;
      [DebuggerNonUserCode]
      internal ImageMouseUpUnsubscriber(Image image) { this.image = image; }
      public override Unit Invoke(MouseButtonEventHandler eventDelegate) { this.image.MouseLeftButtonUp -= eventDelegate;
        return null; }
    }
  
    /// <summary>
    /// Holds the curried callback that MouseEventHandlerFactory wraps for BindAboutWindow's click
    /// event, and forwards sender and arguments in one InvokeFast.
    /// </summary>
    internal sealed class MouseEventBridge
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback;
      public MouseEventBridge(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) { this.callback = callback; }
      internal void Invoke(object sender, MouseButtonEventArgs args)
      { FSharpFunc<object, MouseButtonEventArgs>.InvokeFast<Unit>(this.callback, sender, args); }
    }
  
    internal sealed class MouseEventHandlerFactory : FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>
    { [DebuggerNonUserCode]
      internal MouseEventHandlerFactory() { }
      public override MouseButtonEventHandler Invoke(FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>> callback) =>
          new MouseButtonEventHandler(new MouseEventBridge(callback).Invoke);
    }
  
    internal sealed class UrlOpener : FSharpFunc<MouseButtonEventArgs, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public string url;
      [DebuggerNonUserCode]
      internal UrlOpener(string url) { this.url = url; }
      /// <summary>
      /// Ignores the event arguments and opens the stored url on every left-button release.
      /// </summary>
      public override Unit Invoke(MouseButtonEventArgs args) { UIUtilsWPF.openUrl(this.url);
        return null; }
    }
  
    internal sealed class ImageSourceUpdater : FSharpFunc<Tuple<bool, UIUtilsCrossPlatform.ButtonState>, Unit>
    { [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Image image;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CrossPlatformUI.BitmapImage normalImage;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public CrossPlatformUI.BitmapImage selectedImage;
      [DebuggerNonUserCode]
      internal ImageSourceUpdater(Image image, CrossPlatformUI.BitmapImage normalImage, CrossPlatformUI.BitmapImage selectedImage)
      {
        this.image = image;
        this.normalImage = normalImage;
        this.selectedImage = selectedImage;
      }
      /// <summary>
      /// Button-state tag 1 selects selectedImage, and any other tag selects normalImage;
      /// SelectImageSource then picks the resolution. For example, (true, tag 1) shows
      /// selectedImage.imageX2, and (false, tag 0) shows normalImage.image.
      /// </summary>
      public override Unit Invoke(Tuple<bool, UIUtilsCrossPlatform.ButtonState> tupledArg)  
      { var highRes = tupledArg.Item1;
        var tag = tupledArg.Item2;
        Image image = this.image;
        System.Windows.Media.ImageSource source;
        if (tag.Tag == 1)
        { source = AboutWindowHelpers.SelectImageSource(highRes, this.selectedImage); }
        else
        { source = AboutWindowHelpers.SelectImageSource(highRes, this.normalImage); }
        image.Source = source;
        return null; }
    }
  
  }
}
