using System;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using static ColorPickerControlCommon;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using static ViewModel;
using static CrossPlatformUI;
using static ToolbarButtonUtilsCrossPlatform;
using Strings = UIStrings.Strings;
using Color = ViewModel.Color;

public static partial class ToolbarButtonsCrossPlatform {
#if false // repeat of IdentityFunction<T> (ToolbarButtonsCrossPlatform.TooltipsAndMiniPalette.cs), left out of the build
  [System.Serializable]
  internal sealed partial class GenericFuncStub<T> : FSharpFunc<T, T> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal GenericFuncStub() {
    }
  }
#endif

  /// <summary>
  /// Two-argument closure derived from OptimizedClosures, so InvokeFast can pass the text and the
  /// hotkey in one call without building a partial application.
  /// </summary>
  [System.Serializable]
  internal sealed class TooltipObservableFactory<Key> : OptimizedClosures.FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, IObservable<Tuple<string, FSharpOption<string>>>> {
    public ToolsViewModel toolsViewModel;
    public SettingsViewModel<Key> settingsViewModel;
    public FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal TooltipObservableFactory(ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel, FSharpFunc<Tuple<Key, FSharpList<Key>, bool>, string> hotKeyToStr) {
      this.toolsViewModel = toolsViewModel;
      this.settingsViewModel = settingsViewModel;
      this.hotKeyToStr = hotKeyToStr;
    }
    public override IObservable<Tuple<string, FSharpOption<string>>> Invoke(FSharpList<Tuple<Lang, string>> str, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>> hotkey){
      // The hotkey is optional. None yields a tooltip with no key binding to show.
      return ToolbarButtonUtilsCrossPlatform.createTooltipObv<Key>(toolsViewModel, settingsViewModel, hotKeyToStr, str, hotkey);
    }
  }

  [System.Serializable]
  internal sealed class ButtonOptionFilter : FSharpFunc<FSharpOption<ToolbarButtonUtilsCrossPlatform.Button>, FSharpOption<ToolbarButtonUtilsCrossPlatform.Button>> {
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ButtonOptionFilter() : base() {
    }
    /// <summary>
    /// Identity mapping: every option, including None, passes through unchanged.
    /// </summary>
    public override FSharpOption<ToolbarButtonUtilsCrossPlatform.Button> Invoke(FSharpOption<ToolbarButtonUtilsCrossPlatform.Button> x){
      return x;
    }
  }
  
  [System.Serializable]
  internal sealed class MenuCustomRenderer<Key> : FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Unit> {
    public ToolsViewModel toolsViewModel;
    public SettingsViewModel<Key> settingsViewModel;
    public Subject<MenuButtons> buttonPressed;
    public FSharpFunc<IDisposable, Unit> handleDis;
    public FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpFunc<FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, IObservable<Tuple<string, FSharpOption<string>>>>> createTooltipObv;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal MenuCustomRenderer(ToolsViewModel toolsViewModel, SettingsViewModel<Key> settingsViewModel, Subject<MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpFunc<FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>, IObservable<Tuple<string, FSharpOption<string>>>>> createTooltipObv) {
      this.toolsViewModel = toolsViewModel;
      this.settingsViewModel = settingsViewModel;
      this.buttonPressed = buttonPressed;
      this.handleDis = handleDis;
      this.createTooltipObv = createTooltipObv;
    }
    public override Unit Invoke(Tuple<Container, BehaviorSubject<Content[]>, bool> tupledArg) {
      Container responsiveContainer = tupledArg.Item1;
      BehaviorSubject<Content[]> gridChildren = tupledArg.Item2;
      bool isSideMenu = tupledArg.Item3;
      responsiveContainer.background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(Colors.red));
      // The four tooltip elements are built once, outside the palette subscription. Every rebuild
      // of the grid reuses these same elements and their observables instead of creating new ones.
      var tooltips = 
        (new IObservable<Tuple<string, FSharpOption<string>>>[] { FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast(createTooltipObv, Strings.settings_miniColorPallet1,  FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(settingsViewModel.MiniColorPallet1HotKey)), FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast(createTooltipObv, Strings.settings_miniColorPallet2,  FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(settingsViewModel.MiniColorPallet2HotKey)), FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast(createTooltipObv, Strings.settings_miniColorPallet3,  FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(settingsViewModel.MiniColorPallet3HotKey)), FSharpFunc<FSharpList<Tuple<Lang, string>>, FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>>.InvokeFast(createTooltipObv, Strings.settings_miniColorPallet4,  FSharpOption<BehaviorSubject<Tuple<Key, FSharpList<Key>, bool>>>.Some(settingsViewModel.MiniColorPallet4HotKey)) }).Select(delegate(IObservable<Tuple<string, FSharpOption<string>>> x)  {
            return Tuple.Create(x, createTooltipElement(x));
          }).ToArray();
      // Every emission of the four-colour tuple on acq rebuilds the palette buttons through
      // ToolbarLayoutBuilder, until the toolbar's disposables are released.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe(new ToolbarLayoutBuilder(toolsViewModel, buttonPressed, handleDis, gridChildren, isSideMenu, tooltips), toolsViewModel.ColorPallet));
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class ColorPickerClickHandler : FSharpFunc<Unit, Unit> {
    public ColourPickerController colorPickerControl;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ColorPickerClickHandler(ColourPickerController colorPickerControl) {
      this.colorPickerControl = colorPickerControl;
    }
    public override Unit Invoke(Unit unit){
      // Acts as a toggle: the result of isShowing decides whether hide or show runs, and exactly one of them
      // runs per click.
      if (colorPickerControl.isShowing.Invoke(null)) {
        return colorPickerControl.hide.Invoke(null);
      }
      return colorPickerControl.show.Invoke(null);
    }
  }
  
  [System.Serializable]
  internal sealed class BrushModeEqualityPredicate : FSharpFunc<BrushMode, bool> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public BrushMode expected;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BrushModeEqualityPredicate(BrushMode expected) {
      this.expected = expected;
    }
    public override bool Invoke(BrushMode mode){
      // Uses F# structural equality, so two BrushMode values with equal case and fields count as
      // the same mode.
      return expected.Equals(mode, LanguagePrimitives.GenericEqualityComparer);
    }
  }
  
  [System.Serializable]
  internal sealed class CursorClickHandler : FSharpFunc<Unit, Unit> {
    public ToolsViewModel toolsViewModel;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal CursorClickHandler(ToolsViewModel toolsViewModel) {
      this.toolsViewModel = toolsViewModel;
    }
    public override Unit Invoke(Unit unit){
      // Selecting a mode is done only by pushing onto ach. Anything that reacts to the mode change
      // subscribes there.
      toolsViewModel.BrushMode.OnNext(BrushMode.Cursor);
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class IsThirdBrushMode : FSharpFunc<BrushMode, bool> {
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal IsThirdBrushMode() : base() {
    }
    public override bool Invoke(BrushMode brushMode){
      // Compares the union case tag, not a named case. Reordering the cases of BrushMode changes
      // which mode this matches.
      return brushMode.Tag == 3;
    }
  }
  
  [System.Serializable]
  internal sealed class EraserClickHandler : FSharpFunc<Unit, Unit> {
    public ToolsViewModel toolsViewModel;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal EraserClickHandler(ToolsViewModel toolsViewModel) {
      this.toolsViewModel = toolsViewModel;
    }
    public override Unit Invoke(Unit unit){
      toolsViewModel.BrushMode.OnNext(BrushMode.Eraser);
      return null;
    }
  }
  
#if false // repeats of UndoClickHandler and ClearClickHandler (ToolbarButtonsCrossPlatform.TooltipsAndMiniPalette.cs), left out of the build
  [System.Serializable]
  internal sealed class UndoClickHandler : FSharpFunc<Unit, Unit> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Subject<Unit> subject;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal UndoClickHandler(Subject<Unit> subject) : base() {
      this.subject = subject;
    }
    public override Unit Invoke(Unit value){
      // Forwards the incoming unit unchanged. Every click produces exactly one notification on the
      // subject.
      subject.OnNext(value);
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class ClearClickHandler : FSharpFunc<Unit, Unit> {
    [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
    public Subject<Unit> subject;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ClearClickHandler(Subject<Unit> subject) : base() {
      this.subject = subject;
    }
    public override Unit Invoke(Unit value){
      subject.OnNext(value);
      return null;
    }
  }
#endif
  
  [System.Serializable]
  internal sealed class IsNinthBrushMode : FSharpFunc<BrushMode, bool> {
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal IsNinthBrushMode() : base() {
    }
    public override bool Invoke(BrushMode brushMode){
      // Also matches by case tag number, so it depends on the declaration order of BrushMode's
      // cases.
      return brushMode.Tag == 9;
    }
  }
  
  [System.Serializable]
  internal sealed class ScreenshotClickHandler : FSharpFunc<Unit, Unit> {
    public ToolsViewModel toolsViewModel;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ScreenshotClickHandler(ToolsViewModel toolsViewModel) {
      this.toolsViewModel = toolsViewModel;
    }
    public override Unit Invoke(Unit unit){
      // The screenshot request carries no data. The notification on acu is the whole signal.
      toolsViewModel.TakeScreenshotClicked.OnNext(null);
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class ToolbarLayoutBuilder : FSharpFunc<Tuple<Color, Color, Color, Color>, Unit> {
    public ToolsViewModel toolsViewModel;
    public Subject<MenuButtons> buttonPressed;
    public FSharpFunc<IDisposable, Unit> handleDis;
    public BehaviorSubject<Content[]> gridChildren;
    public bool isSideMenu;
    public Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>[] tooltips;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ToolbarLayoutBuilder(ToolsViewModel toolsViewModel, Subject<MenuButtons> buttonPressed, FSharpFunc<IDisposable, Unit> handleDis, BehaviorSubject<Content[]> gridChildren, bool isSideMenu, Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>[] tooltips) {
      this.toolsViewModel = toolsViewModel;
      this.buttonPressed = buttonPressed;
      this.handleDis = handleDis;
      this.gridChildren = gridChildren;
      this.isSideMenu = isSideMenu;
      this.tooltips = tooltips;
    }
    public override Unit Invoke(Tuple<Color, Color, Color, Color> colors){
      Color color1 = colors.Item1;
      Color color2 = colors.Item2;
      Color color3 = colors.Item3;
      Color color4 = colors.Item4;
      // Clear the grid before adding buttons. This method runs again on every palette emission,
      // and without the reset each change would append another four buttons.
      gridChildren.OnNext(new Content[0]);
      // Each palette slot pairs the colour at position i with tooltips[i] and its own click
      // subject. tooltips must therefore hold at least four entries, or the indexing throws.
      var entries = ListModule.OfArray(new Tuple<Color, Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>, Subject<Unit>>[] { Tuple.Create(color1, tooltips[0], toolsViewModel.MiniColorPallet1Clicked), Tuple.Create(color2, tooltips[1], toolsViewModel.MiniColorPallet2Clicked), Tuple.Create(color3, tooltips[2], toolsViewModel.MiniColorPallet3Clicked), Tuple.Create(color4, tooltips[3], toolsViewModel.MiniColorPallet4Clicked) });
      int index = 0;
      var remaining = entries;
      var tail = remaining.TailOrNull;
      // F# list walk: the last node of a list has a null tail, so the loop stops after the fourth
      // element. An empty list would add no buttons.
      while (tail != null) {
        Tuple<Color, Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>, Subject<Unit>> entry = remaining.HeadOrDefault;
        Color color = entry.Item1;
        Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content> tooltip = entry.Item2;
        Subject<Unit> click = entry.Item3;
        BuildMenuButton(handleDis, buttonPressed, isSideMenu, gridChildren, index, color, tooltip, click);
        // index counts 0 to 3 here, one per palette entry, so the unchecked add never comes near
        // overflow.
        index = unchecked(index + 1);
        remaining = tail;
        tail = remaining.TailOrNull;
      }
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class ContainerBackgroundUpdater : FSharpFunc<Color, Unit> {
    public Container rect;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal ContainerBackgroundUpdater(Container rect) {
      this.rect = rect;
    }
    public override Unit Invoke(Color col){
      // View-model colours have to be converted to the UI layer's colour type before they can be
      // applied as a background.
      CrossPlatformUI.Color color = UIUtilsCrossPlatform.vmColToAbsCol(col);
      rect.background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(color));
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class RectangleButtonFactory : FSharpFunc<Tuple<Container, BehaviorSubject<Content[]>, bool>, Unit> {
    public ToolsViewModel toolsViewModel;
    public FSharpFunc<IDisposable, Unit> handleDis;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal RectangleButtonFactory(ToolsViewModel toolsViewModel, FSharpFunc<IDisposable, Unit> handleDis) {
      this.toolsViewModel = toolsViewModel;
      this.handleDis = handleDis;
    }
    public override Unit Invoke(Tuple<Container, BehaviorSubject<Content[]>, bool> tupledArg){
      Container responsiveContainer = tupledArg.Item1;
      BehaviorSubject<Content[]> gridChildren = tupledArg.Item2;
      bool isSideMenu = tupledArg.Item3;
      Container newContainer = CrossPlatformUI.createNewContainer();
      // Fixed 30 by 30 square anchored top-left, with a hand cursor to show it is clickable.
      newContainer.width.OnNext(FSharpOption<double>.Some(30d));
      newContainer.height.OnNext(FSharpOption<double>.Some(30d));
      newContainer.verticalAlignment.OnNext(VerticalAlignment.Top);
      newContainer.horozontalAlignment.OnNext(HorizontalAlignment.Left);
      newContainer.cursor.OnNext(FSharpOption<CrossPlatformUI.Cursor>.Some(CrossPlatformUI.Cursor.Hand));
      // The subscription is handed to handleDis, so the square stops following acp when the
      // toolbar's disposables are released.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe(new ToolbarButtonsCrossPlatform.ContainerBackgroundUpdater(newContainer), toolsViewModel.CurrentColor));
      CrossPlatformUI.addChild(gridChildren, Content.NewRectangle(newContainer));
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed class BrushModeToOptionRelay : FSharpFunc<BrushMode, Unit> {
    public BehaviorSubject<FSharpOption<object>> StateSubject;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal BrushModeToOptionRelay(BehaviorSubject<FSharpOption<object>> stateSubject) {
      this.StateSubject = stateSubject;
    }
    public override Unit Invoke(BrushMode mode){
      // Boxes the mode as object and always wraps it in Some, so subscribers never see None from
      // this relay.
      StateSubject.OnNext(FSharpOption<object>.Some(mode));
      return null;
    }
  }
  
  [System.Serializable]
  internal sealed partial class PenModeFilter : FSharpFunc<BrushMode, bool> {
    public ToolsViewModel toolsViewModel;
    
    [System.Diagnostics.DebuggerNonUserCodeAttribute]
    internal PenModeFilter(ToolsViewModel toolsViewModel) {
      this.toolsViewModel = toolsViewModel;
    }
  }
}
