using System;
using System.IO;
using System.IO.Compression;
using Microsoft.FSharp.Core;
using Xunit;

public class ToolbarTests {
    static byte[] ReadAll(Stream s) { var m = new MemoryStream(); s.CopyTo(m); return m.ToArray(); }

    static readonly FSharpFunc<Tuple<string, Stream>, object> Bytes =
        FuncConvert.FromFunc<Tuple<string, Stream>, object>(t => ReadAll(t.Item2));

    [Fact]
    public void ImageAccessorGivesTheArchiveEntryAndItsTwin() {
        var image = new Images.ImageCache(Bytes).PenMenuButtonClick();
        Assert.Equal(ReadAll(UIUtilsCrossPlatform.imagesFile.GetEntry("pen_menu_button_click.png").Open()), (byte[])image.image);
        Assert.Equal(ReadAll(UIUtilsCrossPlatform.imagesFile.GetEntry("pen_menu_button_click@2x.png").Open()), (byte[])image.imageX2);
    }
}
