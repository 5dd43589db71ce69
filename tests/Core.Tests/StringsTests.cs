using Xunit;

public class StringsTests {
    [Fact]
    public void ALabelReadsInEnglishAndAMissingTranslationFallsBackToIt() {
        var label = UIStrings.Strings.menu_settings;
        Assert.Equal("Settings", UIStrings.getString(ViewModel.Lang.EN, label));
        // "---" marks a missing German text, which getString must replace with the English one.
        Assert.Equal("---", System.Linq.Enumerable.First(label, e => e.Item1.Equals(ViewModel.Lang.DE)).Item2);
        Assert.Equal("Settings", UIStrings.getString(ViewModel.Lang.DE, label));
        Assert.NotEqual(UIStrings.getString(ViewModel.Lang.EN, UIStrings.Strings.about_forpersonaluseonly), UIStrings.getString(ViewModel.Lang.EN, UIStrings.Strings.about_businesslicence));
    }
}
