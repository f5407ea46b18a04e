/*
 * Decodes one chunk record into a TU17ChunkData. The record holds a 16-bit version, X and Z, and
 * then, from a version-dependent offset, two block sections of 512 compressed 4x4x4 grids. Six
 * data groups of 128-byte rows follow, unpacking into block data, sky light and block light, then
 * a 256-byte height map, a 16-bit populated flag, 256 biome bytes and trailing NBT. ParseStream
 * reads these strictly in stream order, each reader continuing where the previous one stopped. All
 * results go into the one chunkData instance made in the constructor, so every call overwrites the
 * object that earlier calls returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Substrate.Nbt;

using MCCToolChest.model;
using MCCToolChest.utils;
using Writers;

namespace MCCToolChest.MCSBCode
{
   	public class TU17Parser
   	{
        #region ゲッタ／セッタ
        /// <summary>
        /// The getter hands out the instance the parser writes into; assigning a new one makes
        /// later parses fill that instance instead.
        /// </summary>
        public TU17ChunkData Tu17Chunk
        {
            get { return this.chunkData; }
            set { this.chunkData = value; }
        }
        #endregion

        #region プライベートフィールド

        /// <summary>
        /// For each of the six data groups, the output array it fills: 0 block data, 1 sky light, 2
        /// block light.
        /// </summary>
        private int[] groupTargets;

        /// <summary>
        /// For each data group, its start in the 32768-byte target; the two groups of a target fill
        /// bytes 0-16383 and 16384-32767.
        /// </summary>
        private int[] groupOffsets;

        private ArchiveCodec codec;

        /// <summary>
        /// Not reset between parses, so a stream with an unknown version leaves the previous
        /// chunk's values in place.
        /// </summary>
        private TU17ChunkData chunkData;
        #endregion

        /// <summary>
        /// The parsed result is read back through Tu17Chunk.
        /// </summary>
        public void ParseChunk(string path)
        {
            MemoryStream stream = RegionFiles.RegionFile.ReadRleFileStream(path);
            ParseChunk(stream);
        }

        public TU17ChunkData ParseChunk(byte[] chunkBytes)
        {
            MemoryStream stream = new MemoryStream(chunkBytes);
            return ParseChunk(stream);
        }

        public TU17ChunkData ParseChunk(MemoryStream stream)
        {
            ParseStream(stream);
            return this.chunkData;
        }

        private void ParseStream(MemoryStream stream)
        {
            // Rewinds so the version is read from byte 0 whatever the caller's stream position.
            stream.Seek(0L, SeekOrigin.Begin);
            short version = this.codec.ReadInt16(stream);
            int dataOffset = 0;
            // Any other version reads nothing more and throws nothing; chunkData keeps its old
            // contents.
            bool isKnownVersion = version == 8 || version == 9 || version == 10;
            if (isKnownVersion)
            {
                if (version == 8)
                {
                    // The header is 20 bytes for version 8 and 28 for versions 9 and 10. X and Z
                    // follow the version at bytes 2 to 9, and the later seek skips any header
                    // bytes after them.
                    dataOffset = 20;
                    this.chunkData.TU17Version = TU17VersionType.VERSION_8;
                }
                else if (version == 9)
                {
                    dataOffset = 28;
                    this.chunkData.TU17Version = TU17VersionType.VERSION_9;
                }
                else if (version == 10)
                {
                    dataOffset = 28;
                    this.chunkData.TU17Version = TU17VersionType.VERSION_10;
                }
                this.chunkData.X = this.codec.ReadInt32(stream);
                this.chunkData.Z = this.codec.ReadInt32(stream);
                stream.Seek((long)dataOffset, SeekOrigin.Begin);
                // Each reader consumes its part from the current position, so this order must
                // match the stream layout.
                this.ReadBlocks(stream);
                this.ReadDataGroups(stream);
                this.chunkData.HeightMap = this.ReadHeightMap(stream);
                this.chunkData.TerrainPopulatedFlags = this.codec.ReadInt16(stream);
                this.chunkData.Biomes = this.ReadBiomes(stream);
                this.chunkData.NBTData = this.ReadNbtData(stream);
            }
        }

        private TagNodeCompound ReadNbtData(MemoryStream stream)
        {
            TagNodeCompound result = null;
            byte[] data = new byte[stream.Length - stream.Position];
            stream.Read(data, 0, data.Length);
            // 10 is the NBT tag id of a compound; anything else yields an empty compound rather
            // than an error.
            bool isCompound = data[0] == 10;
            if (isCompound)
            {
                Utils.AddPreFixPostFix(data);
                Stream nbtStream = new MemoryStream(data);
                NbtTree nbtTree = new NbtTree(nbtStream);
                result = nbtTree.Root;
            }
            else
            {
                result = new TagNodeCompound();
            }
            return result;
        }

        private byte[] ReadBiomes(MemoryStream stream)
        {
            // One byte per column of a 16 by 16 chunk.
            byte[] biomes = new byte[256];
            stream.Read(biomes, 0, biomes.Length);
            return biomes;
        }

        private byte[] ReadHeightMap(MemoryStream stream)
        {
            byte[] heightMap = new byte[256];
            stream.Read(heightMap, 0, heightMap.Length);
            return heightMap;
        }

        private void ReadDataGroups(MemoryStream stream)
        {
            List<byte[]> dataGroups = new List<byte[]>();
            for (int i = 0; i < 6; i++)
            {
                byte[] dataGroup = this.ReadDataGroup(stream);
                dataGroups.Add(dataGroup);
            }
            // Total bytes of the two block-data groups; for example, counts 0 and 3 give 128 + 512
            // = 640.
            this.chunkData.DataGroupCount = dataGroups[0].Length + dataGroups[1].Length;
            this.UnpackDataGroups(dataGroups);
        }

        private byte[] ReadDataGroup(MemoryStream stream)
        {
            int count = this.codec.ReadInt32(stream);
            // A group is count + 1 rows of 128 bytes: row 0 is a table with one byte per output
            // row, and the rest hold row data. It is computed as a long so a huge count cannot
            // overflow before the check; for example, count 2 needs 384 bytes.
            long groupLength = ((long)count + 1L) * 128L;
            if (count < 0 || groupLength > stream.Length - stream.Position)
            {
                throw new InvalidDataException("Data group size exceeds chunk data.");
            }
            byte[] dataGroup = new byte[groupLength];
            stream.Read(dataGroup, 0, dataGroup.Length);
            return dataGroup;
        }

        private void UnpackDataGroups(List<byte[]> dataGroups)
        {
            byte[][] targets = new byte[][]
            {
                new byte[32768],
                new byte[32768],
                new byte[32768]
            };
            for (int i = 0; i < 32768; i++)
            {
                targets[1][i] = byte.MaxValue;
            }
            // Six groups, two per target, each covering 128 rows of 128 bytes, which is 16384
            // bytes.
            for (int i = 0; i < dataGroups.Count; i++)
            {
                int offset = this.groupOffsets[i];
                int target = this.groupTargets[i];
                byte[] dataGroup = dataGroups[i];
                for (int j = 0; j < 128; j++)
                {
                    // Table byte 128 fills the row with 0 and 129 with 255. Any other value v
                    // copies data row v + 1, skipping the table row. For example, in group 1 an
                    // entry j = 3 holding 1 copies bytes 256-383 into block data at 3 * 128 +
                    // 16384 = 16768.
                    bool isFilled = dataGroup[j] == 128 || dataGroup[j] == 129;
                    if (isFilled)
                    {
                        this.FillRow(targets[target], j * 128 + offset, (byte)((dataGroup[j] != 128) ? 255 : 0));
                    }
                    else
                    {
                        int sourceStart = (int)(dataGroup[j] + 1) * 128;
                        // A table value up to 127 points as far as byte 16384, so this check keeps
                        // the row inside the group actually read.
                        if (sourceStart + 128 > dataGroup.Length)
                        {
                            throw new InvalidDataException("Data group row index out of range.");
                        }
                        this.CopyRow(dataGroup, sourceStart, targets[target], j * 128 + offset);
                    }
                }
            }
            this.chunkData.BlockData = targets[0];
            this.chunkData.SkyLight = targets[1];
            this.chunkData.BlockLight = targets[2];
        }

        private void FillRow(byte[] target, int start, byte value)
        {
            for (int i = 0; i < 128; i++)
            {
                target[start + i] = value;
            }
        }

        private void CopyRow(byte[] source, int sourceStart, byte[] target, int targetStart)
        {
            for (int j = 0; j < 128; j++)
            {
                target[targetStart + j] = source[sourceStart + j];
            }
        }

        private byte[] ReadFixedDataGroup(MemoryStream stream)
        {
            this.codec.ReadInt32(stream);
            byte[] dataGroup = new byte[128];
            stream.Read(dataGroup, 0, dataGroup.Length);
            return dataGroup;
        }

        private void ReadBlocks(MemoryStream stream)
        {
            // Two sections of 32768 blocks, the second written from index 32768.
            byte[] blocks = new byte[65536];
            this.ReadBlockSection(blocks, 0, stream);
            bool hasUpperSection = this.HasUpperSection(stream);
            if (hasUpperSection)
            {
                // A 16-bit value between the sections is read and discarded to reach the second
                // section's size field.
                this.codec.ReadInt16(stream);
                this.ReadBlockSection(blocks, 32768, stream);
            }
            chunkData.Blocks = blocks;
        }

        /// <summary>
        /// Always true, so ReadBlocks reads both sections.
        /// </summary>
        private bool HasUpperSection(MemoryStream stream)
        {
            bool result = true;
            return result;
        }

        /// <summary>
        /// A section is a 16-bit size covering the 1024-byte header plus grid data, then the header
        /// of 512 two-byte entries (one per 4x4x4 grid), then the grid data. An entry with format 7
        /// holds a single block id in its argument. Other entries point at packed data, whose
        /// length is the gap to the next-higher offset.
        /// </summary>
        private void ReadBlockSection(byte[] blocks, int sectionOffset, MemoryStream stream)
        {
            ushort size = this.codec.ReadUInt16(stream);
            byte[] header = new byte[1024];
            byte[] gridData = new byte[(int)size - 1024];
            stream.Read(header, 0, header.Length);
            List<uint> offsets = new List<uint>();
            // gridData.Length acts as an end marker, so the highest offset still gets a length.
            offsets.Add((uint)gridData.Length);
            for (int i = 0; i < 1024; i += 2)
            {
                byte format = header[i];
                byte argument = header[i + 1];
                bool isPacked = format != 7;
                if (isPacked)
                {
                    uint blockOffset = this.GetBlockOffset(format, argument);
                    offsets.Add(blockOffset);
                }
            }
            // After sorting, each offset's successor is where the next packed grid begins.
            offsets.Sort();
            bool hasGridData = gridData.Length > 0;
            if (hasGridData)
            {
                stream.Read(gridData, 0, gridData.Length);
            }
            {
                for (int j = 0; j < 1024; j += 2)
                {
                    byte format = header[j];
                    byte argument = header[j + 1];
                    bool isSingleValue = format == 7;
                    if (isSingleValue)
                    {
                        // A zero value needs no write because ReadBlocks passes a freshly zeroed
                        // array.
                        bool isNotEmpty = argument != 0;
                        if (isNotEmpty)
                        {
                            this.FillBlockGrid(blocks, sectionOffset, j / 2, argument);
                        }
                    }
                    else
                    {
                        uint blockOffset = this.GetBlockOffset(format, argument);
                        uint blockLength = this.GetBlockLength(offsets, blockOffset);
                        byte formatBits = (byte)((uint)format & 3u);
                        byte[] packed = this.SliceBytes(gridData, blockOffset, blockLength);
                        // j / 2 turns the header byte position into a grid index from 0 to 511.
                        this.UnpackBlockGrid(blocks, sectionOffset, j / 2, packed, formatBits, blockOffset);
                    }
                }
            }
        }

        private void FillBlockGrid(byte[] blocks, int sectionOffset, int gridIndex, byte value)
        {
            byte[] grid = new byte[64];
            int gridOffset = this.GetGridOffset(gridIndex);
            for (int j = 0; j < grid.Length; j++)
            {
                grid[j] = value;
            }
            this.WriteGrid(gridOffset, grid, blocks, sectionOffset);
        }

        private byte[] SliceBytes(byte[] source, uint start, uint length)
        {
            byte[] slice = new byte[(ulong)length];
            for (int i = 0; (long)i < (long)((ulong)length); i++)
            {
                slice[i] = source[(ulong)start + (ulong)((long)i)];
            }
            return slice;
        }

        /// <summary>
        /// The packed length selects the encoding: 64 is raw bytes; 10 is 2 palette bytes plus 8
        /// bytes of 1-bit indices; 20 is 4 palette bytes plus 16 bytes of 2-bit indices; 48 is 16
        /// palette bytes plus 32 bytes of 4-bit indices. Each yields 64 values. Any other length
        /// writes nothing and leaves the grid as it was.
        /// </summary>
        private void UnpackBlockGrid(byte[] blocks, int sectionOffset, int gridIndex, byte[] packed, byte format, uint blockOffset)
        {
            int length = packed.Length;
            int gridOffset = this.GetGridOffset(gridIndex);
            bool isRaw = length == 64;
            if (isRaw)
            {
                this.WriteGrid(gridOffset, packed, blocks, sectionOffset);
                return;
            }
            MemoryStream unpacked = new MemoryStream();
            bool isOneBit = length == 10;
            if (isOneBit)
            {
                uint dataStart = 2u;
                // Each byte gives two nibbles of four 1-bit indices, low nibble and low bits
                // first, so 8 bytes yield 64 values.
                for (int j = 0; j < 8; j++)
                {
                    byte bits = packed[(ulong)dataStart + (ulong)((long)j)];
                    byte nibble = (byte)((uint)bits & 15u);
                    int[] indices = this.SplitBits(nibble, format, 4, 1, 1);
                    byte[] values = this.LookupPalette(packed, indices);
                    unpacked.Write(values, 0, values.Length);
                    nibble = (byte)(bits >> 4);
                    indices = this.SplitBits(nibble, format, 4, 1, 1);
                    values = this.LookupPalette(packed, indices);
                    unpacked.Write(values, 0, values.Length);
                }
                this.WriteGrid(gridOffset, unpacked.ToArray(), blocks, sectionOffset);
                return;
            }
            bool isTwoBit = length == 20;
            if (isTwoBit)
            {
                uint dataStart = 4u;
                for (int k = 0; k < 16; k++)
                {
                    byte bits = packed[(ulong)dataStart + (ulong)((long)k)];
                    // For example, the byte 0b00000110 gives indices 2, 1, 0, 0, read from the
                    // palette at packed[2], packed[1], packed[0], packed[0].
                    int[] indices = this.SplitBits(bits, format, 4, 2, 3);
                    byte[] values = this.LookupPalette(packed, indices);
                    unpacked.Write(values, 0, values.Length);
                }
                this.WriteGrid(gridOffset, unpacked.ToArray(), blocks, sectionOffset);
                return;
            }
            bool isFourBit = length == 48;
            if (isFourBit)
            {
                uint dataStart = 16u;
                // Each pass reads two bytes as four nibbles, low nibble first; 16 passes give 64
                // values.
                for (int l = 0; l < 32; l += 2)
                {
                    byte low = packed[(ulong)dataStart + (ulong)((long)l)];
                    byte high = packed[(ulong)dataStart + (ulong)((long)l) + 1uL];
                    int[] indices = this.SplitNibbles(low, high);
                    byte[] values = this.LookupPalette(packed, indices);
                    unpacked.Write(values, 0, values.Length);
                }
                this.WriteGrid(gridOffset, unpacked.ToArray(), blocks, sectionOffset);
            }
        }

        /// <summary>
        /// The grid index splits into a column from 0 to 15, laid out 4 by 4, and a step from 0 to
        /// 31 with stride 1024. For example, index 37 gives column 1 and step 5, so the offset is 4
        /// + 5120 = 5124.
        /// </summary>
        private int GetGridOffset(int gridIndex)
        {
            int column = gridIndex / 32;
            int row = gridIndex % 32;
            int columnZ = column / 4;
            int columnX = column % 4;
            return columnZ * 64 + columnX * 4 + row * 1024;
        }

        /// <summary>
        /// Index j is taken from bits shift * j upward and masked. The result always has four
        /// slots.
        /// </summary>
        private int[] SplitBits(byte value, byte format, int count, byte shift, byte mask)
        {
            int[] indices = new int[4];
            for (int j = 0; j < count; j++)
            {
                indices[j] = (int)((value >> (int)shift * j & (int)mask));
            }
            return indices;
        }

        private int[] SplitNibbles(byte low, byte high)
        {
            return new int[]
            {
                (int)(low & 15),
                (int)(low >> 4),
                (int)(high & 15),
                (int)(high >> 4)
            };
        }

        /// <summary>
        /// The palette is the packed grid itself; its leading bytes serve as the palette entries.
        /// </summary>
        private byte[] LookupPalette(byte[] palette, int[] indices)
        {
            byte[] values = new byte[4];
            for (int i = 0; i < 4; i++)
            {
                values[i] = palette[indices[i]];
            }
            return values;
        }

        private byte GetBit(byte value, byte bit)
        {
            return (byte)((value >> (int)bit & 1));
        }

        /// <summary>
        /// Copies 64 values with strides 256 (innermost), 1 and 16. Grid 511 with all loops at 3
        /// reaches 31948 + 819 = 32767, so every grid stays inside its 32768-byte section.
        /// </summary>
        private void WriteGrid(int gridOffset, byte[] grid, byte[] blocks, int sectionOffset)
        {
            int index = 0;
            for (int j = 0; j < 4; j++)
            {
                for (int k = 0; k < 4; k++)
                {
                    for (int l = 0; l < 4; l++)
                    {
                        int position = gridOffset + j * 16 + k + l * 256;
                        blocks[position + sectionOffset] = grid[index++];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the gap to the next sorted offset. With duplicates the last match wins, so
        /// offsets 40, 40, 88 give 48. An offset not in the list gives 0, which leads to an empty
        /// slice and no write.
        /// </summary>
        private uint GetBlockLength(List<uint> offsets, uint blockOffset)
        {
            uint length = 0u;
            for (int i = 0; i < offsets.Count; i++)
            {
                bool isMatch = offsets[i] == blockOffset && i < offsets.Count - 1;
                if (isMatch)
                {
                    length = offsets[i + 1] - offsets[i];
                }
            }
            return length;
        }

        /// <summary>
        /// Formats 4-7 fold onto 0-3, giving the 10, 20, 48 and 64 byte sizes that UnpackBlockGrid
        /// recognises; other formats give 0.
        /// </summary>
        private uint GetFormatSize(byte format)
        {
            format = (byte)((format <= 3) ? format : (format - 4));
            uint result = 0u;
            if (format == 0)
            {
                result = 10u;
            }
            else if (format == 1)
            {
                result = 20u;
            }
            else if (format == 2)
            {
                result = 48u;
            }
            else if (format == 3)
            {
                result = 64u;
            }
            return result;
        }

        private uint GetBlockOffset(byte format, byte argument)
        {
            // Bits 2-7 of the format count in 2-byte steps within a 128-byte row chosen by the
            // argument; for example, format 10 with argument 1 gives 4 + 128 = 132.
            return (uint)((uint)(format & 252) >> 1) + (uint)argument * 128u;
        }

        private void DumpToFile(string fileName, byte[] data)
        {
            FileUtils.WriteFile(data, Working.GetCurrentFolder() + Working.GetDefaultFolderName() + fileName);
        }

		public TU17Parser()
        {
            this.groupTargets = new int[]
            {
                0,
                0,
                1,
                1,
                2,
                2
            };
            this.groupOffsets = new int[]
            {
                0,
                16384,
                0,
                16384,
                0,
                16384
            };
            // The codec and chunkData are created once here and reused by every parse on this
            // instance.
            this.codec = new ArchiveCodec();
            this.chunkData = new TU17ChunkData();
        }
		
	}
}
