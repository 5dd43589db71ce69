using System;
using System.Collections;

using System.Reactive.Subjects;

using Microsoft.FSharp.Core;

public static partial class CrossPlatformUI {

    public abstract partial class Content : IEquatable<Content>, IStructuralEquatable {

        /// <summary>
        /// Layout settings sit in Item1 and the bitmap is a live value in Item2, so a subscriber
        /// receives the current bitmap at once and then every later change.
        /// </summary>
        public class Image : Content {

            internal readonly Container item1;
            internal readonly BehaviorSubject<BitmapImage> item2;

            public Container Item1 => item1;
            public BehaviorSubject<BitmapImage> Item2 => item2;

            /// <summary>
            /// The number given to the base constructor is this case's tag. The cases here pass
            /// distinct numbers, from 0 for Image to 7 for Ellipse, and a new or renumbered case
            /// must not reuse one.
            /// </summary>
            internal Image(Container item1, BehaviorSubject<BitmapImage> item2) : base(0) {
                this.item1 = item1;
                this.item2 = item2;
            }

        }

        /// <summary>
        /// Unlike the other cases with two fields, the text settings are a plain value rather than
        /// a subject, so Equals compares them with their own Equals.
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
        /// Grid, Canvas and StackPanel have the same shape: layout settings plus a live array of
        /// children. Equality compares the subject holding the array, not the children in it.
        /// </summary>
        public class Grid : Content {

            internal readonly Container item1;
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
        /// A single live child sits in Item2 and the border settings in Item3. Equals checks all
        /// three fields.
        /// </summary>
        public class Border : Content {

            internal readonly Container item1;
            internal readonly BehaviorSubject<Content> item2;
            internal readonly CrossPlatformUI.Border item3;

            public Container Item1 => item1;
            public BehaviorSubject<Content> Item2 => item2;
            public CrossPlatformUI.Border Item3 => item3;

            internal Border(Container item1, BehaviorSubject<Content> item2, CrossPlatformUI.Border item3) : base(5) {
                this.item1 = item1;
                this.item2 = item2;
                this.item3 = item3;
            }

        }

        /// <summary>
        /// Rectangle and Ellipse carry only layout settings, so equality between two of the same
        /// case depends on Item alone.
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
        /// Two items are equal only when they are the same case and every field matches. A null
        /// obj, or a pair of different cases, fails every type test and yields false. Subjects go
        /// through F# generic equality as objects, so what is compared is the subject itself, not
        /// the value it currently holds.
        /// </summary>
        public bool Equals(Content obj) {
            return this == null ? obj == null
            : (obj != null
                && this is Image tchk0 && obj is Image tchk1 ?
                tchk0.Item1.Equals(tchk1.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk0.Item2, tchk1.Item2)
                : (this is TextBlock tchk2 && obj is TextBlock tchk3 ?
                tchk2.Item1.Equals(tchk3.Item1)
                && tchk2.Item2.Equals(tchk3.Item2)
                : (this is Grid tchk4 && obj is Grid tchk5 ?
                tchk4.Item1.Equals(tchk5.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk4.Item2, tchk5.Item2)
                : (this is Canvas tchk6 && obj is Canvas tchk7 ?
                tchk6.Item1.Equals(tchk7.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk6.Item2, tchk7.Item2)
                : (this is StackPanel tchk8 && obj is StackPanel tchk9 ?
                tchk8.Item1.Equals(tchk9.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk8.Item2, tchk9.Item2) : (this is Border tchk10 && obj is Border tchk11 ?
                tchk10.Item1.Equals(tchk11.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk10.Item2, tchk11.Item2)
                && tchk10.Item3.Equals(tchk11.Item3) : (this is Rectangle tchk12 && obj is Rectangle tchk13 ?
                tchk12.Item.Equals(tchk13.Item)
                : (this is Ellipse tchk14 && obj is Ellipse tchk15 ?
                tchk14.Item.Equals(tchk15.Item)
                : (this is ContentShape tchk16 && obj is ContentShape tchk17 ?
                tchk16.Item.Equals(tchk17.Item)
                : (this is Window tchk18 && obj is Window tchk19 ?
                tchk18.Item1.Equals(tchk19.Item1)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk18.Item2, tchk19.Item2)
                && tchk18.Item3.Equals(tchk19.Item3)
                : (this is WPFElement tchk20 && obj is WPFElement tchk21 ?
                LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(tchk20.Item, tchk21.Item) : false))))))))))
                );
        }

        /// <summary>
        /// Sealed so every case shares the one case-by-case equality. Anything that is not a
        /// Content becomes null through the cast and compares false.
        /// </summary>
        public sealed override bool Equals(object obj) {
            return this.Equals(obj as Content);
        }

        /// <summary>
        /// Follows the same case-by-case rules as Equals(Content), but passes the comparer to every
        /// field so a caller decides how nested values, including the subjects, are compared. An
        /// obj that is not a Content fails every type test and yields false.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comparer) {
            return this == null ? obj == null
            : (obj != null
                && this is Image tchk0 && obj is Image tchk1 ?
                tchk0.Item1.Equals(tchk1.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk0.Item2, tchk1.Item2)
                : (this is TextBlock tchk2 && obj is TextBlock tchk3 ?
                tchk2.Item1.Equals(tchk3.Item1, comparer)
                && tchk2.Item2.Equals(tchk3.Item2, comparer)
                : (this is Grid tchk4 && obj is Grid tchk5 ?
                tchk4.Item1.Equals(tchk5.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk4.Item2, tchk5.Item2)
                : (this is Canvas tchk6 && obj is Canvas tchk7 ?
                tchk6.Item1.Equals(tchk7.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk6.Item2, tchk7.Item2)
                : (this is StackPanel tchk8 && obj is StackPanel tchk9 ?
                tchk8.Item1.Equals(tchk9.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk8.Item2, tchk9.Item2) : (this is Border tchk10 && obj is Border tchk11 ?
                tchk10.Item1.Equals(tchk11.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk10.Item2, tchk11.Item2)
                && tchk10.Item3.Equals(tchk11.Item3, comparer) : (this is Rectangle tchk12 && obj is Rectangle tchk13 ?
                tchk12.Item.Equals(tchk13.Item, comparer)
                : (this is Ellipse tchk14 && obj is Ellipse tchk15 ?
                tchk14.Item.Equals(tchk15.Item, comparer)
                : (this is ContentShape tchk16 && obj is ContentShape tchk17 ?
                tchk16.Item.Equals(tchk17.Item, comparer)
                : (this is Window tchk18 && obj is Window tchk19 ?
                tchk18.Item1.Equals(tchk19.Item1, comparer)
                && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk18.Item2, tchk19.Item2)
                && tchk18.Item3.Equals(tchk19.Item3, comparer)
                : (this is WPFElement tchk20 && obj is WPFElement tchk21 ?
                LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comparer, tchk20.Item, tchk21.Item) : false))))))))))
                );
        }

    }
}
