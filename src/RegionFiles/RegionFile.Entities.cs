using System.Collections.Generic;
using MCCToolChest.model;
using Substrate.Nbt;

namespace RegionFiles
{
    /// <summary>
    /// Tile entities of the blocks that need one (TileEntityLookup's table), kept in step when
    /// blocks are replaced.
    /// </summary>
    public static partial class RegionFile
    {
        public static bool IsEntityBlock(int blockId)
        {
            return TileEntityLookup.TE_DATA.Exists(item => item.BlockId == blockId);
        }

        /// <summary>
        /// Removes the tile entities at a block position from a chunk root, whether its list sits
        /// under Level (a whole chunk) or at the top (the NBT part of a TU17 chunk).
        /// </summary>
        public static void TakeEntityAt(TagNodeCompound chunk, int x, int y, int z)
        {
            if (chunk.ContainsKey("Level"))
                chunk = chunk["Level"] as TagNodeCompound;
            TagNodeList tileEntities = chunk.ContainsKey("TileEntities") ? chunk["TileEntities"] as TagNodeList : null;
            if (tileEntities == null)
                return;
            for (int i = tileEntities.Count - 1; i >= 0; i--)
            {
                TagNodeCompound entity = tileEntities[i] as TagNodeCompound;
                if (entity != null && ReadEntityPosition(entity) == (x, y, z))
                    tileEntities.Remove(entity);
            }
        }

        /// <summary>
        /// Adds a copy of the block's default record, made once per block id and kept in the
        /// caller's dictionary, at the given position.
        /// </summary>
        public static void AddEntityFromDefaults(byte blockId, TagNodeList tileEntities, int x, int y, int z, Dictionary<int, TagNodeCompound> defaults)
        {
            if (!defaults.ContainsKey(blockId))
            {
                TagNodeCompound record = new TagNodeCompound();
                record.Add("id", new TagNodeString(TileEntityLookup.TE_DATA.Find(item => item.BlockId == blockId).ConsoleName));
                defaults[blockId] = record;
            }
            TagNodeCompound entity = defaults[blockId].Copy() as TagNodeCompound;
            entity["x"] = new TagNodeInt(x);
            entity["y"] = new TagNodeInt(y);
            entity["z"] = new TagNodeInt(z);
            tileEntities.Add(entity);
        }
    }
}
