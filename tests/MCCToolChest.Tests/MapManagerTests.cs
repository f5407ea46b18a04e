/*
 * Drops a PNG file on a MapManager through its private drag-drop handler and checks that the map's
 * colours equal what MapConverter makes of the same image. The map data starts as an all-zero
 * 128×128 colour array, so a changed array shows that the drop took effect.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.forms;
using Substrate.Data;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class MapManagerTests
    {
        [Fact]
        public void DroppedImageGoesIntoTheMapAsMapConverterColoursIt()
        {
            // A map item's data as EditMapData hands it over, wrapped under "Data".
            TagNodeCompound data = new TagNodeCompound();
            data.Add("colors", new TagNodeByteArray(new byte[128 * 128]));
            data.Add("dimension", new TagNodeByte(0));
            data.Add("scale", new TagNodeByte(0));
            TagNodeCompound wrappedNode = new TagNodeCompound();
            wrappedNode["Data"] = data;

            // The image goes to disk because the handler receives a file path in a FileDrop, not a
            // bitmap.
            string file = Path.GetTempFileName() + ".png";
            Bitmap image = new Bitmap(128, 128);
            using (Graphics g = Graphics.FromImage(image))
            {
                g.Clear(Color.FromArgb(0, 124, 0));
                g.FillRectangle(Brushes.White, 0, 0, 64, 40);
                g.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 255)), 70, 80, 50, 30);
            }
            image.Save(file, ImageFormat.Png);
            try
            {
                using (MapManager manager = new MapManager(wrappedNode))
                {
                    DataObject drop = new DataObject(DataFormats.FileDrop, new[] { file });
                    // The handler is private, so it is invoked by reflection with a DragEventArgs
                    // carrying the one-file list.
                    typeof(MapManager).GetMethod("mapManager_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(manager, new object[] { manager, new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });

                    // OK hands back manager.Map, whose colours EditMapData writes into the map item.
                    Map expected = new Map();
                    new MapConverter().BitmapToMap(expected, image);
                    Assert.Equal(expected.Colors, manager.Map.Colors);
                    // Without this check, a conversion that left every colour the same would still
                    // pass the equality above.
                    Assert.Contains(manager.Map.Colors, c => c != manager.Map.Colors[0]);
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
