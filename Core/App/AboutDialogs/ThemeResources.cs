/*
 * Loads shared theme data once, in a static constructor that runs before the first use of any
 * field: resource name lists from the entry and executing assemblies, the image name list, a zip
 * archive of images, a fixed palette of opaque colours and an animation ease. Any exception thrown
 * there leaves the whole type unusable, since every later access throws
 * TypeInitializationException.
 */
using static CrossPlatformUI;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Reflection;

namespace App.AboutDialogs
{
  internal static class ThemeResources
  {
    /// <summary>
    /// Hidden from debugger variable windows, as are all the fields below.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string[] ManifestResourceNames;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string[] SharedStrings;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ZipArchive ImagesArchive;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly string[] ExecutingResourceNames;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color YellowColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color PinkColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Color LightBlueColor;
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
    internal static readonly System.Drawing.Color LightSystemGrayColor;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly AnimationEase ExpoEase;
    /// <summary>
    /// The only mutable field; the static constructor never assigns it, so it starts at 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int Counter;

    static ThemeResources()
    {
      ThemeResources.ManifestResourceNames = Assembly.GetEntryAssembly().GetManifestResourceNames();
      ThemeResources.SharedStrings = UIUtilsCrossPlatform.LowResImageNames;
      // Applies a TraceLogger function to each high-resolution image name purely for its side
      // effects; nothing is stored.
      SeqModule.Iterate<string>((FSharpFunc<string, Unit>) new UIUtilsCrossPlatform.TraceLogger(), (IEnumerable<string>) UIUtilsCrossPlatform.HighResImageNames);
      ThemeResources.ExecutingResourceNames = Assembly.GetExecutingAssembly().GetManifestResourceNames();
      // GetManifestResourceStream returns null when no resource has this exact name, and the
      // ZipArchive constructor then throws, failing type initialisation. The archive keeps the
      // stream open for the life of the process.
      ThemeResources.ImagesArchive = new ZipArchive(Assembly.GetExecutingAssembly().GetManifestResourceStream("EpicPenUIStandard.images.zip"));
      ThemeResources.YellowColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 254, (byte) 242, (byte) 0);
      ThemeResources.PinkColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 255, (byte) 11, (byte) 136);
      ThemeResources.LightBlueColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 51, (byte) 196, (byte) 237);
      ThemeResources.LightGrayColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 225, (byte) 225, (byte) 225);
      ThemeResources.GreenColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 0, (byte) 176, (byte) 0);
      ThemeResources.MidGrayColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 106, (byte) 106, (byte) 106);
      ThemeResources.DarkGrayColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 52, (byte) 52, (byte) 52);
      ThemeResources.DarkerGrayColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 38, (byte) 38, (byte) 38);
      ThemeResources.NearBlackColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 21, (byte) 21, (byte) 21);
      ThemeResources.BlackColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, (byte) 0, (byte) 0, (byte) 0);
      ThemeResources.WhiteColor = UIUtilsCrossPlatform.UIColors.toCol((byte) 255, byte.MaxValue, byte.MaxValue, byte.MaxValue);
      // Unlike the fields above, this is a System.Drawing.Color, built from alpha 255 and red,
      // green and blue of 241 each.
      ThemeResources.LightSystemGrayColor = System.Drawing.Color.FromArgb(byte.MaxValue, (byte) 241, (byte) 241, (byte) 241);
      // Built once here and shared by every reader of ExpoEase.
      ThemeResources.ExpoEase = AnimationEase.NewExpodential(7.0);
    }
  }
}
