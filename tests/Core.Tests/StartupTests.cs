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
        p.Tools.ClearClicked.OnNext(null);
        Assert.All(p.Windows, Assert.Empty);
        p.Tools.UndoClicked.OnNext(null);
        Assert.Equal(new[] { "a" }, p.Windows[0]);
        Assert.Equal(new[] { "b" }, p.Windows[1]);
    }

    [Fact]
    public void HotkeysRunTheirActionButProToolsNotForAFreeUser() {
        var p = new StartupPlatform(1);
        p.Press[p.Settings.PencilHotkey]();
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
        p.Press[p.Settings.LineHotKey]();
        Assert.Equal(ViewModel.BrushMode.Pencil, p.Tools.BrushMode.Value);
    }

    [Fact]
    public void ChangingASettingWritesTheSettingsFile() {
        var p = new StartupPlatform(1);
        string file = Path.Combine(p.Dir, global::Settings.settingsFileName);
        p.Settings.HotkeysEnabled.OnNext(false);
        for (int i = 0; i < 100 && !(File.Exists(file) && ReadOrEmpty(file).Contains("\"enableHotkeys\":false")); i++) {
            Thread.Sleep(50);
        }
        Assert.Contains("\"enableHotkeys\":false", ReadOrEmpty(file));
    }

    static string ReadOrEmpty(string file) {
        try { return File.ReadAllText(file); } catch (IOException) { return ""; }
    }
}
