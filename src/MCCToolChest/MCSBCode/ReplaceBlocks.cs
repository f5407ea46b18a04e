using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Substrate.Nbt;
using MCCToolChest.utils;
using MCCToolChest.model;
using RegionFiles;
using ScanOrder.Tables;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// Replaces the blocks that a search found in one region file with one block. Each instance
    /// keeps its own context, so use a new instance per thread.
    /// </summary>
    public class ReplaceBlocks
    {
        private ReplaceBlockParameter threadParam;
        private Dictionary<int, TagNodeCompound> bulkBlockEntities = new Dictionary<int, TagNodeCompound>();

        /// <summary>
        /// Thread pool entry point. The region and dimension come from the results themselves;
        /// DoneEvent is signalled on success and on failure.
        /// </summary>
        public void Replace(object threadContext)
        {
            threadParam = threadContext as ReplaceBlockParameter;
            try
            {
                BlockSearchResult first = threadParam.ChangeBlockList.Values.First()[0];
                RewriteRegion(threadParam.OutFolderPath, first.Dimension, first.Region,
                    chunkIndex => threadParam.ChangeBlockList.ContainsKey(chunkIndex), ReplaceInChunk);
                threadParam.ProcessState = ProcessStateType.Completed;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Error");
                threadParam.ProcessState = ProcessStateType.Error;
            }
            threadParam.DoneEvent.Set();
        }

        private bool ReplaceInChunk(int chunkIndex, object record)
        {
            NibbleSetters nibbleSetters = new NibbleSetters();
            Block block = threadParam.ReplacementBlock;
            TagNodeCompound root = record as TagNodeCompound;
            TU17ChunkData tu17 = record as TU17ChunkData;
            TagNodeCompound level = root != null ? root[Constants.LEVEL_TAG] as TagNodeCompound : tu17.NBTData;
            foreach (BlockSearchResult result in threadParam.ChangeBlockList[chunkIndex])
            {
                int oldId;
                if (root != null)
                {
                    // Console region layout: x << 11 | z << 7 | y in each 128-high half.
                    byte[] blocks = level[Constants.BLOCKS_TAG] as TagNodeByteArray;
                    int half = (result.Y < 128) ? 0 : 32768;
                    int index = (result.LocalX << 11) | (result.LocalZ << 7) | (result.Y & 127);
                    oldId = blocks[index + half];
                    blocks[index + half] = (byte)block.Id;
                    if (block.Data != -1)
                        nibbleSetters.RegionSet(level[Constants.DATA_TAG] as TagNodeByteArray, result.LocalX, result.Y & 127, result.LocalZ, block.Data, half / 2);
                }
                else
                {
                    int index = result.Y * 256 + result.LocalX * 16 + result.LocalZ;
                    oldId = tu17.Blocks[index];
                    tu17.Blocks[index] = (byte)block.Id;
                    if (block.Data != -1)
                        nibbleSetters.TU17SetFast(tu17.BlockData, index, block.Data);
                }

                // The tile entity of the old block goes, and the new block gets a default one if
                // it needs it, as the rule-list replace does.
                if (RegionFile.IsEntityBlock(oldId))
                    RegionFile.TakeEntityAt(level, result.X, result.Y, result.Z);
                if (RegionFile.IsEntityBlock(block.Id))
                    RegionFile.AddEntityFromDefaults((byte)block.Id, level["TileEntities"] as TagNodeList,
                        result.X, result.Y, result.Z, bulkBlockEntities);
            }
            threadParam.ChunkProcessedCount++;
            return true;
        }

        /// <summary>
        /// Rewrites a region file of the working folder through a temp file, in scan order. Each
        /// stored chunk that selected accepts is parsed with RegionFile.ParseChunkRecord and
        /// handed to change with its chunk index; it is rebuilt when change returns true. Every
        /// other chunk is copied back as it was stored.
        /// </summary>
        internal static void RewriteRegion(string workingFolder, string dimension, string region,
            Predicate<int> selected, Func<int, object, bool> change)
        {
            string basePath = workingFolder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension) + region;
            string fileName = basePath + Working.fileWithExtensions(Working.ImportedFileType.MCA2Coder);
            string tmpFile = basePath + Working.fileWithExtensions(Working.ImportedFileType.TMP);

            List<ChunkIndexEntry> chunkIndexList = RegionFile.LoadChunkIndex(fileName);
            if (chunkIndexList == null)
                return;
            using (BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open)))
            using (BinaryWriter writer = new BinaryWriter(File.Open(tmpFile, FileMode.Create)))
            {
                RegionFile.WriteEmptyHeader(writer);
                foreach (int slot in ScanOrderTables.GetGroupsA()[dimension][region])
                {
                    ChunkIndexEntry entry = chunkIndexList[slot];
                    if (entry.OldChunkOffset <= 0)
                        continue;
                    byte[] stored = RegionFile.ReadChunkBytes(reader, entry);
                    if (selected(entry.ChunkIndex))
                    {
                        object record = RegionFile.ParseChunkRecord(RegionFile.DecompressChunk(entry, stored));
                        if (change(entry.ChunkIndex, record))
                        {
                            ChunkData chunkData = new ChunkData();
                            chunkData.SetIndexItem(entry);
                            stored = RegionFile.BuildChunkBytes(record, chunkData);
                        }
                    }
                    RegionFile.WriteChunk(stored, entry, writer);
                }
                RegionFile.WriteChunkIndexTable(writer, chunkIndexList);
            }
            FileUtils.FileIsExist(fileName);
            FileUtils.FileMove(tmpFile, fileName);
        }
    }
}
