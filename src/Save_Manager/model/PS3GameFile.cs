using System.Drawing;

namespace Save_Manager.model
{
    /// <summary>
    /// A PS3 save shown by PS3WorldUI: its name, icon, size in bytes and the path of its save file.
    /// </summary>
    public class PS3GameFile
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public long Size { get; set; }
        public Image Image { get; set; }
    }
}
