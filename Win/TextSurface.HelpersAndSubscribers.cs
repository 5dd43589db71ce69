/*
 * Supports the text tool of an ink window. It converts text sizes and view-model colours into WPF
 * font sizes and brushes, and builds committed texts as TextBlocks on a canvas. It also supplies
 * small FSharpFunc objects that serve as event handlers, stream mappers, filters and subscribers.
 * The text being typed is described by the TextItem in the text box's Tag, and its place on screen
 * comes from textGrid's TranslateTransform; CommitText reads both of these, so a click commits the
 * old text before it moves them. CommitText and the eraser push arrays of TextBlocks as undo
 * states, and UndoStateSubscriber and UndoClearAction rebuild the canvas from them, always putting
 * the measuring block back first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using static ViewModel;
using TextItem = DraleRel.InkWindow.TextItem;
using Core = DraleRel.Core;

// The text tool's pieces: the typed text sits in an invisible text box that a TextBlock draws,
// inside textGrid (moved by a TranslateTransform); committed texts are TextBlocks on textCanvas,
// each tagged with its TextItem; textCanvas's first child is the measuring block, never a text.
public static partial class TextSurface
{
    /// <summary>
    /// Font size of a text size, in pixels at a UI scale of 1.
    /// </summary>
    internal static double PenSizeToFontSize(PenSize size)
    {
        // Every tag other than the four named ones gets 48 pixels. Elsewhere a line of text is
        // taken as this size times 1.33, so Medium gives 24 × 1.33 = 31.92 pixels.
        switch (size.Tag)
        {
            case PenSize.Tags.VerySmall: return 12.0;
            case PenSize.Tags.Small: return 18.0;
            case PenSize.Tags.Medium: return 24.0;
            case PenSize.Tags.Large: return 36.0;
            default: return 48.0;
        }
    }

    internal static SolidColorBrush ColorToBrush(ViewModel.Color color)
    {
        // FromRgb sets alpha to 255, so the brush is always opaque. Each call makes a new brush.
        return new SolidColorBrush(System.Windows.Media.Color.FromRgb(color.Red, color.Green, color.Blue));
    }

    /// <summary>
    /// The texts of textCanvas, without the measuring block.
    /// </summary>
    internal static UIElement[] TextItems(Canvas textCanvas)
    {
        // Skip(1) drops index 0, the measuring block. ToArray takes a snapshot, so the result can
        // serve as an undo state and can be iterated while Children is changed. A canvas that
        // holds only the measuring block gives an empty array.
        return textCanvas.Children.Cast<UIElement>().Skip(1).ToArray();
    }

    /// <summary>
    /// Takes an element out of the panel it was in, so it can be added to another.
    /// </summary>
    internal static void Detach(UIElement element)
    {
        // A WPF element can have only one parent panel, and adding it to a second collection
        // throws. When the element has no parent, or its parent is not a Panel, nothing is done.
        Panel parent = VisualTreeHelper.GetParent(element) as Panel;
        if (parent != null)
        {
            parent.Children.Remove(element);
        }
    }

    /// <summary>
    /// Turns the typed text, if any, into a TextBlock on textCanvas where it stands, empties the
    /// text box and reports the texts as a new undo state.
    /// </summary>
    internal static void CommitText(ViewModel.Color color, FSharpFunc<UIElement[], Unit> addNewUndoState, Canvas textCanvas, TextBox textBox, Grid textGrid)
    {
        // An empty box commits nothing and pushes no undo state, so clicking again and again
        // without typing adds no empty blocks and no undo steps.
        if (textBox.Text.Length == 0)
        {
            return;
        }
        // The committed block goes where the drawn text was shown: at textGrid's offset plus the
        // box margin plus (3, 1), the same offsets PenSizeMoveSubscriber gives textDisplay. For
        // example, a translate of (100, 50) with a margin of (20, 10) puts the block at (123, 61).
        TranslateTransform translate = (TranslateTransform)textGrid.RenderTransform;
        // The Tag must already hold a TextItem, which CanvasMouseDownHandler sets when a text is
        // started. Only its size is used here: the text comes from the box and the colour from the
        // argument.
        TextItem item = (TextItem)textBox.Tag;
        double x = translate.X + textBox.Margin.Left + 3.0;
        double y = translate.Y + textBox.Margin.Top + 1.0;
        TextBlock text = TextBlockOf(new TextItem(textBox.Text, item.size, new CrossPlatformUI.Point(x, y), UIUtilsCrossPlatform.vmColToAbsCol(color)));
        // TextBlockOf sized the block from item.size. This line replaces that with the size the
        // box is showing, which the size subscribers keep current, so the block matches what was
        // on screen while typing.
        text.FontSize = textBox.FontSize;
        // The block is appended after the measuring block, which stays at index 0.
        textCanvas.Children.Add(text);
        // Emptying the box also makes the next call return early, so the same text can never be
        // committed twice.
        textBox.Text = "";
        // The undo state is a fresh snapshot of all texts, including the one just added.
        addNewUndoState.Invoke(TextItems(textCanvas));
    }

    /// <summary>
    /// A committed text as textCanvas holds it: a TextBlock of the item's text, in its size and
    /// colour, where the item stands, tagged with the item. The program rebuilds the texts kept
    /// between runs with it.
    /// </summary>
    internal static TextBlock TextBlockOf(TextItem item)
    {
        // The block carries its TextItem in Tag, so the item can be read back from the block
        // later. UseLayoutRounding snaps the glyphs to whole pixels.
        TextBlock text = new TextBlock()
        {
            Text = item.text,
            FontFamily = new FontFamily("Segoe UI"),
            FontWeight = FontWeights.SemiBold,
            FontSize = PenSizeToFontSize(item.size),
            Foreground = ColorToBrush(UIUtilsCrossPlatform.absColToVMCol(item.color)),
            UseLayoutRounding = true,
            Tag = item,
        };
        // The item's position is the block's top-left corner on the canvas. The eraser's hit test
        // reads it back through Canvas.GetLeft and Canvas.GetTop.
        Canvas.SetLeft(text, item.position.X);
        Canvas.SetTop(text, item.position.Y);
        return text;
    }

    /// <summary>
    /// A thin bar in the pen colour, as tall as a line of text: the caret of the text box, and
    /// the mark that shows where a click would start a text.
    /// </summary>
    internal static FrameworkElement createCursor(BehaviorSubject<ViewModel.Color> penColor, FSharpFunc<IDisposable, Unit> addToDispList, BehaviorSubject<PenSize> textFont, Unit unitVar)
    {
        // The bar is 2 pixels wide and starts hidden until a visibility subscriber shows it.
        // Because it is not hit-test visible, it never takes the pointer from what lies under it.
        // Its height is left for CursorSizeSubscriber to set from textFont.
        Rectangle cursor = new Rectangle() { Width = 2.0, IsHitTestVisible = false, Visibility = Visibility.Hidden };
        // Both subscriptions go to addToDispList so they can be disposed along with the rest of
        // the surface.
        addToDispList.Invoke(Core.robustSubscribe<ViewModel.Color>(new CursorColorSubscriber(cursor), penColor));
        addToDispList.Invoke(Core.robustSubscribe<PenSize>(new CursorSizeSubscriber(cursor), textFont));
        return cursor;
    }

    /// <summary>
    /// Keeps the bar's fill equal to the current pen colour.
    /// </summary>
    internal sealed class CursorColorSubscriber : FSharpFunc<ViewModel.Color, Unit>
    {
        public Rectangle cursor;

        internal CursorColorSubscriber(Rectangle cursor)
        {
            this.cursor = cursor;
        }

        public override Unit Invoke(ViewModel.Color color)
        {
            // Each colour gets a new opaque brush from ColorToBrush.
            cursor.Fill = ColorToBrush(color);
            return null;
        }
    }

    internal sealed class CursorSizeSubscriber : FSharpFunc<PenSize, Unit>
    {
        public Rectangle cursor;

        internal CursorSizeSubscriber(Rectangle cursor)
        {
            this.cursor = cursor;
        }

        public override Unit Invoke(PenSize size)
        {
            // The bar is one line tall: the font size times 1.33. For Large, 36 × 1.33 = 47.88
            // pixels, the same line height used for the handle and for click placement.
            cursor.Height = PenSizeToFontSize(size) * 1.33;
            return null;
        }
    }

    /// <summary>
    /// The handle beside the typed text that drags it to another place.
    /// </summary>
    public class TextMoveCircle : Grid
    {
        /// <summary>
        /// Kept public so ColorSubscriber can fill the circle with the pen colour, inside its white
        /// 2-pixel ring.
        /// </summary>
        public Ellipse circle;

        public TextMoveCircle()
        {
            // PenSizeMoveSubscriber reads this 14 × 14 size to place the handle left of the box
            // and centre it on the first line.
            Width = 14.0;
            Height = 14.0;
            circle = new Ellipse() { Stroke = Brushes.White, StrokeThickness = 2.0 };
            Children.Add(circle);
        }
    }

    /// <summary>
    /// Only takes the item out of its panel; it adds it nowhere.
    /// </summary>
    internal sealed class InitialItemAdder : FSharpFunc<UIElement, Unit>
    {
        internal InitialItemAdder()
        {
        }

        public override Unit Invoke(UIElement item)
        {
            Detach(item);
            return null;
        }
    }

    /// <summary>
    /// Wraps an add function that returns an index, discarding the index so the function fits
    /// FSharpFunc&lt;UIElement, Unit&gt;.
    /// </summary>
    internal sealed class InitialItemAppender : FSharpFunc<UIElement, Unit>
    {
        public FSharpFunc<UIElement, int> addChild;

        internal InitialItemAppender(FSharpFunc<UIElement, int> addChild)
        {
            this.addChild = addChild;
        }

        public override Unit Invoke(UIElement item)
        {
            addChild.Invoke(item);
            return null;
        }
    }

    /// <summary>
    /// UIElementCollection.Add returns the new child's index. It throws if the element still has a
    /// parent panel.
    /// </summary>
    internal sealed class ChildrenIndexSetter : FSharpFunc<UIElement, int>
    {
        public UIElementCollection children;

        internal ChildrenIndexSetter(UIElementCollection children)
        {
            this.children = children;
        }

        public override int Invoke(UIElement item)
        {
            return children.Add(item);
        }
    }

    /// <summary>
    /// Each mouse move pushes true, whether or not a button is down. CanvasMouseUpFlagSetter pushes
    /// false, and the BehaviorSubject keeps the latest value for readers of Value.
    /// </summary>
    internal sealed class CanvasMouseMoveFlagSetter : FSharpFunc<MouseEventArgs, Unit>
    {
        public BehaviorSubject<bool> flag;

        internal CanvasMouseMoveFlagSetter(BehaviorSubject<bool> flag)
        {
            this.flag = flag;
        }

        public override Unit Invoke(MouseEventArgs e)
        {
            flag.OnNext(true);
            return null;
        }
    }

    /// <summary>
    /// Any mouse-up pushes false into the same kind of flag that CanvasMouseMoveFlagSetter sets to
    /// true.
    /// </summary>
    internal sealed class CanvasMouseUpFlagSetter : FSharpFunc<MouseEventArgs, Unit>
    {
        public BehaviorSubject<bool> flag;

        internal CanvasMouseUpFlagSetter(BehaviorSubject<bool> flag)
        {
            this.flag = flag;
        }

        public override Unit Invoke(MouseEventArgs e)
        {
            flag.OnNext(false);
            return null;
        }
    }

    /// <summary>
    /// Same rule as CanvasMouseMoveFlagSetter, for a grid's moves: every move pushes true.
    /// </summary>
    internal sealed class GridMouseMoveFlagSetter : FSharpFunc<MouseEventArgs, Unit>
    {
        public BehaviorSubject<bool> flag;

        internal GridMouseMoveFlagSetter(BehaviorSubject<bool> flag)
        {
            this.flag = flag;
        }

        public override Unit Invoke(MouseEventArgs e)
        {
            flag.OnNext(true);
            return null;
        }
    }

    /// <summary>
    /// The grid's counterpart of CanvasMouseUpFlagSetter: every mouse-up pushes false.
    /// </summary>
    internal sealed class GridMouseUpFlagSetter : FSharpFunc<MouseEventArgs, Unit>
    {
        public BehaviorSubject<bool> flag;

        internal GridMouseUpFlagSetter(BehaviorSubject<bool> flag)
        {
            this.flag = flag;
        }

        public override Unit Invoke(MouseEventArgs e)
        {
            flag.OnNext(false);
            return null;
        }
    }

    /// <summary>
    /// (tools track their own size, (brush mode, (pen size, text size))) to the text size in use.
    /// </summary>
    internal sealed class PenSizeTupleMapper : FSharpFunc<Tuple<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>>, PenSize>
    {
        internal PenSizeTupleMapper()
        {
        }

        public override PenSize Invoke(Tuple<bool, Tuple<BrushMode, Tuple<PenSize, PenSize>>> tupledArg)
        {
            // The brush mode is ignored. For example, (true, (_, (Small, Large))) gives Large, and
            // (false, (_, (Small, Large))) gives Small.
            return tupledArg.Item1 ? tupledArg.Item2.Item2.Item2 : tupledArg.Item2.Item2.Item1;
        }
    }

    internal sealed class PenSizeTextSizeSubscriber : FSharpFunc<PenSize, Unit>
    {
        public BehaviorSubject<PenSize> textFont;

        internal PenSizeTextSizeSubscriber(BehaviorSubject<PenSize> textFont)
        {
            this.textFont = textFont;
        }

        public override Unit Invoke(PenSize size)
        {
            // Forwards each size into textFont. Its Value, and everything subscribed to it, then
            // follows the chosen size.
            textFont.OnNext(size);
            return null;
        }
    }

    internal sealed class TextBoxSizeSyncer : FSharpFunc<PenSize, Unit>
    {
        public TextBox textBox;
        public TextBlock textDisplay;

        internal TextBoxSizeSyncer(TextBox textBox, TextBlock textDisplay)
        {
            this.textBox = textBox;
            this.textDisplay = textDisplay;
        }

        public override Unit Invoke(PenSize size)
        {
            // The box is set first and the drawn text copies it. The two must measure glyphs alike
            // so that the box's caret positions match the drawn characters.
            textBox.FontSize = PenSizeToFontSize(size);
            textDisplay.FontSize = textBox.FontSize;
            return null;
        }
    }

    internal sealed class TextBoxTextChangedHandler : FSharpFunc<TextChangedEventArgs, Unit>
    {
        public TextBox textBox;
        public TextBlock textDisplay;

        internal TextBoxTextChangedHandler(TextBox textBox, TextBlock textDisplay)
        {
            this.textBox = textBox;
            this.textDisplay = textDisplay;
        }

        public override Unit Invoke(TextChangedEventArgs e)
        {
            // The box itself is invisible, so this mirrored TextBlock is what the user sees while
            // typing.
            textDisplay.Text = textBox.Text;
            return null;
        }
    }

    /// <summary>
    /// Once the text box is loaded, the drawn text takes the pen colour (ColorSubscriber keeps it).
    /// </summary>
    internal sealed class TextBoxLoadedSubscriber : FSharpFunc<RoutedEventArgs, Unit>
    {
        public BehaviorSubject<ViewModel.Color> penColor;
        public FSharpFunc<IDisposable, Unit> addToDispList;
        public TextBox textBox;
        public TextBlock textDisplay;

        internal TextBoxLoadedSubscriber(BehaviorSubject<ViewModel.Color> penColor, FSharpFunc<IDisposable, Unit> addToDispList, TextBox textBox, TextBlock textDisplay)
        {
            this.penColor = penColor;
            this.addToDispList = addToDispList;
            this.textBox = textBox;
            this.textDisplay = textDisplay;
        }

        public override Unit Invoke(RoutedEventArgs e)
        {
            // Only the colour current at load time is applied here; later changes come through
            // ColorSubscriber.
            textDisplay.Foreground = ColorToBrush(penColor.Value);
            return null;
        }
    }

    /// <summary>
    /// True when the given mode equals the mode fixed at construction. F# union Equals compares
    /// cases and fields.
    /// </summary>
    internal sealed class BrushModeToTextBoolMapper : FSharpFunc<BrushMode, bool>
    {
        public BrushMode mode;

        internal BrushModeToTextBoolMapper(BrushMode mode)
        {
            this.mode = mode;
        }

        public override bool Invoke(BrushMode brushMode)
        {
            return brushMode.Equals(mode);
        }
    }

    /// <summary>
    /// The same test as BrushModeToTextBoolMapper: equality with the stored mode.
    /// </summary>
    internal sealed class TextBrushModeMapper : FSharpFunc<BrushMode, bool>
    {
        public BrushMode mode;

        internal TextBrushModeMapper(BrushMode mode)
        {
            this.mode = mode;
        }

        public override bool Invoke(BrushMode brushMode)
        {
            return brushMode.Equals(mode);
        }
    }

    /// <summary>
    /// Also compares against the stored mode with Equals, giving true only on a match.
    /// </summary>
    internal sealed class TextModeBrushMapper : FSharpFunc<BrushMode, bool>
    {
        public BrushMode mode;

        internal TextModeBrushMapper(BrushMode mode)
        {
            this.mode = mode;
        }

        public override bool Invoke(BrushMode brushMode)
        {
            return brushMode.Equals(mode);
        }
    }

    /// <summary>
    /// True for the eraser: only then do the texts take the pointer, to be erased.
    /// </summary>
    internal sealed class UndoBrushModeMapper : FSharpFunc<BrushMode, bool>
    {
        internal UndoBrushModeMapper()
        {
        }

        public override bool Invoke(BrushMode brushMode)
        {
            // Comparing Tags matches every Eraser value, whatever fields the case might carry.
            return brushMode.Tag == BrushMode.Tags.Eraser;
        }
    }

    internal sealed class BoolPairAndMapper : FSharpFunc<Tuple<bool, bool>, bool>
    {
        internal BoolPairAndMapper()
        {
        }

        public override bool Invoke(Tuple<bool, bool> tupledArg)
        {
            // True only when both flags are true; (true, false) gives false.
            return tupledArg.Item1 && tupledArg.Item2;
        }
    }

    internal sealed class TextToolPairOrMapper : FSharpFunc<Tuple<bool, bool>, bool>
    {
        internal TextToolPairOrMapper()
        {
        }

        public override bool Invoke(Tuple<bool, bool> tupledArg)
        {
            // True when either flag is true; only (false, false) gives false.
            return tupledArg.Item1 || tupledArg.Item2;
        }
    }

    internal sealed class TextToolVisibilityMapper : FSharpFunc<Tuple<bool, bool>, bool>
    {
        internal TextToolVisibilityMapper()
        {
        }

        public override bool Invoke(Tuple<bool, bool> tupledArg)
        {
            // Logical and of the pair: visible only when both conditions hold.
            return tupledArg.Item1 && tupledArg.Item2;
        }
    }

    internal sealed class RoutedEventToBoolMapper2 : FSharpFunc<RoutedEventArgs, bool>
    {
        internal RoutedEventToBoolMapper2()
        {
        }

        /// <summary>
        /// Ignores the event and always returns true, turning an event stream into a stream of true
        /// values.
        /// </summary>
        public override bool Invoke(RoutedEventArgs e)
        {
            return true;
        }
    }

    internal sealed class PenSizeToBoolMapper : FSharpFunc<PenSize, bool>
    {
        internal PenSizeToBoolMapper()
        {
        }

        /// <summary>
        /// Every size maps to true; only the fact that a size arrived matters.
        /// </summary>
        public override bool Invoke(PenSize size)
        {
            return true;
        }
    }

    internal sealed class UnitToBoolMapper : FSharpFunc<Unit, bool>
    {
        internal UnitToBoolMapper()
        {
        }

        /// <summary>
        /// Maps each unit signal to true.
        /// </summary>
        public override bool Invoke(Unit unitVar)
        {
            return true;
        }
    }

    internal sealed class MouseButtonToBoolMapper : FSharpFunc<MouseButtonEventArgs, bool>
    {
        internal MouseButtonToBoolMapper()
        {
        }

        public override bool Invoke(MouseButtonEventArgs e)
        {
            // Every button event becomes true.
            return true;
        }
    }

    internal sealed class MouseButtonToBoolInverter : FSharpFunc<MouseButtonEventArgs, bool>
    {
        internal MouseButtonToBoolInverter()
        {
        }

        public override bool Invoke(MouseButtonEventArgs e)
        {
            // Every button event becomes false.
            return false;
        }
    }

    internal sealed class MouseButtonToBoolMapper2 : FSharpFunc<MouseButtonEventArgs, bool>
    {
        internal MouseButtonToBoolMapper2()
        {
        }

        public override bool Invoke(MouseButtonEventArgs e)
        {
            // Also maps every button event to false.
            return false;
        }
    }

    internal sealed class WindowFocusFilter : FSharpFunc<bool, bool>
    {
        internal WindowFocusFilter()
        {
        }

        public override bool Invoke(bool hasFocus)
        {
            // As a filter it lets only true values through; false ones are dropped.
            return hasFocus;
        }
    }

    internal sealed class EraseMouseMoveFilter : FSharpFunc<MouseEventArgs, bool>
    {
        internal EraseMouseMoveFilter()
        {
        }

        public override bool Invoke(MouseEventArgs e)
        {
            // Only moves with the left button held pass, so erasing happens while dragging and not
            // while hovering.
            return e.LeftButton == MouseButtonState.Pressed;
        }
    }

    internal sealed class EraseMouseMoveSource : FSharpFunc<MouseEventArgs, Point>
    {
        public Canvas textCanvas;

        internal EraseMouseMoveSource(Canvas textCanvas)
        {
            this.textCanvas = textCanvas;
        }

        public override Point Invoke(MouseEventArgs e)
        {
            // The position is relative to textCanvas, the same space as the Canvas.GetLeft and
            // Canvas.GetTop values that TextSurfaceSubscriber tests against.
            return e.GetPosition(textCanvas);
        }
    }

    internal sealed class EraseMouseDownToPointMapper : FSharpFunc<MouseButtonEventArgs, Point>
    {
        public Canvas textCanvas;

        internal EraseMouseDownToPointMapper(Canvas textCanvas)
        {
            this.textCanvas = textCanvas;
        }

        public override Point Invoke(MouseButtonEventArgs e)
        {
            // A press, like a drag, gives a point in textCanvas coordinates, so a single click can
            // erase too.
            return e.GetPosition(textCanvas);
        }
    }

    internal sealed class MouseMoveToPointMapper : FSharpFunc<MouseEventArgs, Point>
    {
        public Canvas draw;

        internal MouseMoveToPointMapper(Canvas draw)
        {
            this.draw = draw;
        }

        public override Point Invoke(MouseEventArgs e)
        {
            // The position is relative to draw, the same canvas MouseButtonToPointMapper uses, so
            // the drag difference is taken in one space.
            return e.GetPosition(draw);
        }
    }

    /// <summary>
    /// A press on the handle: where it was pressed, and where textGrid stood then.
    /// </summary>
    internal sealed class MouseButtonToPointMapper : FSharpFunc<MouseButtonEventArgs, Tuple<Point, Tuple<double, double>>>
    {
        public Canvas draw;
        public Grid textGrid;

        internal MouseButtonToPointMapper(Canvas draw, Grid textGrid)
        {
            this.draw = draw;
            this.textGrid = textGrid;
        }

        public override Tuple<Point, Tuple<double, double>> Invoke(MouseButtonEventArgs e)
        {
            // Records textGrid's offset at the moment of the press. PointerPositionSubscriber adds
            // the pointer's movement to this starting offset rather than to the current one.
            TranslateTransform translate = (TranslateTransform)textGrid.RenderTransform;
            return new Tuple<Point, Tuple<double, double>>(e.GetPosition(draw), new Tuple<double, double>(translate.X, translate.Y));
        }
    }

    internal sealed class PointerPositionFilter : FSharpFunc<Tuple<Point, Tuple<Point, Tuple<double, double>>>, bool>
    {
        public BehaviorSubject<bool> moveCirclePressed;

        internal PointerPositionFilter(BehaviorSubject<bool> moveCirclePressed)
        {
            this.moveCirclePressed = moveCirclePressed;
        }

        public override bool Invoke(Tuple<Point, Tuple<Point, Tuple<double, double>>> tupledArg)
        {
            // The tuple is ignored: moves pass only while the handle is held down.
            return moveCirclePressed.Value;
        }
    }

    /// <summary>
    /// Moves textGrid by as much as the pointer moved since the handle was pressed.
    /// </summary>
    internal sealed class PointerPositionSubscriber : FSharpFunc<Tuple<Point, Tuple<Point, Tuple<double, double>>>, Unit>
    {
        public TextBox textBox;
        public Grid textGrid;

        internal PointerPositionSubscriber(TextBox textBox, Grid textGrid)
        {
            this.textBox = textBox;
            this.textGrid = textGrid;
        }

        /// <summary>
        /// The tuple is (pointer now, (press point, (start X, start Y))). For example, a press at
        /// (200, 100) with the grid at (50, 40), followed by the pointer at (230, 90), gives a
        /// translate of (80, 30). Working from the start offset means missed move events cause no
        /// drift.
        /// </summary>
        public override Unit Invoke(Tuple<Point, Tuple<Point, Tuple<double, double>>> tupledArg)
        {
            Point pointer = tupledArg.Item1;
            Point pressed = tupledArg.Item2.Item1;
            TranslateTransform translate = (TranslateTransform)textGrid.RenderTransform;
            translate.X = tupledArg.Item2.Item2.Item1 + pointer.X - pressed.X;
            translate.Y = tupledArg.Item2.Item2.Item2 + pointer.Y - pressed.Y;
            // Gives the keyboard back to the box, so typing continues after a drag.
            textBox.Focus();
            return null;
        }
    }

    internal sealed class MoveCircleVisibilitySubscriber : FSharpFunc<bool, Unit>
    {
        public BehaviorSubject<bool> moveCirclePressed;

        internal MoveCircleVisibilitySubscriber(BehaviorSubject<bool> moveCirclePressed)
        {
            this.moveCirclePressed = moveCirclePressed;
        }

        public override Unit Invoke(bool pressed)
        {
            // Forwards the pressed state into moveCirclePressed, which PointerPositionFilter reads
            // on each move.
            moveCirclePressed.OnNext(pressed);
            return null;
        }
    }

    internal sealed class MoveCircleReleaseHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        internal MoveCircleReleaseHandler()
        {
        }

        public override Unit Invoke(MouseButtonEventArgs e)
        {
            // Releasing mouse capture sends pointer events back to whatever element lies under the
            // pointer.
            Mouse.Capture(null);
            return null;
        }
    }

    /// <summary>
    /// The handle shows once there is text to move.
    /// </summary>
    internal sealed class TextChangedMoveSubscriber : FSharpFunc<TextChangedEventArgs, Unit>
    {
        public TextBox textBox;
        public TextMoveCircle moveCircle;

        internal TextChangedMoveSubscriber(TextBox textBox, TextMoveCircle moveCircle)
        {
            this.textBox = textBox;
            this.moveCircle = moveCircle;
        }

        public override Unit Invoke(TextChangedEventArgs e)
        {
            // Hidden, not Collapsed, so the handle keeps its layout space while the box is empty.
            moveCircle.Visibility = textBox.Text.Length > 0 ? Visibility.Visible : Visibility.Hidden;
            return null;
        }
    }

    /// <summary>
    /// A new text size: the drawn text lines up with the text box again and the handle stays
    /// beside the first line.
    /// </summary>
    internal sealed class PenSizeMoveSubscriber : FSharpFunc<PenSize, Unit>
    {
        public Subject<PenSize> sizeChanged;
        public TextBox textBox;
        public TextBlock textDisplay;
        public TextMoveCircle moveCircle;

        internal PenSizeMoveSubscriber(Subject<PenSize> sizeChanged, TextBox textBox, TextBlock textDisplay, TextMoveCircle moveCircle)
        {
            this.sizeChanged = sizeChanged;
            this.textBox = textBox;
            this.textDisplay = textDisplay;
            this.moveCircle = moveCircle;
        }

        public override Unit Invoke(PenSize size)
        {
            // The drawn text sits 3 pixels right of and 1 pixel below the box margin, the same
            // offsets CommitText uses when it places the committed block.
            textDisplay.Margin = new Thickness(textBox.Margin.Left + 3.0, textBox.Margin.Top + 1.0, 0.0, 0.0);
            double lineHeight = PenSizeToFontSize(size) * 1.33;
            // The handle sits 18 pixels (14 + 4) left of the box and is centred on the first line.
            // For Medium, the line is 31.92 pixels, so the top is margin + (31.92 − 14) / 2 =
            // margin + 8.96.
            moveCircle.Margin = new Thickness(textBox.Margin.Left - moveCircle.Width - 4.0, textBox.Margin.Top + (lineHeight - moveCircle.Height) / 2.0, 0.0, 0.0);
            // sizeChanged fires only after both margins are updated, so its subscribers see the
            // new layout.
            sizeChanged.OnNext(size);
            return null;
        }
    }

    /// <summary>
    /// The pen colour goes to the drawn text, the typed text's TextItem and the handle.
    /// </summary>
    internal sealed class ColorSubscriber : FSharpFunc<ViewModel.Color, Unit>
    {
        public TextBox textBox;
        public TextBlock textDisplay;
        public TextMoveCircle moveCircle;

        internal ColorSubscriber(TextBox textBox, TextBlock textDisplay, TextMoveCircle moveCircle)
        {
            this.textBox = textBox;
            this.textDisplay = textDisplay;
            this.moveCircle = moveCircle;
        }

        public override Unit Invoke(ViewModel.Color color)
        {
            textDisplay.Foreground = ColorToBrush(color);
            // The TextItem is replaced, not changed: text, size and position are kept and only the
            // colour is new. The Tag must already hold a TextItem.
            TextItem item = (TextItem)textBox.Tag;
            textBox.Tag = new TextItem(item.text, item.size, item.position, UIUtilsCrossPlatform.vmColToAbsCol(color));
            moveCircle.circle.Fill = ColorToBrush(color);
            return null;
        }
    }

    internal sealed class UndoEnabledSubscriber : FSharpFunc<bool, Unit>
    {
        public FrameworkElement caret;

        internal UndoEnabledSubscriber(FrameworkElement caret)
        {
            this.caret = caret;
        }

        public override Unit Invoke(bool visible)
        {
            // Hidden rather than Collapsed, so showing the caret again causes no relayout.
            caret.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            return null;
        }
    }

    internal sealed class TextToolVisibilitySubscriber : FSharpFunc<bool, Unit>
    {
        public FrameworkElement cursor;

        internal TextToolVisibilitySubscriber(FrameworkElement cursor)
        {
            this.cursor = cursor;
        }

        public override Unit Invoke(bool visible)
        {
            // Shows or hides the mark with the flag; a hidden mark keeps its size and place.
            cursor.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            return null;
        }
    }

    /// <summary>
    /// Puts the caret where the text box's own (transparent) caret is.
    /// </summary>
    internal sealed class TextBoxStateSubscriber : FSharpFunc<bool, Unit>
    {
        public BehaviorSubject<PenSize> textFont;
        public FrameworkElement caret;
        public TextBox textBox;

        internal TextBoxStateSubscriber(BehaviorSubject<PenSize> textFont, FrameworkElement caret, TextBox textBox)
        {
            this.textFont = textFont;
            this.caret = caret;
            this.textBox = textBox;
        }

        public override Unit Invoke(bool changed)
        {
            // Forces layout so that the character rectangle reflects the latest text and font
            // size. The flag's value is not read.
            textBox.UpdateLayout();
            // The rectangle is relative to the box; adding the box margin gives the caret's place
            // on its canvas.
            Rect rect = textBox.GetRectFromCharacterIndex(textBox.CaretIndex);
            // When the box has no usable rectangle, the caret stays where it was.
            if (!rect.IsEmpty)
            {
                Canvas.SetLeft(caret, textBox.Margin.Left + rect.X);
                Canvas.SetTop(caret, textBox.Margin.Top + rect.Y);
            }
            return null;
        }
    }

    /// <summary>
    /// Entering the text tool gives the text box the keyboard.
    /// </summary>
    internal sealed class DependencyPropertyChangeHandler : FSharpFunc<DependencyPropertyChangedEventArgs, Unit>
    {
        public TextBox textBox;

        internal DependencyPropertyChangeHandler(TextBox textBox)
        {
            this.textBox = textBox;
        }

        public override Unit Invoke(DependencyPropertyChangedEventArgs e)
        {
            // Expects a bool property, such as a visibility flag. Focus is taken only when the
            // value turns true, and the cast throws for any other value type.
            if ((bool)e.NewValue)
            {
                textBox.Focus();
            }
            return null;
        }
    }

    /// <summary>
    /// The mark that follows the pointer in the text tool, centred on it.
    /// </summary>
    internal sealed class CanvasIBeamMouseHandler : FSharpFunc<MouseEventArgs, Unit>
    {
        public Canvas draw;
        public FrameworkElement cursor;

        internal CanvasIBeamMouseHandler(Canvas draw, FrameworkElement cursor)
        {
            this.draw = draw;
            this.cursor = cursor;
        }

        public override Unit Invoke(MouseEventArgs e)
        {
            Point p = e.GetPosition(draw);
            Canvas.SetLeft(cursor, p.X);
            // The bar's left edge is at the pointer and its vertical middle on it. For Medium, a
            // pointer at y = 200 puts the top at 200 − 31.92 / 2 = 184.04.
            Canvas.SetTop(cursor, p.Y - cursor.Height / 2.0);
            return null;
        }
    }

    /// <summary>
    /// A click in the text tool, away from the typed text: the typed text is committed and a new
    /// one starts there, its first line centred on the click.
    /// </summary>
    internal sealed class CanvasMouseDownHandler : FSharpFunc<MouseButtonEventArgs, Unit>
    {
        public BehaviorSubject<BrushMode> brushMode;
        public BehaviorSubject<ViewModel.Color> penColor;
        public FSharpFunc<UIElement[], Unit> addNewUndoState;
        public Canvas draw;
        public Canvas textCanvas;
        public Subject<Unit> cursorPlaced;
        public BehaviorSubject<PenSize> textFont;
        public TextBox textBox;
        public Grid textGrid;
        public TextBlock lastCharWidthTemp;

        internal CanvasMouseDownHandler(BehaviorSubject<BrushMode> brushMode, BehaviorSubject<ViewModel.Color> penColor, FSharpFunc<UIElement[], Unit> addNewUndoState, Canvas draw, Canvas textCanvas, Subject<Unit> cursorPlaced, BehaviorSubject<PenSize> textFont, TextBox textBox, Grid textGrid, TextBlock lastCharWidthTemp)
        {
            this.brushMode = brushMode;
            this.penColor = penColor;
            this.addNewUndoState = addNewUndoState;
            this.draw = draw;
            this.textCanvas = textCanvas;
            this.cursorPlaced = cursorPlaced;
            this.textFont = textFont;
            this.textBox = textBox;
            this.textGrid = textGrid;
            this.lastCharWidthTemp = lastCharWidthTemp;
        }

        public override Unit Invoke(MouseButtonEventArgs e)
        {
            Visual source = e.OriginalSource as Visual;
            // Ignores clicks outside the text tool, and clicks inside textGrid (the box or the
            // handle). This way a click that moves the caret or drags the handle does not commit
            // the text.
            if (brushMode.Value.Tag != BrushMode.Tags.Text || (source != null && textGrid.IsAncestorOf(source)))
            {
                return null;
            }
            // Committing must come first: CommitText reads the current translate, so moving the
            // grid first would place the old text at the new click.
            CommitText(penColor.Value, addNewUndoState, textCanvas, textBox, textGrid);
            Point p = e.GetPosition(draw);
            TranslateTransform translate = (TranslateTransform)textGrid.RenderTransform;
            // Example for Medium: a click at (300, 200) with margin (20, 10) gives X = 280 and Y =
            // 200 − 10 − 15.96 = 174.04. The box's left edge then sits at 300, and its first line
            // is centred on 200.
            translate.X = p.X - textBox.Margin.Left;
            translate.Y = p.Y - textBox.Margin.Top - PenSizeToFontSize(textFont.Value) * 1.33 / 2.0;
            // The new item starts empty, with the current text size and pen colour, and records
            // the grid offset as its position.
            textBox.Tag = new TextItem("", textFont.Value, new CrossPlatformUI.Point(translate.X, translate.Y), UIUtilsCrossPlatform.vmColToAbsCol(penColor.Value));
            textBox.Focus();
            // Signals that a new text was placed, once the box has the keyboard.
            cursorPlaced.OnNext(null);
            // Marks the event handled so that handlers further along the route do not act on this
            // click.
            e.Handled = true;
            return null;
        }
    }

    /// <summary>
    /// When the window gets the focus back, the typed text is committed.
    /// </summary>
    internal sealed class PenColorUndoSubscriber : FSharpFunc<bool, Unit>
    {
        public BehaviorSubject<ViewModel.Color> penColor;
        public FSharpFunc<UIElement[], Unit> addNewUndoState;
        public Canvas textCanvas;
        public TextBox textBox;
        public Grid textGrid;
        public TextBlock lastCharWidthTemp;

        internal PenColorUndoSubscriber(BehaviorSubject<ViewModel.Color> penColor, FSharpFunc<UIElement[], Unit> addNewUndoState, Canvas textCanvas, TextBox textBox, Grid textGrid, TextBlock lastCharWidthTemp)
        {
            this.penColor = penColor;
            this.addNewUndoState = addNewUndoState;
            this.textCanvas = textCanvas;
            this.textBox = textBox;
            this.textGrid = textGrid;
            this.lastCharWidthTemp = lastCharWidthTemp;
        }

        public override Unit Invoke(bool hasFocus)
        {
            // The flag's value is not read: every value that arrives commits, and an empty box
            // makes that a no-op.
            CommitText(penColor.Value, addNewUndoState, textCanvas, textBox, textGrid);
            return null;
        }
    }

    /// <summary>
    /// The eraser at a point removes the texts under it, as one undo state.
    /// </summary>
    internal sealed class TextSurfaceSubscriber : FSharpFunc<Point, Unit>
    {
        public BehaviorSubject<BrushMode> brushMode;
        public FSharpFunc<UIElement[], Unit> addNewUndoState;
        public Canvas textCanvas;
        public TextBlock lastCharWidthTemp;

        internal TextSurfaceSubscriber(BehaviorSubject<BrushMode> brushMode, FSharpFunc<UIElement[], Unit> addNewUndoState, Canvas textCanvas, TextBlock lastCharWidthTemp)
        {
            this.brushMode = brushMode;
            this.addNewUndoState = addNewUndoState;
            this.textCanvas = textCanvas;
            this.lastCharWidthTemp = lastCharWidthTemp;
        }

        public override Unit Invoke(Point p)
        {
            if (brushMode.Value.Tag != BrushMode.Tags.Eraser)
            {
                return null;
            }
            // A text is hit when the point lies inside the rectangle given by its canvas Left and
            // Top and its rendered size. The snapshot from TextItems lets the removals below run
            // safely.
            UIElement[] hit = TextItems(textCanvas).Where(item =>
                new Rect(Canvas.GetLeft(item), Canvas.GetTop(item), item.RenderSize.Width, item.RenderSize.Height).Contains(p)).ToArray();
            // An undo state is pushed only when something was erased, so dragging over empty space
            // adds no steps. Erasing several texts at one point makes a single step.
            if (hit.Length > 0)
            {
                foreach (UIElement item in hit)
                {
                    textCanvas.Children.Remove(item);
                }
                addNewUndoState.Invoke(TextItems(textCanvas));
            }
            return null;
        }
    }

    internal sealed class UndoElementPredicate : FSharpFunc<UIElement, bool>
    {
        public UIElement measureElement;

        internal UndoElementPredicate(UIElement measureElement)
        {
            this.measureElement = measureElement;
        }

        public override bool Invoke(UIElement item)
        {
            // Reference comparison: every element except the measuring element counts.
            return item != measureElement;
        }
    }

    internal sealed class UndoElementFilter : FSharpFunc<UIElement, bool>
    {
        public FSharpFunc<UIElement, bool> isUndoElement;

        internal UndoElementFilter(FSharpFunc<UIElement, bool> isUndoElement)
        {
            this.isUndoElement = isUndoElement;
        }

        public override bool Invoke(UIElement item)
        {
            // Passes the decision straight to the wrapped predicate.
            return isUndoElement.Invoke(item);
        }
    }

    /// <summary>
    /// In the eraser the texts take the pointer; otherwise it passes through them to the ink.
    /// </summary>
    internal sealed class UndoSubscriber : FSharpFunc<bool, Unit>
    {
        public Canvas textCanvas;

        internal UndoSubscriber(Canvas textCanvas)
        {
            this.textCanvas = textCanvas;
        }

        public override Unit Invoke(bool erasing)
        {
            // IsHitTestVisible set to false on the canvas also stops its children from taking the
            // pointer.
            textCanvas.IsHitTestVisible = erasing;
            return null;
        }
    }

    /// <summary>
    /// The typing layer is there only in the text tool.
    /// </summary>
    internal sealed class TextModeSubscriber : FSharpFunc<bool, Unit>
    {
        public Canvas draw;

        internal TextModeSubscriber(Canvas draw)
        {
            this.draw = draw;
        }

        public override Unit Invoke(bool textMode)
        {
            // Collapsed takes no layout space and no input, so outside the text tool clicks reach
            // whatever lies beneath.
            draw.Visibility = textMode ? Visibility.Visible : Visibility.Collapsed;
            return null;
        }
    }

    /// <summary>
    /// Removes every text, keeping the measuring block.
    /// </summary>
    internal sealed class UndoClearAction : FSharpFunc<Unit, Unit>
    {
        public Canvas textCanvas;
        public TextBlock lastCharWidthTemp;

        internal UndoClearAction(Canvas textCanvas, TextBlock lastCharWidthTemp)
        {
            this.textCanvas = textCanvas;
            this.lastCharWidthTemp = lastCharWidthTemp;
        }

        public override Unit Invoke(Unit unitVar)
        {
            // After Clear, the measuring block is re-added so it is back at index 0, where
            // TextItems expects it. Arrays already held as undo states are not affected.
            textCanvas.Children.Clear();
            textCanvas.Children.Add(lastCharWidthTemp);
            return null;
        }
    }

    internal sealed class UndoItemsProvider : FSharpFunc<Unit, IEnumerable<UIElement>>
    {
        public Canvas textCanvas;

        internal UndoItemsProvider(Canvas textCanvas)
        {
            this.textCanvas = textCanvas;
        }

        public override IEnumerable<UIElement> Invoke(Unit unitVar)
        {
            // Returns a snapshot array, not a live view of Children.
            return TextItems(textCanvas);
        }
    }

    /// <summary>
    /// Shows the texts of an undo state in place of the present ones.
    /// </summary>
    internal sealed class UndoStateSubscriber : FSharpFunc<UIElement[], Unit>
    {
        public Canvas textCanvas;
        public TextBlock lastCharWidthTemp;

        internal UndoStateSubscriber(Canvas textCanvas, TextBlock lastCharWidthTemp)
        {
            this.textCanvas = textCanvas;
            this.lastCharWidthTemp = lastCharWidthTemp;
        }

        public override Unit Invoke(UIElement[] items)
        {
            // The canvas is rebuilt with the measuring block first, then the state's blocks in
            // array order, which sets their stacking order. An empty array leaves only the
            // measuring block.
            textCanvas.Children.Clear();
            textCanvas.Children.Add(lastCharWidthTemp);
            foreach (UIElement item in items)
            {
                // After Clear, blocks that were on this canvas have no parent. Detach covers any
                // block still held by another panel, which Add would otherwise reject.
                Detach(item);
                textCanvas.Children.Add(item);
            }
            return null;
        }
    }
}
