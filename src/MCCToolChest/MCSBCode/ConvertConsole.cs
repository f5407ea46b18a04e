/*
 * Converts one console region file into a new region file. It loads the source chunk index and
 * reads each chunk that a scan-order table lists for the region. Each chunk is re-encoded for the
 * target game type and written at a 4096-byte-aligned position, and the updated index is written
 * last. ConvertConsoleRegion is the thread entry point: it stores the parameter object so the
 * inner method can update its counters, then signals completion. Those counters track chunks
 * visited, processed, invalid and missing.
 */
using MCCToolChest.model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MCCToolChest.utils;
using System.Runtime.CompilerServices;
using StringLookup;
using RegionFiles;
using ScanOrder.Tables;
using GameTypes;
using Bootstrap;

namespace MCCToolChest.MCSBCode
{
    public class ConvertConsole
    {
        /// <summary>
        /// Set by ConvertConsoleRegion before the conversion runs; while it is null, the inner
        /// method skips every counter update.
        /// </summary>
        private ConvertConsoleParameters convertConsoleParameters;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertConsole() {
            Bootstrapper.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertConsoleRegion (object threadContext) {
            // Takes an object so it can act as a thread callback; an argument of any other type
            // does nothing, and the done event is then never set.
            ConvertConsoleParameters parameter = threadContext as ConvertConsoleParameters;
            if (parameter != null) {
                convertConsoleParameters = parameter;
                ConvertConsoleRegionInner(parameter.RegionFolder, parameter.RegionName,
                    parameter.SrcFolder, parameter.DstFolder, parameter.ConvertParameters);
                // Completion is reported only after the destination file has been written and
                // closed.
                parameter.DoneEvent.Set();
                parameter.Done = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertConsoleRegionInner(string regionFolder, string regionName,
            string srcFolder, string dstFolder, ConvertParameters parameters) {
            // Both paths append the same StringTable suffix to the region name, so source and
            // destination share a file name in different folders.
            string srcRegionPath = FileUtils.CheckFolderSep(srcFolder) + regionName + StringTable.GetString(39678);
            string dstRegionPath = FileUtils.CheckFolderSep(dstFolder) + regionName + StringTable.GetString(39678);
            List<ChunkIndexEntry> entries = RegionFile.LoadChunkIndex(srcRegionPath);
            // With no index, every chunk the scan-order table lists for this region counts as
            // missing and no destination file is created.
            if (entries == null || entries.Count <= 0) {
                if (convertConsoleParameters != null) {
                    convertConsoleParameters.MissingChunkCount += ScanOrderTables.GetGroupsA()[regionFolder][regionName].Count;
                }
                return;
            }
            // Sorted by ChunkIndex, so the positions taken from the scan-order table select
            // entries by that order.
            entries = entries.OrderBy(b => b.ChunkIndex).ToList();
            using (BinaryWriter bw = new BinaryWriter(File.Open(dstRegionPath, FileMode.Create))) {
                // A placeholder header comes first so chunk data starts after it; the real index
                // table is written once all new offsets are known.
                RegionFile.WriteEmptyHeader(bw);
                List<int> chunkList = ScanOrderTables.GetGroupsA()[regionFolder][regionName];
                using (BinaryReader sr = new BinaryReader(File.Open(srcRegionPath, FileMode.Open))) {
                    for (int i = 0; i < chunkList.Count; i++) {
                        ChunkIndexEntry entry = entries[chunkList[i]];
                        if (convertConsoleParameters != null)
                            convertConsoleParameters.Count++;
                        // An OldChunkOffset of zero marks an absent chunk, which is counted as
                        // missing rather than read.
                        if (entry.OldChunkOffset > 0) {
                            byte[] data = RegionFile.ReadChunkByGameType(entry, sr);
                            data = ReadChunkFormate(data, parameters);
                            if (data != null && data.Length > 0) {
                                // Pads each chunk to whole 4096-byte sectors; for 5000 bytes, 5000
                                // % 4096 = 904, padding is 3192, and the stored length is 8192 /
                                // 4096 = 2 sectors.
                                long paddingLength = data.Length % 4096 == 0 ? 0 : 4096 - data.Length % 4096;
                                // The offset is the current stream position expressed in 4096-byte
                                // sectors.
                                entry.NewChunkOffset = (uint)(bw.BaseStream.Position / 4096);
                                entry.NewChunkLength = (byte)((data.Length + paddingLength) / 4096);
                                bw.Write(data, 0, data.Length);
                                for (int j = 0; j < paddingLength; j++) {
                                    bw.Write((byte)0);
                                }
                                if (convertConsoleParameters != null)
                                    convertConsoleParameters.ProcessedChunkCount++;
                            } else if (convertConsoleParameters != null)
                                convertConsoleParameters.InvalidChunkCount++;
                        } else if (convertConsoleParameters != null) {
                            convertConsoleParameters.MissingChunkCount++;
                        }
                    }
                }
                // The index carries the NewChunkOffset and NewChunkLength values set in the loop.
                RegionFile.WriteChunkIndexTable(bw, entries);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ReadChunkFormate(byte[] data, ConvertParameters parameters) {
            // Stays null for any game type other than the three handled, and the caller then
            // counts the chunk as invalid.
            byte[] markedData = null;

            // The unpacked stream is used only for its length, which is recorded as the
            // uncompressed size.
            MemoryStream tempStream = RegionFile.UnpackRleStream(data);

            int originalLength = (int)tempStream.Length;
            int sourceLenth = data.Length;
            if (parameters.GetGameType() == GameType2.Xbox360) {
                XBOXCompression gzip = new XBOXCompression();
                // Xbox output reserves 8 leading bytes, so the compressed length field excludes
                // them.
                markedData = gzip.DoCompress(data, 8);
                RegionFile.WriteCompressedLengthField(markedData.Length - 8, markedData);
                RegionFile.WriteNewFileSizeField(originalLength, markedData);
            } else if (parameters.GetGameType() == GameType2.PS3) {
                markedData = RegionFile.CompressDeflateBytes(data);
                // PS3 output gets 12 zero bytes in front for header fields, and it also records
                // the raw input length.
                byte[] dummyData = new byte[12];
                markedData = dummyData.Concat(markedData).ToArray();
                RegionFile.WriteCompressedLengthField(markedData.Length - 8, markedData);
                RegionFile.WriteNewFileSizeField(originalLength, markedData);
                RegionFile.WriteOriginalLengthField(sourceLenth, markedData);
            }
            else if (parameters.GetGameType() == GameType2.WiiU) {
                markedData = RegionFile.CompressZlibBytes(data);
                // Wii U output gets 8 zero bytes in front of the zlib data, matching the 8
                // subtracted for the length field.
                byte[] dummyData = new byte[8];
                markedData = dummyData.Concat(markedData).ToArray();
                RegionFile.WriteCompressedLengthField(markedData.Length - 8, markedData);
                RegionFile.WriteNewFileSizeField(originalLength, markedData);
            }
            return markedData;
        }
    }
}
