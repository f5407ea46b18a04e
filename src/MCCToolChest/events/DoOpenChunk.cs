/*
 * Delegate type for a handler given a region, a dimension and a chunk index.
 */
namespace MCCToolChest.events
{
    public delegate void DoOpenChunk(string region, string dimension, int chunkIndex);
}
