/*
 * Connects view-model streams to cross-platform UI elements through reactive subscriptions. Every
 * subscription made here goes through robustSubscribe. That method wraps the callback in
 * SafeInvoker, so a throwing callback leaves the stream running and its error is rethrown as
 * serialized JSON on a separate task. UIElementToButtonsStateObv turns an element's pointer events
 * into a ButtonState subject. imageToButton, the checkbox helpers and createRadioButton build on
 * it to swap images, recolour backgrounds and write clicks back into BehaviorSubjects. The small
 * sealed FSharpFunc classes are the callbacks these helpers hand to F# and Rx functions, and
 * ButtonState is the three-case union they share.
 */
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Newtonsoft.Json;
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Collections;
using App.AboutDialogs;
using static CrossPlatformUI;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;

  public static partial class UIUtilsCrossPlatform{
  /// <summary>
  /// Like HighResImageNames, ImageResourceNames and imagesFile, this returns the current
  /// ThemeResources value on each access; nothing is cached in this class.
  /// </summary>
  internal static string[] LowResImageNames {get{ return ThemeResources.ManifestResourceNames;}}

  internal static string[] HighResImageNames {get{ return ThemeResources.SharedStrings;}}

  /// <summary>
  /// func is wrapped in SafeInvoker first, so an exception for one value is caught before it
  /// reaches the source and later values still arrive. Disposing the result ends the subscription.
  /// </summary>
  public static IDisposable robustSubscribe<T> (FSharpFunc<T, Unit> func, IObservable<T> obv)  {
    FSharpFunc<T, Unit> safeFunc = new SafeInvoker<T>(func);
    return ObservableModule.subscribe<T>(safeFunc, obv);
  }

  /// <summary>
  /// As robustSubscribe, but func runs on the synchronization context of the subscribing thread
  /// (the dispatcher, when called from a UI thread). A thread without one gets the values where
  /// they arise.
  /// </summary>
  public static IDisposable subscribeOnThread<T> (FSharpFunc<T, Unit> func, IObservable<T> obv)  {
    // The context is read at subscription time, on the caller's thread, so values are routed back
    // to that thread's context rather than to whichever thread produces them.
    SynchronizationContext context = SynchronizationContext.Current;
    return robustSubscribe<T>(func, context == null ? obv : obv.ObserveOn(context));
  }

  public static ZipArchive imagesFile {get{ return ThemeResources.ImagesArchive;}}

  /// <summary>
  /// The stream observed on the synchronization context of the calling thread.
  /// </summary>
  public static IObservable<T> mapOnThread<T> (IObservable<T> obv)  {
    // This needs a current synchronization context: Rx's ObserveOn rejects a null one with
    // ArgumentNullException, a case subscribeOnThread avoids by checking first.
    return Observable.ObserveOn<T>(obv, SynchronizationContext.Current);
  }

  /// <summary>
  /// Hands func the string lookup for the current language, and a new one on each change.
  /// </summary>
  public static IDisposable langSubscribe (FSharpFunc<FSharpFunc<FSharpList<Tuple<ViewModel.Lang,string>>, string>, Unit> func, BehaviorSubject<ViewModel.Lang> lang)  {
    // Each lookup comes from langMap. Because lang is a BehaviorSubject, the first lookup arrives
    // during this call, built from the language it holds now.
    return robustSubscribe<FSharpFunc<FSharpList<Tuple<ViewModel.Lang,string>>, string>>(func, langMap(lang));
  }

  /// <summary>
  /// ViewModel.Color has no alpha, so the result is always opaque; a round trip through
  /// absColToVMCol turns Color(128, 10, 20, 30) into Color(255, 10, 20, 30).
  /// </summary>
  public static Color vmColToAbsCol (ViewModel.Color col)  {
    return new Color(255, col.Red, col.Green, col.Blue);
  }

  public static ViewModel.Color absColToVMCol (Color col)  {
    return new ViewModel.Color(col.R, col.G, col.B);
  }

  // Milliseconds; the left-out set-B twin of the ink-visibility animation spells out 200.
  public static double animationDurationLong {get{ return 200.0;}}

  public static double animationDurationVeryLong {get{ return 280.0;}}

  internal static string[] ImageResourceNames {get{ return ThemeResources.ExecutingResourceNames;}}

  /// <summary>
  /// The selector returns Item1 of a pair when isHighRes is true and Item2 otherwise; for example,
  /// given (x, y) it yields x for true and y for false.
  /// </summary>
  internal static FSharpFunc<Tuple<b,b>, b> PickByResolution<b>(bool isHighRes) {
    FSharpFunc<Tuple<b,b>, b> selector = new ResolutionSelector<b>(isHighRes);
    return selector;
  }

  /// <summary>
  /// Only the disposables of the latest value stay alive: on each value, SubscriptionReplacer
  /// disposes every item func returned last time, then stores func's new list in the shared ref.
  /// The ref starts empty, so the first value disposes nothing. Disposing the returned subscription
  /// stops new values but leaves the last list undisposed.
  /// </summary>
  public static IDisposable subscribeAndDispose<T> (FSharpFunc<T, FSharpList<IDisposable>> func, IObservable<T> obv)  {
    FSharpRef<FSharpList<IDisposable>> dispList = new FSharpRef<FSharpList<IDisposable>>(FSharpList<IDisposable>.Empty);
    FSharpFunc<T, Unit> replacer = new SubscriptionReplacer<T>(func, dispList);
    return robustSubscribe(replacer, obv);
  }

  public static IObservable<FSharpFunc<FSharpList<Tuple<ViewModel.Lang,string>>, string>> langMap (BehaviorSubject<ViewModel.Lang> lang)  {
    // LangLabelMapper takes two arguments, and map supplies only the language. Each emitted value
    // is therefore a function still waiting for the (language, text) list, which then calls
    // UIStrings.getString with both.
    FSharpFunc<ViewModel.Lang, FSharpFunc<FSharpList<Tuple<ViewModel.Lang,string>>, string>> mapper = new LangLabelMapper();
    return ObservableModule.map<ViewModel.Lang, FSharpFunc<FSharpList<Tuple<ViewModel.Lang,string>>, string>>(mapper, lang);
  }

  /// <summary>
  /// Each call makes a fresh subject starting at Normal, so a subscriber has a state at once. Enter
  /// and mouse-up push Hover, leave pushes Normal, and mouse-down and stylus-down push MouseDown.
  /// For example, enter, press, release and leave give Normal, Hover, MouseDown, Hover, Normal. The
  /// handlers are attached with AddToObservable, which hands back nothing to remove them with.
  /// </summary>
  public static BehaviorSubject<ButtonState> UIElementToButtonsStateObv (Container elem)  {
    BehaviorSubject<ButtonState> obv = new BehaviorSubject<ButtonState>(ButtonState.Normal);
    FSharpFunc<MouseArgs, Unit> onEnter = new HoverEnterHandler(obv);
    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<MouseArgs>(elem.mouseEnter, onEnter);
    FSharpFunc<MouseArgs, Unit> onLeave = new HoverLeaveHandler(obv);
    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<MouseArgs>(elem.mouseLeave, onLeave);
    FSharpFunc<MouseArgs, Unit> onMouseDown = new MouseDownHandler(obv);
    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<MouseArgs>(elem.mouseDown, onMouseDown);
    FSharpFunc<MouseArgs, Unit> onStylusDown = new StylusDownHandler(obv);
    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<MouseArgs>(elem.stylusDown, onStylusDown);
    FSharpFunc<MouseArgs, Unit> onMouseUp = new MouseUpHoverHandler(obv);
    Microsoft.FSharp.Control.CommonExtensions.AddToObservable<MouseArgs>(elem.mouseUp, onMouseUp);
    return (obv);
  }

  /// <summary>
  /// Builds an image button and adds it to gridChildren: a hand-cursor container whose bitmap is
  /// chosen from normal, hover, mouseDown and select (or a marketing image), plus an optional
  /// badge. proMarketing holds that marketing image, the flag stream that shows it, a second flag
  /// stream for the badge, the badge colour and a value subtracted from the badge's left margin;
  /// None leaves out both image and badge. The main subscription goes to handleDisp for the caller
  /// to dispose. The result is the grid passed in, not the new container.
  /// </summary>
  public static Container imageToButton<a> (BitmapImage normal, BitmapImage hover, BitmapImage mouseDown, BitmapImage select, FSharpOption<Tuple<BitmapImage, IObservable<bool>, IObservable<bool>, Color, double>> proMarketing, IObservable<bool> selected, FSharpOption<BehaviorSubject<bool>> isHovering, FSharpFunc<IDisposable, Unit> handleDisp, IObservable<a> useHighRes, Container grid, BehaviorSubject<Content[]> gridChildren)  {
      Container co = CrossPlatformUI.createNewContainer();
      // This empty bitmap stays until the combined stream first fires. combineLatest fires only
      // after every input has emitted, so selected, useHighRes and, with marketing, its Item2 flag
      // must each produce a value before a real image is shown.
      BehaviorSubject<BitmapImage> imageBitmap = new BehaviorSubject<BitmapImage>(new BitmapImage(new byte[0], new byte[0]));

      co.cursor.OnNext(FSharpOption<Cursor>.Some(Cursor.Hand));

      var buttonStateObv = UIElementToButtonsStateObv(co);
      // F# None is null, hence the object cast. With no hover subject given, a private one
      // starting at false is used.
      BehaviorSubject<bool> isHoveringUnwrapped = (object)isHovering == null ? new BehaviorSubject<bool>(false) : isHovering.Value;
      // The hover subject is true only in the Hover state; a press sets it to false, which lets
      // the selector reach its mouseDown branch.
      IDisposable d2 = robustSubscribe<ButtonState>(new HoverStateUpdater(isHoveringUnwrapped), buttonStateObv);
      // Without marketing this is a constant None, so the selector never takes the marketing
      // branch. With marketing, each Item2 flag maps to Some image for true and None for false.
      IObservable<FSharpOption<BitmapImage>> marketImgObv = (object)proMarketing == null ? new BehaviorSubject<FSharpOption<BitmapImage>>(null) :
        ObservableModule.map<bool, FSharpOption<BitmapImage>>(new MarketImageSelector(proMarketing.Value.Item1), proMarketing.Value.Item2);

      // With no marketing, a fixed false gives the outermost combineLatest a value, so the chain
      // can still fire.
      IObservable<bool> selectProMarketingObv2 = (object)proMarketing == null ? new BehaviorSubject<bool>(false) : proMarketing.Value.Item2;

      FSharpFunc<Tuple<bool, Tuple<FSharpOption<BitmapImage>, Tuple<a, Tuple<bool, Tuple<bool, ButtonState>>>>>, Unit> selectImage = new ButtonImageSelector<a>(normal, hover, mouseDown, select, imageBitmap);

      IObservable<Tuple<bool, ButtonState>> selectedAndState = ObservableModule.combineLatest<bool, ButtonState>(selected, buttonStateObv);
      // The nesting builds (marketing flag, (marketing image, (useHighRes value, (hovering,
      // (selected, state))))), exactly the shape ButtonImageSelector unpacks by Item paths, so
      // reordering here means changing those paths. DistinctUntilChanged keeps repeated hover
      // values from re-running the choice.
      handleDisp.Invoke(robustSubscribe(selectImage, ObservableModule.combineLatest(selectProMarketingObv2, ObservableModule.combineLatest(marketImgObv, ObservableModule.combineLatest(useHighRes, ObservableModule.combineLatest(Observable.DistinctUntilChanged<bool>(isHoveringUnwrapped), selectedAndState))))));

      // The image child pairs co with imageBitmap, the subject that ButtonImageSelector writes
      // each chosen bitmap to.
      CrossPlatformUI.addChild(gridChildren, Content.NewImage(co, imageBitmap));

      if ((object)proMarketing == null) {
      } else {
      var selectedProMarketingObv = proMarketing.Value.Item2;
      var alsoSelectedProMarketingObv = proMarketing.Value.Item3;
      var radUnwrapped = proMarketing.Value.Item5;
      var colorUnwrapped = proMarketing.Value.Item4;
      var badge = CrossPlatformUI.createNewContainer();
      badge.background.OnNext(FSharpOption<Color>.Some(colorUnwrapped));
      badge.width.OnNext(FSharpOption<double>.Some(8.0));
      badge.height.OnNext(FSharpOption<double>.Some(8.0));
      // The badge is an 8 by 8 ellipse pinned top-left, with a left margin of 22 minus Item5 and a
      // top margin of 2; for example, Item5 = 4 gives a left margin of 18.
      badge.margin.OnNext(new Tuple<double, double, double, double>(22.0 - radUnwrapped, 2.0, 0.0, 0.0));
      badge.verticalAlignment.OnNext(VerticalAlignment.Top);
      badge.horozontalAlignment.OnNext(HorizontalAlignment.Left);
      // Hit testing is off, so the badge takes no pointer input of its own.
      badge.hitTestVisible.OnNext(false);

      CrossPlatformUI.addChild(gridChildren, Content.NewEllipse(badge));

      // The badge shows only while the Item3 flag is true and the Item2 flag, which also shows the
      // marketing image, is false.
      FSharpFunc<Tuple<bool, bool>, Unit> onNextFunc = new VisibilityUpdater(badge);
      var combinedObservable = ObservableModule.combineLatest<bool, bool>(selectedProMarketingObv, alsoSelectedProMarketingObv);

      // Same precondition as mapOnThread: the calling thread needs a synchronization context here.
      var observedOnCurrentContext = Observable.ObserveOn(combinedObservable, SynchronizationContext.Current);
      d2 = robustSubscribe(onNextFunc, observedOnCurrentContext);
      }

      return (grid);
    }

  /// <summary>
  /// Makes a box and its label act as one checkbox bound to boolVal. A press over either runs
  /// CheckBoxClickHandler, hover or press over either lightens the box background, and a release
  /// over either flips boolVal. Pressing on the label and releasing on the box therefore still
  /// toggles once. None of the subscriptions is handed back to the caller.
  /// </summary>
  public static void createCheckBox (Container textBlockContainer, TextBlock textBlock, Container checkBoxGrid, BehaviorSubject<Content[]> checkBoxGridChildren, BehaviorSubject<bool> boolVal, bool flipVal)  {
    IDisposable d1 = robustSubscribe<bool>(new NoOpTickHandler(), boolVal);
      CheckBoxClickHandler clickHandler = new CheckBoxClickHandler(boolVal, flipVal);
      d1 = robustSubscribe<MouseArgs>(clickHandler,
        Observable.Merge<MouseArgs>
        (
          checkBoxGrid.mouseDown,
          textBlockContainer.mouseDown
        )
      );
      // The streams are merged rather than combined, so the latest event from either element sets
      // the colour. Passing from box to label ends on Normal if the label's enter arrives before
      // the box's leave.
      var buttonStates = 
          Observable.Merge<ButtonState>
          (
            UIElementToButtonsStateObv(checkBoxGrid),
            UIElementToButtonsStateObv(textBlockContainer)
          );
      d1 = robustSubscribe<ButtonState>(new CheckBoxBackgroundUpdater(checkBoxGrid), buttonStates);

      // Toggling happens on release, not press: each release reads boolVal.Value and pushes its
      // negation.
      d1 = robustSubscribe<MouseArgs>(new CheckBoxToggleOnUp(boolVal), 
        Observable.Merge<MouseArgs>(
          checkBoxGrid.mouseUp,
          textBlockContainer.mouseUp
        ));
  }

  /// <summary>
  /// Same wiring as createCheckBox, except the label container is the first TextBlock child and the
  /// box is the first Grid child in gridCildren's current value. Children added later are not
  /// searched, and SeqModule.Item throws if either kind is absent.
  /// </summary>
  public static void createCheckBox2 (Container grid, BehaviorSubject<Content[]> gridCildren, BehaviorSubject<bool> boolVal, bool flipVal)  {
          var textBlockChild = SeqModule.Item<Content>(0, SeqModule.Filter<Content>(new TextBlockContentFilter(), gridCildren.Value));
          // Tag 1 is the TextBlock case the filter already picked, so this cast holds for any
          // filtered item; Tag 2 below is the Grid case in the same way.
          var textBlockContent = textBlockChild.Tag == 1 ? (Content.TextBlock)textBlockChild : throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\UIUtilsCrossPlatform.fs", 324, 11);

          Container textBlockContainer = textBlockContent.Item1;

          var gridChild = SeqModule.Item<Content>(0, SeqModule.Filter<Content>(new GridContentFilter(), gridCildren.Value));
          var gridContent = gridChild.Tag == 2 ? (Content.Grid)gridChild : throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\UIUtilsCrossPlatform.fs", 328, 11);
          Container checkBoxGrid = gridContent.Item1;

        IDisposable d1 = robustSubscribe<bool>(new NoOpTickObserver(), boolVal);
      CheckBoxGridClickHandler clickHandler = new CheckBoxGridClickHandler(boolVal, flipVal);

      d1 = robustSubscribe<MouseArgs>(clickHandler,
        Observable.Merge<MouseArgs>(
                checkBoxGrid.mouseDown,
                textBlockContainer.mouseDown
                ));
      var buttonStates = Observable.Merge<ButtonState>(UIElementToButtonsStateObv(checkBoxGrid), UIElementToButtonsStateObv(textBlockContainer));
      // Same colours as CheckBoxBackgroundUpdater: 204 gray on hover or press, 184 otherwise.
      d1 = robustSubscribe<ButtonState>(new ButtonBackgroundUpdater(checkBoxGrid), buttonStates);
      d1 = robustSubscribe<MouseArgs>(new CheckBoxGridToggleOnUp(boolVal), 
                   Observable.Merge<MouseArgs>
                       (
                           checkBoxGrid.mouseUp,
                           textBlockContainer.mouseUp
                       )
                   );
  }

  /// <summary>
  /// Makes the labelled grid in gridChildren one option bound to valObv: releasing over its grid or
  /// label pushes value into valObv. Options sharing valObv therefore exclude one another. The
  /// hover ring is the first Ellipse inside the first Grid child, and only the current child arrays
  /// are searched. Any missing part makes SeqModule.Item throw.
  /// </summary>
  public static void createRadioButton<T> (Container grid, BehaviorSubject<Content[]> gridChildren, T value, BehaviorSubject<T> valObv)  {
          var textBlockChild = SeqModule.Item<Content>(0, SeqModule.Filter<Content>(new RadioTextBlockFilter(), gridChildren.Value));
          var textBlockContent = textBlockChild.Tag == 1 ? (Content.TextBlock)textBlockChild : throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\UIUtilsCrossPlatform.fs", 406, 11);

          Container textBlockContainer = textBlockContent.Item1;

          var gridChild = SeqModule.Item<Content>(0, SeqModule.Filter<Content>(new RadioGridFilter(), gridChildren.Value));
          var gridContent = gridChild.Tag == 2 ? (Content.Grid)gridChild : throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\UIUtilsCrossPlatform.fs", 410, 11);

          Container checkBoxGrid = gridContent.Item1
          ;
          BehaviorSubject<Content[]> checkBoxGridCildren = gridContent.Item2;

          var ellipseChild = SeqModule.Item<Content>(0, SeqModule.Filter<Content>(new EllipseContentFilter(), checkBoxGridCildren.Value));
          // Tag 6 is the Ellipse case, matching the filter on the grid's own children.
          var ellipseContent = ellipseChild.Tag == 6 ? (Content.Ellipse)ellipseChild : throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\UIUtilsCrossPlatform.fs", 414, 11);

          Container circle = ellipseContent.Item;
          // Maps each valObv value to whether it equals this option's value, using F# generic
          // equality, and drops repeats.
          IDisposable d1 = robustSubscribe<bool>(new NoOpSelectHandler(), Observable.DistinctUntilChanged<bool>(ObservableModule.map<T, bool>(new EqualityPredicate<T>(value), valObv)));

          // Only the ellipse is recoloured, not the grid, from hover or press on either element.
          d1 = robustSubscribe<ButtonState>(new BigCircleBackgroundUpdater(circle), Observable.Merge<ButtonState>(
          UIElementToButtonsStateObv(checkBoxGrid),
          UIElementToButtonsStateObv(textBlockContainer)
          ));

          // This pushes value even if it is already selected. A BehaviorSubject does not filter
          // repeats, so valObv subscribers see it again.
          d1 = robustSubscribe<MouseArgs>(new ValueSelectOnClick<T>(value, valObv), 
          Observable.Merge<MouseArgs>
              (
                  checkBoxGrid.mouseUp,
                  textBlockContainer.mouseUp
              )
          );
  }

  /// <summary>
  /// Schedules func to run once after delay milliseconds on the calling thread's synchronization
  /// context, and returns at once. The context is read here because the code after the sleep runs
  /// on a pool thread, where Current may differ. AsyncDelayedRun sleeps, AsyncSwitchContext moves
  /// to the context and AsyncFuncRunner calls func.
  /// </summary>
  public static void delayFunc (int delay, FSharpFunc<Unit, Unit> func)  {
    SynchronizationContext context = SynchronizationContext.Current;
    FSharpAsync<Unit> delayed = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay<Unit>(new AsyncDelayedRun(delay, func, context));
    // Passing null for the optional token means the default cancellation token applies; nothing
    // returned here can cancel it.
    FSharpAsync.Start(delayed, null);
  }

  /// <summary>
  /// Only the academic and business cases are tested; any other licence type maps to "Personal".
  /// </summary>
  public static string licenceTypeToStr (ViewModel.LicenceType _arg1)  {if (_arg1.IsAcedemic) {return "Acedemic";} else if (_arg1.IsBusiness)  {return "Business";} else   {return "Personal";}}

  public static AnimationEase animationEase {get{ return ThemeResources.ExpoEase;}}

  /// <summary>
  /// Sends each message to the System.Diagnostics.Trace listeners and returns unit.
  /// </summary>
  internal sealed class TraceLogger : FSharpFunc<string, Unit> {
    internal TraceLogger(){
    }

    public override Unit Invoke(string message)  {
      Trace.WriteLine(message);
      return null;
    }
  }

  internal sealed class ExceptionThrower {
    public string estring;

    public ExceptionThrower(string estring){
      this.estring = estring;
    }

    /// <summary>
    /// Runs on the task started by SafeInvoker and throws a plain Exception whose message is the
    /// serialized original.
    /// </summary>
    internal Task Invoke()  {throw new Exception(estring);}
  }

  /// <summary>
  /// The guard used by robustSubscribe forwards each value to func and returns its result. On an
  /// exception it returns unit instead, so the observable sees a normal return.
  /// </summary>
  internal sealed class SafeInvoker<T> : FSharpFunc<T, Unit> {
    public FSharpFunc<T, Unit> func;

    internal SafeInvoker(FSharpFunc<T, Unit> func){
      this.func = func;
    }

    public override Unit Invoke (T value)  {
      Unit result;
      try { result = func.Invoke(value); }
      catch (Exception ex){
        // Json.NET serializes an Exception through its serialization data, so the text carries the
        // original's type name, message and stack trace.
        string estring = JsonConvert.SerializeObject(ex);
        Func<Task> throwLater = new Func<Task>(new ExceptionThrower(estring).Invoke);
        // The rethrow happens on a pool thread via Task.Run and the task is not awaited, so it
        // cannot unwind into the observable that called Invoke.
        Task task = Task.Run(throwLater);
        result = null;
      }
      return result;
    }
  }

  internal sealed class HighResNameMatcher : FSharpFunc<string, bool> {
    public string highResName;

    internal HighResNameMatcher(string highResName){
      this.highResName = highResName;
    }

    /// <summary>
    /// String.Equals on two strings is ordinal and case-sensitive, so only an exact name match
    /// counts.
    /// </summary>
    public override bool Invoke (string name)  {return String.Equals(highResName, name);}
  }

  internal sealed class ZipEntryNameSelector : FSharpFunc<ZipArchiveEntry, string> {
    internal ZipEntryNameSelector(){
    }

    /// <summary>
    /// ZipArchiveEntry.Name is the part after the last directory separator; for example,
    /// "dir/a.png" gives "a.png".
    /// </summary>
    public override string Invoke (ZipArchiveEntry entry)  {return entry.Name;}
  }

  internal sealed partial class LangLabelMapper : OptimizedClosures.FSharpFunc<ViewModel.Lang, FSharpList<Tuple<ViewModel.Lang, string>>, string> {
    internal LangLabelMapper(){
    }

    /// <summary>
    /// Invoked with both arguments at once when the mapped function from langMap receives its list.
    /// </summary>
    public override string Invoke (ViewModel.Lang lang, FSharpList<Tuple<ViewModel.Lang, string>> strList)  {return UIStrings.getString(lang, strList);}
  }

  internal sealed class HoverEnterHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<ButtonState> obv;

    internal HoverEnterHandler(BehaviorSubject<ButtonState> obv){
      this.obv = obv;
    }

    public override Unit Invoke (MouseArgs args)  {obv.OnNext(ButtonState.Hover);return null;}
  }

  internal sealed class HoverLeaveHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<ButtonState> obv;

    internal HoverLeaveHandler(BehaviorSubject<ButtonState> obv){
      this.obv = obv;
    }

    public override Unit Invoke (MouseArgs args)  {obv.OnNext(ButtonState.Normal);return null;}
  }

  internal sealed class MouseDownHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<ButtonState> obv;

    internal MouseDownHandler(BehaviorSubject<ButtonState> obv){
      this.obv = obv;
    }

    public override Unit Invoke (MouseArgs args)  {obv.OnNext(ButtonState.MouseDown);return null;}
  }

  /// <summary>
  /// A stylus press counts as MouseDown, the same state as a mouse press.
  /// </summary>
  internal sealed class StylusDownHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<ButtonState> obv;

    internal StylusDownHandler(BehaviorSubject<ButtonState> obv){
      this.obv = obv;
    }

    public override Unit Invoke (MouseArgs args)  {obv.OnNext(ButtonState.MouseDown);return null;}
  }

  /// <summary>
  /// Mouse-up returns to Hover rather than Normal, so a click over the element ends in the hover
  /// state.
  /// </summary>
  internal sealed class MouseUpHoverHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<ButtonState> obv;

    internal MouseUpHoverHandler(BehaviorSubject<ButtonState> obv){
      this.obv = obv;
    }

    public override Unit Invoke (MouseArgs args)  {obv.OnNext(ButtonState.Hover);return null;}
  }

  internal sealed partial class DpiChangeHandler<a> : FSharpFunc<bool, Unit> {
    public FSharpFunc<FSharpFunc<Tuple<a, a>, a>, Unit> dpiChange;

    internal DpiChangeHandler(FSharpFunc<FSharpFunc<Tuple<a, a>, a>, Unit> dpiChange){
      this.dpiChange = dpiChange;
    }

    /// <summary>
    /// Wraps each high-res flag in a ResolutionSelector and passes that to dpiChange, so the
    /// callback picks from pairs without seeing the flag.
    /// </summary>
    public override Unit Invoke (bool isHighRes)  {return dpiChange.Invoke(new ResolutionSelector<a>(isHighRes));}
  }

  internal sealed class ResolutionSelector<b> : FSharpFunc<Tuple<b, b>, b> {
    public bool isHighRes;

    internal ResolutionSelector(bool isHighRes){
      this.isHighRes = isHighRes;
    }

    public override b Invoke (Tuple<b,b> tupledArg)  {b first = tupledArg.Item1; b second = tupledArg.Item2; if (isHighRes)  {return  first;} else  {return  second;}}
  }

  internal sealed class SubscriptionReplacer<T> : FSharpFunc<T, Unit> {
    public FSharpFunc<T, FSharpList<IDisposable>> func;
    public FSharpRef<FSharpList<IDisposable>> dispList;

    internal SubscriptionReplacer(FSharpFunc<T, FSharpList<IDisposable>> func, FSharpRef<FSharpList<IDisposable>> dispList){
      this.func = func;
      this.dispList = dispList;
    }

    /// <summary>
    /// Walks the F# list by tails; the empty list is the only cell with a null tail, so every
    /// element is disposed. For [a; b], a is disposed while b's cell is the tail, then b while the
    /// empty cell is the tail, then the loop stops. Only after that is func run for the new value
    /// and its list stored.
    /// </summary>
    public override Unit Invoke (T value)  {FSharpList<IDisposable> curr = dispList.contents; FSharpList<IDisposable> tl = curr.TailOrNull; while (!(ReferenceEquals(tl, null))) {
      IDisposable disposable = curr.HeadOrDefault; disposable.Dispose();
      curr = tl;
      tl = curr.TailOrNull;}
      dispList.contents = func.Invoke(value);return null;}
  }

  internal sealed class HoverStateUpdater : FSharpFunc<ButtonState, Unit> {
    public BehaviorSubject<bool> isHovering;

    internal HoverStateUpdater(BehaviorSubject<bool> isHovering){
      this.isHovering = isHovering;
    }

    public override Unit Invoke (ButtonState buttonState)  {if (buttonState.IsHover) {isHovering.OnNext(true); return null;} else {isHovering.OnNext(false); return null;}}
  }

  internal sealed class MarketImageSelector : FSharpFunc<bool, FSharpOption<BitmapImage>> {
    public BitmapImage marketImg;

    internal MarketImageSelector(BitmapImage marketImg){
      this.marketImg = marketImg;
    }

    /// <summary>
    /// None when the flag is false lets the selector fall through to the pointer-state images.
    /// </summary>
    public override FSharpOption<BitmapImage> Invoke (bool showMarketing)  {if (showMarketing)  { return FSharpOption<BitmapImage>.Some(marketImg);} else  {return  null;}}
  }

  internal sealed class ButtonImageSelector<a> : FSharpFunc<Tuple<bool, Tuple<FSharpOption<BitmapImage>, Tuple<a, Tuple<bool, Tuple<bool, ButtonState>>>>>, Unit> {
    public BitmapImage normal;
    public BitmapImage hover;
    public BitmapImage mouseDown;
    public BitmapImage select;
    public BehaviorSubject<BitmapImage> imageBitmap;

    internal ButtonImageSelector(BitmapImage normal, BitmapImage hover, BitmapImage mouseDown, BitmapImage select, BehaviorSubject<BitmapImage> imageBitmap){
      this.normal = normal;
      this.hover = hover;
      this.mouseDown = mouseDown;
      this.select = select;
      this.imageBitmap = imageBitmap;
    }

    /// <summary>
    /// Picks one bitmap in priority order. A marketing image wins outright; otherwise the hover
    /// flag gives select or hover depending on selection; otherwise a press gives mouseDown even
    /// when selected; otherwise the Hover state gives select or hover; otherwise select or normal.
    /// For example, selected with no marketing, hover flag false and state Normal gives select.
    /// </summary>
    public override Unit Invoke (Tuple<bool, Tuple<FSharpOption<BitmapImage>, Tuple<a, Tuple<bool, Tuple<bool, ButtonState>>>>> tupledArg)  {
      var rest = tupledArg.Item2;
      FSharpOption<BitmapImage> marketImg = rest.Item1;
      // The Item paths follow the nesting built in imageToButton: rest.Item2 is (useHighRes value,
      // (hovering, (selected, state))).
      bool isSelected = rest.Item2.Item2.Item2.Item1;
      bool isHovering = rest.Item2.Item2.Item1;
      ButtonState buttonState = rest.Item2.Item2.Item2.Item2;
      BitmapImage image;
      if ((object)marketImg != null) {
        image = marketImg.Value;
      } else if (isHovering) {
        image = isSelected ? select : hover;
      } else if (buttonState.IsMouseDown) {
        image = mouseDown;
      } else if (buttonState.IsHover) {
        image = isSelected ? select : hover;
      } else {
        image = isSelected ? select : normal;
      }
      imageBitmap.OnNext(image);
      return null;
    }
  }

  internal sealed class VisibilityUpdater : FSharpFunc<Tuple<bool, bool>, Unit> {
    public Container badge;

    internal VisibilityUpdater(Container badge){
      this.badge = badge;
    }

    public override Unit Invoke (Tuple<bool, bool> tupledArg)  {
      bool first = tupledArg.Item1;
      bool second = tupledArg.Item2;
      // The badge is visible only for (false, true); for example, (true, true) and (false, false)
      // both hide it.
      badge.visible.OnNext(second ? !first : false);
      return null;
    }
  }

  internal sealed class NoOpTickHandler : FSharpFunc<bool, Unit> {
    internal NoOpTickHandler(){
    }

    public override Unit Invoke (bool ticked)  {return null;}
  }

  internal sealed class CheckBoxClickHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<bool> boolVal;
    public bool flipVal;

    internal CheckBoxClickHandler(BehaviorSubject<bool> boolVal, bool flipVal){
      this.boolVal = boolVal;
      this.flipVal = flipVal;
    }

    public override Unit Invoke (MouseArgs args)  {
      bool ticked = flipVal ? !boolVal.Value : boolVal.Value;
      return null;
    }
  }

  internal sealed class CheckBoxBackgroundUpdater : FSharpFunc<ButtonState, Unit> {
    public Container checkBoxGrid;

    internal CheckBoxBackgroundUpdater(Container checkBoxGrid){
      this.checkBoxGrid = checkBoxGrid;
    }

    public override Unit Invoke (ButtonState state)  {
      // Hover and press share the 204 gray; any other state, here Normal, gives 184.
      if (state.IsHover) {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else if (state.IsMouseDown) {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 184, 184, 184)));}
      return null;
    }
  }

  internal sealed class CheckBoxToggleOnUp : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<bool> boolVal;

    internal CheckBoxToggleOnUp(BehaviorSubject<bool> boolVal){
      this.boolVal = boolVal;
    }

    public override Unit Invoke (MouseArgs args)  {boolVal.OnNext(!boolVal.Value); return null;}
  }

  internal sealed class TextBlockContentFilter : FSharpFunc<Content, bool> {
    internal TextBlockContentFilter(){
    }

    public override bool Invoke (Content content)  {return content.IsTextBlock;}
  }

  internal sealed class GridContentFilter : FSharpFunc<Content, bool> {
    internal GridContentFilter(){
    }

    public override bool Invoke (Content content)  {return content.IsGrid;}
  }

  internal sealed class NoOpTickObserver : FSharpFunc<bool, Unit> {
    internal NoOpTickObserver(){
    }

    public override Unit Invoke (bool ticked)  {return null;}
  }

  internal sealed class CheckBoxGridClickHandler : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<bool> boolVal;
    public bool flipVal;

    internal CheckBoxGridClickHandler(BehaviorSubject<bool> boolVal, bool flipVal){
      this.boolVal = boolVal;
      this.flipVal = flipVal;
    }

    public override Unit Invoke (MouseArgs args)  {
      bool ticked = flipVal ? !boolVal.Value : boolVal.Value;
      return null;
    }
  }

  internal sealed class ButtonBackgroundUpdater : FSharpFunc<ButtonState, Unit> {
    public Container checkBoxGrid;

    internal ButtonBackgroundUpdater(Container checkBoxGrid){
      this.checkBoxGrid = checkBoxGrid;
    }

    public override Unit Invoke (ButtonState state)  {
      if (state.IsHover) {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else if (state.IsMouseDown) {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else {checkBoxGrid.background.OnNext(FSharpOption<Color>.Some(new Color(255, 184, 184, 184)));}
      return null;
    }
  }

  internal sealed class CheckBoxGridToggleOnUp : FSharpFunc<MouseArgs, Unit> {
    public BehaviorSubject<bool> boolVal;

    internal CheckBoxGridToggleOnUp(BehaviorSubject<bool> boolVal){
      this.boolVal = boolVal;
    }

    public override Unit Invoke (MouseArgs args)  {boolVal.OnNext(!boolVal.Value); return null;}
  }

  internal sealed class RadioTextBlockFilter : FSharpFunc<Content, bool> {
    internal RadioTextBlockFilter(){
    }

    public override bool Invoke (Content content)  {return content.IsTextBlock;}
  }

  internal sealed class RadioGridFilter : FSharpFunc<Content, bool> {
    internal RadioGridFilter(){
    }

    public override bool Invoke (Content content)  {return content.IsGrid;}
  }

  internal sealed class EllipseContentFilter : FSharpFunc<Content, bool> {
    internal EllipseContentFilter(){
    }

    public override bool Invoke (Content content)  {return content.IsEllipse;}
  }

  internal sealed class NoOpSelectHandler : FSharpFunc<bool, Unit> {
    internal NoOpSelectHandler(){
    }

    public override Unit Invoke (bool selected)  {return null;}
  }

  internal sealed class EqualityPredicate<T> : FSharpFunc<T, bool> {
    public T value;

    internal EqualityPredicate(T value){
      this.value = value;
    }

    /// <summary>
    /// F# generic equality is structural for F# records, unions, tuples and arrays, and uses Equals
    /// for other types.
    /// </summary>
    public override bool Invoke (T other)  {return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(value, other);}
  }

  internal sealed class BigCircleBackgroundUpdater : FSharpFunc<ButtonState, Unit> {
    public Container bigCircle;

    internal BigCircleBackgroundUpdater(Container bigCircle){
      this.bigCircle = bigCircle;
    }

    public override Unit Invoke (ButtonState state)  {
      if (state.IsHover) {bigCircle.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else if (state.IsMouseDown) {bigCircle.background.OnNext(FSharpOption<Color>.Some(new Color(255, 204, 204, 204)));}
      else {bigCircle.background.OnNext(FSharpOption<Color>.Some(new Color(255, 184, 184, 184)));}
      return null;
    }
  }

  internal sealed class ValueSelectOnClick<T> : FSharpFunc<MouseArgs, Unit> {
    public T value;
    public BehaviorSubject<T> valObv;

    internal ValueSelectOnClick(T value, BehaviorSubject<T> valObv){
      this.value = value;
      this.valObv = valObv;
    }

    public override Unit Invoke (MouseArgs args)  {valObv.OnNext(value); return null;}
  }

  internal sealed class AsyncFuncRunner : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit, Unit> func;

    internal AsyncFuncRunner(FSharpFunc<Unit, Unit> func){
      this.func = func;
    }

    /// <summary>
    /// Calls func synchronously on whatever thread the async is on, which after SwitchToContext is
    /// the captured context, then finishes with an empty async.
    /// </summary>
    public override FSharpAsync<Unit> Invoke (Unit unit)  {func.Invoke(null); return ExtraTopLevelOperators.DefaultAsyncBuilder.Zero();}
  }

  internal sealed class AsyncSwitchContext : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public FSharpFunc<Unit, Unit> func;
    public SynchronizationContext context;

    internal AsyncSwitchContext(FSharpFunc<Unit, Unit> func, SynchronizationContext context){
      this.func = func;
      this.context = context;
    }

    public override FSharpAsync<Unit> Invoke (Unit unit)  {
      // SwitchToContext posts the rest of the work to context; func runs in the Bind continuation
      // after the switch.
      FSharpAsync<Unit> switchToContext = FSharpAsync.SwitchToContext(context);
      FSharpFunc<Unit, FSharpAsync<Unit>> runFunc = new AsyncFuncRunner(func);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(switchToContext, runFunc);
    }
  }

  internal sealed class AsyncDelayedRun : FSharpFunc<Unit, FSharpAsync<Unit>> {
    public int delay;
    public FSharpFunc<Unit, Unit> func;
    public SynchronizationContext context;

    internal AsyncDelayedRun(int delay, FSharpFunc<Unit, Unit> func, SynchronizationContext context){
      this.delay = delay;
      this.func = func;
      this.context = context;
    }

    public override FSharpAsync<Unit> Invoke (Unit unitVar)  {
      // Sleep takes milliseconds and does not block a thread while waiting.
      FSharpAsync<Unit> asyncChain = FSharpAsync.Sleep(delay);
      return ExtraTopLevelOperators.DefaultAsyncBuilder.Bind<Unit, Unit>(asyncChain, new AsyncSwitchContext(func, context));
    }
  }

  /// <summary>
  /// A three-case union shared by the pointer-state code. The constructor is internal and the three
  /// static instances below are the only values made here, each carrying its case number in _tag.
  /// </summary>
  [Serializable]
  [DebuggerDisplay("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class ButtonState : IEquatable<ButtonState>, IStructuralEquatable, IComparable<ButtonState>, IComparable, IStructuralComparable {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// These are the case numbers returned by Tag; Equals and CompareTo compare the same numbers.
    /// </summary>
    public static class Tags {
      public const int Normal = 0;
      public const int Hover = 1;
      public const int MouseDown = 2;
      // Other files name the same two cases Hovered and Pressed.
      public const int Hovered = 1;
      public const int Pressed = 2;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static ButtonState Normal {

      get {
        return _unique_Normal;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsNormal {

      [DebuggerNonUserCode]
      get {
        return (Tag == 0 ? true : false);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static ButtonState Hover {

      get {
        return _unique_Hover;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsHover {

      [DebuggerNonUserCode]
      get {
        return (Tag == 1 ? true : false);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode, CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static ButtonState MouseDown {

      get {
        return _unique_MouseDown;
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public bool IsMouseDown {

      [DebuggerNonUserCode]
      get {
        return (Tag == 2 ? true : false);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never), DebuggerNonUserCode]
    public int Tag {

      [DebuggerNonUserCode]
      get {
        return _tag;
      }
    }

    [DebuggerNonUserCode]
    internal ButtonState(int _tag) {
      this._tag = _tag;
    }

    [SpecialName, DebuggerNonUserCode]
    internal object __DebugDisplay() {
      // The debugger view uses F#'s %A formatting; ToString below uses %+A, which prints the case
      // name, such as Hover.
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ButtonState, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerNonUserCode]
    public override string ToString() {
      return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<ButtonState, string>, Unit, string, string, ButtonState>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by case number with null first: Normal &lt; Hover &lt; MouseDown. For example,
    /// MouseDown.CompareTo(Normal) is 2 − 0 = 2 and Normal.CompareTo(null) is 1.
    /// </summary>
    [DebuggerNonUserCode]
    public int CompareTo(ButtonState obj) {
      if (this == ((ButtonState) (null))) {
        if (obj == ((ButtonState) (null))) {
          return 0;
        }
        else {
          return -1;
        }
      }
      else {
        if (obj == ((ButtonState) (null))) {
          return 1;
        }
        else {
          int _tag = this._tag;
          int _tag2 = obj._tag;
          if (_tag == _tag2) {
            return 0;
          }
          else {
            return _tag - _tag2;
          }
        }
      }
    }

    [DebuggerNonUserCode]
    public int CompareTo(object obj) {
      return this.CompareTo((ButtonState) (obj));
    }

    [DebuggerNonUserCode]
    public int CompareTo(object obj, IComparer comp) {
      // The cast comes before any check, so a non-null obj of another type throws
      // InvalidCastException here.
      ButtonState _unique_ButtonState = (ButtonState) (obj);
      if (this == ((ButtonState) (null))) {
        if (obj == ((ButtonState) (null))) {
          return 0;
        }
        else {
          return -1;
        }
      }
      else {
        if (obj == ((ButtonState) (null))) {
          return 1;
        }
        else {
          int _tag = this._tag;
          int _tag2 = _unique_ButtonState._tag;
          if (_tag == _tag2) {
            return 0;
          }
          else {
            return _tag - _tag2;
          }
        }
      }
    }

    [DebuggerNonUserCode]
    public int GetHashCode(IEqualityComparer comp) {
      if (this == ((ButtonState) (null))) {
        return 0;
      }
      else {
        return this._tag;
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerNonUserCode]
    public sealed override int GetHashCode() {
      return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    [DebuggerNonUserCode]
    public bool Equals(object obj, IEqualityComparer comp) {
      if (this == ((ButtonState) (null))) {
        return obj == ((ButtonState) (null));
      }
      else {
        ButtonState _unique_ButtonState = obj as ButtonState;
        if (_unique_ButtonState == null) {
          return false;
        }
        else {
          int _tag = this._tag;
          int _tag2 = _unique_ButtonState._tag;
          return _tag == _tag2;
        }
      }
    }

    [DebuggerNonUserCode]
    public bool Equals(ButtonState obj) {
      if (this == ((ButtonState) (null))) {
        return obj == ((ButtonState) (null));
      }
      else {
        if (obj == ((ButtonState) (null))) {
          return false;
        }
        else {
          int _tag = this._tag;
          int _tag2 = obj._tag;
          return _tag == _tag2;
        }
      }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), DebuggerNonUserCode]
    public sealed override bool Equals(object obj) {
      ButtonState _unique_ButtonState = obj as ButtonState;
      if (_unique_ButtonState == null) {
        return false;
      }
      else {
        return Equals(_unique_ButtonState);
      }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ButtonState _unique_Normal = new ButtonState(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ButtonState _unique_Hover = new ButtonState(1);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ButtonState _unique_MouseDown = new ButtonState(2);
  }
}
