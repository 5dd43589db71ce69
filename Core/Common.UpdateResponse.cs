/*
 * Immutable records for the update server's reply. UpdateReponse holds the website and
 * latest-version strings, an optional array of shutdown versions and an optional UpdateInfo.
 * Values go in through the constructors and are read through get-only properties backed by
 * internal fields.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Core;

public static partial class Common
{
    /// <summary>
    /// A message and address that the update server sends with a forced update.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UpdateInfo
    {
        /// <summary>
        /// The backing fields are hidden from the debugger, so it shows only the properties below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _message;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _url;
        public UpdateInfo(string message, string url)
        {
            this._message = message;
            this._url = url;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string message => this._message;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string url => this._url;
    }

    /// <summary>
    /// The update server's answer (JSON, options read with OptionConverter).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class UpdateReponse
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _mainWebsite;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _latestVersion;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _latestWindows;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string _latestProWindows;
        /// <summary>
        /// A null reference here is F# None, for example when the JSON value was null and
        /// OptionConverter read it. Callers must test for it before reading Value.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<string[]> _shutdownVersions;
        /// <summary>
        /// Like _shutdownVersions, null means None: the reply carried no update message.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal FSharpOption<UpdateInfo> _updateInfo;
        /// <summary>
        /// Stores every argument as given, with no validation.
        /// </summary>
        public UpdateReponse(string mainWebsite, string latestVersion, string latestWindows, string latestProWindows, FSharpOption<string[]> shutdownVersions, FSharpOption<UpdateInfo> updateInfo)
        {
            this._mainWebsite = mainWebsite;
            this._latestVersion = latestVersion;
            this._latestWindows = latestWindows;
            this._latestProWindows = latestProWindows;
            this._shutdownVersions = shutdownVersions;
            this._updateInfo = updateInfo;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string mainWebsite => this._mainWebsite;
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string latestVersion => this._latestVersion;
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string latestWindows => this._latestWindows;
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string latestProWindows => this._latestProWindows;
        /// <summary>
        /// Field indices 0 to 5 follow the constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public FSharpOption<string[]> shutdownVersions => this._shutdownVersions;
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public FSharpOption<UpdateInfo> updateInfo => this._updateInfo;
    }
}
