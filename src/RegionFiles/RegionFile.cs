using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using GameTypes;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;

namespace RegionFiles
{
    /// <summary>
    /// Region files, PC and console alike: an 8192-byte header with 1024 big-endian index slots
    /// (sector offset shifted left 8, plus the sector count), one per chunk of the 32x32 region at
    /// x + z * 32, then 1024 timestamps; after it the chunks, each padded to whole 4096-byte
    /// sectors. A console chunk starts with its compressed length (top bit set: the data is
    /// RLE-packed), counted from byte 8, and its unpacked size; PS3 chunks add the inflated size
    /// at 8. Also the save's file index and the codecs the chunks and saves use.
    /// </summary>
    public static partial class RegionFile
    {
        private const int SectorSize = 4096;
        private const int HeaderSize = 8192;
        private const int ChunkCount = 1024;
        private const int IndexRecordSize = 144;
        private const uint RleFlag = 0x80000000;
        private const byte RleMarker = 0xFF;

        #region Chunk index

        /// <summary>
        /// Returns null when the file is missing or too short to hold a header.
        /// </summary>
        public static List<ChunkIndexEntry> LoadChunkIndex(string path)
        {
            if (!File.Exists(path))
                return null;
            byte[] header;
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                header = reader.ReadBytes(HeaderSize);
            }
            if (header.Length < HeaderSize)
                return null;
            List<ChunkIndexEntry> entries = CreateEmptyChunkIndex();
            foreach (ChunkIndexEntry entry in entries)
            {
                entry.OldChunkOffset = (int)(ReadUInt(header, entry.ChunkIndex * 4) >> 8);
                entry.Timestamp = (int)ReadUInt(header, SectorSize + entry.ChunkIndex * 4);
            }
            return entries;
        }

        public static List<ChunkIndexEntry> CreateEmptyChunkIndex()
        {
            return Enumerable.Range(0, ChunkCount).Select(i => new ChunkIndexEntry() { ChunkIndex = i }).ToList();
        }

        /// <summary>
        /// The list must be a whole index in slot order, as LoadChunkIndex and CreateEmptyChunkIndex
        /// return it.
        /// </summary>
        public static ChunkIndexEntry GetChunkEntry(List<ChunkIndexEntry> entries, int x, int z)
        {
            return entries[x + z * 32];
        }

        public static bool HasChunk(List<ChunkIndexEntry> entries, int x, int z)
        {
            return GetChunkEntry(entries, x, z).OldChunkOffset > 0;
        }

        public static void WriteEmptyHeader(BinaryWriter writer)
        {
            WriteEmptyHeaderToStream(writer.BaseStream);
        }

        public static void WriteEmptyHeaderToStream(Stream stream)
        {
            stream.Write(new byte[HeaderSize], 0, HeaderSize);
        }

        public static void CreateEmptyRegionFile(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[HeaderSize]);
        }

        public static void WriteChunkIndexTable(BinaryWriter writer, List<ChunkIndexEntry> entries)
        {
            WriteChunkIndexTableToStream(writer.BaseStream, entries);
        }

        /// <summary>
        /// Fills the header at the start of the stream from the New offsets and lengths; an entry
        /// that was not written (offset 0) becomes an empty slot. The stream is left at its end.
        /// </summary>
        public static void WriteChunkIndexTableToStream(Stream stream, List<ChunkIndexEntry> entries)
        {
            byte[] header = new byte[HeaderSize];
            foreach (ChunkIndexEntry entry in entries)
            {
                if (entry.NewChunkOffset > 0)
                {
                    WriteUInt(header, entry.ChunkIndex * 4, entry.NewChunkOffset << 8 | entry.NewChunkLength);
                    WriteUInt(header, SectorSize + entry.ChunkIndex * 4, (uint)entry.Timestamp);
                }
            }
            long end = stream.Position;
            stream.Seek(0, SeekOrigin.Begin);
            stream.Write(header, 0, header.Length);
            stream.Seek(end, SeekOrigin.Begin);
        }

        #endregion

        #region Chunks

        /// <summary>
        /// Reads the stored chunk as it is: its header and compressed data.
        /// </summary>
        public static byte[] ReadChunkBytes(BinaryReader reader, ChunkIndexEntry entry)
        {
            reader.BaseStream.Seek((long)entry.OldChunkOffset * SectorSize, SeekOrigin.Begin);
            byte[] header = reader.ReadBytes(8);
            int length = (int)(ReadUInt(header, 0) & ~RleFlag);
            return header.Concat(reader.ReadBytes(length)).ToArray();
        }

        /// <summary>
        /// Returns the chunk's RLE-packed data, uncompressed with the open world's console codec.
        /// </summary>
        public static byte[] DecompressChunk(ChunkIndexEntry entry, byte[] chunkBytes)
        {
            switch (Working.GameType)
            {
                case GameType2.Xbox360:
                    return DecompressXboxChunk(chunkBytes);
                case GameType2.PS3:
                    return DecompressDeflateChunk(chunkBytes);
                case GameType2.WiiU:
                    return DecompressZlibChunk(chunkBytes);
            }
            return null;
        }

        public static byte[] ReadChunkByGameType(ChunkIndexEntry entry, BinaryReader reader)
        {
            return DecompressChunk(entry, ReadChunkBytes(reader, entry));
        }

        public static byte[] LoadZlibChunkFromFile(ChunkIndexEntry entry, string path)
        {
            return DecompressZlibChunk(ReadChunkBytes(entry, path));
        }

        public static byte[] LoadDeflateChunkFromFile(ChunkIndexEntry entry, string path)
        {
            return DecompressDeflateChunk(ReadChunkBytes(entry, path));
        }

        public static byte[] LoadXboxChunkFromFile(ChunkIndexEntry entry, string path)
        {
            return DecompressXboxChunk(ReadChunkBytes(entry, path));
        }

        /// <summary>
        /// Writes the chunk at the stream's position, which must be on a sector boundary, pads it
        /// to whole sectors and records where it went in the entry's New offset and length.
        /// </summary>
        public static void WriteChunk(byte[] chunkBytes, ChunkIndexEntry entry, BinaryWriter writer)
        {
            WriteChunkToStream(chunkBytes, entry, writer.BaseStream);
        }

        public static void WriteChunkToStream(byte[] chunkBytes, ChunkIndexEntry entry, Stream stream)
        {
            int padding = chunkBytes.Length % SectorSize == 0 ? 0 : SectorSize - chunkBytes.Length % SectorSize;
            entry.NewChunkOffset = (uint)(stream.Position / SectorSize);
            entry.NewChunkLength = (byte)((chunkBytes.Length + padding) / SectorSize);
            stream.Write(chunkBytes, 0, chunkBytes.Length);
            stream.Write(new byte[padding], 0, padding);
        }

        public static void WriteCompressedLengthField(int length, byte[] chunkBytes)
        {
            WriteUInt(chunkBytes, 0, (uint)length | RleFlag);
        }

        public static void WriteNewFileSizeField(int size, byte[] chunkBytes)
        {
            WriteUInt(chunkBytes, 4, (uint)size);
        }

        public static void WriteOriginalLengthField(int length, byte[] chunkBytes)
        {
            WriteUInt(chunkBytes, 8, (uint)length);
        }

        /// <summary>
        /// Compresses RLE-packed chunk data with the open world's console codec behind its header.
        /// </summary>
        private static byte[] CompressChunk(byte[] packedData, int newFileSize)
        {
            byte[] chunkBytes = null;
            if (Working.GameType == GameType2.Xbox360)
            {
                chunkBytes = new XBOXCompression().DoCompress(packedData, 8);
            }
            else if (Working.GameType == GameType2.PS3)
            {
                chunkBytes = new byte[12].Concat(CompressDeflateBytes(packedData)).ToArray();
                WriteOriginalLengthField(packedData.Length, chunkBytes);
            }
            else if (Working.GameType == GameType2.WiiU)
            {
                chunkBytes = new byte[8].Concat(CompressZlibBytes(packedData)).ToArray();
            }
            if (chunkBytes != null)
            {
                WriteCompressedLengthField(chunkBytes.Length - 8, chunkBytes);
                WriteNewFileSizeField(newFileSize, chunkBytes);
            }
            return chunkBytes;
        }

        private static byte[] ReadChunkBytes(ChunkIndexEntry entry, string path)
        {
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                return ReadChunkBytes(reader, entry);
            }
        }

        private static byte[] DecompressXboxChunk(byte[] chunkBytes)
        {
            byte[] data = chunkBytes.Skip(8).Take(CompressedLength(chunkBytes)).ToArray();
            return new XBOXCompression().DoDecompress(data, (int)ReadUInt(chunkBytes, 4));
        }

        private static byte[] DecompressDeflateChunk(byte[] chunkBytes)
        {
            return Inflate(new MemoryStream(chunkBytes, 12, CompressedLength(chunkBytes) - 4));
        }

        private static byte[] DecompressZlibChunk(byte[] chunkBytes)
        {
            return DecompressZlibBytes(chunkBytes.Skip(8).Take(CompressedLength(chunkBytes)).ToArray());
        }

        private static int CompressedLength(byte[] chunkBytes)
        {
            return (int)(ReadUInt(chunkBytes, 0) & ~RleFlag);
        }

        #endregion

        #region Save index

        /// <summary>
        /// The save starts with the big-endian offset of its file index and the number of files;
        /// the index holds one 144-byte record per file, which IndexEntry parses.
        /// </summary>
        public static List<IndexEntry> ReadIndex(BinaryReader reader)
        {
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            byte[] header = reader.ReadBytes(8);
            uint count = ReadUInt(header, 4);
            reader.BaseStream.Seek(ReadUInt(header, 0), SeekOrigin.Begin);
            List<IndexEntry> entries = new List<IndexEntry>();
            for (uint i = 0; i < count; i++)
            {
                entries.Add(new IndexEntry(reader.ReadBytes(IndexRecordSize)));
            }
            return entries;
        }

        #endregion

        #region Codecs

        /// <summary>
        /// zlib: a two-byte header, the deflate data and the Adler-32 of the input.
        /// </summary>
        public static byte[] CompressZlibBytes(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte value in data)
            {
                a = (a + value) % 65521;
                b = (b + a) % 65521;
            }
            byte[] checksum = new byte[4];
            WriteUInt(checksum, 0, b << 16 | a);
            return new byte[] { 0x78, 0x9C }.Concat(CompressDeflateBytes(data)).Concat(checksum).ToArray();
        }

        public static byte[] DecompressZlibBytes(byte[] data)
        {
            return Inflate(new MemoryStream(data, 2, data.Length - 2));
        }

        public static byte[] CompressDeflateBytes(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(output, CompressionLevel.Optimal, true))
            {
                deflate.Write(data, 0, data.Length);
            }
            return output.ToArray();
        }

        public static byte[] DecompressGzipBytes(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            using (GZipStream gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            {
                gzip.CopyTo(output);
            }
            return output.ToArray();
        }

        private static byte[] Inflate(Stream deflateData)
        {
            MemoryStream output = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(deflateData, CompressionMode.Decompress))
            {
                deflate.CopyTo(output);
            }
            return output.ToArray();
        }

        /// <summary>
        /// The console's run-length packing: a run of four or more equal bytes becomes 0xFF, run
        /// length - 1, the byte; one to three 0xFF bytes become 0xFF, count - 1; any other byte is
        /// kept. The stream is returned at position 0.
        /// </summary>
        public static MemoryStream PackRleStream(byte[] data)
        {
            MemoryStream packed = new MemoryStream();
            int i = 0;
            while (i < data.Length)
            {
                byte value = data[i];
                int run = 1;
                while (i + run < data.Length && run < 256 && data[i + run] == value)
                    run++;
                if (run > 3)
                {
                    packed.WriteByte(RleMarker);
                    packed.WriteByte((byte)(run - 1));
                    packed.WriteByte(value);
                }
                else if (value == RleMarker)
                {
                    packed.WriteByte(RleMarker);
                    packed.WriteByte((byte)(run - 1));
                }
                else
                {
                    packed.Write(data, i, run);
                }
                i += run;
            }
            packed.Position = 0;
            return packed;
        }

        public static MemoryStream UnpackRleStream(byte[] data)
        {
            MemoryStream unpacked = new MemoryStream();
            int i = 0;
            while (i < data.Length)
            {
                byte value = data[i++];
                int count = 1;
                if (value == RleMarker)
                {
                    count = data[i++] + 1;
                    if (count > 3)
                        value = data[i++];
                }
                for (int j = 0; j < count; j++)
                    unpacked.WriteByte(value);
            }
            unpacked.Position = 0;
            return unpacked;
        }

        public static MemoryStream ReadRleFileStream(string path)
        {
            return UnpackRleStream(File.ReadAllBytes(path));
        }

        #endregion

        private static uint ReadUInt(byte[] data, int offset)
        {
            return (uint)(data[offset] << 24 | data[offset + 1] << 16 | data[offset + 2] << 8 | data[offset + 3]);
        }

        private static void WriteUInt(byte[] data, int offset, uint value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }
    }
}
