/*
 * Holds the data types for adverts in the shape F# gives a union and a record. Media is a two-case
 * union whose Tag names the case, and each case carries two Guid ids. Advertisment is an immutable
 * record that holds one Media together with its link and text fields.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Common
{
    /// <summary>
    /// An advert's media on the advert server: a video or an image, each as two media ids (the
    /// normal file and the one for scales above 1).
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.SumType)]
    public class Media
    {
        /// <summary>
        /// These values equal the zero-based case index in each case's CompilationMapping
        /// attribute: 0 for Video and 1 for Image.
        /// </summary>
        public static class Tags
        {
            public const int Video = 0;
            public const int Image = 1;
        }
        /// <summary>
        /// Set once by the constructor and never changed, so a value's case is fixed for its
        /// lifetime.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal readonly int _tag;
        /// <summary>
        /// The constructor is internal, so code outside the assembly builds values only through
        /// NewVideo and NewImage.
        /// </summary>
        internal Media(int _tag) => this._tag = _tag;
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        public static Media NewVideo(Guid item1, Guid item2) => new Video(item1, item2);
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        public static Media NewImage(Guid item1, Guid item2) => new Image(item1, item2);
        /// <summary>
        /// Tag, IsVideo and IsImage all read _tag, so exactly one of IsVideo and IsImage is true.
        /// </summary>
        public int Tag => _tag;
        public bool IsVideo => Tag == Tags.Video;
        public bool IsImage => Tag == Tags.Image;
        [Serializable]
        public sealed class Video : Media
        {
            internal Video(Guid item1, Guid item2) : base(Tags.Video)
            {
                this.Item1 = item1;
                this.Item2 = item2;
            }
            /// <summary>
            /// The attribute arguments (case 0, field 0) tell F# reflection that Item1 is this
            /// case's first field.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
            public Guid Item1 { get; }
            [CompilationMapping(SourceConstructFlags.Field, 0, 1)]
            public Guid Item2 { get; }
        }
        [Serializable]
        public sealed class Image : Media
        {
            internal Image(Guid item1, Guid item2) : base(Tags.Image)
            {
                this.Item1 = item1;
                this.Item2 = item2;
            }
            [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
            public Guid Item1 { get; }
            [CompilationMapping(SourceConstructFlags.Field, 1, 1)]
            public Guid Item2 { get; }
        }
    }

    /// <summary>
    /// An advert as the advert server lists it: its media, the link it opens, its button text and
    /// the button texts by language code.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Advertisment
    {
        /// <summary>
        /// The values are stored as given, with no null checks.
        /// </summary>
        public Advertisment(Media media, string clientUrl, string localTitle, FSharpList<Tuple<string, string>> localUrls)
        {
            this.Media = media;
            this.ClientUrl = clientUrl;
            this.LocalTitle = localTitle;
            this.LocalUrls = localUrls;
        }
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public Media Media { get; }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string ClientUrl { get; }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string LocalTitle { get; }
        /// <summary>
        /// Field indices 0 to 3 give F# reflection the record's field order, which matches the
        /// constructor's parameter order.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public FSharpList<Tuple<string, string>> LocalUrls { get; }
    }
}
