using System.Drawing;
using Substrate.Data;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class MapConverterTests
    {
        [Fact]
        public void MapColoursGoToABitmapAndBack()
        {
            // Colour index = base colour * 4 + shade: transparent, grass shade 1, fire shade 2,
            // gold shade 3.
            byte[] colors = new byte[128 * 128];
            colors[1] = 1 * 4 + 1;
            colors[128] = 4 * 4 + 2;
            colors[128 * 128 - 1] = 30 * 4 + 3;
            TagNodeCompound data = new TagNodeCompound();
            data.Add("colors", new TagNodeByteArray(colors));
            data.Add("dimension", new TagNodeByte(255));
            TagNodeCompound file = new TagNodeCompound();
            file.Add("Data", data);

            Map map = new Map().LoadTree(file);
            MapConverter converter = new MapConverter();
            Bitmap bitmap = converter.MapToBitmap(map);

            Assert.Equal(-1, map.Dimension);
            Assert.Equal(0, bitmap.GetPixel(0, 0).A);
            Assert.Equal(Color.FromArgb(127 * 220 / 255, 178 * 220 / 255, 56 * 220 / 255).ToArgb(), bitmap.GetPixel(1, 0).ToArgb());
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), bitmap.GetPixel(0, 1).ToArgb());

            Map back = new Map();
            converter.BitmapToMap(back, bitmap);
            Assert.Equal(colors, back.Colors);
        }

        [Fact]
        public void NearestColorIndexGivesTheClosestBaseColour()
        {
            MapConverter converter = new MapConverter();

            Assert.Equal(4, converter.NearestColorIndex(Color.FromArgb(240, 10, 5)));
            Assert.Equal(8, converter.NearestColorIndex(Color.White));
            Assert.Equal(29, converter.NearestColorIndex(Color.Black));
        }
    }
}
