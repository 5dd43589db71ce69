/*
 * Turns cross-platform UI descriptions into WPF elements through small F# function objects, each
 * of which stores its captured values in public fields and does its work in Invoke. For
 * containers, a binder takes a container, builds a handler from CreateWindowVisibilityHandler
 * using the shared window option, disposable list and option converter, and wraps it in a builder.
 * Given an observable of optional child elements, the builder returns an adapter that applies that
 * handler to a specific Grid, StackPanel or Border. Pair converters and option mappers turn
 * tooltip/content pairs into elements by way of abstractToWPF. Setter classes write one WPF
 * property on a captured Border or TextBlock from a cross-platform value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

/// <summary>
/// Mapping from the cross plattform UI library to WPF
/// </summary>
public static partial class CrossPlatformUIToWPF
{
    internal sealed partial class ContainerClosure : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Grid, Unit>>>
    {
        /// <summary>
        /// First stage of a curried chain for grids: the container is bound now, the observable of
        /// optional children is bound by the returned GridBuilderFactory, and the Grid comes last.
        /// The handler is built once per container, so every grid reached through the same factory
        /// shares the same win, dispList and optionToNullable.
        /// </summary>
        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Grid, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new GridBuilderFactory(handler);
        }
    }

    /// <summary>
    /// Converts a tooltip/content pair into a WPF element. The result is the element abstractToWPF
    /// builds from Item2 with the captured window option.
    /// </summary>
    internal sealed class ContentPairToWpfElement : FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement>
    {
        /// <summary>
        /// Window option passed through to abstractToWPF so that content converted here uses the
        /// same window context as its parent.
        /// </summary>
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentPairToWpfElement(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        public override UIElement Invoke(Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltipPair)
        {
            IObservable<Tuple<string, FSharpOption<string>>> tooltip = tooltipPair.Item1;
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    /// <summary>
    /// Lifts a pair-to-element mapping over an F# option for grid children, so an optional pair
    /// becomes an optional element.
    /// </summary>
    internal sealed class GridTooltipMapper : FSharpFunc<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>, FSharpOption<UIElement>>
    {
        public FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping;

        internal GridTooltipMapper(FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>> option)
        {
            // OptionModule.Map calls mapping only for Some: None returns None without converting
            // anything, and Some(pair) returns Some(element) built by mapping.
            return OptionModule.Map(mapping, option);
        }
    }

    /// <summary>
    /// Converts a single Content to a WPF element by passing it to abstractToWPF with the window
    /// option captured at construction.
    /// </summary>
    internal sealed class ContentToWpfElement : FSharpFunc<CrossPlatformUI.Content, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentToWpfElement(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        public override UIElement Invoke(CrossPlatformUI.Content c)
        {
            return abstractToWPF(c, win);
        }
    }

    /// <summary>
    /// Adds an element to a captured UIElementCollection and returns the index that
    /// UIElementCollection.Add reports for the new child. For example, adding to a collection that
    /// already holds two children returns 2.
    /// </summary>
    internal sealed class AddElementToCollection : FSharpFunc<UIElement, int>
    {
        public UIElementCollection children;

        internal AddElementToCollection(UIElementCollection children)
        {
            this.children = children;
        }

        public override int Invoke(UIElement element)
        {
            return children.Add(element);
        }
    }

    /// <summary>
    /// Turns the int-returning add function into a Unit-returning action so it fits F# code that
    /// expects a UIElement -&gt; unit function.
    /// </summary>
    internal sealed class ChildrenIndexAdder : FSharpFunc<UIElement, Unit>
    {
        public FSharpFunc<UIElement, int> addChild;

        internal ChildrenIndexAdder(FSharpFunc<UIElement, int> addChild)
        {
            this.addChild = addChild;
        }

        public override Unit Invoke(UIElement element)
        {
            int index = addChild.Invoke(element);
            // F# unit is represented as null at runtime, so null is the normal return value here
            // and in the other Unit-returning Invoke methods.
            return null;
        }
    }

    /// <summary>
    /// Removes an element from the UIElementCollection captured at construction, which is the
    /// counterpart of the add function above.
    /// </summary>
    internal sealed class ChildrenRemover : FSharpFunc<UIElement, Unit>
    {
        public UIElementCollection children;

        internal ChildrenRemover(UIElementCollection children)
        {
            this.children = children;
        }

        public override Unit Invoke(UIElement element)
        {
            children.Remove(element);
            return null;
        }
    }

    /// <summary>
    /// Narrows a handler written for any FrameworkElement so it can be applied to a StackPanel.
    /// This works because StackPanel derives from FrameworkElement.
    /// </summary>
    internal sealed class StackPanelChildAdapter : FSharpFunc<StackPanel, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> ElementAction;

        internal StackPanelChildAdapter(FSharpFunc<FrameworkElement, Unit> elementAction)
        {
            this.ElementAction = elementAction;
        }

        public override Unit Invoke(StackPanel stackpanel)
        {
            return ElementAction.Invoke(stackpanel);
        }
    }

    /// <summary>
    /// Second stage of the StackPanel chain: it binds the observable of optional child elements to
    /// the handler and returns the adapter that waits for the StackPanel.
    /// </summary>
    internal sealed class StackPanelChildBuilder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<StackPanel, Unit>>
    {
        public FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> ElementBuilder;

        internal StackPanelChildBuilder(FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> elementBuilder)
        {
            this.ElementBuilder = elementBuilder;
        }

        public override FSharpFunc<StackPanel, Unit> Invoke(IObservable<FSharpOption<UIElement>> source)
        {
            // Applying the handler to the source here, before the panel is known, means one
            // observable is bound per builder call, and the returned adapter can then be applied
            // to a panel.
            FSharpFunc<FrameworkElement, Unit> elementAction = ElementBuilder.Invoke(source);
            return new StackPanelChildAdapter(elementAction);
        }
    }

    /// <summary>
    /// First stage of the StackPanel chain. For each container it builds a handler from the
    /// captured window option, disposable list and option converter, and then hands it to a
    /// StackPanelChildBuilder.
    /// </summary>
    internal sealed class StackPanelChildBinder : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<StackPanel, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        /// <summary>
        /// A mutable F# ref cell, not a plain list, so every handler built from this binder sees
        /// and updates the same list of disposables.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        /// <summary>
        /// A generic F# function value that is passed on unchanged to
        /// CreateWindowVisibilityHandler.
        /// </summary>
        public FSharpTypeFunc optionToNullable;

        internal StackPanelChildBinder(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<StackPanel, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new StackPanelChildBuilder(handler);
        }
    }

    /// <summary>
    /// Converts a tooltip/content pair for stack panel use. The element comes from abstractToWPF
    /// applied to Item2 with the captured window option.
    /// </summary>
    internal sealed class ContentPairToWpfConverter : FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal ContentPairToWpfConverter(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        public override UIElement Invoke(Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltipPair)
        {
            IObservable<Tuple<string, FSharpOption<string>>> tooltip = tooltipPair.Item1;
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    /// <summary>
    /// Option-lifting wrapper for stack panel children: None stays None, and Some(pair) becomes
    /// Some of the converted element.
    /// </summary>
    internal sealed class OptionalContentPairConverter : FSharpFunc<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>, FSharpOption<UIElement>>
    {
        public FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping;

        internal OptionalContentPairConverter(FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>> option)
        {
            return OptionModule.Map(mapping, option);
        }
    }

    /// <summary>
    /// Replaces every child of the captured StackPanel with the WPF versions of a Content array.
    /// </summary>
    internal sealed class StackPanelChildrenSetter : FSharpFunc<CrossPlatformUI.Content[], Unit>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        public StackPanel stackpanel;

        internal StackPanelChildrenSetter(FSharpOption<CrossPlatformUI.Window> win, StackPanel stackpanel)
        {
            this.win = win;
            this.stackpanel = stackpanel;
        }

        public override Unit Invoke(CrossPlatformUI.Content[] children)
        {
            // Clearing runs before the null check, so a null array still empties the panel before
            // the ArgumentNullException is thrown.
            stackpanel.Children.Clear();
            if (children == null)
            {
                throw new ArgumentNullException("array");
            }
            // Items are converted and added one at a time in array order, so the panel's child order
            // follows the array. An empty array leaves the panel with no children.
            for (int i = 0; i < children.Length; i++)
            {
                stackpanel.Children.Add(abstractToWPF(children[i], win));
            }
            return null;
        }
    }

    /// <summary>
    /// Applies a FrameworkElement handler to a Border, which derives from FrameworkElement, so the
    /// handler runs on the border itself.
    /// </summary>
    internal sealed class BorderChildAdapter : FSharpFunc<Border, Unit>
    {
        public FSharpFunc<FrameworkElement, Unit> ElementAction;

        internal BorderChildAdapter(FSharpFunc<FrameworkElement, Unit> elementAction)
        {
            this.ElementAction = elementAction;
        }

        public override Unit Invoke(Border border)
        {
            return ElementAction.Invoke(border);
        }
    }

    /// <summary>
    /// Second stage of the Border chain: it binds the observable of optional children to the
    /// handler and returns an adapter that waits for the Border.
    /// </summary>
    internal sealed class BorderChildBuilder : FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Border, Unit>>
    {
        public FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> ElementBuilder;

        internal BorderChildBuilder(FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> elementBuilder)
        {
            this.ElementBuilder = elementBuilder;
        }

        public override FSharpFunc<Border, Unit> Invoke(IObservable<FSharpOption<UIElement>> source)
        {
            FSharpFunc<FrameworkElement, Unit> elementAction = ElementBuilder.Invoke(source);
            return new BorderChildAdapter(elementAction);
        }
    }

    /// <summary>
    /// First stage of the Border chain. It mirrors the StackPanel binder, and builds one handler
    /// per container from the same three captured values.
    /// </summary>
    internal sealed class BorderChildBinder : FSharpFunc<CrossPlatformUI.Container, FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Border, Unit>>>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        /// <summary>
        /// Ref cell shared by reference, so disposables registered through any handler from this
        /// binder land in one list.
        /// </summary>
        public FSharpRef<FSharpList<IDisposable>> dispList;
        public FSharpTypeFunc optionToNullable;

        internal BorderChildBinder(FSharpOption<CrossPlatformUI.Window> win, FSharpRef<FSharpList<IDisposable>> dispList, FSharpTypeFunc optionToNullable)
        {
            this.win = win;
            this.dispList = dispList;
            this.optionToNullable = optionToNullable;
        }

        public override FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<Border, Unit>> Invoke(CrossPlatformUI.Container container)
        {
            FSharpFunc<IObservable<FSharpOption<UIElement>>, FSharpFunc<FrameworkElement, Unit>> handler = CreateWindowVisibilityHandler(win, dispList, optionToNullable, container);
            return new BorderChildBuilder(handler);
        }
    }

    /// <summary>
    /// Converts a tooltip/content pair for border use. The element comes from abstractToWPF applied
    /// to Item2 with the captured window option.
    /// </summary>
    internal sealed class BorderTooltipSelector : FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement>
    {
        public FSharpOption<CrossPlatformUI.Window> win;

        internal BorderTooltipSelector(FSharpOption<CrossPlatformUI.Window> win)
        {
            this.win = win;
        }

        public override UIElement Invoke(Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content> tooltipPair)
        {
            IObservable<Tuple<string, FSharpOption<string>>> tooltip = tooltipPair.Item1;
            CrossPlatformUI.Content content = tooltipPair.Item2;
            return abstractToWPF(content, win);
        }
    }

    /// <summary>
    /// Option-lifting wrapper for a border's child pair: None maps to None, and Some(pair) maps to
    /// Some of the converted element.
    /// </summary>
    internal sealed class BorderTooltipMapper : FSharpFunc<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>>, FSharpOption<UIElement>>
    {
        public FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping;

        internal BorderTooltipMapper(FSharpFunc<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>, UIElement> mapping)
        {
            this.mapping = mapping;
        }

        public override FSharpOption<UIElement> Invoke(FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, CrossPlatformUI.Content>> option)
        {
            return OptionModule.Map(mapping, option);
        }
    }

    /// <summary>
    /// Sets the captured Border's outline brush. A new ColorToBrushConverter is created on each
    /// call, so every call assigns a freshly converted brush.
    /// </summary>
    internal sealed class BorderBrushSetter : FSharpFunc<CrossPlatformUI.Color, Unit>
    {
        public Border border;

        internal BorderBrushSetter(Border border)
        {
            this.border = border;
        }

        public override Unit Invoke(CrossPlatformUI.Color color)
        {
            border.BorderBrush = new ColorToBrushConverter().Invoke(color);
            return null;
        }
    }

    /// <summary>
    /// Sets the captured Border's thickness from a four-value tuple read in the order left, top,
    /// right, bottom.
    /// </summary>
    internal sealed class BorderThicknessSetter : FSharpFunc<Tuple<double, double, double, double>, Unit>
    {
        public Border border;

        internal BorderThicknessSetter(Border border)
        {
            this.border = border;
        }

        public override Unit Invoke(Tuple<double, double, double, double> thickness)
        {
            double left = thickness.Item1;
            double top = thickness.Item2;
            double right = thickness.Item3;
            double bottom = thickness.Item4;
            // For example, the tuple (1, 2, 3, 4) gives a left edge of 1, a top of 2, a right of 3
            // and a bottom of 4.
            border.BorderThickness = new Thickness(left, top, right, bottom);
            return null;
        }
    }

    /// <summary>
    /// Sets the captured Border's single child to the converted Content. A Border holds only one
    /// child, so each call replaces the previous child.
    /// </summary>
    internal sealed class BorderChildSetter : FSharpFunc<CrossPlatformUI.Content, Unit>
    {
        public FSharpOption<CrossPlatformUI.Window> win;
        public Border border;

        internal BorderChildSetter(FSharpOption<CrossPlatformUI.Window> win, Border border)
        {
            this.win = win;
            this.border = border;
        }

        public override Unit Invoke(CrossPlatformUI.Content child)
        {
            border.Child = abstractToWPF(child, win);
            return null;
        }
    }

    /// <summary>
    /// Writes the incoming string straight to the captured TextBlock's Text.
    /// </summary>
    internal sealed class TextBlockTextSetter : FSharpFunc<string, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockTextSetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(string text)
        {
            textBlock.Text = text;
            return null;
        }
    }

    /// <summary>
    /// Sets the TextBlock's font by building a WPF FontFamily from the given family name string.
    /// </summary>
    internal sealed class TextBlockFontFamilySetter : FSharpFunc<string, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockFontFamilySetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(string fontFamily)
        {
            textBlock.FontFamily = new System.Windows.Media.FontFamily(fontFamily);
            return null;
        }
    }

    /// <summary>
    /// Assigns the incoming double directly to the captured TextBlock's FontSize.
    /// </summary>
    internal sealed class TextBlockFontSizeSetter : FSharpFunc<double, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockFontSizeSetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(double size)
        {
            textBlock.FontSize = size;
            return null;
        }
    }

    /// <summary>
    /// Sets the TextBlock's weight from the cross-platform weight, with ToFontWeight performing the
    /// conversion.
    /// </summary>
    internal sealed class TextBlockFontWeightSetter : FSharpFunc<CrossPlatformUI.FontWeight, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockFontWeightSetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(CrossPlatformUI.FontWeight weight)
        {
            textBlock.FontWeight = ToFontWeight(weight);
            return null;
        }
    }

    /// <summary>
    /// Sets the TextBlock's text color by building a new SolidColorBrush on each call.
    /// </summary>
    internal sealed class TextBlockColorSubscriber : FSharpFunc<CrossPlatformUI.Color, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockColorSubscriber(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(CrossPlatformUI.Color c)
        {
            // Color.FromArgb takes alpha first, so the cross-platform A, R, G and B channels are
            // passed in that order.
            textBlock.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(c.A, c.R, c.G, c.B));
            return null;
        }
    }

    /// <summary>
    /// Maps the cross-platform alignment to WPF by its union tag rather than by comparing values.
    /// </summary>
    internal sealed class TextBlockAlignmentSetter : FSharpFunc<CrossPlatformUI.TextAlignment, Unit>
    {
        public TextBlock textBlock;

        internal TextBlockAlignmentSetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }

        public override Unit Invoke(CrossPlatformUI.TextAlignment textAlignment)
        {
            System.Windows.TextAlignment alignment;
            // Tag 1 maps to Center and tag 2 maps to Right. Tag 0 and any other tag fall to the
            // default, Left, so an unrecognised case renders left-aligned and does not throw.
            switch (textAlignment.Tag)
            {
                case 1:
                    alignment = System.Windows.TextAlignment.Center;
                    break;
                case 2:
                    alignment = System.Windows.TextAlignment.Right;
                    break;
                default:
                    alignment = System.Windows.TextAlignment.Left;
                    break;
            }
            textBlock.TextAlignment = alignment;
            return null;
        }
    }

    internal sealed partial class TextBlockWrapSetter : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// The TextBlock captured at construction. This function object takes a bool and returns
        /// Unit.
        /// </summary>
        public TextBlock textBlock;

        internal TextBlockWrapSetter(TextBlock textBlock)
        {
            this.textBlock = textBlock;
        }
    }
}
