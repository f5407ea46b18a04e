using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using MCCToolChest.extensions;
using Substrate.Data;

namespace MCCToolChest.utils
{
    /// <summary>
    /// Image helpers for the 128 x 128 map pictures.
    /// </summary>
    public class ImageUtils
    {
        private const int MapSize = 128;

        public Bitmap NewMapImage()
        {
            return NewMapImage(MapSize, MapSize);
        }

        public Bitmap NewMapImage(int width, int height)
        {
            return new Bitmap(width, height);
        }

        public Bitmap EnlargeImage(Bitmap image, int width, int height)
        {
            return (Bitmap)ImageHelper.EnlargeImage(image, width, height);
        }

        /// <summary>
        /// Fills a map picture with copies of a smaller image, side by side from the top left.
        /// </summary>
        public Bitmap CopySmallerImage(Bitmap image)
        {
            Bitmap result = NewMapImage();
            using (Graphics graphics = Graphics.FromImage(result))
            {
                for (int y = 0; y < MapSize; y += image.Height)
                {
                    for (int x = 0; x < MapSize; x += image.Width)
                    {
                        graphics.DrawImage(image, x, y, image.Width, image.Height);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Scales the image to fit a map picture, keeping its proportions. A smaller image is
        /// enlarged only when asked.
        /// </summary>
        public Bitmap ResizeWithPerspective(Bitmap image, bool enlarge)
        {
            double scale = Math.Min((double)MapSize / image.Width, (double)MapSize / image.Height);
            if (scale > 1 && !enlarge)
            {
                scale = 1;
            }
            int width = Math.Max(1, (int)(image.Width * scale));
            int height = Math.Max(1, (int)(image.Height * scale));
            return Draw(image, width, height, new Rectangle(0, 0, width, height), true);
        }

        /// <summary>
        /// Scales the image to fit the given size, keeping its proportions, centred on a clear
        /// picture of that size.
        /// </summary>
        public Bitmap ResizeWithPerspective(Bitmap image, int width, int height, bool interpolate)
        {
            double scale = Math.Min((double)width / image.Width, (double)height / image.Height);
            int scaledWidth = (int)(image.Width * scale);
            int scaledHeight = (int)(image.Height * scale);
            Rectangle target = new Rectangle((width - scaledWidth) / 2, (height - scaledHeight) / 2, scaledWidth, scaledHeight);
            return Draw(image, width, height, target, interpolate);
        }

        /// <summary>
        /// Writes the map's picture as PNG.
        /// </summary>
        public void SaveImage(Map map, string file)
        {
            using (Bitmap image = new MapConverter().MapToBitmap(map))
            {
                image.Save(file, ImageFormat.Png);
            }
        }

        private static Bitmap Draw(Bitmap image, int width, int height, Rectangle target, bool interpolate)
        {
            Bitmap result = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = interpolate ? InterpolationMode.HighQualityBicubic : InterpolationMode.NearestNeighbor;
                graphics.DrawImage(image, target);
            }
            return result;
        }
    }
}
