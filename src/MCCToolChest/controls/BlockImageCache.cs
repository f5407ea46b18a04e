using System.Drawing;
using System.Windows.Forms;
using ImageEntries;
using MCCToolChest.SBWorld;

namespace MCCToolChest.controls
{
    /// <summary>
    /// Block images for the controls, taken from the block palette: a block with a data value that
    /// has no image of its own shows the image of its id.
    /// </summary>
    internal static class BlockImageCache
    {
        public static ImageList GetImageList()
        {
            return BlockRegistry.GetIconList();
        }

        public static Image GetBlock(int id, int data)
        {
            ImageRecord record;
            if (BlockRegistry.GetBlockDataMap().TryGetValue(BlockRegistry.GetImageKey(id, data), out record) ||
                BlockRegistry.GetBlockDataMap().TryGetValue(BlockRegistry.GetImageKey(id, 0), out record))
            {
                return record.GetThumbnail();
            }

            return null;
        }
    }
}
