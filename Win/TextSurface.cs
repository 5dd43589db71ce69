/*
 * Builds a WPF text-tool surface and wires its input, styling, erasing and undo behaviour as
 * reactive streams. Pointer, focus and text events from the canvases, text box and move circle are
 * turned into observables. These are combined with the brush-mode, pen-colour and size subjects
 * passed in, then fed to the nested subscriber and mapper objects of this partial class. Most
 * long-lived subscriptions are handed to addToDispList so the caller owns their disposal. The
 * method returns the assembled grid together with two functions built over the text canvas, one
 * for removing objects and one for reading the starting undo items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Disposables;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using Core = DraleRel.Core;
using static ViewModel;
using static DraleRel.InkWindow;
using ObservableModule = FSharp.Control.Reactive.ObservableModule;

public static partial class TextSurface
{
    /// <summary>
    /// Every input is a shared subject or callback. brushMode, windowHasFocus, penColor and
    /// toolsTrackTheirOwnSize are read as current-value streams. newUndoState pushes whole element
    /// arrays in, addNewUndoState records one, and eraseMousePos supplies eraser points from
    /// outside this surface.
    /// </summary>
    public static Tuple<Grid, FSharpFunc<Unit, Unit>, FSharpFunc<Unit, IEnumerable<UIElement>>> createTextSurface(IEnumerable<UIElement> initialTextItems, BehaviorSubject<BrushMode> brushMode, BehaviorSubject<bool> windowHasFocus, ToolsViewModel viewModel, BehaviorSubject<bool> toolsTrackTheirOwnSize, BehaviorSubject<ViewModel.Color> penColor, IObservable<UIElement[]> newUndoState, FSharpFunc<UIElement[], Unit> addNewUndoState, IObservable<Point> eraseMousePos, FSharpFunc<IDisposable, Unit> addToDispList)
    {
        // initialTextItems is enumerated here and again further down when the items are appended
        // to textCanvas, so the sequence must be re-enumerable; a one-shot sequence would reach
        // the second pass empty.
        SeqModule.Iterate<UIElement>(new TextSurface.InitialItemAdder(), initialTextItems);
        // draw receives pointer input and hosts the text grid and cursor, while textCanvas holds
        // the text elements and ends up beneath draw in the returned grid.
        Canvas draw = new Canvas() { SnapsToDevicePixels = true, UseLayoutRounding = true };
        Canvas textCanvas = new Canvas() { SnapsToDevicePixels = true, UseLayoutRounding = true };
        // cursorPlaced and sizeChanged are internal signals; both are later mapped to booleans and
        // merged into the stream that drives textBoxState.
        Subject<Unit> cursorPlaced = new Subject<Unit>();
        Subject<PenSize> sizeChanged = new Subject<PenSize>();
        // Starting at false gives combineLatest consumers a value before any pointer event
        // arrives.
        BehaviorSubject<bool> mouse_pressed = new BehaviorSubject<bool>(false);
        // Mouse-move and mouse-up events on draw both write into this mouse_pressed subject
        // through their flag setters.
        CommonExtensions.AddToObservable<MouseEventArgs>(RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.CanvasMouseMoveAdd(draw), new TextSurface.CanvasMouseMoveRemove(draw), new TextSurface.CanvasMouseMoveConverter()), new TextSurface.CanvasMouseMoveFlagSetter(mouse_pressed));
        CommonExtensions.AddToObservable<MouseEventArgs>(RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.CanvasMouseUpAdd(draw), new TextSurface.CanvasMouseUpRemove(draw), new TextSurface.CanvasMouseUpConverter()), new TextSurface.CanvasMouseUpFlagSetter(mouse_pressed));
        // window_is_focused keeps a reference to this first mouse_pressed instance, and the
        // variable is reassigned later, so hoverOrPressed observes this subject rather than the
        // later one.
        var window_is_focused = mouse_pressed;
        
        // textFont holds the effective text size, starting at Medium, and is the one source that
        // the cursors, text box, display and move-circle subscribers read size from.
        BehaviorSubject<PenSize> textFont = new BehaviorSubject<PenSize>(PenSize.Medium);
        
        // The nested combineLatest calls hand the mapper (trackOwnSize, (brushMode, (penSize,
        // textSize))). Nothing is emitted until all four sources have produced a value. After
        // that, any single change re-runs the mapper and the result goes to the subscriber holding
        // textFont.
        var updateFontEvent = Core.robustSubscribe<PenSize>(new TextSurface.PenSizeTextSizeSubscriber(textFont), ObservableModule.map<Tuple<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>>, PenSize>(new TextSurface.PenSizeTupleMapper(), ObservableModule.combineLatest<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>>(toolsTrackTheirOwnSize, ObservableModule.combineLatest<BrushMode, Tuple<PenSize, PenSize>>(viewModel.BrushMode, ObservableModule.combineLatest<PenSize, PenSize>(viewModel.PenSize, viewModel.TextSize)))));
        addToDispList.Invoke(updateFontEvent);
        
        // cursor and eraserCircle come from the same call with the same inputs; cursor is placed
        // on draw and eraserCircle inside shapeDrawingPanel in the text grid.
        var cursor = createCursor(penColor, addToDispList, textFont, null);
        
        var eraserCircle = createCursor(penColor, addToDispList, textFont, null);
        // The negative left and top offsets shift the text box up and left from the grid origin.
        Thickness margin = new Thickness(-2.0, -45.0, 0.0, 0.0);
        // The box captures typing but paints nothing visible itself, because background, caret and
        // foreground are transparent; only the selection is drawn, in solid black at full opacity.
        // Its Tag starts as an empty TextItem at the origin carrying the current size and
        // converted pen colour.
        TextBox textBox = new TextBox()
        {
            FontFamily = new FontFamily("Segoe UI"),
            FontWeight = FontWeights.SemiBold,
            AcceptsReturn = true,
            BorderThickness = new Thickness(0.0),
            Background = (Brush)new SolidColorBrush(Colors.Transparent).GetAsFrozen(),
            CaretBrush = (Brush)new SolidColorBrush(Colors.Transparent).GetAsFrozen(),
            Foreground = (Brush)new SolidColorBrush(Colors.Transparent).GetAsFrozen(),
            SelectionBrush = new SolidColorBrush(Colors.Black),
            SelectionOpacity = 1.0,
            Margin = margin,
            UseLayoutRounding = true,
            Tag = new TextItem("", textFont.Value, new CrossPlatformUI.Point(0.0, 0.0), UIUtilsCrossPlatform.vmColToAbsCol(penColor.Value)),
        };
        // textDisplay sits above the box in the grid and is excluded from hit testing, so clicks
        // pass through to the text box underneath.
        TextBlock textDisplay = new TextBlock()
        {
            FontFamily = new FontFamily("Segoe UI"),
            FontWeight = FontWeights.SemiBold,
            Background = (Brush)new SolidColorBrush(Colors.Transparent).GetAsFrozen(),
            IsHitTestVisible = false,
            Margin = new Thickness(0.0, 0.0, 0.0, 0.0),
            UseLayoutRounding = true,
        };
        // Each textFont value goes to one subscriber that holds both the box and the display.
        addToDispList.Invoke(Core.robustSubscribe<PenSize>(new TextSurface.TextBoxSizeSyncer(textBox, textDisplay), textFont));
        // This TextChanged handler is attached through AddToObservable rather than
        // robustSubscribe, so its registration is not placed on the disposal list.
        CommonExtensions.AddToObservable<TextChangedEventArgs>(RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextSurface.TextBoxTextChangedAdd(textBox), new TextSurface.TextBoxTextChangedRemove(textBox), new TextSurface.TextBoxTextChangedConverter()), new TextSurface.TextBoxTextChangedHandler(textBox, textDisplay));
        // The Loaded subscriber also receives addToDispList, so anything it subscribes can be
        // registered for disposal as well.
        addToDispList.Invoke(Core.robustSubscribe<RoutedEventArgs>(new TextSurface.TextBoxLoadedSubscriber(penColor, addToDispList, textBox, textDisplay), RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>(new TextSurface.TextBoxLoadedAdd(textBox), new TextSurface.TextBoxLoadedRemove(textBox), new TextSurface.TextBoxLoadedConverter())));
        
        TextSurface.UndoEnabledSubscriber caretVisibility = new TextSurface.UndoEnabledSubscriber(eraserCircle);
        TextSurface.BoolPairAndMapper bothTrue = new TextSurface.BoolPairAndMapper();
        BrushMode caretBrushMode = BrushMode.Text;
        // The is-Text flag from brushMode is paired with windowHasFocus, and the pair is reduced
        // to one boolean for the subscriber built around eraserCircle. No output appears until
        // both streams have emitted.
        addToDispList.Invoke(Core.robustSubscribe<bool>(caretVisibility, ObservableModule.map<Tuple<bool, bool>, bool>(bothTrue, ObservableModule.combineLatest<bool, bool>(ObservableModule.map<BrushMode, bool>(new TextSurface.BrushModeToTextBoolMapper(caretBrushMode), brushMode), windowHasFocus))));
        // With built-in undo disabled, the box records no undo units of its own.
        textBox.IsUndoEnabled = false;
        
        TextSurface.TextBoxStateSubscriber textBoxState = new TextSurface.TextBoxStateSubscriber(textFont, eraserCircle, textBox);
        // Three sources become booleans and are merged: selection changes in the box, values
        // pushed to sizeChanged, and placements pushed to cursorPlaced. Merge forwards each in
        // arrival order without pairing them.
        IObservable<bool> keyboardFocusSignal = System.Reactive.Linq.Observable.Merge<bool>(System.Reactive.Linq.Observable.Merge<bool>(ObservableModule.map<RoutedEventArgs, bool>((FSharpFunc<RoutedEventArgs, bool>)new TextSurface.RoutedEventToBoolMapper2(), (IObservable<RoutedEventArgs>)RuntimeHelpers.CreateEvent<RoutedEventHandler, RoutedEventArgs>((FSharpFunc<RoutedEventHandler, Unit>)new TextSurface.TextBoxSelectionAdd(textBox), (FSharpFunc<RoutedEventHandler, Unit>)new TextSurface.TextBoxSelectionRemove(textBox), (FSharpFunc<FSharpFunc<object, FSharpFunc<RoutedEventArgs, Unit>>, RoutedEventHandler>)new TextSurface.TextBoxSelectionConverter())), ObservableModule.map<PenSize, bool>((FSharpFunc<PenSize, bool>)new TextSurface.PenSizeToBoolMapper(), (IObservable<PenSize>)sizeChanged)), ObservableModule.map<Unit, bool>((FSharpFunc<Unit, bool>)new TextSurface.UnitToBoolMapper(), (IObservable<Unit>)cursorPlaced));
        // A new BehaviorSubject replaces mouse_pressed from here on, while earlier references keep
        // the first instance.
        mouse_pressed = new BehaviorSubject<bool>(false);
        // Subscribing to a BehaviorSubject replays its current value, so textBoxState receives
        // false as soon as this subscription is made.
        addToDispList.Invoke(Core.robustSubscribe<bool>(textBoxState, System.Reactive.Linq.Observable.Merge<bool>(keyboardFocusSignal, (IObservable<bool>)mouse_pressed)));
        
        // The TranslateTransform lets the grid and everything in it be shifted as a unit without
        // changing its layout position.
        Grid textGrid = new Grid() { RenderTransform = new TranslateTransform() };
        TextSurface.TextMoveCircle moveCircle = new TextSurface.TextMoveCircle()
        {
            HorizontalAlignment = HorizontalAlignment.Left,
            VerticalAlignment = VerticalAlignment.Top,
            Cursor = System.Windows.Input.Cursors.Hand,
            Visibility = Visibility.Hidden,
        };
        // moveCirclePressed is the gate consulted by the drag filter below, and it starts
        // released.
        BehaviorSubject<bool> moveCirclePressed = new BehaviorSubject<bool>(false);
        // Mouse-down on the circle, mouse-up on the circle and mouse-down on draw are each mapped
        // to a boolean and merged. The subscriber holding moveCirclePressed receives whichever
        // came last.
        addToDispList.Invoke(Core.robustSubscribe<bool>(new TextSurface.MoveCircleVisibilitySubscriber(moveCirclePressed), System.Reactive.Linq.Observable.Merge<bool>(System.Reactive.Linq.Observable.Merge<bool>(ObservableModule.map<MouseButtonEventArgs, bool>((FSharpFunc<MouseButtonEventArgs, bool>)new TextSurface.MouseButtonToBoolMapper(), (IObservable<MouseButtonEventArgs>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.MoveCircleMouseDownAdd(moveCircle), (FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.MoveCircleMouseDownRemove(moveCircle), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>)new TextSurface.MoveCircleMouseDownConverter())), ObservableModule.map<MouseButtonEventArgs, bool>((FSharpFunc<MouseButtonEventArgs, bool>)new TextSurface.MouseButtonToBoolInverter(), (IObservable<MouseButtonEventArgs>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.MoveCircleMouseUpAdd(moveCircle), (FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.MoveCircleMouseUpRemove(moveCircle), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>)new TextSurface.MoveCircleMouseUpConverter()))), ObservableModule.map<MouseButtonEventArgs, bool>((FSharpFunc<MouseButtonEventArgs, bool>)new TextSurface.MouseButtonToBoolMapper2(), (IObservable<MouseButtonEventArgs>)RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>((FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.CanvasMouseButtonAdd(draw), (FSharpFunc<MouseButtonEventHandler, Unit>)new TextSurface.CanvasMouseButtonRemove(draw), (FSharpFunc<FSharpFunc<object, FSharpFunc<MouseButtonEventArgs, Unit>>, MouseButtonEventHandler>)new TextSurface.CanvasMouseButtonConverter())))));
        TextSurface.PointerPositionSubscriber moveTextGrid = new TextSurface.PointerPositionSubscriber(textBox, textGrid);
        TextSurface.PointerPositionFilter whileMoveCirclePressed = new TextSurface.PointerPositionFilter(moveCirclePressed);
        // Each press on the circle yields a point taken relative to draw plus a pair of doubles
        // computed with textGrid, giving the reference for a drag.
        IObservable<Tuple<Point, Tuple<double, double>>> dragStart = ObservableModule.map<MouseButtonEventArgs, Tuple<Point, Tuple<double, double>>>(new TextSurface.MouseButtonToPointMapper(draw, textGrid), RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new TextSurface.MoveCircleDragAdd(moveCircle), new TextSurface.MoveCircleDragRemove(moveCircle), new TextSurface.MoveCircleDragConverter()));
        // combineLatest pairs each later mouse move over draw with the most recent dragStart, so
        // moves produce nothing until the circle has been pressed at least once. The filter then
        // drops pairs according to moveCirclePressed.
        addToDispList.Invoke(Core.robustSubscribe<Tuple<Point, Tuple<Point, Tuple<double, double>>>>(moveTextGrid, ObservableModule.filter<Tuple<Point, Tuple<Point, Tuple<double, double>>>>(whileMoveCirclePressed, ObservableModule.combineLatest<Point, Tuple<Point, Tuple<double, double>>>(ObservableModule.map<MouseEventArgs, Point>(new TextSurface.MouseMoveToPointMapper(draw), RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.CanvasHoverAdd(draw), new TextSurface.CanvasHoverRemove(draw), new TextSurface.CanvasHoverConverter())), dragStart))));
        // The release handler is attached without being added to the disposal list.
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new TextSurface.MoveCircleReleaseAdd(moveCircle), new TextSurface.MoveCircleReleaseRemove(moveCircle), new TextSurface.MoveCircleReleaseConverter()), new TextSurface.MoveCircleReleaseHandler());
        addToDispList.Invoke(Core.robustSubscribe<TextChangedEventArgs>(new TextSurface.TextChangedMoveSubscriber(textBox, moveCircle), RuntimeHelpers.CreateEvent<TextChangedEventHandler, TextChangedEventArgs>(new TextSurface.TextChangedAdd(textBox), new TextSurface.TextChangedRemove(textBox), new TextSurface.TextChangedConverter())));
        CommonExtensions.AddToObservable<DependencyPropertyChangedEventArgs>(RuntimeHelpers.CreateEvent<DependencyPropertyChangedEventHandler, DependencyPropertyChangedEventArgs>(new TextSurface.DependencyPropertyAdd(textBox), new TextSurface.DependencyPropertyRemove(textBox), new TextSurface.DependencyPropertyConverter()), new TextSurface.DependencyPropertyChangeHandler(textBox));
        // textFont changes go to a subscriber that also holds sizeChanged, which is merged into
        // the text box state stream above.
        addToDispList.Invoke(Core.robustSubscribe<PenSize>(new TextSurface.PenSizeMoveSubscriber(sizeChanged, textBox, textDisplay, moveCircle), textFont));
        addToDispList.Invoke(Core.robustSubscribe<ViewModel.Color>(new TextSurface.ColorSubscriber(textBox, textDisplay, moveCircle), penColor));
        Canvas shapeDrawingPanel = new Canvas() { Opacity = 1D };
        // panelTemp only absorbs the index returned by Children.Add and is overwritten by each
        // later add.
        var panelTemp = shapeDrawingPanel.Children.Add((UIElement)eraserCircle);
        BehaviorSubject<bool> gridHovered = new BehaviorSubject<bool>(false);
        CommonExtensions.AddToObservable<MouseEventArgs>(RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.GridMouseMoveAdd(textGrid), new TextSurface.GridMouseMoveRemove(textGrid), new TextSurface.GridMouseMoveConverter()), new TextSurface.GridMouseMoveFlagSetter(gridHovered));
        CommonExtensions.AddToObservable<MouseEventArgs>(RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.GridMouseUpAdd(textGrid), new TextSurface.GridMouseUpRemove(textGrid), new TextSurface.GridMouseUpConverter()), new TextSurface.GridMouseUpFlagSetter(gridHovered));
        TextSurface.TextToolVisibilitySubscriber cursorVisibility = new TextSurface.TextToolVisibilitySubscriber(cursor);
        TextSurface.TextToolVisibilityMapper visibilityMapper = new TextSurface.TextToolVisibilityMapper();
        // hoverOrPressed pairs gridHovered with window_is_focused; both start false, so the first
        // pair is available at subscription.
        IObservable<bool> hoverOrPressed = ObservableModule.map<Tuple<bool, bool>, bool>(new TextSurface.TextToolPairOrMapper(), ObservableModule.combineLatest<bool, bool>(gridHovered, window_is_focused));
        BrushMode cursorBrushMode = BrushMode.Text;
        // The cursor's visibility depends on the brush mode being Text together with
        // hoverOrPressed.
        addToDispList.Invoke(Core.robustSubscribe<bool>(cursorVisibility, ObservableModule.map<Tuple<bool, bool>, bool>(visibilityMapper, ObservableModule.combineLatest<bool, bool>(ObservableModule.map<BrushMode, bool>(new TextSurface.TextBrushModeMapper(cursorBrushMode), brushMode), hoverOrPressed))));
        // Children order sets z-order: textBox at the bottom, then textDisplay and the eraser
        // panel, and the move circle last, so the circle stays clickable above the text.
        panelTemp = textGrid.Children.Add((UIElement)textBox);
        panelTemp = textGrid.Children.Add((UIElement)textDisplay);
        panelTemp = textGrid.Children.Add((UIElement)shapeDrawingPanel);
        panelTemp = textGrid.Children.Add((UIElement)moveCircle);
        // cursor is added after textGrid so it draws above the text.
        panelTemp = draw.Children.Add((UIElement)textGrid);
        panelTemp = draw.Children.Add((UIElement)cursor);
        draw.Cursor = System.Windows.Input.Cursors.IBeam;
        CommonExtensions.AddToObservable<MouseEventArgs>(RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.CanvasIBeamMouseAdd(draw), new TextSurface.CanvasIBeamMouseRemove(draw), new TextSurface.CanvasIBeamMouseConverter()), new TextSurface.CanvasIBeamMouseHandler(draw, cursor));
        // This invisible one-character block lives in textCanvas. isUndoElement is built from it,
        // and it is passed to the eraser, mouse-down, focus and undo subscribers.
        TextBlock lastCharWidthTemp = new TextBlock()
        {
            IsHitTestVisible = false,
            Text = "T",
            Opacity = 0,
        };
        panelTemp = textCanvas.Children.Add((UIElement)lastCharWidthTemp);
        
        // The eraser subscriber receives brushMode and addNewUndoState along with the canvas, so
        // it can check the mode and record undo states as it erases.
        TextSurface.TextSurfaceSubscriber eraseAtPoint = new TextSurface.TextSurfaceSubscriber(brushMode, addNewUndoState, textCanvas, lastCharWidthTemp);
        IObservable<Point> erasePositions = eraseMousePos;
        IEvent<MouseButtonEventHandler, MouseButtonEventArgs> eraseMouseDown = RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new TextSurface.EraseMouseDownAdd(textCanvas), new TextSurface.EraseMouseDownRemove(textCanvas), new TextSurface.EraseMouseDownConverter());
        // Eraser points come from the external eraseMousePos stream and from mouse-down on
        // textCanvas converted to a point. Mouse moves that pass the move filter are merged in
        // below.
        IObservable<Point> erasePointsOrClicks = System.Reactive.Linq.Observable.Merge<Point>(erasePositions, ObservableModule.map<MouseButtonEventArgs, Point>((FSharpFunc<MouseButtonEventArgs, Point>)new TextSurface.EraseMouseDownToPointMapper(textCanvas), (IObservable<MouseButtonEventArgs>)eraseMouseDown));
        TextSurface.EraseMouseMoveSource eraseMoveToPoint = new TextSurface.EraseMouseMoveSource(textCanvas);
        IEvent<MouseEventHandler, MouseEventArgs> eraseMouseMove = RuntimeHelpers.CreateEvent<MouseEventHandler, MouseEventArgs>(new TextSurface.EraseMouseMoveAdd(textCanvas), new TextSurface.EraseMouseMoveRemove(textCanvas), new TextSurface.EraseMouseMoveConverter());
        addToDispList.Invoke(Core.robustSubscribe<Point>(eraseAtPoint, System.Reactive.Linq.Observable.Merge<Point>(erasePointsOrClicks, ObservableModule.map<MouseEventArgs, Point>((FSharpFunc<MouseEventArgs, Point>)eraseMoveToPoint, ObservableModule.filter<MouseEventArgs>((FSharpFunc<MouseEventArgs, bool>)new TextSurface.EraseMouseMoveFilter(), (IObservable<MouseEventArgs>)eraseMouseMove)))));
        UIElementCollection textChildren = textCanvas.Children;
        FSharpFunc<UIElement, int> addChild = new TextSurface.ChildrenIndexSetter(textChildren);
        // On the second pass over initialTextItems, each item goes to addChild, which wraps
        // textCanvas.Children.
        SeqModule.Iterate<UIElement>(new TextSurface.InitialItemAppender(addChild), initialTextItems);
        FSharpFunc<UIElement[], Unit> pushUndoState = addNewUndoState;
        textChildren = textCanvas.Children;
        // Cast is lazy over the live Children collection, and ToArray below takes the snapshot.
        IEnumerable<UIElement> textElements = SeqModule.Cast<UIElement>((System.Collections.IEnumerable)textChildren);
        UIElement measureElement = lastCharWidthTemp;
        FSharpFunc<UIElement, bool> isUndoElement = new TextSurface.UndoElementPredicate(measureElement);
        // The starting undo state is recorded immediately: the canvas children kept by
        // isUndoElement are copied into an array before being passed on.
        pushUndoState.Invoke(SeqModule.ToArray<UIElement>(SeqModule.Filter<UIElement>(new TextSurface.UndoElementFilter(isUndoElement), textElements)));
        // Only focus-gained values, as passed by the filter, reach the undo subscriber, which
        // holds the canvas, box, grid and measuring block.
        addToDispList.Invoke(Core.robustSubscribe<bool>(new TextSurface.PenColorUndoSubscriber(penColor, addNewUndoState, textCanvas, textBox, textGrid, lastCharWidthTemp), ObservableModule.filter<bool>(new TextSurface.WindowFocusFilter(), windowHasFocus)));
        // Mouse-down on draw gets the widest set of inputs: mode, colour, undo callback, both
        // canvases, cursorPlaced, textFont, box, grid and measuring block. It is attached through
        // AddToObservable, outside the disposal list.
        CommonExtensions.AddToObservable<MouseButtonEventArgs>(RuntimeHelpers.CreateEvent<MouseButtonEventHandler, MouseButtonEventArgs>(new TextSurface.CanvasMouseDownAdd(draw), new TextSurface.CanvasMouseDownRemove(draw), new TextSurface.CanvasMouseDownConverter()), new TextSurface.CanvasMouseDownHandler(brushMode, penColor, addNewUndoState, draw, textCanvas, cursorPlaced, textFont, textBox, textGrid, lastCharWidthTemp));
        // A transparent background makes the whole canvas hit-testable, so pointer events arrive
        // over empty areas; with no background they would not.
        draw.Background = (Brush)new SolidColorBrush(Colors.Transparent);
        var drawGrid = new Grid();

        addToDispList.Invoke(Core.robustSubscribe<bool>(new TextSurface.UndoSubscriber(textCanvas), ObservableModule.map<BrushMode, bool>(new TextSurface.UndoBrushModeMapper(), brushMode)));
        TextSurface.TextModeSubscriber textModeSubscriber = new TextSurface.TextModeSubscriber(draw);
        BrushMode textBrushMode = BrushMode.Text;
        // The text-mode subscriber holding draw receives true or false as brushMode switches to or
        // away from Text.
        addToDispList.Invoke(Core.robustSubscribe<bool>(textModeSubscriber, ObservableModule.map<BrushMode, bool>(new TextSurface.TextModeBrushMapper(textBrushMode), brushMode)));
        // removeUnselectedObjects and getUndoStart are built over textCanvas but not invoked here;
        // the caller decides when they run.
        FSharpFunc<Unit, Unit> removeUnselectedObjects = new TextSurface.UndoClearAction(textCanvas, lastCharWidthTemp);
        
        FSharpFunc<Unit, IEnumerable<UIElement>> getUndoStart = new TextSurface.UndoItemsProvider(textCanvas);
        
        // Arrays pushed on newUndoState go to a subscriber holding textCanvas and the measuring
        // block.
        addToDispList.Invoke(Core.robustSubscribe<UIElement[]>(new TextSurface.UndoStateSubscriber(textCanvas, lastCharWidthTemp), newUndoState));
        // textCanvas is added first and draw second, so draw lies on top and receives pointer
        // input over the text.
        panelTemp = drawGrid.Children.Add((UIElement)textCanvas);
        panelTemp = drawGrid.Children.Add((UIElement)draw);
        return new Tuple<Grid, FSharpFunc<Unit, Unit>, FSharpFunc<Unit, IEnumerable<UIElement>>>(drawGrid, removeUnselectedObjects, getUndoStart);
    }
}
