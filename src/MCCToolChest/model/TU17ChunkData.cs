/*
 * Carries one chunk's raw byte arrays for blocks, block data, light, height map and biomes, with X
 * and Z, an NBT compound, a version and a group count.
 */
using Substrate.Nbt;

namespace MCCToolChest.model
{
    public class TU17ChunkData
    {
        public byte[] Blocks { get; set; }
        public byte[] BlockData { get; set; }
        public byte[] BlockLight { get; set; }
        public byte[] SkyLight { get; set; }
        public byte[] HeightMap { get; set; }
        public byte[] Biomes { get; set; }

        public int TerrainPopulatedFlags {get; set; }
        public int X { get; set; }
        public int Z { get; set; }

        public TagNodeCompound NBTData {get;set;}
        public TU17VersionType TU17Version { get; set; }
        public int DataGroupCount { get; set; }

        /// <summary>
        /// Only the flags and version get defaults, 2046 and VERSION_9; arrays and NBTData stay
        /// null until assigned.
        /// </summary>
        public TU17ChunkData()
        {
            this.TerrainPopulatedFlags = 2046;
            this.TU17Version = TU17VersionType.VERSION_9;
        }
    }
}
