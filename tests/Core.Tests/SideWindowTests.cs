using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using Microsoft.FSharp.Core;
using SideWindows;
using Xunit;
using static ViewModel;

public class SideWindowTests {
    /// <summary>
    /// The image loader returns the resource name itself, so no stream is read.
    /// </summary>
    static readonly FSharpFunc<Tuple<string, Stream>, object> Names = FuncConvert.FromFunc<Tuple<string, Stream>, object>(t => t.Item1);

    static FSharpFunc<string, Unit> Record(List<string> opened) => FuncConvert.FromFunc<string, Unit>(url => { opened.Add(url); return null; });

    static CrossPlatformUI.Content Find(CrossPlatformUI.Content c, string name) {
        // None is null in C#, so ?. turns an element with no name into a non-match.
        if (CrossPlatformUI.getContentContainer(c).name.Value?.Value == name) return c;
        // Only grids, canvases and stack panels have children; every other case ends the search
        // here.
        if (!(c.IsGrid || c.IsCanvas || c.IsStackPanel)) return null;
        // Depth first, in child order: the first element with the name wins.
        return CrossPlatformUI.getContentChildren(c).Value.Select(child => Find(child, name)).FirstOrDefault(found => found != null);
    }

    static string Text(SideWindow w, string name) => ((CrossPlatformUI.Content.TextBlock)Find(w.SideWindowContent, name)).Item2.text.Value;

    // Built as the side menu builds it: the factory gets the params and calls the constructor.
    static SideWindow OpenAbout(LicencingStatus status) =>
        new SideWindowsCrossPlatform.AboutSideWindow(new CreateAboutSideWindowParam(
            new AboutViewModel("0123456789abcdef", FSharpOption<DateTime>.Some(new DateTime(2024, 5, 1)), Tuple.Create(2, 5, 1), false, false, new BehaviorSubject<LicencingStatus>(status)),
            new BehaviorSubject<Lang>(Lang.EN), new BehaviorSubject<bool>(true), new BehaviorSubject<bool>(false), FuncConvert.FromFunc<Unit, Unit>(u => null),
            Names, false, Record(new List<string>()), FuncConvert.FromFunc<FSharpFunc<Unit, Unit>, Unit>(f => f.Invoke(null)), false));

    [Fact]
    public void AboutShowsVersionAndThePersonalUseTextWhenUnlicensed() {
        var about = OpenAbout(LicencingStatus.NotLicenced);
        Assert.Equal("Version 2.5.1", Text(about, "versionTextBlock"));
        Assert.Equal("©2024 Contoso Corporation", Text(about, "CodeByRun"));
        Assert.Equal("For personal use only", Text(about, "licenceTypeTextBlock"));
        // When unlicensed, the licensee line is empty rather than hidden.
        Assert.Equal("", Text(about, "LicenceeNameTextBlock"));
    }

    [Fact]
    public void HelpButtonOpensItsLinkThroughOpenURL() {
        var opened = new List<string>();
        var help = new SideWindowsCrossPlatform.HelpSideWindow(new CreateHelpSideWindowParam(new BehaviorSubject<Lang>(Lang.EN), new BehaviorSubject<bool>(true), false, Record(opened)));
        // A mouse-up on the button's container counts as the click.
        CrossPlatformUI.getContentContainer(Find(help.SideWindowContent, "faqButton")).mouseUp.OnNext(new CrossPlatformUI.MouseArgs(new CrossPlatformUI.Point(0, 0), false));
        // The link must go through the openURL function, once, and nothing else may be opened.
        Assert.Equal(new[] { "http://helpdesk.example/faq" }, opened);
    }
}
