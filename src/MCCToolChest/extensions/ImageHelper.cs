/*
 * Extension method that redraws an image into a new bitmap of the requested size using bicubic
 * interpolation.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MCCToolChest.extensions {
    public static class ImageHelper {
        public static Image EnlargeImage(this Image original, int width, int height) {
            Bitmap bitmap = new Bitmap(width, height);

            using (Graphics graphics = Graphics.FromImage(bitmap)) {
                graphics.InterpolationMode = InterpolationMode.Bicubic;
                // Stretches the source to fill the whole target, so the aspect ratio is not kept:
                // a 16x16 image drawn at 64x32 is widened four times and heightened twice. The
                // caller owns the returned bitmap, and the original is left as it was.
                graphics.DrawImage(original, new Rectangle(Point.Empty, bitmap.Size));
            }
            return bitmap;
        }
    }
}
