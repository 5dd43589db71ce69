/*
 * Tests drive the cross-platform toolbar the way the start-up builds it: the Toolbar helper calls
 * createWindow with stub factories, walks the returned content tree by reflection to index
 * containers by name, and fakes clicks by pushing a mouse-down and then a mouse-up onto a
 * container's subjects. Each test then reads the view-model subjects to check what a press, hotkey
 * or setting change did. Posts to the synchronization context run inline, so effects are visible
 * straight after each call, and the tray test polls only for Visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;
using static CrossPlatformUI;
using static ViewModel;
using Color = CrossPlatformUI.Color;

public class ToolbarTests {
    /// <summary>
    /// Copies the whole stream into memory and returns its bytes.
    /// </summary>
    static byte[] ReadAll(Stream s) { var m = new MemoryStream(); s.CopyTo(m); return m.ToArray(); }

    /// <summary>
    /// Image loader handed to the UI: it ignores the path in the tuple and returns the stream's raw
    /// bytes boxed as an object.
    /// </summary>
    static readonly FSharpFunc<Tuple<string, Stream>, object> Bytes =
        FuncConvert.FromFunc<Tuple<string, Stream>, object>(t => ReadAll(t.Item2));

    // The UI thread's context as the renderer gives it: posts run at once, on the caller.
    sealed class InlineContext : SynchronizationContext {
        /// <summary>
        /// Runs the callback synchronously on the posting thread, so anything a press posts has
        /// already happened when the next assert runs.
        /// </summary>
        public override void Post(SendOrPostCallback d, object state) => d(state);
    }

    /// <summary>
    /// Side window stub: lifecycle calls do nothing, content is an empty grid and the width is
    /// fixed at 200.
    /// </summary>
    sealed class Side : SideWindows.SideWindow {
        public override void Reset(FSharpOption<object> arg) { }
        public override void Dispose() { }
        public override void Close() { }
        public override Content SideWindowContent => Content.NewGrid(createNewContainer(), new BehaviorSubject<Content[]>(new Content[0]));
        public override double GetWidth() => 200.0;
    }

    /// <summary>
    /// Builds one toolbar window per test and keeps handles to the parts the tests press or
    /// inspect.
    /// </summary>
    sealed class Toolbar {
        // The view models as the start-up makes them.
        public readonly StartupPlatform App = new StartupPlatform(0);
        /// <summary>
        /// Same instance as App.Tools, so asserts on Tools see what the window's buttons push.
        /// </summary>
        public ToolsViewModel Tools;
        /// <summary>
        /// Filled by the marketing popup's show callback; its count also answers the popup's
        /// is-shown query, so after the first entry the popup reports itself open.
        /// </summary>
        public List<ToolbarButtonUtils.ProButtonParams> Marketing = new List<ToolbarButtonUtils.ProButtonParams>();
        /// <summary>
        /// Flipped by the colour picker controller's show and hide callbacks.
        /// </summary>
        public bool PickerShown;
        /// <summary>
        /// The ref cell the window hands to the picker factory; invoking its contents stands in for
        /// the user choosing a colour.
        /// </summary>
        public FSharpRef<FSharpFunc<Color, Unit>> Picked;
        public Window Window;
        public FSharpFunc<Unit, Unit> TrayClick;
        /// <summary>
        /// Container name to container, filled by Walk; a repeated name keeps the last one visited.
        /// </summary>
        public Dictionary<string, Container> Named = new Dictionary<string, Container>();
        /// <summary>
        /// The toolbar's cells in display order, which the tests address by index.
        /// </summary>
        public List<Content> Row;

        public Toolbar() {
            Tools = App.Tools;
            // Set before the window is built so that posts made while building it and by later
            // presses run inline.
            SynchronizationContext.SetSynchronizationContext(new InlineContext());
            var none = FuncConvert.FromAction<Unit>(_ => { });
            var grid = Content.NewGrid(createNewContainer(), new BehaviorSubject<Content[]>(new Content[0]));
            // Local generic factory maker: each side-window factory ignores its parameter and
            // returns a new Side.
            FSharpFunc<T, SideWindows.SideWindow> side<T>() => FuncConvert.FromFunc<T, SideWindows.SideWindow>(_ => new Side());
            // The picker factory records the ref cell it receives in Picked; the bitmap factory
            // returns empty images and the hotkey formatter renders only the tuple's first item as
            // text.
            var pars = new ToolbarWindowCrossPlatform.CreateWindowParams<int>(
                App.UI.epicPenUIViewModel, Tools, App.Settings, App.About, App.Upgrade, App.Adverts,
                FSharpOption<FSharpFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>>.Some(
                    FuncConvert.FromFunc<PopupCommon.CreateProToolMarketingPopupParams, PopupCommon.ProToolMarketingPopupController>(_ => new PopupCommon.ProToolMarketingPopupController(
                        grid, FuncConvert.FromAction<ToolbarButtonUtils.ProButtonParams>(Marketing.Add), none, FuncConvert.FromFunc<Unit, bool>(_ => Marketing.Count > 0)))),
                null, side<SideWindows.CreateHelpSideWindowParam>(), side<SideWindows.CreateSettingsSideWindowParam<int>>(),
                side<SideWindows.CreateAboutSideWindowParam>(), side<SideWindows.CreateUpgradeSideWindowParam>(),
                FuncConvert.FromFunc<ColorPickerControlCommon.CreateColorPickerParams, FSharpRef<FSharpFunc<Color, Unit>>, ColorPickerControlCommon.ColourPickerController>((p, picked) =>
                    { Picked = picked; return new ColorPickerControlCommon.ColourPickerController(grid, FuncConvert.FromAction<Unit>(_ => PickerShown = true), FuncConvert.FromAction<Unit>(_ => PickerShown = false), FuncConvert.FromFunc<Unit, bool>(_ => PickerShown)); }),
                Bytes, true, true, false,
                FuncConvert.FromFunc<Tuple<int, double, Color, Color>, BitmapImage>(_ => new BitmapImage(new byte[0], new byte[0])),
                FuncConvert.FromAction<string>(_ => { }), FuncConvert.FromFunc<Tuple<int, FSharpList<int>, bool>, string>(k => k.Item1.ToString()),
                true, true, true, true, true, true, Path.GetTempPath(), 1.0, false,
                FuncConvert.FromAction<Tuple<string, string>>(_ => { }), FuncConvert.FromFunc<Tuple<string, string>, FSharpOption<FSharpResult<FileStream, string>>>(_ => null));
            var result = ToolbarWindowCrossPlatform.createWindow<int>(pars);
            // The cast throws if the first result is not a Content.Window; Item3 is the window the
            // tray and drag test uses.
            Window = ((Content.Window)result.Item1).Item3;
            TrayClick = result.Item2;
            // Must run before the next line, which looks up a container that Walk puts into Named.
            Walk(result.Item1);
            Row = Children(contents[Named["translatingGrid1Children"]]);
        }

        /// <summary>
        /// Maps each container back to the content that holds it, so a named container can yield
        /// its children.
        /// </summary>
        Dictionary<Container, Content> contents = new Dictionary<Container, Content>();
        /// <summary>
        /// Depth-first walk; content with no container stops its branch, so its children are never
        /// visited.
        /// </summary>
        void Walk(Content c) {
            var container = Box(c);
            if (container == null) return;
            contents[container] = c;
            // Containers whose name value is null (None) are not indexed.
            if (container.name.Value != null) Named[container.name.Value.Value] = container;
            foreach (var child in Children(c)) Walk(child);
        }
        /// <summary>
        /// Returns the first property value of the content that is a Container, or null when none
        /// is found.
        /// </summary>
        static Container Box(Content c) => c.GetType().GetProperties().Select(p => p.GetValue(c)).OfType<Container>().FirstOrDefault();
        /// <summary>
        /// Snapshot of the current children: all items of each array subject plus the current value
        /// of each single subject, in property order.
        /// </summary>
        public static List<Content> Children(Content c) {
            var list = new List<Content>();
            foreach (var p in c.GetType().GetProperties()) {
                var v = p.GetValue(c);
                if (v is BehaviorSubject<Content[]> many) list.AddRange(many.Value);
                else if (v is BehaviorSubject<Content> one) list.Add(one.Value);
            }
            return list;
        }

        /// <summary>
        /// Down then up at (1,1) on the same container; throws if the content has no container.
        /// </summary>
        public static void Press(Content c) {
            var container = Box(c);
            var args = new MouseArgs(new Point(1.0, 1.0), true);
            container.mouseDown.OnNext(args);
            container.mouseUp.OnNext(args);
        }
        public void Press(int row) => Press(Row[row]);
        // A slide menu's cell holds the strip of its buttons.
        public void Press(int row, int item) => Press(Children(Children(Row[row])[0])[item]);
    }

    [Fact]
    public void SlideMenuToolsSetTheirModeAndSize() {
        var t = new Toolbar();
        t.Press(1, 1);
        Assert.Equal(BrushMode.Highlighter, t.Tools.BrushMode.Value);
        t.Press(1, 0);
        Assert.Equal(BrushMode.Pencil, t.Tools.BrushMode.Value);
        t.Press(4, 4);
        Assert.Equal(PenSize.VeryLarge, t.Tools.PenSize.Value);
    }

    [Fact]
    public void ButtonsPushTheirJobOntoTheViewModel() {
        var t = new Toolbar();
        var count = new Dictionary<string, int>();
        // Registers zero first, then counts each emission; subscribed before any press so one
        // press shows as 1.
        void Count(string name, IObservable<Unit> s) { count[name] = 0; s.Subscribe(_ => count[name]++); }
        Count("undo", t.Tools.UndoClicked); Count("clear", t.Tools.ClearClicked); Count("shot", t.Tools.TakeScreenshotClicked);

        t.Press(3);
        Assert.Equal(BrushMode.Eraser, t.Tools.BrushMode.Value);
        t.Press(0);
        Assert.Equal(BrushMode.Cursor, t.Tools.BrushMode.Value);
        t.Press(5); t.Press(6); t.Press(8);
        Assert.Equal(new[] { 1, 1, 1 }, new[] { count["undo"], count["clear"], count["shot"] });
        // Cell 9 opens the sliding menu grid.
        t.Press(9);
        Assert.True(t.Named["slidingMenuGrid"].visible.Value);
        // Cell 10 holds the palette squares; square i follows slot i+1, e.g. squares[3] gives
        // Item4.
        var squares = Toolbar.Children(t.Row[10]);
        var slots = t.Tools.ColorPallet.Value;
        Toolbar.Press(squares[1]);
        Assert.Equal(slots.Item2, t.Tools.CurrentColor.Value);
        Toolbar.Press(squares[3]);
        Assert.Equal(slots.Item4, t.Tools.CurrentColor.Value);
        t.Press(11);
        Assert.True(t.PickerShown);
        // The picker reports an ARGB colour (255,1,2,3); the view model keeps only the RGB part
        // (1,2,3).
        t.Picked.contents.Invoke(new Color(255, 1, 2, 3));
        Assert.Equal(new ViewModel.Color(1, 2, 3), t.Tools.CurrentColor.Value);
        var ink = t.Tools.InkVisible.Value;
        // The eye image is wrapped in a new Image content only so Press can find its container; a
        // press flips InkVisible.
        Toolbar.Press(Content.NewImage(t.Named["eyeImage"], null));
        Assert.Equal(!ink, t.Tools.InkVisible.Value);
    }

    [Fact]
    public void AButtonReportsOnePressAndItsReleasedPaletteStopsRebuilding() {
        SynchronizationContext.SetSynchronizationContext(new InlineContext());
        var app = new StartupPlatform(0);
        var row = new BehaviorSubject<Content[]>(new Content[0]);
        var pressed = new Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons>();
        var released = new List<IDisposable>();
        var none = FuncConvert.FromAction<Unit>(_ => { });
        var picker = new ColorPickerControlCommon.ColourPickerController(Content.NewGrid(createNewContainer(), new BehaviorSubject<Content[]>(new Content[0])), none, none, FuncConvert.FromFunc<Unit, bool>(_ => false));
        ToolbarButtonsCrossPlatform.createButtons<int, int, int, bool>(false, row, new BehaviorSubject<Content[]>(new Content[0]), new BehaviorSubject<Content[]>(new Content[0]),
            app.Tools, app.Settings, new BehaviorSubject<Tuple<int, int, int, int>>(Tuple.Create(500, 500, 500, 500)), new Subject<ToolbarButtonUtilsCrossPlatform.MenuButtons>(), pressed,
            FuncConvert.FromAction<IDisposable>(released.Add), FuncConvert.FromAction<ToolbarButtonUtilsCrossPlatform.ProButtonParams>(_ => { }), true, new BehaviorSubject<bool>(true), picker, none,
            new Images.ImageCache(Bytes), FuncConvert.FromFunc<Tuple<int, double, Color, Color>, BitmapImage>(_ => new BitmapImage(new byte[0], new byte[0])),
            FuncConvert.FromFunc<Tuple<int, FSharpList<int>, bool>, string>(k => ""), true, true, true, true);
        var presses = 0;
        pressed.Subscribe(_ => presses++);
        // Cell 5 must emit exactly one press.
        Toolbar.Press(row.Value[5]);
        Assert.Equal(1, presses);
        var squares = Toolbar.Children(row.Value[10]);
        // After every handed-out subscription is disposed, a palette change must leave cell 10's
        // squares as the same instances, checked by reference.
        released.ForEach(d => d.Dispose());
        var c = new ViewModel.Color(1, 2, 3);
        app.Tools.ColorPallet.OnNext(Tuple.Create(c, c, c, c));
        Assert.Equal(squares, Toolbar.Children(row.Value[10]), ReferenceEqualityComparer.Instance);
    }

    [Fact]
    public void SizeStepsMoveTheCurrentToolsSizeAndStopAtTheEnds() {
        var t = new Toolbar();
        // App.Press maps a hotkey to the action it runs.
        var up = t.App.Press[t.App.Settings.StrokeSizeUpHotkey];
        t.Tools.PenSize.OnNext(PenSize.Large);
        up(); up();
        Assert.Equal(PenSize.VeryLarge, t.Tools.PenSize.Value);
        for (int i = 0; i < 5; i++) t.Tools.PenSizeDecreaseClick.OnNext(null);
        Assert.Equal(PenSize.VerySmall, t.Tools.PenSize.Value);
        t.App.Settings.EachToolHasOwnSize.OnNext(true);
        t.Tools.HighlighterSize.OnNext(PenSize.Medium);
        t.Tools.BrushMode.OnNext(BrushMode.Highlighter);
        up();
        Assert.Equal(PenSize.Large, t.Tools.HighlighterSize.Value);
        Assert.Equal(PenSize.VerySmall, t.Tools.PenSize.Value);
    }

    [Fact]
    public void HidingTheInkSlidesTheToolbarAndItsShadowFromWhereTheyRest() {
        var t = new Toolbar();
        var grids = new[] { t.Named["translatingGrid1"], t.Named["translatingShawdowGrid"] };
        t.Tools.InkVisible.OnNext(true);
        var starts = new List<Tuple<Container, double>>();
        // Subscribed after InkVisible is set true, so only steps from hiding are recorded; each
        // keeps its container and start value (Item3).
        grids[0].animate.Subscribe(steps => starts.AddRange(steps.Where(s => grids.Contains(s.Item1)).Select(s => Tuple.Create(s.Item1, s.Item3.Value))));
        t.Tools.InkVisible.OnNext(false);
        // Each grid's step must start from its current margin's Item2, in grid order.
        Assert.Equal(grids.Select(g => Tuple.Create(g, g.margin.Value.Item2)), starts);
    }

    [Fact]
    public void AFreeUsersSideMenuOffersUpgradeAndActivate() {
        var t = new Toolbar();
        Assert.True(t.Named["menuUpgradeTextBlockParent"].visible.Value);
        Assert.True(t.Named["menuActivateProTextBlockParent"].visible.Value);
    }

    [Fact]
    public void FreeUserPressOnProToolShowsMarketingAndKeepsTheMode() {
        var t = new Toolbar();
        t.Tools.WhiteboardMode.OnNext(WhiteboardMode.Off);
        var before = t.Tools.BrushMode.Value;
        t.Press(1, 2);
        t.Press(2, 0);
        t.Press(7, 0);
        Assert.Equal(new[] { "text", "line", "whiteboard" }, t.Marketing.Select(p => p.video).Distinct());
        Assert.Equal(before, t.Tools.BrushMode.Value);
        Assert.Equal(WhiteboardMode.Off, t.Tools.WhiteboardMode.Value);
    }

    [Fact]
    public void TrayClickReopensAndTheLogoDragsTheWindow() {
        var t = new Toolbar();
        // Runs each dispatched function at once with a unit argument.
        t.Window.dispatch.Subscribe(f => f.Invoke(null));
        var drags = 0;
        t.Window.dragMove.Subscribe(_ => drags++);
        t.Tools.Visible.OnNext(false);
        t.Tools.InkVisible.OnNext(false);
        t.TrayClick.Invoke(null);
        Assert.True(t.Tools.InkVisible.Value);
        // Visible is polled for up to 2 seconds.
        Assert.True(SpinWait.SpinUntil(() => t.Tools.Visible.Value, 2000));
        // One mouse-down on the logo must start one window drag.
        t.Named["logoEllipse"].mouseDown.OnNext(new MouseArgs(new Point(0.0, 0.0), true));
        Assert.Equal(1, drags);
    }
}
