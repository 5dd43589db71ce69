/*
 * Polls an update server roughly daily for the life of the task and passes each answer to the view
 * models and shared references. checkForUpdatesForever calls checkForUpdate, waits 24 hours and
 * repeats, dropping any exception so a failed check only skips that round. checkForUpdate builds
 * the channel URL, sends a request carrying the app version, reads the response and hands the JSON
 * to applyUpdateResponse.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Microsoft.FSharp.Core;
using static ViewModel;

namespace DraleRel
{
    public static partial class Intialise
    {
        [Serializable]
        public class EPExceptionHandler
        {
            /// <summary>
            /// Defaults to a handler that ignores its argument, so invoking it before another is
            /// assigned does nothing.
            /// </summary>
            internal FSharpFunc<UnhandledExceptionEventArgs, Unit> handler = FuncConvert.FromAction<UnhandledExceptionEventArgs>(_ => { });
        }

        internal static async Task checkForUpdatesForever<Key, StrokeItem, TextItem>(
                IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars,
                ToolsViewModel toolbarViewModel,
                SettingsViewModel<Key> settingsViewModel,
                FSharpRef<string> mainWebsite,
                FSharpRef<string> latestVersion,
                FSharpRef<string> latestVersionDownload,
                FSharpFunc<string, int[]> versionToArray)
        {
            while (true)
            {
                try
                {
                    await checkForUpdate(pars, toolbarViewModel, settingsViewModel, mainWebsite, latestVersion, latestVersionDownload, versionToArray);
                }
                catch (Exception)
                {
                }

                // The delay starts after the check ends, so checks are 24 hours plus the check's
                // duration apart.
                await Task.Delay(TimeSpan.FromHours(24));
            }
        }

        private static async Task checkForUpdate<Key, StrokeItem, TextItem>(
                IntialiseEpicPenParams<Key, StrokeItem, TextItem> pars,
                ToolsViewModel toolbarViewModel,
                SettingsViewModel<Key> settingsViewModel,
                FSharpRef<string> mainWebsite,
                FSharpRef<string> latestVersion,
                FSharpRef<string> latestVersionDownload,
                FSharpFunc<string, int[]> versionToArray)
        {
            string channel;
            if (pars.platform.IsMac)
            {
                channel = pars.isBeta ? "mac/beta" : "mac";
            }
            else
            {
                // Example: a non-beta, non-Mac build gets an empty channel, so site is just
                // Common.updateServerUrl; a beta Mac build appends "mac/beta".
                channel = pars.isBeta ? "beta" : "";
            }

            var site = $"{Common.updateServerUrl}{channel}";

            // These ServicePointManager settings are process-wide and apply to connections created
            // afterwards, including this request's.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            var webRequest = WebRequest.CreateHttp(site);
            webRequest.Accept = "*/*";

            // The header name depends on pars.namedVersionHeader, and the value is always pars.appVersion.
            var versionHeader = pars.namedVersionHeader ? "x-melritra-version" : "x-melritra--version";
            webRequest.Headers.Add(versionHeader, pars.appVersion);

            var webRequestResponse = await webRequest.GetResponseAsync();

            var json = await readUpdateResponse(webRequestResponse);

            await applyUpdateResponse(pars, toolbarViewModel, settingsViewModel, mainWebsite, latestVersion, latestVersionDownload, versionToArray, json);
        }
    }
}
