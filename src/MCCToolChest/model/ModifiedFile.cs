using System.Windows.Forms;
using Substrate.Nbt;

namespace MCCToolChest.model
{
    /// <summary>
    /// A file or chunk of the working folder that changed since the save was opened. Tag is the
    /// tree node's IndexEntry, RegionWorkingData or ChunkData; FileNode is the NBT root the editor
    /// changed, which the save writes back, and stays null for a file changed on disk.
    /// </summary>
    public class ModifiedFile
    {
        public object Tag { get; set; }

        public TreeNode Treenode { get; set; }

        public FileStateType FileState { get; set; }

        public TagNodeCompound FileNode { get; set; }

        public override string ToString()
        {
            return Treenode.Text;
        }
    }
}
