/*
 * Wraps the toolbar's update notice and a few small toolbar callbacks as F# function objects.
 * ShowUpdateNotice takes a download URL and first disposes the subscriptions held in the shared
 * updateDispList reference. It then wires the update grid's mouse-up to OpenDownloadHandler and
 * the ignore text block's mouse-up to DismissClickHandler, and shows the grid with a slide and
 * fade. UpdateInfoPresenter passes an UpdateScreenInfo's download link to a string callback. The
 * other classes convert colours, recolour the ignore text on press, compose or discard bool
 * callbacks and forward click-through changes, while ToolbarState bundles the window's shared
 * objects.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Reactive.Subjects;
using static CrossPlatformUI;
using static ToolbarButtonUtilsCrossPlatform;
using static Images;
using static ViewModel;
using Color = CrossPlatformUI.Color;

public static partial class ToolbarWindowCrossPlatform
{
  internal sealed partial class OpenDownloadHandler<Key> : FSharpFunc<MouseArgs, Unit>
  {
    /// <summary>
    /// Captures the window parameters, the dismissal callback and the URL, which Invoke reads when
    /// the update grid is released.
    /// </summary>
    [DebuggerNonUserCode]
    internal OpenDownloadHandler(ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars, FSharpFunc<Unit, Unit> dismissUpdateUI, string downloadURL)
    {
      this.winPars = winPars;
      this.dismissUpdateUI = dismissUpdateUI;
      this.downloadURL = downloadURL;
    }
    public override Unit Invoke(MouseArgs args)
    {
      // new Uri throws UriFormatException for a relative or malformed string before the checks
      // run; the prefix test accepts http and https, so an ftp link ends in the failure branch.
      Uri url = new Uri(this.downloadURL);
      if (url.IsWellFormedOriginalString() && url.OriginalString.StartsWith("http"))
      {
        // The URL is opened before the notice is dismissed, so if openURL throws, the notice stays
        // on screen.
        this.winPars.openURL.Invoke(this.downloadURL);
        return this.dismissUpdateUI.Invoke(null);
      }
      else
      {
        string s = "Download url was not well formed";
        // Operators.Failure builds an exception carrying the message, which is thrown here instead
        // of opening anything.
        throw Operators.Failure(s);
      }
    }
  }

  [Serializable]
  internal sealed class DismissClickHandler : FSharpFunc<MouseArgs, Unit>
  {
    public FSharpFunc<Unit, Unit> dismissUpdateUI;

    [DebuggerNonUserCode]
    internal DismissClickHandler(FSharpFunc<Unit, Unit> dismissUpdateUI)
    {
      this.dismissUpdateUI = dismissUpdateUI;
    }
    /// <summary>
    /// Ignores the mouse arguments and only runs the dismissal callback.
    /// </summary>
    public override Unit Invoke(MouseArgs args)
    {
      return this.dismissUpdateUI.Invoke(null);
    }
  }

  [Serializable]
  internal sealed class ShowUpdateNotice<Key> : FSharpFunc<string, Unit>
  {
    public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
    public FSharpFunc<string, Container> getGridContainer;
    /// <summary>
    /// Read on each Invoke to choose which side the notice slides in from.
    /// </summary>
    public FSharpRef<bool> fitsOnRightVar;
    /// <summary>
    /// Shared mutable list of subscriptions: each Invoke disposes what it holds and then prepends
    /// its own two new subscriptions.
    /// </summary>
    public FSharpRef<FSharpList<IDisposable>> updateDispList;
    public FSharpFunc<Unit, Unit> dismissUpdateUI;

    [DebuggerNonUserCode]
    internal ShowUpdateNotice(
      ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars,
      FSharpFunc<string, Container> getGridContainer,
      FSharpRef<bool> fitsOnRightVar,
      FSharpRef<FSharpList<IDisposable>> updateDispList,
      FSharpFunc<Unit, Unit> dismissUpdateUI
    )
    {
      this.winPars = winPars;
      this.getGridContainer = getGridContainer;
      this.fitsOnRightVar = fitsOnRightVar;
      this.updateDispList = updateDispList;
      this.dismissUpdateUI = dismissUpdateUI;
    }
    public override Unit Invoke(string downloadURL)
    {
      var dispList = updateDispList.Value;
      Func<IDisposable, Unit> disp = (IDisposable disposable) =>
      {
        disposable.Dispose();
        return null;// Unit
      };
      // Walks the F# list by hand, and the empty list's TailOrNull is null, so for [a; b] it
      // disposes a, then b, and then stops; an empty list disposes nothing.
      FSharpList<IDisposable> xs = dispList;
      FSharpList<IDisposable> rest = xs.TailOrNull;
      while (rest != null)
      {
        var head = xs.HeadOrDefault;
        disp(head);
        xs = rest;
        rest = xs.TailOrNull;
      }
      var callback = new ToolbarWindowCrossPlatform.OpenDownloadHandler<Key>(
          this.winPars,
          this.dismissUpdateUI,
          downloadURL
        );
      // Mouse-up events on the update grid reach OpenDownloadHandler only after a 20 ms delay.
      IDisposable onTap = UIUtilsCrossPlatform.subscribeOnThread(callback, FSharp.Control.Reactive.ObservableModule.delay(TimeSpan.FromMilliseconds(20), getGridContainer.Invoke("updateGrid").mouseUp)
      );
      // Prepending to the shared list lets the next Invoke dispose this subscription before wiring
      // a new one, so repeated notices do not stack tap handlers.
      this.updateDispList.Value = FSharpList<IDisposable>.Cons(onTap, this.updateDispList.Value);
      IDisposable onIgnoreTap = UIUtilsCrossPlatform.robustSubscribe(new DismissClickHandler(this.dismissUpdateUI), getGridContainer.Invoke("ignoreTextBlock").mouseUp);
      this.updateDispList.Value = FSharpList<IDisposable>.Cons(onIgnoreTap, this.updateDispList.Value);
      // Visibility is set first; the animation below then moves the grid in from its offset
      // position while fading from zero opacity.
      this.getGridContainer.Invoke("updateGrid").visible.OnNext(true);
      // Item1 of the current margin is the resting left position that the slide ends on.
      var posTuple = getGridContainer.Invoke("updateGrid").margin.Value;
      var left = posTuple.Item1;
      var updateGrid = getGridContainer.Invoke("updateGrid");
      var animationType = CrossPlatformUI.AnimationType.Left;
      // Example: with a left margin of 100 and fitsOnRightVar true, startLeft is 70 and the grid
      // slides right to 100; when false it starts at 130 and slides left to 100.
      var shift = this.fitsOnRightVar.Value ? -30d : 30d;
      var startLeft = shift + left;
      // Two animations run on the same grid: Left from startLeft to left with the shared ease, and
      // Opacity from 0 to 1 linearly. Both last animationDurationVeryLong milliseconds and leave
      // the optional TimeSpan as None.
      var options = FSharpList<Tuple<Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>.Cons(new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(updateGrid, animationType, FSharpOption<double>.Some(startLeft), left, null, TimeSpan.FromMilliseconds(UIUtilsCrossPlatform.animationDurationVeryLong), UIUtilsCrossPlatform.animationEase), FSharpList<Tuple<Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>.Cons(new Tuple<CrossPlatformUI.Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>(getGridContainer.Invoke("updateGrid"), CrossPlatformUI.AnimationType.Opacity, FSharpOption<double>.Some(0), 1, null, TimeSpan.FromMilliseconds(UIUtilsCrossPlatform.animationDurationVeryLong), CrossPlatformUI.AnimationEase.Linear), FSharpList<Tuple<Container, CrossPlatformUI.AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, CrossPlatformUI.AnimationEase>>.Empty));
      this.getGridContainer.Invoke("updateGrid").animate.OnNext(options);
      return null;// Unit
    }
  }

  [Serializable]
  internal sealed class ColorConverter2 : FSharpFunc<System.Drawing.Color, Color>
  {
    [DebuggerNonUserCode]
    internal ColorConverter2()
    {
    }
    public override Color Invoke(System.Drawing.Color col)
    {
      // Copies the alpha, red, green and blue channels unchanged, in that argument order.
      return new Color(col.A, col.R, col.G, col.B);
    }
  }

  [Serializable]
  internal sealed class ButtonStateColorUpdater2 : FSharpFunc<UIUtilsCrossPlatform.ButtonState, Unit>
  {
    public FSharpFunc<string, TextBlock> getTextBlock;

    [DebuggerNonUserCode]
    internal ButtonStateColorUpdater2(FSharpFunc<string, TextBlock> getTextBlock)
    {
      this.getTextBlock = getTextBlock;
    }
    public override Unit Invoke(UIUtilsCrossPlatform.ButtonState state)
    {
      // The ignore text turns dark gray while the mouse is down on it and cyan otherwise, giving
      // press feedback.
      var c = (state.IsMouseDown) ? UIUtilsCrossPlatform.UIColors.darkGray : UIUtilsCrossPlatform.UIColors.cyan;
      this.getTextBlock.Invoke("ignoreTextBlock").color.OnNext(c);
      return null;
    }
  }

  [Serializable]
  internal sealed class UpdateInfoPresenter : FSharpFunc<UpdateScreenInfo, Unit>
  {
    public FSharpFunc<string, Unit> presentUpdateUI;

    [DebuggerNonUserCode]
    internal UpdateInfoPresenter(FSharpFunc<string, Unit> presentUpdateUI)
    {
      this.presentUpdateUI = presentUpdateUI;
    }
    public override Unit Invoke(UpdateScreenInfo updateInfo)
    {
      // Only the download link of the update info is passed on; its other contents are not used
      // here.
      return presentUpdateUI.Invoke(updateInfo.downloadLink);
    }
  }

  [Serializable]
  internal sealed class NoOpBoolHandler : FSharpFunc<bool, Unit>
  {
    [DebuggerNonUserCode]
    internal NoOpBoolHandler()
    {
    }
    public override Unit Invoke(bool value)
    {
      // Discards the value, since F# unit is returned as null in C#.
      return null;
    }
  }

  [Serializable]
  internal sealed class ChainedBoolAction : FSharpFunc<bool, Unit>
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<bool, Unit> func1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public FSharpFunc<Unit, Unit> func2;

    [DebuggerNonUserCode]
    internal ChainedBoolAction(FSharpFunc<bool, Unit> func1, FSharpFunc<Unit, Unit> func2)
    {
      this.func1 = func1;
      this.func2 = func2;
    }
    public override Unit Invoke(bool x)
    {
      // func1 runs first and its unit result is passed to func2, so func2 runs after func1 and
      // only if func1 returns normally.
      return func2.Invoke(func1.Invoke(x));
    }
  }

  [Serializable]
  internal sealed class ClickThroughSetter : FSharpFunc<bool, Unit>
  {
    public Window toolBarWindow;

    [DebuggerNonUserCode]
    internal ClickThroughSetter(Window toolBarWindow)
    {
      this.toolBarWindow = toolBarWindow;
    }
    public override Unit Invoke(bool clickThrough)
    {
      // Pushes the flag into the window's clickThrough subject, so its subscribers react to the
      // change.
      this.toolBarWindow.clickThrough.OnNext(clickThrough);
      return null;
    }
  }

  [Serializable]
  internal sealed partial class ToolbarState<Key>
  {
    public ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars;
    public ImageCache Images;
    /// <summary>
    /// A BehaviorSubject keeps the latest docked flag, so a new subscriber receives it at once.
    /// </summary>
    public BehaviorSubject<bool> isDocked;
    public ToolsViewModel toolsViewModel;
    public IObservable<bool> isWindowVisible;
    public Container toolBarWindowContainer;
    public Window toolBarWindow;
    public FSharpFunc<string, Content> getContent;
    public FSharpFunc<string, Container> getContainer;
    public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;
    public ToolbarWindowCrossPlatform.ToolbarContent toolbarContent;
    public FSharpFunc<Unit, Unit> makeTopMost;
    public Subject<Unit> mouseUpExt;
    public FSharpFunc<Unit, Unit> hideToolbar;
    /// <summary>
    /// Held as a shared reference, so a list swapped in by one holder of this state is seen by
    /// every other holder.
    /// </summary>
    public FSharpRef<FSharpList<IDisposable>> disposables;
    public FSharpFunc<IDisposable, Unit> handleDis;
    /// <summary>
    /// Subjects through which toolbar code broadcasts button presses and hovers to their
    /// subscribers.
    /// </summary>
    public Subject<MenuButtons> buttonPressed;
    public Subject<MenuButtons> buttonHovered;

    /// <summary>
    /// Copies each argument unchanged into the public field of the same name.
    /// </summary>
    public ToolbarState(
      ToolbarWindowCrossPlatform.CreateWindowParams<Key> winPars,
      ImageCache Images,
      BehaviorSubject<bool> isDocked,
      ToolsViewModel toolsViewModel,
      IObservable<bool> isWindowVisible,
      Container toolBarWindowContainer,
      Window toolBarWindow,
      FSharpFunc<string, Content> getContent,
      FSharpFunc<string, Container> getContainer,
      FSharpFunc<string, BehaviorSubject<Content[]>> getChildren,
      ToolbarWindowCrossPlatform.ToolbarContent toolbarContent,
      FSharpFunc<Unit, Unit> makeTopMost,
      Subject<Unit> mouseUpExt,
      FSharpFunc<Unit, Unit> hideToolbar,
      FSharpRef<FSharpList<IDisposable>> disposables,
      FSharpFunc<IDisposable, Unit> handleDis,
      Subject<MenuButtons> buttonPressed,
      Subject<MenuButtons> buttonHovered
    )
    {
      this.winPars = winPars;
      this.Images = Images;
      this.isDocked = isDocked;
      this.toolsViewModel = toolsViewModel;
      this.isWindowVisible = isWindowVisible;
      this.toolBarWindowContainer = toolBarWindowContainer;
      this.toolBarWindow = toolBarWindow;
      this.getContent = getContent;
      this.getContainer = getContainer;
      this.getChildren = getChildren;
      this.toolbarContent = toolbarContent;
      this.makeTopMost = makeTopMost;
      this.mouseUpExt = mouseUpExt;
      this.hideToolbar = hideToolbar;
      this.disposables = disposables;
      this.handleDis = handleDis;
      this.buttonPressed = buttonPressed;
      this.buttonHovered = buttonHovered;
    }
  }
}
