/*
 * Reads the marker file's index and world version, then builds the tree in one pass over the
 * entries sorted by path. Region files of a known dimension go through DisplayRegion, which also
 * registers each stored chunk with the ChunkLookup. Every other entry goes through
 * DisplayFileItem. Folder and dimension nodes are top-level nodes found or created by key, so all
 * entries with the same parent name share one node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.RegionHeaders;
using MCCToolChest.utils;
using RegionFiles;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// Lists an unpacked save in the main window's tree from the index in its marker file: each
    /// dimension (tagged DimensionWorkingData) with its regions (RegionWorkingData, named as the
    /// region file without its extension) and their stored chunks (ChunkData), and every other
    /// file (its IndexEntry) under a node for its folder.
    /// </summary>
    public class MCFileTree
    {
        public void DisplaySGFiles(string folder, TreeView fileTree, ChunkLookup chunkLookup, ToolStripStatusLabel progressLabel)
        {
            folder = FileUtils.CheckFolderSep(folder);
            string markerPath = folder + Working.GetMarkerFileName();
            List<IndexEntry> entries;
            // The marker file holds the index first and a region header after it. The header's
            // width and height are kept as the world version, which the save code writes back and
            // checks when it rebuilds chunks.
            using (BinaryReader reader = new BinaryReader(File.OpenRead(markerPath)))
            {
                entries = RegionFile.ReadIndex(reader);
                RegionHeader version = RegionHeader.Read(reader);
                Working.WorldVersionMajor = version.Width;
                Working.WorldVersionMinor = version.Height;
            }

            // BeginUpdate holds back repainting while the whole tree is rebuilt. The matching
            // EndUpdate follows the loop.
            fileTree.BeginUpdate();
            fileTree.Nodes.Clear();
            // The ordinal sort by path adds each folder's entries, and each dimension's regions,
            // in a fixed order.
            foreach (IndexEntry entry in entries.OrderBy(e => e.FilePath, StringComparer.Ordinal))
            {
                progressLabel.Text = entry.FilePath;
                // A region whose parent is not a key of dimensionNames, or that has no parent, is
                // listed as a plain file.
                if (entry.IsRegion && entry.ParentName != null && Constants.dimensionNames.ContainsKey(entry.ParentName))
                {
                    DisplayRegion(entry, folder, fileTree, chunkLookup);
                }
                else
                {
                    DisplayFileItem(entry, markerPath, fileTree);
                }
            }
            fileTree.EndUpdate();
            progressLabel.Text = "";
        }

        /// <summary>
        /// The node that already shows the file, or null.
        /// </summary>
        public TreeNode CheckFileExists(IndexEntry entry, TreeView fileTree)
        {
            // Find matches node keys (the file name) at every level. Since the same file name can
            // occur in several folders, the full path picks out the right node.
            return fileTree.Nodes.Find(entry.FileName, true)
                .FirstOrDefault(n => n.Tag is IndexEntry && ((IndexEntry)n.Tag).FilePath == entry.FilePath);
        }

        /// <summary>
        /// Adds a node for a file of the save listed in the index at markerPath.
        /// </summary>
        public TreeNode DisplayFileItem(IndexEntry entry, string markerPath, TreeView fileTree)
        {
            // An entry with no parent goes at the root. Otherwise it goes under the top-level node
            // keyed by its parent name, which is created on first use.
            TreeNodeCollection nodes = entry.ParentName == null ? fileTree.Nodes : FolderNode(fileTree, entry.ParentName).Nodes;
            TreeNode node = nodes.Add(entry.FileName, entry.FileName);
            node.Tag = entry;
            return node;
        }

        private void DisplayRegion(IndexEntry entry, string folder, TreeView fileTree, ChunkLookup chunkLookup)
        {
            string path = folder + Working.GetWorkFolder() + entry.FilePath;
            TreeNode dimensionNode = FolderNode(fileTree, entry.ParentName);
            // The dimension node's text and tag are set again for each of its regions, each time
            // to the same values.
            dimensionNode.Text = Constants.dimensionNames[entry.ParentName];
            dimensionNode.Tag = new DimensionWorkingData(entry.ParentName, folder);
            // The key is the file name without its last four characters; the text shown is the
            // full name.
            TreeNode regionNode = dimensionNode.Nodes.Add(entry.FileName.Substring(0, entry.FileName.Length - 4), entry.FileName);
            regionNode.Tag = new RegionWorkingData(path, entry);

            List<ChunkIndexEntry> chunkIndex = RegionFile.LoadChunkIndex(path);
            // A region whose chunk index cannot be loaded keeps its node but shows no chunks.
            if (chunkIndex == null)
            {
                return;
            }
            // Only entries with a stored offset get a node; a zero offset means no chunk is stored
            // in that slot.
            foreach (ChunkIndexEntry chunkEntry in chunkIndex.Where(c => c.OldChunkOffset > 0))
            {
                ChunkData chunk = new ChunkData() { Parent = entry.ParentName, RegionIndex = entry, Path = path };
                chunk.SetIndexItem(chunkEntry);
                // The index runs row by row, 32 per row: index 70 gives "Chunk 6, 2".
                TreeNode chunkNode = regionNode.Nodes.Add(String.Format("Chunk {0}, {1}", chunkEntry.ChunkIndex % 32, chunkEntry.ChunkIndex / 32));
                chunkNode.Tag = chunk;
                // Dividing the world coordinates by 16 gives chunk coordinates; an X of 48 gives
                // 3.
                chunkLookup.AddChunkNode(entry.ParentName, chunkNode, chunk.XWorldCoords / 16, chunk.ZWorldCoords / 16);
            }
        }

        private TreeNode FolderNode(TreeView fileTree, string name)
        {
            // The string indexer returns null for a missing key, so the node is added only the
            // first time. Only top-level nodes are searched.
            return fileTree.Nodes[name] ?? fileTree.Nodes.Add(name, name);
        }
    }
}
