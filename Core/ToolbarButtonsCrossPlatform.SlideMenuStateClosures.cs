/*
 * Small closure objects, each an FSharpFunc subclass, let the toolbar's reactive pipelines keep
 * slide-menu state and the tool view model's subjects in step. Visibility predicates decide from a
 * brush mode whether the pen slide menu applies, with the extendedPenMenu flag gating the eraser
 * and, in the wider variants, the shape modes. Relays box brush modes, pen sizes and whiteboard
 * modes as Some into option-of-object subjects, and matching forwarders cast the boxed value back
 * and push it into the typed subject. Size closures choose which per-tool size to show or update
 * from the active mode, and a step closure moves the current size within five cases. The only
 * shared state is the subjects and view models given to each constructor.
 */
using System;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using BrushMode = ViewModel.BrushMode;
using PenSize = ViewModel.PenSize;
using ToolsViewModel = ViewModel.ToolsViewModel;
using WhiteboardMode = ViewModel.WhiteboardMode;
using Button = ToolbarButtonUtilsCrossPlatform.Button;
using RowButton = ToolbarButtonUtilsCrossPlatform.RowButton;
using ToolSizes = System.Tuple<bool, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, System.Tuple<ViewModel.PenSize, ViewModel.BrushMode>>>>>>>>;

public static partial class ToolbarButtonsCrossPlatform
{
    internal sealed partial class PenModeFilter : FSharpFunc<BrushMode, bool>
    {
        /// <summary>
        /// Pencil and Highlighter always pass; Eraser, Line, Rectangle, Ellipse and Arrow pass only
        /// while extendedPenMenu holds true; every other mode gives false.
        /// </summary>
        public override bool Invoke(BrushMode mode)
        {
            if (mode.IsPencil || mode.IsHighlighter)
                return true;
            if (mode.IsEraser || mode.IsLine || mode.IsRectangle || mode.IsEllipse || mode.IsArrow)
                return toolsViewModel.extendedPenMenu.Value;
            return false;
        }
    }

    /// <summary>
    /// Takes the value held in a slide menu's option subject and makes it the active brush mode.
    /// </summary>
    internal sealed class BrushModeForwarder : FSharpFunc<FSharpOption<object>, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal BrushModeForwarder(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(FSharpOption<object> option)
        {
            // A null option is F#'s None, so nothing is forwarded; a Some must box a BrushMode or
            // the cast throws.
            if (option == null)
                return null;
            toolsViewModel.BrushMode.OnNext((BrushMode)option.Value);
            // Compiled F# represents the single Unit value as null, which is why every
            // Unit-returning Invoke here ends with return null.
            return null;
        }
    }

    /// <summary>
    /// Gives the same answer as PenModeFilter for every mode, reading extendedPenMenu at each call.
    /// </summary>
    internal sealed class PenSlideMenuVisibility : FSharpFunc<BrushMode, bool>
    {
        public ToolsViewModel toolsViewModel;

        internal PenSlideMenuVisibility(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override bool Invoke(BrushMode mode)
        {
            if (mode.IsPencil || mode.IsHighlighter)
                return true;
            if (mode.IsEraser || mode.IsLine || mode.IsRectangle || mode.IsEllipse || mode.IsArrow)
                return toolsViewModel.extendedPenMenu.Value;
            return false;
        }
    }

    /// <summary>
    /// Pushing Highlighter through the BrushMode subject notifies its subscribers at once, so
    /// opening the menu switches tools immediately.
    /// </summary>
    internal sealed class PenMenuOpenHandler : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal PenMenuOpenHandler(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Highlighter);
            return null;
        }
    }

    /// <summary>
    /// Counterpart of the open handler: closing the menu returns the active mode to Pencil.
    /// </summary>
    internal sealed class PenMenuCloseHandler : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal PenMenuCloseHandler(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Pencil);
            return null;
        }
    }

    /// <summary>
    /// Wraps each mode in Some so it fits a subject typed as option of object; it never produces
    /// None.
    /// </summary>
    internal sealed class BrushModeToOption : FSharpFunc<BrushMode, Unit>
    {
        public BehaviorSubject<FSharpOption<object>> Subject;

        internal BrushModeToOption(BehaviorSubject<FSharpOption<object>> subject)
        {
            this.Subject = subject;
        }

        public override Unit Invoke(BrushMode mode)
        {
            Subject.OnNext(FSharpOption<object>.Some(mode));
            return null;
        }
    }

    /// <summary>
    /// Narrower than PenModeFilter: only Eraser is gated by extendedPenMenu, and the four shape
    /// modes always give false. For example, Line with extendedPenMenu true gives false here but
    /// true in PenModeFilter.
    /// </summary>
    internal sealed class PenModeFilterCompact : FSharpFunc<BrushMode, bool>
    {
        public ToolsViewModel toolsViewModel;

        internal PenModeFilterCompact(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override bool Invoke(BrushMode mode)
        {
            if (mode.IsPencil || mode.IsHighlighter)
                return true;
            if (mode.IsEraser)
                return toolsViewModel.extendedPenMenu.Value;
            return false;
        }
    }

    /// <summary>
    /// Same behaviour as BrushModeForwarder: None is ignored and a Some is cast to BrushMode and
    /// pushed.
    /// </summary>
    internal sealed class ForwardOptionBrushMode : FSharpFunc<FSharpOption<object>, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal ForwardOptionBrushMode(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(FSharpOption<object> option)
        {
            if (option == null)
                return null;
            toolsViewModel.BrushMode.OnNext((BrushMode)option.Value);
            return null;
        }
    }

    /// <summary>
    /// Same rule as PenModeFilterCompact: Pencil and Highlighter true, Eraser gated, everything
    /// else false.
    /// </summary>
    internal sealed class PenSlideMenuVisibilityCompact : FSharpFunc<BrushMode, bool>
    {
        public ToolsViewModel toolsViewModel;

        internal PenSlideMenuVisibilityCompact(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override bool Invoke(BrushMode mode)
        {
            if (mode.IsPencil || mode.IsHighlighter)
                return true;
            if (mode.IsEraser)
                return toolsViewModel.extendedPenMenu.Value;
            return false;
        }
    }

    /// <summary>
    /// Selects Highlighter when the compact menu opens, like PenMenuOpenHandler.
    /// </summary>
    internal sealed class PenMenuOpenHandlerCompact : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal PenMenuOpenHandlerCompact(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Highlighter);
            return null;
        }
    }

    /// <summary>
    /// Selects Pencil when the compact menu closes, like PenMenuCloseHandler.
    /// </summary>
    internal sealed class PenMenuCloseHandlerCompact : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal PenMenuCloseHandlerCompact(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Pencil);
            return null;
        }
    }

    /// <summary>
    /// Boxes each mode as Some into its state subject, exactly like BrushModeToOption.
    /// </summary>
    internal sealed class BrushModeToOptionRelay2 : FSharpFunc<BrushMode, Unit>
    {
        public BehaviorSubject<FSharpOption<object>> stateSubject;

        internal BrushModeToOptionRelay2(BehaviorSubject<FSharpOption<object>> stateSubject)
        {
            this.stateSubject = stateSubject;
        }

        public override Unit Invoke(BrushMode mode)
        {
            stateSubject.OnNext(FSharpOption<object>.Some(mode));
            return null;
        }
    }

    /// <summary>
    /// True only for Line, Rectangle, Ellipse and Arrow, each compared by Equals against the case
    /// value.
    /// </summary>
    internal sealed class IsShapeMode : FSharpFunc<BrushMode, bool>
    {
        internal IsShapeMode()
        {
        }

        public override bool Invoke(BrushMode mode)
        {
            return mode.Equals(BrushMode.Line)
                || mode.Equals(BrushMode.Rectangle)
                || mode.Equals(BrushMode.Ellipse)
                || mode.Equals(BrushMode.Arrow);
        }
    }

    internal sealed class ForwardOptionBrushModeChecked : FSharpFunc<FSharpOption<object>, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal ForwardOptionBrushModeChecked(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(FSharpOption<object> option)
        {
            // Inverts the null test of the other forwarders with the same outcome: None does
            // nothing.
            if (option != null)
            {
                toolsViewModel.BrushMode.OnNext((BrushMode)option.Value);
                return null;
            }
            return null;
        }
    }

    /// <summary>
    /// True for the four shape modes only; Eraser, Pencil and Highlighter give false.
    /// </summary>
    internal sealed class IsEraserLikeMode : FSharpFunc<BrushMode, bool>
    {
        internal IsEraserLikeMode()
        {
        }

        public override bool Invoke(BrushMode mode)
        {
            return mode.IsLine || mode.IsRectangle || mode.IsEllipse || mode.IsArrow;
        }
    }

    /// <summary>
    /// Requests Highlighter as the active brush mode each time it is invoked.
    /// </summary>
    internal sealed class SelectHighlighterModeRequest : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal SelectHighlighterModeRequest(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Highlighter);
            return null;
        }
    }

    /// <summary>
    /// Requests Pencil as the active brush mode each time it is invoked.
    /// </summary>
    internal sealed class SelectPencilModeRequest : FSharpFunc<Unit, Unit>
    {
        public ToolsViewModel toolsViewModel;

        internal SelectPencilModeRequest(ToolsViewModel toolsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
        }

        public override Unit Invoke(Unit unit)
        {
            toolsViewModel.BrushMode.OnNext(BrushMode.Pencil);
            return null;
        }
    }

    /// <summary>
    /// Turns one combined snapshot of the per-tool flag, all seven sizes and the mode into the
    /// single size the menu should show.
    /// </summary>
    internal sealed class PenSizeMonitor : FSharpFunc<ToolSizes, Unit>
    {
        public BehaviorSubject<PenSize> SizeSubject;

        internal PenSizeMonitor(BehaviorSubject<PenSize> sizeSubject)
        {
            this.SizeSubject = sizeSubject;
        }

        /// <summary>
        /// Unpacks the nested tuple in a fixed order: the per-tool flag, then the rectangle,
        /// ellipse, arrow, line, highlighter, rubber and pen sizes, with the current mode last.
        /// All seven sizes share one type, so if the producer's field order changes and these reads
        /// do not, the code still compiles but shows another tool's size.
        /// </summary>
        public override Unit Invoke(ToolSizes sizes)
        {
            // When the flag is false every mode, shapes and eraser included, shows penSize.
            bool sizePerTool = sizes.Item1;
            var rest = sizes.Item2;
            PenSize rectangleSize = rest.Item1;
            PenSize ellipseSize = rest.Item2.Item1;
            PenSize arrowSize = rest.Item2.Item2.Item1;
            PenSize lineSize = rest.Item2.Item2.Item2.Item1;
            PenSize highlighterSize = rest.Item2.Item2.Item2.Item2.Item1;
            PenSize rubberSize = rest.Item2.Item2.Item2.Item2.Item2.Item1;
            PenSize penSize = rest.Item2.Item2.Item2.Item2.Item2.Item2.Item1;
            BrushMode mode = rest.Item2.Item2.Item2.Item2.Item2.Item2.Item2;

            // Example: flag false with mode Arrow pushes penSize, not arrowSize.
            if (!sizePerTool)
            {
                SizeSubject.OnNext(penSize);
                return null;
            }

            // Pencil, and any mode not listed below, falls through to penSize.
            if (mode.IsHighlighter)
                SizeSubject.OnNext(highlighterSize);
            else if (mode.IsEraser)
                SizeSubject.OnNext(rubberSize);
            else if (mode.IsLine)
                SizeSubject.OnNext(lineSize);
            else if (mode.IsRectangle)
                SizeSubject.OnNext(rectangleSize);
            else if (mode.IsEllipse)
                SizeSubject.OnNext(ellipseSize);
            else if (mode.IsArrow)
                SizeSubject.OnNext(arrowSize);
            else
                SizeSubject.OnNext(penSize);
            return null;
        }
    }

    /// <summary>
    /// Writes a chosen size back to the view model; Key only carries the settings view model's type
    /// parameter.
    /// </summary>
    internal sealed class PenSizeHotkeyUpdater<Key> : FSharpFunc<PenSize, Unit>
    {
        public ToolsViewModel toolsViewModel;
        public ViewModel.SettingsViewModel<Key> settingsViewModel;

        internal PenSizeHotkeyUpdater(ToolsViewModel toolsViewModel, ViewModel.SettingsViewModel<Key> settingsViewModel)
        {
            this.toolsViewModel = toolsViewModel;
            this.settingsViewModel = settingsViewModel;
        }

        public override Unit Invoke(PenSize penSize)
        {
            // The setting is read at each call, so a change takes effect on the next size chosen.
            if (settingsViewModel.EachToolHasOwnSize.Value)
            {
                // The mode is read from the subject's current value, so the size lands on
                // whichever tool is active at that moment.
                BrushMode mode = toolsViewModel.BrushMode.Value;
                if (mode.IsHighlighter)
                    toolsViewModel.HighlighterSize.OnNext(penSize);
                else if (mode.IsEraser)
                    toolsViewModel.TextSize.OnNext(penSize);
                else if (mode.IsLine)
                    toolsViewModel.LineSize.OnNext(penSize);
                else if (mode.IsRectangle)
                    toolsViewModel.RectangleSize.OnNext(penSize);
                else if (mode.IsEllipse)
                    toolsViewModel.EllipseSize.OnNext(penSize);
                else if (mode.IsArrow)
                    toolsViewModel.ArrowSize.OnNext(penSize);
                else
                    toolsViewModel.PenSize.OnNext(penSize);
                return null;
            }
            // With per-tool sizes off, every mode writes the shared PenSize.
            toolsViewModel.PenSize.OnNext(penSize);
            return null;
        }
    }

    /// <summary>
    /// Steps the current size up or down; step holds the signed amount, for example +1 or -1.
    /// </summary>
    internal sealed class PenSizeStep : FSharpFunc<Unit, Unit>
    {
        public BehaviorSubject<PenSize> currentToolSize;
        public int step;

        internal PenSizeStep(BehaviorSubject<PenSize> currentToolSize, int step)
        {
            this.currentToolSize = currentToolSize;
            this.step = step;
        }

        /// <summary>
        /// Moves the current tool's size by step through the PenSize cases, in their order; at
        /// VerySmall or VeryLarge it stays.
        /// </summary>
        public override Unit Invoke(Unit unit)
        {
            // The array lists the five sizes in the order the Tag values are indexed against.
            PenSize[] sizes = { PenSize.VerySmall, PenSize.Small, PenSize.Medium, PenSize.Large, PenSize.VeryLarge };
            // Clamps Tag + step into 0..4 before indexing. Example: Tag 3 with step +2 gives
            // min(4, 5) = 4, VeryLarge; Tag 0 with step -1 gives max(0, -1) = 0, VerySmall.
            currentToolSize.OnNext(sizes[Math.Max(0, Math.Min(sizes.Length - 1, currentToolSize.Value.Tag + step))]);
            return null;
        }
    }

    /// <summary>
    /// Mirrors each size change into the slide menu's option subject as Some.
    /// </summary>
    internal sealed class PenSizeSync : FSharpFunc<PenSize, Unit>
    {
        public BehaviorSubject<FSharpOption<object>> OptionSubject;

        internal PenSizeSync(BehaviorSubject<FSharpOption<object>> optionSubject)
        {
            this.OptionSubject = optionSubject;
        }

        public override Unit Invoke(PenSize size)
        {
            OptionSubject.OnNext(FSharpOption<object>.Some(size));
            return null;
        }
    }

    /// <summary>
    /// Reverse of PenSizeSync: unboxes the selected option into the current tool size.
    /// </summary>
    internal sealed class ForwardCurrentToolSize : FSharpFunc<FSharpOption<object>, Unit>
    {
        public BehaviorSubject<PenSize> currentToolSize;

        internal ForwardCurrentToolSize(BehaviorSubject<PenSize> currentToolSize)
        {
            this.currentToolSize = currentToolSize;
        }

        public override Unit Invoke(FSharpOption<object> option)
        {
            // Expects a Some holding a PenSize; there is no None branch here.
            currentToolSize.OnNext((PenSize)option.Value);
            return null;
        }
    }

    /// <summary>
    /// Re-emits each Unit signal on the wrapped subject, for example to relay a button press.
    /// </summary>
    internal sealed class ForwardUnitSubject : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> subject;

        internal ForwardUnitSubject(Subject<Unit> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(Unit value)
        {
            subject.OnNext(value);
            return null;
        }
    }

    /// <summary>
    /// Behaves identically to ForwardUnitSubject.
    /// </summary>
    internal sealed class ForwardUnitSubjectAlt : FSharpFunc<Unit, Unit>
    {
        public Subject<Unit> subject;

        internal ForwardUnitSubjectAlt(Subject<Unit> subject)
        {
            this.subject = subject;
        }

        public override Unit Invoke(Unit value)
        {
            subject.OnNext(value);
            return null;
        }
    }

    /// <summary>
    /// Lifts a plain Button into the NormalButton case so it can sit in a row of RowButtons.
    /// </summary>
    internal sealed class ButtonToRowMapper : FSharpFunc<Button, RowButton>
    {
        internal ButtonToRowMapper()
        {
        }

        public override RowButton Invoke(Button button)
        {
            return RowButton.NewNormalButton(button);
        }
    }

    /// <summary>
    /// Pushes each whiteboard mode straight into the typed subject, which stores it as its current
    /// value.
    /// </summary>
    internal sealed class ForwardWhiteboardMode : FSharpFunc<WhiteboardMode, Unit>
    {
        public BehaviorSubject<WhiteboardMode> WhiteboardSubject;

        internal ForwardWhiteboardMode(BehaviorSubject<WhiteboardMode> whiteboardSubject)
        {
            this.WhiteboardSubject = whiteboardSubject;
        }

        public override Unit Invoke(WhiteboardMode mode)
        {
            WhiteboardSubject.OnNext(mode);
            return null;
        }
    }

    /// <summary>
    /// True when the given mode equals the one captured at construction.
    /// </summary>
    internal sealed class WhiteboardModeEquals : FSharpFunc<WhiteboardMode, bool>
    {
        public WhiteboardMode expected;

        internal WhiteboardModeEquals(WhiteboardMode expected)
        {
            this.expected = expected;
        }

        public override bool Invoke(WhiteboardMode mode)
        {
            return expected.Equals(mode);
        }
    }

    /// <summary>
    /// Negates the wrapped predicate. Wrapping WhiteboardModeEquals(m) yields true for every mode
    /// except m.
    /// </summary>
    internal sealed class WhiteboardModeFilter : FSharpFunc<WhiteboardMode, bool>
    {
        public FSharpFunc<WhiteboardMode, bool> predicate;

        internal WhiteboardModeFilter(FSharpFunc<WhiteboardMode, bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool Invoke(WhiteboardMode mode)
        {
            return !predicate.Invoke(mode);
        }
    }

    /// <summary>
    /// Boxes each whiteboard mode as Some into the option subject, as the brush and size relays do.
    /// </summary>
    internal sealed class WhiteboardModeToOption : FSharpFunc<WhiteboardMode, Unit>
    {
        public BehaviorSubject<FSharpOption<object>> OptionSubject;

        internal WhiteboardModeToOption(BehaviorSubject<FSharpOption<object>> optionSubject)
        {
            this.OptionSubject = optionSubject;
        }

        public override Unit Invoke(WhiteboardMode mode)
        {
            OptionSubject.OnNext(FSharpOption<object>.Some(mode));
            return null;
        }
    }

    /// <summary>
    /// Unboxes a menu selection back into the typed whiteboard mode subject.
    /// </summary>
    internal sealed class ForwardOptionWhiteboardMode : FSharpFunc<FSharpOption<object>, Unit>
    {
        public BehaviorSubject<WhiteboardMode> whiteboardMode;

        internal ForwardOptionWhiteboardMode(BehaviorSubject<WhiteboardMode> whiteboardMode)
        {
            this.whiteboardMode = whiteboardMode;
        }

        public override Unit Invoke(FSharpOption<object> option)
        {
            // Expects a Some holding a WhiteboardMode; there is no None branch here.
            whiteboardMode.OnNext((WhiteboardMode)option.Value);
            return null;
        }
    }
}
