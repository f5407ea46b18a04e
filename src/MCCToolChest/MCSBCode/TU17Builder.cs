/*
 * Serialises a TU17ChunkData into an in-memory chunk record in a fixed sequence. The sequence is a
 * versioned header with X and Z, two halves of block ids, then block data, sky light and block
 * light each split into two 16 KiB halves, then the height map, a 16-bit populated-flags value,
 * the biomes and the NBT compound. Block ids are grouped into 4x4x4 cubes, each stored either as
 * one value in its index entry or as a small palette plus packed indices, with a 512-entry table
 * pointing into the packed data. Light and data arrays are cut into 128-byte slices, and uniform 0
 * or 255 slices become one-byte markers. Varints and 16-bit values go through the one shared
 * ArchiveCodec instance.
 */
using System;
using System.Collections.Generic;
using System.IO;

using MCCToolChest.model;

using Substrate;
using Substrate.Core;
using Substrate.Data;
using Substrate.Entities;
using Substrate.ImportExport;
using Substrate.Nbt;
using Substrate.TileEntities;
using Substrate.TileItems;
using Writers;
using Utils = MCCToolChest.utils.Utils;
using FileUtils = MCCToolChest.utils.FileUtils;

namespace MCCToolChest.MCSBCode
{
    public class TU17Builder
    {
        /// <summary>
        /// Codec shared by every writer here for the 16-bit values and varints; their byte layout
        /// is whatever ArchiveCodec produces.
        /// </summary>
        ArchiveCodec w;

        TU17ChunkData tu17ChunkData;

        public TU17Builder()
        {
            w = new ArchiveCodec();
        }

        public TU17Builder(TU17ChunkData tu17Data)
        {
            w = new ArchiveCodec();
        }

        /// <summary>
        /// Sections are appended in a fixed order that a reader relies on, so the steps must not be
        /// reordered. Blocks holds two 32768-byte halves, hence the second pass at offset 32768.
        /// The stream is rewound to position 0 so the caller can read it straight away.
        /// </summary>
        public MemoryStream BuildChunk(TU17ChunkData tu17Data)
        {
            MemoryStream rtv = new MemoryStream();
            WriteHeader(tu17Data, rtv);

            bool bSomeNotAir = WriteBlocks(tu17Data, rtv, 0);

            bSomeNotAir = WriteBlocks(tu17Data, rtv, 32768);

            // The flag decides for each of the three arrays whether its upper 16 KiB half is
            // encoded from the data or written as a fixed table of markers.
            WriteBlockData(tu17Data, rtv, bSomeNotAir);
            WriteSkyLighting(tu17Data, rtv, bSomeNotAir);
            WriteBlockLight(tu17Data, rtv, bSomeNotAir);

            rtv.Write(tu17Data.HeightMap, 0, tu17Data.HeightMap.Length);

            w.WriteInt16((short)tu17Data.TerrainPopulatedFlags, rtv);

            rtv.Write(tu17Data.Biomes, 0, tu17Data.HeightMap.Length);

            WriteNbtData(tu17Data.NBTData, rtv);

            rtv.Seek(0, SeekOrigin.Begin);
            return rtv;
        }

        /// <summary>
        /// Writes the version as a 16-bit value, X and Z as varints, then zero padding whose length
        /// depends on the version: 8 bytes for VERSION_8, 16 for VERSION_9 and VERSION_10, none for
        /// any other version.
        /// </summary>
        private void WriteHeader(TU17ChunkData fileUnit, MemoryStream aWriter)
        {
            w.WriteInt16((short)(int)fileUnit.TU17Version, aWriter);
            w.WriteVarInt(fileUnit.X, aWriter);
            w.WriteVarInt(fileUnit.Z, aWriter);
            int iPadLen = 0;
            switch (fileUnit.TU17Version)
            {
                case TU17VersionType.VERSION_8:
                    iPadLen = 8;
                    break;
                case TU17VersionType.VERSION_9:
                    iPadLen = 16;
                    break;
                case TU17VersionType.VERSION_10:
                    iPadLen = 16;
                    break;
            }
            for (int i = 0; i < iPadLen; i++)
            {
                aWriter.WriteByte((byte)0);
            }
        }

        /// <summary>
        /// Splits one 32768-byte half of Blocks into 512 cubes of 4x4x4 and encodes each by its
        /// count of distinct ids. One id is stored directly in the index entry (Index 7, Multiplier
        /// the id). Two ids give a 10-byte record of 1 bit per block, up to 4 give 20 bytes at 2
        /// bits, up to 16 give 48 bytes at 4 bits, and more give the raw 64 bytes. Returns true if
        /// any cube holds more than one id or a single nonzero id.
        /// </summary>
        private bool WriteBlocks(TU17ChunkData fileUnit, MemoryStream aWriter, int aOffset)
        {
            bool rtv = false;

            MemoryStream chunkStreamBuffer = new MemoryStream();

            TU17BlockGroupIndex[] blockGroupIndexes = new TU17BlockGroupIndex[512];

            for (int i = 0; i < blockGroupIndexes.Length; i++)
            {
                blockGroupIndexes[i] = new TU17BlockGroupIndex();
            }

            int idx = 0;

            // Cube start offsets step 64 for yBase, 4 for xBase and 1024 for zBase, matching the
            // strides of 16, 1 and 256 in GetChunkBlocks. For example yBase 1, xBase 2, zBase 3
            // starts at 64 + 8 + 3072 = 3144 past aOffset. The loop order also fixes the order of
            // the 512 index entries.
            for (int yBase = 0; yBase < 4; yBase++)
            {
                int yOff = yBase * 64;
                for (int xBase = 0; xBase < 4; xBase++)
                {
                    int xOff = xBase * 4;
                    for (int zBase = 0; zBase < 32; zBase++)
                    {
                        int zOff = zBase * 1024;

                        byte[] chunkBlockMap = GetChunkBlocks(yOff + zOff + xOff + aOffset, fileUnit.Blocks);

                        byte[] currVals = GetChunkBlockMap(chunkBlockMap);

                        int iCurrValsLen = currVals.Length;

                        if (iCurrValsLen == 1)
                        {
                            blockGroupIndexes[idx].Index = 7;
                            blockGroupIndexes[idx].Multiplier = currVals[0];
                            if (currVals[0] != 0)
                            {
                                rtv = true;
                            }
                        }
                        else if (iCurrValsLen <= 2)
                        {
                            // The entry records where this cube's record starts in the data
                            // buffer, so it is set before the record is written.
                            SetBlockGroupIndex(blockGroupIndexes[idx], chunkStreamBuffer.Position, 0);
                            byte[] bg0 = GetSetOfBitsPerBlock2(chunkBlockMap, currVals);
                            chunkStreamBuffer.Write(bg0, 0, bg0.Length);
                            rtv = true;
                        }
                        else if (iCurrValsLen <= 4)
                        {
                            SetBlockGroupIndex(blockGroupIndexes[idx], chunkStreamBuffer.Position, 1);
                            byte[] bg0 = GetSetOfBitsPerBlock4(chunkBlockMap, currVals);
                            chunkStreamBuffer.Write(bg0, 0, bg0.Length);
                            rtv = true;
                        }
                        else if (iCurrValsLen <= 16)
                        {
                            SetBlockGroupIndex(blockGroupIndexes[idx], chunkStreamBuffer.Position, 2);
                            byte[] bg0 = GetSetOfBitsPerBlock16(chunkBlockMap, currVals);
                            chunkStreamBuffer.Write(bg0, 0, bg0.Length);
                            rtv = true;
                        }
                        else
                        {
                            SetBlockGroupIndex(blockGroupIndexes[idx], chunkStreamBuffer.Position, 3);
                            chunkStreamBuffer.Write(chunkBlockMap, 0, chunkBlockMap.Length);
                            rtv = true;
                        }

                        idx++;
                    }
                }
            }

            WriteChunkBlocks(blockGroupIndexes, chunkStreamBuffer, aWriter);

            return rtv;
        }

        /// <summary>
        /// Writes a varint size, then the 512 two-byte index entries, then the packed cube records.
        /// The size counts the 1024 bytes of index table plus the record bytes; for 500 bytes of
        /// records it is 1524.
        /// </summary>
        private void WriteChunkBlocks(TU17BlockGroupIndex[] aBlockGroupIndexes, MemoryStream aChunkStreamBuffer, MemoryStream aWriter)
        {
            long indexStart = 1024 + aChunkStreamBuffer.Length;

            w.WriteVarInt((Int32)indexStart, aWriter);

            for (int i = 0; i < 512; i++)
            {
                aWriter.WriteByte(aBlockGroupIndexes[i].Index);
                aWriter.WriteByte(aBlockGroupIndexes[i].Multiplier);
            }
            aChunkStreamBuffer.Seek(0, SeekOrigin.Begin);
            for (int i = 0; i < aChunkStreamBuffer.Length; i++)
            {
                aWriter.WriteByte((byte)aChunkStreamBuffer.ReadByte());
            }
        }

        /// <summary>
        /// Encodes a record offset and a format tag. Index holds (position mod 128) times 2 plus
        /// the tag (0 to 3), and Multiplier holds position divided by 128. For position 300 and tag
        /// 1 that gives Index 89 and Multiplier 2.
        /// </summary>
        private void SetBlockGroupIndex(TU17BlockGroupIndex aBlockGroupIndex, long aPosition, int aIncr)
        {
            aBlockGroupIndex.Index = (byte)((aPosition % 128 * 2) + aIncr);
            aBlockGroupIndex.Multiplier = (byte)(aPosition / 128);
        }

        /// <summary>
        /// Produces 2 palette bytes then 8 data bytes, each packing 8 blocks at 1 bit. Within a
        /// byte, bit k holds the palette column of block currIdx + k, because blocks are shifted in
        /// from currIdx + 7 down to currIdx; the two inner loops cover the upper four and then the
        /// lower four.
        /// </summary>
        private byte[] GetSetOfBitsPerBlock2(byte[] aBlockIdList, byte[] aWriteablePalette)
        {
            byte[] rtv = getWriteablePaletteSet(aWriteablePalette, 2, 8);

            int rtvIdx = 2;

            for (int yBase = 0; yBase < 16; yBase += 2)
            {
                byte currVal = 0;

                int currIdx = yBase * 4;
                for (int i = 3; i >= 0; i--)
                {
                    int blockIdColSelect = GetMatchPaletteColForId(aBlockIdList[currIdx + i + 4], aWriteablePalette);
                    currVal = (byte)((currVal << 1) + blockIdColSelect);
                }
                for (int i = 3; i >= 0; i--)
                {
                    int blockIdColSelect = GetMatchPaletteColForId(aBlockIdList[currIdx + i], aWriteablePalette);
                    currVal = (byte)((currVal << 1) + blockIdColSelect);
                }
                rtv[rtvIdx++] = currVal;
            }
            return rtv;
        }

        /// <summary>
        /// Produces 4 palette bytes then 16 data bytes; each byte holds 4 blocks at 2 bits, with
        /// block currIdx + k in bits 2k and 2k+1.
        /// </summary>
        private byte[] GetSetOfBitsPerBlock4(byte[] aBlockIdList, byte[] aWriteablePalette)
        {
            byte[] rtv = getWriteablePaletteSet(aWriteablePalette, 4, 16);

            int rtvIdx = 4;

            for (int yBase = 0; yBase < 16; yBase++)
            {
                byte currVal = 0;

                int currIdx = yBase * 4;
                for (int i = 3; i >= 0; i--)
                {
                    int blockIdColSelect = GetMatchPaletteColForId(aBlockIdList[currIdx + i], aWriteablePalette);
                    currVal = (byte)((currVal << 2) + blockIdColSelect);
                }
                rtv[rtvIdx++] = currVal;
            }
            return rtv;
        }

        /// <summary>
        /// Produces 16 palette bytes then 32 data bytes; each group of 4 blocks forms a 16-bit
        /// value with block currIdx + k in bits 4k to 4k+3, written low byte first.
        /// </summary>
        private byte[] GetSetOfBitsPerBlock16(byte[] aBlockIdList, byte[] aWriteablePalette)
        {
            byte[] rtv = getWriteablePaletteSet(aWriteablePalette, 16, 32);

            int rtvIdx = 16;

            for (int yBase = 0; yBase < 16; yBase++)
            {
                int val = 0;

                int currIdx = yBase * 4;

                for (int i = 3; i >= 0; i--)
                {
                    int blockIdColSelect = GetMatchPaletteColForId(aBlockIdList[currIdx + i], aWriteablePalette);
                    val = (val << 4) + blockIdColSelect;
                }

                rtv[rtvIdx++] = (byte)(val & 0xff);
                rtv[rtvIdx++] = (byte)((val >> 8) & 0xff);
            }

            return rtv;
        }
        
        /// <summary>
        /// Returns the first palette position holding the value, or 0 when it is absent; since the
        /// palette is built from the same cube, every block is found.
        /// </summary>
        private int GetMatchPaletteColForId(byte aBlockValue, byte[] aWriteablePalette)
        {
            int rtv = 0;
            for(int i=0; i < aWriteablePalette.Length; i++)
            {
                if(aBlockValue == aWriteablePalette[i])
                {
                    rtv = i;
                    break;
                }
            }
            return rtv;
        }

        /// <summary>
        /// Returns aOffset palette slots followed by aMatchSetLength zeroed data bytes. Slots
        /// beyond the palette length stay 255. Callers keep the palette no longer than aOffset by
        /// choosing the format from the palette count.
        /// </summary>
        private byte[] getWriteablePaletteSet(byte[] aCurrPalette, int aOffset, int aMatchSetLength)
        {
            byte[] rtv = new byte[aOffset + aMatchSetLength];
            for (int i = 0; i < aOffset; i++)
            {
                rtv[i] = 255;
            }
            for (int i = 0; i < aCurrPalette.Length; i++)
            {
                rtv[i] = aCurrPalette[i];
            }
            return rtv;
        }

        /// <summary>
        /// Collects distinct values in order of first appearance, so a cube starting with ids 3, 3,
        /// 1 gives a palette beginning [3, 1] and column 0 for id 3.
        /// </summary>
        private byte[] GetChunkBlockMap(byte[] aChunkBlockMap)
        {
            List<byte> currPalette = new List<byte>();
            for (int i = 0; i < aChunkBlockMap.Length; i++)
            {
                if (!currPalette.Contains(aChunkBlockMap[i]))
                {
                    currPalette.Add(aChunkBlockMap[i]);
                }
            }
            return currPalette.ToArray();
        }

        /// <summary>
        /// Copies one 4x4x4 cube into 64 bytes, reading with strides 16 for yBase, 1 for xBase and
        /// 256 for zBase; output order runs yBase, then xBase, with zBase changing fastest.
        /// </summary>
        private byte[] GetChunkBlocks(int aChunkOffset, byte[] aBlocks)
        {
            byte[] rtv = new byte[64];
            int currBlocksIndex = 0;

            for (int yBase = 0; yBase < 4; yBase++)
            {
                int yOff = yBase * 16;
                for (int xBase = 0; xBase < 4; xBase++)
                {
                    int xOff = xBase;
                    for (int zBase = 0; zBase < 4; zBase++)
                    {
                        int zOff = zBase * 256;
                        byte currBlock = (byte)aBlocks[aChunkOffset + yOff + zOff + xOff];
                        rtv[currBlocksIndex++] = currBlock;
                    }
                }
            }
            return rtv;
        }

        /// <summary>
        /// BlockData, SkyLight and BlockLight each hold two 16 KiB halves; the lower half is always
        /// encoded, the upper one only when the flag is set.
        /// </summary>
        private void WriteBlockData(TU17ChunkData fileUnit, MemoryStream aWriter, bool aSomeNotAirBlocks)
        {
            WriteChunkLighting(fileUnit.BlockData, 0, 0, aWriter);
            if (aSomeNotAirBlocks)
            {
                WriteChunkLighting(fileUnit.BlockData, 16 * 1024, 0, aWriter);
            }
            else
            {
                WriteNull(fileUnit.BlockData, 16 * 1024, 0, aWriter);
            }
        }

        private void WriteSkyLighting(TU17ChunkData fileUnit, MemoryStream aWriter, bool aSomeNotAirBlocks)
        {
            // Sky light passes 255, so its marker-only upper half is filled with 129 instead of
            // 128.
            WriteChunkLighting(fileUnit.SkyLight, 0, 255, aWriter);
            if (aSomeNotAirBlocks)
            {
                WriteChunkLighting(fileUnit.SkyLight, 16 * 1024, 255, aWriter);
            }
            else
            {
                WriteNull(fileUnit.SkyLight, 16 * 1024, 255, aWriter);
            }
        }

        private void WriteBlockLight(TU17ChunkData fileUnit, MemoryStream aWriter, bool aSomeNotAirBlocks)
        {
            WriteChunkLighting(fileUnit.BlockLight, 0, 0, aWriter);
            if (aSomeNotAirBlocks)
            {
                WriteChunkLighting(fileUnit.BlockLight, 16 * 1024, 0, aWriter);
            }
            else
            {
                WriteNull(fileUnit.BlockLight, 16 * 1024, 0, aWriter);
            }
        }

        /// <summary>
        /// Writes the same layout as WriteChunkLighting with no stored slices: a varint 0, then a
        /// 128-entry table set entirely to 128 when aFlag is 0, and to 129 otherwise.
        /// </summary>
        private void WriteNull(byte[] aBlocks, int aOffset, int aFlag, MemoryStream aWriter)
        {
            byte[] bufferUnit = new byte[128];
            for (int i = 0; i < 128; i++)
            {
                bufferUnit[i] = (byte)((aFlag == 0) ? 128 : 129);
            }
            WriteBufferLength(0, aWriter);
            aWriter.Write(bufferUnit, 0, bufferUnit.Length);
        }

        /// <summary>
        /// Cuts 16 KiB starting at aOffset into 128 slices of 128 bytes. A slice of all 0 gets
        /// table marker 128, and a slice of all 255 gets 129. Any other slice gets its position in
        /// the stored list and is appended. Output is a varint count of stored slices, the 128-byte
        /// table, then the stored slices. For slices 0 and 1 all zero and slice 2 mixed, the table
        /// starts 128, 128, 0 and the count is 1. Stored indices never exceed 127, so they cannot
        /// clash with the markers.
        /// </summary>
        private void WriteChunkLighting(byte[] aBlocks, int aOffset, int aFlag, MemoryStream aWriter)
        {
            byte[] bufferChunk0;
            bool uniqSection;
            byte[] bufferUnit = new byte[128];
            List<byte[]> addBufferChunk = new List<byte[]>();

            for (int yBase = 0; yBase < 128; yBase++)
            {
                int yOff = aOffset + (128 * yBase);

                bufferChunk0 = GetChunkLightingAir(aBlocks, yOff, aFlag, out uniqSection);

                byte currBufferByte = bufferChunk0[0];
                if (uniqSection)
                {
                    if (bufferChunk0[0] == 0 || bufferChunk0[0] == 255)
                    {
                        bufferUnit[yBase] = (byte)((currBufferByte == 0) ? 128 : 129);
                        continue;
                    }
                }
                bufferUnit[yBase] = (byte)addBufferChunk.Count;
                addBufferChunk.Add(bufferChunk0);
            }

            WriteBufferLength(addBufferChunk.Count, aWriter);
            aWriter.Write(bufferUnit, 0, bufferUnit.Length);

            for (int i = 0; i < addBufferChunk.Count; i++)
            {
                aWriter.Write(addBufferChunk[i], 0, addBufferChunk[i].Length);
            }
        }

        private void WriteBufferLength(int aBuffLen, MemoryStream aWriter)
        {
            w.WriteVarInt(aBuffLen, aWriter);
        }

        /// <summary>
        /// Copies the 128-byte slice at aOffset and reports through aUniqSection whether every byte
        /// equals the first.
        /// </summary>
        private byte[] GetChunkLightingAir(byte[] aBlocks, int aOffset, int aFlag, out bool aUniqSection)
        {
            byte[] rtv = new byte[128];
            aUniqSection = true;
            byte firstByte = aBlocks[aOffset];

            for (int yBase = 0; yBase < 128; yBase++)
            {
                rtv[yBase] = aBlocks[aOffset + yBase];
                if (rtv[yBase] != firstByte)
                {
                    aUniqSection = false;
                }
            }
            return rtv;
        }

        /// <summary>
        /// Serialises the compound as an NBT tree into a temporary buffer, then copies it byte by
        /// byte onto the end of the writer.
        /// </summary>
        private void WriteNbtData(TagNodeCompound aPlayerNBT, MemoryStream aWriter)
        {
            MemoryStream buffer = new MemoryStream();
            NbtTree nbtTree = new NbtTree(aPlayerNBT);
            nbtTree.WriteTo(buffer);

            buffer.Seek(0, SeekOrigin.Begin);

            for (int i = 0; i < buffer.Length; i++)
            {
                aWriter.WriteByte((byte)buffer.ReadByte());
            }
        }

        /// <summary>
        /// The folder strings and the file name are joined by plain concatenation, so any path
        /// separators must already be present in the returned folder names.
        /// </summary>
        private void WriteToFile(string aFilename, byte[] aBytes)
        {
            FileUtils.WriteFile(aBytes, Working.GetCurrentFolder() + Working.GetDefaultFolderName() + aFilename);
        }
    }
}
