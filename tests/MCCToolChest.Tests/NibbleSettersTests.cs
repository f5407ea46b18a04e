/*
 * Checks the nibble helpers: two 4-bit values packed into each byte, and three block layouts that
 * map (x, y, z) to a nibble index.
 */
using MCCToolChest.utils;
using Xunit;

namespace MCCToolChest.Tests
{
    public class NibbleSettersTests
    {
        [Fact]
        public void EachHalfOfAByteIsSetAndReadWithoutTouchingTheOther()
        {
            var nibbles = new NibbleSetters();
            byte[] data = new byte[2];

            // Even nibble indexes use a byte's low half and odd ones its high half, so indexes 2
            // and 3 both live in data[1], giving 0x5A.
            nibbles.TU17SetFast(data, 2, 0xA);
            nibbles.TU17SetFast(data, 3, 0x5);
            Assert.Equal(0x5A, data[1]);
            // Only the low four bits are stored: 0x13 writes 3 and leaves the 5 above it.
            nibbles.TU17SetFast(data, 2, 0x13);
            Assert.Equal(0x53, data[1]);
            Assert.Equal(0x3, nibbles.TU17GetFast(data, 2));
            Assert.Equal(0x5, nibbles.TU17GetFast(data, 3));
            Assert.Equal(0, data[0]);
        }

        [Fact]
        public void EachLayoutPlacesABlockAtItsOwnIndex()
        {
            var nibbles = new NibbleSetters();
            byte[] anvil = new byte[2048];
            byte[] region = new byte[32768];
            byte[] tu17 = new byte[32768];

            // x 1, y 2, z 3 in each layout; the region block sits in the upper half.
            nibbles.AnvilSet(anvil, 1, 2, 3, 7);
            // The last argument is a byte offset: 16384 bytes is nibble index 32768, to which
            // 1*2048 + 3*128 + 2 is added.
            nibbles.RegionSet(region, 1, 2, 3, 9, 16384);
            nibbles.TU17Set(tu17, 1, 2, 3, 11);

            // Anvil orders y, then z, then x (2*256 + 3*16 + 1 = 561); TU17 swaps x and z (2*256 +
            // 1*16 + 3 = 531).
            Assert.Equal(7, nibbles.TU17GetFast(anvil, 2 * 256 + 3 * 16 + 1));
            Assert.Equal(9, nibbles.TU17GetFast(region, 32768 + 1 * 2048 + 3 * 128 + 2));
            Assert.Equal(11, nibbles.TU17GetFast(tu17, 2 * 256 + 1 * 16 + 3));
            Assert.Equal(7, nibbles.AnvilGet(anvil, 1, 2, 3));
            Assert.Equal(9, nibbles.RegionGet(region, 1, 2, 3, 16384));
        }
    }
}
