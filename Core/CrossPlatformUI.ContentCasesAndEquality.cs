/*
 * Defines the cases of the Content union, a tree of UI nodes in which each case is a nested
 * subclass holding a Container plus its own data, and gives Content structural equality. Each case
 * constructor passes a fixed integer tag to the base constructor, running from 0 for Image to 7
 * for Ellipse. Images and child nodes that can change over time are held in BehaviorSubject
 * instances, so a node's references stay fixed while its subjects push new values. The three
 * Equals overloads walk the same chain of case tests: two values are equal only when both are the
 * same case and each compared field matches.
 */
using System;
using System.Collections;

using System.Reactive.Subjects;

using Microsoft.FSharp.Core;

public static partial class CrossPlatformUI {

    public abstract partial class Content : IEquatable<Content>, IStructuralEquatable {

        /// <summary>
        /// Image case, a container plus a subject carrying the current BitmapImage. Equals compares
        /// the subject object itself, not the bitmap it currently holds.
        /// </summary>
        public class Image : Content {

            /// <summary>
            /// These fields are readonly and set only by the internal constructor, so a case keeps
            /// the same Container and subject for its whole life; only the value inside the subject
            /// changes.
            /// </summary>
            internal readonly Container item1;
            internal readonly BehaviorSubject<BitmapImage> item2;

            public Container Item1 => item1;
            public BehaviorSubject<BitmapImage> Item2 => item2;

            /// <summary>
            /// Tag 0 handed to the Content base marks the Image case. The constructor is internal,
            /// so cases are built only inside this assembly.
            /// </summary>
            internal Image(Container item1, BehaviorSubject<BitmapImage> item2) : base(0) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        /// <summary>
        /// TextBlock case pairs a Container with a value of the outer CrossPlatformUI.TextBlock
        /// type, not this nested case of the same name, and Equals compares that value through its
        /// own Equals.
        /// </summary>
        public class TextBlock : Content {

            internal readonly Container item1;
            internal readonly CrossPlatformUI.TextBlock item2;

            public Container Item1 => item1;
            public CrossPlatformUI.TextBlock Item2 => item2;

            internal TextBlock(Container item1, CrossPlatformUI.TextBlock item2) : base(1) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        /// <summary>
        /// Grid, Canvas and StackPanel share one shape, a Container and a subject whose current
        /// value is the array of child nodes. They differ only by tag (2, 3, 4), and Equals never
        /// treats a Grid as equal to a Canvas that has the same fields.
        /// </summary>
        public class Grid : Content {

            internal readonly Container item1;
            /// <summary>
            /// Replacing the children means pushing a new array through this subject while the
            /// field keeps the same subject instance, so the Grid's equality to other nodes stays
            /// as it was across such pushes.
            /// </summary>
            internal readonly BehaviorSubject<Content[]> item2;

            public Container Item1 => item1;
            public BehaviorSubject<Content[]> Item2 => item2;

            internal Grid(Container item1, BehaviorSubject<Content[]> item2) : base(2) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        public class Canvas : Content {

            internal readonly Container item1;
            internal readonly BehaviorSubject<Content[]> item2;

            public Container Item1 => item1;
            public BehaviorSubject<Content[]> Item2 => item2;

            internal Canvas(Container item1, BehaviorSubject<Content[]> item2) : base(3) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        public class StackPanel : Content {

            internal readonly Container item1;
            internal readonly BehaviorSubject<Content[]> item2;

            public Container Item1 => item1;
            public BehaviorSubject<Content[]> Item2 => item2;

            internal StackPanel(Container item1, BehaviorSubject<Content[]> item2) : base(4) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        /// <summary>
        /// Border case holds a single child through a subject, plus a value of the outer
        /// CrossPlatformUI.Border type. All three fields take part in Equals.
        /// </summary>
        public class Border : Content {

            internal readonly Container item1;
            internal readonly BehaviorSubject<Content> item2;
            internal readonly CrossPlatformUI.Border item3;

            public Container Item1 => item1;
            public BehaviorSubject<Content> Item2 => item2;
            public CrossPlatformUI.Border Item3 => item3;

            /// <summary>
            /// Tag 5; item3 is the outer Border type, distinct from this nested case that shares
            /// its name.
            /// </summary>
            internal Border(Container item1, BehaviorSubject<Content> item2, CrossPlatformUI.Border item3) : base(5) {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

        }

        /// <summary>
        /// Rectangle and Ellipse carry only a Container, so two shapes of the same case are equal
        /// exactly when their Containers are equal.
        /// </summary>
        public class Rectangle : Content {

            internal readonly Container item;

            public Container Item => item;

            internal Rectangle(Container item) : base(6) {
                this.item = item;
            }

        }

        public class Ellipse : Content {

            internal readonly Container item;

            public Container Item => item;

            internal Ellipse(Container item) : base(7) {
                this.item = item;
            }

        }

        /// <summary>
        /// Each condition parses as (obj != null &amp;&amp; this is X &amp;&amp; obj is X) because
        /// &amp;&amp; binds tighter than ?:, so a null obj fails the first test, fails every later
        /// one too, and ends at false. Cases are tried in tag order, then ContentShape, Window and
        /// WPFElement. Subject fields go through F# generic equality, and the remaining fields use
        /// their own Equals. Example: comparing a Grid with a Canvas fails the Grid test because
        /// obj is no Grid, fails the Canvas test because this is no Canvas, and fails every other
        /// test, so the result is false.
        /// </summary>
        public bool Equals(Content obj) {
            return this == null ? obj == null
            : (obj != null
                && this is Image thisImage && obj is Image otherImage ?
                thisImage.Item1.Equals(otherImage.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisImage.Item2, otherImage.Item2)
                : (this is TextBlock thisTextBlock && obj is TextBlock otherTextBlock ?
                thisTextBlock.Item1.Equals(otherTextBlock.Item1)
                && thisTextBlock.Item2.Equals(otherTextBlock.Item2)
                : (this is Grid thisGrid && obj is Grid otherGrid ?
                thisGrid.Item1.Equals(otherGrid.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisGrid.Item2, otherGrid.Item2)
                : (this is Canvas thisCanvas && obj is Canvas otherCanvas ?
                thisCanvas.Item1.Equals(otherCanvas.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisCanvas.Item2, otherCanvas.Item2)
                : (this is StackPanel thisStackPanel && obj is StackPanel otherStackPanel ?
                thisStackPanel.Item1.Equals(otherStackPanel.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisStackPanel.Item2, otherStackPanel.Item2) : (this is Border thisBorder && obj is Border otherBorder ?
                thisBorder.Item1.Equals(otherBorder.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisBorder.Item2, otherBorder.Item2)
                && thisBorder.Item3.Equals(otherBorder.Item3) : (this is Rectangle thisRectangle && obj is Rectangle otherRectangle ?
                thisRectangle.Item.Equals(otherRectangle.Item)
                : (this is Ellipse thisEllipse && obj is Ellipse otherEllipse ?
                thisEllipse.Item.Equals(otherEllipse.Item)
                : (this is ContentShape thisContentShape && obj is ContentShape otherContentShape ?
                thisContentShape.Item.Equals(otherContentShape.Item)
                : (this is Window thisWindow && obj is Window otherWindow ?
                thisWindow.Item1.Equals(otherWindow.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisWindow.Item2, otherWindow.Item2)
                && thisWindow.Item3.Equals(otherWindow.Item3)
                : (this is WPFElement thisWPFElement && obj is WPFElement otherWPFElement ?
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(thisWPFElement.Item, otherWPFElement.Item) : false))))))))))
                );
        }

        /// <summary>
        /// The as cast turns any argument that is not a Content, null included, into null, which
        /// the typed Equals answers with false. Sealing the override keeps the cases from replacing
        /// it.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return this.Equals(obj as Content);
        }

        /// <summary>
        /// IStructuralEquatable form with the same case chain as Equals(Content). Here obj stays an
        /// object and is matched by pattern. The comparer is passed down to every nested Equals and
        /// to GenericEqualityWithComparerIntrinsic, so the caller's comparer, not default equality,
        /// decides how the fields compare.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comparer) {
            return this == null ? obj == null
            : (obj != null
                && this is Image thisImage && obj is Image otherImage ?
                thisImage.Item1.Equals(otherImage.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisImage.Item2, otherImage.Item2)
                : (this is TextBlock thisTextBlock && obj is TextBlock otherTextBlock ?
                thisTextBlock.Item1.Equals(otherTextBlock.Item1, comparer)
                && thisTextBlock.Item2.Equals(otherTextBlock.Item2, comparer)
                : (this is Grid thisGrid && obj is Grid otherGrid ?
                thisGrid.Item1.Equals(otherGrid.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisGrid.Item2, otherGrid.Item2)
                : (this is Canvas thisCanvas && obj is Canvas otherCanvas ?
                thisCanvas.Item1.Equals(otherCanvas.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisCanvas.Item2, otherCanvas.Item2)
                : (this is StackPanel thisStackPanel && obj is StackPanel otherStackPanel ?
                thisStackPanel.Item1.Equals(otherStackPanel.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisStackPanel.Item2, otherStackPanel.Item2) : (this is Border thisBorder && obj is Border otherBorder ?
                thisBorder.Item1.Equals(otherBorder.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisBorder.Item2, otherBorder.Item2)
                && thisBorder.Item3.Equals(otherBorder.Item3, comparer) : (this is Rectangle thisRectangle && obj is Rectangle otherRectangle ?
                thisRectangle.Item.Equals(otherRectangle.Item, comparer)
                : (this is Ellipse thisEllipse && obj is Ellipse otherEllipse ?
                thisEllipse.Item.Equals(otherEllipse.Item, comparer)
                : (this is ContentShape thisContentShape && obj is ContentShape otherContentShape ?
                thisContentShape.Item.Equals(otherContentShape.Item, comparer)
                : (this is Window thisWindow && obj is Window otherWindow ?
                thisWindow.Item1.Equals(otherWindow.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisWindow.Item2, otherWindow.Item2)
                && thisWindow.Item3.Equals(otherWindow.Item3, comparer)
                : (this is WPFElement thisWPFElement && obj is WPFElement otherWPFElement ?
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, thisWPFElement.Item, otherWPFElement.Item) : false))))))))))
                );
        }

    }
}
