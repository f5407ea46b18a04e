using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using StringLookup;
using Substrate.Nbt;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Finds the entities of one dimension of the working world, all of them or those whose id
    /// contains the text given, in every chunk of its region files.
    /// </summary>
    public partial class EntitySearchEntry : Form
    {
        private string workingFolder;

        /// <summary>
        /// The entities found, by region file; set when the search ends with OK.
        /// </summary>
        public Dictionary<string, List<EntitySearchResult>> SearchResults { get; private set; }

        public EntitySearchEntry(string workingFolder)
        {
            this.workingFolder = workingFolder;
            InitializeComponent();
            cboDimension.ValueMember = "Key";
            cboDimension.DisplayMember = "Value";
            cboDimension.DataSource = new BindingSource(Constants.dimensionNames, null);
        }

        private void OnSearchClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            SearchResults = Search((string)cboDimension.SelectedValue, txtEntityId.Text.Trim());
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
        }

        internal Dictionary<string, List<EntitySearchResult>> Search(string dimension, string entityId)
        {
            Dictionary<string, List<EntitySearchResult>> results = new Dictionary<string, List<EntitySearchResult>>();
            foreach (string region in Constants.regionFileNames)
            {
                List<EntitySearchResult> found = new List<EntitySearchResult>();
                string regionPath = FileUtils.CheckFolderSep(workingFolder) + FileUtils.CheckFolderSep(Working.GetWorkFolder())
                    + FileUtils.CheckFolderSep(dimension) + region + Constants.CHUNK_INDEX;
                List<ChunkIndexEntry> chunkIndex = RegionFile.LoadChunkIndex(regionPath);
                if (chunkIndex != null)
                {
                    using (BinaryReader reader = new BinaryReader(File.OpenRead(regionPath)))
                    {
                        foreach (ChunkIndexEntry entry in chunkIndex.Where(c => c.OldChunkOffset > 0))
                        {
                            TagNodeList entities = ReadEntities(RegionFile.ReadChunkByGameType(entry, reader));
                            if (entities != null)
                            {
                                foreach (TagNode entity in entities)
                                {
                                    AddEntity(found, dimension, region, entry, entity as TagNodeCompound, "", entityId);
                                }
                            }
                        }
                    }
                }
                results.Add(region, found);
            }
            return results;
        }

        /// <summary>
        /// The entity list of a chunk, read the way the NBT search reads it: from the level
        /// compound of a full NBT chunk, or from the NBT part of a TU17 chunk.
        /// </summary>
        private TagNodeList ReadEntities(byte[] chunkBytes)
        {
            object record = RegionFile.ParseChunkRecord(chunkBytes);
            TagNodeCompound level = record is TU17ChunkData
                ? ((TU17ChunkData)record).NBTData
                : ((TagNodeCompound)record)[StringTable.BtrlP05CKM(39690)] as TagNodeCompound;
            string entitiesName = StringTable.BtrlP05CKM(9444);
            return level != null && level.ContainsKey(entitiesName) ? level[entitiesName] as TagNodeList : null;
        }

        /// <summary>
        /// A mount is stored inside the entity riding it, as a compound or a list of them; it is
        /// listed with the rider's id as its parent.
        /// </summary>
        private void AddEntity(List<EntitySearchResult> found, string dimension, string region, ChunkIndexEntry entry, TagNodeCompound entity, string parent, string entityId)
        {
            if (entity == null)
            {
                return;
            }
            EntitySearchResult result = new EntitySearchResult(dimension, region, entry, entity, parent);
            if (result.EntityId.IndexOf(entityId, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                found.Add(result);
            }
            if (entity.ContainsKey("Riding"))
            {
                TagNodeList mounts = entity["Riding"] as TagNodeList;
                if (mounts == null)
                {
                    AddEntity(found, dimension, region, entry, entity["Riding"] as TagNodeCompound, result.EntityId, entityId);
                }
                else
                {
                    foreach (TagNode mount in mounts)
                    {
                        AddEntity(found, dimension, region, entry, mount as TagNodeCompound, result.EntityId, entityId);
                    }
                }
            }
        }

        private void OnLoad(object sender, EventArgs e)
        {
            Icon = MCCToolChest.Properties.Resources.MCCTLogo;
        }
    }
}
