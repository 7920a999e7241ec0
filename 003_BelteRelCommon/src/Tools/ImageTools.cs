using System;
using System.Drawing;

namespace BelteRel.Common.Tools
{
    public static class ImageTools
    {
        /// <summary>
        /// The image scaled to fit within width x height, keeping its proportions.
        /// </summary>
        public static Image CreateScaledImage(Image image, int width, int height)
        {
            return CreateMinScaledImage(image, width, height);
        }

        /// <summary>
        /// The image scaled by the smaller of the two factors width/image width and height/image
        /// height, so it fits within width x height: 400 x 300 into 140 x 140 gives 140 x 105.
        /// </summary>
        public static Image CreateMinScaledImage(Image image, double width, double height)
        {
            double factor = Math.Min(width / image.Width, height / image.Height);
            return new Bitmap(image, Math.Max(1, (int)Math.Round(image.Width * factor)), Math.Max(1, (int)Math.Round(image.Height * factor)));
        }
    }
}
