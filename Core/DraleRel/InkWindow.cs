/*
 * Defines the immutable records and the three-case union that carry data between the start-up and
 * each platform's per-screen ink window. Rect and ScreenInfo place a screen, and TextItem and the
 * generic stroke type describe its content. Inputs go to a window in LoadWindowParams: the view
 * model, the screen, initial strokes and texts, callbacks, and shared BehaviorSubject settings.
 * Edits come back when the window calls newInkUndoState with an UndoState value, and restored
 * content arrives through the newUndoState observable. InkWindowInfo goes the other way, with
 * functions to run work on the window, close it, and read its current strokes and texts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;

namespace DraleRel
{
    /// <summary>
    /// The F# module DraleRel.InkWindow: what the start-up and the ink windows of every platform
    /// share. (Not the WPF window class InkWindow in Win.)
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class InkWindow
    {
        /// <summary>
        /// A rectangle in screen pixels.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class Rect : IEquatable<Rect>
        {
            /// <summary>
            /// Position and size are whole pixels, and nothing checks that width or height is
            /// non-negative, so a negative size is stored as given.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _x;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _y;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _width;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal int _height;
            public Rect(int x, int y, int width, int height)
            {
                this._x = x;
                this._y = y;
                this._width = width;
                this._height = height;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int x => this._x;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public int y => this._y;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public int width => this._width;
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public int height => this._height;
            /// <summary>
            /// Compares all four fields. Rect defines no == operator, so obj != null is a reference
            /// check that does not recurse into Equals, and a null argument gives false.
            /// </summary>
            public bool Equals(Rect obj) => obj != null && _x == obj._x && _y == obj._y && _width == obj._width && _height == obj._height;
            /// <summary>
            /// The as cast yields null for any object that is not a Rect, so comparing with a
            /// string or a boxed value returns false instead of throwing.
            /// </summary>
            public sealed override bool Equals(object obj) => Equals(obj as Rect);
            /// <summary>
            /// Folds the fields with multiplier 31 in the order Equals compares them, so equal
            /// rects hash equally; for Rect(1, 2, 3, 4) the hash is ((1*31+2)*31+3)*31+4 = 31810.
            /// Large coordinates can overflow int, which wraps under the default unchecked context
            /// rather than throwing.
            /// </summary>
            public sealed override int GetHashCode() => ((_x * 31 + _y) * 31 + _width) * 31 + _height;
        }

        /// <summary>
        /// One screen: its name and its bounds. An ink window covers one screen.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class ScreenInfo
        {
            /// <summary>
            /// The field and property keep this spelling; renaming them changes the public property
            /// name that callers read.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _freindlyName;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal Rect _bounds;
            /// <summary>
            /// Stores both references unchanged, so a null name or null bounds is accepted and only
            /// shows up where a caller reads it.
            /// </summary>
            public ScreenInfo(string freindlyName, Rect bounds)
            {
                this._freindlyName = freindlyName;
                this._bounds = bounds;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string freindlyName => this._freindlyName;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Rect bounds => this._bounds;
        }

        /// <summary>
        /// A text placed with the text tool.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class TextItem
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal string _text;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ViewModel.PenSize _size;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CrossPlatformUI.Point _position;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal CrossPlatformUI.Color _color;
            /// <summary>
            /// Stores the four values as given, with no check on the text, so an empty or null
            /// string is accepted.
            /// </summary>
            public TextItem(string text, ViewModel.PenSize size, CrossPlatformUI.Point position, CrossPlatformUI.Color color)
            {
                this._text = text;
                this._size = size;
                this._position = position;
                this._color = color;
            }
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string text => this._text;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public ViewModel.PenSize size => this._size;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public CrossPlatformUI.Point position => this._position;
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public CrossPlatformUI.Color color => this._color;
        }

        /// <summary>
        /// An edit of one ink window, sent to the start-up's undo store: its strokes, its texts, or
        /// both.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.SumType)]
        public abstract class UndoState<StrokeItem, TextItem>
        {
            /// <summary>
            /// Integer tags of the three cases (0, 1, 2). Each case constructor passes its own
            /// constant to the base, and Tag, IsStroke, IsText and IsComposit all read that value,
            /// so a switch on Tag must use these numbers.
            /// </summary>
            public static class Tags
            {
                public const int Stroke = 0;
                public const int Text = 1;
                public const int Composit = 2;
            }
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly int _tag;
            /// <summary>
            /// Internal, so only the nested case classes or other code in this assembly can create
            /// a value, and the tag is fixed once per instance.
            /// </summary>
            internal UndoState(int _tag) => this._tag = _tag;
            public int Tag => _tag;
            public bool IsStroke => Tag == Tags.Stroke;
            public bool IsText => Tag == Tags.Text;
            public bool IsComposit => Tag == Tags.Composit;
            /// <summary>
            /// The factories keep the caller's array reference rather than a copy, so changing that
            /// array afterwards also changes what Item returns.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
            public static UndoState<StrokeItem, TextItem> NewStroke(StrokeItem[] item) => new Stroke(item);
            /// <summary>
            /// Inside UndoState, TextItem names the type parameter and hides the InkWindow.TextItem
            /// record; the record is used only when a caller instantiates the union with it.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
            public static UndoState<StrokeItem, TextItem> NewText(TextItem[] item) => new Text(item);
            /// <summary>
            /// Composit carries a stroke array and a text array together, for an edit that touches
            /// both; Item1 holds the strokes and Item2 the texts.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
            public static UndoState<StrokeItem, TextItem> NewComposit(StrokeItem[] item1, TextItem[] item2) => new Composit(item1, item2);

            [Serializable]
            public sealed class Stroke : UndoState<StrokeItem, TextItem>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly StrokeItem[] item;
                internal Stroke(StrokeItem[] item) : base(Tags.Stroke) => this.item = item;
                [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
                public StrokeItem[] Item => item;
            }

            [Serializable]
            public sealed class Text : UndoState<StrokeItem, TextItem>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TextItem[] item;
                internal Text(TextItem[] item) : base(Tags.Text) => this.item = item;
                [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
                public TextItem[] Item => item;
            }

            [Serializable]
            public sealed class Composit : UndoState<StrokeItem, TextItem>
            {
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly StrokeItem[] item1;
                [DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal readonly TextItem[] item2;
                internal Composit(StrokeItem[] item1, TextItem[] item2) : base(Tags.Composit)
                {
                    this.item1 = item1;
                    this.item2 = item2;
                }
                [CompilationMapping(SourceConstructFlags.Field, 2, 0)]
                public StrokeItem[] Item1 => item1;
                [CompilationMapping(SourceConstructFlags.Field, 2, 1)]
                public TextItem[] Item2 => item2;
            }
        }

        /// <summary>
        /// What the start-up hands a platform's ink window for one screen.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class LoadWindowParams<StrokeItem, TextItem>
        {
            /// <summary>
            /// Stored by reference, so reads go to the same ToolsViewModel instance the caller
            /// passed in.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ViewModel.ToolsViewModel _viewModel;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal ScreenInfo _screenInfo;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal StrokeItem[] _initialInkStrokes;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal TextItem[] _initialTextItems;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _debugMode;
            /// <summary>
            /// In each pushed Tuple, Item1 holds the strokes and Item2 the texts, the same order as
            /// the two arrays of UndoState.Composit.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal IObservable<Tuple<StrokeItem[], TextItem[]>> _newUndoState;
            /// <summary>
            /// An F# function value: from C# it is called with Invoke, and the Unit it returns is
            /// null.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<UndoState<StrokeItem, TextItem>, Unit> _newInkUndoState;
            /// <summary>
            /// A BehaviorSubject keeps its latest value: a new subscriber receives that value at
            /// once, Value reads it, and OnNext changes it for every subscriber of the same
            /// instance.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BehaviorSubject<bool> _mouseWheelChangesSize;
            /// <summary>
            /// Called as _penSizeUp.Invoke(null), because F#'s unit value is null in C#.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Unit, Unit> _penSizeUp;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Unit, Unit> _penSizeDown;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BehaviorSubject<bool> _toolsTrackTheirOwnSize;
            /// <summary>
            /// The argument is a pair of an optional Rect and a flag, built for example as
            /// Tuple.Create(FSharpOption&lt;Rect&gt;.Some(rect), true); None is null from C#.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit> _takeScreenshot;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal BehaviorSubject<bool> _showTooltipForCurrentTool;
            /// <summary>
            /// Stores all thirteen values as given, with no null checks; the parameter order
            /// matches the Field indices 0 to 12 on the properties below.
            /// </summary>
            public LoadWindowParams(ViewModel.ToolsViewModel viewModel, ScreenInfo screenInfo, StrokeItem[] initialInkStrokes, TextItem[] initialTextItems, bool debugMode, IObservable<Tuple<StrokeItem[], TextItem[]>> newUndoState, FSharpFunc<UndoState<StrokeItem, TextItem>, Unit> newInkUndoState, BehaviorSubject<bool> mouseWheelChangesSize, FSharpFunc<Unit, Unit> penSizeUp, FSharpFunc<Unit, Unit> penSizeDown, BehaviorSubject<bool> toolsTrackTheirOwnSize, FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit> takeScreenshot, BehaviorSubject<bool> showTooltipForCurrentTool)
            {
                this._viewModel = viewModel;
                this._screenInfo = screenInfo;
                this._initialInkStrokes = initialInkStrokes;
                this._initialTextItems = initialTextItems;
                this._debugMode = debugMode;
                this._newUndoState = newUndoState;
                this._newInkUndoState = newInkUndoState;
                this._mouseWheelChangesSize = mouseWheelChangesSize;
                this._penSizeUp = penSizeUp;
                this._penSizeDown = penSizeDown;
                this._toolsTrackTheirOwnSize = toolsTrackTheirOwnSize;
                this._takeScreenshot = takeScreenshot;
                this._showTooltipForCurrentTool = showTooltipForCurrentTool;
            }
            /// <summary>The toolbar's view model: tool, colour, sizes, ink visibility.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public ViewModel.ToolsViewModel viewModel => this._viewModel;
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public ScreenInfo screenInfo => this._screenInfo;
            /// <summary>The strokes kept from the last run (empty when none).</summary>
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public StrokeItem[] initialInkStrokes => this._initialInkStrokes;
            /// <summary>The texts kept from the last run (empty when none).</summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public TextItem[] initialTextItems => this._initialTextItems;
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public bool debugMode => this._debugMode;
            /// <summary>The window's content to restore after an undo.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 5)]
            public IObservable<Tuple<StrokeItem[], TextItem[]>> newUndoState => this._newUndoState;
            /// <summary>Where the window reports each edit, for the undo store.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 6)]
            public FSharpFunc<UndoState<StrokeItem, TextItem>, Unit> newInkUndoState => this._newInkUndoState;
            /// <summary>
            /// This property and the other two BehaviorSubject properties return the instance
            /// itself, so a window that calls OnNext on it changes the setting for every holder of
            /// that instance.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 7)]
            public BehaviorSubject<bool> mouseWheelChangesSize => this._mouseWheelChangesSize;
            /// <summary>
            /// Invoked as penSizeUp.Invoke(null); the function takes no argument beyond unit, so it
            /// must already know which size to step.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 8)]
            public FSharpFunc<Unit, Unit> penSizeUp => this._penSizeUp;
            [CompilationMapping(SourceConstructFlags.Field, 9)]
            public FSharpFunc<Unit, Unit> penSizeDown => this._penSizeDown;
            [CompilationMapping(SourceConstructFlags.Field, 10)]
            public BehaviorSubject<bool> toolsTrackTheirOwnSize => this._toolsTrackTheirOwnSize;
            /// <summary>Takes a screenshot of a region (None: the whole screen); the bool asks for the clipboard.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 11)]
            public FSharpFunc<Tuple<FSharpOption<Rect>, bool>, Unit> takeScreenshot => this._takeScreenshot;
            /// <summary>The setting that shows the notice of the current tool.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 12)]
            public BehaviorSubject<bool> showTooltipForCurrentTool => this._showTooltipForCurrentTool;
        }

        /// <summary>
        /// What a platform's ink window gives back to the start-up.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.RecordType)]
        public sealed class InkWindowInfo<StrokeItem, TextItem>
        {
            /// <summary>
            /// Takes a unit-to-unit function and returns unit: the caller wraps the work as an
            /// FSharpFunc&lt;Unit, Unit&gt; and passes it to invoke.Invoke.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<FSharpFunc<Unit, Unit>, Unit> _invoke;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Unit, Unit> _close;
            /// <summary>
            /// A plain bool fixed when the record is built, unlike ink and text, which are
            /// functions read on each call; the field keeps its value even if the window's
            /// visibility changes later.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal bool _inkVisible;
            /// <summary>
            /// Being a function, it is evaluated each time it is called, so two calls can return
            /// different content; the result is an IEnumerable rather than an array.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Unit, IEnumerable<StrokeItem>> _ink;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal FSharpFunc<Unit, IEnumerable<TextItem>> _text;
            /// <summary>
            /// Stores the five values unchanged; the generic parameters set the stroke and text
            /// types that the ink and text functions return.
            /// </summary>
            public InkWindowInfo(FSharpFunc<FSharpFunc<Unit, Unit>, Unit> invoke, FSharpFunc<Unit, Unit> close, bool inkVisible, FSharpFunc<Unit, IEnumerable<StrokeItem>> ink, FSharpFunc<Unit, IEnumerable<TextItem>> text)
            {
                this._invoke = invoke;
                this._close = close;
                this._inkVisible = inkVisible;
                this._ink = ink;
                this._text = text;
            }
            /// <summary>Runs a function on the window's own thread.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public FSharpFunc<FSharpFunc<Unit, Unit>, Unit> invoke => this._invoke;
            /// <summary>
            /// Invoked as close.Invoke(null); the Unit it returns carries no information.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public FSharpFunc<Unit, Unit> close => this._close;
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public bool inkVisible => this._inkVisible;
            /// <summary>The window's strokes now.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public FSharpFunc<Unit, IEnumerable<StrokeItem>> ink => this._ink;
            /// <summary>The window's texts now.</summary>
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public FSharpFunc<Unit, IEnumerable<TextItem>> text => this._text;
        }
    }
}
