/*
 * Runs search-and-replace criteria over the chunks of one region file at a time and rewrites that
 * region. SearchRegion walks the chunks in a per-dimension scan order and decompresses each one. A
 * chunk is parsed as a full NBT tree, or, when its data does not start with a compound tag, as a
 * partial chunk whose NBT part is found by byte search. The chunk's tree and base coordinates are
 * kept in instance fields while each active criterion runs through a SearchReplaceProcess.
 * Modified chunks are rebuilt and untouched ones copied as-is into a temp file that then replaces
 * the region. The threadContext overload hands results and completion back through a
 * SearchReplaceParameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

using Substrate;
using Substrate.Nbt;

using MCCToolChest.model;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.MCSBCode.searchReplace;
using MCCToolChest.utils;
using MCCToolChest.MCSBCode.Workers;

using RegionFiles;
using StringLookup;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// class to search & replace NBT criteria map & entities within chunks
    /// 
    /// </summary>
    public class SearchReplaceChunks
    {
        #region Structures within class

        private string currentDimension;

        private string currentRegion;

        /// <summary>
        /// Tree of the chunk most recently parsed; SearchRegion reads it back after the search to
        /// rebuild a modified chunk.
        /// </summary>
        private TagNodeCompound currentRoot;

        private ChunkIndexEntry currentEntry;

        /// <summary>
        /// Chunk base coordinates, set for each chunk before the criteria run and handed to every
        /// SearchReplaceProcess. Because these and currentRoot are shared across methods, an
        /// instance works on one chunk at a time.
        /// </summary>
        private int baseX;

        private int baseZ;

        private MCNBTTreeSupport treeSupport;

        /// <summary>
        /// Set only by the threadContext entry point; while it is null, the processed-chunk counter
        /// is not updated.
        /// </summary>
        private SearchReplaceParameter parameter;

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchReplaceChunks()
        {
            treeSupport = new MCNBTTreeSupport();
        }

        #region Public methods

        /// <summary>
        /// run a search on all regions main level only
        /// </summary>
        /// <param name="dimension"></param>
        /// <param name="group"></param>
        /// <param name="outFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<string, List<SearchReplaceResult>> Search(string dimension, SearchReplaceGroup group, string outFolderPath)
        {
            Dictionary<string, List<SearchReplaceResult>> allResults = new Dictionary<string, List<SearchReplaceResult>>();
            List<SearchReplaceResult> results;
            // Regions are searched one after another on this instance. Dictionary.Add throws on a
            // repeated key, so each region name must appear once.
            foreach (string regionFileName in Constants.regionFileNames)
            {
                results = SearchRegion(dimension, regionFileName, group, outFolderPath);                                
                allResults.Add(regionFileName, results);
            }
            return allResults;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SearchRegion(object threadContext)
        {
            // The context must be a SearchReplaceParameter; any other object becomes null here,
            // and the accesses below then fail.
            parameter = threadContext as SearchReplaceParameter;
            List<SearchReplaceResult> results = null;
            try
            {
                results = SearchRegion(parameter.Dimension, parameter.Region, parameter.Group, parameter.OutFolderPath);                
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and leaves Result null.
                MessageBox.Show(ex.Message, StringTable.BtrlP05CKM(45910));
            }            
            // Completion is flagged and DoneEvent signalled on success and failure alike, so a
            // thread waiting on it is released either way.
            parameter.Result = results;
            parameter.Completed = true;
            parameter.DoneEvent.Set();
        }

        #endregion

        #region Core method

        /// <summary>
        /// search a region and return the results 
        /// </summary>
        /// <param name="dimension"></param>
        /// <param name="region"></param>
        /// <param name="group"></param>
        /// <param name="outFolderPath"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<SearchReplaceResult> SearchRegion(string dimension, string region, SearchReplaceGroup group, string outFolderPath)
        {
            PartialChunkWorker chunkWorker = new PartialChunkWorker();
            List<SearchReplaceResult> results = new List<SearchReplaceResult>();
            List<ChunkIndexEntry> chunkIndex = null;            
            // The base path is outFolder, then the work folder, dimension and region name, with
            // each folder given a trailing separator. The region file and its temp copy differ
            // only in suffix.
            string basePath = outFolderPath + FileUtils.CheckFolderSep(Working.GetWorkFolder()) + FileUtils.CheckFolderSep(dimension) + region;
            string regionPath = basePath + StringTable.BtrlP05CKM(39678);
            string tempPath = basePath + StringTable.BtrlP05CKM(41744);
            chunkIndex = RegionFile.LoadChunkIndex(regionPath);            
            if (chunkIndex != null && chunkIndex.Count > 0)
            {                
                // Sorting by ChunkIndex lets the numbers from the scan-order table serve directly
                // as positions in this list.
                chunkIndex = chunkIndex.OrderBy(s => s.ChunkIndex).ToList();                                
                using (BinaryReader reader = new BinaryReader(File.Open(regionPath, FileMode.Open)))
                {
                    using (BinaryWriter writer = new BinaryWriter(File.Open(tempPath, FileMode.Create)))
                    {
                        // Header space is reserved first; the index table is written after all
                        // chunks, from the same entry objects handed to WriteChunk.
                        RegionFile.WriteEmptyHeader(writer);
                        // Scan order is looked up by dimension, then by region name, so both keys
                        // must exist in the table.
                        List<int> scanOrder = ScanOrder.Tables.ScanOrderTables.GetGroupsA()[dimension][region];
                        for (int i = 0; i < scanOrder.Count; i++)
                        {
                            ChunkIndexEntry entry = chunkIndex[scanOrder[i]];
                            
                            // Entries with no stored offset hold no chunk; they are skipped and
                            // nothing is written for them.
                            if (entry.OldChunkOffset > 0)
                            {
                                byte[] rawBytes = RegionFile.ReadChunkBytes(reader, entry);
                                byte[] chunkBytes = RegionFile.DecompressChunk(entry, rawBytes);
                                bool modified = false;
                                bool isPartial = false;
                                if (chunkBytes != null)
                                {
                                    // 0x0a is the NBT compound tag id, so a full chunk begins with
                                    // it; any other first byte is handled as the partial format.
                                    isPartial = (chunkBytes[0] != 0x0a);
                                    if (isPartial)
                                    {
                                        modified = SearchPartialChunk(dimension, region, chunkBytes, entry, group, results);
                                    } 
                                    else
                                    {
                                        modified = SearchFullChunk(dimension, region, chunkBytes, entry, group, results);
                                    }
                                }                                

                                // Taken after the search because the criteria edit the tree in
                                // place; BuildChunkBytes serialises those edits.
                                object root = currentRoot;

                                if (modified)
                                {
                                    ChunkData chunkData = new ChunkData();
                                    chunkData.SetIndexItem(entry);

                                    if (chunkBytes != null && chunkBytes.Length > 0)
                                    {
                                        if (isPartial)
                                        {
                                            //---------------------- rebuild chunk first
                                            chunkBytes = chunkWorker.RebuildPartialChunk(currentRoot, chunkBytes, chunkData);
                                            // The rebuilt partial bytes then pass through
                                            // BuildChunkBytes like full chunks, with chunkData
                                            // carrying this entry's index data.
                                            chunkBytes = RegionFile.BuildChunkBytes(chunkBytes, chunkData);
                                            RegionFile.WriteChunk(chunkBytes, entry, writer);
                                        }
                                        else
                                        {
                                            //---------------------- Anvil Save Chunk data was modified in nbt tree
                                            chunkBytes = RegionFile.BuildChunkBytes(root, chunkData);
                                            RegionFile.WriteChunk(chunkBytes, entry, writer);
                                        }
                                    }                                    
                                } 
                                else
                                {
                                    // nothing changed: write back the original chunk
                                    RegionFile.WriteChunk(rawBytes, entry, writer);
                                }
                            }
                            // Counts every scan-order slot, empty ones included, so the count
                            // reaches the length of the scan order.
                            if (parameter != null) { parameter.ChunkProcessedCount += 1; }
                        }
                        RegionFile.WriteChunkIndexTable(writer, chunkIndex);
                    }
                }                
                FileUtils.FileIsExist(regionPath);
                // The move runs only after both using blocks have closed their streams, and the
                // rewritten temp file replaces the region.
                FileUtils.FileMove(tempPath, regionPath);
            }
            return results;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SearchPartialChunk(string dimension, string region, byte[] chunkBytes, ChunkIndexEntry entry, SearchReplaceGroup group, List<SearchReplaceResult> results)
        {
            bool modified = false;
            // Null when no NBT start marker is found or parsing fails; the chunk then counts as
            // unmodified and its raw bytes are copied back.
            TagNodeCompound root = ExtractNbtTree(chunkBytes);
            if (root != null)
            {                
                this.currentDimension = dimension;
                this.currentRegion = region;
                this.currentRoot = root;
                this.currentEntry = entry;
                // The partial format stores the chunk base coordinates as big-endian ints at bytes
                // 2 and 6 of the unpacked chunk data, after its version.
                byte[] unpacked = RegionFile.UnpackRleStream(chunkBytes).ToArray();
                this.baseX = ReadBigEndianInt(unpacked, 2); // baseX
                this.baseZ = ReadBigEndianInt(unpacked, 6); // baseZ
                // Criteria run against the partial tree's root, whereas full chunks run them
                // against a nested compound.
                modified = ApplyGroup(root, group, results);
            }
            return modified;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadBigEndianInt(byte[] data, int offset)
        {
            byte[] buffer = new byte[4];
            Array.Copy(data, offset, buffer, 0, 4);
            // BitConverter follows host byte order, so the bytes are reversed on little-endian
            // hosts: 00 00 01 02 yields 258 either way. Array.Copy throws if fewer than four bytes
            // remain after offset.
            if (BitConverter.IsLittleEndian) { Array.Reverse(buffer); }
            int value = BitConverter.ToInt32(buffer, 0);
            return value;
        }

        #region getTagData wrapper methods

        /// <summary>
        /// chunk held as a complete NBT tree
        /// </summary>
        /// <param name="dimension"></param>
        /// <param name="region"></param>
        /// <param name="chunkBytes"></param>
        /// <param name="entry"></param>
        /// <param name="group"></param>
        /// <param name="results"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SearchFullChunk(string dimension, string region, byte[] chunkBytes, ChunkIndexEntry entry, SearchReplaceGroup group, List<SearchReplaceResult> results)
        {
            bool modified = false;
            TagNodeCompound root = RegionFile.ParseNbtFromBytes(chunkBytes);
            if (root != null)
            {                
                // Criteria are applied to this nested compound, but currentRoot keeps the whole
                // tree so the full chunk is rebuilt from its root.
                TagNodeCompound level = root[StringTable.BtrlP05CKM(39690)] as TagNodeCompound;
                this.currentDimension = dimension;
                this.currentRegion = region;
                this.currentRoot = root;
                this.currentEntry = entry;
                // Base coordinates come from two int tags of the nested compound; the explicit
                // TagNodeInt cast throws if a tag has another type.
                this.baseX = (int)(TagNodeInt)level[StringTable.BtrlP05CKM(39726)];
                this.baseZ = (int)(TagNodeInt)level[StringTable.BtrlP05CKM(39738)];
                modified = ApplyGroup(level, group, results);
            }
            return modified;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ApplyGroup(TagNodeCompound root, SearchReplaceGroup group, List<SearchReplaceResult> results)
        {
            bool modified = false;
            foreach (SearchReplaceCriteria criteria in group.Items)
            {
                // Variables are compiled for every criterion, active or not.
                Dictionary<string, object> variables = CompileVariables(group.Variables, criteria.Variables);
                if (criteria.Active)
                {
                    bool o = ApplyCriteria(root, criteria, variables, results);
                    // modified stays true once any criterion reports a change, and later criteria
                    // still run on the edited tree.
                    if (o) { modified = true; }
                }
            }
            return modified;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ApplyCriteria(TagNodeCompound root, SearchReplaceCriteria criteria, Dictionary<string, object> variables, List<SearchReplaceResult> results)
        {
            bool modified = false;
            string listName = "";
            // The first dot-separated segment names the list and the rest is the path inside each
            // list item: "A.b.c" gives list A and path [b, c]. An empty selector yields list name
            // "" and an empty path.
            string[] selectorPath = criteria.NodeSelector.Split('.');
            if (selectorPath.Length > 0)
            {
                listName = selectorPath[0];
                selectorPath = selectorPath.Skip(1).ToArray();
            }

            // An empty list name runs the criterion on both lists; otherwise only the named list
            // is searched.
            if (string.IsNullOrEmpty(listName) || listName == StringTable.BtrlP05CKM(9444))
            {
                if (root.ContainsKey(StringTable.BtrlP05CKM(9444)))
                {
                    TagNodeList list = root[StringTable.BtrlP05CKM(9444)] as TagNodeList;
                    // Walking from the end means that if processing removes the current item from
                    // the list it receives, items not yet visited keep their indices.
                    for (int index = list.Count - 1; index >= 0; index--)
                    {
                        // Items that are not compounds are skipped.
                        if (list[index] is TagNodeCompound)
                        {
                            TagNodeCompound item = list[index] as TagNodeCompound;
                            // The process receives the parent list as well as the item.
                            List<TagNode> nodes = new List<TagNode>() { list, item };
                            if (ProcessFirstList(nodes, selectorPath, criteria, variables, results))
                            {
                                modified = true;
                            }
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(listName) || listName == StringTable.BtrlP05CKM(40022))
            {
                if (root.ContainsKey(StringTable.BtrlP05CKM(40022)))
                {
                    TagNodeList list = root[StringTable.BtrlP05CKM(40022)] as TagNodeList;
                    for (int index = list.Count - 1; index >= 0; index--)
                    {
                        if (list[index] is TagNodeCompound)
                        {
                            TagNodeCompound item = list[index] as TagNodeCompound;
                            List<TagNode> nodes = new List<TagNode>() { list, item };
                            if (ProcessSecondList(nodes, selectorPath, criteria, variables, results))
                            {
                                modified = true;
                            }
                        }
                    }
                }
            }
            return (modified);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessFirstList(List<TagNode> nodes, string[] selectorPath, SearchReplaceCriteria criteria, Dictionary<string, object> variables, List<SearchReplaceResult> results, string e = "")
        {
            // A fresh process is created for each item, carrying the current chunk's base
            // coordinates.
            SearchReplaceProcess process = new SearchReplaceProcess(baseX, baseZ);
            return process.InitSRProcess(nodes, selectorPath, criteria, variables, results);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ProcessSecondList(List<TagNode> nodes, string[] selectorPath, SearchReplaceCriteria criteria, Dictionary<string, object> variables, List<SearchReplaceResult> results)
        {
            // Same setup as ProcessFirstList; the two differ only in which list they are called
            // for.
            SearchReplaceProcess process = new SearchReplaceProcess(baseX, baseZ);
            return process.InitSRProcess(nodes, selectorPath, criteria, variables, results);
        }

        /// <summary>
        ///  compile Search Replace Variables into one collection to pass to the sr engine
        /// </summary>
        /// <param name="globalVariables"></param>
        /// <param name="localVariables"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, object> CompileVariables(List<SearchReplaceVariable> globalVariables, List<SearchReplaceVariable> localVariables)
        {
            Dictionary<string, object> variables = new Dictionary<string, object>();
            foreach (SearchReplaceVariable globalVariable in globalVariables)
            {
                // Indexer assignment overwrites, so a local variable replaces a global one of the
                // same name: global n=1 and local n=2 give n=2.
                variables[globalVariable.Name] = globalVariable.ToVariable();
            }
            foreach (SearchReplaceVariable localVariable in localVariables)
            {
                variables[localVariable.Name] = localVariable.ToVariable();
            }
            return variables;
        }

        /// <summary>
        /// locates the start of the NBT "blob" & converts it to an NBT tree
        /// </summary>
        /// <param name="chunkBytes"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeCompound ExtractNbtTree(byte[] chunkBytes)
        {
            TagNodeCompound root = null;
            if (chunkBytes != null)
            {
                int startOffset = 0;
                byte[] headerBytes, nbtBytes;
                int[] entityOffsets = ByteSearch.ByteSearch.Locate(chunkBytes, Constants.entitiesSearchBytes);
                int[] tileEntityOffsets = ByteSearch.ByteSearch.Locate(chunkBytes, Constants.TileEntitiesSearchBytes);
                // The NBT start is the earliest positive match of either marker: tile entities at
                // 120 and entities at 80 give 80, and entities alone at 50 give 50.
                if (tileEntityOffsets.Length > 0) { startOffset = tileEntityOffsets[0]; }
                // An entity match at offset 0 is ignored.
                if (entityOffsets.Length > 0 && entityOffsets[0] > 0)
                {
                    if (entityOffsets[0] < startOffset || startOffset == 0) { startOffset = entityOffsets[0]; }
                }
                // With no usable marker, the chunk yields no tree.
                if (startOffset > 0)
                {                    
                    // Bytes before the marker are discarded; the rest is wrapped by
                    // AddPreFixPostFix, RLE-unpacked and parsed with Substrate's NbtTree.
                    RegionFile.SplitArray<byte>(chunkBytes, startOffset, out headerBytes, out nbtBytes);                    
                    chunkBytes = Utils.AddPreFixPostFix(nbtBytes);
                    // Parse failures are swallowed, leaving root null.
                    try
                    {
                        MemoryStream stream = RegionFile.UnpackRleStream(chunkBytes);
                        NbtTree tree = new NbtTree(stream);
                        root = tree.Root;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return root;
        }

        #endregion
    }
}
