using System.Drawing;
using System.IO;

namespace Save_Manager.model
{
    /// <summary>
    /// A Wii U save found by WiiUFileWorker: the name and icon from its .sid file, and the path and
    /// size of its data file.
    /// </summary>
    public class WiiUGameFile
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }
        public byte[] ImageBytes { get; set; }

        /// <summary>
        /// The icon decoded from ImageBytes; null when the .sid holds no image.
        /// </summary>
        public Image Image
        {
            get
            {
                if (ImageBytes == null || ImageBytes.Length == 0)
                {
                    return null;
                }
                return Image.FromStream(new MemoryStream(ImageBytes));
            }
        }
    }
}
