using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using ScanOrder.Tables;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// A nether of four WiiU region files in a working folder, written with the program's own
    /// writers. Each region holds a whole-NBT chunk at the first slot of its scan order and a TU17
    /// chunk at the last: netherrack up to height 40, air above, biomes 0, 1, 2 in turn, and the
    /// gold blocks (41) of Gold.
    /// </summary>
    internal sealed class SearchReplaceWorld : IDisposable
    {
        public const byte GoldId = 41;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        public readonly string Dimension;

        /// <summary>Region, TU17 chunk or not, local x, height, local z, data.</summary>
        public readonly List<(string Region, bool Tu17, int X, int Y, int Z, int Data)> Gold;

        /// <summary>The chunks as written, in whole-NBT layout, by region and TU17 or not.</summary>
        public readonly Dictionary<(string, bool), TagNodeCompound> Written = new Dictionary<(string, bool), TagNodeCompound>();

        public SearchReplaceWorld()
        {
            Startup.Run();
            Working.GameType = GameType2.WiiU;
            Dimension = Constants.dimensionNames.First(d => d.Value == "Nether").Key;
            List<string> regions = Constants.regionFileNames;
            Gold = new List<(string, bool, int, int, int, int)>
            {
                (regions[0], false, 3, 20, 5, 2), (regions[0], false, 15, 140, 0, 0),
                (regions[1], true, 0, 10, 9, 2), (regions[1], true, 7, 200, 7, 0)
            };
            foreach (string region in regions)
            {
                List<int> slots = ScanOrderTables.GetGroupsA()[Dimension][region];
                Dictionary<int, object> chunks = new Dictionary<int, object>();
                foreach (bool tu17 in new[] { false, true })
                {
                    int slot = tu17 ? slots.Last() : slots.First();
                    TagNodeCompound root = Chunk(slot % 32, slot / 32);
                    foreach (var gold in Gold.Where(g => g.Region == region && g.Tu17 == tu17))
                        Place(Level(root), gold.X, gold.Y, gold.Z, GoldId, gold.Data);
                    Written[(region, tu17)] = (TagNodeCompound)root.Copy();
                    chunks[slot] = tu17 ? (object)new TU17Converter().ConvertToTU17(root).ToArray() : root;
                }
                RegionFileTests.WriteRegion(RegionPath(region), chunks);
            }
        }

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        public string RegionPath(string region)
        {
            return Folder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(Dimension) + region + Constants.CHUNK_INDEX;
        }

        public static TagNodeCompound Level(TagNodeCompound root)
        {
            return (TagNodeCompound)root["Level"];
        }

        /// <summary>Index in the whole-NBT layout: x &lt;&lt; 11 | z &lt;&lt; 7 | y in two halves of 128.</summary>
        public static int Index(int x, int y, int z)
        {
            return (y < 128 ? 0 : 32768) + (x << 11 | z << 7 | (y & 127));
        }

        public static void Place(TagNodeCompound level, int x, int y, int z, byte id, int data)
        {
            ((TagNodeByteArray)level["Blocks"])[Index(x, y, z)] = id;
            new NibbleSetters().TU17SetFast((TagNodeByteArray)level["Data"], Index(x, y, z), data);
        }

        /// <summary>
        /// The Level of the chunk as it is stored now; a TU17 chunk is turned into the whole-NBT
        /// layout.
        /// </summary>
        public TagNodeCompound Read(string region, bool tu17)
        {
            List<int> slots = ScanOrderTables.GetGroupsA()[Dimension][region];
            byte[] data = RegionFileTests.ReadChunk(RegionPath(region), tu17 ? slots.Last() : slots.First());
            Assert.Equal(!tu17, data[0] == 0x0A);
            return Level(tu17 ? new TU17Converter().ConvertFromTU17(RegionFile.UnpackRleStream(data)) : RegionFile.ParseNbtFromBytes(data));
        }

        /// <summary>
        /// Asserts that every chunk holds the blocks and data it was written with, except the gold
        /// blocks that replaced picks, which are now the given block and data.
        /// </summary>
        public void AssertGoldReplaced(Func<(string Region, bool Tu17, int X, int Y, int Z, int Data), bool> replaced, byte id, int data)
        {
            foreach (var chunk in Written)
            {
                TagNodeCompound expected = Level((TagNodeCompound)chunk.Value.Copy());
                foreach (var gold in Gold.Where(g => (g.Region, g.Tu17) == chunk.Key && replaced(g)))
                    Place(expected, gold.X, gold.Y, gold.Z, id, data);
                TagNodeCompound stored = Read(chunk.Key.Item1, chunk.Key.Item2);
                Assert.Equal((byte[])(TagNodeByteArray)expected["Blocks"], (byte[])(TagNodeByteArray)stored["Blocks"]);
                Assert.Equal((byte[])(TagNodeByteArray)expected["Data"], (byte[])(TagNodeByteArray)stored["Data"]);
            }
        }

        private static TagNodeCompound Chunk(int xPos, int zPos)
        {
            TagNodeCompound level = new TagNodeCompound();
            level.Add("xPos", new TagNodeInt(xPos));
            level.Add("zPos", new TagNodeInt(zPos));
            level.Add("Blocks", new TagNodeByteArray(Enumerable.Range(0, 65536).Select(i => (byte)(i < 32768 && i % 128 < 40 ? 87 : 0)).ToArray()));
            level.Add("Data", new TagNodeByteArray(new byte[32768]));
            level.Add("BlockLight", new TagNodeByteArray(new byte[32768]));
            level.Add("SkyLight", new TagNodeByteArray(new byte[32768]));
            level.Add("HeightMap", new TagNodeByteArray(Enumerable.Repeat((byte)40, 256).ToArray()));
            level.Add("Biomes", new TagNodeByteArray(Enumerable.Range(0, 256).Select(i => (byte)(i % 3)).ToArray()));
            level.Add("Entities", new TagNodeList(TagType.TAG_COMPOUND));
            level.Add("TileEntities", new TagNodeList(TagType.TAG_COMPOUND));
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Level", level);
            return root;
        }

        /// <summary>Runs the message loop until the condition holds, for at most a minute.</summary>
        public static void PumpUntil(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromMinutes(1))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition());
        }
    }
}
