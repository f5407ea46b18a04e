using System;

namespace MCCToolChest.model
{
    /// <summary>
    /// A chunk as the file tree and the chunk workers hold it: the region file it lives in, its
    /// slot in that region's index and the unpacked size written into its header.
    /// </summary>
    public class ChunkData
    {
        private ChunkIndexEntry location;

        public Guid Key { get; set; } = Guid.NewGuid();

        /// <summary>
        /// The dimension the chunk's region belongs to.
        /// </summary>
        public string Parent { get; set; }

        public IndexEntry RegionIndex { get; set; }

        /// <summary>
        /// The region file the chunk is read from.
        /// </summary>
        public string Path { get; set; }

        public int NewFileSize { get; set; }

        public int OriginalFileSize { get; set; }

        /// <summary>
        /// World block coordinates of the chunk's first column: region * 512 + chunk * 16, where
        /// the chunk's slot in the 32x32 index is x + z * 32.
        /// </summary>
        public int XWorldCoords
        {
            get { return (RegionIndex == null ? 0 : RegionIndex.RegionX) * 512 + location.ChunkIndex % 32 * 16; }
        }

        public int ZWorldCoords
        {
            get { return (RegionIndex == null ? 0 : RegionIndex.RegionZ) * 512 + location.ChunkIndex / 32 * 16; }
        }

        public ChunkIndexEntry GetLocation()
        {
            return location;
        }

        /// <summary>
        /// Keeps the entry itself, not a copy, so that writing the chunk through GetLocation()
        /// updates the entry in the region's index list.
        /// </summary>
        public void SetIndexItem(ChunkIndexEntry entry)
        {
            location = entry;
        }
    }
}
