/*
 * Builds a small world on disk and checks the map that MapDimension draws of one dimension.
 * WriteRegion and SetBlock lay NBT chunks into region files under the working folder. The test
 * then hands that folder to the panel, waits for the background drawing and reads single pixels to
 * check which block shows in each column and where each region lands. The Collection attribute
 * keeps it from running alongside other tests that set the static Working state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
using MCCToolChest.model;
using MCCToolChest.utils;
using StringLookup;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class MapDimensionTests
    {
        /// <summary>
        /// Writes a region file of the working folder as the map worker reads it, holding NBT
        /// chunks at the given slots.
        /// </summary>
        internal static void WriteRegion(string folder, string dimension, string region, Dictionary<int, byte[]> chunkBlocks)
        {
            // Each slot gets a root compound whose level compound holds only the block array,
            // keyed by the slot the caller chose.
            Dictionary<int, TagNodeCompound> chunks = new Dictionary<int, TagNodeCompound>();
            foreach (KeyValuePair<int, byte[]> chunk in chunkBlocks)
            {
                TagNodeCompound level = new TagNodeCompound();
                level.Add(Constants.BLOCKS_TAG, new TagNodeByteArray(chunk.Value));
                chunks[chunk.Key] = new TagNodeCompound();
                chunks[chunk.Key].Add(Constants.LEVEL_TAG, level);
            }
            RegionFileTests.WriteRegion(folder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension) + region + Constants.CHUNK_INDEX, chunks);
        }

        // Sets block (x, y, z) of a 128-level NBT chunk.
        internal static void SetBlock(byte[] blocks, int x, int y, int z, byte id)
        {
            // One byte per block with y varying fastest: index = x*2048 + z*128 + y, so (0, 64, 1)
            // lands at 192 and (1, 64, 0) at 2112. x and z run 0 to 15 and y 0 to 127, filling
            // 32768 bytes; a y of 128 or more would spill into the z bits.
            blocks[x << 11 | z << 7 | y] = id;
        }

        [Fact]
        public void DimensionIsDrawnFromAboveWithEachRegionInItsQuarter()
        {
            Startup.Run();
            Working.GameType = GameType2.WiiU;
            string folder = FileUtils.CheckFolderSep(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            string overworld = StringTable.BtrlP05CKM(9726);
            try
            {
                // Region 0,0, chunk 0: grass over stone in column (0, 0), stone alone in (1, 0),
                // sand in (0, 1). Region -1,-1, chunk (31, 31): grass in column (15, 15).
                byte[] nearOrigin = new byte[32768];
                // Stone under the grass in the same column checks that the topmost non-air block
                // gives the colour.
                SetBlock(nearOrigin, 0, 60, 0, 1);
                SetBlock(nearOrigin, 0, 64, 0, 2);
                SetBlock(nearOrigin, 1, 64, 0, 1);
                SetBlock(nearOrigin, 0, 64, 1, 12);
                byte[] farCorner = new byte[32768];
                SetBlock(farCorner, 15, 70, 15, 2);
                WriteRegion(folder, overworld, StringTable.BtrlP05CKM(9892), new Dictionary<int, byte[]> { { 0, nearOrigin } });
                // Slot 1023 is the last of the region's 1024 chunk slots, the one the comment
                // above calls (31, 31).
                WriteRegion(folder, overworld, StringTable.BtrlP05CKM(9768), new Dictionary<int, byte[]> { { 1023, farCorner } });

                using (MapDimension panel = new MapDimension())
                {
                    // As the dimension map sets it; the overview is drawn in the background.
                    panel.DimensionData = new DimensionWorkingData(overworld, folder);
                    // Map stays null until the background drawing finishes, so the test waits for
                    // it before reading any pixel.
                    SearchReplaceWorld.PumpUntil(() => panel.Map != null);
                    Bitmap map = panel.Map;
                    // One pixel per block column over two regions each way (2 × 512 = 1024), with
                    // block (0, 0) at pixel (512, 512) and block (-1, -1) at (511, 511).
                    Assert.Equal(new Size(1024, 1024), map.Size);
                    Color grass = map.GetPixel(512, 512);
                    Color stone = map.GetPixel(513, 512);
                    Color sand = map.GetPixel(512, 513);
                    Assert.Equal(Color.FromArgb(127, 178, 56).ToArgb(), grass.ToArgb());
                    Assert.Equal(Color.FromArgb(112, 112, 112).ToArgb(), stone.ToArgb());
                    Assert.NotEqual(grass.ToArgb(), sand.ToArgb());
                    Assert.NotEqual(stone.ToArgb(), sand.ToArgb());
                    // Air columns and chunks that are not stored stay clear.
                    Assert.Equal(0, map.GetPixel(514, 512).A);
                    // Pixel (600, 600) is block (88, 88), in chunk (5, 5) of region 0,0, which was
                    // never written.
                    Assert.Equal(0, map.GetPixel(600, 600).A);
                    Assert.Equal(grass.ToArgb(), map.GetPixel(511, 511).ToArgb());
                    // Pixel (510, 511) is an air column inside the far-corner chunk, next to its
                    // one grass column.
                    Assert.Equal(0, map.GetPixel(510, 511).A);
                }
            }
            finally
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
        }
    }
}
