/*
 * Builds reactive toolbar button UI on top of the CrossPlatformUI layer. createTooltipObv turns
 * the selected language, and optionally a hotkey subject, into a stream of (tooltip text, optional
 * hotkey string). createTooltipElement shows that stream in a two-line stack panel.
 * createNormalButtonUI builds a 30x30 button container, draws it from bitmaps or a custom
 * renderer, attaches that tooltip, and links mouse events to the hover and pressed subjects. Most
 * subscriptions made there are handed to handleDis so the caller can dispose of them.
 */
#pragma warning disable 108
#pragma warning disable 162
#pragma warning disable 437
#pragma warning disable 474
#pragma warning disable 1591

using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

using static ViewModel;

public static partial class ToolbarButtonUtilsCrossPlatform
{
  /// <summary>
  /// The tooltip text comes from mapping the Lang stream through LanguageTextSelector, which is
  /// built over the str pairs, and then through TooltipTextMapper. Without a hotkey, that text is
  /// wrapped by TooltipOptionWrapper.
  /// </summary>
  public static System.IObservable<Tuple<string, FSharpOption<string>>> createTooltipObv<Key>(ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel, FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr, FSharpList<Tuple<ViewModel.Lang, string>> str, FSharpOption<System.Reactive.Subjects.BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> hotkey)
  {    System.IObservable<string> matchValue = FSharp.Control.Reactive.ObservableModule.map<string, string>(new TooltipTextMapper(), FSharp.Control.Reactive.ObservableModule.map<ViewModel.Lang, string>(new LanguageTextSelector(str), (System.IObservable<ViewModel.Lang>)toolsViewModel.Lang));
	
	// An F# None option is null at runtime, so this is the branch for a button without a hotkey.
	if (hotkey == null)
	{
	return FSharp.Control.Reactive.ObservableModule.map<string, Tuple<string, FSharpOption<string>>>(new TooltipOptionWrapper(), matchValue);
	}
	{
	    var h = hotkey.Value;
	    // combineLatest emits only after both HotkeysEnabled and the text have produced a value,
	    // and then again on every later change of either one.
	    System.IObservable<Tuple<bool, string>> ret = FSharp.Control.Reactive.ObservableModule.combineLatest<bool, string>(settingsViewModel.HotkeysEnabled, matchValue);
	// The formatted hotkey string, from hotKeyToStr applied to each value of h, is paired with the
	// (enabled, text) pair, and HotkeyTooltipMapper turns each combination into the final tuple.
	return FSharp.Control.Reactive.ObservableModule.map<Tuple<string, Tuple<bool, string>>, Tuple<string, FSharpOption<string>>>(new HotkeyTooltipMapper(), FSharp.Control.Reactive.ObservableModule.combineLatest<string, Tuple<bool, string>>(FSharp.Control.Reactive.ObservableModule.map<Tuple<Key, FSharpList<Key>, bool>, string>(hotKeyToStr, h), ret));
	}
  }
  public static CrossPlatformUI.Content createTooltipElement(System.IObservable<Tuple<string, FSharpOption<string>>> toolTip)
  {    CrossPlatformUI.Container tooltip = CrossPlatformUI.createNewContainer();
    CrossPlatformUI.TextBlock tooltipTitle = CrossPlatformUI.createNewTextBlock();
    CrossPlatformUI.Container hotkeyContainer = CrossPlatformUI.createNewContainer();
    CrossPlatformUI.TextBlock hotkeyText = CrossPlatformUI.createNewTextBlock();
    // The hotkey line is bold so it stands apart from the title line.
    hotkeyText.fontWeight.OnNext(CrossPlatformUI.FontWeight.Bold);
    CrossPlatformUI.Container hotkeyTooltip = CrossPlatformUI.createNewContainer();
    // The children are fixed at creation: the title block first, then the hotkey block. Only their
    // contents change later.
    System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]> bs2 = new System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]>(
        new CrossPlatformUI.Content[]{CrossPlatformUI.Content.NewTextBlock(tooltip, tooltipTitle), CrossPlatformUI.Content.NewTextBlock(hotkeyContainer, hotkeyText)});
    // TooltipTextUpdater gets all four elements so each tooltip value can update both the title
    // and the hotkey parts.
    UIUtilsCrossPlatform.robustSubscribe<Tuple<string, FSharpOption<string>>>(new TooltipTextUpdater(tooltip, tooltipTitle, hotkeyContainer, hotkeyText), toolTip);
    return CrossPlatformUI.Content.NewStackPanel(hotkeyTooltip, bs2);
  }
  public static CrossPlatformUI.Content createNormalButtonUI<a>(System.IObservable<double> offset, System.Reactive.Subjects.SubjectBase<MenuButtons> buttonHovered, System.Reactive.Subjects.SubjectBase<MenuButtons> buttonPressed, bool may2019Update, FSharpFunc<IDisposable, Unit> handleDis, System.IObservable<a>  useHighRes, Button normalButton)
  {    FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>> disposableSpotForColorChange = new FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>>(new System.Reactive.Subjects.BehaviorSubject<bool>(false));
    // A button with no Enabled stream is treated as enabled.
    System.IObservable<bool> enabled = normalButton.Enabled != null ? normalButton.Enabled.Value : new System.Reactive.Subjects.BehaviorSubject<bool>(true);
    Tuple<CrossPlatformUI.Container, System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]>> tuple_12860_;
    {
	CrossPlatformUI.Container container = CrossPlatformUI.createNewContainer();
	// The child list starts empty and is filled by imageToButton or by the custom renderer.
	System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]> bs = new System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]>(new CrossPlatformUI.Content[0]);
	// The size is fixed and the container is anchored top-left, so the offset stream alone decides
	// where it sits.
	container.width.OnNext(new FSharpOption<double>(30.0));
	container.height.OnNext(new FSharpOption<double>(30.0));
	container.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
	container.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
	container.cursor.OnNext(new FSharpOption<CrossPlatformUI.Cursor>(CrossPlatformUI.Cursor.Hand));
	// Any RenderInfo that is not Custom is cast to ButtonBitmaps, so a third case would throw
	// InvalidCastException here.
	if (!(normalButton.RenderInfo is ToolbarButtonUtilsCrossPlatform.ButtonRenderInfo.Custom))
	{
	    var bitmaps = (ToolbarButtonUtilsCrossPlatform.ButtonRenderInfo.ButtonBitmaps)(normalButton.RenderInfo);
	    var buttonStates = bitmaps._buttonStates;
	    FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>> forceHighlight = FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>>.None;
	    FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>> forceDown = FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>>.None;
	    // The four button-state images are passed in order, with no forced highlight or forced
	    // down state.
	    UIUtilsCrossPlatform.imageToButton<a>(buttonStates.Item1, buttonStates.Item2, buttonStates.Item3, buttonStates.Item4, forceHighlight, enabled, forceDown, handleDis, useHighRes, container, bs);
	}
	else
	{
	    var doThisFunction_11068_ = (ToolbarButtonUtilsCrossPlatform.ButtonRenderInfo.Custom)(normalButton.RenderInfo);
	    // The custom renderer draws into the same container and child subject, receiving false as
	    // its third value.
	    doThisFunction_11068_.CustomRenderer.Invoke(Tuple.Create(container, bs, false));
	}
	tuple_12860_ = Tuple.Create(container, bs);
    }
    System.Reactive.Subjects.BehaviorSubject<CrossPlatformUI.Content[]> bs_4_ = tuple_12860_.Item2;
    CrossPlatformUI.Container container_3_ = tuple_12860_.Item1;
    FSharpOption<System.Reactive.Subjects.BehaviorSubject<bool>> forceHighlight_3_ = disposableSpotForColorChange;
    if (forceHighlight_3_ != null)
    {
	UIUtilsCrossPlatform.subscribeOnThread<bool>(new ContainerVisibilitySetter(container_3_), forceHighlight_3_.Value);
    }
    // Each offset value is applied to the container through ContainerOffsetSetter.
    UIUtilsCrossPlatform.subscribeOnThread<double>(new ContainerOffsetSetter(container_3_), offset);
    CrossPlatformUI.Content tooltipElement = createTooltipElement(normalButton.TooltipSource);
    // The tooltip receives both the source stream and the element built from it.
    container_3_.tooltip.OnNext(new FSharpOption<Tuple<System.IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>(Tuple.Create(normalButton.TooltipSource, tooltipElement)));
    // If ClickAction is None, no click subscription is made.
    if (normalButton.ClickAction != null)
    {
	var doThisFunction = normalButton.ClickAction.Value;
	// A click fires on mouseUp, and the subscription is passed to handleDis for later disposal.
	handleDis.Invoke(System.ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>((System.IObservable<CrossPlatformUI.MouseArgs>)container_3_.mouseUp, new System.Action<CrossPlatformUI.MouseArgs>(new ClickActionInvoker(doThisFunction).Invoke)));
    }
    // The pressed state is set on mouseDown and cleared on mouseUp.
    handleDis.Invoke(System.ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>((System.IObservable<CrossPlatformUI.MouseArgs>)container_3_.mouseDown, new System.Action<CrossPlatformUI.MouseArgs>(new PressedStateHandler(buttonPressed, normalButton).Invoke)));
    handleDis.Invoke(System.ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>((System.IObservable<CrossPlatformUI.MouseArgs>)container_3_.mouseUp, new System.Action<CrossPlatformUI.MouseArgs>(new PressedStateClearer(buttonPressed, normalButton).Invoke)));
    // Hover is reported to buttonHovered only on mouseEnter in this method.
    handleDis.Invoke(System.ObservableExtensions.Subscribe<CrossPlatformUI.MouseArgs>((System.IObservable<CrossPlatformUI.MouseArgs>)container_3_.mouseEnter, new System.Action<CrossPlatformUI.MouseArgs>(new HoverStateHandler(buttonHovered, normalButton).Invoke)));
    // The result is a grid holding the container and its child subject.
    return CrossPlatformUI.Content.NewGrid(container_3_, bs_4_);
  }
}
