using Substrate.Nbt;

namespace NbtEnchantments
{
    public static partial class EnchantmentIdReader
    {
        /// <summary>
        /// The short "id" of an item or enchantment compound; 0 (nothing) when it has none.
        /// </summary>
        public static short ReadId(TagNodeCompound tag)
        {
            TagNodeShort id = tag["id"] as TagNodeShort;
            return id != null ? (short)id : (short)0;
        }
    }
}
