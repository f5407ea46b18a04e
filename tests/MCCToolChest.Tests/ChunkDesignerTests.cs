/*
 * Checks that ChunkDesigner splits the chunk's block and data arrays into 256 layers and joins
 * them back unchanged, and that a layer copied and pasted through the clipboard takes its tile
 * entities along, moved to the target layer's height.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.forms;
using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.workers;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class ChunkDesignerTests
    {
        private const int ChunkX = -2, ChunkZ = 3;

        // A chunk of 256 layers with varied blocks and data, and a tile entity at local (3, 130, 5).
        private static ChunkDesigner MakeDesigner(out byte[] blocks, out byte[] data)
        {
            Startup.Run();
            // The fixed seed 11 makes the random blocks and data the same on every run.
            var random = new Random(11);
            blocks = new byte[65536];
            data = new byte[32768];
            random.NextBytes(blocks);
            random.NextBytes(data);

            var chest = new TagNodeCompound();
            chest["id"] = new TagNodeString("Chest");
            // Tile entities hold world coordinates: x is -2 * 16 + 3 = -29 and z is 3 * 16 + 5 =
            // 53.
            chest["x"] = new TagNodeInt(ChunkX * 16 + 3);
            chest["y"] = new TagNodeInt(130);
            chest["z"] = new TagNodeInt(ChunkZ * 16 + 5);
            var tileEntities = new TagNodeList(TagType.TAG_COMPOUND);
            tileEntities.Add(chest);

            return new ChunkDesigner(blocks, data, tileEntities, ChunkX, ChunkZ);
        }

        [Fact]
        public void LayersAreSplitAndJoinedBackToTheSameArrays()
        {
            byte[] blocks, data;
            using (ChunkDesigner designer = MakeDesigner(out blocks, out data))
            {
                byte[] blocksBefore = (byte[])blocks.Clone();
                byte[] dataBefore = (byte[])data.Clone();
                // Layer blocks are indexed x * 16 + z, while the chunk array puts layers 128-255
                // after the first 32768 bytes, x-major with 128 heights per column.
                var layers = Field<ChunkLayer[]>(designer, "m_Layers");

                // Block x 3, z 5 of layer 130 sits in the upper half at 3 << 11 | 5 << 7 | 2.
                Block block = layers[130].Blocks[3 * 16 + 5];
                // For x 3, z 5, layer 130: 32768 + 6144 + 640 + 2 = 39554.
                Assert.Equal(blocks[32768 + (3 << 11) + (5 << 7) + 2], block.Id);
                // The data nibble is read the same way, with 16384, half the data array, for the
                // upper half.
                Assert.Equal(new NibbleSetters().RegionGet(data, 3, 2, 5, 16384), block.Data);
                Assert.Equal("Chest", ((TagNodeString)((TagNodeCompound)layers[130].TileEntities[0])["id"]).Data);
                // The chest at y 130 must land on layer 130 only, leaving every other layer
                // without tile entities.
                Assert.All(layers.Where(l => l.Layer != 130), l => Assert.Equal(0, l.TileEntities.Count));
                // ExtractLayerWorker, given the same arrays, must put the same block at the same
                // place.
                Assert.Equal(block.Id, new ExtractLayerWorker().ExtractLayers(blocks, data)[130].Blocks[3 * 16 + 5].Id);

                // Clearing the arrays before the import shows that the joined result is rebuilt
                // from the layers and not left over in the arrays.
                Array.Clear(blocks, 0, blocks.Length);
                Array.Clear(data, 0, data.Length);
                Call(designer, "importChunkToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.Equal(DialogResult.OK, designer.DialogResult);
                // The join writes back into the caller's array rather than a new one.
                Assert.Same(blocks, designer.Blocks);
                Assert.Equal(blocksBefore, designer.Blocks);
                Assert.Equal(dataBefore, designer.Data);
                Assert.Equal(1, designer.TileEntities.Count);
                // The chest comes back at its height of 130.
                Assert.Equal(130, (int)(TagNodeInt)((TagNodeCompound)designer.TileEntities[0])["y"]);
            }
        }

        [Fact]
        public void ACopiedLayerIsPastedThroughTheClipboardWithItsTileEntitiesMoved()
        {
            byte[] blocks, data;
            using (ChunkDesigner designer = MakeDesigner(out blocks, out data))
            {
                var list = Field<ListView>(designer, "DgvLayers");
                var layers = Field<ChunkLayer[]>(designer, "m_Layers");
                // Mono's list view keeps a selection only once its window exists, as it does on screen.
                IntPtr handle = list.Handle;
                Func<int, ListViewItem> item = y => list.Items.Cast<ListViewItem>().Single(i => ((ChunkLayer)i.Tag).Layer == y);

                // Clearing first leaves only the wanted layer selected for copy and paste.
                list.SelectedItems.Clear();
                item(130).Selected = true;
                Call(designer, "CopyCurrentLayer");

                list.SelectedItems.Clear();
                item(7).Selected = true;
                Call(designer, "PasteCurrentLayer");

                // Id * 16 + Data folds each block into one number, so ids and data are compared
                // together.
                Assert.Equal(layers[130].Blocks.Select(b => b.Id * 16 + b.Data), layers[7].Blocks.Select(b => b.Id * 16 + b.Data));
                // The pasted layer gets new Block objects, so editing it cannot change layer 130.
                Assert.NotSame(layers[130].Blocks[0], layers[7].Blocks[0]);
                var pasted = (TagNodeCompound)layers[7].TileEntities.Single();
                // The pasted tile entity takes the target layer's height of 7 and keeps its world
                // x.
                Assert.Equal(7, (int)(TagNodeInt)pasted["y"]);
                Assert.Equal(ChunkX * 16 + 3, (int)(TagNodeInt)pasted["x"]);
                // The layer's row in the list names its tile entity in the second column.
                Assert.Equal("Chest", item(7).SubItems[1].Text);
            }
        }
    }
}
