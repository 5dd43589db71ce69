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
using Xunit;
using HotKey = System.Tuple<int, Microsoft.FSharp.Collections.FSharpList<int>, bool>;

public class StartupTests {
    [Fact]
    public void UndoGivesBackTheFirstStrokeAndThenTheEmptyWindow() {
        var p = new StartupPlatform(1);
        p.Draw(0, "a");
        p.Draw(0, "b");
        // Each undo steps back one state: first to "a" alone, then to the empty window.
        p.Tools.UndoClicked.OnNext(null);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
        p.Tools.UndoClicked.OnNext(null);
        Assert.Empty(p.Windows[0]);
    }

    [Fact]
    public void UndoAfterClearBringsEveryWindowsStrokesBack() {
        var p = new StartupPlatform(2);
        p.Draw(0, "a");
        p.Draw(1, "b");
        // Clear empties every window, and one undo restores all of them.
        p.Tools.ClearClicked.OnNext(null);
        Assert.All(p.Windows, Assert.Empty);
        p.Tools.UndoClicked.OnNext(null);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
        Assert.Equal(new[] { "b" }, p.Windows[1]);
    }

    [Fact]
    public void UndoAfterARestartKeepsTheRestoredStrokes() {
        var first = new StartupPlatform(1);
        // Content is kept only with this setting on; quitting must write it before the second
        // start reads the folder.
        first.Settings.RememberContentWhenClosed.OnNext(true);
        first.Draw(0, "a");
        first.Tools.AboutToQuit.OnNext(null);
        WaitForSettings(first, "\"rememberContentWhenClosed\":true");
        // Same folder, so this start finds what the first one left.
        var p = new StartupPlatform(first.Dir, 1);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
        // The restored strokes are the oldest state, so undo has nothing to go back to.
        p.Tools.UndoClicked.OnNext(null);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
        p.Draw(0, "b");
        p.Tools.UndoClicked.OnNext(null);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
    }

    [Fact]
    public void EachResetBringsItsPartOfTheSettingsBack() {
        var p = new StartupPlatform(1);
        bool remember = p.Settings.RememberContentWhenClosed.Value;
        var pencil = p.Settings.PencilHotkey.Value;
        p.Settings.RememberContentWhenClosed.OnNext(!remember);
        p.Settings.PencilHotkey.OnNext(new HotKey(99, FSharpList<int>.Empty, true));
        // A general reset must leave hotkeys alone; only the hotkey reset restores them.
        p.Settings.ResetGeneralSettingsClick.OnNext(null);
        Assert.Equal(remember, p.Settings.RememberContentWhenClosed.Value);
        Assert.Equal(99, p.Settings.PencilHotkey.Value.Item1);
        p.Settings.ResetHotkeysClick.OnNext(null);
        Assert.Equal(pencil, p.Settings.PencilHotkey.Value);
    }

    [Fact]
    public void HotkeysRunTheirActionButProToolsNotForAFreeUser() {
        var p = new StartupPlatform(1);
        p.Press[p.Settings.PencilHotkey]();
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
        // Line is refused for a free user, so the tool stays Pencil.
        p.Press[p.Settings.LineHotKey]();
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }

    [Fact]
    public void ChangingASettingWritesTheSettingsFile() {
        var p = new StartupPlatform(1);
        p.Settings.HotkeysEnabled.OnNext(false);
        WaitForSettings(p, "\"enableHotkeys\":false");
    }

    /// <summary>
    /// The save is asynchronous, so poll up to 100 × 50 ms = 5 s before the final assert.
    /// </summary>
    static void WaitForSettings(StartupPlatform p, string text) {
        string file = Path.Combine(p.Dir, global::Settings.settingsFileName);
        for (int i = 0; i < 100 && !ReadOrEmpty(file).Contains(text); i++) {
            Thread.Sleep(50);
        }
        Assert.Contains(text, ReadOrEmpty(file));
    }

    static string ReadOrEmpty(string file) {
        // The file may be absent or mid-write. IOException also covers missing files and folders,
        // so either reads as "".
        try { return File.ReadAllText(file); } catch (IOException) { return ""; }
    }
}
