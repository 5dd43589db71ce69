using System;
using Microsoft.FSharp.Core;
using Color = CrossPlatformUI.Color;
using BitmapImage = CrossPlatformUI.BitmapImage;
using BitmapSet = System.Tuple<CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage, CrossPlatformUI.BitmapImage>;
using UIColors = UIUtilsCrossPlatform.UIColors;

public static partial class ToolbarButtonsCrossPlatform
{
    /// <summary>
    /// The pen-size button images: a dot of the given scale drawn by dotDrawer (size, scale, dot
    /// colour, background colour) for the normal, hover, click and selected looks. The menu set
    /// repeats the click look in the selected slot, as the other menu bitmaps do.
    /// </summary>
    [Serializable]
    internal sealed class PenSizeIconFactory : OptimizedClosures.FSharpFunc<double, bool, BitmapSet>
    {
        public FSharpFunc<Tuple<int, double, Color, Color>, BitmapImage> dotDrawer;
        public int size;

        internal PenSizeIconFactory(FSharpFunc<Tuple<int, double, Color, Color>, BitmapImage> dotDrawer, int size)
        {
            this.dotDrawer = dotDrawer;
            this.size = size;
        }

        public override BitmapSet Invoke(double scale, bool isMenu)
        {
            BitmapImage normal = this.dotDrawer.Invoke(Tuple.Create(this.size, scale, UIColors.white, UIColors.veryNearBlack));
            BitmapImage hover = this.dotDrawer.Invoke(Tuple.Create(this.size, scale, UIColors.white, UIColors.nearBlack));
            BitmapImage click = this.dotDrawer.Invoke(Tuple.Create(this.size, scale, UIColors.white, UIColors.veryDarkGray));
            BitmapImage selected = isMenu ? click : this.dotDrawer.Invoke(Tuple.Create(this.size, scale, UIColors.cyan, UIColors.veryNearBlack));
            return new BitmapSet(normal, hover, click, selected);
        }
    }
}
