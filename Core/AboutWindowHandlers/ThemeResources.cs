/*
 * Builds a fixed set of shared theme assets: an image zip opened from an embedded resource, a
 * palette of colors, and one animation ease. The static constructor sets all of them once, before
 * any member is first used, and callers then only read the fields.
 */
using static CrossPlatformUI;
using EpicPenCrossPlatform;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using static UIUtilsCrossPlatform;
using Drawing = System.Drawing;

namespace AboutWindowHandlers
{
  internal static class ThemeResources
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ZipArchive ImageArchive;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color YellowColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color PinkColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color CyanColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color LightGrayColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color GreenColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color MidGrayColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color DarkGrayColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color DarkerGrayColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color NearBlackColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color BlackColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color WhiteColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Drawing.Color OffWhiteColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly AnimationEase ExponentialEase;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int ResourceCount;
    static ThemeResources()
    {
      string[] bs;
      // Resource names come from the entry assembly, but the zip below is read from the executing
      // assembly, and the two can differ.
      bs = Assembly.GetEntryAssembly().GetManifestResourceNames();
      FSharpFunc<string, Unit> @as = new ManifestResourceNameHandler();
      // The handler is called once for each resource name, in order; if there are no names, it is
      // not called.
      SeqModule.Iterate(@as, bs);
      Stream @do = Assembly.GetExecutingAssembly().GetManifestResourceStream("EpicPenUIStandard.images.zip");
      // If the resource is missing, the stream is null and the ZipArchive constructor throws,
      // which shows up as a TypeInitializationException on first use of this class. The archive
      // opens in read mode.
      ZipArchive hr = new ZipArchive(@do);
      ThemeResources.ImageArchive = hr;
      Color @if = UIColors.toCol(255, 254, 242, 0);
      ThemeResources.YellowColor = @if;
      Color @in = UIColors.toCol(255, 255, 11, 136);
      ThemeResources.PinkColor = @in;
      Color @is = UIColors.toCol(255, 51, 196, 237);
      ThemeResources.CyanColor = @is;
      Color ok = UIColors.toCol(255, 225, 225, 225);
      ThemeResources.LightGrayColor = ok;
      Color on = UIColors.toCol(255, 0, 176, 0);
      ThemeResources.GreenColor = on;
      Color @or = UIColors.toCol(255, 106, 106, 106);
      ThemeResources.MidGrayColor = @or;
      Color @add = UIColors.toCol(255, 52, 52, 52);
      ThemeResources.DarkGrayColor = @add;
      Color aii = UIColors.toCol(255, 38, 38, 38);
      ThemeResources.DarkerGrayColor = aii;
      Color aij = UIColors.toCol(255, 21, 21, 21);
      ThemeResources.NearBlackColor = aij;
      Color aik = UIColors.toCol(255, 0, 0, 0);
      ThemeResources.BlackColor = aik;
      Color ail = UIColors.toCol(255, 255, 255, 255);
      ThemeResources.WhiteColor = ail;
      // This is the only System.Drawing.Color field. FromArgb takes alpha, red, green, blue, so
      // this color is opaque, with every channel at 241.
      Drawing.Color aim = Drawing.Color.FromArgb(255, 241, 241, 241);
      ThemeResources.OffWhiteColor = aim;
      AnimationEase ain = AnimationEase.NewExpodential(7.0);
      ThemeResources.ExponentialEase = ain;
    }
  }
}
