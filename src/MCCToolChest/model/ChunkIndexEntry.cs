namespace MCCToolChest.model
{
    /// <summary>
    /// One slot of a region file's chunk index. The Old values are where the chunk was read from,
    /// the New values where it was written again; offsets and lengths count 4096-byte sectors.
    /// </summary>
    public class ChunkIndexEntry
    {
        public int ChunkIndex { get; set; }
        public int OldChunkOffset { get; set; }
        public uint NewChunkOffset { get; set; }
        public byte NewChunkLength { get; set; }
        public int Timestamp { get; set; }
    }
}
