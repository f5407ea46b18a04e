using System;
using System.IO;
using System.Linq;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using Substrate.Nbt;

namespace RegionFiles
{
    /// <summary>
    /// Chunk NBT: parsing and rebuilding a chunk's data, and the hex form of a node that the
    /// search-and-replace formulas pass around.
    /// </summary>
    public static partial class RegionFile
    {
        private const string HexNodeName = "value";

        /// <summary>
        /// Parses RLE-packed chunk data that holds a whole NBT tree.
        /// </summary>
        public static TagNodeCompound ParseNbtFromBytes(byte[] packedData)
        {
            return new NbtTree(UnpackRleStream(packedData)).Root;
        }

        /// <summary>
        /// Parses RLE-packed chunk data into the record that BuildChunkBytes takes back: an NBT
        /// root when the data starts with a compound tag (0x0A), else a TU17ChunkData.
        /// </summary>
        public static object ParseChunkRecord(byte[] packedData)
        {
            if (packedData[0] == 0x0A)
                return ParseNbtFromBytes(packedData);
            return new TU17Parser().ParseChunk(UnpackRleStream(packedData));
        }

        /// <summary>
        /// Turns a changed chunk back into stored chunk bytes with the open world's codec. The
        /// record is an NBT root, a TU17ChunkData, or data that is already RLE-packed, whose
        /// unpacked size the caller has set in NewFileSize.
        /// </summary>
        public static byte[] BuildChunkBytes(object record, ChunkData chunkData)
        {
            byte[] packedData = record as byte[];
            if (packedData == null)
            {
                MemoryStream data = new MemoryStream();
                if (record is TU17ChunkData)
                    data = new TU17Builder().BuildChunk((TU17ChunkData)record);
                else
                    new NbtTree((TagNodeCompound)record).WriteTo(data);
                chunkData.NewFileSize = (int)data.Length;
                packedData = PackRleStream(data.ToArray()).ToArray();
            }
            return CompressChunk(packedData, chunkData.NewFileSize);
        }

        /// <summary>
        /// The prefix, then the hex of an NBT tree that holds the node.
        /// </summary>
        public static object SerializeNbtToHex(string prefix, TagNode node)
        {
            TagNodeCompound holder = new TagNodeCompound();
            holder.Add(HexNodeName, node);
            MemoryStream data = new MemoryStream();
            new NbtTree(holder).WriteTo(data);
            return prefix + BitConverter.ToString(data.ToArray()).Replace("-", "");
        }

        /// <summary>
        /// Reads back what SerializeNbtToHex wrote; the prefix ends at the first '#'.
        /// </summary>
        public static TagNode ParseNbtNodeFromHex(string text)
        {
            string hex = text.Substring(text.IndexOf('#') + 1);
            byte[] data = Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
            return new NbtTree(new MemoryStream(data)).Root[HexNodeName];
        }

        public static void SplitArray<T>(T[] array, int index, out T[] first, out T[] second)
        {
            first = array.Take(index).ToArray();
            second = array.Skip(index).ToArray();
        }

        public static (int X, int Y, int Z) ReadEntityPosition(TagNodeCompound entity)
        {
            return ((TagNodeInt)entity["x"], (TagNodeInt)entity["y"], (TagNodeInt)entity["z"]);
        }
    }
}
