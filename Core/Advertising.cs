/*
 * Fetches the advert list from the advert server, picks one advert at random, makes sure its two
 * media files are in a local cache folder, and then publishes it to the advertising view model.
 * The public functions return delayed async computations, so no request is made until the
 * computation is run. The nested function classes are the steps of that pipeline, each capturing
 * what the next step needs. For every step, the flow is: list download, random choice, one cache
 * lookup per file, a download and write only when the lookup finds nothing, media description,
 * then the Pro check and publishing. An empty advert list ends the computation at once with
 * nothing published.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reactive.Subjects;

using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Reflection;

using Newtonsoft.Json;
using static Common;
using static Settings;
using static ViewModel;

public static partial class Advertising
{
    internal partial class DownloadIfNotCached<HK> : FSharpFunc<FSharpOption<Stream>, FSharpAsync<Unit>>
    {
        [DebuggerNonUserCode()]
        internal DownloadIfNotCached(EPFileSystem<HK> fileSystem, FSharpFunc<string, HttpWebRequest> createWebRequest, string advertisingCacheFolderName, FSharpAsyncBuilder builder, Guid mediaId, string localPath) : base()
        {
            this.fileSystem = fileSystem;
            this.createWebRequest = createWebRequest;
            this.advertisingCacheFolderName = advertisingCacheFolderName;
            this.builder = builder;
            this.mediaId = mediaId;
            this.localPath = localPath;
        }

        /// <summary>
        /// Runs after the cache lookup for one file; it yields an empty computation when the file
        /// is found, otherwise a computation that downloads and stores it.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(FSharpOption<Stream> cachedFile)
        {
            // Some stream means the file is already in the cache folder, so nothing is fetched and
            // the stream itself is not read.
            if (FSharpOption<Stream>.get_IsSome(cachedFile))
                return builder.Zero();

            // The media URL is the server base plus the Guid's default text form, for example a
            // base ending in "/" plus "3f2a…-…", which is also the file name stem used for the
            // cached copy.
            var request = createWebRequest.Invoke(advertServerUrl + mediaId.ToString());
            var getResponse = WebExtensions.AsyncGetResponse(request);
            var saveResponse = new Advertising.SaveDownloadedMedia<HK>(fileSystem, advertisingCacheFolderName, builder, localPath);
            // The web response must complete before the save step runs, because the save step
            // reads the body from that response.
            return AsyncPrimitives.MakeAsync<Unit>(new Advertising.BindResponseToSave(getResponse, saveResponse));
        }
    }

    /// <summary>
    /// Chains a cache lookup, whose result is an optional stream, to the step that decides from
    /// that result whether to download.
    /// </summary>
    [Serializable]
    internal class BindCacheLookupToDownload : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<FSharpOption<Stream>> computation;
        public FSharpFunc<FSharpOption<Stream>, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode()]
        internal BindCacheLookupToDownload(FSharpAsync<FSharpOption<Stream>> computation, FSharpFunc<FSharpOption<Stream>, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal class CacheMediaFile<HK> : FSharpFunc<Tuple<string, Guid>, FSharpAsync<Unit>>
    {
        public EPFileSystem<HK> fileSystem;
        public FSharpFunc<string, HttpWebRequest> createWebRequest;
        public string advertisingCacheFolderName;
        public FSharpAsyncBuilder builder;
        [DebuggerNonUserCode()]
        internal CacheMediaFile(EPFileSystem<HK> fileSystem, FSharpFunc<string, HttpWebRequest> createWebRequest, string advertisingCacheFolderName, FSharpAsyncBuilder builder) : base()
        {
            this.fileSystem = fileSystem;
            this.createWebRequest = createWebRequest;
            this.advertisingCacheFolderName = advertisingCacheFolderName;
            this.builder = builder;
        }

        /// <summary>
        /// Called once per (file name, media id) pair; the lookup and the download decision are
        /// both scoped to the advertising cache folder.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Tuple<string, Guid> fileAndMediaId)
        {
            // Each pair is file name first and media id second, matching the list built in FetchAdvertMedia.
            var mediaId = fileAndMediaId.Item2;
            var fileString = fileAndMediaId.Item1;
            // Load takes the folder as Some and the bare file name, and its result is an optional
            // stream that is None when the file is absent.
            var cachedFile = fileSystem.Load.Invoke(new Tuple<FSharpOption<string>, string>(FSharpOption<string>.Some(advertisingCacheFolderName), fileString));
            // The file name is passed along so that a downloaded file is written under the same
            // name the lookup used, and the next run will find it.
            var download = new Advertising.DownloadIfNotCached<HK>(fileSystem, createWebRequest, advertisingCacheFolderName, builder, mediaId, fileString);
            return AsyncPrimitives.MakeAsync<Unit>(new Advertising.BindCacheLookupToDownload(cachedFile, download));
        }
    }

    /// <summary>
    /// Completes an async step immediately with a media value that is already built.
    /// </summary>
    [Serializable]
    internal class ReturnMedia : FSharpFunc<AsyncActivation<ViewModel.Advertising.Media>, AsyncReturn>
    {
        public ViewModel.Advertising.Media value;
        [DebuggerNonUserCode()]
        internal ReturnMedia(ViewModel.Advertising.Media value) : base()
        {
            this.value = value;
        }

        public override AsyncReturn Invoke(AsyncActivation<ViewModel.Advertising.Media> ctxt)
        {
            return ctxt.OnSuccess(value);
        }
    }

    /// <summary>
    /// Builds the view-model media description once both files are cached; it holds only the file
    /// names, not full paths.
    /// </summary>
    [Serializable]
    internal class MakeCachedMedia : FSharpFunc<Unit, FSharpAsync<ViewModel.Advertising.Media>>
    {
        public Advertisment chosenAdvertisment;
        public FSharpAsyncBuilder builder;
        public string x2LocalFilePath;
        public string localFilePath;
        [DebuggerNonUserCode()]
        internal MakeCachedMedia(Advertisment chosenAdvertisment, FSharpAsyncBuilder builder, string x2LocalFilePath, string localFilePath) : base()
        {
            this.chosenAdvertisment = chosenAdvertisment;
            this.builder = builder;
            this.x2LocalFilePath = x2LocalFilePath;
            this.localFilePath = localFilePath;
        }

        public override FSharpAsync<ViewModel.Advertising.Media> Invoke(Unit unitVar)
        {
            // The Video case gives video media, and any other case gives image media, with the
            // main file first and the x2 file second.
            var media = chosenAdvertisment.Media is Media.Video
                ? ViewModel.Advertising.Media.NewVideo(localFilePath, x2LocalFilePath)
                : ViewModel.Advertising.Media.NewImage(localFilePath, x2LocalFilePath);
            return AsyncPrimitives.MakeAsync<ViewModel.Advertising.Media>(new Advertising.ReturnMedia(media));
        }
    }

    /// <summary>
    /// Ignores its unit argument and hands back the computation that yields the media, so that it
    /// can follow the downloads in a bind.
    /// </summary>
    [Serializable]
    internal class ContinueWithMedia : FSharpFunc<Unit, FSharpAsync<ViewModel.Advertising.Media>>
    {
        public FSharpAsync<ViewModel.Advertising.Media> computation2;
        [DebuggerNonUserCode()]
        internal ContinueWithMedia(FSharpAsync<ViewModel.Advertising.Media> computation2) : base()
        {
            this.computation2 = computation2;
        }

        public override FSharpAsync<ViewModel.Advertising.Media> Invoke(Unit unitVar0)
        {
            return computation2;
        }
    }

    /// <summary>
    /// Runs all the downloads first and only then the step that produces the media, so the media is
    /// never reported before its files are written.
    /// </summary>
    [Serializable]
    internal class BindDownloadsToMedia : FSharpFunc<AsyncActivation<ViewModel.Advertising.Media>, AsyncReturn>
    {
        public FSharpAsync<Unit> computation1;
        public FSharpFunc<Unit, FSharpAsync<ViewModel.Advertising.Media>> part2;
        [DebuggerNonUserCode()]
        internal BindDownloadsToMedia(FSharpAsync<Unit> computation1, FSharpFunc<Unit, FSharpAsync<ViewModel.Advertising.Media>> part2) : base()
        {
            this.computation1 = computation1;
            this.part2 = part2;
        }

        public override AsyncReturn Invoke(AsyncActivation<ViewModel.Advertising.Media> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation1, part2);
        }
    }

    [Serializable]
    internal class FetchAdvertMedia<HK> : FSharpFunc<Unit, FSharpAsync<ViewModel.Advertising.Media>>
    {
        public EPFileSystem<HK> fileSystem;
        public FSharpFunc<string, HttpWebRequest> createWebRequest;
        public Advertisment chosenAdvertisment;
        public string advertisingCacheFolderName;
        public FSharpAsyncBuilder builder;
        [DebuggerNonUserCode()]
        internal FetchAdvertMedia(EPFileSystem<HK> fileSystem, FSharpFunc<string, HttpWebRequest> createWebRequest, Advertisment chosenAdvertisment, string advertisingCacheFolderName, FSharpAsyncBuilder builder) : base()
        {
            this.fileSystem = fileSystem;
            this.createWebRequest = createWebRequest;
            this.chosenAdvertisment = chosenAdvertisment;
            this.advertisingCacheFolderName = advertisingCacheFolderName;
            this.builder = builder;
        }

        /// <summary>
        /// Works out the two media ids and file names, caches both files in order, and then yields
        /// the media description.
        /// </summary>
        public override FSharpAsync<ViewModel.Advertising.Media> Invoke(Unit unitVar)
        {
            var media = chosenAdvertisment.Media;
            // The first Guid of the case is the main media and the second is the x2 media; a case
            // other than Video or Image would fail the cast.
            var mediaIds = media is Media.Video video
                ? new Tuple<Guid, Guid>(video.Item1, video.Item2)
                : new Tuple<Guid, Guid>(((Media.Image)media).Item1, ((Media.Image)media).Item2);
            var x2MediaId = mediaIds.Item2;
            var mediaId = mediaIds.Item1;

            // Videos are stored as ".mp4" and images as ".png", named by Guid: a Video with ids A
            // and B gives "A.mp4" and "B.mp4".
            var fileNames = media is Media.Video videoMedia
                ? new Tuple<string, string>(videoMedia.Item1.ToString() + ".mp4", videoMedia.Item2.ToString() + ".mp4")
                : new Tuple<string, string>(((Media.Image)media).Item1.ToString() + ".png", ((Media.Image)media).Item2.ToString() + ".png");
            var x2LocalFilePath = fileNames.Item2;
            var localFilePath = fileNames.Item1;

            // The list holds the main file first and the x2 file second, and the loop below visits
            // them in that order.
            var files = FSharpList<Tuple<string, Guid>>.Cons(
                new Tuple<string, Guid>(localFilePath, mediaId),
                FSharpList<Tuple<string, Guid>>.Cons(
                    new Tuple<string, Guid>(x2LocalFilePath, x2MediaId),
                    FSharpList<Tuple<string, Guid>>.Empty));
            // For runs the cache step for each pair one after another, so the x2 file is looked up
            // only after the main file is settled.
            var downloads = builder.For(files, new Advertising.CacheMediaFile<HK>(fileSystem, createWebRequest, advertisingCacheFolderName, builder));
            // Delay keeps the media description from being built until the downloads have
            // finished.
            var result = builder.Delay(new Advertising.MakeCachedMedia(chosenAdvertisment, builder, x2LocalFilePath, localFilePath));
            return AsyncPrimitives.MakeAsync<ViewModel.Advertising.Media>(new Advertising.BindDownloadsToMedia(downloads, new Advertising.ContinueWithMedia(result)));
        }
    }

    /// <summary>
    /// Turns a matched Lang union case into a Lang value paired with the captured URL.
    /// </summary>
    [Serializable]
    internal class PairLangWithUrl : FSharpFunc<UnionCaseInfo, Tuple<Lang, string>>
    {
        public string text;
        [DebuggerNonUserCode()]
        internal PairLangWithUrl(string text) : base()
        {
            this.text = text;
        }

        public override Tuple<Lang, string> Invoke(UnionCaseInfo typeInfo)
        {
            // MakeUnion is given no field values, so this works only for Lang cases that carry no
            // data.
            return new Tuple<Lang, string>((Lang)FSharpValue.MakeUnion(typeInfo, new object[0], null), text);
        }
    }

    /// <summary>
    /// Tests whether a Lang union case's name equals the captured language code, ignoring case.
    /// </summary>
    [Serializable]
    internal class MatchesLangCode : FSharpFunc<UnionCaseInfo, bool>
    {
        public string langCode;
        [DebuggerNonUserCode()]
        internal MatchesLangCode(string langCode) : base()
        {
            this.langCode = langCode;
        }

        public override bool Invoke(UnionCaseInfo typeInfo)
        {
            // Both sides are lowercased with invariant rules, so a code "EN" matches a case named
            // "En" whatever the current culture is.
            return string.Equals(typeInfo.Name.ToLowerInvariant(), langCode.ToLowerInvariant());
        }
    }

    [Serializable]
    internal class LocalUrlForLang : FSharpFunc<Tuple<string, string>, FSharpOption<Tuple<Lang, string>>>
    {
        [DebuggerNonUserCode()]
        internal LocalUrlForLang() : base()
        {
        }

        /// <summary>
        /// Maps one (language code, URL) pair to Some (Lang, URL) when a Lang case has that name,
        /// otherwise None.
        /// </summary>
        public override FSharpOption<Tuple<Lang, string>> Invoke(Tuple<string, string> langCodeAndUrl)
        {
            var langCode = langCodeAndUrl.Item1;
            var url = langCodeAndUrl.Item2;
            // The Lang cases are read by reflection on every call.
            var langCases = FSharpType.GetUnionCases(typeof(Lang), null);
            // TryFind takes the first case whose name matches; when none matches the result is
            // None, and the caller's Choose drops that pair.
            return OptionModule.Map(new Advertising.PairLangWithUrl(url), ArrayModule.TryFind(new Advertising.MatchesLangCode(langCode), langCases));
        }
    }

    /// <summary>
    /// Receives the cached media and, unless the user is Pro, builds the view-model advert and
    /// pushes it to the view model.
    /// </summary>
    [Serializable]
    internal class mn : FSharpFunc<ViewModel.Advertising.Media, FSharpAsync<Unit>>
    {
        public AdvertisingViewModel viewModel;
        public BehaviorSubject<bool> isPro;
        public FSharpFunc<string, FSharpFunc<Advertisment, FSharpFunc<Unit, Unit>>> getAdvertisingReportingFunction;
        public FSharpAsyncBuilder builder;
        public Advertisment chosenAdvertisment;
        [DebuggerNonUserCode()]
        internal mn(AdvertisingViewModel viewModel, BehaviorSubject<bool> isPro, FSharpFunc<string, FSharpFunc<Advertisment, FSharpFunc<Unit, Unit>>> getAdvertisingReportingFunction, FSharpAsyncBuilder builder, Advertisment chosenAdvertisment) : base()
        {
            this.viewModel = viewModel;
            this.isPro = isPro;
            this.getAdvertisingReportingFunction = getAdvertisingReportingFunction;
            this.builder = builder;
            this.chosenAdvertisment = chosenAdvertisment;
        }

        public override FSharpAsync<Unit> Invoke(ViewModel.Advertising.Media media)
        {
            // The Pro flag is read only here, after both media files have been cached, so Pro
            // users still get the files but see no advert.
            if (isPro.Value)
                return builder.Zero();

            // Only language codes that name a Lang case are kept; a pair with an unknown code is
            // left out, not reported.
            var localUrls = ListModule.Choose(new Advertising.LocalUrlForLang(), chosenAdvertisment.LocalUrls);
            // The reporting function is given an event name and the advert, and its result is a
            // unit-to-unit callback; the callbacks are stored here and not called.
            var formattedChosenAdvertisment = new ViewModel.Advertising.Advertisment(
                media,
                chosenAdvertisment.ClientUrl,
                chosenAdvertisment.LocalTitle,
                localUrls,
                FSharpFunc<string, Advertisment>.InvokeFast(getAdvertisingReportingFunction, "impression", chosenAdvertisment),
                FSharpFunc<string, Advertisment>.InvokeFast(getAdvertisingReportingFunction, "click", chosenAdvertisment));
            // OnNext hands the advert to whatever is subscribed to the view model's advert
            // subject.
            viewModel.Advertisment.OnNext(formattedChosenAdvertisment);
            return builder.Zero();
        }
    }

    /// <summary>
    /// Binds the media computation to the step that checks Pro status and publishes the advert.
    /// </summary>
    [Serializable]
    internal class mo : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<ViewModel.Advertising.Media> computation;
        public FSharpFunc<ViewModel.Advertising.Media, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode()]
        internal mo(FSharpAsync<ViewModel.Advertising.Media> computation, FSharpFunc<ViewModel.Advertising.Media, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    [Serializable]
    internal class FinishAtOnce : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        [DebuggerNonUserCode()]
        internal FinishAtOnce() : base()
        {
        }

        /// <summary>
        /// Completes at once; null is the unit value passed on success.
        /// </summary>
        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return ctxt.OnSuccess(null);
        }
    }

    [Serializable]
    internal partial class NothingToShow : FSharpFunc<Unit, FSharpAsync<Unit>>
    {
        public FSharpAsyncBuilder builder;
        [DebuggerNonUserCode()]
        internal NothingToShow(FSharpAsyncBuilder builder) : base()
        {
            this.builder = builder;
        }

        /// <summary>
        /// Used when the advert list is empty: the computation completes straight away and nothing
        /// is published.
        /// </summary>
        public override FSharpAsync<Unit> Invoke(Unit unitVar)
        {
            return AsyncPrimitives.MakeAsync<Unit>(new Advertising.FinishAtOnce());
        }
    }

    internal partial class DownloadIfNotCached<HK>
    {
        /// <summary>
        /// These captured values let the download step build the request, name the file, and write
        /// it into the cache folder.
        /// </summary>
        public EPFileSystem<HK> fileSystem;
        public FSharpFunc<string, HttpWebRequest> createWebRequest;
        public string advertisingCacheFolderName;
        public FSharpAsyncBuilder builder;
        public Guid mediaId;
        public string localPath;
    }

    /// <summary>
    /// Writes one downloaded media file into the advertising cache folder under its cache file
    /// name.
    /// </summary>
    [Serializable]
    internal class SaveDownloadedMedia<HK> : FSharpFunc<WebResponse, FSharpAsync<Unit>>
    {
        public EPFileSystem<HK> fileSystem;
        public string advertisingCacheFolderName;
        public FSharpAsyncBuilder builder;
        public string localPath;
        [DebuggerNonUserCode()]
        internal SaveDownloadedMedia(EPFileSystem<HK> fileSystem, string advertisingCacheFolderName, FSharpAsyncBuilder builder, string localPath) : base()
        {
            this.fileSystem = fileSystem;
            this.advertisingCacheFolderName = advertisingCacheFolderName;
            this.builder = builder;
            this.localPath = localPath;
        }

        public override FSharpAsync<Unit> Invoke(WebResponse response)
        {
            // The downloaded media is written whole into the advertising cache folder.
            using (var stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                // The whole response body is copied into memory and ToArray takes a copy of it, so
                // the byte array stays valid after both streams are disposed when the using blocks
                // end.
                stream.CopyTo(memory);
                // The returned computation performs the write when it is run; the folder is given
                // as Some, as in the lookup.
                return fileSystem.writeFileAsync.Invoke(new Tuple<FSharpOption<string>, string, byte[]>(FSharpOption<string>.Some(advertisingCacheFolderName), localPath, memory.ToArray()));
            }
        }
    }

    /// <summary>
    /// Binds the web request to the save step, so the save runs only after a response has arrived.
    /// </summary>
    [Serializable]
    internal class BindResponseToSave : FSharpFunc<AsyncActivation<Unit>, AsyncReturn>
    {
        public FSharpAsync<WebResponse> computation;
        public FSharpFunc<WebResponse, FSharpAsync<Unit>> binder;
        [DebuggerNonUserCode()]
        internal BindResponseToSave(FSharpAsync<WebResponse> computation, FSharpFunc<WebResponse, FSharpAsync<Unit>> binder) : base()
        {
            this.computation = computation;
            this.binder = binder;
        }

        public override AsyncReturn Invoke(AsyncActivation<Unit> ctxt)
        {
            return AsyncPrimitives.Bind(ctxt, computation, binder);
        }
    }

    /// <summary>
    /// The adverts the advert server lists (adverts.json).
    /// </summary>
    public static FSharpAsync<FSharpList<Advertisment>> getAdvertisments(FSharpFunc<string, HttpWebRequest> createWebRequest)
    {
        // Delay makes the request happen each time the returned computation is run, not when this
        // function is called.
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<FSharpList<Advertisment>>>(unitVar =>
            builder.Bind(WebExtensions.AsyncGetResponse(createWebRequest.Invoke(advertServerUrl + "adverts.json")), FuncConvert.FromFunc<WebResponse, FSharpAsync<FSharpList<Advertisment>>>(response => {
                // The whole response body is read as text and must be a JSON array that
                // deserializes into the advert list.
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return builder.Return(JsonConvert.DeserializeObject<FSharpList<Advertisment>>(reader.ReadToEnd()));
                }
            }))));
    }

    /// <summary>
    /// One of the adverts, at random; None when there are none.
    /// </summary>
    public static FSharpOption<Advertisment> chooseAdvertisment(FSharpList<Advertisment> advertisments)
    {
        // With three adverts, Next(3) gives 0, 1 or 2, and that index selects the advert; an empty
        // list yields null, which is how None is represented.
        return advertisments.IsEmpty ? null : FSharpOption<Advertisment>.Some(ListModule.Item(new Random().Next(advertisments.Length), advertisments));
    }

    /// <summary>
    /// Picks an advert from the advert server, caches its media in the advertising cache folder
    /// (downloading what is not there yet), and publishes it to the view model unless the user is
    /// Pro.
    /// </summary>
    public static FSharpAsync<Unit> showAdvertisment<HK>(EPFileSystem<HK> fileSystem, FSharpFunc<string, HttpWebRequest> createWebRequest, string advertisingCacheFolderName, BehaviorSubject<bool> isPro, AdvertisingViewModel viewModel, FSharpFunc<string, FSharpFunc<Advertisment, FSharpFunc<Unit, Unit>>> getAdvertisingReportingFunction)
    {
        // Nothing happens until the returned computation is run, and then the list fetch, choice,
        // caching and publishing happen in that order.
        FSharpAsyncBuilder builder = ExtraTopLevelOperators.DefaultAsyncBuilder;
        return builder.Delay(FuncConvert.FromFunc<Unit, FSharpAsync<Unit>>(unitVar =>
            builder.Bind(getAdvertisments(createWebRequest), FuncConvert.FromFunc<FSharpList<Advertisment>, FSharpAsync<Unit>>(advertisments => {
                FSharpOption<Advertisment> chosen = chooseAdvertisment(advertisments);
                // A null option means the advert list was empty.
                if (chosen == null)
                    return builder.Delay(new Advertising.NothingToShow(builder));
                Advertisment chosenAdvertisment = chosen.Value;
                // The media fetch is delayed, so its cache lookups begin only when the bind below
                // runs it.
                FSharpAsync<ViewModel.Advertising.Media> media = builder.Delay(new Advertising.FetchAdvertMedia<HK>(fileSystem, createWebRequest, chosenAdvertisment, advertisingCacheFolderName, builder));
                // The cached media is passed to the Pro check and publishing step, which is the
                // last step in the chain.
                return AsyncPrimitives.MakeAsync<Unit>(new Advertising.mo(media, new Advertising.mn(viewModel, isPro, getAdvertisingReportingFunction, builder, chosenAdvertisment)));
            }))));
    }
}
