using System.Drawing;

/// <summary>
/// The palette that UIUtilsWPF.UIColors names, as System.Drawing colours. The values and their
/// order are those of App.AboutDialogs.ThemeResources (Core), where Cyan is LightBlueColor, Gray is
/// LightGrayColor and PaleGray is LightSystemGrayColor.
/// </summary>
internal static class ColorPalette
{
    internal static readonly Color YellowColor = Color.FromArgb(255, 254, 242, 0);
    internal static readonly Color PinkColor = Color.FromArgb(255, 255, 11, 136);
    internal static readonly Color CyanColor = Color.FromArgb(255, 51, 196, 237);
    internal static readonly Color GrayColor = Color.FromArgb(255, 225, 225, 225);
    internal static readonly Color GreenColor = Color.FromArgb(255, 0, 176, 0);
    internal static readonly Color MidGrayColor = Color.FromArgb(255, 106, 106, 106);
    internal static readonly Color DarkGrayColor = Color.FromArgb(255, 52, 52, 52);
    internal static readonly Color DarkerGrayColor = Color.FromArgb(255, 38, 38, 38);
    internal static readonly Color NearBlackColor = Color.FromArgb(255, 21, 21, 21);
    internal static readonly Color BlackColor = Color.FromArgb(255, 0, 0, 0);
    internal static readonly Color WhiteColor = Color.FromArgb(255, 255, 255, 255);
    internal static readonly Color PaleGrayColor = Color.FromArgb(255, 241, 241, 241);
}
