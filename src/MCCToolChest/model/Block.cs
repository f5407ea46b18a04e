using System;

namespace MCCToolChest.model
{
    /// <summary>
    /// One block of a chunk: its id, its data value (0 to 15) and its light. Serializable, so
    /// copied layers can go to the clipboard.
    /// </summary>
    [Serializable]
    public class Block
    {
        public Block()
        {
        }

        public Block(int id, int data)
        {
            Id = id;
            Data = data;
        }

        public int Id { get; set; }

        public int Data { get; set; }

        public int Light { get; set; }

        public Block Copy()
        {
            Block block = new Block(Id, Data);
            block.Light = Light;
            return block;
        }
    }
}
