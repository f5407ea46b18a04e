/*
 * Locate returns the start offset of every match in order, at the start, middle and end; data
 * shorter than the pattern gives no match.
 */
using Xunit;

namespace MCCToolChest.Tests
{
    public class ByteSearchTests
    {
        [Fact]
        public void LocateFindsThePatternAtTheStartMiddleAndEnd()
        {
            byte[] pattern = { 9, 0, 8 };
            byte[] data = { 9, 0, 8, 1, 9, 0, 9, 0, 8, 2, 9, 0, 8 };

            Assert.Equal(new[] { 0, 6, 10 }, ByteSearch.ByteSearch.Locate(data, pattern));
            Assert.Empty(ByteSearch.ByteSearch.Locate(new byte[] { 9, 0 }, pattern));
        }
    }
}
