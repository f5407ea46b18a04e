/*
 * Gzip-compresses a byte array into an in-memory stream ready to read.
 */
using System.IO;
using System.IO.Compression;

namespace NbtEnchantments
{
    public static partial class EnchantmentIdReader
    {
        public static MemoryStream compress_GZip(byte[] data)
        {
            MemoryStream output = new MemoryStream();
            // leaveOpen keeps output usable after disposal writes the gzip footer, and Position 0
            // lets callers read from the start.
            using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress, true))
            {
                gzip.Write(data, 0, data.Length);
            }
            output.Position = 0;
            return output;
        }
    }
}
