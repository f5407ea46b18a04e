/*
 * Converts small worlds between PC Anvil regions and console TU17 regions through SGExtractDialog,
 * then checks the blocks that come out. Helpers build a PC chunk from two sections at Y 0 and 6
 * and write it into an Anvil region in its x + z * 32 slot. They also run the dialog while
 * capturing the totals and errors of its ConversionStatus window, and read chunks back in either
 * format. Each test gets its own temporary root, deleted on Dispose, and starts as a Wii U world.
 * The cases cover a round trip, a block change rule, a region without an index, a region that
 * fails, and re-encoding a console world for PS3.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using StringLookup;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class MCSupportConvertTests : IDisposable
    {
        /// <summary>
        /// Ends with a separator so folder and file names can be appended to it by plain
        /// concatenation.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
        private readonly NibbleSetters nibbles = new NibbleSetters();

        public MCSupportConvertTests()
        {
            // Startup runs before GameType is set; every test here starts as Wii U, and the PS3
            // test changes it only after its conversion.
            Startup.Run();
            Working.GameType = GameType2.WiiU;
        }

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        private static string Overworld
        {
            get { return StringTable.GetString(9726); }
        }

        private static string RegionName
        {
            get { return Constants.regionFileNames[0]; }
        }

        /// <summary>
        /// The region file of a PC world as ConvertToPC writes it. ConvertFromPC reads it with a
        /// separator after the region folder, which the placeholder strings do not end with.
        /// </summary>
        private static string PCRegionPath(string pcFolder, bool read)
        {
            string regionFolder = pcFolder + Overworld + StringTable.GetString(0x8D2);
            return (read ? FileUtils.CheckFolderSep(regionFolder) : regionFolder) + RegionName + StringTable.GetString(0x74AA);
        }

        private static string ConsoleRegionPath(string folder)
        {
            // The console layout puts the region under the game type's work folder, so this path
            // follows Working.GameType.
            return folder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(Overworld) + RegionName + Constants.CHUNK_INDEX;
        }

        private static ConvertParameters OverworldOnly(string pcFolder)
        {
            return new ConvertParameters { ConvertOverworld = true, PCWorldFolder = pcFolder, ChunkFormat = ConsoleChunkFormat.TU17 };
        }

        /// <summary>
        /// An Anvil section at height y: stone on its bottom layer, one dirt block with data 2 and
        /// one wool block with data 14.
        /// </summary>
        private TagNodeCompound Section(int y)
        {
            // Anvil sections hold 16 x 16 x 16 blocks indexed y << 8 | z << 4 | x, with one nibble
            // of data per block in 2048 bytes.
            byte[] blocks = new byte[4096];
            byte[] data = new byte[2048];
            for (int i = 0; i < 256; i++)
                blocks[i] = 1;
            // Index (1 << 8) | (4 << 4) | 3 = 323 is y 1, z 4, x 3; after conversion, this block
            // of section 6 is read at x 3, y 97, z 4.
            blocks[(1 << 8) | (4 << 4) | 3] = 3;
            nibbles.AnvilSet(data, 3, 1, 4, 2);
            // (2 << 8) | (6 << 4) | 5 = 613 is y 2, z 6, x 5.
            blocks[(2 << 8) | (6 << 4) | 5] = 35;
            nibbles.AnvilSet(data, 5, 2, 6, 14);
            TagNodeCompound section = new TagNodeCompound();
            section.Add("Y", new TagNodeByte((byte)y));
            section.Add("Blocks", new TagNodeByteArray(blocks));
            section.Add("Data", new TagNodeByteArray(data));
            section.Add("BlockLight", new TagNodeByteArray(new byte[2048]));
            section.Add("SkyLight", new TagNodeByteArray(new byte[2048]));
            return section;
        }

        private TagNodeCompound PCChunk(int x, int z)
        {
            // There are only sections 0 and 6, so heights 16 to 95 have no section in the PC
            // chunk.
            TagNodeList sections = new TagNodeList(TagType.TAG_COMPOUND);
            sections.Add(Section(0));
            sections.Add(Section(6));
            TagNodeCompound level = new TagNodeCompound();
            level.Add("xPos", new TagNodeInt(x));
            level.Add("zPos", new TagNodeInt(z));
            level.Add("Sections", sections);
            TagNodeCompound chunk = new TagNodeCompound();
            chunk.Add("Level", level);
            return chunk;
        }

        /// <summary>
        /// Writes an Anvil region file: each chunk is its length, compression type 2 and the zlib
        /// data of its NBT, in the slot x + z * 32.
        /// </summary>
        private static void WritePCRegion(string path, Dictionary<int, byte[]> chunks)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            List<ChunkIndexEntry> entries = RegionFile.CreateEmptyChunkIndex();
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                RegionFile.WriteEmptyHeader(writer);
                foreach (KeyValuePair<int, byte[]> chunk in chunks)
                {
                    // On a little-endian machine, reversing BitConverter's bytes gives the
                    // big-endian length that Anvil stores. That length counts the compression byte
                    // too, hence the + 1.
                    byte[] length = Enumerable.Reverse(BitConverter.GetBytes(chunk.Value.Length + 1)).ToArray();
                    // The dictionary key is the slot, x + z * 32, so chunk (1, 1) goes in slot 33.
                    RegionFile.WriteChunk(length.Concat(new byte[] { 2 }).Concat(chunk.Value).ToArray(), entries[chunk.Key], writer);
                }
                RegionFile.WriteChunkIndexTable(writer, entries);
            }
        }

        private static byte[] Zlib(TagNodeCompound chunk)
        {
            MemoryStream data = new MemoryStream();
            new NbtTree(chunk).WriteTo(data);
            return RegionFile.CompressZlibBytes(data.ToArray());
        }

        private static TagNodeCompound ReadPCChunk(string path, int slot)
        {
            ChunkIndexEntry entry = RegionFile.LoadChunkIndex(path)[slot];
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // Chunk offsets are counted in 4096-byte sectors.
                reader.BaseStream.Seek(entry.OldChunkOffset * 4096L, SeekOrigin.Begin);
                int length = BitConverter.ToInt32(Enumerable.Reverse(reader.ReadBytes(4)).ToArray(), 0);
                Assert.Equal(2, reader.ReadByte());
                // The length read above includes the compression byte already consumed, so one
                // byte fewer of zlib data follows.
                return new NbtTree(new MemoryStream(RegionFile.DecompressZlibBytes(reader.ReadBytes(length - 1)))).Root;
            }
        }

        private static TU17ChunkData ReadConsoleChunk(string path, int slot)
        {
            // Console chunks are read raw from the region, RLE-unpacked and parsed as TU17.
            return new TU17Parser().ParseChunk(RegionFile.UnpackRleStream(RegionFileTests.ReadChunk(path, slot)));
        }

        /// <summary>
        /// Runs the conversion as the main window does, in SGExtractDialog's worker, and returns
        /// the totals and errors that its ConversionStatus dialog shows, then closes that dialog.
        /// </summary>
        private static (string Totals, string[] Errors) Convert(SGExtractDialog dialog)
        {
            (string, string[]) shown = (null, null);
            MainFormTests.WhenShown<ConversionStatus>(() => dialog.ShowDialog(),
                status => shown = (status.Controls["totalsLabel"].Text, ((TextBox)status.Controls["errorsTextBox"]).Lines));
            return shown;
        }

        private int ConsoleData(TU17ChunkData chunk, int x, int y, int z)
        {
            // Console block arrays order their index y << 8 | x << 4 | z, with x and z swapped
            // from Anvil's order.
            return nibbles.TU17GetFast(chunk.BlockData, (y << 8) | (x << 4) | z);
        }

        [Fact]
        public void PCWorldConvertedToConsoleAndBackKeepsItsBlocks()
        {
            string pcIn = root + "pcIn" + Path.DirectorySeparatorChar;
            string pcOut = root + "pcOut" + Path.DirectorySeparatorChar;
            WritePCRegion(PCRegionPath(pcIn, true), new Dictionary<int, byte[]> { { 0, Zlib(PCChunk(0, 0)) }, { 33, Zlib(PCChunk(1, 1)) } });

            var toConsole = Convert(new SGExtractDialog(pcIn, root, OverworldOnly(pcIn), RunTypes.ConvertFromPC));

            Assert.Empty(toConsole.Errors);
            Assert.Contains("Chunks converted: 2", toConsole.Totals);
            TU17ChunkData console = ReadConsoleChunk(ConsoleRegionPath(root), 33);
            Assert.Equal(1, console.X);
            // Section 6 starts at height 96, so stone from its bottom layer sits at y 96; x 15, z
            // 15 is the last column of that layer.
            Assert.Equal(1, console.Blocks[(96 << 8) | (15 << 4) | 15]);
            Assert.Equal(3, console.Blocks[(97 << 8) | (3 << 4) | 4]);
            Assert.Equal(2, ConsoleData(console, 3, 97, 4));
            Assert.Equal(35, console.Blocks[(2 << 8) | (5 << 4) | 6]);
            Assert.Equal(14, ConsoleData(console, 5, 2, 6));
            // Height 40 lies in a section the PC chunk lacks, so the block there is air.
            Assert.Equal(0, console.Blocks[(40 << 8) | (5 << 4) | 6]);

            // The way back writes to a separate PC folder, so the result cannot be the input file
            // left in place.
            var toPC = Convert(new SGExtractDialog(root, OverworldOnly(pcOut), RunTypes.ConvertToPC));

            Assert.Empty(toPC.Errors);
            Assert.Contains("Chunks converted: 2", toPC.Totals);
            foreach (int slot in new[] { 0, 33 })
            {
                TagNodeCompound level = ReadPCChunk(PCRegionPath(pcOut, false), slot)[StringTable.GetString(0x9B0A)] as TagNodeCompound;
                Dictionary<int, TagNodeCompound> sections = (level[StringTable.GetString(0x9BB2)] as TagNodeList).Cast<TagNodeCompound>().ToDictionary(s => (int)(TagNodeByte)s["Y"]);
                foreach (int y in new[] { 0, 6 })
                {
                    Assert.Equal((byte[])(TagNodeByteArray)Section(y)["Blocks"], (byte[])(TagNodeByteArray)sections[y]["Blocks"]);
                    Assert.Equal((byte[])(TagNodeByteArray)Section(y)["Data"], (byte[])(TagNodeByteArray)sections[y]["Data"]);
                }
                // Section 3 was missing from the input, yet the converted chunk holds it, with
                // every block 0.
                Assert.Equal(new byte[4096], (byte[])(TagNodeByteArray)sections[3]["Blocks"]);
            }
        }

        [Fact]
        public void BlockChangeRuleReplacesOnlyTheMatchingLayer()
        {
            string pcIn = root + "pcIn" + Path.DirectorySeparatorChar;
            WritePCRegion(PCRegionPath(pcIn, true), new Dictionary<int, byte[]> { { 0, Zlib(PCChunk(0, 0)) } });
            ConvertParameters cp = OverworldOnly(pcIn);
            cp.ReplaceBlocks = true;
            // Only stone at layer 96 should become block 3 with data 1; the stone floor at height
            // 0 and the dirt at height 97 stay as they were.
            cp.BlockChanges = new List<BlockChange> { new BlockChange { FromBlock = 1, Layers = new List<int> { 96 }, ToBlock = 3, ToData = 1 } };

            Convert(new SGExtractDialog(pcIn, root, cp, RunTypes.ConvertFromPC));

            TU17ChunkData console = ReadConsoleChunk(ConsoleRegionPath(root), 0);
            Assert.Equal(3, console.Blocks[(96 << 8) | (7 << 4) | 8]);
            Assert.Equal(1, ConsoleData(console, 7, 96, 8));
            Assert.Equal(1, console.Blocks[(0 << 8) | (7 << 4) | 8]);
            Assert.Equal(3, console.Blocks[(97 << 8) | (3 << 4) | 4]);
            Assert.Equal(2, ConsoleData(console, 3, 97, 4));
        }

        [Fact]
        public void RegionWithoutIndexBecomesAnEmptyConsoleRegion()
        {
            string pcIn = root + "pcIn" + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.GetDirectoryName(PCRegionPath(pcIn, true)));
            // 100 bytes is shorter than the 8192-byte header of a region, so the file has no
            // complete chunk index.
            File.WriteAllBytes(PCRegionPath(pcIn, true), new byte[100]);

            var status = Convert(new SGExtractDialog(pcIn, root, OverworldOnly(pcIn), RunTypes.ConvertFromPC));

            Assert.Empty(status.Errors);
            Assert.Equal(8192, new FileInfo(ConsoleRegionPath(root)).Length);
        }

        [Fact]
        public void RegionThatFailsIsReportedAndTheOthersFinish()
        {
            string pcIn = root + "pcIn" + Path.DirectorySeparatorChar;
            // The chunk data starts with a zlib header followed by bytes that do not form a valid
            // stream.
            WritePCRegion(PCRegionPath(pcIn, true), new Dictionary<int, byte[]> { { 0, new byte[] { 0x78, 0x9C, 0x7F, 0x7F } } });
            using (FileStream region = File.OpenWrite(PCRegionPath(pcIn, true)))
            {
                // Offset 8192, just past a region's 8192-byte header, is overwritten with the
                // big-endian length 0x7F000000, far more than the file holds.
                region.Seek(8192, SeekOrigin.Begin);
                region.Write(new byte[] { 0x7F, 0, 0, 0 }, 0, 4);
            }

            var status = Convert(new SGExtractDialog(pcIn, root, OverworldOnly(pcIn), RunTypes.ConvertFromPC));

            // The failing region is reported as exactly one error, and the conversion still
            // reaches its totals.
            Assert.Single(status.Errors);
            Assert.Contains("Regions: 4", status.Totals);
        }

        [Fact]
        public void WorldReencodedForAnotherConsoleReadsBackWithItsCodec()
        {
            // 5000 bytes with runs of equal values broken by a zero at every seventh index, so the
            // RLE codec has both repeats and changes to encode.
            byte[] chunk = Enumerable.Range(0, 5000).Select(i => (byte)(i % 7 == 0 ? 0 : i / 50)).ToArray();
            // Slot 32 is chunk x 0, z 1.
            RegionFileTests.WriteRegion(ConsoleRegionPath(root), new Dictionary<int, byte[]> { { 32, chunk } });
            string target = root + "ps3" + Path.DirectorySeparatorChar;
            ConvertParameters cp = OverworldOnly(target);
            cp.DefWorldDim(GameType2.PS3);

            var status = Convert(new SGExtractDialog(root, cp, RunTypes.ConvertToConsole));

            Assert.Contains("Chunks converted: 1", status.Totals);
            // Set after the conversion, so GetWorkFolder gives the PS3 layout the converted world
            // was written in.
            Working.GameType = GameType2.PS3;
            string converted = target + Working.GetWorkFolder() + FileUtils.CheckFolderSep(Overworld) + RegionName + Constants.CHUNK_INDEX;
            // The chunk must unpack to the same 5000 bytes it started as.
            Assert.Equal(chunk, RegionFile.UnpackRleStream(RegionFileTests.ReadChunk(converted, 32)).ToArray());
        }
    }
}
