using System;

namespace MCCToolChest.events
{
    /// <summary>
    /// Names a chunk by its dimension, its region (the region file name without extension) and its
    /// index in the region's 32 x 32 chunk table.
    /// </summary>
    public class ChunkSelectedEventArgs : EventArgs
    {
        public ChunkSelectedEventArgs(string dimension, string region, int chunkIndex)
        {
            Dimension = dimension;
            Region = region;
            ChunkIndex = chunkIndex;
        }

        public string Dimension { get; private set; }

        public string Region { get; private set; }

        public int ChunkIndex { get; private set; }
    }
}
