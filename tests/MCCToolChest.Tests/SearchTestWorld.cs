using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using StringLookup;
using Substrate.Nbt;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// A working world in a temporary folder with the overworld's region files written by the
    /// program's own chunk writers: full NBT chunks and TU17 chunks. The tag names that the search
    /// code reads through the string table are its placeholders.
    /// </summary>
    internal sealed class SearchTestWorld : IDisposable
    {
        public static readonly string Overworld = StringTable.BtrlP05CKM(9726);
        public static readonly string EntitiesTag = StringTable.BtrlP05CKM(9444);

        public readonly string Folder = FileUtils.CheckFolderSep(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));

        public void Dispose()
        {
            Directory.Delete(Folder, true);
        }

        public string RegionPath(string region)
        {
            return Folder + FileUtils.CheckFolderSep(Working.GetWorkFolder()) + FileUtils.CheckFolderSep(Overworld) + region + Constants.CHUNK_INDEX;
        }

        /// <summary>
        /// A chunk slot that the overworld's scan order of the region visits.
        /// </summary>
        public static int Slot(string region, int n)
        {
            return ScanOrder.Tables.ScanOrderTables.GetGroupsA()[Overworld][region][n];
        }

        public static TagNodeCompound Entity(string id, short health, params double[] pos)
        {
            TagNodeCompound entity = new TagNodeCompound();
            entity.Add("id", new TagNodeString(id));
            entity.Add("Health", new TagNodeShort(health));
            TagNodeList position = new TagNodeList(TagType.TAG_DOUBLE);
            foreach (double value in pos)
            {
                position.Add(new TagNodeDouble(value));
            }
            entity.Add("Pos", position);
            return entity;
        }

        public static TagNodeCompound FullChunk(int x, int z, params TagNodeCompound[] entities)
        {
            TagNodeCompound level = new TagNodeCompound();
            level.Add(StringTable.BtrlP05CKM(39726), new TagNodeInt(x));
            level.Add(StringTable.BtrlP05CKM(39738), new TagNodeInt(z));
            level.Add(EntitiesTag, List(entities));
            level.Add(StringTable.BtrlP05CKM(40022), new TagNodeList(TagType.TAG_COMPOUND));
            TagNodeCompound root = new TagNodeCompound();
            root.Add(StringTable.BtrlP05CKM(39690), level);
            return root;
        }

        /// <summary>
        /// The NBT part starts with the tile entity list, whose header the search looks for.
        /// </summary>
        public static TU17ChunkData PartialChunk(int x, int z, params TagNodeCompound[] entities)
        {
            TagNodeCompound nbt = new TagNodeCompound();
            nbt.Add("TileEntities", new TagNodeList(TagType.TAG_COMPOUND));
            nbt.Add(EntitiesTag, List(entities));
            return new TU17ChunkData
            {
                X = x,
                Z = z,
                Blocks = Enumerable.Range(0, 65536).Select(i => (byte)(i % 256 < 64 ? 1 : 0)).ToArray(),
                BlockData = new byte[32768],
                BlockLight = new byte[32768],
                SkyLight = Enumerable.Repeat((byte)0xFF, 32768).ToArray(),
                HeightMap = Enumerable.Repeat((byte)64, 256).ToArray(),
                Biomes = new byte[256],
                NBTData = nbt
            };
        }

        private static TagNodeList List(TagNodeCompound[] entities)
        {
            TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
            foreach (TagNodeCompound entity in entities)
            {
                list.Add(entity);
            }
            return list;
        }

        /// <summary>
        /// Writes a region file holding the chunks (an NBT root or a TU17ChunkData) at their slots.
        /// </summary>
        public void WriteRegion(string region, Dictionary<int, object> chunks)
        {
            RegionFileTests.WriteRegion(RegionPath(region), chunks);
        }

        /// <summary>
        /// The entity list of the chunk at the slot, read back from the region file.
        /// </summary>
        public TagNodeList ReadEntities(string region, int slot)
        {
            object record = RegionFile.ParseChunkRecord(RegionFileTests.ReadChunk(RegionPath(region), slot));
            TagNodeCompound level = record is TU17ChunkData
                ? ((TU17ChunkData)record).NBTData
                : (TagNodeCompound)((TagNodeCompound)record)[StringTable.BtrlP05CKM(39690)];
            return (TagNodeList)level[EntitiesTag];
        }
    }
}
