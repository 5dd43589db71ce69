/*
 * Builds the reactive view for one toolbar slide menu and places toolbar row buttons into their
 * grids. createSlideMenuUI creates behaviour subjects for expansion, the selected value index and
 * an optional pro-marketing index. It derives from them whether the menu is active and which
 * position mode it is in. It then builds a 30-pixel clipping container around a row grid of item
 * buttons and fills the two side menus that CreateSlideMenus returns. Subscriptions that run on
 * the caller's synchronization context keep the layout in step. intialiseRowButton picks the
 * normal-button path or the slide-menu path for one row and sets the vertical offset from the row
 * index. MenuButtons is a tagged value with one shared instance per case.
 */
using System;
using System.Collections;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using FSharp.Control.Reactive;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class ToolbarButtonUtilsCrossPlatform
{
   /// <summary>
   /// Must run on a thread whose SynchronizationContext.Current is set, because several
   /// subscriptions below pass that context to ObserveOn, and Rx rejects a null context.
   /// </summary>
   public static MenuUIElements createSlideMenuUI<TEdgeInfo1, TEdgeInfo2, THighRes>
      (IObservable<double> vertOffset
         , IObservable<Tuple<int, int, TEdgeInfo1, TEdgeInfo2>> screenEdgeDist
         , SubjectBase<MenuButtons> buttonHovered
         , SubjectBase<MenuButtons> buttonPressed
         , FSharpFunc<IDisposable, Unit> handleDis
         , BehaviorSubject<bool> isPro
         , FSharpFunc<ProButtonParams, Unit> showMarketingPopup
         , bool may2019Update
         , IObservable<THighRes> useHighRes
         , SlideMenu slideMenu
      )
   {
      var expanded = new BehaviorSubject<bool>(false);
      var currentValueIndex = new BehaviorSubject<int>(0);
      // A null FSharpOption is None, so no item starts in pro-marketing mode.
      var showProToolMarketingIndexValue = new BehaviorSubject<FSharpOption<int>>(null);

      var showingProMarketing = ObservableModule.map<FSharpOption<int>, bool>(new OptionHasValueTest(), showProToolMarketingIndexValue);
      // Each button press runs ClearProMarketingIndex against the marketing index subject.
      var disNoHandle = UIUtilsCrossPlatform.robustSubscribe<MenuButtons>(new ClearProMarketingIndex(showProToolMarketingIndexValue), buttonPressed);

      // hasPro is worked out once from the item list at build time and is not recomputed if the
      // list changes later.
      var hasPro = SeqModule.Exists<Button>(new ButtonPredicate(), slideMenu.ItemList);

      var showSlideMenu = new BehaviorSubject<bool>(false);

      // combineLatest waits until both inputs have emitted. Both are behaviour subjects, so
      // menuActive emits as soon as it is subscribed.
      var menuActive =
         ObservableModule.map<Tuple<bool, bool>, bool>(
            new CombineFlags(),
            ObservableModule.combineLatest<bool, bool>(
               ObservableModule.map<bool, bool>(new BoolNotFunction(), expanded),
               showSlideMenu));

      // DistinctUntilChanged drops repeated modes, so handlers fire only when the computed mode
      // actually changes, not on every edge-distance update.
      var positionMode =
         ObservableModule.map<Tuple<int, int, TEdgeInfo1, TEdgeInfo2>, MenuPositionMode>(
            new MenuPositionCalculator<TEdgeInfo1, TEdgeInfo2>(slideMenu), screenEdgeDist)
         .DistinctUntilChanged();

      // A synchronous copy of the latest position mode. It starts at Centre and lets handlers read
      // the mode without subscribing.
      var positionModeCache = new FSharpRef<MenuPositionMode>(MenuPositionMode.Centre);

      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<MenuPositionMode>(new MenuPositionSetter(positionModeCache), positionMode));

      // CreateSlideMenus returns the right side menu in Item1 and the left in Item2, which is why
      // the assignments below look swapped.
      var sideMenuPair =
               CreateSlideMenus
                  (vertOffset
                  , handleDis
                  , buttonHovered
                  , slideMenu
                  , showSlideMenu
                  , menuActive
                  , null);

      Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> leftControl = sideMenuPair.Item2;

      Tuple<CrossPlatformUI.Container, BehaviorSubject<CrossPlatformUI.Content[]>, SlideMenu> rightControl = sideMenuPair.Item1;

      //show the contracted menu background
      var translatingGrid2 = CrossPlatformUI.createNewContainer();
      //Centering the button on the edge of the screen
      translatingGrid2.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
      // The outer container is a fixed 30 by 30 window with clipping on, so the wider row grid
      // inside it shows only one 30-pixel slot at a time.
      translatingGrid2.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
      translatingGrid2.height.OnNext(FSharpOption<double>.Some(30.0));
      translatingGrid2.width.OnNext(FSharpOption<double>.Some(30.0));
      translatingGrid2.clipToBounds.OnNext(true);

      //children in here
      var translatingGrid2Children =
         new BehaviorSubject<CrossPlatformUI.Content[]>(
         new CrossPlatformUI.Content[] { }
         );

      // Vertical offset updates are marshalled to the captured context before being applied to the
      // outer container.
      handleDis.Invoke(UIUtilsCrossPlatform.robustSubscribe<double>(new ApplyVerticalOffset(translatingGrid2), vertOffset.ObserveOn(SynchronizationContext.Current)));

      CrossPlatformUI.Container translatingGrid1 = CrossPlatformUI.createNewContainer();
      var translatingGrid1Children = new BehaviorSubject<CrossPlatformUI.Content[]>(new CrossPlatformUI.Content[] { });
      //Centering the button on the edge of the screen
      translatingGrid1.verticalAlignment.OnNext(CrossPlatformUI.VerticalAlignment.Top);
      translatingGrid1.horozontalAlignment.OnNext(CrossPlatformUI.HorizontalAlignment.Left);
      // Each item gets a 30-pixel slot, so a 4-item menu makes a 120-pixel row behind the 30-pixel
      // clip.
      translatingGrid1.width.OnNext(FSharpOption<double>.Some(30.0 * slideMenu.ItemList.Length));
      translatingGrid1.height.OnNext(FSharpOption<double>.Some(30.0));
      translatingGrid1.background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(CrossPlatformUI.Colors.green));
      // One hovering flag is shared by every button that ButtonToContent creates for this menu.
      var isHovering = new BehaviorSubject<bool>(false);
      CrossPlatformUI.addChild(translatingGrid2Children, CrossPlatformUI.Content.NewGrid(translatingGrid1, translatingGrid1Children));

      //the buttons
      FSharpList<CrossPlatformUI.Content> children =
         ListModule.MapIndexed<Button, CrossPlatformUI.Content>(
               new ButtonToContent<THighRes>(buttonHovered
                  , buttonPressed
                  , handleDis
                  , isPro
                  , showMarketingPopup
                  , useHighRes
                  , slideMenu
                  , showProToolMarketingIndexValue
                  , showingProMarketing
                  , showSlideMenu
                  , isHovering
               ), slideMenu.ItemList);

      // The buttons are added in item-list order. MapIndexed hands each button its index, which
      // matches its 30-pixel slot.
      foreach (CrossPlatformUI.Content child in children)
      {
         CrossPlatformUI.addChild(translatingGrid1Children, child);
      }

      // Only true values of menuActive pass the filter. Merging in a behaviour subject seeded with
      // false gives combineLatest a first value at once, so the handler runs with false for each
      // position mode before the menu ever becomes active.
      handleDis.Invoke(
         UIUtilsCrossPlatform.robustSubscribe<Tuple<bool, MenuPositionMode>>(
            new MenuPositionChangeHandler(slideMenu, currentValueIndex, showProToolMarketingIndexValue, positionModeCache, leftControl, rightControl, translatingGrid1),
            ObservableModule.combineLatest<bool, MenuPositionMode>(
               ObservableModule.filter<bool>(new BoolEqualsTrue(), menuActive)
                  .Merge(new BehaviorSubject<bool>(false)),
               positionMode))
            );

      // Runs whenever the marketing index or the menu's current value changes. Equal consecutive
      // pairs are skipped by tuple value equality.
      UIUtilsCrossPlatform.robustSubscribe<Tuple<FSharpOption<int>, FSharpOption<object>>>(
         new CentreSlideMenuHandler(slideMenu, currentValueIndex, showProToolMarketingIndexValue, positionModeCache, leftControl, rightControl, translatingGrid1),
         ObservableModule.combineLatest<FSharpOption<int>, FSharpOption<object>>(showProToolMarketingIndexValue, slideMenu.ValueSubject)
            .ObserveOn(SynchronizationContext.Current)
            .DistinctUntilChanged());

      // Both side menus are processed the same way, and both entries carry the flag false.
      var sideMenus = new[]
      {
         Tuple.Create(false, rightControl),
         Tuple.Create(false, leftControl)
      };

      foreach (var sideMenu in sideMenus)
      {
         // Item3 is the side's own SlideMenu, whose item list supplies the buttons. Item2 is the
         // child-array subject they are added to.
         var sideSlideMenu = sideMenu.Item2.Item3;
         var sideMenuChildren = sideMenu.Item2.Item2;
         var sideMenuFlag = sideMenu.Item1;

         FSharpList<CrossPlatformUI.Content> sideChildren =
            ListModule.MapIndexed<Button, CrossPlatformUI.Content>(
               new SubMenuButtonToContent<THighRes>(buttonHovered
                  , buttonPressed
                  , handleDis
                  , isPro
                  , showMarketingPopup
                  , useHighRes
                  , slideMenu
                  , currentValueIndex
                  , showProToolMarketingIndexValue
                  , hasPro
                  , positionModeCache
                  , leftControl
                  , rightControl
                  , translatingGrid1
                  , sideSlideMenu
                  , sideMenuFlag
               ), sideSlideMenu.ItemList);

         foreach (CrossPlatformUI.Content child in sideChildren)
         {
            CrossPlatformUI.addChild(sideMenuChildren, child);
         }
      }

      // The outer container's visibility follows the expanded subject, applied on the captured
      // context.
      UIUtilsCrossPlatform.robustSubscribe<bool>(new ApplyMenuVisibility(translatingGrid2), expanded.ObserveOn(SynchronizationContext.Current));

      // The result holds the centre grid, then the right side grid, then the left side grid.
      return new MenuUIElements(
         CrossPlatformUI.Content.NewGrid(translatingGrid2, translatingGrid2Children),
         CrossPlatformUI.Content.NewGrid(rightControl.Item1, rightControl.Item2),
         CrossPlatformUI.Content.NewGrid(leftControl.Item1, leftControl.Item2));
   }

   /// <summary>
   /// Adds the content for one toolbar row to the given grids. A rowButton that is null or neither
   /// of the two matched cases adds nothing.
   /// </summary>
   public static void intialiseRowButton<TEdgeInfo1, TEdgeInfo2, THighRes>
      (BehaviorSubject<CrossPlatformUI.Content[]> translatingGrid1Children
         , BehaviorSubject<CrossPlatformUI.Content[]> leftMenuGrid
         , BehaviorSubject<CrossPlatformUI.Content[]> rightMenuGrid
         , BehaviorSubject<bool> isPro
         , IObservable<Tuple<int, int, TEdgeInfo1, TEdgeInfo2>> screenEdgeDist
         , SubjectBase<MenuButtons> buttonHovered
         , SubjectBase<MenuButtons> buttonPressed
         , FSharpFunc<IDisposable, Unit> handleDis
         , FSharpFunc<ProButtonParams, Unit> showMarketingPopup
         , bool may2019Update
         , IObservable<THighRes> useHighRes
         , int index
         , RowButton rowButton
         )
   {
      if (rowButton is RowButton.NormalButton normalButton)
      {
         var button = normalButton.item;

         // The offset is -2 + 30 × (index + 1), one slot lower than a slide menu at the same
         // index. For example, index 2 gives 88.
         CrossPlatformUI.addChild(translatingGrid1Children
            , createNormalButtonUI<THighRes>
               (new BehaviorSubject<double>(-2.0 + (30.0 * ((double)index+1)))
               , buttonHovered
               , buttonPressed
               , may2019Update
               , handleDis
               , useHighRes
               , button));
      }
      else if (rowButton is RowButton.SlideMenu slideMenuButton)
      {
         var slideMenu = slideMenuButton.item;
         // The offset is -2 + 30 × index, so index 2 gives 58, and each call builds a whole new
         // slide menu with its own subscriptions.
         var menuElements = createSlideMenuUI
            (new BehaviorSubject<double>(-2.0 + (30.0 * index))
               , screenEdgeDist
               , buttonHovered
               , buttonPressed
               , handleDis
               , isPro
               , showMarketingPopup
               , may2019Update
               , useHighRes
               , slideMenu
            );

         // The three returned grids go to the centre, left and right grids in the order
         // CentreContent, Body, Footer.
         CrossPlatformUI.addChild(translatingGrid1Children, menuElements.CentreContent);

         CrossPlatformUI.addChild(leftMenuGrid, menuElements.Body);

         CrossPlatformUI.addChild(rightMenuGrid, menuElements.Footer);
      }
   }

   [Serializable]
   public sealed partial class MenuButtons : IEquatable<MenuButtons>, IStructuralEquatable, IComparable<MenuButtons>, IComparable, IStructuralComparable
   {
      /// <summary>
      /// The case number. The shared instances below use 0 through 8.
      /// </summary>
      internal readonly int _tag;

      /// <summary>
      /// No case carries data, so each tag has exactly one shared instance, built once when the
      /// type is initialised.
      /// </summary>
      internal static readonly MenuButtons _unique_PenTypeButton = new MenuButtons(0);
      internal static readonly MenuButtons _unique_ShapeTypeButton = new MenuButtons(1);
      internal static readonly MenuButtons _unique_ScreenCapTypeButton = new MenuButtons(2);
      internal static readonly MenuButtons _unique_WhiteboardTypeButton = new MenuButtons(3);
      internal static readonly MenuButtons _unique_PenSizeButton = new MenuButtons(4);
      internal static readonly MenuButtons _unique_ContextMenuButton = new MenuButtons(5);
      internal static readonly MenuButtons _unique_ColorPickerButton = new MenuButtons(6);
      internal static readonly MenuButtons _unique_Advertising = new MenuButtons(7);
      internal static readonly MenuButtons _unique_OtherButton = new MenuButtons(8);

      /// <summary>
      /// Internal, so code outside the assembly can only get instances through the static
      /// properties.
      /// </summary>
      internal MenuButtons(int _tag)
      {
         this._tag = _tag;
      }

      /// <summary>
      /// Returns the shared instance, so repeated reads give the same reference.
      /// </summary>
      public static MenuButtons PenTypeButton
      {
         get { return _unique_PenTypeButton; }
      }

      public bool IsPenTypeButton
      {
         // Tests the Tag value rather than the reference, so it also holds for any other instance
         // built with tag 0.
         get { return Tag == 0; }
      }

      public static MenuButtons ShapeTypeButton
      {
         get { return _unique_ShapeTypeButton; }
      }

      public bool IsShapeTypeButton
      {
         get { return Tag == 1; }
      }

      public static MenuButtons ScreenCapTypeButton
      {
         get { return _unique_ScreenCapTypeButton; }
      }

      public bool IsScreenCapTypeButton
      {
         get { return Tag == 2; }
      }

      public static MenuButtons WhiteboardTypeButton
      {
         get { return _unique_WhiteboardTypeButton; }
      }

      public bool IsWhiteboardTypeButton
      {
         get { return Tag == 3; }
      }

      public static MenuButtons PenSizeButton
      {
         get { return _unique_PenSizeButton; }
      }

      public bool IsPenSizeButton
      {
         get { return Tag == 4; }
      }

      public static MenuButtons ContextMenuButton
      {
         get { return _unique_ContextMenuButton; }
      }

      public bool IsContextMenuButton
      {
         get { return Tag == 5; }
      }

      public static MenuButtons ColorPickerButton
      {
         get { return _unique_ColorPickerButton; }
      }

      public bool IsColorPickerButton
      {
         get { return Tag == 6; }
      }
   }
}
