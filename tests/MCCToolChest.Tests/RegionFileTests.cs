/*
 * Round-trips chunks through the program's region file reader and writer: raw console chunks for
 * three game types, an NBT chunk rebuilt and parsed back, the RLE packing on its own, and the save
 * index read from a save header. WriteRegion and ReadChunk are also the helpers through which the
 * display and search fixtures write and read their region files. Every test uses one temporary
 * file that Dispose deletes, and sets the static Working.GameType where the codec depends on it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using GameTypes;
using MCCToolChest.model;
using RegionFiles;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class RegionFileTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        /// <summary>
        /// Writes a region file with the program's chunk writers and the open world's codec: each
        /// chunk, at its slot x + z * 32, is an NBT root, a TU17ChunkData or the unpacked bytes of
        /// a console chunk.
        /// </summary>
        internal static void WriteRegion<T>(string path, Dictionary<int, T> chunks)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // One entry per slot of the 32 x 32 grid; each chunk is written against the entry of
            // its own slot.
            List<ChunkIndexEntry> entries = RegionFile.CreateEmptyChunkIndex();
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                // The header goes first and the index table last, after every chunk has been
                // written against its entry.
                RegionFile.WriteEmptyHeader(writer);
                foreach (KeyValuePair<int, T> chunk in chunks)
                {
                    ChunkData chunkData = new ChunkData();
                    chunkData.SetIndexItem(entries[chunk.Key]);
                    object record = chunk.Value;
                    if (record is byte[])
                    {
                        // A raw byte chunk records its unpacked length before it is RLE packed;
                        // for an NBT root BuildChunkBytes sets NewFileSize itself, as the NBT test
                        // checks.
                        chunkData.NewFileSize = ((byte[])record).Length;
                        record = RegionFile.PackRleStream((byte[])record).ToArray();
                    }
                    RegionFile.WriteChunk(RegionFile.BuildChunkBytes(record, chunkData), entries[chunk.Key], writer);
                }
                RegionFile.WriteChunkIndexTable(writer, entries);
            }
        }

        /// <summary>
        /// The RLE-packed data of the chunk at the slot, uncompressed with the open world's codec.
        /// </summary>
        internal static byte[] ReadChunk(string path, int slot)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                // The read goes by Working.GameType, so a caller must set the type the file was
                // written with.
                return RegionFile.ReadChunkByGameType(RegionFile.LoadChunkIndex(path)[slot], reader);
            }
        }

        /// <summary>
        /// Chunk data with runs of zeros and of 0xFF between random bytes, as the RLE packing meets it.
        /// </summary>
        private static byte[] ChunkBytes(int seed, int length)
        {
            byte[] data = new byte[length];
            new Random(seed).NextBytes(data);
            // The first 40 bytes stay random; after that each 97-byte period has 30 zeros, 5 bytes
            // of 0xFF, then 62 random bytes, so i = 127 gives 0xFF and i = 132 stays random.
            for (int i = 40; i < length; i++)
            {
                if (i % 97 < 30)
                    data[i] = 0;
                else if (i % 97 < 35)
                    data[i] = 0xFF;
            }
            return data;
        }

        [Theory]
        [InlineData(GameType2.Xbox360)]
        [InlineData(GameType2.PS3)]
        [InlineData(GameType2.WiiU)]
        public void RegionWrittenWithSeveralChunksIsReadBackChunkByChunk(GameType2 gameType)
        {
            Working.GameType = gameType;
            Dictionary<int, byte[]> chunks = new Dictionary<int, byte[]>
            {
                { 0, ChunkBytes(1, 300) }, { 33, ChunkBytes(2, 20000) }, { 1023, ChunkBytes(3, 4096) }
            };
            WriteRegion(path, chunks);

            List<ChunkIndexEntry> read = RegionFile.LoadChunkIndex(path);
            Assert.Equal(1024, read.Count);
            // Keeping only the entries HasChunk reports present must give exactly the written
            // slots, so no empty slot reads as stored.
            Assert.Equal(chunks.Keys, read.Where(e => RegionFile.HasChunk(read, e.ChunkIndex % 32, e.ChunkIndex / 32)).Select(e => e.ChunkIndex));
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                foreach (KeyValuePair<int, byte[]> chunk in chunks)
                {
                    ChunkIndexEntry entry = RegionFile.GetChunkEntry(read, chunk.Key % 32, chunk.Key / 32);
                    byte[] packed = RegionFile.ReadChunkByGameType(entry, reader);
                    // What the reader returns is still RLE packed; unpacking must give back the
                    // bytes exactly.
                    Assert.Equal(chunk.Value, RegionFile.UnpackRleStream(packed).ToArray());
                }
            }
        }

        [Fact]
        public void NbtChunkIsRebuiltAndParsedBack()
        {
            Working.GameType = GameType2.WiiU;
            TagNodeCompound level = new TagNodeCompound();
            level.Add("xPos", new TagNodeInt(3));
            level.Add("Blocks", new TagNodeByteArray(new byte[32768]));
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Level", level);
            List<ChunkIndexEntry> entries = RegionFile.CreateEmptyChunkIndex();
            ChunkData chunkData = new ChunkData();
            chunkData.SetIndexItem(entries[5]);
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                RegionFile.WriteEmptyHeader(writer);
                RegionFile.WriteChunk(RegionFile.BuildChunkBytes(root, chunkData), entries[5], writer);
                RegionFile.WriteChunkIndexTable(writer, entries);
            }

            ChunkIndexEntry entry = RegionFile.LoadChunkIndex(path)[5];
            byte[] packed = RegionFile.LoadZlibChunkFromFile(entry, path);
            // The 32768 zero block bytes must pack to runs for the stored chunk to stay under 1000
            // bytes.
            Assert.True(packed.Length < 1000);
            Assert.Equal(chunkData.NewFileSize, RegionFile.UnpackRleStream(packed).Length);
            // ParseNbtFromBytes is given the bytes while still packed.
            TagNodeCompound parsed = RegionFile.ParseNbtFromBytes(packed);
            Assert.Equal(3, (int)(TagNodeInt)((TagNodeCompound)parsed["Level"])["xPos"]);
            Assert.Equal(32768, ((TagNodeByteArray)((TagNodeCompound)parsed["Level"])["Blocks"]).Length);
        }

        [Fact]
        public void RlePackingRoundTripsAndUsesTheMarkerForRuns()
        {
            // Five 7s become marker 0xFF, count 4 and 7; the lone 1 stays; a literal 0xFF is
            // written as 0xFF, 0; the three 2s stay as plain bytes.
            Assert.Equal(new byte[] { 0xFF, 4, 7, 1, 0xFF, 0, 2, 2, 2 }, RegionFile.PackRleStream(new byte[] { 7, 7, 7, 7, 7, 1, 0xFF, 2, 2, 2 }).ToArray());

            // Adds a 700-byte zero run and ends on three 0xFF bytes, so the stream closes on the
            // marker value.
            byte[] data = ChunkBytes(4, 5000).Concat(new byte[700]).Concat(Enumerable.Repeat((byte)0xFF, 3)).ToArray();
            byte[] packed = RegionFile.PackRleStream(data).ToArray();
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, RegionFile.UnpackRleStream(packed).ToArray());
        }

        [Fact]
        public void SaveIndexRecordsAreReadFromTheOffsetInTheHeader()
        {
            Working.GameType = GameType2.WiiU;
            byte[] save = new byte[12 + 2 * 144];
            // The header holds, as big-endian 32-bit values, the index offset 12 in bytes 0 to 3
            // and the record count 2 in bytes 4 to 7, so the records start right after it.
            save[3] = 12;
            save[7] = 2;
            string[] names = { "level.dat", "data/map_0.dat" };
            for (int i = 0; i < names.Length; i++)
            {
                int record = 12 + i * 144;
                // Each 144-byte record holds the name in UTF-16 big-endian from its start, the
                // file length in the low byte of the value ending at byte 131, and the offset in
                // that ending at byte 135.
                Encoding.BigEndianUnicode.GetBytes(names[i]).CopyTo(save, record);
                save[record + 131] = (byte)(10 + i);
                save[record + 135] = (byte)(40 + i);
            }
            File.WriteAllBytes(path, save);

            List<IndexEntry> index;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                index = RegionFile.ReadIndex(reader);
            }
            // The forward slash in the stored name comes back as a backslash.
            Assert.Equal(new[] { "level.dat", "data\\map_0.dat" }, index.Select(e => e.FilePath));
            Assert.Equal(new uint[] { 10, 11 }, index.Select(e => e.FileLength));
            Assert.Equal(new uint[] { 40, 41 }, index.Select(e => e.FileOffset));
        }
    }
}
