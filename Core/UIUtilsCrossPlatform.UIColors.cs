/*
 * Gives UI code named colours, each getter returning the matching ThemeResources value on every
 * access, so no copy is kept here. toCol only builds a Color from alpha, red, green and blue bytes
 * in that order; for example, toCol(255, 0, 0, 0) has alpha 255 and zero colour channels.
 */
using App.AboutDialogs;
using static CrossPlatformUI;

  public static partial class UIUtilsCrossPlatform {
  public static class UIColors {
    public static Color toCol(byte a, byte r, byte g, byte b) {return new Color(a, r, g, b);}
    public static Color yellow {get{return ThemeResources.YellowColor;}}
    public static Color magenta {get{return ThemeResources.PinkColor;}}
    public static Color cyan {get{return ThemeResources.LightBlueColor;}}
    public static Color gray {get{return ThemeResources.LightGrayColor;}}
    public static Color green {get{return ThemeResources.GreenColor;}}
    public static Color darkGray {get{return ThemeResources.MidGrayColor;}}
    public static Color veryDarkGray {get{return ThemeResources.DarkGrayColor;}}
    public static Color nearBlack {get{return ThemeResources.DarkerGrayColor;}}
    public static Color veryNearBlack {get{return ThemeResources.NearBlackColor;}}
    public static Color black {get{return ThemeResources.BlackColor;}}
    public static Color white {get{return ThemeResources.WhiteColor;}}
    /// <summary>
    /// Unlike the other members, this returns a System.Drawing.Color rather than the Color type
    /// used elsewhere.
    /// </summary>
    public static System.Drawing.Color veryLightGray {get{return ThemeResources.LightSystemGrayColor;}}
  }
  }
