/*
 * Builds the Windows start-up parameters and hands them to the shared start-up once the WPF
 * application has raised Startup. It supplies the Windows-specific parts: local storage, default
 * hotkeys, ink and text serialisers, screen geometry, screenshot capture, the global hotkey
 * registrar, message boxes and URL opening. StartParams reads the saved settings once,
 * synchronously, before building the record, so that a stored install id is reused. TakeScreenshot
 * runs inside an async wrapper and turns every failure into an Error result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Ink;
using DraleRel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Newtonsoft.Json;
using static ViewModel;
using HotKey = System.Tuple<System.Windows.Forms.Keys, Microsoft.FSharp.Collections.FSharpList<System.Windows.Forms.Keys>, bool>;

/// <summary>
/// The program's start on Windows: it creates the application, hands the core start-up the
/// Windows functions (storage, ink windows, serialisers, screenshot, hotkeys, the toolbar UI) once
/// the application has started, starts the update check and adverts, and runs the application.
/// </summary>
public static class Program
{
    /// <summary>
    /// Wraps a C# lambda as an F# function value, the form every function field of the parameter
    /// record expects.
    /// </summary>
    static FSharpFunc<A, B> F<A, B>(Func<A, B> f) => FuncConvert.FromFunc(f);

    /// <summary>
    /// WPF and the Windows Forms clipboard both require the thread that runs the application to be
    /// single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        var app = new EpicPenUI.App();
        // FSharpAsync.Start runs the start-up without waiting for it, so Startup returns and Run
        // can enter the message loop. The null token gives the default cancellation token.
        app.Startup += (sender, e) => FSharpAsync.Start(Intialise.intialiseMelriTra(StartParams(args)), null);
        app.Run();
    }

    /// <summary>
    /// Example: CtrlShift(Keys.H) gives (H, [Control; Shift], true). The list order matches the one
    /// modifierList builds, though registerHotkeyOn ORs the modifiers, so order does not affect
    /// matching.
    /// </summary>
    static HotKey CtrlShift(Keys key) => new HotKey(key, ListModule.OfArray(new[] { Keys.Control, Keys.Shift }), true);

    static Intialise.IntialiseEpicPenParams<Keys, Stroke, UIElement> StartParams(string[] args)
    {
        // Settings, ink and text files all live in this folder under the user's local application
        // data.
        string localStorageDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ScreenAnnotation");
        Settings.EPFileSystem<Keys> storage = Settings.createFileSystem<Keys>(localStorageDir);
        // The 23 default hotkeys go in the positional order of the constructor, and the Desktop
        // path is the last argument.
        var defaults = new Settings.CreateDefaultSettingsParams<Keys>(
            CtrlShift(Keys.H), CtrlShift(Keys.C), CtrlShift(Keys.P), CtrlShift(Keys.G), CtrlShift(Keys.E), CtrlShift(Keys.Z),
            CtrlShift(Keys.X), CtrlShift(Keys.S), CtrlShift(Keys.Oemplus), CtrlShift(Keys.OemMinus), CtrlShift(Keys.L), CtrlShift(Keys.O),
            CtrlShift(Keys.R), CtrlShift(Keys.A), CtrlShift(Keys.T), CtrlShift(Keys.W), CtrlShift(Keys.B), CtrlShift(Keys.Q),
            CtrlShift(Keys.V), CtrlShift(Keys.D1), CtrlShift(Keys.D2), CtrlShift(Keys.D3), CtrlShift(Keys.D4),
            Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
        // The install id kept in the settings file, or a new one on a first run.
        FSharpOption<string> installId = FSharpAsync.RunSynchronously(Settings.loadSettings(storage, defaults), null, null).Item1.installId;
        Version version = typeof(Program).Assembly.GetName().Version;
        // The strokes are stored in ink serialised format and the texts as UTF-8 JSON of their
        // TextItem tags, and each loader reverses its saver. A missing install id gets a fresh
        // GUID. Messages are shown through Dispatcher.BeginInvoke, so any thread can call that
        // function, with Item2 as the text and Item1 as the caption.
        return new Intialise.IntialiseEpicPenParams<Keys, Stroke, UIElement>(
            storage, localStorageDir, defaults, "ink.isf", "text.json",
            F<IEnumerable<Stroke>, byte[]>(strokes => { var stream = new MemoryStream(); new StrokeCollection(strokes).Save(stream); return stream.ToArray(); }),
            // A text is kept as the TextItem its TextBlock is tagged with (text, size, position, colour).
            F<IEnumerable<UIElement>, byte[]>(texts => System.Text.Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(texts.Select(text => (DraleRel.InkWindow.TextItem)((FrameworkElement)text).Tag).ToArray()))),
            F<byte[], Stroke[]>(bytes => new StrokeCollection(new MemoryStream(bytes)).ToArray()),
            F<byte[], UIElement[]>(bytes => JsonConvert.DeserializeObject<DraleRel.InkWindow.TextItem[]>(System.Text.Encoding.UTF8.GetString(bytes)).Select(item => (UIElement)TextSurface.TextBlockOf(item)).ToArray()),
            F<HotKey, HotKey>(hotkey => hotkey),
            F<Unit, Tuple<int, int>>(_ => new Tuple<int, int>(SystemInformation.VirtualScreen.Width, SystemInformation.VirtualScreen.Height)),
            F<Unit, FSharpList<DraleRel.InkWindow.ScreenInfo>>(_ => ListModule.OfSeq(Screen.AllScreens.Select(screen =>
                new DraleRel.InkWindow.ScreenInfo(screen.DeviceName, new DraleRel.InkWindow.Rect(screen.Bounds.X, screen.Bounds.Y, screen.Bounds.Width, screen.Bounds.Height))))),
            global::InkWindow.createInkWindow,
            // Every WPF ink window is made with inkVisible set and shows and hides itself with
            // ToolsViewModel.InkVisible, so the reset never hands one here.
            F<DraleRel.InkWindow.InkWindowInfo<Stroke, UIElement>, FSharpFunc<bool, Unit>>(window => F<bool, Unit>(visible => null)),
            F<Tuple<FSharpOption<DraleRel.InkWindow.Rect>, bool, SettingsViewModel<Keys>, ToolsViewModel>, FSharpAsync<FSharpResult<Unit, string>>>(request =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(F<Unit, FSharpAsync<FSharpResult<Unit, string>>>(_ =>
                    ExtraTopLevelOperators.DefaultAsyncBuilder.Return(TakeScreenshot(request.Item1, request.Item2, request.Item3, request.Item4))))),
            KeyListener.registerHotkey,
            F<ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<Keys>, System.Reactive.Subjects.BehaviorSubject<double>>(EpicPenUI.initialiseUI),
            new Licensing.Activator(), args,
            installId == null ? Guid.NewGuid().ToString() : installId.Value,
            $"{version.Major}.{version.Minor}.{version.Build}", false, true, Intialise.Platform.Windows, false,
            F<Tuple<string, string, bool>, Unit>(screen => { System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => System.Windows.MessageBox.Show(screen.Item2, screen.Item1))); return null; }),
            F<string, Unit>(url => { System.Diagnostics.Process.Start(url); return null; }),
            "", null, false);
    }

    /// <summary>
    /// Captures the region (the whole desktop when None) and copies it to the clipboard, saves it in
    /// the preset folder, or hands it to the toolbar's save dialog, as the settings say.
    /// </summary>
    static FSharpResult<Unit, string> TakeScreenshot(FSharpOption<DraleRel.InkWindow.Rect> region, bool toClipboard, SettingsViewModel<Keys> settings, ToolsViewModel tools)
    {
        // Any exception from capture, encoding, clipboard or file writing becomes an Error
        // carrying its message instead of propagating.
        try
        {
            // The virtual screen spans every monitor and can start at negative coordinates. For
            // example, a monitor to the left of the primary one gives X = -1920.
            Rectangle bounds = region == null ? SystemInformation.VirtualScreen : new Rectangle(region.Value.x, region.Value.y, region.Value.width, region.Value.height);
            using (var bitmap = new Bitmap(bounds.Width, bounds.Height))
            {
                // Copies the screen rectangle starting at bounds.Location into the bitmap's
                // origin. The Graphics object is disposed before the bitmap is encoded.
                using (Graphics graphics = Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(bounds.Location, System.Drawing.Point.Empty, bounds.Size);
                // The image is encoded to PNG once, and the same bytes serve whichever of the
                // three destinations is chosen.
                var png = new MemoryStream();
                bitmap.Save(png, ImageFormat.Png);
                byte[] bytes = png.ToArray();
                // The clipboard is set on the UI thread through Dispatcher.Invoke, from a fresh
                // stream over the PNG bytes.
                if (toClipboard)
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() => System.Windows.Forms.Clipboard.SetImage(Image.FromStream(new MemoryStream(bytes)))));
                else if (settings.SaveScreenShotMode.Value.IsPresetFolder)
                    File.WriteAllBytes(Path.Combine(settings.SaveScreenFolderPath.Value, $"Screenshot {DateTime.Now:yyyy-MM-dd HH.mm.ss}.png"), bytes);
                else
                    tools.getScreenShotSaveStream.OnNext(F<FileStream, Unit>(stream => { stream.Write(bytes, 0, bytes.Length); return null; }));
            }
            // In the save-dialog case this Ok only means the writer was handed on, because the
            // write happens whenever the toolbar supplies a stream.
            return FSharpResult<Unit, string>.NewOk(null);
        }
        catch (Exception e)
        {
            // Callers get only the message text; the exception type and stack are dropped.
            return FSharpResult<Unit, string>.NewError(e.Message);
        }
    }
}
