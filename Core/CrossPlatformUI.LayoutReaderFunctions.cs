/*
 * Provides the small F# function objects that a layout reader uses. They pair named content
 * elements with their names, look elements up by name in an FSharpMap, convert reader nodes to
 * content, and turn attribute strings into doubles, bools, cursors, font weights, alignments,
 * thicknesses and colours. Each helper is an FSharpFunc subclass whose Invoke does one conversion,
 * so an instance can be handed to F# library functions such as OptionModule.Map. GetNamedChildren
 * builds a PairWith object for each element and maps it over that element's optional name.
 * ColorParser drives PairChunkEnumerable, a hand-written sequence state machine, to split hex text
 * into two-character pieces before building a Color.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

public static partial class CrossPlatformUI
{
    #region ReaderNode

    public sealed partial class ReaderNode : IEquatable<ReaderNode>, IStructuralEquatable, IComparable<ReaderNode>, IComparable, IStructuralComparable
    {
        /// <summary>
        /// Delegates to the typed Equals(ReaderNode) overload. A null argument, or any object that
        /// is not a ReaderNode, yields false without calling it.
        /// </summary>
        public override bool Equals(Object obj)
        {
            var item = obj as ReaderNode;
            if (item != null)
            {
                return this.Equals(item);
            } else
            {
                return false;
            }
        }
    }
    #endregion

    #region Content Extensions

    [Serializable]
    internal sealed partial class UnitToOptionalObject : FSharpFunc<Unit, FSharpOption<Object>>
    {
        internal UnitToOptionalObject()
        {
        }
    }

    /// <summary>
    /// Captures one Image element so that, when mapped over the element's optional name, it
    /// produces the (name, element) pair. The other PairWith classes below follow the same pattern
    /// for their own element kinds.
    /// </summary>
    [Serializable]
    internal sealed class PairWithImage : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithImage(Content content)
        {
            this.content = content;
        }

        /// <summary>
        /// The name supplied by OptionModule.Map becomes Item1 and the captured element becomes
        /// Item2, so "logo" gives ("logo", image).
        /// </summary>
        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for TextBlock elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithTextBlock : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithTextBlock(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for Grid elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithGrid : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithGrid(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for Canvas elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithCanvas : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithCanvas(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for StackPanel elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithStackPanel : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithStackPanel(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for Border elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithBorder : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithBorder(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for Rectangle and Ellipse elements
    /// through their own classes.
    /// </summary>
    [Serializable]
    internal sealed class PairWithRectangle : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithRectangle(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    [Serializable]
    internal sealed class PairWithEllipse : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithEllipse(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    /// <summary>
    /// Same shape as PairWithImage; GetNamedChildren uses it for Window elements.
    /// </summary>
    [Serializable]
    internal sealed class PairWithWindow : FSharpFunc<string, Tuple<string, Content>>
    {
        public Content content;

        internal PairWithWindow(Content content)
        {
            this.content = content;
        }

        public override Tuple<string, Content> Invoke(string name)
        {
            return new Tuple<string, Content>(name, content);
        }
    }

    // Pairs an element with its name, if it has one
    [Serializable]
    internal sealed class GetNamedChildren : FSharpFunc<Content, FSharpOption<Tuple<string, Content>>>
    {
        internal GetNamedChildren()
        {
        }

        /// <summary>
        /// Casts to the case class that matches the tag, reads that case's name option and maps it
        /// through a PairWith object. An unnamed element gives None and a named one gives
        /// Some((name, element)), so a TextBlock named "title" gives Some(("title", textBlock)).
        /// The tag alone decides the cast, so the tag and the runtime type must agree.
        /// </summary>
        public override FSharpOption<Tuple<string, Content>> Invoke(Content content)
        {
            switch (content.Tag)
            {
                case Content.Tags.Image:
                    var image = (Content.Image)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithImage(content), image.item1.name.Value);
                case Content.Tags.TextBlock:
                    var textBlock = (Content.TextBlock)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithTextBlock(content), textBlock.item1.name.Value);
                case Content.Tags.Grid:
                    var grid = (Content.Grid)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithGrid(content), grid.item1.name.Value);
                case Content.Tags.Canvas:
                    var canvas = (Content.Canvas)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithCanvas(content), canvas.item1.name.Value);
                case Content.Tags.StackPanel:
                    var stackPanel = (Content.StackPanel)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithStackPanel(content), stackPanel.item1.name.Value);
                case Content.Tags.Border:
                    var border = (Content.Border)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithBorder(content), border.item1.name.Value);
                case Content.Tags.Rectangle:
                    var rectangle = (Content.Rectangle)content;
                    // Rectangle and Ellipse read their name from the field item rather than item1,
                    // unlike the other cases.
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithRectangle(content), rectangle.item.name.Value);
                case Content.Tags.Ellipse:
                    var ellipse = (Content.Ellipse)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithEllipse(content), ellipse.item.name.Value);
                case Content.Tags.Window:
                    var window = (Content.Window)content;
                    return OptionModule.Map<string, Tuple<string, Content>>(new PairWithWindow(content), window.item1.name.Value);
            }

            // A tag other than the nine listed above ends here and throws MatchFailureException,
            // so callers must pass only those kinds.
            throw new MatchFailureException("\\\\host.example\\Dropbox\\Projects\\MelriTra Projects\\MelriTra\\CrossPlatformUI\\CrossPlatformUI.fs", 624, 18);
        }
    }

    /// <summary>
    /// Resolves an element name to its Content through the captured map.
    /// </summary>
    [Serializable]
    internal sealed class ContentLookup : FSharpFunc<string, Content>
    {
        public FSharpMap<string, Content> nameMap;

        internal ContentLookup(FSharpMap<string, Content> nameMap)
        {
            this.nameMap = nameMap;
        }

        public override Content Invoke(string str)
        {
            // FSharpMap's indexer throws KeyNotFoundException for an unknown name, so callers must
            // ask only for names that were put into the map.
            return nameMap[str];
        }
    }

    [Serializable]
    internal sealed class ContainerLookup : FSharpFunc<string, Container>
    {
        public FSharpMap<string, Content> nameMap;

        internal ContainerLookup(FSharpMap<string, Content> nameMap)
        {
            this.nameMap = nameMap;
        }

        /// <summary>
        /// Looks the name up first, with the same KeyNotFoundException on a missing key, then hands
        /// the element to getContentContainer.
        /// </summary>
        public override Container Invoke(string str)
        {
            return getContentContainer(nameMap[str]);
        }
    }

    [Serializable]
    internal sealed class ChildrenSubjectLookup : FSharpFunc<string, BehaviorSubject<Content[]>>
    {
        public FSharpMap<string, Content> nameMap;

        internal ChildrenSubjectLookup(FSharpMap<string, Content> nameMap)
        {
            this.nameMap = nameMap;
        }

        /// <summary>
        /// Returns whatever getContentChildren gives for the named element. A BehaviorSubject
        /// replays its latest array to each new subscriber.
        /// </summary>
        public override BehaviorSubject<Content[]> Invoke(string str)
        {
            return getContentChildren(nameMap[str]);
        }
    }

    #endregion

    #region Content Readers and Writers

    [Serializable]
    internal sealed class NodeToContentConverter : FSharpFunc<ReaderNode, FSharpOption<Content>>
    {
        internal NodeToContentConverter()
        {
        }

        /// <summary>
        /// Adapts BuildContent to an FSharpFunc so it can be passed where a ReaderNode-to-option
        /// function is expected. The result is exactly what BuildContent returns.
        /// </summary>
        public override FSharpOption<Content> Invoke(ReaderNode node)
        {
            return BuildContent(node);
        }
    }

    #endregion Content Readers and Writers

    #region Helper Functions

    // Reads a string and converts it to a double if possible
    [Serializable]
    internal sealed class DoubleParser : FSharpFunc<string, FSharpOption<double>>
    {
        internal DoubleParser()
        {
        }

        public override FSharpOption<double> Invoke(string str)
        {
            double result;

            // double.TryParse without a culture argument uses the current culture, unlike
            // ParseThickness, which parses with the invariant culture. Null or unparsable text
            // gives false and so None.
            if (double.TryParse(str, out result))
                return FSharpOption<double>.Some(result);
            else
                return null;
        }
    }

    // Reads a string and converts it to a bool if possible
    [Serializable]
    internal sealed class OptionalBoolParser : FSharpFunc<string, FSharpOption<bool>>
    {
        internal OptionalBoolParser()
        {
        }

        public override FSharpOption<bool> Invoke(string str)
        {
            bool result;

            // bool.TryParse accepts "true" and "false" in any letter case, with surrounding white
            // space. Anything else, including null, gives None.
            if (bool.TryParse(str, out result))
                return FSharpOption<bool>.Some(result);
            else
                return null;
        }
    }

    // Read a string of the form "Visible"
    [Serializable]
    internal sealed class IsVisibleName : FSharpFunc<string, bool>
    {
        internal IsVisibleName()
        {
        }

        public override bool Invoke(string str)
        {
            // string.Equals compares ordinally and case-sensitively, so "visible", " Visible" and
            // null all give false.
            return string.Equals(str, "Visible");
        }
    }

    // Read a Cursor a string of the form "Hand"
    [Serializable]
    internal sealed class CursorParser : FSharpFunc<string, Cursor>
    {
        internal CursorParser()
        {
        }

        public override Cursor Invoke(string str)
        {
            // Only the exact text "Hand" selects the hand cursor. Every other value, including
            // null and other cursor names, becomes NoCursor.
            if (string.Equals(str, "Hand"))
            {
                return Cursor.Hand;
            }
            else
            {
                return Cursor.NoCursor;
            }
        }
    }

    // Read FontWeight
    [Serializable]
    internal sealed class FontWeightParser : FSharpFunc<string, FontWeight>
    {
        internal FontWeightParser()
        {
        }

        public override FontWeight Invoke(string str)
        {
            // Matches are exact and case-sensitive, so "bold" or an unknown weight falls through
            // to Regular.
            if (string.Equals(str, "Bold"))
            {
                return FontWeight.Bold;
            }
            else if (string.Equals(str, "SemiBold"))
            {
                return FontWeight.SemiBold;
            }
            else
            {
                return FontWeight.Regular;
            }
        }
    }

    // Read a string of the form "Wrap"
    [Serializable]
    internal sealed class FlagParser : FSharpFunc<string, bool>
    {
        internal FlagParser()
        {
        }

        public override bool Invoke(string str)
        {
            // Only the exact text "Wrap" gives true; anything else, such as "NoWrap", gives false.
            return string.Equals(str, "Wrap");
        }
    }

    // Splits a string into up to four two-character pieces
    [Serializable]
    internal sealed class PairChunkEnumerable : GeneratedSequenceBase<string>
    {
        /// <summary>
        /// The text being split, kept so that GetFreshEnumerator can restart from its beginning.
        /// </summary>
        public string SourceText;
        /// <summary>
        /// Enumerates the chunk indexes 0 to 3. It is null before the first GenerateNext and again
        /// after completion or Close.
        /// </summary>
        public IEnumerator<int> IndexEnumerator;
        /// <summary>
        /// 0 means not started, 1 means the index enumerator exists, 2 means a chunk was just
        /// produced and iteration can resume, and 3 means finished.
        /// </summary>
        public int State;
        /// <summary>
        /// The chunk produced last, exposed through LastGenerated and cleared once the sequence
        /// ends.
        /// </summary>
        public string CurrentChunk;

        public PairChunkEnumerable(string sourceText, IEnumerator<int> indexEnumerator, int state, string currentChunk)
        {
            this.SourceText = sourceText;
            this.IndexEnumerator = indexEnumerator;
            this.State = state;
            this.CurrentChunk = currentChunk;
        }

        /// <summary>
        /// Each call moves to the next index i whose start i*2 lies inside SourceText and returns 1
        /// with that two-character chunk, or returns 0 once the indexes run out. For "112233",
        /// indexes 0, 1 and 2 yield "11", "22" and "33", index 3 fails 6 &lt; 6, and the sequence
        /// ends with three chunks. Text longer than eight characters still gives at most four
        /// chunks.
        /// </summary>
        public override int GenerateNext(ref IEnumerable<string> next)
        {
            // Once finished, further calls keep reporting the end.
            if (State == 3)
            {
                CurrentChunk = null;
                return 0;
            }

            var resume = State == 2;
            if (State == 0)
            {
                // Builds the index list on the first call, so State 1 is only a short step before
                // resuming.
                IndexEnumerator = Enumerable.Range(0, 4).ToList().GetEnumerator();
                State = 1;
                resume = true;
            }

            if (resume)
            {
                while (IndexEnumerator.MoveNext())
                {
                    int i = IndexEnumerator.Current;
                    // Only the start of a chunk is checked against the length. An odd length such
                    // as "12345" therefore reaches Substring(4, 2) at index 2 and throws
                    // ArgumentOutOfRangeException, which ColorParser catches.
                    if ((i * 2) < SourceText.Length)
                    {
                        State = 2;
                        CurrentChunk = SourceText.Substring(i * 2, 2);
                        return 1;
                    }
                }
            }

            // Reached when all four indexes are used or skipped. The enumerator is disposed and
            // cleared here, so Close has nothing left to release.
            State = 3;
            if (IndexEnumerator != null)
            {
                IndexEnumerator.Dispose();
            }
            IndexEnumerator = null;
            CurrentChunk = null;
            return 0;
        }

        /// <summary>
        /// Moves the sequence to State 3 from any point, disposing the index enumerator if
        /// iteration had started. State is set before Dispose, so an exception from Dispose ends
        /// the loop and is rethrown after it.
        /// </summary>
        public override void Close()
        {
            Exception error = null;

            while (State != 3)
            {
                try
                {
                    if (State == 1 || State == 2)
                    {
                        State = 3;
                        if (IndexEnumerator != null)
                        {
                            IndexEnumerator.Dispose();
                        }
                    }
                    State = 3;
                    CurrentChunk = null;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            }

            if (error != null)
            {
                throw error;
            }
        }

        /// <summary>
        /// True only between the first GenerateNext and the end of the sequence, the span in which
        /// Close still has an enumerator to dispose.
        /// </summary>
        public override bool CheckClose
        {
            get { return State != 0 && State != 3; }
        }

        public override string LastGenerated
        {
            get { return CurrentChunk; }
        }

        /// <summary>
        /// Each enumeration starts from a new instance in State 0 with the same text, so the
        /// sequence can be enumerated more than once.
        /// </summary>
        public override IEnumerator<string> GetFreshEnumerator()
        {
            return new PairChunkEnumerable(SourceText, null, 0, null);
        }
    }

    // Reads a colour string of four or three hex pairs after its first character
    [Serializable]
    internal sealed class ColorParser : FSharpFunc<string, FSharpOption<Color>>
    {
        internal ColorParser()
        {
        }

        /// <summary>
        /// Any exception during splitting or parsing is caught and turns into None. This covers a
        /// null or empty str, an odd-length remainder, fewer than three pieces, and any exception
        /// thrown by ParseHexByte.
        /// </summary>
        public override FSharpOption<Color> Invoke(string str)
        {
            try
            {
                // Substring(1) drops the first character, whatever it is, before splitting, so
                // "#112233" becomes "112233".
                var pairChunks = new PairChunkEnumerable(str.Substring(1), null, 0, null);
                var hexPairs = pairChunks.ToArray();
                Color color;

                // Four pieces fill all four Color arguments in order. Any other count uses 255 for
                // the first argument and reads the first three pieces. For "#FF112233", the pieces
                // are "FF", "11", "22" and "33". For "#112233", the call is Color(255, ParseHexByte("11"),
                // ParseHexByte("22"), ParseHexByte("33")).
                if (hexPairs.Length == 4)
                {
                    color = new Color(ParseHexByte(hexPairs[0]),
                                ParseHexByte(hexPairs[1]),
                                ParseHexByte(hexPairs[2]),
                                ParseHexByte(hexPairs[3]));
                }
                else
                {
                    // With fewer than three pieces, one of these indexes is out of range and the
                    // catch returns None. A remainder longer than eight characters never reaches
                    // this branch, because it always yields four pieces.
                    color = new Color(255, ParseHexByte(hexPairs[0]),
                                ParseHexByte(hexPairs[1]),
                                ParseHexByte(hexPairs[2]));
                }

                return FSharpOption<Color>.Some(color);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    // Read a VerticalAlignment string of the form "Top"
    [Serializable]
    internal sealed class ParseVerticalAlignment : FSharpFunc<string, VerticalAlignment>
    {
        internal ParseVerticalAlignment()
        {
        }

        public override VerticalAlignment Invoke(string str)
        {
            // Matches are exact and case-sensitive on the four names. "Center" maps to Centre.
            if (string.Equals(str, "Top"))
            {
                return VerticalAlignment.Top;
            }
            else if (string.Equals(str, "Center"))
            {
                return VerticalAlignment.Centre;
            }
            else if (string.Equals(str, "Bottom"))
            {
                return VerticalAlignment.Bottom;
            }
            else if (string.Equals(str, "Stretch"))
            {
                return VerticalAlignment.Stretch;
            } else
            {
                // Unrecognised text, including null, also yields Stretch, the same result as an
                // explicit "Stretch".
                return VerticalAlignment.Stretch;
            }
        }
    }

    // Read a HorizontalAlignment string of the form "Left"
    [Serializable]
    internal sealed class HorizontalAlignmentParser : FSharpFunc<string, HorizontalAlignment>
    {
        internal HorizontalAlignmentParser()
        {
        }

        public override HorizontalAlignment Invoke(string str)
        {
            // Matches are exact and case-sensitive. "Center" maps to Centre, and any unrecognised
            // text, including null, yields Stretch like the explicit value.
            if (string.Equals(str, "Left"))
            {
                return HorizontalAlignment.Left;
            }
            else if (string.Equals(str, "Center"))
            {
                return HorizontalAlignment.Centre;
            }
            else if (string.Equals(str, "Right"))
            {
                return HorizontalAlignment.Right;
            }
            else if (string.Equals(str, "Stretch"))
            {
                return HorizontalAlignment.Stretch;
            } else
            {
                return HorizontalAlignment.Stretch;
            }
        }
    }

    // Read a TextAlignment string of the form "Left"
    [Serializable]
    internal sealed class ParseTextAlignment : FSharpFunc<string, TextAlignment>
    {
        internal ParseTextAlignment()
        {
        }

        /// <summary>
        /// Unlike the other alignment parsers, this one has no default. Text other than "Left",
        /// "Center" or "Right", including "Stretch" and null, throws MatchFailureException.
        /// </summary>
        public override TextAlignment Invoke(string str)
        {
            if (string.Equals(str, "Left"))
            {
                return TextAlignment.Left;
            }
            else if (string.Equals(str, "Center"))
            {
                return TextAlignment.Centre;
            }
            else if (string.Equals(str, "Right"))
            {
                return TextAlignment.Right;
            }

            throw new MatchFailureException("\\\\host.example\\Dropbox\\Projects\\MelriTra Projects\\MelriTra\\CrossPlatformUI\\CrossPlatformUI.fs", 475, 12);
        }
    }

    // Reads one, two or four comma separated values
    [Serializable]
    internal sealed class ParseThickness : FSharpFunc<string, Tuple<double, double, double, double>>
    {
        internal ParseThickness()
        {
        }

        /// <summary>
        /// Splits on commas and parses each piece with the invariant culture, so "." is the decimal
        /// separator. Double.Parse throws FormatException on an empty or non-numeric piece, for
        /// example from "" or "1,,2".
        /// </summary>
        public override Tuple<double, double, double, double> Invoke(string thickness)
        {
            var thicknessArr = thickness.Split(',');
            var doubleThickness = new double[thicknessArr.Length];
            for (var i = 0; i < doubleThickness.Length; i++)
            {
                doubleThickness[i] = Double.Parse(thicknessArr[i], CultureInfo.InvariantCulture);
            }

            // A single value repeats four times, so "5" gives (5, 5, 5, 5).
            if (doubleThickness.Length == 1)
            {
                var val = doubleThickness[0];
                return new Tuple<double, double, double, double>(val, val, val, val);
            } else if (doubleThickness.Length == 2)
            {
                // With two values, the first fills positions 1 and 3 and the second fills
                // positions 2 and 4, so "4,8" gives (4, 8, 4, 8).
                var vertical = doubleThickness[1];
                var horizontal = doubleThickness[0];
                return new Tuple<double, double, double, double>(horizontal, vertical, horizontal, vertical);
            } else if (doubleThickness.Length == 4)
            {
                // Four values keep their order, so "1,2,3,4" gives (1, 2, 3, 4).
                var val3 = doubleThickness[3];
                var val2 = doubleThickness[2];
                var val1 = doubleThickness[1];
                return new Tuple<double, double, double, double>(doubleThickness[0], val1, val2, val3);
            }

            // Three values, or more than four, reach this MatchFailureException.
            throw new MatchFailureException("\\\\host.example\\Dropbox\\Projects\\MelriTra Projects\\MelriTra\\CrossPlatformUI\\CrossPlatformUI.fs", 481, 18);
        }
    }

    [Serializable]
    internal sealed class NoValueProvider : FSharpFunc<Unit, FSharpOption<Object>>
    {
        internal NoValueProvider()
        {
        }

        /// <summary>
        /// Returns null, which F# treats as None, whatever the unit argument.
        /// </summary>
        public override FSharpOption<Object> Invoke(Unit unitVar0)
        {
            return null;
        }
    }

    /// <summary>
    /// An identity function over an optional child that passes Some and None through unchanged.
    /// CanvasChildSelector, ReturnContent and BorderChildSelector below behave identically.
    /// </summary>
    [Serializable]
    internal sealed class GridChildSelector : FSharpFunc<FSharpOption<Content>, FSharpOption<Content>>
    {
        internal GridChildSelector()
        {
        }

        public override FSharpOption<Content> Invoke(FSharpOption<Content> x)
        {
            return x;
        }
    }

    [Serializable]
    internal sealed class CanvasChildSelector : FSharpFunc<FSharpOption<Content>, FSharpOption<Content>>
    {
        internal CanvasChildSelector()
        {
        }

        public override FSharpOption<Content> Invoke(FSharpOption<Content> x)
        {
            return x;
        }
    }

    [Serializable]
    internal sealed class ReturnContent : FSharpFunc<FSharpOption<Content>, FSharpOption<Content>>
    {
        internal ReturnContent()
        {
        }

        public override FSharpOption<Content> Invoke(FSharpOption<Content> x)
        {
            return x;
        }
    }

    [Serializable]
    internal sealed class BorderChildSelector : FSharpFunc<FSharpOption<Content>, FSharpOption<Content>>
    {
        internal BorderChildSelector()
        {
        }

        public override FSharpOption<Content> Invoke(FSharpOption<Content> x)
        {
            return x;
        }
    }

    #endregion
}
