// Replaces NBTModel.Interop.NbtClipboardData of the outside NBT editor library: turns one tag
// into binary NBT bytes (an unnamed tag) for the clipboard and back.
using System.IO;
using Substrate.Nbt;

namespace NBTModel.Interop
{
    public static class NbtClipboardData
    {
        public static byte[] SerializeNode(TagNode node)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                NbtTree.WriteTag(ms, "", node);
                return ms.ToArray();
            }
        }

        public static TagNode DeserializeNode(byte[] data)
        {
            string name;
            using (MemoryStream ms = new MemoryStream(data))
            {
                return NbtTree.ReadTag(ms, out name);
            }
        }
    }
}
