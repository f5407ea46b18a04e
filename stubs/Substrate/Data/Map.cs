// Replaces Substrate.Data.Map of the outside NBT library: an in-game map item's 128x128 colour
// indices and dimension, loaded from the map file's tree ({"Data": {"colors": ..., "dimension": ...}}).
using Substrate.Nbt;

namespace Substrate.Data
{
    public class Map
    {
        public Map()
        {
            Colors = new byte[128 * 128];
        }

        public byte[] Colors { get; private set; }

        public int Dimension { get; set; }

        public Map LoadTree(TagNode tree)
        {
            TagNodeCompound data = (TagNodeCompound)((TagNodeCompound)tree)["Data"];
            Colors = (TagNodeByteArray)data["colors"];
            TagNode dimension = data["dimension"];
            if (dimension is TagNodeByte)
            {
                Dimension = (sbyte)((TagNodeByte)dimension).Data;
            }
            else if (dimension is TagNodeInt)
            {
                Dimension = (TagNodeInt)dimension;
            }
            return this;
        }
    }
}
