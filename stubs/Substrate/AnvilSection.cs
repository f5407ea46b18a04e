// Replaces Substrate.AnvilSection of the outside NBT library: one 16x16x16 section of a PC
// (Anvil) chunk, 4096 block ids in Y-Z-X order and three nibble arrays, built into the
// section compound a PC chunk's "Sections" list holds.
using Substrate.Core;
using Substrate.Nbt;

namespace Substrate
{
    public class AnvilSection
    {
        private int _y;

        public AnvilSection(int y)
        {
            _y = y;
            Blocks = new ByteArray(4096);
            Data = new NibbleArray(4096);
            SkyLight = new NibbleArray(4096);
            BlockLight = new NibbleArray(4096);
        }

        public ByteArray Blocks { get; private set; }

        public NibbleArray Data { get; private set; }

        public NibbleArray SkyLight { get; private set; }

        public NibbleArray BlockLight { get; private set; }

        public TagNode BuildTree()
        {
            TagNodeCompound tree = new TagNodeCompound();
            tree.Add("Y", new TagNodeByte((byte)_y));
            tree.Add("Blocks", new TagNodeByteArray(Blocks.Data));
            tree.Add("Data", new TagNodeByteArray(Data.Data));
            tree.Add("SkyLight", new TagNodeByteArray(SkyLight.Data));
            tree.Add("BlockLight", new TagNodeByteArray(BlockLight.Data));
            return tree;
        }
    }
}
