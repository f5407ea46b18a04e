using Substrate.Nbt;

namespace MCCToolChest.model
{
    /// <summary>
    /// One horizontal layer (height Layer) of a chunk: 16 x 16 blocks at index x * 16 + z, and the
    /// tile entities that stand in it.
    /// </summary>
    public class ChunkLayer
    {
        public ChunkLayer()
        {
            Blocks = new Block[16 * 16];
            for (int i = 0; i < Blocks.Length; i++)
            {
                Blocks[i] = new Block();
            }

            TileEntities = new TagNodeList(TagType.TAG_COMPOUND);
        }

        public int Layer { get; set; }

        public Block[] Blocks { get; set; }

        public TagNodeList TileEntities { get; set; }
    }
}
