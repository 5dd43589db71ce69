using System;
using System.IO;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Xunit;

public class SettingsTests {
    /// <summary>
    /// Each default hotkey has the same modifier list (17, 16) and flag, so only the key code tells
    /// them apart.
    /// </summary>
    static Tuple<int, FSharpList<int>, bool> Hotkey(int key) =>
        new Tuple<int, FSharpList<int>, bool>(key, ListModule.OfArray(new[] { 17, 16 }), true);

    static Settings.CreateDefaultSettingsParams<int> DefaultParams() =>
        new Settings.CreateDefaultSettingsParams<int>(
            Hotkey(1), Hotkey(2), Hotkey(3), Hotkey(4), Hotkey(5), Hotkey(6), Hotkey(7), Hotkey(8),
            Hotkey(9), Hotkey(10), Hotkey(11), Hotkey(12), Hotkey(13), Hotkey(14), Hotkey(15), Hotkey(16),
            Hotkey(17), Hotkey(18), Hotkey(19), Hotkey(20), Hotkey(21), Hotkey(22), Hotkey(23), "shots");

    /// <summary>
    /// Each test gets its own new folder, so no test reads a settings file written by another.
    /// </summary>
    static string NewStorageDir() =>
        Path.Combine(Path.GetTempPath(), "settings-tests-" + Guid.NewGuid().ToString("N"));

    static Settings.EPSettings<int> Load(string dir) =>
        FSharpAsync.RunSynchronously(Settings.loadSettings(Settings.createFileSystem<int>(dir), DefaultParams()), null, null).Item1;

    [Fact]
    public void ChangedSettingsComeBackEqualAfterSaveAndLoad() {
        string dir = NewStorageDir();
        Settings.EPSettings<int> settings = Settings.createDefaultSettings(DefaultParams());
        settings.brushColor = FSharpOption<ViewModel.Color>.Some(new ViewModel.Color(200, 10, 30));
        settings.brushSize = ViewModel.PenSize.VeryLarge;
        settings.highlighterSize = FSharpOption<ViewModel.PenSize>.Some(ViewModel.PenSize.Small);
        settings.undoHotkey = new Tuple<int, FSharpList<int>, bool>(90, ListModule.OfArray(new[] { 17 }), false);
        settings.language = FSharpOption<Settings.LangugaeMode>.Some(Settings.LangugaeMode.NewSpecified(ViewModel.Lang.DE));
        // 0xBEEF is above 32767, so the round trip must keep the full unsigned 16-bit range.
        settings.licence = FSharpOption<Settings.LicenceSettings>.Some(new Settings.LicenceSettings(
            new Tuple<ushort, ushort, ushort, ushort, ushort, ushort>(1, 2, 3, 4, 5, 0xBEEF),
            new ViewModel.LicenceInfo(ViewModel.LicenceType.Business, "Ada", "sig"),
            FSharpOption<string>.Some("sig")));
        // A negative x must survive the file format too.
        settings.lastScreenPos = FSharpOption<Tuple<int, int>>.Some(new Tuple<int, int>(-5, 40));
        settings.checkForUpdatesOnStartup = FSharpOption<bool>.Some(false);

        FSharpAsync.RunSynchronously(Settings.createFileSystem<int>(dir).saveSettings.Invoke(settings), null, null);

        Assert.True(File.Exists(Path.Combine(dir, Settings.settingsFileName)));
        // The loaded settings must equal the saved ones field by field, not just as the same
        // reference.
        Assert.Equal(settings, Load(dir));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("{\"brushSize\": {\"Case\": ")]
    public void MissingOrCorruptFileGivesTheDefaults(string fileText) {
        string dir = NewStorageDir();
        // With null the folder is never created, so the load finds no folder and no file.
        if (fileText != null) {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, Settings.settingsFileName), fileText);
        }
        Assert.Equal(Settings.createDefaultSettings(DefaultParams()), Load(dir));
    }
}
