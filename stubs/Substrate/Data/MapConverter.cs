// Replaces Substrate.Data.MapConverter of the outside NBT library: converts between bitmaps and
// map colour indices. A map colour index is base colour * 4 + shade; the 36 base colours
// (0 is transparent) are the game's map palette, each drawn in four shades.
using System.Drawing;

namespace Substrate.Data
{
    public class MapConverter
    {
        private static readonly Color[] _baseColors =
        {
            Color.FromArgb(0, 0, 0, 0), Color.FromArgb(127, 178, 56), Color.FromArgb(247, 233, 163),
            Color.FromArgb(199, 199, 199), Color.FromArgb(255, 0, 0), Color.FromArgb(160, 160, 255),
            Color.FromArgb(167, 167, 167), Color.FromArgb(0, 124, 0), Color.FromArgb(255, 255, 255),
            Color.FromArgb(164, 168, 184), Color.FromArgb(151, 109, 77), Color.FromArgb(112, 112, 112),
            Color.FromArgb(64, 64, 255), Color.FromArgb(143, 119, 72), Color.FromArgb(255, 252, 245),
            Color.FromArgb(216, 127, 51), Color.FromArgb(178, 76, 216), Color.FromArgb(102, 153, 216),
            Color.FromArgb(229, 229, 51), Color.FromArgb(127, 204, 25), Color.FromArgb(242, 127, 165),
            Color.FromArgb(76, 76, 76), Color.FromArgb(153, 153, 153), Color.FromArgb(76, 127, 153),
            Color.FromArgb(127, 63, 178), Color.FromArgb(51, 76, 178), Color.FromArgb(102, 76, 51),
            Color.FromArgb(102, 127, 51), Color.FromArgb(153, 51, 51), Color.FromArgb(25, 25, 25),
            Color.FromArgb(250, 238, 77), Color.FromArgb(92, 219, 213), Color.FromArgb(74, 128, 255),
            Color.FromArgb(0, 217, 58), Color.FromArgb(129, 86, 49), Color.FromArgb(112, 2, 0),
        };

        private static readonly int[] _shades = { 180, 220, 255, 135 };

        /// <summary>
        /// The base colour (1 to 35) nearest to the given colour.
        /// </summary>
        public int NearestColorIndex(Color color)
        {
            return Nearest(color, 2) / 4;
        }

        public void BitmapToMap(Map map, Bitmap bitmap)
        {
            for (int y = 0; y < 128; y++)
            {
                for (int x = 0; x < 128; x++)
                {
                    Color c = bitmap.GetPixel(x, y);
                    map.Colors[y * 128 + x] = (byte)(c.A < 128 ? 0 : Nearest(c, -1));
                }
            }
        }

        public Bitmap MapToBitmap(Map map)
        {
            Bitmap bitmap = new Bitmap(128, 128);
            for (int y = 0; y < 128; y++)
            {
                for (int x = 0; x < 128; x++)
                {
                    bitmap.SetPixel(x, y, ShadedColor(map.Colors[y * 128 + x]));
                }
            }
            return bitmap;
        }

        private static Color ShadedColor(int index)
        {
            if (index / 4 == 0 || index / 4 >= _baseColors.Length)
            {
                return Color.Transparent;
            }
            Color c = _baseColors[index / 4];
            int shade = _shades[index % 4];
            return Color.FromArgb(c.R * shade / 255, c.G * shade / 255, c.B * shade / 255);
        }

        // The colour index nearest to c, over all shades or over one shade only.
        private static int Nearest(Color c, int onlyShade)
        {
            int best = 0;
            int bestDistance = int.MaxValue;
            for (int index = 4; index < _baseColors.Length * 4; index++)
            {
                if (onlyShade >= 0 && index % 4 != onlyShade)
                {
                    continue;
                }
                Color s = ShadedColor(index);
                int dr = c.R - s.R, dg = c.G - s.G, db = c.B - s.B;
                int distance = dr * dr + dg * dg + db * db;
                if (distance < bestDistance)
                {
                    best = index;
                    bestDistance = distance;
                }
            }
            return best;
        }
    }
}
