/*
 * Function objects that turn a cross-platform UI description into WPF elements and keep them
 * updated. Three element kinds follow one curried chain: a factory takes a container, a binder
 * takes an observable of optional content, and an adapter takes the concrete TextBlock, Image or
 * Rectangle and passes it on as a FrameworkElement. Paired mappers turn optional content pairs
 * into optional WPF elements through abstractToWPF. The other subscribers push measured text sizes
 * into a subject, pick an image resolution from the UI scale, and set a rectangle's fill from an
 * optional colour.
 */
using System;
using System.Globalization;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ContentPair = System.Tuple<System.IObservable<System.Tuple<string, Microsoft.FSharp.Core.FSharpOption<string>>>, CrossPlatformUI.Content>;
using ElementHandler = Microsoft.FSharp.Core.FSharpFunc<System.IObservable<Microsoft.FSharp.Core.FSharpOption<System.Windows.UIElement>>, Microsoft.FSharp.Core.FSharpFunc<System.Windows.FrameworkElement, Microsoft.FSharp.Core.Unit>>;

public static partial class CrossPlatformUIToWPF
{
    internal sealed partial class TextBlockWrapSetter : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// Returns null because F# represents the unit value as null in .NET, so callers expecting
        /// Unit get the usual value.
        /// </summary>
        public override Unit Invoke(bool wrap)
        {
            // true maps to Wrap and false to NoWrap, with no third state.
            textBlock.TextWrapping = wrap ? TextWrapping.Wrap : TextWrapping.NoWrap;
            return null;
        }
    }

    /// <summary>
    /// Only upcasts: the TextBlock is handed unchanged to the shared FrameworkElement action, so
    /// one handler serves every element type.
    /// </summary>
    internal sealed class TextBlockElementAdapter : FSharpFunc<TextBlock, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> ElementAction;

        internal TextBlockElementAdapter(FSharpFunc<FrameworkElement, Unit> elementAction)
        {
            ElementAction = elementAction;
        }

        public override Unit Invoke(TextBlock textBlock)
        {
            return ElementAction.Invoke(textBlock);
        }
    }

    /// <summary>
    /// Second step of the curried chain: fixes the content observable and yields a function that
    /// still waits for the concrete TextBlock.
    /// </summary>
    internal sealed class TextBlockBinder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<TextBlock, Unit>>
    {
        public ElementHandler ElementSetter;

        internal TextBlockBinder(ElementHandler elementSetter)
        {
            ElementSetter = elementSetter;
        }

        public override FSharpFunc<TextBlock, Unit> Invoke(IObservable<FSharpOption<UIElement>> content)
        {
            // The handler is partially applied here; nothing touches an element until the returned
            // adapter is invoked.
            FSharpFunc<FrameworkElement, Unit> elementAction = ElementSetter.Invoke(content);
            return new TextBlockElementAdapter(elementAction);
        }
    }

    /// <summary>
    /// Entry of the chain, container -&gt; content observable -&gt; TextBlock. It keeps the window,
    /// disposable list and option converter so each container gets its own handler.
    /// </summary>
    internal sealed class TextBlockBinderFactory : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<TextBlock, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        /// <summary>
        /// An F# reference cell, so anything stored through it is seen by every holder of the same
        /// cell rather than by a copy.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        internal TextBlockBinderFactory(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<TextBlock, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            // A fresh handler is built for each container passed in; the same factory can be
            // reused across containers.
            ElementHandler handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new TextBlockBinder(handler);
        }
    }

    internal sealed class ContentElementMapper : FSharpFunc<ContentPair, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentElementMapper(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        /// <summary>
        /// Only Item2, the Content, is converted; the observable in Item1 is not read, so the
        /// element reflects the content as it stands at this call.
        /// </summary>
        public override UIElement Invoke(ContentPair tooltipPair)
        {
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    internal sealed class OptionalContentMapper : FSharpFunc<FSharpOption<ContentPair>, FSharpOption<UIElement>>
    {
        public FSharpFunc<ContentPair, UIElement> mapping;

        internal OptionalContentMapper(FSharpFunc<ContentPair, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<ContentPair> option)
        {
            // Option.Map keeps None as None and calls the mapping only for Some, so no WPF element
            // is built when there is no content.
            return OptionModule.Map<ContentPair, UIElement>(mapping, option);
        }
    }

    /// <summary>
    /// Measures text with WPF FormattedText and returns (width, height). The nested tuple reads as
    /// (maxWidth option, (wrap, (fontWeight, (fontFamily, (fontSize, text))))).
    /// </summary>
    internal sealed class TextBlockSizeCalculator : FSharpFunc<Tuple<FSharpOption<double>, Tuple<bool, Tuple<CrossPlatformUI.FontWeight, Tuple<string, Tuple<double, string>>>>>, Tuple<double, double>>
    {
        internal TextBlockSizeCalculator()
        {
        }

        public override Tuple<double, double> Invoke(Tuple<FSharpOption<double>, Tuple<bool, Tuple<CrossPlatformUI.FontWeight, Tuple<string, Tuple<double, string>>>>> layout)
        {
            FSharpOption<double> maxWidth = layout.Item1;
            Tuple<bool, Tuple<CrossPlatformUI.FontWeight, Tuple<string, Tuple<double, string>>>> rest = layout.Item2;
            bool wrap = rest.Item1;
            // Four Item2 steps reach the innermost string, the text; one Item1 less gives the font
            // size just below.
            string text = rest.Item2.Item2.Item2.Item2;
            CrossPlatformUI.FontWeight fontWeight = rest.Item2.Item1;
            double fontSize = rest.Item2.Item2.Item2.Item1;
            string fontFamily = rest.Item2.Item2.Item1;
            // Culture is the current one, flow is left to right, and pixels per dip is fixed at 1.
            // The brush colour does not change the measured size.
            FormattedText formattedText = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(new FontFamily(fontFamily), FontStyles.Normal, ToFontWeight(fontWeight), FontStretches.Normal), fontSize, Brushes.Black, new NumberSubstitution(), 1d);
            // A width limit applies only when wrapping is on and a maximum exists; a None option
            // is null at runtime. Example: wrap true, Some 200 gives 200; wrap false, Some 200
            // gives 0; None gives 0 whatever wrap is.
            formattedText.MaxTextWidth = maxWidth == null ? 0d : (wrap ? maxWidth.Value : 0d);
            // Width and Height are read after MaxTextWidth is set, so wrapped text reports the
            // width and height of its wrapped lines.
            return new Tuple<double, double>(formattedText.Width, formattedText.Height);
        }
    }

    internal sealed class ExpectedSizeSubscriber : FSharpFunc<Tuple<double, double>, Unit>
    {
        /// <summary>
        /// A BehaviorSubject keeps the latest size, so a subscriber that arrives after a
        /// measurement still receives it at once.
        /// </summary>
        public BehaviorSubject<Tuple<double, double>> subject;

        internal ExpectedSizeSubscriber(BehaviorSubject<Tuple<double, double>> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(Tuple<double, double> size)
        {
            // Each measured size is forwarded unchanged; every call adds one new value for
            // subscribers.
            subject.OnNext(size);
            return null;
        }
    }

    internal sealed partial class ImageSourceSubscriber : FSharpFunc<Tuple<double, Tuple<bool, CrossPlatformUI.BitmapImage>>, Unit>
    {
        public Image image;

        internal ImageSourceSubscriber(Image image)
        {
            this.image = image;
        }

        /// <summary>
        /// The input reads as (scale, (useHighRes, bitmap)); only the flag and the bitmap decide
        /// the source.
        /// </summary>
        public override Unit Invoke(Tuple<double, Tuple<bool, CrossPlatformUI.BitmapImage>> scaleAndBitmap)
        {
            // The bool is "uiScale > 1": the high-resolution bitmap is used above 100% scale.
            var bitmap = scaleAndBitmap.Item2.Item2;
            // The cast on each branch gives the conditional one common type, ImageSource.
            image.Source = scaleAndBitmap.Item2.Item1 ? (ImageSource)bitmap.imageX2 : (ImageSource)bitmap.image;
            return null;
        }
    }

    internal sealed class GreaterThanOneTest : FSharpFunc<double, bool>
    {
        internal GreaterThanOneTest()
        {
        }

        /// <summary>
        /// Strictly greater: at exactly 1.0 (100%) this returns false and the standard bitmap is
        /// used, while 1.25 returns true.
        /// </summary>
        public override bool Invoke(double scale)
        {
            return scale > 1d;
        }
    }

    /// <summary>
    /// Same upcasting adapter as for text blocks, here for Image elements.
    /// </summary>
    internal sealed class ImageElementAdapter : FSharpFunc<Image, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> ElementAction;

        internal ImageElementAdapter(FSharpFunc<FrameworkElement, Unit> elementAction)
        {
            ElementAction = elementAction;
        }

        public override Unit Invoke(Image image)
        {
            return ElementAction.Invoke(image);
        }
    }

    /// <summary>
    /// Fixes the content observable and waits for the Image, as TextBlockBinder does for text.
    /// </summary>
    internal sealed class ImageBinder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Image, Unit>>
    {
        public ElementHandler ElementSetter;

        internal ImageBinder(ElementHandler elementSetter)
        {
            ElementSetter = elementSetter;
        }

        public override FSharpFunc<Image, Unit> Invoke(IObservable<FSharpOption<UIElement>> content)
        {
            FSharpFunc<FrameworkElement, Unit> elementAction = ElementSetter.Invoke(content);
            return new ImageElementAdapter(elementAction);
        }
    }

    /// <summary>
    /// Same curried chain as TextBlockBinderFactory, ending in an Image instead of a TextBlock.
    /// </summary>
    internal sealed class ImageBinderFactory : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Image, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        internal ImageBinderFactory(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Image, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            // Each container again gets its own handler built from the same window, disposable
            // cell and converter.
            ElementHandler handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new ImageBinder(handler);
        }
    }

    internal sealed class ContentElementConverter : FSharpFunc<ContentPair, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentElementConverter(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        /// <summary>
        /// Converts only the Content half of the pair, in the same window context, as
        /// ContentElementMapper does.
        /// </summary>
        public override UIElement Invoke(ContentPair tooltipPair)
        {
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    internal sealed class ImageTooltipMapper : FSharpFunc<FSharpOption<ContentPair>, FSharpOption<UIElement>>
    {
        public FSharpFunc<ContentPair, UIElement> mapping;

        internal ImageTooltipMapper(FSharpFunc<ContentPair, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<ContentPair> option)
        {
            // None passes straight through, so an image without tooltip content yields no element.
            return OptionModule.Map<ContentPair, UIElement>(mapping, option);
        }
    }

    /// <summary>
    /// Upcasting adapter for Rectangle elements, matching the text and image adapters.
    /// </summary>
    internal sealed class RectangleElementAdapter : FSharpFunc<Rectangle, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> ElementAction;

        internal RectangleElementAdapter(FSharpFunc<FrameworkElement, Unit> elementAction)
        {
            ElementAction = elementAction;
        }

        public override Unit Invoke(Rectangle rectangle)
        {
            return ElementAction.Invoke(rectangle);
        }
    }

    internal sealed class RectangleBinder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Rectangle, Unit>>
    {
        public ElementHandler ElementSetter;

        internal RectangleBinder(ElementHandler elementSetter)
        {
            ElementSetter = elementSetter;
        }

        /// <summary>
        /// Partially applies the handler to the content observable and wraps the result for a
        /// Rectangle.
        /// </summary>
        public override FSharpFunc<Rectangle, Unit> Invoke(IObservable<FSharpOption<UIElement>> content)
        {
            FSharpFunc<FrameworkElement, Unit> elementAction = ElementSetter.Invoke(content);
            return new RectangleElementAdapter(elementAction);
        }
    }

    /// <summary>
    /// Third copy of the curried factory chain, ending in a Rectangle.
    /// </summary>
    internal sealed class RectangleBinderFactory : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Rectangle, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        internal RectangleBinderFactory(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Rectangle, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            ElementHandler handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new RectangleBinder(handler);
        }
    }

    internal sealed class ContentElementResolver : FSharpFunc<ContentPair, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentElementResolver(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        /// <summary>
        /// Ignores Item1 and converts Item2 through abstractToWPF with the stored window.
        /// </summary>
        public override UIElement Invoke(ContentPair tooltipPair)
        {
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    internal sealed class OptionalContentResolver : FSharpFunc<FSharpOption<ContentPair>, FSharpOption<UIElement>>
    {
        public FSharpFunc<ContentPair, UIElement> mapping;

        internal OptionalContentResolver(FSharpFunc<ContentPair, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<ContentPair> option)
        {
            // Some content becomes Some element; None stays None without calling the mapping.
            return OptionModule.Map<ContentPair, UIElement>(mapping, option);
        }
    }

    internal sealed class ColorToBrushConverter : FSharpFunc<CrossPlatformUI.Color, SolidColorBrush>
    {
        internal ColorToBrushConverter()
        {
        }

        public override SolidColorBrush Invoke(CrossPlatformUI.Color c)
        {
            // Channels are copied in the order FromArgb expects, alpha first: A=255, R=0, G=128,
            // B=0 gives an opaque green brush.
            return new SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
        }
    }

    /// <summary>
    /// Subscriber that sets a rectangle's fill each time the optional colour changes.
    /// </summary>
    internal sealed class RectangleBackgroundSubscriber : FSharpFunc<FSharpOption<CrossPlatformUI.Color>, Unit>
    {
        public FSharpTypeFunc optionToNullable;
        public Rectangle rect;

        internal RectangleBackgroundSubscriber(FSharpTypeFunc optionToNullable, Rectangle rect)
        {
            this.optionToNullable = optionToNullable;
            this.rect = rect;
        }

        public override Unit Invoke(FSharpOption<CrossPlatformUI.Color> color)
        {
            // A new brush is created on every call; a None colour leaves the option None and
            // builds no brush.
            FSharpOption<SolidColorBrush> brush = OptionModule.Map<CrossPlatformUI.Color, SolidColorBrush>(new ColorToBrushConverter(), color);
            // The fill is set through the dependency property with whatever OptionToNullable
            // returns for the option, so a Some colour becomes its brush.
            rect.SetValue(Shape.FillProperty, OptionToNullable<SolidColorBrush>(brush));
            return null;
        }
    }
}
