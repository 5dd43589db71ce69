using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using static CrossPlatformUI;
using GridContainer = CrossPlatformUI.Content.Grid;
using BorderContent = CrossPlatformUI.Content.Border;

// Module: ToolbarWindowCrossPlatform
public static partial class ToolbarWindowCrossPlatform
{
    internal sealed partial class IntIntIntDoubleStringCurry : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>
    {
        internal IntIntIntDoubleStringCurry(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> source)
        {
            this.Source = source;
        }
        /// <summary>
        /// Applies one more integer and wraps the rest, keeping the curried chain shaped for
        /// InvokeFast.
        /// </summary>
        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>> next = Source.Invoke(value);
            return new IntIntDoubleStringCurry(next);
        }
    }
    [Serializable]
    internal sealed class PartialFormatArg1 : FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>>
    {
        public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>> Source;
        internal PartialFormatArg1(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>> source)
        {
            this.Source = source;
        }
        /// <summary>
        /// Applies the first integer (left) and wraps the remainder. Three more integers and then
        /// the double complete the string.
        /// </summary>
        public override FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> Invoke(int value)
        {
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>> next = Source.Invoke(value);
            return new IntIntIntDoubleStringCurry(next);
        }
    }
    [Serializable]
    internal sealed class MarginDebugPrinter : FSharpFunc<Tuple<double, Tuple<int, int, int, int>>, Unit>
    {
        public FSharpFunc<string, Content> getContent;
        internal MarginDebugPrinter(FSharpFunc<string, Content> getContent)
        {
            this.getContent = getContent;
        }
        public override Unit Invoke(Tuple<double, Tuple<int, int, int, int>> tupledArg)
        {
            double uiScale = tupledArg.Item1;
            Tuple<int, int, int, int> margins = tupledArg.Item2;
            // The margin tuple is ordered left, right, top, bottom, so top is Item3 and right is
            // Item2. The format string lists them in that same order.
            int top = margins.Item3;
            int right = margins.Item2;
            int left = margins.Item1;
            int bottom = margins.Item4;
            FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, FSharpFunc<double, string>>>>>, Unit, string, string, Tuple<int, int, int, int, double>>("left: %i\nright: %i\ntop: %i\nbottom: %i\n\nuiScale: %f"));
            // Wrapping the curried format lets InvokeFast supply all five values in one call. The
            // argument order must match the four %i and the %f placeholders, or the labels show
            // the wrong numbers.
            string text = FSharpFunc<int, int>.InvokeFast<int, int, double, string>(new PartialFormatArg1(format), left, right, top, bottom, uiScale);
            GetTextBlockTextSetter(getContent, "debugTextBlock1").Invoke(text);
            // Both debug blocks receive the same text. The unit from the second setter is the
            // result.
            return GetTextBlockTextSetter(getContent, "debugTextBlock2").Invoke(text);
        }
    }
    [Serializable]
    internal sealed class AdjustmentPublisher : FSharpFunc<Tuple<double, double>, Unit>
    {
        public ViewModel.ToolsViewModel toolsViewModel;
        internal AdjustmentPublisher(ViewModel.ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }
        public override Unit Invoke(Tuple<double, double> tupledArg)
        {
            double x = tupledArg.Item1;
            double y = tupledArg.Item2;
            // The casts truncate toward zero, so (12.7, -3.9) is published as Some (12, -3). This
            // handler never publishes None.
            toolsViewModel.WindowPosition.OnNext(FSharpOption<Tuple<int, int>>.Some(new Tuple<int, int>((int)x, (int)y)));
            // F# represents unit as null, so this is the unit result.
            return null;
        }
    }
    [Serializable]
    internal sealed class IntToStringWrapper : FSharpFunc<int, string>
    {
        public FSharpFunc<int, string> Source;
        internal IntToStringWrapper(FSharpFunc<int, string> source)
        {
            this.Source = source;
        }
        public override string Invoke(int value)
        {
            return Source.Invoke(value);
        }
    }
    [Serializable]
    internal sealed class CurriedIntToStringWrapper : FSharpFunc<int, FSharpFunc<int, string>>
    {
        public FSharpFunc<int, FSharpFunc<int, string>> Source;
        internal CurriedIntToStringWrapper(FSharpFunc<int, FSharpFunc<int, string>> source)
        {
            this.Source = source;
        }
        /// <summary>
        /// Applies x and wraps the remaining one-integer step, so y completes the log line.
        /// </summary>
        public override FSharpFunc<int, string> Invoke(int value)
        {
            FSharpFunc<int, string> next = Source.Invoke(value);
            return new IntToStringWrapper(next);
        }
    }
    [Serializable]
    internal sealed class DockedPositionHandler : FSharpFunc<FSharpOption<Tuple<int, int>>, Unit>
    {
        internal DockedPositionHandler()
        {
        }
        public override Unit Invoke(FSharpOption<Tuple<int, int>> position)
        {
            // A null option is None, which is logged without coordinates.
            if (position == null)
            {
                Trace.TraceInformation(PrintfModule.PrintFormatToStringThen<string>(new PrintfFormat<string, Unit, string, string, Unit>("WINDOW_POSITION: None")));
                return null;
            }
            int y = position.Value.Item2;
            int x = position.Value.Item1;
            FSharpFunc<int, FSharpFunc<int, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<int, string>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<int, string>>, Unit, string, string, Tuple<int, int>>("WINDOW_POSITION: (%i, %i)"));
            Trace.TraceInformation(FSharpFunc<int, int>.InvokeFast<string>(new CurriedIntToStringWrapper(format), x, y));
            return null;
        }
    }
    [Serializable]
    internal sealed class BorderMarginApplier : FSharpFunc<Tuple<Container, Border>, Unit>
    {
        public Tuple<double, double, double, double> borderThickness;
        
        public Tuple<double, double, double, double> margin;
        
        internal BorderMarginApplier(Tuple<double, double, double, double> borderThickness, Tuple<double, double, double, double> margin)
        {
            this.borderThickness = borderThickness;
            this.margin = margin;
        }
        public override Unit Invoke(Tuple<Container, Border> tupledArg)
        {
            Container container = tupledArg.Item1;
            Border border = tupledArg.Item2;
            // Thickness is pushed before margin, so subscribers see the new thickness first. Both
            // are four-value tuples.
            border.thickness.OnNext(borderThickness);
            container.margin.OnNext(margin);
            return null;
        }
    }
    [Serializable]
    internal sealed class BorderFromContentMatcher : FSharpFunc<Content, Tuple<Container, Border>>
    {
        internal BorderFromContentMatcher()
        {
        }
        public override Tuple<Container, Border> Invoke(Content content)
        {
            // Only Border content is accepted; any other case throws MatchFailureException. Item1
            // is the container and Item3 the border.
            if (content.IsBorder)
            {
                BorderContent borderContent = (BorderContent)content;
                return new Tuple<Container, Border>(borderContent.Item1, borderContent.Item3);
            }
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 648, 23);
        }
    }
    [Serializable]
    internal sealed class GridContainerSelector : FSharpFunc<Content, Container>
    {
        internal GridContainerSelector()
        {
        }
        public override Container Invoke(Content content)
        {
            // Only Grid content is accepted; any other case throws MatchFailureException.
            if (content.IsGrid)
            {
                return ((GridContainer)content).Item1;
            }
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 658, 89);
        }
    }
    [Serializable]
    internal sealed class BorderContainerSelector : FSharpFunc<Content, Container>
    {
        internal BorderContainerSelector()
        {
        }
        public override Container Invoke(Content content)
        {
            // Only Border content is accepted; any other case throws MatchFailureException.
            if (content.IsBorder)
            {
                return ((BorderContent)content).Item1;
            }
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\EpicPenUIStandard\\ToolbarWindowCrossPlatform.fs", 658, 173);
        }
    }
    [Serializable]
    internal sealed partial class ChildrenRefreshHandler : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// Holds name-based lookups for containers and child-content subjects, used when the bool
        /// signal arrives.
        /// </summary>
        public FSharpFunc<string, Container> getContainer;

        public FSharpFunc<string, BehaviorSubject<Content[]>> getChildren;

        internal ChildrenRefreshHandler(FSharpFunc<string, Container> getContainer, FSharpFunc<string, BehaviorSubject<Content[]>> getChildren)
        {
            this.getContainer = getContainer;
            this.getChildren = getChildren;
        }

        /// <summary>
        /// Places the side menu beside the toolbar: on its right when it fits there, otherwise
        /// on its left, one menu width from the toolbar's left edge (as the side windows are
        /// placed, 570 or 520 minus their width). The top margin is kept.
        /// </summary>
        public override Unit Invoke(bool fitsRight)
        {
            Container slidingMenuGrid = getContainer.Invoke("slidingMenuGrid");
            Tuple<double, double, double, double> margin = slidingMenuGrid.margin.Value;
            double menuWidth = getContainer.Invoke("menuStackPanel").actualWidth.Value;
            slidingMenuGrid.margin.OnNext(new Tuple<double, double, double, double>(fitsRight ? 574.0 : 526.0 - menuWidth, margin.Item2, margin.Item3, margin.Item4));
            return null;
        }
    }
    [Serializable]
    internal sealed class BoolToStringWrapper : FSharpFunc<bool, string>
    {
        public FSharpFunc<bool, string> Source;
        internal BoolToStringWrapper(FSharpFunc<bool, string> source)
        {
            this.Source = source;
        }
        public override string Invoke(bool value)
        {
            return Source.Invoke(value);
        }
    }
    [Serializable]
    internal sealed class CurriedDoubleToBoolStringWrapper : FSharpFunc<double, FSharpFunc<bool, string>>
    {
        public FSharpFunc<double, FSharpFunc<bool, string>> Source;
        internal CurriedDoubleToBoolStringWrapper(FSharpFunc<double, FSharpFunc<bool, string>> source)
        {
            this.Source = source;
        }
        public override FSharpFunc<bool, string> Invoke(double value)
        {
            FSharpFunc<bool, string> next = Source.Invoke(value);
            return new BoolToStringWrapper(next);
        }
    }
    [Serializable]
    internal sealed class CurriedIntToDoubleStringWrapper : FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>>
    {
        public FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>> Source;
        internal CurriedIntToDoubleStringWrapper(FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>> source)
        {
            this.Source = source;
        }
        /// <summary>
        /// Applies the right space and wraps the remaining double and bool steps of the menu-fit
        /// log line.
        /// </summary>
        public override FSharpFunc<double, FSharpFunc<bool, string>> Invoke(int value)
        {
            FSharpFunc<double, FSharpFunc<bool, string>> next = Source.Invoke(value);
            return new CurriedDoubleToBoolStringWrapper(next);
        }
    }
    [Serializable]
    internal sealed class MenuFitPredicate : FSharpFunc<Tuple<Tuple<int, int, int, int>, double>, bool>
    {
        internal MenuFitPredicate()
        {
        }
        public override bool Invoke(Tuple<Tuple<int, int, int, int>, double> tupledArg)
        {
            Tuple<int, int, int, int> edges = tupledArg.Item1;
            double requiredWidth = tupledArg.Item2;
            int rightSpace = edges.Item2;
            FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>>>(new PrintfFormat<FSharpFunc<int, FSharpFunc<double, FSharpFunc<bool, string>>>, Unit, string, string, Tuple<int, double, bool>>("%i - %f - %b"));
            Trace.WriteLine(FSharpFunc<int, double>.InvokeFast<bool, string>(new CurriedIntToDoubleStringWrapper(format), rightSpace, requiredWidth, rightSpace < (int)requiredWidth));
            // requiredWidth is truncated toward zero before the strict comparison. A right space
            // of 120 against a width of 120.9 compares 120 > 120 and reports no fit.
            return rightSpace > (int)requiredWidth;
        }
    }
    [Serializable]
    internal sealed class ColorPickerVisibilityPredicate : FSharpFunc<Tuple<bool, Tuple<int, int, int, int>>, bool>
    {
        internal ColorPickerVisibilityPredicate()
        {
        }
        public override bool Invoke(Tuple<bool, Tuple<int, int, int, int>> tupledArg)
        {
            bool isLarge = tupledArg.Item1;
            Tuple<int, int, int, int> edges = tupledArg.Item2;
            int rightSpace = edges.Item2;
            int needed;
            if (isLarge)
            {
                needed = 100;
            }
            else
            {
                needed = 70;
            }
            // Strict comparison. With 85 of right space the small picker (needs more than 70) fits
            // and the large one (needs more than 100) does not; exactly 70 or 100 is too little.
            return rightSpace > needed;
        }
    }
    [Serializable]
    internal sealed class ColorPickerVisibilityHandler : FSharpFunc<bool, Unit>
    {
        public FSharpFunc<string, Container> getContainer;
        internal ColorPickerVisibilityHandler(FSharpFunc<string, Container> getContainer)
        {
            this.getContainer = getContainer;
        }
        public override Unit Invoke(bool canShowOnRight)
        {
            getContainer.Invoke("colorPicketRightTriangle").visible.OnNext(true);
            return null;
        }
    }
    [Serializable]
    internal sealed class ColorPickerColorHandler : FSharpFunc<ViewModel.Color, Unit>
    {
        public BehaviorSubject<ViewModel.Color> subject;
        internal ColorPickerColorHandler(BehaviorSubject<ViewModel.Color> subject)
        {
            this.subject = subject;
        }
        public override Unit Invoke(ViewModel.Color color)
        {
            subject.OnNext(color);
            return null;
        }
    }
    [Serializable]
    internal sealed class AbsoluteColorConverter : FSharpFunc<CrossPlatformUI.Color, Unit>
    {
        public FSharpFunc<ViewModel.Color, Unit> next;
        internal AbsoluteColorConverter(FSharpFunc<ViewModel.Color, Unit> next)
        {
            this.next = next;
        }
        public override Unit Invoke(CrossPlatformUI.Color color)
        {
            // Converts to the view-model color before forwarding, so the next handler only
            // receives view-model colors.
            return next.Invoke(UIUtilsCrossPlatform.absColToVMCol(color));
        }
    }
    [Serializable]
    internal sealed class ColorPickerButtonSource : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, Unit>
    {
        public FSharpFunc<Unit, Unit> action;
        internal ColorPickerButtonSource(FSharpFunc<Unit, Unit> action)
        {
            this.action = action;
        }
        public override Unit Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
        {
            // The button argument is ignored. Every button runs the same action, passing unit as
            // null.
            return action.Invoke(null);
        }
    }
    [Serializable]
    internal sealed class ColorPickerButtonPredicate : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
    {
        public ToolbarButtonUtilsCrossPlatform.MenuButtons Button;
        internal ColorPickerButtonPredicate(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
        {
            this.Button = button;
        }
        public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons other)
        {
            // Uses structural equality through F#'s generic comparer, not reference identity.
            return Button.Equals((object)other, LanguagePrimitives.GenericEqualityComparer);
        }
    }
    [Serializable]
    internal sealed class ButtonFilter : FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool>
    {
        public FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> predicate;
        internal ButtonFilter(FSharpFunc<ToolbarButtonUtilsCrossPlatform.MenuButtons, bool> predicate)
        {
            this.predicate = predicate;
        }
        public override bool Invoke(ToolbarButtonUtilsCrossPlatform.MenuButtons button)
        {
            // Inverts the predicate, so the matching button is dropped and all others are kept.
            return !predicate.Invoke(button);
        }
    }
    [Serializable]
    internal sealed class ColorPickerBackgroundToggler : FSharpFunc<ViewModel.Color, Unit>
    {
        public FSharpFunc<string, Container> getContainer;
        internal ColorPickerBackgroundToggler(FSharpFunc<string, Container> getContainer)
        {
            this.getContainer = getContainer;
        }
        public override Unit Invoke(ViewModel.Color color)
        {
            BehaviorSubject<FSharpOption<CrossPlatformUI.Color>> background = getContainer.Invoke("colorPicketRightTriangle").background;
            // Only an exact match with ViewModel.black gets a white triangle. Every other color,
            // near-black included, gets black, so the pointer stays visible against a black
            // swatch.
            CrossPlatformUI.Color triangleColor = color.Equals((object)ViewModel.black, LanguagePrimitives.GenericEqualityComparer) ? CrossPlatformUI.Colors.white : CrossPlatformUI.Colors.black;
            background.OnNext(FSharpOption<CrossPlatformUI.Color>.Some(triangleColor));
            return null;
        }
    }
#if false // set-B twin of HideProToolsHandler (ToolbarWindowCrossPlatform.cs), which has the body; left out of the build
    [Serializable]
    internal sealed partial class ShadowVisibilityHandler<Key> : FSharpFunc<bool, Unit>
    {
        /// <summary>
        /// Captures the window parameters together with the container lookup for the bool signal.
        /// </summary>
        public CreateWindowParams<Key> winPars;
        public FSharpFunc<string, Container> getContainer;
        internal ShadowVisibilityHandler(CreateWindowParams<Key> winPars, FSharpFunc<string, Container> getContainer)
        {
            this.winPars = winPars;
            this.getContainer = getContainer;
        }
    }
#endif
}
