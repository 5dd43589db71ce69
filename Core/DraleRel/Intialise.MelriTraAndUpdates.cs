/*
 * Builds the app's start-up task, which runs the start-up routine, then runs the update check and
 * a one-time advert fetch side by side, and holds the helpers that read and apply an update
 * server's JSON reply. Three mutable reference cells hold the site, latest version and download
 * link, and are passed on to the update loop. applyUpdateResponse parses the reply and fills these
 * cells. It may force an update through performUpdate, which hides the toolbar, starts the
 * download and quits. Otherwise it compares versions and, when the user allows it, raises the
 * update screen.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using static ViewModel;
using System.Reactive.Subjects;
using static Common;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using FSharp.Control.Reactive;

namespace DraleRel
{
    public static partial class Intialise
    {
        /// <summary>
        /// Each read of this property creates a new request, but Delay defers reading the reply
        /// until the returned async is run.
        /// </summary>
        public static FSharpAsync<string> email
        {
            get
            {
                var req = WebRequest.Create(new Uri("https://api.updatehost.example/account"));

                var command = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<string>>.FromConverter(_ => FSharpAsync.AwaitTask(readEmail(req))));

                return command;
            }
        }

        /// <summary>
        /// Any failure, in the request or the read, is written to the console and turns into an
        /// empty string, so callers can't tell an error from an empty reply.
        /// </summary>
        private static async Task<string> readEmail(WebRequest req)
        {
            try
            {
                var reponse = await req.GetResponseAsync();

                using (var stream = new StreamReader(reponse.GetResponseStream()))
                {
                    return await stream.ReadToEndAsync();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                return "";
            }
        }

        /// <summary>
        /// The program's start: runs the start-up (startMelriTra) and gives the update check, every
        /// 24 hours, and the advert, for the platform to start.
        /// </summary>
        public static FSharpAsync<Unit> intialiseMelriTra<Key, StrokeItem, TextItem>(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars)
        {
            // Item1 is the toolbar, Item2 the settings and Item3 the advert view model, as the
            // calls below use them.
            Tuple<ToolsViewModel, SettingsViewModel<Key>, AdvertisingViewModel> viewModels = startMelriTra(pars);

            // These start empty and are shared with the update loop as reference cells.
            var mainWebsite = new FSharpRef<string>("");
            var latestVersion = new FSharpRef<string>("");
            var latestVersionDownload = new FSharpRef<string>("");

            // Splits on dots and parses each part, so "1.2.10" becomes [1, 2, 10]. Int32.Parse
            // throws on any non-numeric part, such as a suffix like "1.2-beta".
            FSharpFunc<string, int[]> versionToArray = FuncConvert.FromFunc<string, int[]>(version => version.Split('.').Select(part => Int32.Parse(part)).ToArray());

            var listenCommand = ExtraTopLevelOperators.DefaultAsyncBuilder.Delay(FSharpFunc<Unit, FSharpAsync<Unit>>.FromConverter(_ =>
                FSharpAsync.AwaitTask(checkForUpdatesForever(pars, viewModels.Item1, viewModels.Item2, mainWebsite, latestVersion, latestVersionDownload, versionToArray))));

            // The advert is fetched once; like a failed update check, a failed advert is ignored.
            var advertCommand = FSharpAsync.Ignore(FSharpAsync.Catch(Advertising.showAdvertisment(pars.persistence, FuncConvert.FromFunc<string, HttpWebRequest>(url => WebRequest.CreateHttp(url)), "advertisingCache", viewModels.Item1.isPro, viewModels.Item3, reportAdvertisment)));

            // Parallel finishes only when both tasks finish and fails if either fails, so an error
            // in the update loop ends the whole start-up task. Ignore drops the unit results.
            return FSharpAsync.Ignore(FSharpAsync.Parallel(new[] { listenCommand, advertCommand }));
        }

        /// <summary>
        /// An advert's impression or click, written to the trace.
        /// </summary>
        private static FSharpFunc<string, FSharpFunc<Advertisment, FSharpFunc<Unit, Unit>>> reportAdvertisment =>
            FuncConvert.FromFunc<string, FSharpFunc<Advertisment, FSharpFunc<Unit, Unit>>>(kind => FuncConvert.FromFunc<Advertisment, FSharpFunc<Unit, Unit>>(advertisment => FuncConvert.FromFunc<Unit, Unit>(unitVar => {
                Core.trace("advert " + kind + ": " + advertisment.ClientUrl);
                // Unit is null when seen from C#.
                return null;
            })));

            private static FSharpFunc<Tuple<string, string>, Unit> performUpdate<Key, StrokeItem, TextItem>(IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars, ToolsViewModel toolbarViewModel)
            {
                // The returned function hides the toolbar and ink first, so nothing is drawn while
                // the update runs. It then shows the download progress, hands the URL to the
                // update call, waits five seconds so that call can begin, and quits the app.
                return FSharpFunc<Tuple<string, string>, Unit>.FromConverter(tupledArg =>
                {
                    var location = tupledArg.Item1;
                    var url = tupledArg.Item2;

                    toolbarViewModel.Visible.OnNext(false);
                    toolbarViewModel.InkVisible.OnNext(false);
                    
                    pars.startDownload.Invoke(new Tuple<string, string, bool>("Downloading Update", location, false));
    
                    pars.performUpdate.Invoke(url);
                    System.Threading.Thread.Sleep(5000);
                    toolbarViewModel.QuitClicked.OnNext(null);

                    return null;
                });
            }

            /// <summary>
            /// Unlike readEmail, errors here are not caught and reach the caller. Disposing the
            /// reader also closes the response stream.
            /// </summary>
            internal static async Task<string> readUpdateResponse(WebResponse reponse)
            {
                string response;
                using (var stream = new StreamReader(reponse.GetResponseStream()))
                {
                    response = await stream.ReadToEndAsync();
                }
                return response;
            }

            internal static async Task applyUpdateResponse<Key, StrokeItem, TextItem>(
                IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars,
                ToolsViewModel toolbarViewModel,
                SettingsViewModel<Key> settingsViewModel,
                FSharpRef<string> mainWebsite,
                FSharpRef<string> latestVersion,
                FSharpRef<string> latestVersionDownload,
                FSharpFunc<string, int[]> versionToArray,
                string response)
            {
                // OptionConverter maps JSON fields onto F# option members. An absent option is
                // null in C#, which is why the checks below compare with null.
                var responseObj = Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateReponse>(response, new Newtonsoft.Json.JsonConverter[] { new OptionConverter() });

                mainWebsite.Value = responseObj.mainWebsite;
                latestVersion.Value = responseObj.latestVersion;
                // Pro users get the pro download link, all others the standard one.
                latestVersionDownload.Value = toolbarViewModel.isPro.Value ? responseObj.latestProWindows : responseObj.latestWindows;

                var shutdown = performUpdate(pars, toolbarViewModel);

                if (responseObj.shutdownVersions != null)
                {
                    var shutdownVersions = responseObj.shutdownVersions.Value;
                    var x = pars.appVersion;

                    var exists = SeqModule.TryFind(FSharpFunc<string, bool>.FromConverter(item => string.Equals(x, item)), shutdownVersions);

                    if (exists == null)
                        shutdown.Invoke(new Tuple<string, string>("The beta period for this build of MelriTra has expired. Please update at https://www.inkvendor.example/update", "https://www.inkvendor.example/update"));
                }

                // An updateInfo entry forces an update whatever the version comparison or the
                // user's update setting says.
                if (responseObj.updateInfo != null)
                {
                    var info = responseObj.updateInfo.Value;
                    shutdown.Invoke(new Tuple<string, string>(info.message, info.url));
                }

                // Returns true only when ver1 is strictly greater at the first index where the two
                // differ. For example, 1.2.10 against 1.2.9 gives true, and 1.2.0 against 1.2.0
                // reaches the end of ver1 and gives false. Parts missing from ver2 count as zero.
                bool intArrayCompare(int[] ver1, int[] ver2, int index)
                {
                    while (true)
                    {
                        if (index == ver1.Length)
                        {
                            return false;
                        }
                        var part2 = index < ver2.Length ? ver2[index] : 0;
                        if (ver1[index] > part2)
                        {
                            return true;
                        }
                        if (ver1[index] < part2)
                        {
                            return false;
                        }

                        index = index + 1;
                    }
                }

                // Is true only when the server's version is newer than the running one. For
                // example, latest "1.3" against app "1.2.5" compares [1, 3] with [1, 2, 5], and 3
                // > 2 at index 1 gives true. Extra parts in the app version beyond the latest's
                // length are never looked at.
                bool newAvailable = intArrayCompare(versionToArray.Invoke(latestVersion.Value), versionToArray.Invoke(pars.appVersion), 0);
                        
                // The screen is shown only when the user has update checks on and the build is not
                // from the Microsoft Store.
                if (newAvailable && settingsViewModel.checkForUpdates.Value && !pars.isMSStore)
                {
                    // A download value of D with app version 1.2.0 gives "D&clientVersion=1.2.0",
                    // so the download value is expected to already contain a query string.
                    var upgradeDesc = string.Format("{0}&clientVersion={1}", latestVersionDownload.Value, pars.appVersion);
                    toolbarViewModel.ShowUpdateScreen.OnNext(new UpdateScreenInfo(pars.appVersion, latestVersion.Value, upgradeDesc));
                }
            }
    }
}
