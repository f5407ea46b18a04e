namespace MCCToolChest.utils
{
    /// <summary>
    /// Reads and writes the 4-bit values (block data, block light, sky light) packed two to a
    /// byte: an even index is the low half of its byte, an odd index the high half.
    /// Anvil (PC section): index y * 256 + z * 16 + x.
    /// Region (console, 128 high per half): index x * 2048 + z * 128 + y, plus a byte offset
    /// for the upper half.
    /// TU17 (console): index y * 256 + x * 16 + z over the whole chunk height.
    /// </summary>
    public class NibbleSetters
    {
        public int AnvilGet(byte[] data, int x, int y, int z)
        {
            return Get(data, 0, (y << 8) | (z << 4) | x);
        }

        public void AnvilSet(byte[] data, int x, int y, int z, int value)
        {
            Set(data, 0, (y << 8) | (z << 4) | x, value);
        }

        public int RegionGet(byte[] data, int x, int y, int z, int halfOffset)
        {
            return Get(data, halfOffset, (x << 11) | (z << 7) | y);
        }

        public void RegionSet(byte[] data, int x, int y, int z, int value, int halfOffset)
        {
            Set(data, halfOffset, (x << 11) | (z << 7) | y, value);
        }

        public int TU17GetFast(byte[] data, int index)
        {
            return Get(data, 0, index);
        }

        public void TU17Set(byte[] data, int x, int y, int z, int value)
        {
            Set(data, 0, (y << 8) | (x << 4) | z, value);
        }

        public void TU17SetFast(byte[] data, int index, int value)
        {
            Set(data, 0, index, value);
        }

        private static int Get(byte[] data, int byteOffset, int index)
        {
            int b = data[byteOffset + (index >> 1)];
            return ((index & 1) == 0) ? (b & 0x0F) : (b >> 4);
        }

        private static void Set(byte[] data, int byteOffset, int index, int value)
        {
            int i = byteOffset + (index >> 1);
            if ((index & 1) == 0)
            {
                data[i] = (byte)((data[i] & 0xF0) | (value & 0x0F));
            }
            else
            {
                data[i] = (byte)((data[i] & 0x0F) | ((value & 0x0F) << 4));
            }
        }
    }
}
