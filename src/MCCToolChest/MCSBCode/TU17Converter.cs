/*
 * Converts one chunk in both directions between an NBT compound that holds a "Level" tag and a
 * TU17 chunk, which TU17Builder writes and TU17Parser reads. Both methods copy the block array and
 * three nibble arrays (Data, BlockLight, SkyLight) in two halves of 0x8000 entries, and they swap
 * the index formula for each entry. The result is a transpose between a 256-by-128 layout and a
 * 128-by-256 layout. NibbleSetters reads and writes the nibble arrays. The Sections and Entities
 * lists are copied across, while TileEntities is always written as an empty list.
 */
namespace MCCToolChest.MCSBCode
{
    using MCCToolChest.model;
    using MCCToolChest.utils;
    using Substrate.Nbt;
    using System.IO;
    using System.Linq;

    public class TU17Converter
    {
        /// <summary>
        /// Returns null when inChunk has no "Level" tag. Otherwise it reorders the arrays, packs
        /// them with HeightMap, Biomes, the chunk position and a small NBT compound into a
        /// TU17ChunkData, and returns the stream that TU17Builder produces from it.
        /// </summary>
        public MemoryStream ConvertToTU17(TagNodeCompound inChunk)
        {
            if (!inChunk.ContainsKey("Level"))
            {
                return null;
            }
            NibbleSetters nibbleSetters = new NibbleSetters();
            TagNodeCompound compound = inChunk["Level"] as TagNodeCompound;
            // The TagNodeInt casts are converted to plain ints here, and they become X and Z of
            // the TU17 chunk.
            int num = (TagNodeInt) compound["xPos"];
            int num2 = (TagNodeInt) compound["zPos"];
            TagNodeByteArray array = compound["Blocks"] as TagNodeByteArray;
            TagNodeByteArray array2 = compound["Data"] as TagNodeByteArray;
            TagNodeByteArray array3 = compound["BlockLight"] as TagNodeByteArray;
            TagNodeByteArray array4 = compound["SkyLight"] as TagNodeByteArray;
            // The block array has one byte for each of the 0x10000 entries. The three nibble
            // arrays have half as many bytes as there are entries.
            byte[] blocks = new byte[0x10000];
            byte[] dataBlocks = new byte[0x8000];
            byte[] block = new byte[0x8000];
            byte[] skyBlocks = new byte[0x8000];
            // Runs one pass for each 0x8000-entry half, and num5 offsets both the source index and
            // the target index into that half.
            for (int i = 0; i < 2; i++)
            {
                int num5 = (i == 0) ? 0 : 0x8000;
                for (int k = 0; k < 0x100; k++)
                {
                    for (int num7 = 0; num7 < 0x80; num7++)
                    {
                        // The source index walks k in steps of 0x80 and the target index walks
                        // num7 in steps of 0x100. For example, k=1 and num7=2 read entry 130 and
                        // write entry 513, and in the second half they read 0x8000+130.
                        int position = (k * 0x80) + num7;
                        int num9 = (num7 * 0x100) + k;
                        blocks[num9 + num5] = array[position + num5];
                        // The nibble values use the same source and target indices as the block
                        // byte, so all four arrays are reordered the same way.
                        int num10 = nibbleSetters.TU17GetFast(array2, position + num5);
                        int num11 = nibbleSetters.TU17GetFast(array3, position + num5);
                        int num12 = nibbleSetters.TU17GetFast(array4, position + num5);
                        nibbleSetters.TU17SetFast(dataBlocks, num9 + num5, num10);
                        nibbleSetters.TU17SetFast(block, num9 + num5, num11);
                        nibbleSetters.TU17SetFast(skyBlocks, num9 + num5, num12);
                    }
                }
            }
            byte[] buffer6 = ((TagNodeByteArray) compound["HeightMap"]).Data;
            byte[] buffer7 = ((TagNodeByteArray) compound["Biomes"]).Data;
            // When a key is missing, an empty compound list is used. Copy() keeps the new compound
            // from sharing these list nodes with inChunk.
            TagNodeList list = compound.ContainsKey("Sections") ? (compound["Sections"].Copy() as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
            TagNodeList list2 = compound.ContainsKey("Entities") ? (compound["Entities"].Copy() as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
            // TileEntities is always written empty, whatever inChunk contains.
            TagNodeList list3 = new TagNodeList(TagType.TAG_COMPOUND);
            TagNodeCompound compound2 = new TagNodeCompound();
            compound2.Add("Sections", list);
            compound2.Add("Entities", list2);
            compound2.Add("TileEntities", list3);
            TU17ChunkData data1 = new TU17ChunkData {
                Blocks = blocks,
                BlockData = dataBlocks,
                BlockLight = block,
                SkyLight = skyBlocks,
                HeightMap = buffer6,
                Biomes = buffer7,
                X = num,
                Z = num2,
                NBTData = compound2
            };
            TU17Builder builder = new TU17Builder();
            return builder.BuildChunk(data1);
        }

        /// <summary>
        /// Parses the stream with TU17Parser, undoes the reordering done by ConvertToTU17, and
        /// rebuilds a "Level" compound from the parsed chunk.
        /// </summary>
        public TagNodeCompound ConvertFromTU17(MemoryStream stream)
        {
            NibbleSetters nibbleSetters = new NibbleSetters();
            TU17Parser parser = new TU17Parser();
            parser.ParseChunk(stream);
            TU17ChunkData tu17Chunk = parser.Tu17Chunk;
            int x = tu17Chunk.X;
            int z = tu17Chunk.Z;
            byte[] buffer = new byte[0x10000];
            byte[] array = new byte[0x8000];
            byte[] buffer3 = new byte[0x8000];
            byte[] buffer4 = new byte[0x8000];
            for (int i = 0; i < 2; i++)
            {
                int num5 = (i == 0) ? 0 : 0x8000;
                for (int k = 0; k < 0x100; k++)
                {
                    for (int num7 = 0; num7 < 0x80; num7++)
                    {
                        // The formulas are the reverse of those in ConvertToTU17. TU17 index 513
                        // maps back to flat index 130, so a chunk converted there and back keeps
                        // each entry at its original index.
                        int position = (num7 * 0x100) + k;
                        int num9 = (k * 0x80) + num7;
                        buffer[num9 + num5] = tu17Chunk.Blocks[position + num5];
                        int num10 = nibbleSetters.TU17GetFast(tu17Chunk.BlockData, position + num5);
                        int num11 = nibbleSetters.TU17GetFast(tu17Chunk.BlockLight, position + num5);
                        int num12 = nibbleSetters.TU17GetFast(tu17Chunk.SkyLight, position + num5);
                        nibbleSetters.TU17SetFast(array, num9 + num5, num10);
                        nibbleSetters.TU17SetFast(buffer3, num9 + num5, num11);
                        nibbleSetters.TU17SetFast(buffer4, num9 + num5, num12);
                    }
                }
            }
            TagNodeList list = tu17Chunk.NBTData.ContainsKey("Sections") ? (tu17Chunk.NBTData["Sections"].Copy() as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
            // Unlike Sections, Entities is read without a ContainsKey check.
            TagNodeList list2 = tu17Chunk.NBTData["Entities"].Copy() as TagNodeList;
            TagNodeList list3 = new TagNodeList(TagType.TAG_COMPOUND);
            // ToArray copies the bytes, so the new tags do not share arrays with the parsed chunk.
            TagNodeByteArray array3 = new TagNodeByteArray(tu17Chunk.HeightMap.ToArray<byte>());
            TagNodeByteArray array4 = new TagNodeByteArray(tu17Chunk.Biomes.ToArray<byte>());
            TagNodeCompound compound = new TagNodeCompound();
            compound.Add("Blocks", new TagNodeByteArray(buffer));
            // LastUpdate, TerrainPopulated and InhabitedTime get fixed values and are not taken
            // from the TU17 data.
            compound.Add("LastUpdate", new TagNodeLong(0xc59c7eL));
            compound.Add("xPos", new TagNodeInt(x));
            compound.Add("Data", new TagNodeByteArray(array));
            compound.Add("zPos", new TagNodeInt(z));
            compound.Add("HeightMap", array3);
            compound.Add("TerrainPopulated", new TagNodeLong(0L));
            compound.Add("BlockLight", new TagNodeByteArray(buffer3));
            compound.Add("SkyLight", new TagNodeByteArray(buffer4));
            compound.Add("InhabitedTime", new TagNodeShort(0x7fe));
            compound.Add("Biomes", array4);
            compound.Add("Sections", list);
            compound.Add("Entities", list2);
            compound.Add("TileEntities", list3);
            // The "Level" compound is placed under the root of a new NbtTree, which is the same
            // shape that ConvertToTU17 checks for.
            NbtTree tree = new NbtTree();
            tree.Root.Add("Level", compound);
            return tree.Root;
        }
    }
}
