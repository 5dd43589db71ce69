/*
 * Tests activation, the update check and adverts through StartupPlatform, with a local HTTP
 * listener standing in for both servers. Serve points the app at the listener through environment
 * variables; tests subscribe to the result first, then start app.Checks and wait with a timeout
 * that turns no result into null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Text;
using System.Threading;
using DraleRel;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Xunit;
using HotKey = System.Tuple<int, Microsoft.FSharp.Collections.FSharpList<int>, bool>;

public class UpdateAndLicenceTests {
    static FSharpFunc<A, B> F<A, B>(Func<A, B> f) => FuncConvert.FromFunc(f);

    /// <summary>Serves the given paths on a free loopback port; both servers' addresses point at it.</summary>
    static HttpListener Serve(Dictionary<string, byte[]> files) {
        // Port 0 makes the OS pick a free port; it is released so HttpListener can bind it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        var listener = new HttpListener();
        listener.Prefixes.Add($"http://127.0.0.1:{port}/");
        listener.Start();
        // Process-wide variables, so they must be set before Checks runs.
        Environment.SetEnvironmentVariable("UPDATE_SERVER_URL", $"http://127.0.0.1:{port}/");
        Environment.SetEnvironmentVariable("ADVERT_SERVER_URL", $"http://127.0.0.1:{port}/ads/");
        // Background thread serves until the listener is disposed, when GetContext throws and the
        // thread ends; the path must match exactly, queries are ignored, and unknown paths get an
        // empty 404.
        new Thread(() => {
            while (true) {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                if (files.TryGetValue(context.Request.Url.AbsolutePath, out byte[] body)) {
                    context.Response.OutputStream.Write(body, 0, body.Length);
                } else {
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    [Fact]
    public void ACodeEnteredIsRefusedAndTheSettingsAreSaved() {
        var app = new StartupPlatform(0);
        int saves = app.Saves;
        // The code 1-2-3-4-5-6 comes back as an invalid-code failure, the licence stays off and
        // the settings are saved exactly once.
        var result = FSharpAsync.RunSynchronously(app.Upgrade.Activate.Value.Invoke(Tuple.Create<ushort, ushort, ushort, ushort, ushort, ushort>(1, 2, 3, 4, 5, 6)), null, null);
        Assert.True(((ViewModel.ActivationResult.Failure)result).Item.IsInvalidCode);
        Assert.True(app.About.LicencingStatus.Value.IsNotLicenced);
        Assert.False(app.Tools.isPro.Value);
        Assert.Equal(saves + 1, app.Saves);
    }

    [Fact]
    public void AMalformedCodeOnTheCommandLineIsRefusedBeforeAnyCall() {
        // A code with a non-numeric part given after -a causes no save within 300 ms.
        var app = new StartupPlatform(0, "-a", "12-34-zz-1-2-3");
        int saves = app.Saves;
        Thread.Sleep(300);
        Assert.Equal(saves, app.Saves);
    }

    [Theory]
    [InlineData("2.2.0", "free?x=1&clientVersion=2.1.0")]
    [InlineData("2.1.0.1", "free?x=1&clientVersion=2.1.0")]
    [InlineData("2.0.9", null)]
    public void AnUpdateResponseNewerThanTheAppGivesTheNotice(string latest, string link) {
        var app = new StartupPlatform(0);
        var json = "{\"mainWebsite\":\"site\",\"latestVersion\":\"" + latest + "\",\"latestWindows\":\"free?x=1\",\"latestProWindows\":\"pro?x=1\"}";
        using (Serve(new Dictionary<string, byte[]> { ["/"] = Encoding.UTF8.GetBytes(json) })) {
            var notice = app.Tools.ShowUpdateScreen.Timeout(TimeSpan.FromSeconds(link == null ? 1 : 10)).Select(n => n.downloadLink).Catch(Observable.Return<string>(null)).FirstAsync().ToTask();
            FSharpAsync.Start(app.Checks, null);
            Assert.Equal(link, notice.Result);
        }
    }

    [Fact]
    public void AnAdvertIsPublishedForAFreeUser() {
        var app = new StartupPlatform(0);
        Guid id = Guid.NewGuid(), id2 = Guid.NewGuid();
        // One image advert naming two media ids, each served as a one-byte file, with a German
        // localised title.
        var ads = "[{\"Media\":{\"Case\":\"Image\",\"Fields\":[\"" + id + "\",\"" + id2 + "\"]},\"ClientUrl\":\"client\",\"LocalTitle\":\"title\",\"LocalUrls\":[{\"Item1\":\"de\",\"Item2\":\"Titel\"}]}]";
        var files = new Dictionary<string, byte[]> { ["/ads/adverts.json"] = Encoding.UTF8.GetBytes(ads), ["/ads/" + id] = new byte[] { 1 }, ["/ads/" + id2] = new byte[] { 2 } };
        using (Serve(files)) {
            var advert = app.Adverts.Advertisment.Timeout(TimeSpan.FromSeconds(10)).Catch(Observable.Return<ViewModel.Advertising.Advertisment>(null)).FirstAsync().ToTask();
            FSharpAsync.Start(app.Checks, null);
            var published = advert.Result;
            // The second id's bytes land in advertisingCache as a png, the published media names
            // the first id with .png, and the first localised text is Titel.
            Assert.True(File.Exists(Path.Combine(app.Dir, "advertisingCache", id2 + ".png")));
            Assert.Equal(id + ".png", (published?.media as ViewModel.Advertising.Media.Image)?.Item1);
            Assert.Equal("Titel", published?.localisedText.Head.Item2);
        }
    }
}
