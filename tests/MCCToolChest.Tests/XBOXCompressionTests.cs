using System.Linq;
using MCCToolChest.MCSBCode;
using RegionFiles;
using Xunit;

namespace MCCToolChest.Tests
{
    public class XBOXCompressionTests
    {
        [Fact]
        public void CompressedDataLeavesThePrefixFreeAndDecompressesBack()
        {
            byte[] data = Enumerable.Range(0, 10000).Select(i => (byte)(i % 251 < 200 ? 0 : i)).ToArray();
            XBOXCompression compression = new XBOXCompression();

            byte[] compressed = compression.DoCompress(data, 8);

            Assert.Equal(new byte[8], compressed.Take(8).ToArray());
            Assert.True(compressed.Length < data.Length / 4);
            Assert.Equal(data, compression.DoDecompress(compressed.Skip(8).ToArray(), data.Length));
        }

        /// <summary>
        /// The stand-in is zlib itself, so it checks that the program's own zlib writer (used for
        /// WiiU chunks and PC region chunks) writes a valid header and checksum.
        /// </summary>
        [Fact]
        public void ZlibBytesWrittenByRegionFileAreReadByZlib()
        {
            byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();

            byte[] zlib = RegionFile.CompressZlibBytes(data);

            Assert.Equal(data, new XBOXCompression().DoDecompress(zlib, data.Length));
        }
    }
}
