/*
 * Static WPF helpers that turn parts of a window into small reactive controls and convert colours
 * between System.Drawing, WPF and view-model types. UIElementToButtonsStateObv maps pointer events
 * to a ButtonState stream. The checkbox and radio-button builders each merge two such streams, one
 * for the box and one for its label, to drive hover shading. Both builders take a Grid that
 * already holds a TextBlock and an inner Grid, add their own shapes, and bind them to a
 * BehaviorSubject through UIUtilsCrossPlatform subscriptions. That subject is the shared state:
 * clicks write to it and its values redraw the marks.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Microsoft.FSharp.Core;
using ButtonState = UIUtilsCrossPlatform.ButtonState;

public static class UIUtilsWPF
{
    /// <summary>
    /// Keeps only the red, green and blue channels; alpha is dropped.
    /// </summary>
    public static ViewModel.Color vmColToColor(System.Windows.Media.Color col)
    {
        return new ViewModel.Color(col.R, col.G, col.B);
    }

    /// <summary>
    /// Each read of this property builds a new F# function; the alpha of the input colour is
    /// ignored, so every brush it makes is opaque.
    /// </summary>
    public static FSharpFunc<System.Drawing.Color, SolidColorBrush> colToBrush => FSharpFunc<System.Drawing.Color, SolidColorBrush>.FromConverter(x => new SolidColorBrush(System.Windows.Media.Color.FromRgb((x.R), (x.G), (x.B))));

    /// <summary>
    /// An opaque mask over the element's bounds and transparent outside them: moving its Transform
    /// slides the visible part of the element, as the marketing popup's reveal does.
    /// </summary>
    public static Brush WindowOpacityMask()
    {
        // Only the alpha of a mask brush counts, so black here means fully visible; the unit
        // rectangle is stretched to the element's bounds.
        var drawing = new GeometryDrawing(Brushes.Black, null, new RectangleGeometry(new Rect(0.0, 0.0, 1.0, 1.0)));
        // With TileMode.None nothing is repeated, so once the brush's Transform shifts it, the
        // uncovered region is transparent.
        return new DrawingBrush(drawing) { TileMode = TileMode.None, Stretch = Stretch.Fill };
    }

    public static BehaviorSubject<ButtonState> UIElementToButtonsStateObv(UIElement elem)
    {
        // Starts at Normal, so a subscriber gets a state at once, before any pointer event.
        var buttonState = new BehaviorSubject<ButtonState>(ButtonState.Normal);

        elem.MouseEnter += (sender, e) => buttonState.OnNext(ButtonState.Hover);
        elem.MouseLeave += (sender, e) => buttonState.OnNext(ButtonState.Normal);
        elem.MouseDown += (sender, e) => buttonState.OnNext(ButtonState.MouseDown);
        elem.StylusDown += (sender, e) => buttonState.OnNext(ButtonState.MouseDown);
        // Release goes back to Hover, not Normal, because the pointer is still over the element.
        elem.MouseUp += (sender, e) => buttonState.OnNext(ButtonState.Hover);

        return buttonState;
    }

    /// <summary>
    /// Precondition: grid holds at least one child whose exact type is TextBlock and one whose
    /// exact type is Grid; ElementAt(0) throws otherwise. flipVal inverts the meaning, so with
    /// flipVal true the cross shows when boolVal is false.
    /// </summary>
    public static void createCheckBox2(Grid grid, BehaviorSubject<bool> boolVal, bool flipVal)
    {
        var textBlock = grid.Children.Cast<UIElement>().Where(o => (o.GetType() == typeof(TextBlock))).ElementAt(0);

        var checkBoxGrid = ((Grid)(grid.Children.Cast<UIElement>().Where(o => (o.GetType() == typeof(Grid))).ElementAt(0)));

        var cross = new Grid();
        cross.Children.Add(new Line { StrokeThickness = 1, Stroke = System.Windows.Media.Brushes.Black, X1 = 3, X2 = 15, Y1 = 3, Y2 = 15 });
        cross.Children.Add(new Line { StrokeThickness = 1, Stroke = System.Windows.Media.Brushes.Black, X1 = 15, X2 = 3, Y1 = 3, Y2 = 15 });
        // Later steps read checkBoxGrid.Children[0] as this cross, so the inner grid is expected
        // to have no children before this call.
        checkBoxGrid.Children.Add(cross);

        var tickSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<bool, Unit>.FromConverter(ticked =>
        {
            // Example: flipVal true and ticked false gives showCross true, so both lines become
            // visible.
            var showCross = flipVal ? !ticked : ticked;
            ((Grid)checkBoxGrid.Children[0]).Children.Cast<Line>().ToList().ForEach(l => l.Visibility = (showCross ? Visibility.Visible : Visibility.Hidden));
            return null;
        }), boolVal);

        var leftButtonDown = Observable.Merge(
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => checkBoxGrid.MouseLeftButtonDown += h, h => checkBoxGrid.MouseLeftButtonDown -= h).Select(ev => ev.EventArgs),
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => textBlock.MouseLeftButtonDown += h, h => textBlock.MouseLeftButtonDown -= h).Select(ev => ev.EventArgs));
        var animationSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<MouseButtonEventArgs, Unit>.FromConverter(args =>
        {
            // When the cross is already showing, the press does nothing; the release toggles the
            // value and the tick subscription hides both lines.
            if (flipVal ? !boolVal.Value : boolVal.Value)
                return null;
            var line = ((Line)((Grid)checkBoxGrid.Children[0]).Children[0]);
            line.Visibility = Visibility.Visible;
            // Passing null removes any earlier animation on the property; a finished animation
            // otherwise keeps holding its end value and the local values below would not show.
            line.BeginAnimation(Line.X2Property, null);
            line.BeginAnimation(Line.Y2Property, null);
            line.X2 = 3;
            line.Y2 = 3;
            // Grows the first stroke from (3,3) to (15,15) in 80 ms while the button is held, a
            // preview before the release toggles the value.
            line.BeginAnimation(Line.X2Property, new DoubleAnimation(15, new Duration(TimeSpan.FromMilliseconds(80))) { EasingFunction = new ExponentialEase { Exponent = 3 } });
            line.BeginAnimation(Line.Y2Property, new DoubleAnimation(15, new Duration(TimeSpan.FromMilliseconds(80))) { EasingFunction = new ExponentialEase { Exponent = 3 } });
            return null;
        }), leftButtonDown);

        var boxButtonState = UIUtilsWPF.UIElementToButtonsStateObv(checkBoxGrid);
        var labelButtonState = UIUtilsWPF.UIElementToButtonsStateObv(textBlock);
        // Box and label share one merged state stream, so hovering either one shades the box; each
        // subject also emits its starting Normal on subscribe.
        var hoverSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<ButtonState, Unit>.FromConverter(btnState =>
            {
                switch (btnState.Tag)
                {
                    case ButtonState.Tags.Hover:
                        checkBoxGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                        return null;
                    case ButtonState.Tags.MouseDown:
                        checkBoxGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                        return null;
                    default:
                        checkBoxGrid.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(184, 184, 184));
                        return null;
                }
            }), Observable.Merge<ButtonState>(boxButtonState, labelButtonState));

        var leftButtonUp = Observable.Merge(
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => checkBoxGrid.MouseLeftButtonUp += h, h => checkBoxGrid.MouseLeftButtonUp -= h).Select(ev => ev.EventArgs),
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => textBlock.MouseLeftButtonUp += h, h => textBlock.MouseLeftButtonUp -= h).Select(ev => ev.EventArgs));
        var toggleSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<MouseButtonEventArgs, Unit>.FromConverter(args =>
        {
            // The value toggles on left button release over either the box or the label, not on
            // press.
            boolVal.OnNext(!(boolVal.Value));
            return null;
        }), leftButtonUp);
    }

    /// <summary>
    /// Same grid layout precondition as the checkbox; in addition the inner grid's first child must
    /// be an Ellipse, which gets the hover shading. Several radio buttons sharing one valObv act as
    /// a group, each with its own value.
    /// </summary>
    public static void createRadioButton<T>(Grid grid, T value, BehaviorSubject<T> valObv)
    {
        var textBlock = grid.Children.Cast<UIElement>().Where(o => (o.GetType() == typeof(TextBlock))).ElementAt(0);
        var circleGrid = ((Grid)(grid.Children.Cast<UIElement>().Where(o => (o.GetType() == typeof(Grid))).ElementAt(0)));
        var bigCircle = ((Ellipse)(circleGrid.Children.Cast<UIElement>().ElementAt(0)));
        // The inner 12-by-12 dot is the selection mark, centred in the circle grid.
        var circle = new Ellipse { Fill = System.Windows.Media.Brushes.Black, Width = 12, Height = 12, VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center };

        var circleIndex = circleGrid.Children.Add(circle);
        var tickSubscription = UIUtilsCrossPlatform.subscribeOnThread(FSharpFunc<bool, Unit>.FromConverter(selected =>
        {
            circle.Visibility = selected ? Visibility.Visible : Visibility.Hidden;
            return null;
        }), valObv.Select(v => LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(value, v)).DistinctUntilChanged());

        var hoverSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<ButtonState, Unit>.FromConverter(btnState =>
        {
            switch (btnState.Tag)
            {
                case ButtonState.Tags.Hover:
                    bigCircle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                    break;
                case ButtonState.Tags.MouseDown:
                    bigCircle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(204, 204, 204));
                    break;
                default:
                    bigCircle.Fill = new SolidColorBrush(System.Windows.Media.Color.FromRgb(184, 184, 184));
                    break;
            }
            return null;
        }), Observable.Merge<ButtonState>(UIUtilsWPF.UIElementToButtonsStateObv(circleGrid), UIUtilsWPF.UIElementToButtonsStateObv(textBlock)));

        var leftButtonUp = Observable.Merge(
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => circleGrid.MouseLeftButtonUp += h, h => circleGrid.MouseLeftButtonUp -= h).Select(ev => ev.EventArgs),
            Observable.FromEventPattern<MouseButtonEventHandler, MouseButtonEventArgs>(h => textBlock.MouseLeftButtonUp += h, h => textBlock.MouseLeftButtonUp -= h).Select(ev => ev.EventArgs));
        var clickSubscription = UIUtilsCrossPlatform.robustSubscribe(FSharpFunc<MouseButtonEventArgs, Unit>.FromConverter(args =>
        {
            // Pushing this button's value makes every button bound to valObv recompute its
            // selected state, so the previous choice clears.
            valObv.OnNext(value);
            return null;
        }), leftButtonUp);
    }


    public static void openUrl(string url)
    {
        try
        {
            // Hands the url to the shell so its default handler opens it.
            System.Diagnostics.Process.Start(url);
        }
        catch (System.ComponentModel.Win32Exception noBrowser)
        {
            // For this one error code only, it retries by starting Internet Explorer with the url
            // as its argument; an exception from that retry leaves this method.
            if (noBrowser.ErrorCode == -2147467259)
                System.Diagnostics.Process.Start("IExplore.exe", url);
        }
        catch (Exception other)
        {
            // Any other failure is only written to debug output, and the call returns normally.
            Debug.WriteLine(other.Message);
        }
    }

    public static class UIColors
    {

        public static System.Windows.Media.Color toWPFCol(System.Drawing.Color col)
        {
            // Alpha is not carried over; the result is opaque.
            return System.Windows.Media.Color.FromRgb((col.R), (col.G), (col.B));
        }

        public static System.Drawing.Color toFormsCol(System.Windows.Media.Color col)
        {
            // Alpha is forced to 255 whatever the input holds.
            return System.Drawing.Color.FromArgb(255, (int)col.R, (int)col.G, (int)col.B);
        }

        /// <summary>
        /// Each property reads ColorPalette on every access; the names here do not all match the
        /// palette names, for example magenta reads PinkColor and darkGray reads MidGrayColor.
        /// </summary>
        public static System.Drawing.Color yellow => ColorPalette.YellowColor;
        public static System.Drawing.Color magenta => ColorPalette.PinkColor;
        public static System.Drawing.Color cyan => ColorPalette.CyanColor;
        public static System.Drawing.Color gray => ColorPalette.GrayColor;
        public static System.Drawing.Color green => ColorPalette.GreenColor;
        public static System.Drawing.Color darkGray => ColorPalette.MidGrayColor;
        public static System.Drawing.Color veryDarkGray => ColorPalette.DarkGrayColor;
        public static System.Drawing.Color nearBlack => ColorPalette.DarkerGrayColor;
        public static System.Drawing.Color veryNearBlack => ColorPalette.NearBlackColor;
        public static System.Drawing.Color black => ColorPalette.BlackColor;
        public static System.Drawing.Color white => ColorPalette.WhiteColor;
        public static System.Drawing.Color veryLightGray => ColorPalette.PaleGrayColor;

    }
}
