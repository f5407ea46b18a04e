// Replaces the header part of the X360 package library (not served by any registry): the display
// title read from an STFS package header.
using System.IO;
using System.Text;

namespace X360.STFS
{
    public class HeaderData
    {
        // The header starts with a four-byte magic. The display names follow at 0x411, one
        // 0x80-byte UTF-16 big-endian slot per language, the first slot being English.
        private const int DisplayNameOffset = 0x411;
        private const int DisplayNameLength = 0x80;

        public string Title_Display { get; private set; }

        internal HeaderData(Stream stream)
        {
            byte[] header = new BinaryReader(stream).ReadBytes(DisplayNameOffset + DisplayNameLength);

            if (header.Length < DisplayNameOffset + DisplayNameLength || !IsPackageMagic(Encoding.ASCII.GetString(header, 0, 4)))
            {
                throw new InvalidDataException("Not an STFS package.");
            }

            string name = Encoding.BigEndianUnicode.GetString(header, DisplayNameOffset, DisplayNameLength);
            int end = name.IndexOf('\0');
            Title_Display = end < 0 ? name : name.Substring(0, end);
        }

        private static bool IsPackageMagic(string magic)
        {
            return magic == "CON " || magic == "LIVE" || magic == "PIRS";
        }
    }
}
