/*
 * Shows and lays out two tooltips: a hold-Shift hint for the four shape tools (line, ellipse,
 * rectangle, arrow) and a no-toolbar hint that slides in from the right edge. The hold-Shift hint
 * fades in the first time each shape mode arrives and fades out 7.5 seconds later; the no-toolbar
 * hint fades out 3 seconds after its latest show. Each handler is a function object that keeps its
 * containers, text lookups and shared mutable refs in fields and does its work in Invoke. Both
 * timers work the same way: starting the tooltip writes a fresh Guid into a shared ref, sleeps
 * asynchronously, and acts only if that ref still holds the same Guid, so a later start replaces
 * an earlier pending hide. UI changes that follow a sleep are posted through the window's dispatch
 * subject rather than made in the timer continuation. Text comes from localized string lists
 * passed through a caller-supplied getString, and the layout handlers turn measured text widths
 * into margins and widths with fixed paddings.
 */
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System;
using System.Diagnostics;
using System.Reactive.Subjects;
using static UIStrings;
using static ViewModel;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using static Microsoft.FSharp.Core.PrintfModule;

[CompilationMapping(SourceConstructFlags.Module)]
public static partial class ToolTipSurfaceStandard
{
    /// <summary>
    /// Maps a brush mode to its localized tooltip strings. It returns Some for the eight listed
    /// drawing modes and null, which is how an F# None option is represented, for any other tag.
    /// SetBrushModeText turns that None into an empty string.
    /// </summary>
    internal static FSharpOption<FSharpList<Tuple<Lang, string>>> getBrushModeToolTip(BrushMode brushMode) {
        // The switch is on the union tag, so a BrushMode case not listed here falls to default and
        // gets no tooltip text.
        switch (brushMode.Tag) {
            case BrushMode.Tags.Pencil:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_pen);
            case BrushMode.Tags.Highlighter:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_highlighter);
            case BrushMode.Tags.Eraser:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_eraser);
            case BrushMode.Tags.Text:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_text);
            case BrushMode.Tags.Line:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_line);
            case BrushMode.Tags.Ellipse:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_ellipse);
            case BrushMode.Tags.Rectangle:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_rectangle);
            case BrushMode.Tags.Arrow:
                return FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.tooltips_arrow);
            default:
                return null;
        }
    }
    /// <summary>
    /// The text block named in a layout map. A name that is not a text block throws.
    /// </summary>
    internal static TextBlock getTextBlock(Microsoft.FSharp.Core.FSharpFunc<string, Content> getContent, string name) {
        // Only the block itself, Item2 of the TextBlock case, is returned. If the name maps to
        // another Content case, the cast throws InvalidCastException before Item2 is read.
        return ((Content.TextBlock)getContent.Invoke(name)).Item2;
    }
    /// <summary>
    /// Starts or restarts the shift tooltip: it fades the tooltip in unless a fade cycle is already
    /// running, then arms a fresh 7.5-second fade-out timer. The two refs are shared with
    /// DelayFadeOutToolTip and DispatchFadeOutToolTip and must be the same objects on every call
    /// for one tooltip. Trace: a call at t=0 stores token A, fades in and schedules A. A second
    /// call at t=5 s skips the fade-in, stores token B and schedules B. At t=7.5 s timer A sees B
    /// and does nothing; at t=12.5 s timer B fades out and clears the flag.
    /// </summary>
    internal static void fadeInAndOut(Window window, Container toolTipContainer, FSharpRef<Guid> fadeOutAnimToken, FSharpRef<bool> fadeInOutAnimInProgress, Unit unitVar0) {
        // Opacity is forced to 0 only when no cycle is running, so a tooltip already showing or
        // fading in is not blanked when only its timer is extended.
        if (!fadeInOutAnimInProgress.contents) {
            toolTipContainer.opacity.OnNext(0.0);
        }
        // The new token is stored before the timer starts, so any timer armed earlier now holds a
        // stale Guid and will skip its fade-out.
        Guid currentToken = Guid.NewGuid();
        fadeOutAnimToken.contents = currentToken;
        // The flag is set here and cleared only by DispatchFadeOutToolTip when the current token's
        // timer fires, so repeated calls within one cycle do not restart the fade-in.
        if (!fadeInOutAnimInProgress.contents) {
            fadeInOutAnimInProgress.contents = true;
            // Requests a single opacity animation on the container, from an explicit start of 0.0
            // to 1.0, with a 0.5-second TimeSpan and a linear ease.
            toolTipContainer.animate.OnNext(FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(toolTipContainer, AnimationType.Opacity, Microsoft.FSharp.Core.FSharpOption<double>.Some(0.0), 1.0, null, TimeSpan.FromSeconds(0.5), AnimationEase.Linear), FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty));
        }
        // Delay defers building the sleep until the workflow runs. currentToken is captured by
        // value, so the timer can later compare it with whatever fadeOutAnimToken holds at that
        // time.
        Microsoft.FSharp.Control.FSharpAsync<Unit> fadeOutDelay = DefaultAsyncBuilder.Delay<Unit>(new DelayFadeOutToolTip(window, toolTipContainer, fadeOutAnimToken, fadeInOutAnimInProgress, currentToken));
        // The timer is started without a cancellation token, so an older timer is never cancelled.
        // It still wakes after 7.5 seconds and relies on the token comparison to do nothing.
        Microsoft.FSharp.Control.FSharpAsync.Start(fadeOutDelay, null);
    }
    [Serializable]
    internal sealed class CurriedFormatLast : Microsoft.FSharp.Core.FSharpFunc<string, string> {
        /// <summary>
        /// Holds the partly applied formatter that still needs one string.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> format;
        [DebuggerNonUserCode]
        internal CurriedFormatLast(Microsoft.FSharp.Core.FSharpFunc<string, string> format) {
            this.format = format;
        }
        public override string Invoke(string value) {
            return this.format.Invoke(value);
        }
    }
    /// <summary>
    /// Wraps a two-argument curried formatter. Applying the first string yields the remaining
    /// one-argument function wrapped in CurriedFormatLast, so the two arguments are applied one at
    /// a time.
    /// </summary>
    [Serializable]
    internal sealed class CurriedFormat : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> format;
        [DebuggerNonUserCode]
        internal CurriedFormat(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string value) {
            Microsoft.FSharp.Core.FSharpFunc<string, string> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.CurriedFormatLast(next);
        }
    }
    /// <summary>
    /// Posted through window.dispatch once the line tool's tooltip has been started. Pushing true
    /// into the subject makes later reads of its Value skip the tooltip for that tool.
    /// </summary>
    [Serializable]
    internal sealed class MarkLineToolShown : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        /// <summary>
        /// The same subject instance that ShowShapeToolTipOnce reads, so the write here is what it
        /// sees next time.
        /// </summary>
        public BehaviorSubject<bool> lineToolWasShown;
        [DebuggerNonUserCode]
        internal MarkLineToolShown(BehaviorSubject<bool> lineToolWasShown) {
            this.lineToolWasShown = lineToolWasShown;
        }
        public override Unit Invoke(Unit unitVar0) {
            this.lineToolWasShown.OnNext(true);
            return null;
        }
    }
    /// <summary>
    /// Same as MarkLineToolShown, for the ellipse tool's shown flag.
    /// </summary>
    [Serializable]
    internal sealed class MarkEllipseToolShown : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        public BehaviorSubject<bool> ellipseToolWasShown;
        [DebuggerNonUserCode]
        internal MarkEllipseToolShown(BehaviorSubject<bool> ellipseToolWasShown) {
            this.ellipseToolWasShown = ellipseToolWasShown;
        }
        public override Unit Invoke(Unit unitVar0) {
            this.ellipseToolWasShown.OnNext(true);
            return null;
        }
    }
    /// <summary>
    /// Same as MarkLineToolShown, for the rectangle tool's shown flag.
    /// </summary>
    [Serializable]
    internal sealed class MarkRectangleToolShown : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        public BehaviorSubject<bool> rectangleToolWasShown;
        [DebuggerNonUserCode]
        internal MarkRectangleToolShown(BehaviorSubject<bool> rectangleToolWasShown) {
            this.rectangleToolWasShown = rectangleToolWasShown;
        }
        public override Unit Invoke(Unit unitVar0) {
            this.rectangleToolWasShown.OnNext(true);
            return null;
        }
    }
    /// <summary>
    /// Same as MarkLineToolShown, for the arrow tool's shown flag.
    /// </summary>
    [Serializable]
    internal sealed class MarkArrowToolShown : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        public BehaviorSubject<bool> arrowToolWasShown;
        [DebuggerNonUserCode]
        internal MarkArrowToolShown(BehaviorSubject<bool> arrowToolWasShown) {
            this.arrowToolWasShown = arrowToolWasShown;
        }
        public override Unit Invoke(Unit unitVar0) {
            this.arrowToolWasShown.OnNext(true);
            return null;
        }
    }
    [Serializable]
    internal sealed class FadeTraceFormatLast : Microsoft.FSharp.Core.FSharpFunc<string, string> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> format;
        [DebuggerNonUserCode]
        internal FadeTraceFormatLast(Microsoft.FSharp.Core.FSharpFunc<string, string> format) {
            this.format = format;
        }
        public override string Invoke(string value) {
            return this.format.Invoke(value);
        }
    }
    /// <summary>
    /// Third stage: applies the bool, which %b prints as true or false, and wraps the remaining
    /// step in FadeTraceFormatLast.
    /// </summary>
    [Serializable]
    internal sealed class FadeTraceFormatFlag : Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>> format;
        [DebuggerNonUserCode]
        internal FadeTraceFormatFlag(Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(bool value) {
            Microsoft.FSharp.Core.FSharpFunc<string, string> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.FadeTraceFormatLast(next);
        }
    }
    /// <summary>
    /// Second stage: applies the brush-mode string and wraps the remaining steps in
    /// FadeTraceFormatFlag.
    /// </summary>
    [Serializable]
    internal sealed class FadeTraceFormatMode : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>> format;
        [DebuggerNonUserCode]
        internal FadeTraceFormatMode(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(string value) {
            Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.FadeTraceFormatFlag(next);
        }
    }
    /// <summary>
    /// First stage of the "%s fadeInAndOut() %s %b %s" formatter. It applies the timestamp and
    /// wraps the rest in FadeTraceFormatMode, so each remaining argument gets its own wrapper.
    /// </summary>
    [Serializable]
    internal sealed class FadeTraceFormat : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> format;
        [DebuggerNonUserCode]
        internal FadeTraceFormat(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>> Invoke(string value) {
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.FadeTraceFormatMode(next);
        }
    }
    /// <summary>
    /// Handles an (inkVisible, brushMode) pair by starting the shift tooltip the first time each
    /// shape mode arrives. The four BehaviorSubject fields hold one shown flag per shape tool. The
    /// last four fields are passed straight to fadeInAndOut and must be the same instances on every
    /// call.
    /// </summary>
    [Serializable]
    internal sealed class ShowShapeToolTipOnce : Microsoft.FSharp.Core.FSharpFunc<Tuple<bool, BrushMode>, Unit> {
        public BehaviorSubject<bool> lineToolWasShown;
        public BehaviorSubject<bool> ellipseToolWasShown;
        public BehaviorSubject<bool> rectangleToolWasShown;
        public BehaviorSubject<bool> arrowToolWasShown;
        public Window window;
        public Container toolTipContainer;
        /// <summary>
        /// Shared token and in-progress refs; fadeInAndOut and the fade-out timer classes read and
        /// write the same objects.
        /// </summary>
        public FSharpRef<Guid> fadeOutAnimToken;
        public FSharpRef<bool> fadeInOutAnimInProgress;
        [DebuggerNonUserCode]
        internal ShowShapeToolTipOnce(BehaviorSubject<bool> lineToolWasShown, BehaviorSubject<bool> ellipseToolWasShown, BehaviorSubject<bool> rectangleToolWasShown, BehaviorSubject<bool> arrowToolWasShown, Window window, Container toolTipContainer, FSharpRef<Guid> fadeOutAnimToken, FSharpRef<bool> fadeInOutAnimInProgress) {
            this.lineToolWasShown = lineToolWasShown;
            this.ellipseToolWasShown = ellipseToolWasShown;
            this.rectangleToolWasShown = rectangleToolWasShown;
            this.arrowToolWasShown = arrowToolWasShown;
            this.window = window;
            this.toolTipContainer = toolTipContainer;
            this.fadeOutAnimToken = fadeOutAnimToken;
            this.fadeInOutAnimInProgress = fadeInOutAnimInProgress;
        }
        /// <summary>
        /// inkVisible does not affect which tooltip shows; it only appears in the trace line.
        /// </summary>
        public override Unit Invoke(Tuple<bool, BrushMode> tupledArg) {
            bool inkVisible = tupledArg.Item1;
            BrushMode brushMode = tupledArg.Item2;
            // Pencil, highlighter, eraser, text and any other mode match no case and start
            // nothing, but the trace below is still written.
            switch (brushMode.Tag) {
                case BrushMode.Tags.Line:
                    // The flag is read here directly, but it is set by a function posted to
                    // window.dispatch, so it turns true only once that posted function has run.
                    if (!this.lineToolWasShown.Value) {
                        // The fade starts before the mark is posted; both steps use the same
                        // shared refs as every other shape case.
                        ToolTipSurfaceStandard.fadeInAndOut(this.window, this.toolTipContainer, this.fadeOutAnimToken, this.fadeInOutAnimInProgress, null);
                        this.window.dispatch.OnNext(new ToolTipSurfaceStandard.MarkLineToolShown(this.lineToolWasShown));
                    }
                    break;
                case BrushMode.Tags.Ellipse:
                    if (!this.ellipseToolWasShown.Value) {
                        ToolTipSurfaceStandard.fadeInAndOut(this.window, this.toolTipContainer, this.fadeOutAnimToken, this.fadeInOutAnimInProgress, null);
                        this.window.dispatch.OnNext(new ToolTipSurfaceStandard.MarkEllipseToolShown(this.ellipseToolWasShown));
                    }
                    break;
                case BrushMode.Tags.Rectangle:
                    if (!this.rectangleToolWasShown.Value) {
                        ToolTipSurfaceStandard.fadeInAndOut(this.window, this.toolTipContainer, this.fadeOutAnimToken, this.fadeInOutAnimInProgress, null);
                        this.window.dispatch.OnNext(new ToolTipSurfaceStandard.MarkRectangleToolShown(this.rectangleToolWasShown));
                    }
                    break;
                case BrushMode.Tags.Arrow:
                    if (!this.arrowToolWasShown.Value) {
                        ToolTipSurfaceStandard.fadeInAndOut(this.window, this.toolTipContainer, this.fadeOutAnimToken, this.fadeInOutAnimInProgress, null);
                        this.window.dispatch.OnNext(new ToolTipSurfaceStandard.MarkArrowToolShown(this.arrowToolWasShown));
                    }
                    break;
            }
            // Builds a formatter for four arguments, in this order: timestamp, brush mode, the ink
            // flag and the window title.
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>> format = PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<bool, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>, Unit, string, string, Tuple<string, string, bool, string>>("%s fadeInAndOut() %s %b %s"));
            var traceFormat = new ToolTipSurfaceStandard.FadeTraceFormat(format);
            DateTime now = DateTime.UtcNow;
            // InvokeFast applies all four arguments in one call. The "o" format gives a round-trip
            // timestamp with full precision and a trailing Z for UTC; the title is read from the
            // window's current value.
            Trace.TraceInformation(Microsoft.FSharp.Core.FSharpFunc<string, string>.InvokeFast<bool, string, string>(traceFormat, now.ToString("o"), brushMode.ToString(), inkVisible, this.window.title.Value));
            return null;
        }
    }
    [Serializable]
    internal sealed class SetStringTraceFormatLast : Microsoft.FSharp.Core.FSharpFunc<string, string> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, string> format;
        [DebuggerNonUserCode]
        internal SetStringTraceFormatLast(Microsoft.FSharp.Core.FSharpFunc<string, string> format) {
            this.format = format;
        }
        public override string Invoke(string value) {
            return this.format.Invoke(value);
        }
    }
    /// <summary>
    /// Second stage: applies the brush-mode string and wraps the rest in SetStringTraceFormatLast.
    /// </summary>
    [Serializable]
    internal sealed class SetStringTraceFormatMode : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> format;
        [DebuggerNonUserCode]
        internal SetStringTraceFormatMode(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<string, string> Invoke(string value) {
            Microsoft.FSharp.Core.FSharpFunc<string, string> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.SetStringTraceFormatLast(next);
        }
    }
    /// <summary>
    /// First stage: applies the timestamp and wraps the rest in SetStringTraceFormatMode.
    /// </summary>
    [Serializable]
    internal sealed class SetStringTraceFormat : Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> format;
        [DebuggerNonUserCode]
        internal SetStringTraceFormat(Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> format) {
            this.format = format;
        }
        public override Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> Invoke(string value) {
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>> next = this.format.Invoke(value);
            return new ToolTipSurfaceStandard.SetStringTraceFormatMode(next);
        }
    }
    /// <summary>
    /// Fills the three text blocks of the shift tooltip from a (brushMode, getString) pair, where
    /// getString picks the text from a localized string list. toolTipGetContent is the tooltip's
    /// name-to-content lookup. It must map preShiftTextBlock, shiftTextBlock and postShiftTextBlock
    /// to text blocks, or getTextBlock throws.
    /// </summary>
    [Serializable]
    internal sealed class SetShiftToolTipText : Microsoft.FSharp.Core.FSharpFunc<Tuple<BrushMode, Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>, Unit> {
        public Window window;
        public Microsoft.FSharp.Core.FSharpFunc<string, Content> toolTipGetContent;
        [DebuggerNonUserCode]
        internal SetShiftToolTipText(Window window, Microsoft.FSharp.Core.FSharpFunc<string, Content> toolTipGetContent) {
            this.window = window;
            this.toolTipGetContent = toolTipGetContent;
        }
        public override Unit Invoke(Tuple<BrushMode, Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string>> tupledArg) {
            BrushMode brushMode = tupledArg.Item1;
            Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getString = tupledArg.Item2;
            Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>> format = PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, Microsoft.FSharp.Core.FSharpFunc<string, string>>>, Unit, string, string, Tuple<string, string, string>>("%s tooltip.setstring %s %s"));
            var traceFormat = new ToolTipSurfaceStandard.SetStringTraceFormat(format);
            DateTime now = DateTime.UtcNow;
            // The trace comes before the mode check, so every call is logged, including modes that
            // change no text.
            Trace.TraceInformation(Microsoft.FSharp.Core.FSharpFunc<string, string>.InvokeFast<string, string>(traceFormat, now.ToString("o"), brushMode.ToString(), this.window.title.Value));
            FSharpOption<FSharpList<Tuple<Lang, string>>> holdShiftStrings;
            // Only the four shape tools have hold-Shift text. Every other mode returns early and
            // leaves the three blocks showing whatever they had before.
            switch (brushMode.Tag) {
                case BrushMode.Tags.Line:
                    holdShiftStrings = FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.shapesurface_holdshiftline);
                    break;
                case BrushMode.Tags.Ellipse:
                    holdShiftStrings = FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.shapesurface_holdshiftellipse);
                    break;
                case BrushMode.Tags.Rectangle:
                    holdShiftStrings = FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.shapesurface_holdshiftrectangle);
                    break;
                case BrushMode.Tags.Arrow:
                    holdShiftStrings = FSharpOption<FSharpList<Tuple<Lang, string>>>.Some(Strings.shapesurface_holdshiftarrow);
                    break;
                default:
                    holdShiftStrings = null;
                    break;
            }
            // Null here is the None option chosen by the default case.
            if (holdShiftStrings == null) {
                return null;
            }
            // The localized text must hold at least two '*' characters. The part before the first
            // is the pre-Shift text, the part between them is the key label, and the part after
            // the second is the rest. Example: "Hold *Shift* to snap" gives "Hold ", "Shift" and "
            // to snap". With fewer than two asterisks, parts has under three entries and the
            // indexing throws IndexOutOfRangeException; text after a third asterisk is dropped.
            string[] parts = getString.Invoke(holdShiftStrings.Value).Split(new char[]{'*'});
            string preShiftText = parts[0];
            string shiftText = parts[1];
            string postShiftText = parts[2];
            // Only the text subjects change here; the margins and widths of these same named
            // blocks are set by LayoutShiftToolTip.
            ToolTipSurfaceStandard.getTextBlock(this.toolTipGetContent, "preShiftTextBlock").text.OnNext(preShiftText);
            ToolTipSurfaceStandard.getTextBlock(this.toolTipGetContent, "shiftTextBlock").text.OnNext(shiftText);
            ToolTipSurfaceStandard.getTextBlock(this.toolTipGetContent, "postShiftTextBlock").text.OnNext(postShiftText);
            return null;
        }
    }
    /// <summary>
    /// Sets the brush-mode line of the no-toolbar tooltip from a (brushMode, getString) pair.
    /// </summary>
    [Serializable]
    internal sealed class SetBrushModeText : Microsoft.FSharp.Core.FSharpFunc<Tuple<BrushMode, Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string>>, Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent;
        [DebuggerNonUserCode]
        internal SetBrushModeText(Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent) {
            this.noToolbarToolTipGetContent = noToolbarToolTipGetContent;
        }
        public override Unit Invoke(Tuple<BrushMode, Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string>> tupledArg) {
            BrushMode brushMode = tupledArg.Item1;
            Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getString = tupledArg.Item2;
            // Option.map calls getString only when getBrushModeToolTip returns Some. For an
            // unlisted mode the result is None, and DefaultValue turns it into "", which clears
            // the block instead of leaving the previous mode's text.
            string text = OptionModule.DefaultValue<string>("", OptionModule.Map<FSharpList<Tuple<Lang, string>>, string>(getString, ToolTipSurfaceStandard.getBrushModeToolTip(brushMode)));
            ToolTipSurfaceStandard.getTextBlock(this.noToolbarToolTipGetContent, "brushModeTextBlock").text.OnNext(text);
            return null;
        }
    }
    /// <summary>
    /// Makes the no-toolbar tooltip container visible. The nested tuple argument is ignored, so any
    /// value passed in triggers it. The visible flag is separate from the opacity that
    /// AnimateNoToolbarToolTip and HideNoToolbarToolTip animate.
    /// </summary>
    [Serializable]
    internal sealed class ShowNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Tuple<bool, Tuple<BrushMode, Tuple<bool, bool>>>, Unit> {
        public Container noToolbarToolTipContainer;
        [DebuggerNonUserCode]
        internal ShowNoToolbarToolTip(Container noToolbarToolTipContainer) {
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
        }
        public override Unit Invoke(Tuple<bool, Tuple<BrushMode, Tuple<bool, bool>>> tupledArg) {
            this.noToolbarToolTipContainer.visible.OnNext(true);
            return null;
        }
    }
    /// <summary>
    /// Places the no-toolbar tooltip 64 units above the bottom of the given height.
    /// </summary>
    [Serializable]
    internal sealed class PositionNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<FSharpOption<double>, Unit> {
        public Container noToolbarToolTipContainer;
        [DebuggerNonUserCode]
        internal PositionNoToolbarToolTip(Container noToolbarToolTipContainer) {
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
        }
        public override Unit Invoke(FSharpOption<double> height) {
            // Top = available height - tooltip height - 64. Example: a height of 800 and a tooltip
            // 100 tall give 636. Both options are read through Value, so a None height or an unset
            // container height, stored as null, throws NullReferenceException.
            double top = height.Value - this.noToolbarToolTipContainer.height.Value.Value - 64.0;
            // Only the top margin is set; left, right and bottom are zero. The horizontal position
            // is animated separately, by the Left animation in AnimateNoToolbarToolTip.
            this.noToolbarToolTipContainer.margin.OnNext(new Tuple<double, double, double, double>(0.0, top, 0.0, 0.0));
            return null;
        }
    }
    /// <summary>
    /// Fades the no-toolbar tooltip out, but only if no newer AnimateNoToolbarToolTip call has
    /// replaced animStartToken since this hide was scheduled.
    /// </summary>
    [Serializable]
    internal sealed class HideNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        public Container noToolbarToolTipContainer;
        /// <summary>
        /// Shared with AnimateNoToolbarToolTip, which writes a new Guid into it on every show.
        /// </summary>
        public FSharpRef<Guid> animStartToken;
        public FSharpRef<bool> toolTipVisible;
        /// <summary>
        /// Copy of the token taken when this hide was scheduled.
        /// </summary>
        public Guid currentStartToken;
        [DebuggerNonUserCode]
        internal HideNoToolbarToolTip(Container noToolbarToolTipContainer, FSharpRef<Guid> animStartToken, FSharpRef<bool> toolTipVisible, Guid currentStartToken) {
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
            this.animStartToken = animStartToken;
            this.toolTipVisible = toolTipVisible;
            this.currentStartToken = currentStartToken;
        }
        public override Unit Invoke(Unit unitVar0) {
            // A mismatch means the tooltip was shown again after this timer was armed. The newer
            // timer owns the hide, so this one does nothing.
            if (this.currentStartToken == this.animStartToken.contents) {
                // Opacity goes from an explicit 1.0 to 0.0 with a 0.5-second TimeSpan and a linear
                // ease.
                this.noToolbarToolTipContainer.animate.OnNext(FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(this.noToolbarToolTipContainer, AnimationType.Opacity, Microsoft.FSharp.Core.FSharpOption<double>.Some(1.0), 0.0, null, TimeSpan.FromSeconds(0.5), AnimationEase.Linear), FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty));
                // Clearing the flag makes the next AnimateNoToolbarToolTip call replay the
                // slide-in. The container's visible subject is not changed here.
                this.toolTipVisible.contents = false;
                return null;
            }
            return null;
        }
    }
    /// <summary>
    /// Runs after the 3-second sleep and posts HideNoToolbarToolTip to window.dispatch, so the
    /// token check and the fade both happen inside the posted function rather than in the timer
    /// continuation.
    /// </summary>
    [Serializable]
    internal sealed class DispatchHideNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> {
        public Window window;
        public Container noToolbarToolTipContainer;
        public FSharpRef<Guid> animStartToken;
        public FSharpRef<bool> toolTipVisible;
        public Guid currentStartToken;
        [DebuggerNonUserCode]
        internal DispatchHideNoToolbarToolTip(Window window, Container noToolbarToolTipContainer, FSharpRef<Guid> animStartToken, FSharpRef<bool> toolTipVisible, Guid currentStartToken) {
            this.window = window;
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
            this.animStartToken = animStartToken;
            this.toolTipVisible = toolTipVisible;
            this.currentStartToken = currentStartToken;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0) {
            this.window.dispatch.OnNext(new ToolTipSurfaceStandard.HideNoToolbarToolTip(this.noToolbarToolTipContainer, this.animStartToken, this.toolTipVisible, this.currentStartToken));
            // Zero is an async workflow that completes at once with no result.
            return DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Sequences the sleep and the hide step. Bind runs computation and, when it completes, passes
    /// its unit result to binder and runs the workflow binder returns.
    /// </summary>
    [Serializable]
    internal sealed class BindNoToolbarToolTipDelay : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindNoToolbarToolTipDelay(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Async body for one no-toolbar hide timer: a 3000 ms sleep, then DispatchHideNoToolbarToolTip
    /// carrying the token captured when the timer was armed.
    /// </summary>
    [Serializable]
    internal sealed class DelayHideNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> {
        public Window window;
        public Container noToolbarToolTipContainer;
        public FSharpRef<Guid> animStartToken;
        public FSharpRef<bool> toolTipVisible;
        public Guid currentStartToken;
        [DebuggerNonUserCode]
        internal DelayHideNoToolbarToolTip(Window window, Container noToolbarToolTipContainer, FSharpRef<Guid> animStartToken, FSharpRef<bool> toolTipVisible, Guid currentStartToken) {
            this.window = window;
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
            this.animStartToken = animStartToken;
            this.toolTipVisible = toolTipVisible;
            this.currentStartToken = currentStartToken;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar) {
            Microsoft.FSharp.Control.FSharpAsync<Unit> sleep = Microsoft.FSharp.Control.FSharpAsync.Sleep(3000);
            Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> hide = new ToolTipSurfaceStandard.DispatchHideNoToolbarToolTip(this.window, this.noToolbarToolTipContainer, this.animStartToken, this.toolTipVisible, this.currentStartToken);
            // MakeAsync wraps the bind step as an FSharpAsync, so nothing sleeps until
            // FSharpAsync.Start runs it.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new ToolTipSurfaceStandard.BindNoToolbarToolTipDelay(sleep, hide));
        }
    }
    /// <summary>
    /// Shows the no-toolbar tooltip and re-arms its 3-second hide timer on each call; the (bool,
    /// BrushMode) argument is not read. animStartToken and toolTipVisible are shared with the hide
    /// classes and must be the same refs on every call.
    /// </summary>
    [Serializable]
    internal sealed class AnimateNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Tuple<bool, BrushMode>, Unit> {
        public Window window;
        public Container windowContainer;
        public Container noToolbarToolTipContainer;
        public FSharpRef<Guid> animStartToken;
        public FSharpRef<bool> toolTipVisible;
        [DebuggerNonUserCode]
        internal AnimateNoToolbarToolTip(Window window, Container windowContainer, Container noToolbarToolTipContainer, FSharpRef<Guid> animStartToken, FSharpRef<bool> toolTipVisible) {
            this.window = window;
            this.windowContainer = windowContainer;
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
            this.animStartToken = animStartToken;
            this.toolTipVisible = toolTipVisible;
        }
        public override Unit Invoke(Tuple<bool, BrushMode> tupledArg) {
            Microsoft.FSharp.Core.FSharpFunc<string, string> format = PrintFormatToStringThen<Microsoft.FSharp.Core.FSharpFunc<string, string>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string, string>, Unit, string, string, string>("Begin animation noToolbarToolTip %s"));
            DateTime now = DateTime.UtcNow;
            Trace.TraceInformation(format.Invoke(now.ToString("o")));
            // A fresh Guid invalidates any hide timer already sleeping; only the timer armed on
            // this call can match it.
            this.animStartToken.contents = Guid.NewGuid();
            Guid currentStartToken = this.animStartToken.contents;
            // When the tooltip is already showing, only the timer is refreshed, so repeated calls
            // keep it on screen without replaying the slide.
            if (!toolTipVisible.contents) {
                toolTipVisible.contents = true;
                // Two animations run. Left moves from 400 units right of the resting position to
                // the resting position in 0.2 s with an exponential ease of 7. Opacity jumps to
                // 1.0 with a zero TimeSpan and no explicit start. Resting left = window width - 64
                // - tooltip width; for example, a 1200-wide window and a 300-wide tooltip give
                // 836, starting from 1236. Both widths are read through Value and must be set.
                noToolbarToolTipContainer.animate.OnNext(FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(noToolbarToolTipContainer, AnimationType.Left, Microsoft.FSharp.Core.FSharpOption<double>.Some(windowContainer.width.Value.Value - 64.0 - noToolbarToolTipContainer.width.Value.Value + 400.0), windowContainer.width.Value.Value - 64.0 - noToolbarToolTipContainer.width.Value.Value, null, TimeSpan.FromSeconds(0.2), AnimationEase.NewExpodential(7.0)), FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(noToolbarToolTipContainer, AnimationType.Opacity, null, 1.0, null, TimeSpan.FromSeconds(0.0), AnimationEase.Linear), FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty)));
            }
            // The token is captured by value here; it is what HideNoToolbarToolTip compares
            // against animStartToken after the sleep.
            Microsoft.FSharp.Control.FSharpAsync<Unit> hideDelay = DefaultAsyncBuilder.Delay<Unit>(new DelayHideNoToolbarToolTip(this.window, this.noToolbarToolTipContainer, this.animStartToken, this.toolTipVisible, currentStartToken));
            // No cancellation token is passed, so stale timers still wake and rely on the token
            // check to skip the hide.
            Microsoft.FSharp.Control.FSharpAsync.Start(hideDelay, null);
            return null;
        }
    }
    /// <summary>
    /// Sets the "press Esc" line of the no-toolbar tooltip from the current language through
    /// getStr; the text is the same for every brush mode.
    /// </summary>
    [Serializable]
    internal sealed class SetPressEscText : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string>, Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent;
        [DebuggerNonUserCode]
        internal SetPressEscText(Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent) {
            this.noToolbarToolTipGetContent = noToolbarToolTipGetContent;
        }
        public override Unit Invoke(Microsoft.FSharp.Core.FSharpFunc<FSharpList<Tuple<Lang, string>>, string> getStr) {
            ToolTipSurfaceStandard.getTextBlock(this.noToolbarToolTipGetContent, "pressEscTextBlock").text.OnNext(getStr.Invoke(Strings.pressesctoexit));
            return null;
        }
    }
    /// <summary>
    /// Lays out the shift tooltip from (window height, (window width, (post-shift size, (shift
    /// size, pre-shift size)))); from each size pair only Item1 is read. From left to right the
    /// layout is: 16 padding, pre-Shift text, 8 gap, a border with 8 padding each side around the
    /// Shift text, the post-Shift text, then 16 padding.
    /// </summary>
    [Serializable]
    internal sealed class LayoutShiftToolTip : Microsoft.FSharp.Core.FSharpFunc<Tuple<FSharpOption<double>, Tuple<FSharpOption<double>, Tuple<Tuple<double, double>, Tuple<Tuple<double, double>, Tuple<double, double>>>>>, Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> toolTipGetContainer;
        public Container toolTipContainer;
        [DebuggerNonUserCode]
        internal LayoutShiftToolTip(Microsoft.FSharp.Core.FSharpFunc<string, Container> toolTipGetContainer, Container toolTipContainer) {
            this.toolTipGetContainer = toolTipGetContainer;
            this.toolTipContainer = toolTipContainer;
        }
        public override Unit Invoke(Tuple<FSharpOption<double>, Tuple<FSharpOption<double>, Tuple<Tuple<double, double>, Tuple<Tuple<double, double>, Tuple<double, double>>>>> tupledArg) {
            FSharpOption<double> windowHeight = tupledArg.Item1;
            Tuple<FSharpOption<double>, Tuple<Tuple<double, double>, Tuple<Tuple<double, double>, Tuple<double, double>>>> sizes = tupledArg.Item2;
            // The tuple nesting alone decides which measured width is which, so reordering the
            // source tuple would swap widths without any error.
            double shiftWidth = sizes.Item2.Item2.Item1.Item1;
            double preShiftWidth = sizes.Item2.Item2.Item2.Item1;
            double postShiftWidth = sizes.Item2.Item1.Item1;
            FSharpOption<double> windowWidth = sizes.Item1;
            // Example: pre-Shift 100, Shift 40 and post-Shift 120 give shiftBorderLeft 124, border
            // width 56, Shift text left 132, post-Shift left 180 and a total width of 316.
            double shiftBorderLeft = 16.0 + preShiftWidth + 8.0;
            // Only the left margin is replaced; the other three margin values are read back from
            // the current value and kept.
            Tuple<double, double, double, double> shiftBorderMargin = toolTipGetContainer.Invoke("shiftBorder").margin.Value;
            toolTipGetContainer.Invoke("shiftBorder").margin.OnNext(new Tuple<double, double, double, double>(shiftBorderLeft, shiftBorderMargin.Item2, shiftBorderMargin.Item3, shiftBorderMargin.Item4));
            double shiftBorderWidth = 8.0 + shiftWidth + 8.0;
            toolTipGetContainer.Invoke("shiftBorder").width.OnNext(FSharpOption<double>.Some(shiftBorderWidth));
            Tuple<double, double, double, double> shiftTextMargin = toolTipGetContainer.Invoke("shiftTextBlock").margin.Value;
            // This is the border's left plus its 8-unit inner padding, which puts the Shift text
            // inside the border's padding.
            toolTipGetContainer.Invoke("shiftTextBlock").margin.OnNext(new Tuple<double, double, double, double>(16.0 + preShiftWidth + 8.0 + 8.0, shiftTextMargin.Item2, shiftTextMargin.Item3, shiftTextMargin.Item4));
            // The post-Shift text starts right after the border, with no extra gap.
            double postShiftLeft = shiftBorderLeft + shiftBorderWidth;
            Tuple<double, double, double, double> postShiftMargin = toolTipGetContainer.Invoke("postShiftTextBlock").margin.Value;
            toolTipGetContainer.Invoke("postShiftTextBlock").margin.OnNext(new Tuple<double, double, double, double>(postShiftLeft, postShiftMargin.Item2, postShiftMargin.Item3, postShiftMargin.Item4));
            toolTipGetContainer.Invoke("postShiftTextBlock").width.OnNext(FSharpOption<double>.Some(postShiftWidth));
            // Adds the 16-unit right padding.
            double toolTipWidth = postShiftLeft + postShiftWidth + 16.0;
            // Centres the tooltip. With a 1000 by 600 window, a width of 316 and a height of 80,
            // the margins are left 342 and top 260. The window sizes and the container height are
            // options read through Value and must be Some.
            toolTipContainer.margin.OnNext(new Tuple<double, double, double, double>((windowWidth.Value - toolTipWidth) / 2.0, (windowHeight.Value - toolTipContainer.height.Value.Value) / 2.0, 0.0, 0.0));
            toolTipContainer.width.OnNext(FSharpOption<double>.Some(toolTipWidth));
            // The border and the inner grid are kept at the same width as the container.
            toolTipGetContainer.Invoke("toolTipBorder").width.OnNext(FSharpOption<double>.Some(toolTipWidth));
            toolTipGetContainer.Invoke("toolTipInnerGrid").width.OnNext(FSharpOption<double>.Some(toolTipWidth));
            return null;
        }
    }
    /// <summary>
    /// Sizes the no-toolbar tooltip from a nested tuple. The first double and sizes.Item1 are not
    /// read, and from each size pair only Item1, the width, is used.
    /// </summary>
    [Serializable]
    internal sealed class LayoutNoToolbarToolTip : Microsoft.FSharp.Core.FSharpFunc<Tuple<double, Tuple<double, Tuple<Tuple<double, double>, Tuple<double, double>>>>, Unit> {
        public Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent;
        public Microsoft.FSharp.Core.FSharpFunc<string, Container> noToolbarToolTipGetContainer;
        public Container noToolbarToolTipContainer;
        [DebuggerNonUserCode]
        internal LayoutNoToolbarToolTip(Microsoft.FSharp.Core.FSharpFunc<string, Content> noToolbarToolTipGetContent, Microsoft.FSharp.Core.FSharpFunc<string, Container> noToolbarToolTipGetContainer, Container noToolbarToolTipContainer) {
            this.noToolbarToolTipGetContent = noToolbarToolTipGetContent;
            this.noToolbarToolTipGetContainer = noToolbarToolTipGetContainer;
            this.noToolbarToolTipContainer = noToolbarToolTipContainer;
        }
        public override Unit Invoke(Tuple<double, Tuple<double, Tuple<Tuple<double, double>, Tuple<double, double>>>> tupledArg) {
            Tuple<double, Tuple<Tuple<double, double>, Tuple<double, double>>> sizes = tupledArg.Item2;
            double brushModeTextWidth = sizes.Item2.Item1.Item1;
            double pressEscTextWidth = sizes.Item2.Item2.Item1;
            // Takes the wider of two spans: the brush-mode text with 16 padding each side, or the
            // Esc text with 28 each side. Example: 200 and 150 give max(232, 206) = 232.
            double width = Math.Max(16.0 + brushModeTextWidth + 16.0, 28.0 + pressEscTextWidth + 28.0);
            this.noToolbarToolTipContainer.width.OnNext(FSharpOption<double>.Some(width));
            // With a width of 232, the inner grid becomes 464 and the inner border 200, and both
            // text blocks are set to the full 232.
            this.noToolbarToolTipGetContainer.Invoke("toolTipInnerGrid").width.OnNext(FSharpOption<double>.Some(width * 2.0));
            this.noToolbarToolTipGetContainer.Invoke("toolTipInnerBorder").width.OnNext(FSharpOption<double>.Some(width - 32.0));
            this.noToolbarToolTipGetContainer.Invoke("brushModeTextBlock").width.OnNext(FSharpOption<double>.Some(width));
            this.noToolbarToolTipGetContainer.Invoke("pressEscTextBlock").width.OnNext(FSharpOption<double>.Some(width));
            return null;
        }
    }
    /// <summary>
    /// Fades the shift tooltip from opacity 1.0 to 0.0 with a 0.5-second TimeSpan.
    /// DispatchFadeOutToolTip posts it to window.dispatch.
    /// </summary>
    [Serializable]
    internal sealed class FadeOutToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Unit> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Container toolTipContainer;
        [DebuggerNonUserCode]
        internal FadeOutToolTip(Container toolTipContainer) {
            this.toolTipContainer = toolTipContainer;
        }
        public override Unit Invoke(Unit unitVar0) {
            this.toolTipContainer.animate.OnNext(FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Cons(new Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>(this.toolTipContainer, AnimationType.Opacity, Microsoft.FSharp.Core.FSharpOption<double>.Some(1.0), 0.0, null, TimeSpan.FromSeconds(0.5), AnimationEase.Linear), FSharpList<Tuple<Container, AnimationType, Microsoft.FSharp.Core.FSharpOption<double>, double, Microsoft.FSharp.Core.FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>.Empty));
            return null;
        }
    }
    /// <summary>
    /// Runs after the 7.5-second sleep. It acts only when currentToken still equals
    /// fadeOutAnimToken, that is, when fadeInAndOut was not called again after this timer was
    /// armed.
    /// </summary>
    [Serializable]
    internal sealed class DispatchFadeOutToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Window window;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Container toolTipContainer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<Guid> fadeOutAnimToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<bool> fadeInOutAnimInProgress;
        public Guid currentToken;
        [DebuggerNonUserCode]
        internal DispatchFadeOutToolTip(Window window, Container toolTipContainer, FSharpRef<Guid> fadeOutAnimToken, FSharpRef<bool> fadeInOutAnimInProgress, Guid currentToken) {
            this.window = window;
            this.toolTipContainer = toolTipContainer;
            this.fadeOutAnimToken = fadeOutAnimToken;
            this.fadeInOutAnimInProgress = fadeInOutAnimInProgress;
            this.currentToken = currentToken;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar0) {
            if (this.currentToken == this.fadeOutAnimToken.contents) {
                // The fade is posted, but the flag is cleared at once. A fadeInAndOut call made
                // before the posted fade runs therefore sees no cycle, resets opacity to 0 and
                // starts a new fade-in.
                this.window.dispatch.OnNext(new ToolTipSurfaceStandard.FadeOutToolTip(this.toolTipContainer));
                this.fadeInOutAnimInProgress.contents = false;
                return DefaultAsyncBuilder.Zero();
            }
            // A stale timer returns without touching the flag, which the newer timer still owns.
            return DefaultAsyncBuilder.Zero();
        }
    }
    /// <summary>
    /// Same sequencing as BindNoToolbarToolTipDelay: the sleep runs first, then the fade-out check.
    /// </summary>
    [Serializable]
    internal sealed class BindToolTipFadeDelay : Microsoft.FSharp.Core.FSharpFunc<Microsoft.FSharp.Control.AsyncActivation<Unit>, Microsoft.FSharp.Control.AsyncReturn> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Control.FSharpAsync<Unit> computation;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode]
        internal BindToolTipFadeDelay(Microsoft.FSharp.Control.FSharpAsync<Unit> computation, Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> binder) {
            this.computation = computation;
            this.binder = binder;
        }
        public override Microsoft.FSharp.Control.AsyncReturn Invoke(Microsoft.FSharp.Control.AsyncActivation<Unit> ctxt) {
            return Microsoft.FSharp.Control.AsyncPrimitives.Bind<Unit, Unit>(ctxt, this.computation, this.binder);
        }
    }
    /// <summary>
    /// Async body for one shift-tooltip fade-out timer: a 7500 ms sleep, then
    /// DispatchFadeOutToolTip carrying the token that fadeInAndOut captured.
    /// </summary>
    [Serializable]
    internal sealed class DelayFadeOutToolTip : Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Window window;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Container toolTipContainer;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<Guid> fadeOutAnimToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FSharpRef<bool> fadeInOutAnimInProgress;
        public Guid currentToken;
        [DebuggerNonUserCode]
        internal DelayFadeOutToolTip(Window window, Container toolTipContainer, FSharpRef<Guid> fadeOutAnimToken, FSharpRef<bool> fadeInOutAnimInProgress, Guid currentToken) {
            this.window = window;
            this.toolTipContainer = toolTipContainer;
            this.fadeOutAnimToken = fadeOutAnimToken;
            this.fadeInOutAnimInProgress = fadeInOutAnimInProgress;
            this.currentToken = currentToken;
        }
        public override Microsoft.FSharp.Control.FSharpAsync<Unit> Invoke(Unit unitVar) {
            Microsoft.FSharp.Control.FSharpAsync<Unit> sleep = Microsoft.FSharp.Control.FSharpAsync.Sleep(7500);
            Microsoft.FSharp.Core.FSharpFunc<Unit, Microsoft.FSharp.Control.FSharpAsync<Unit>> fadeOut = new ToolTipSurfaceStandard.DispatchFadeOutToolTip(this.window, this.toolTipContainer, this.fadeOutAnimToken, this.fadeInOutAnimInProgress, this.currentToken);
            // MakeAsync wraps the bind step, so nothing sleeps until fadeInAndOut starts it with
            // FSharpAsync.Start.
            return Microsoft.FSharp.Control.AsyncPrimitives.MakeAsync<Unit>(new ToolTipSurfaceStandard.BindToolTipFadeDelay(sleep, fadeOut));
        }
    }
}
