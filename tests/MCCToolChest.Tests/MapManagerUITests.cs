/*
 * Runs MapManagerUI's image conversion against a throwaway world folder and reads the written map
 * files back. A 256×128 image set to two maps across is split into two 128×128 tiles: the left
 * goes into the existing map_0, which keeps its other tags, and the right goes into a newly
 * created map_1. Working's current folder is switched to the temporary world for the run and
 * restored afterwards, which is why the test shares the Working.GameType collection.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.model;
using StringLookup;
using Substrate.Data;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class MapManagerUITests
    {
        private static TagNodeCompound ReadMapData(string file)
        {
            using (Stream s = File.OpenRead(file))
            {
                // The map files are read as plain, uncompressed NBT whose root holds the map under
                // "data".
                return (TagNodeCompound)new NbtTree(s).Root["data"];
            }
        }

        [Fact]
        public void ImageIsConvertedIntoTheSelectedMapAndANewOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string dataFolder = Path.Combine(folder, Working.GetWorkFolder() + "data");
            Directory.CreateDirectory(dataFolder);
            string oldFolder = Working.GetCurrentFolder();
            try
            {
                // The world holds the map index file and map_0, whose other tags must survive.
                File.WriteAllBytes(Path.Combine(dataFolder, StringTable.Get(51910)), new byte[0]);
                TagNodeCompound data = new TagNodeCompound();
                // xCenter = 100 is checked afterwards to show that map_0 was updated in place
                // rather than rewritten from scratch.
                data["xCenter"] = new TagNodeInt(100);
                data["dimension"] = new TagNodeByte(0);
                data["colors"] = new TagNodeByteArray(new byte[128 * 128]);
                TagNodeCompound root = new TagNodeCompound();
                root["data"] = data;
                using (Stream s = File.Create(Path.Combine(dataFolder, "map_0.dat")))
                {
                    new NbtTree(root).WriteTo(s);
                }
                Working.SetCurrentFolder(folder);

                Bitmap image = new Bitmap(256, 128);
                using (Graphics g = Graphics.FromImage(image))
                {
                    g.Clear(Color.FromArgb(255, 0, 0));
                    g.FillRectangle(new SolidBrush(Color.FromArgb(64, 64, 255)), 128, 0, 128, 128);
                }

                using (MapManagerUI ui = new MapManagerUI())
                {
                    bool changed = false;
                    ui.DataChanged += (sender, e) => changed = true;
                    ui.LoadMaps();
                    // Two maps across splits the 256-pixel width into two 128-pixel tiles, one per
                    // map.
                    Field<NumericUpDown>(ui, "mapsAcross").Value = 2;
                    ui.ConvertImage(image);

                    Assert.True(changed);
                    Assert.True(ui.MapsChanged);
                }

                MapConverter converter = new MapConverter();
                Map left = new Map(), right = new Map();
                // The expected colours come from converting each half on its own, matching how the
                // UI tiles the image.
                converter.BitmapToMap(left, image.Clone(new Rectangle(0, 0, 128, 128), image.PixelFormat));
                converter.BitmapToMap(right, image.Clone(new Rectangle(128, 0, 128, 128), image.PixelFormat));
                TagNodeCompound map0 = ReadMapData(Path.Combine(dataFolder, "map_0.dat"));
                TagNodeCompound map1 = ReadMapData(Path.Combine(dataFolder, "map_1.dat"));
                Assert.Equal(100, (int)(TagNodeInt)map0["xCenter"]);
                Assert.Equal(left.Colors, ((TagNodeByteArray)map0["colors"]).Data);
                Assert.Equal(right.Colors, ((TagNodeByteArray)map1["colors"]).Data);
                Assert.NotEqual(left.Colors, right.Colors);
                // The new map_1 is expected to carry dimension 255, not the 0 that map_0 holds.
                Assert.Equal(255, (int)(TagNodeByte)map1["dimension"]);
            }
            finally
            {
                // Restored before the delete so that later tests do not see a current folder that
                // no longer exists.
                Working.SetCurrentFolder(oldFolder);
                Directory.Delete(folder, true);
            }
        }
    }
}
