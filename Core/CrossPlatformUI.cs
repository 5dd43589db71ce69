/*
 * Holds static helpers for a tree of Content values and their Container records. Two accessors
 * test a Content value's case and pull out either its Container or its children subject, and a
 * point property reads a shared origin. Most of the rest are structural routines for Container,
 * Window, TextBlock and ReaderNode. The hashes fold each field into a running int in a fixed
 * order. The equality tests stop at the first differing field and hand the remaining checks to
 * ContainerFieldsEqual or ContainerFieldsStrictlyEqual. The comparisons return the first non-zero
 * field comparison. A last helper turns a two-character hex string into a byte.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

public static partial class CrossPlatformUI {
    /// <summary>
    /// Tests the Content case by case and returns the Container carried by that case, so callers
    /// can reach shared layout, input and visibility state without knowing which kind of content
    /// they hold. A null content throws NullReferenceException on the first IsImage test.
    /// </summary>
    public static Container getContentContainer(Content content) {
        // Each case cast is only reached after its matching Is test, so the casts cannot fail.
        if (content.IsImage) {
            return ((Content.Image)content).item1;
        }
        else if (content.IsTextBlock) {
            return ((Content.TextBlock)content).item1;
        }
        else if (content.IsEllipse) {
            // Ellipse exposes its Container as item, not item1 as the other cases do, so a new
            // case added here must use whichever field its type actually has.
            return ((Content.Ellipse)content).item;
        }
        else if (content.IsCanvas) {
            return ((Content.Canvas)content).item1;
        }
        else if (content.IsGrid) {
            return ((Content.Grid)content).item1;
        }
        else if (content.IsStackPanel) {
            return ((Content.StackPanel)content).item1;
        }
        else if (content.IsBorder) {
            return ((Content.Border)content).item1;
        }
        else if (content.IsWindow) {
            return ((Content.Window)content).item1;
        }
        else {
            // Any case not tested above lands here. Callers get a MatchFailureException, never a
            // null Container; the message arguments carry a source location only.
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\CrossPlatformUI\\CrossPlatformUI.fs", 307, 10);
        }
    }

    /// <summary>
    /// Returns the children subject for the three layout cases that have one: Grid, Canvas and
    /// StackPanel. The returned BehaviorSubject is the one held inside the Content, so pushing a
    /// new array into it changes that node's children for every subscriber.
    /// </summary>
    public static BehaviorSubject<Content[]> getContentChildren(Content content) {
        // Grid is tested first, but the order does not matter because a Content value matches only
        // one case.
        if (content.IsGrid) {
            return ((Content.Grid)content).item2;
        }
        else if (content.IsCanvas) {
            return ((Content.Canvas)content).item2;
        }
        else if (content.IsStackPanel) {
            return ((Content.StackPanel)content).item2;
        }
        else {
            // Non-layout cases such as Image, TextBlock, Ellipse, Border and Window reach this
            // throw, so callers must check the case before asking for children.
            throw new MatchFailureException("\\\\Mac\\Dropbox\\Projects\\Epic Pen Projects\\EpicPen\\CrossPlatformUI\\CrossPlatformUI.fs", 320, 10);
        }
    }

    /// <summary>
    /// Expression-bodied, so every read returns whatever Palette.ColorConstants.Origin holds at
    /// that moment rather than a value captured once.
    /// </summary>
    public static Point zeroPoint => Palette.ColorConstants.Origin;

    /// <summary>
    /// Builds a hash for a Window by mixing each of its subject fields in the order listed. The
    /// unitVar argument is not read. Only the subject objects are passed to the hasher; no
    /// subject's current value is read here.
    /// </summary>
    internal static int HashWindow(IEqualityComparer comp, Window @this, Unit unitVar) {
        // The seed is zero, so the first step reduces to the constant plus the first field's hash,
        // because (0 << 6) + (0 >> 2) is 0.
        int a = 0;
        // Each step computes constant + fieldHash + (a << 6) + (a >> 2). For a = 1 the shift part
        // is 64 + 0 = 64; for a = -8 it is -512 + -2 = -514, because >> on int keeps the sign. The
        // mix is not symmetric in field order, so moving a line changes every resulting hash.
        // Arithmetic wraps on overflow in C#'s default unchecked context rather than throwing.
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.ej) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<string>>(comp, @this.ei) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.eh) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.eg) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.ef) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.ee) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Tuple<int, int, int, int>>>(comp, @this.ed) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.ec) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.eb) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<FSharpFunc<Unit, Unit>>>(comp, @this.ea) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.dz) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.dy) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.dx) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<Rectangle>>>(comp, @this.dw) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dv) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.du) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dt) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.ds) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dr) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dq) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dp) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.dn) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.dm) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<TopMostMode>>(comp, @this.dl) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.dk) + ((a << 6) + (a >> 2))));
        // The result is the value after the last field (dk) has been mixed in.
        return a;
    }

    /// <summary>
    /// Hashes a TextBlock with the same mixing step over its nine subjects, starting from
    /// expectedSizeSubject and ending with textSubject. Every field is passed through comp, so a
    /// caller's comparer decides how each subject hashes.
    /// </summary>
    internal static int HashTextBlock(IEqualityComparer comp, TextBlock @this, Unit unitVar) {
        int a = 0;
        // Starting from a = 0, this first line yields the constant plus the hash of
        // expectedSizeSubject.
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Tuple<double, double>>>(comp, @this.expectedSizeSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<double>>>(comp, @this.maxWidthSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.wordWrapSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<TextAlignment>>(comp, @this.textAlignmentSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Color>>(comp, @this.colorSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.fontSizeSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FontWeight>>(comp, @this.fontWeightSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<string>>(comp, @this.fontFamilySubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<string>>(comp, @this.textSubject) + ((a << 6) + (a >> 2))));
        return a;
    }

    /// <summary>
    /// Hashes a Container by folding its fields in order, from getNativeContainerState down to
    /// nameState, with the same shift-and-add step used for Window and TextBlock.
    /// </summary>
    internal static int HashContainer(IEqualityComparer comp, Container @this, Unit unitVar) {
        int a = 0;
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpFunc<Unit, FSharpOption<object>>>>(comp, @this.getNativeContainerState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<FSharpList<Tuple<Container, AnimationType, FSharpOption<double>, double, FSharpOption<TimeSpan>, TimeSpan, AnimationEase>>>>(comp, @this.animateSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<Unit>>(comp, @this.loadedSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.stylusLeaveSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.stylusEnterSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.stylusUpSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.stylusDownSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<double>>(comp, @this.mouseWheelSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseMoveSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseUpSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseDownSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseLeaveSubject) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseEnterSubject) + ((a << 6) + (a >> 2))));
        // tagText is a plain string, so it is hashed through comp directly, not through a subject.
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, @this.tagText) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>>>>(comp, @this.tooltipState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.hitTestVisibleState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.clipToBoundsState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.visibleState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<Cursor>>>(comp, @this.cursorState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.contentScaleFactorState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.actualHeightState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.actualWidthState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<double>>(comp, @this.opacityState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<Color>>>(comp, @this.backgroundState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Tuple<double, double, double, double>>>(comp, @this.marginPrivateState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<Tuple<double, double, double, double>>>(comp, @this.marginState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<VerticalAlignment>>(comp, @this.verticalAlignmentState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<HorizontalAlignment>>(comp, @this.horizontalAlignmentState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<double>>>(comp, @this.heightState) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<double>>>(comp, @this.widthState) + ((a << 6) + (a >> 2))));
        // borderState is a bool, so it is folded in directly as 1 or 0 and does not pass through
        // comp. Two containers that differ only in this flag hash differently.
        a = (-1640531527 + ((@this.borderState ? 1 : 0) + ((a << 6) + (a >> 2))));
        a = (-1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<BehaviorSubject<FSharpOption<string>>>(comp, @this.nameState) + ((a << 6) + (a >> 2))));
        return a;
    }

    /// <summary>
    /// Compares fields one at a time and returns false at the first mismatch, so the cheapest or
    /// most likely differing fields come first. Once these eight fields match, the result is
    /// whatever ContainerFieldsEqual returns.
    /// </summary>
    internal static bool ContainersEqual(Container @this, Container that, IEqualityComparer comp, Unit unitVar) {
        // Every subject and the tooltip are compared through the caller's comp. A false from any
        // test returns at once, so later fields are never examined.
        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<bool>>(comp, @this.hitTestVisibleState, that.hitTestVisibleState)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>>>>(comp, @this.tooltipState, that.tooltipState)) {
                // Static string.Equals compares ordinally and treats two nulls as equal, so null
                // tagText on both sides passes this check.
                if (string.Equals(@this.tagText, that.tagText)) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseEnterSubject, that.mouseEnterSubject)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseLeaveSubject, that.mouseLeaveSubject)) {
                            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseDownSubject, that.mouseDownSubject)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseUpSubject, that.mouseUpSubject)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Subject<MouseArgs>>(comp, @this.mouseMoveSubject, that.mouseMoveSubject)) {
                                        // Reached only when all eight fields above match. The Unit
                                        // argument is passed as null because the callee takes no
                                        // data through it.
                                        return ContainerFieldsEqual(@this, that, comp, null);
                                    }
                                    else {
                                        return false;
                                    }
                                }
                                else {
                                    return false;
                                }
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Uses the ER equality form, under which NaN counts as equal to itself, so the relation stays
    /// reflexive. It checks nine fields here and then returns what ContainerFieldsStrictlyEqual returns.
    /// </summary>
    internal static bool ContainersStrictlyEqual(Container @this, Container that, Unit unitVar) {
        // Unlike ContainersEqual, this takes no comparer. It also starts from cursorState,
        // visibleState and clipToBoundsState before reaching the fields the two methods share.
        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<FSharpOption<Cursor>>>(@this.cursorState, that.cursorState)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<bool>>(@this.visibleState, that.visibleState)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<bool>>(@this.clipToBoundsState, that.clipToBoundsState)) {
                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<bool>>(@this.hitTestVisibleState, that.hitTestVisibleState)) {
                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<BehaviorSubject<FSharpOption<Tuple<IObservable<Tuple<string, FSharpOption<string>>>, Content>>>>(@this.tooltipState, that.tooltipState)) {
                            // Same ordinal, null-tolerant string test as in ContainersEqual.
                            if (string.Equals(@this.tagText, that.tagText)) {
                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Subject<MouseArgs>>(@this.mouseEnterSubject, that.mouseEnterSubject)) {
                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Subject<MouseArgs>>(@this.mouseLeaveSubject, that.mouseLeaveSubject)) {
                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Subject<MouseArgs>>(@this.mouseDownSubject, that.mouseDownSubject)) {
                                            // Runs only after the nine checks above succeed; its
                                            // result becomes the answer.
                                            return ContainerFieldsStrictlyEqual(@this, that, null);
                                        }
                                        else {
                                            return false;
                                        }
                                    }
                                    else {
                                        return false;
                                    }
                                }
                                else {
                                    return false;
                                }
                            }
                            else {
                                return false;
                            }
                        }
                        else {
                            return false;
                        }
                    }
                    else {
                        return false;
                    }
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Orders two ReaderNodes lexicographically. The keys are childNodes, then propertyMap, then
    /// nodeName, then nodeTypeName, then skipLevel, and the first non-zero comparison is returned
    /// as is. The unitVar argument is not read.
    /// </summary>
    internal static int CompareReaderNodes(ReaderNode @this, ReaderNode other, Unit unitVar) {
        int a;
        // The default generic comparer is used for the child and property comparisons.
        // CompareReaderNodesWith is the variant that takes its comparer from the caller.
        IComparer comparer = LanguagePrimitives.GenericComparer;
        // Child nodes decide first. Two nodes whose children differ are ordered by them even if
        // their names would order them the other way.
        a = @this.childNodes.CompareTo(other.childNodes, comparer);
        // The separate < 0 and > 0 branches both return a unchanged. Only an exact 0 moves on to
        // the next key.
        if (a < 0) {
            return a;
        }
        else if (a > 0) {
            return a;
        }
        else {
            // Property maps are compared only when the children compare equal.
            int b = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, string>>(LanguagePrimitives.GenericComparer, @this.propertyMap, other.propertyMap);
            if (b < 0) {
                return b;
            }
            else if (b > 0) {
                return b;
            }
            else {
                int c;
                {
                    // Names compare ordinally by UTF-16 code unit, so case matters. For "Grid"
                    // against "grid", 'G' (71) is below 'g' (103) and the result is negative.
                    // CompareOrdinal orders null before any non-null string.
                    c = String.CompareOrdinal(@this.nodeName, other.nodeName);
                }
                if (c < 0) {
                    return c;
                }
                else if (c > 0) {
                    return c;
                }
                else {
                    int d;
                    {
                        // Type names use the same ordinal rule and are only consulted when
                        // nodeName ties.
                        d = String.CompareOrdinal(@this.nodeTypeName, other.nodeTypeName);
                    }
                    if (d < 0) {
                        return d;
                    }
                    else if (d > 0) {
                        return d;
                    }
                    else {
                        // The last key maps to exactly -1, 0 or 1 without subtracting. For
                        // skipLevel 3 against 5 this returns -1, and equal levels make the two
                        // nodes compare equal overall.
                        return @this.skipLevel < other.skipLevel ? -1 : (@this.skipLevel > other.skipLevel ? 1 : 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same key order as CompareReaderNodes, but comp is passed to both the childNodes and
    /// propertyMap comparisons. Callers can therefore change how nested values order.
    /// </summary>
    internal static int CompareReaderNodesWith(IComparer comp, ReaderNode @this, ReaderNode other, Unit unitVar) {
        int a;
        a = @this.childNodes.CompareTo(other.childNodes, comp);
        if (a < 0) {
            return a;
        }
        else if (a > 0) {
            return a;
        }
        else {
            int b = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<FSharpMap<string, string>>(comp, @this.propertyMap, other.propertyMap);
            if (b < 0) {
                return b;
            }
            else if (b > 0) {
                return b;
            }
            else {
                int c;
                {
                    // The name keys ignore comp and always compare ordinally, so two comparers
                    // that differ only for strings give the same result here.
                    c = String.CompareOrdinal(@this.nodeName, other.nodeName);
                }
                if (c < 0) {
                    return c;
                }
                else if (c > 0) {
                    return c;
                }
                else {
                    int d;
                    {
                        d = String.CompareOrdinal(@this.nodeTypeName, other.nodeTypeName);
                    }
                    if (d < 0) {
                        return d;
                    }
                    else if (d > 0) {
                        return d;
                    }
                    else {
                        return @this.skipLevel < other.skipLevel ? -1 : (@this.skipLevel > other.skipLevel ? 1 : 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads exactly the first two characters as hex digits; the first becomes the high four bits
    /// and the second the low four. For "A7", 10 &lt;&lt; 4 is 160, plus 7 gives 167. Characters
    /// after index 1 are ignored. A string shorter than two characters throws
    /// IndexOutOfRangeException, and a non-hex digit makes Convert.ToByte throw FormatException.
    /// Upper and lower case digits both parse, and the largest input "FF" gives 240 + 15 = 255,
    /// which still fits in a byte.
    /// </summary>
    internal static byte ParseHexByte(string str) {
        return ((byte)((byte)(Convert.ToByte(str[0].ToString(), 16) << 4) + Convert.ToByte(str[1].ToString(), 16)));
    }
}
