/*
 * Serves named UI images out of the zip archive in UIUtilsCrossPlatform.imagesFile, caching them
 * in an immutable F# map held in a reference cell. The first accessor call finds the map empty and
 * runs loadAllImages. That method filters the archive entries with HighResFilter and turns each
 * kept entry into a key and a BitmapImage through EntryToImageMapper. EntryToImageMapper finds the
 * entry's @2x partner by exact file name and reads both through EntryImageReader, which hands an
 * in-memory copy to the caller-supplied converter. Later calls only index the stored map.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

public static partial class Images
{
    /// <summary>
    /// Holds the converter, the loaded map and the resolution flag, all set in the constructor. The
    /// map is filled lazily by getImageSource, so an instance reads nothing from the archive until
    /// an image is first asked for.
    /// </summary>
    [Serializable]
    public class ImageCache
    {
        /// <summary>
        /// Turns an entry's name and a rewound stream of its bytes into a platform image object.
        /// The result is kept untyped and passed as is into the BitmapImage constructor.
        /// </summary>
        internal FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter;
        /// <summary>
        /// Kept in a reference cell so loadAllImages can swap in a whole new map. An empty map is
        /// what getImageSource takes to mean not yet loaded.
        /// </summary>
        internal FSharpRef<FSharpMap<string, BitmapImage>> loadedImages;
        /// <summary>
        /// Passed to loadAllImages on the first load. In HighResFilter it feeds only the traced
        /// "use" value; the filter's return value does not read it.
        /// </summary>
        internal FSharpRef<bool> highRes;

        /// <summary>
        /// Takes only the converter; no archive entry is touched here.
        /// </summary>
        public ImageCache(FSharpFunc<Tuple<string, Stream>, object> imageFormatConverter)
        {
            this.imageFormatConverter = imageFormatConverter;
            // Starting from MapModule.Empty is what makes the Count check in getImageSource
            // trigger the first load.
            this.loadedImages = new FSharpRef<FSharpMap<string, BitmapImage>>(MapModule.Empty<string, BitmapImage>());
            this.highRes = new FSharpRef<bool>(false);
        }

        // Each accessor reads the archive entry of its name; the BitmapImage holds the entry and its @2x twin.
        public BitmapImage ArrowButton() => this.getImageSource("arrow_button");
        public BitmapImage ArrowButtonClick() => this.getImageSource("arrow_button_click");
        public BitmapImage ArrowButtonHover() => this.getImageSource("arrow_button_hover");
        public BitmapImage ArrowButtonSelected() => this.getImageSource("arrow_button_selected");
        public BitmapImage ArrowButtonSelectedMarketing() => this.getImageSource("arrow_button_selected_marketing");
        public BitmapImage ArrowMenu() => this.getImageSource("arrow_menu");
        public BitmapImage ArrowMenuClick() => this.getImageSource("arrow_menu_click");
        public BitmapImage ArrowMenuHover() => this.getImageSource("arrow_menu_hover");
        public BitmapImage BinButton() => this.getImageSource("bin_button");
        public BitmapImage BinButtonClick() => this.getImageSource("bin_button_click");
        public BitmapImage BinButtonHover() => this.getImageSource("bin_button_hover");
        public BitmapImage BlackboardButton() => this.getImageSource("blackboard_button");
        public BitmapImage BlackboardButtonClick() => this.getImageSource("blackboard_button_click");
        public BitmapImage BlackboardButtonHover() => this.getImageSource("blackboard_button_hover");
        public BitmapImage BlackboardButtonSelected() => this.getImageSource("blackboard_button_selected");
        public BitmapImage BlackboardMenu() => this.getImageSource("blackboard_menu");
        public BitmapImage BlackboardMenuClick() => this.getImageSource("blackboard_menu_click");
        public BitmapImage BlackboardMenuClickMarketing() => this.getImageSource("blackboard_menu_click_marketing");
        public BitmapImage BlackboardMenuHover() => this.getImageSource("blackboard_menu_hover");
        public BitmapImage CameraButton() => this.getImageSource("camera_button");
        public BitmapImage CameraButtonClick() => this.getImageSource("camera_button_click");
        public BitmapImage CameraButtonHover() => this.getImageSource("camera_button_hover");
        public BitmapImage CursorButton() => this.getImageSource("cursor_button");
        public BitmapImage CursorButtonClick() => this.getImageSource("cursor_button_click");
        public BitmapImage CursorButtonHover() => this.getImageSource("cursor_button_hover");
        public BitmapImage CursorButtonSelected() => this.getImageSource("cursor_button_selected");
        public BitmapImage EllipseButton() => this.getImageSource("ellipse_button");
        public BitmapImage EllipseButtonClick() => this.getImageSource("ellipse_button_click");
        public BitmapImage EllipseButtonHover() => this.getImageSource("ellipse_button_hover");
        public BitmapImage EllipseButtonSelected() => this.getImageSource("ellipse_button_selected");
        public BitmapImage EllipseButtonSelectedMarketing() => this.getImageSource("ellipse_button_selected_marketing");
        public BitmapImage EllipseMenu() => this.getImageSource("ellipse_menu");
        public BitmapImage EllipseMenuClick() => this.getImageSource("ellipse_menu_click");
        public BitmapImage EllipseMenuHover() => this.getImageSource("ellipse_menu_hover");
        public BitmapImage EraserButton() => this.getImageSource("eraser_button");
        public BitmapImage EraserButtonClick() => this.getImageSource("eraser_button_click");
        public BitmapImage EraserButtonHover() => this.getImageSource("eraser_button_hover");
        public BitmapImage EraserButtonSelected() => this.getImageSource("eraser_button_selected");
        public BitmapImage EyeButton() => this.getImageSource("eye_button");
        public BitmapImage EyeButtonClick() => this.getImageSource("eye_button_click");
        public BitmapImage EyeButtonHover() => this.getImageSource("eye_button_hover");
        public BitmapImage EyeClosedButton() => this.getImageSource("eye_closed_button");
        public BitmapImage EyeClosedButtonClick() => this.getImageSource("eye_closed_button_click");
        public BitmapImage EyeClosedButtonHover() => this.getImageSource("eye_closed_button_hover");
        public BitmapImage HighlighterButton() => this.getImageSource("highlighter_button");
        public BitmapImage HighlighterButtonClick() => this.getImageSource("highlighter_button_click");
        public BitmapImage HighlighterButtonHover() => this.getImageSource("highlighter_button_hover");
        public BitmapImage HighlighterButtonSelected() => this.getImageSource("highlighter_button_selected");
        public BitmapImage HighlighterMenuButton() => this.getImageSource("highlighter_menu_button");
        public BitmapImage HighlighterMenuButtonClick() => this.getImageSource("highlighter_menu_button_click");
        public BitmapImage HighlighterMenuButtonHover() => this.getImageSource("highlighter_menu_button_hover");
        public BitmapImage LineButton() => this.getImageSource("line_button");
        public BitmapImage LineButtonClick() => this.getImageSource("line_button_click");
        public BitmapImage LineButtonHover() => this.getImageSource("line_button_hover");
        public BitmapImage LineButtonSelected() => this.getImageSource("line_button_selected");
        public BitmapImage LineButtonSelectedMarketing() => this.getImageSource("line_button_selected_marketing");
        public BitmapImage LineMenu() => this.getImageSource("line_menu");
        public BitmapImage LineMenuClick() => this.getImageSource("line_menu_click");
        public BitmapImage LineMenuHover() => this.getImageSource("line_menu_hover");
        public BitmapImage MenuButton() => this.getImageSource("menu_button");
        public BitmapImage MenuButtonClick() => this.getImageSource("menu_button_click");
        public BitmapImage MenuButtonHover() => this.getImageSource("menu_button_hover");
        public BitmapImage PenButton() => this.getImageSource("pen_button");
        public BitmapImage PenButtonClick() => this.getImageSource("pen_button_click");
        public BitmapImage PenButtonHover() => this.getImageSource("pen_button_hover");
        public BitmapImage PenButtonSelected() => this.getImageSource("pen_button_selected");
        public BitmapImage PenMenuButton() => this.getImageSource("pen_menu_button");
        public BitmapImage PenMenuButtonClick() => this.getImageSource("pen_menu_button_click");
        public BitmapImage PenMenuButtonHover() => this.getImageSource("pen_menu_button_hover");
        public BitmapImage SquareButton() => this.getImageSource("square_button");
        public BitmapImage SquareButtonClick() => this.getImageSource("square_button_click");
        public BitmapImage SquareButtonHover() => this.getImageSource("square_button_hover");
        public BitmapImage SquareButtonSelected() => this.getImageSource("square_button_selected");
        public BitmapImage SquareButtonSelectedMarketing() => this.getImageSource("square_button_selected_marketing");
        public BitmapImage SquareMenu() => this.getImageSource("square_menu");
        public BitmapImage SquareMenuClick() => this.getImageSource("square_menu_click");
        public BitmapImage SquareMenuHover() => this.getImageSource("square_menu_hover");
        public BitmapImage TextButton() => this.getImageSource("text_button");
        public BitmapImage TextButtonClick() => this.getImageSource("text_button_click");
        public BitmapImage TextButtonHover() => this.getImageSource("text_button_hover");
        public BitmapImage TextButtonSelected() => this.getImageSource("text_button_selected");
        public BitmapImage TextButtonSelectedMarketing() => this.getImageSource("text_button_selected_marketing");
        public BitmapImage TextMenu() => this.getImageSource("text_menu");
        public BitmapImage TextMenuClick() => this.getImageSource("text_menu_click");
        public BitmapImage TextMenuHover() => this.getImageSource("text_menu_hover");
        public BitmapImage UndoButton() => this.getImageSource("undo_button");
        public BitmapImage UndoButtonClick() => this.getImageSource("undo_button_click");
        public BitmapImage UndoButtonHover() => this.getImageSource("undo_button_hover");
        public BitmapImage WhiteboardButton() => this.getImageSource("whiteboard_button");
        public BitmapImage WhiteboardButtonClick() => this.getImageSource("whiteboard_button_click");
        public BitmapImage WhiteboardButtonHover() => this.getImageSource("whiteboard_button_hover");
        public BitmapImage WhiteboardButtonSelected() => this.getImageSource("whiteboard_button_selected");
        public BitmapImage WhiteboardMenu() => this.getImageSource("whiteboard_menu");
        public BitmapImage WhiteboardMenuClick() => this.getImageSource("whiteboard_menu_click");
        public BitmapImage WhiteboardMenuClickMarketing() => this.getImageSource("whiteboard_menu_click_marketing");
        public BitmapImage WhiteboardMenuHover() => this.getImageSource("whiteboard_menu_hover");
        public BitmapImage ToolbarLogo() => this.getImageSource("toolbar_logo");
        public BitmapImage Logo() => this.getImageSource("logo");
        public BitmapImage ShadowTop() => this.getImageSource("shadow_top");
        public BitmapImage ShadowBottom() => this.getImageSource("shadow_bottom");
        public BitmapImage ShadowMiddle() => this.getImageSource("shadow_middle");
        public BitmapImage TwitterSmall() => this.getImageSource("twitter_small");
        public BitmapImage FacebookSmall() => this.getImageSource("facebook_small");
        /// <summary>
        /// These are properties rather than methods but load the same way: each read goes through
        /// getImageSource with its about_ key.
        /// </summary>
        public BitmapImage pe => this.getImageSource("about_logo");
        public BitmapImage pg => this.getImageSource("about_twitter");
        public BitmapImage ph => this.getImageSource("about_facebook");
        public BitmapImage pi => this.getImageSource("about_website");
        public BitmapImage pj => this.getImageSource("about_vendor");
        public BitmapImage pk => this.getImageSource("about_twitter_hover");
        public BitmapImage pl => this.getImageSource("about_facebook_hover");
        public BitmapImage pm => this.getImageSource("about_website_hover");
        public BitmapImage pn => this.getImageSource("about_vendor_hover");

        /// <summary>
        /// Returns a new BlankImageProvider, which does not depend on the archive or the cache.
        /// </summary>
        public FSharpFunc<Unit, byte[]> Blank()
        {
            return new BlankImageProvider();
        }

        internal void loadAllImages(bool highRes)
        {
            Operators.op_ColonEquals<FSharpMap<string, BitmapImage>>(this.loadedImages, MapModule.OfSeq<string, BitmapImage>(SeqModule.Map<ZipArchiveEntry, Tuple<string, BitmapImage>>(new EntryToImageMapper(this), SeqModule.Filter<ZipArchiveEntry>(new HighResFilter(highRes), UIUtilsCrossPlatform.imagesFile.Entries))));
        }

        internal BitmapImage getImageSource(string str)
        {
            // If the archive holds no kept entries the map stays empty, and every call repeats the
            // full load.
            if (this.loadedImages.Value.Count == 0)
            {
                this.loadAllImages(Operators.op_Dereference<bool>(this.highRes));
            }
            // The F# Map indexer throws KeyNotFoundException for a name that is not in the map,
            // such as a misspelt key or an image absent from the archive.
            return Operators.op_Dereference<FSharpMap<string, BitmapImage>>(this.loadedImages)[str];
        }
    }

    [Serializable]
    internal sealed partial class BlankImageProvider : FSharpFunc<Unit, byte[]>
    {
        internal BlankImageProvider()
        {
        }

        /// <summary>
        /// Ignores its unit argument and allocates a new zero-length array on each call.
        /// </summary>
        public override byte[] Invoke(Unit unitVar0)
        {
            return new byte[0];
        }
    }

    /// <summary>
    /// Predicate used by EntryToImageMapper to find an entry by its exact file name.
    /// </summary>
    [Serializable]
    internal sealed class FileNameMatcher : FSharpFunc<ZipArchiveEntry, bool>
    {
        public string fileName;

        internal FileNameMatcher(string fileName)
        {
            this.fileName = fileName;
        }

        public override bool Invoke(ZipArchiveEntry entry)
        {
            return string.Equals(entry.Name, this.fileName);
        }
    }

    [Serializable]
    internal sealed partial class EntryToImageMapper : FSharpFunc<ZipArchiveEntry, Tuple<string, BitmapImage>>
    {
        /// <summary>
        /// The owning cache, handed on to EntryImageReader so that its converter does the reading.
        /// </summary>
        public ImageCache @this;

        internal EntryToImageMapper(ImageCache @this)
        {
            this.@this = @this;
        }

        public override Tuple<string, BitmapImage> Invoke(ZipArchiveEntry entry)
        {
            string highResName = Path.GetFileNameWithoutExtension(entry.Name) + "@2x.png";
            // TryFind scans the archive's entries for each image, so a full load makes roughly
            // kept-count times entry-count comparisons. The first match wins.
            FSharpOption<ZipArchiveEntry> highResMatch = SeqModule.TryFind<ZipArchiveEntry>(new FileNameMatcher(highResName), UIUtilsCrossPlatform.imagesFile.Entries);
            // An F# None option is null in compiled code. With no @2x partner, the low-res entry
            // is used for both resolutions.
            ZipArchiveEntry highResEntry = highResMatch != null ? highResMatch.Value : entry;
            FSharpFunc<ZipArchiveEntry, object> readImage = new EntryImageReader(this.@this);
            // Low-res goes first and high-res second. With no partner, the same entry is opened
            // and converted twice, giving two separate converted objects.
            BitmapImage image = new BitmapImage(readImage.Invoke(entry), readImage.Invoke(highResEntry));
            // Every "@2x" and ".png" is stripped, so "pen_button.png" becomes "pen_button", the
            // string the matching accessor passes to getImageSource.
            return new Tuple<string, BitmapImage>(entry.Name.Replace("@2x", "").Replace(".png", ""), image);
        }
    }

    /// <summary>
    /// Reads one entry fully into memory and runs the cache's converter over it.
    /// </summary>
    [Serializable]
    internal sealed class EntryImageReader : FSharpFunc<ZipArchiveEntry, object>
    {
        public ImageCache @this;

        internal EntryImageReader(ImageCache @this)
        {
            this.@this = @this;
        }

        public override object Invoke(ZipArchiveEntry entry)
        {
            // The converter gets a copy in memory: an entry stream is read-once and not seekable.
            MemoryStream stream = new MemoryStream();
            // The entry stream is disposed once copied. The MemoryStream is not, and it reaches
            // the converter still open.
            using (Stream entryStream = entry.Open())
            {
                entryStream.CopyTo(stream);
            }
            // CopyTo leaves the position at the end; without this rewind the converter would read
            // zero bytes.
            stream.Position = 0;
            // The converter also receives the entry's file name, for example "pen_button.png".
            return this.@this.imageFormatConverter.Invoke(new Tuple<string, Stream>(entry.Name, stream));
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

    /// <summary>
    /// Wraps the curried "name: %s use: %b" formatter so that applying a name returns a
    /// BoundFormatter that waits for the bool.
    /// </summary>
    [Serializable]
    internal sealed class NameFormatter : FSharpFunc<string, FSharpFunc<bool, string>>
    {
        public FSharpFunc<string, FSharpFunc<bool, string>> outerFormatter;

        internal NameFormatter(FSharpFunc<string, FSharpFunc<bool, string>> outerFormatter)
        {
            this.outerFormatter = outerFormatter;
        }

        public override FSharpFunc<bool, string> Invoke(string name)
        {
            // Applying the name yields the partial formatter, which is wrapped rather than
            // returned directly.
            FSharpFunc<bool, string> boundFormatter = this.outerFormatter.Invoke(name);
            return new BoundFormatter(boundFormatter);
        }
    }

    /// <summary>
    /// Decides which archive entries become map keys, and writes a trace line for each entry it
    /// sees.
    /// </summary>
    [Serializable]
    internal sealed class HighResFilter : FSharpFunc<ZipArchiveEntry, bool>
    {
        public bool highRes;

        internal HighResFilter(bool highRes)
        {
            this.highRes = highRes;
        }

        public override bool Invoke(ZipArchiveEntry entry)
        {
            // Built anew for every entry. Its curried shape takes a string, then a bool, and
            // yields a string.
            FSharpFunc<string, FSharpFunc<bool, string>> format = ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<string, FSharpFunc<bool, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<bool, string>>, Unit, string, string, Tuple<string, bool>>("name: %s use: %b"));
            NameFormatter formatter = new NameFormatter(format);
            bool use = (entry.Name.Contains("@2x.png") == this.highRes) ? entry.Name.EndsWith(".png") : false;
            // InvokeFast applies the name and the flag in one call, producing an information trace
            // such as "name: logo.png use: true".
            Trace.TraceInformation(FSharpFunc<string, bool>.InvokeFast<string>(formatter, entry.Name, use));
            // Keeps each .png entry whose name lacks "@2x.png", so only low-res files become keys
            // and EntryToImageMapper finds their @2x partners later. An entry such as "readme.txt"
            // is dropped.
            return !entry.Name.Contains("@2x.png") ? entry.Name.EndsWith(".png") : false;
        }
    }
}
