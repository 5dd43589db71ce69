using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Images
{
    [Serializable]
    public class ImageCache
    {
        internal FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter;
        internal FSharpRef<FSharpMap<string, BitmapImage>> loadedImages;
        internal FSharpRef<bool> highRes;

        public FSharpFunc<Unit, byte[]> Blank()
        {
            return new BlankImageProvider();
        }

        internal void loadAllImages(bool highRes)
        {
            // Keys come from entry file names without folders, so two entries with the same name
            // give one key, and Map.ofSeq keeps the later one.
            Operators.op_ColonEquals<FSharpMap<string, BitmapImage>>(this.loadedImages, MapModule.OfSeq<string, BitmapImage>(SeqModule.Map<ZipArchiveEntry, Tuple<string, BitmapImage>>(new EntryToImageMapper(this), SeqModule.Filter<ZipArchiveEntry>(new HighResFilter(highRes), UIUtilsCrossPlatform.imagesFile.Entries))));
        }

        internal BitmapImage getImageSource(string str)
        {
            // The map is loaded only when it is empty, so an archive with no ordinary .png entries
            // is read again on every lookup.
            if (this.loadedImages.Value.Count == 0)
            {
                this.loadAllImages(Operators.op_Dereference<bool>(this.highRes));
            }
            // The F# Map indexer throws KeyNotFoundException for a name with no entry.
            return Operators.op_Dereference<FSharpMap<string, BitmapImage>>(this.loadedImages)[str];
        }
    }

    [Serializable]
    internal sealed partial class BlankImageProvider : FSharpFunc<Unit, byte[]>
    {
        internal BlankImageProvider()
        {
        }
    }

    [Serializable]
    internal sealed class FileNameMatcher : FSharpFunc<ZipArchiveEntry, bool>
    {
        public string fileName;

        internal FileNameMatcher(string fileName)
        {
            this.fileName = fileName;
        }

        public override bool Invoke(ZipArchiveEntry o)
        {
            // An ordinal, case-sensitive match on the file name alone, so an entry in any folder
            // can match.
            return string.Equals(o.Name, this.fileName);
        }
    }

    [Serializable]
    internal sealed partial class EntryToImageMapper : FSharpFunc<ZipArchiveEntry, Tuple<string, BitmapImage>>
    {
        public ImageCache @this;

        public override Tuple<string, BitmapImage> Invoke(ZipArchiveEntry o)
        {
            string highResName = Path.GetFileNameWithoutExtension(o.Name) + "@2x.png";
            FSharpOption<ZipArchiveEntry> fSharpOption = SeqModule.TryFind<ZipArchiveEntry>(new FileNameMatcher(highResName), UIUtilsCrossPlatform.imagesFile.Entries);
            // With no @2x entry, the ordinary entry serves as both resolutions.
            ZipArchiveEntry highResEntry = fSharpOption != null ? fSharpOption.Value : o;
            FSharpFunc<ZipArchiveEntry, object> fSharpFunc = new EntryImageReader(this.@this);
            BitmapImage item = new BitmapImage(fSharpFunc.Invoke(o), fSharpFunc.Invoke(highResEntry));
            // The key drops "@2x" and ".png", so "save.png" is looked up as "save".
            return new Tuple<string, BitmapImage>(o.Name.Replace("@2x", "").Replace(".png", ""), item);
        }
    }

    [Serializable]
    internal sealed class BoundFormatter : FSharpFunc<bool, string>
    {
        public FSharpFunc<bool, string> innerFormatter;

        internal BoundFormatter(FSharpFunc<bool, string> innerFormatter)
        {
            this.innerFormatter = innerFormatter;
        }

        public override string Invoke(bool use)
        {
            return this.innerFormatter.Invoke(use);
        }
    }

    [Serializable]
    internal sealed class NameFormatter : FSharpFunc<string, FSharpFunc<bool, string>>
    {
        public FSharpFunc<string, FSharpFunc<bool, string>> outerFormatter;

        internal NameFormatter(FSharpFunc<string, FSharpFunc<bool, string>> outerFormatter)
        {
            this.outerFormatter = outerFormatter;
        }

        /// <summary>
        /// Wraps the curried printf result so that InvokeFast can apply the name and then the flag.
        /// </summary>
        public override FSharpFunc<bool, string> Invoke(string name)
        {
            FSharpFunc<bool, string> fSharpFunc = this.outerFormatter.Invoke(name);
            return new BoundFormatter(fSharpFunc);
        }
    }

    [Serializable]
    internal sealed class HighResFilter : FSharpFunc<ZipArchiveEntry, bool>
    {
        public bool highRes;

        internal HighResFilter(bool highRes)
        {
            this.highRes = highRes;
        }

        public override bool Invoke(ZipArchiveEntry o)
        {
            FSharpFunc<string, FSharpFunc<bool, string>> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<string, FSharpFunc<bool, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<bool, string>>, Unit, string, string, Tuple<string, bool>>("name: %s use: %b"));
            NameFormatter formatter = new NameFormatter(format);
            bool use = (o.Name.Contains("@2x.png") == this.highRes) ? o.Name.EndsWith(".png") : false;
            Trace.TraceInformation(FSharpFunc<string, bool>.InvokeFast<string>(formatter, o.Name, use));
            // Only ordinary .png entries are kept, whatever highRes is; highRes changes only the
            // logged use value.
            return !o.Name.Contains("@2x.png") ? o.Name.EndsWith(".png") : false;
        }
    }
}
