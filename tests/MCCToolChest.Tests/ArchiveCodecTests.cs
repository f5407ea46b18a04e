/*
 * Round-trips one TU17 chunk: the input is filled with patterned arrays, TU17Builder turns it into
 * bytes, TU17Parser reads them back, and the version, coordinates, blocks, block data and biomes
 * must come out as they went in.
 */
using System.Linq;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class ArchiveCodecTests
    {
        /// <summary>
        /// TU17Builder writes the header and block section sizes with ArchiveCodec and TU17Parser
        /// reads them back at fixed offsets, so the field sizes must agree.
        /// </summary>
        [Fact]
        public void TU17ChunkBuiltIsParsedBack()
        {
            TU17ChunkData chunk = new TU17ChunkData() { X = 5, Z = -3 };
            // Each 128-byte run holds 60 ids cycling 1 to 7 (i = 6 gives 7, i = 7 gives 1) and
            // then 68 zeros.
            chunk.Blocks = Enumerable.Range(0, 65536).Select(i => (byte)(i % 128 < 60 ? 1 + i % 7 : 0)).ToArray();
            // Where i % 300 < 100 a byte keeps the low 8 bits of i (i = 350 gives 94); all other
            // bytes are 0.
            chunk.BlockData = Enumerable.Range(0, 32768).Select(i => (byte)(i % 300 < 100 ? i : 0)).ToArray();
            chunk.SkyLight = Enumerable.Repeat((byte)255, 32768).ToArray();
            chunk.BlockLight = new byte[32768];
            chunk.HeightMap = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            chunk.Biomes = Enumerable.Range(0, 256).Select(i => (byte)(i % 5)).ToArray();
            chunk.NBTData = new TagNodeCompound();

            TU17ChunkData parsed = new TU17Parser().ParseChunk(new TU17Builder().BuildChunk(chunk));

            // The input never sets TU17Version, so this checks the version that building and
            // parsing give a new chunk.
            Assert.Equal(TU17VersionType.VERSION_9, parsed.TU17Version);
            Assert.Equal(new[] { 5, -3 }, new[] { parsed.X, parsed.Z });
            Assert.Equal(chunk.Blocks, parsed.Blocks);
            Assert.Equal(chunk.BlockData, parsed.BlockData);
            Assert.Equal(chunk.Biomes, parsed.Biomes);
        }
    }
}
