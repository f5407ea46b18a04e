// Replaces the X360 package library's STFSPackage (not served by any registry). Only what the save
// manager calls: open a package file and read its header, of which only the display title is kept.
using System.IO;

namespace X360.STFS
{
    public class STFSPackage
    {
        public HeaderData Header { get; private set; }

        /// <summary>
        /// Reads the header of a CON, LIVE or PIRS package; any other file throws InvalidDataException.
        /// </summary>
        public STFSPackage(string file)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                Header = new HeaderData(stream);
            }
        }
    }
}
