using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Text;
using System.Threading;
using DraleRel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using HotKey = System.Tuple<int, Microsoft.FSharp.Collections.FSharpList<int>, bool>;

/// <summary>A platform for the start-up: a temp folder, fake ink windows, a recording hotkey registrar, a count of settings saves.</summary>
public class StartupPlatform {
    /// <summary>
    /// Shorthand that turns a C# lambda into an F# function.
    /// </summary>
    static FSharpFunc<A, B> F<A, B>(Func<A, B> f) => FuncConvert.FromFunc(f);

    public readonly string Dir;
    public ViewModel.ToolsViewModel Tools;
    public ViewModel.SettingsViewModel<int> Settings;
    public ViewModel.AboutViewModel About;
    public ViewModel.UpgradeViewModel Upgrade;
    public ViewModel.AdvertisingViewModel Adverts;
    public ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<int> UI;
    /// <summary>
    /// Saves may run off the test thread, so the count is bumped with Interlocked.
    /// </summary>
    public int Saves;
    public readonly FSharpAsync<Unit> Checks;
    public readonly List<List<string>> Windows = new List<List<string>>();
    public readonly List<InkWindow.LoadWindowParams<string, string>> WindowParams = new List<InkWindow.LoadWindowParams<string, string>>();
    public readonly Dictionary<BehaviorSubject<HotKey>, Action> Press = new Dictionary<BehaviorSubject<HotKey>, Action>();

    /// <summary>
    /// A fresh temp folder, so the first start finds no settings and no saved ink.
    /// </summary>
    public StartupPlatform(int screens, params string[] args) : this(Path.Combine(Path.GetTempPath(), "startup-tests-" + Guid.NewGuid().ToString("N")), screens, args) { }

    /// <summary>A start with the storage folder dir, as a restart finds it.</summary>
    public StartupPlatform(string dir, int screens, params string[] args) {
        Dir = dir;
        // Hotkeys with no modifiers, each told apart by its key code.
        HotKey key(int k) => new HotKey(k, FSharpList<int>.Empty, true);
        var defaults = new global::Settings.CreateDefaultSettingsParams<int>(
            key(1), key(2), key(3), key(4), key(5), key(6), key(7), key(8), key(9), key(10), key(11), key(12),
            key(13), key(14), key(15), key(16), key(17), key(18), key(19), key(20), key(21), key(22), key(23), "shots");
        var files = global::Settings.createFileSystem<int>(Dir);
        // Wraps only the save so every settings write is counted; load and file writes go straight
        // through.
        var persistence = new global::Settings.EPFileSystem<int>(files.Load, files.writeFileAsync,
            F<global::Settings.EPSettings<int>, FSharpAsync<Unit>>(s => { Interlocked.Increment(ref Saves); return files.saveSettings.Invoke(s); }));
        var pars = new Intialise.IntialiseEpicPenParams<int, string, string>(
            persistence, Dir, defaults, "ink", "text",
            F<IEnumerable<string>, byte[]>(s => Encoding.UTF8.GetBytes(string.Join("\n", s))),
            F<IEnumerable<string>, byte[]>(s => Encoding.UTF8.GetBytes(string.Join("\n", s))),
            F<byte[], string[]>(b => Encoding.UTF8.GetString(b).Split('\n')),
            F<byte[], string[]>(b => Encoding.UTF8.GetString(b).Split('\n')),
            F<HotKey, HotKey>(h => h),
            F<Unit, Tuple<int, int>>(_ => new Tuple<int, int>(1920, 1080)),
            F<Unit, FSharpList<InkWindow.ScreenInfo>>(_ => ListModule.OfSeq(Enumerable.Range(0, screens).Select(i =>
                new InkWindow.ScreenInfo("screen " + i, new InkWindow.Rect(1920 * i, 0, 1920, 1080))))),
            F<InkWindow.LoadWindowParams<string, string>, InkWindow.InkWindowInfo<string, string>>(p => {
                // Like a real ink window: it shows the undo states it is sent and clears itself on Clear;
                // like the WPF text surface, it reports its first texts while it is made.
                var strokes = new List<string>(p.initialInkStrokes);
                // Sent while the window is still being made, before anything is subscribed below.
                p.newInkUndoState.Invoke(InkWindow.UndoState<string, string>.NewText(p.initialTextItems));
                // An undo state replaces the whole stroke list; it does not add to it.
                p.newUndoState.Subscribe(state => { strokes.Clear(); strokes.AddRange(state.Item1); });
                p.viewModel.ClearClicked.Subscribe(_ => strokes.Clear());
                // Windows and WindowParams share one index, in the order the windows are made.
                Windows.Add(strokes);
                WindowParams.Add(p);
                // The dispatcher runs each action at once, on the calling thread.
                return new InkWindow.InkWindowInfo<string, string>(F<FSharpFunc<Unit, Unit>, Unit>(f => f.Invoke(null)), F<Unit, Unit>(_ => null), true,
                    F<Unit, IEnumerable<string>>(_ => strokes.ToArray()), F<Unit, IEnumerable<string>>(_ => new string[0]));
            }),
            F<InkWindow.InkWindowInfo<string, string>, FSharpFunc<bool, Unit>>(w => F<bool, Unit>(_ => null)),
            F<Tuple<FSharpOption<InkWindow.Rect>, bool, ViewModel.SettingsViewModel<int>, ViewModel.ToolsViewModel>, FSharpAsync<FSharpResult<Unit, string>>>(_ =>
                ExtraTopLevelOperators.DefaultAsyncBuilder.Return(FSharpResult<Unit, string>.NewOk(null))),
            F<Tuple<FSharpFunc<Unit, Unit>, FSharpFunc<Unit, Unit>, IObservable<bool>, IObservable<bool>>, FSharpFunc<BehaviorSubject<HotKey>, Unit>>(t => F<BehaviorSubject<HotKey>, Unit>(hotKey => {
                // Like a real registrar: a key press runs the action while the hotkey is allowed and not suspended.
                bool allowed = false, suspended = false;
                // Both flags stay false until their observables send a value, so a press before
                // then does nothing.
                t.Item3.Subscribe(b => allowed = b);
                t.Item4.Subscribe(b => suspended = b);
                // Keyed by the hotkey's subject, so a second registration of the same subject
                // replaces the first action.
                Press[hotKey] = () => { if (allowed && !suspended) t.Item2.Invoke(null); };
                return null;
            })),
            F<ToolbarWindowCrossPlatform.EpicPenUI.IntialiseEpicPenUIParams<int>, BehaviorSubject<double>>(ui => {
                (UI, Tools, Settings, About, Upgrade, Adverts) = (ui, ui.toolsViewModel, ui.settingsViewModel, ui.aboutViewModel, ui.upgradeViewModel, ui.advertisingViewModel);
                return new BehaviorSubject<double>(ui.initialToolbarUIScaleHint);
            }),
            new Licensing.Activator(), args, "install", "2.1.0", false, true, Intialise.Platform.Windows, false,
            F<Tuple<string, string, bool>, Unit>(_ => null), F<string, Unit>(_ => null), "sha", null, false);
        // The returned async is kept, not started, so any checks it holds do not run.
        Checks = Intialise.intialiseMelriTra(pars);
    }

    /// <summary>
    /// Draws a stroke and reports the window's full stroke list as a new undo state, as a real
    /// window would.
    /// </summary>
    public void Draw(int window, string stroke) {
        Windows[window].Add(stroke);
        WindowParams[window].newInkUndoState.Invoke(InkWindow.UndoState<string, string>.NewStroke(Windows[window].ToArray()));
    }
}
