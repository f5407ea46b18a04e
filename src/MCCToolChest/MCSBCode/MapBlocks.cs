using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Substrate.Nbt;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using ScanOrder.Tables;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// Draws one region file of a dimension as seen from above, reading chunks in either NBT or
    /// TU17 binary form: the chunks of the dimension's part of the region (those SearchBlocks
    /// scans) each as 16 x 16 pixels of a 512 x 512 image, x to the right and z down, each pixel
    /// the colour of the highest block in its column. Chunks that are not stored stay clear.
    /// Each instance keeps its own context, so use a new instance per thread.
    /// </summary>
    public class MapBlocks
    {
        private const int ChunkPixels = 16;

        /// <summary>
        /// Blocks not listed here are drawn in the stone colour.
        /// </summary>
        private static readonly Color otherBlockColor = Color.FromArgb(112, 112, 112);

        private static readonly Dictionary<int, Color> blockColors = new Dictionary<int, Color>
        {
            { 2, Color.FromArgb(127, 178, 56) },    // grass
            { 3, Color.FromArgb(151, 109, 77) },    // dirt
            { 5, Color.FromArgb(143, 119, 72) },    // planks
            { 8, Color.FromArgb(64, 64, 255) },     // water
            { 9, Color.FromArgb(64, 64, 255) },
            { 10, Color.FromArgb(255, 0, 0) },      // lava
            { 11, Color.FromArgb(255, 0, 0) },
            { 12, Color.FromArgb(247, 233, 163) },  // sand
            { 17, Color.FromArgb(143, 119, 72) },   // log
            { 18, Color.FromArgb(0, 124, 0) },      // leaves
            { 24, Color.FromArgb(247, 233, 163) },  // sandstone
            { 31, Color.FromArgb(0, 124, 0) },      // tall grass
            { 49, Color.FromArgb(25, 25, 25) },     // obsidian
            { 78, Color.FromArgb(255, 255, 255) },  // snow
            { 79, Color.FromArgb(160, 160, 255) },  // ice
            { 80, Color.FromArgb(255, 255, 255) },
            { 81, Color.FromArgb(0, 124, 0) },      // cactus
            { 82, Color.FromArgb(164, 168, 184) },  // clay
            { 87, Color.FromArgb(112, 2, 0) },      // netherrack
            { 88, Color.FromArgb(102, 76, 51) },    // soul sand
            { 110, Color.FromArgb(127, 63, 178) },  // mycelium
            { 121, Color.FromArgb(247, 233, 163) }, // end stone
        };

        private MapBlockParameter mapContext;

        public void MapRegion(object threadContext)
        {
            mapContext = threadContext as MapBlockParameter;
            Bitmap image = new Bitmap(32 * ChunkPixels, 32 * ChunkPixels);
            try
            {
                DrawRegion(image);
            }
            catch (Exception ex)
            {
                // As SearchBlocks does: the job still completes, with what was drawn so far.
                MessageBox.Show(ex.Message, "Map drawing failed");
            }

            mapContext.Image = image;
            mapContext.Completed = true;
            // Completed must be set before the event: the caller's polling loop reads Completed,
            // and WaitAll reads the event.
            mapContext.DoneEvent.Set();
        }

        private void DrawRegion(Bitmap image)
        {
            string regionPath = mapContext.OutFolderPath + Working.GetWorkFolder() + FileUtils.CheckFolderSep(mapContext.Dimension) + mapContext.Region + Constants.CHUNK_INDEX;
            List<ChunkIndexEntry> entries = RegionFile.LoadChunkIndex(regionPath);
            if (entries == null)
            {
                return;
            }

            using (BinaryReader regionBuffer = new BinaryReader(File.Open(regionPath, FileMode.Open, FileAccess.Read)))
            {
                foreach (int chunkIndex in ScanOrderTables.GetGroupsA()[mapContext.Dimension][mapContext.Region])
                {
                    ChunkIndexEntry ci = entries[chunkIndex];
                    if (ci.OldChunkOffset > 0)
                    {
                        byte[] chunkBuf = RegionFile.ReadChunkByGameType(ci, regionBuffer);
                        DrawChunk(chunkBuf, image, (chunkIndex % 32) * ChunkPixels, (chunkIndex / 32) * ChunkPixels);
                    }
                    mapContext.ChunkProcessedCount += 1;
                }
            }
        }

        private void DrawChunk(byte[] chunkBuf, Bitmap image, int left, int top)
        {
            byte[] blocks;
            Func<int, int, int, int> blockOffset;
            int height;
            object record = RegionFile.ParseChunkRecord(chunkBuf);
            if (record is TagNodeCompound)
            {
                TagNodeCompound levelTag = ((TagNodeCompound)record)[Constants.LEVEL_TAG] as TagNodeCompound;
                blocks = (TagNodeByteArray)levelTag[Constants.BLOCKS_TAG];
                // Laid out x << 11 | z << 7 | y in halves of 128 levels; a 65536-byte array holds
                // the upper half after the lower one.
                height = blocks.Length == 65536 ? 256 : 128;
                blockOffset = (x, y, z) => ((x << 11) | (z << 7) | (y & 127)) + (y < 128 ? 0 : 32768);
            }
            else
            {
                // TU17 Format, laid out y * 256 + x * 16 + z over 256 levels
                blocks = ((TU17ChunkData)record).Blocks;
                height = 256;
                blockOffset = (x, y, z) => y * 256 + x * 16 + z;
            }

            for (int x = 0; x < 16; x++)
            {
                for (int z = 0; z < 16; z++)
                {
                    for (int y = height - 1; y >= 0; y--)
                    {
                        byte blockId = blocks[blockOffset(x, y, z)];
                        if (blockId != 0)
                        {
                            Color color;
                            image.SetPixel(left + x, top + z, blockColors.TryGetValue(blockId, out color) ? color : otherBlockColor);
                            break;
                        }
                    }
                }
            }
        }
    }
}
