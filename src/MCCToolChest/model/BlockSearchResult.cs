namespace MCCToolChest.model
{
    /// <summary>
    /// One block that a search found: what it is, the region file and chunk it sits in, and its
    /// place as world coordinates (X, Y, Z) and as the column inside its chunk (LocalX, LocalZ).
    /// </summary>
    public class BlockSearchResult
    {
        public int BlockId { get; set; }
        public int Data { get; set; }
        public int BlockLight { get; set; }
        public string Dimension { get; set; }
        public string Region { get; set; }
        public ChunkIndexEntry ChunkIndex { get; set; }
        public int ChunkX { get; set; }
        public int ChunkZ { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public int LocalX { get; set; }
        public int LocalZ { get; set; }

        public BlockSearchResult(int blockId, int data, int blockLight, string dimension, string region, ChunkIndexEntry chunkIndex,
                                 int chunkX, int chunkZ, int x, int y, int z)
        {
            BlockId = blockId;
            Data = data;
            BlockLight = blockLight;
            Dimension = dimension;
            Region = region;
            ChunkIndex = chunkIndex;
            ChunkX = chunkX;
            ChunkZ = chunkZ;
            X = x;
            Y = y;
            Z = z;
        }
    }
}
