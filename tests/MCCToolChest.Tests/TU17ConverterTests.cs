/*
 * Converts a whole-NBT chunk to the console TU17 layout and back, checking that position, block
 * ids, block data, both light arrays and an entity's id and position survive. The theory runs once
 * with both height halves filled and once with the upper half all air, as the zeroed upper block
 * and data ranges show.
 */
using System.Linq;
using MCCToolChest.MCSBCode;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class TU17ConverterTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PcChunkGoesToTheConsoleLayoutAndBackWithItsEntities(bool upperHalfAir)
        {
            TagNodeList pos = new TagNodeList(TagType.TAG_DOUBLE);
            pos.Add(new TagNodeDouble(1.5));
            pos.Add(new TagNodeDouble(64.5));
            pos.Add(new TagNodeDouble(-3.25));
            TagNodeCompound pig = new TagNodeCompound();
            pig.Add("id", new TagNodeString("Pig"));
            pig.Add("Pos", pos);
            TagNodeList entities = new TagNodeList(TagType.TAG_COMPOUND);
            entities.Add(pig);
            TagNodeCompound level = new TagNodeCompound();
            level.Add("xPos", new TagNodeInt(7));
            level.Add("zPos", new TagNodeInt(-2));
            // With the whole-NBT index x << 11 | z << 7 | y per half, i % 128 is the height within
            // a half, so ids 1 to 5 fill heights 0 to 63 of each half; the upper half starts at
            // 32768.
            level.Add("Blocks", new TagNodeByteArray(Enumerable.Range(0, 65536).Select(i => (byte)(i % 128 < 64 && !(upperHalfAir && i >= 32768) ? 1 + i % 5 : 0)).ToArray()));
            // Data packs two nibbles a byte, so its index 16384 matches block index 32768.
            level.Add("Data", new TagNodeByteArray(Enumerable.Range(0, 32768).Select(i => (byte)(upperHalfAir && i >= 16384 ? 0 : i % 251)).ToArray()));
            level.Add("BlockLight", new TagNodeByteArray(new byte[32768]));
            level.Add("SkyLight", new TagNodeByteArray(Enumerable.Repeat((byte)0xFF, 32768).ToArray()));
            level.Add("HeightMap", new TagNodeByteArray(Enumerable.Range(0, 256).Select(i => (byte)64).ToArray()));
            level.Add("Biomes", new TagNodeByteArray(Enumerable.Range(0, 256).Select(i => (byte)(i % 3)).ToArray()));
            level.Add("Entities", entities);
            TagNodeCompound chunk = new TagNodeCompound();
            chunk.Add("Level", level);

            TU17Converter converter = new TU17Converter();
            // The chunk passes through ConvertToTU17 and straight back through ConvertFromTU17,
            // with no region file in between.
            TagNodeCompound back = (TagNodeCompound)converter.ConvertFromTU17(converter.ConvertToTU17(chunk))["Level"];

            Assert.Equal(7, (int)(TagNodeInt)back["xPos"]);
            Assert.Equal(-2, (int)(TagNodeInt)back["zPos"]);
            Assert.Equal((byte[])(TagNodeByteArray)level["Blocks"], (byte[])(TagNodeByteArray)back["Blocks"]);
            Assert.Equal((byte[])(TagNodeByteArray)level["Data"], (byte[])(TagNodeByteArray)back["Data"]);
            Assert.Equal((byte[])(TagNodeByteArray)level["BlockLight"], (byte[])(TagNodeByteArray)back["BlockLight"]);
            Assert.Equal((byte[])(TagNodeByteArray)level["SkyLight"], (byte[])(TagNodeByteArray)back["SkyLight"]);
            TagNodeCompound pigBack = (TagNodeCompound)((TagNodeList)back["Entities"])[0];
            Assert.Equal("Pig", (string)(TagNodeString)pigBack["id"]);
            Assert.Equal(64.5, (double)(TagNodeDouble)((TagNodeList)pigBack["Pos"])[1]);
        }
    }
}
