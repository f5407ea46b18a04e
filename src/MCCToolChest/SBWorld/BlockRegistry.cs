using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Game.Blocks;
using ImageEntries;
using MCCToolChest.model;
using MCCToolChest.Properties;

namespace MCCToolChest.SBWorld
{
    /// <summary>
    /// The block palette: one image record per block of the catalogue, keyed like its icon ("id",
    /// or "id_data" for a data value above 0), and the icon list that holds their images. Both are
    /// built on first use, after the catalogue has been trimmed. Block images are blank
    /// placeholders.
    /// </summary>
    internal static class BlockRegistry
    {
        private static Dictionary<string, ImageRecord> blockDataMap;
        private static ImageList iconList;

        public static Dictionary<string, ImageRecord> GetBlockDataMap()
        {
            if (blockDataMap == null)
            {
                blockDataMap = new Dictionary<string, ImageRecord>();
                Image thumbnail = Resources.empty;

                for (int i = 0; i < BlockCatalog.Blocks.Count; i++)
                {
                    Item block = BlockCatalog.Blocks[i];
                    ImageRecord record = new ImageRecord();
                    record.Id = block.Id;
                    record.Data = 0;
                    record.Description = block.Name;
                    record.SetOrder(i);
                    record.SetThumbnail(thumbnail);

                    blockDataMap.Add(GetImageKey(record.Id, record.Data), record);
                }
            }

            return blockDataMap;
        }

        public static ImageList GetIconList()
        {
            if (iconList == null)
            {
                iconList = new ImageList();
                iconList.ColorDepth = ColorDepth.Depth32Bit;
                iconList.ImageSize = new Size(16, 16);

                foreach (KeyValuePair<string, ImageRecord> entry in GetBlockDataMap())
                {
                    iconList.Images.Add(entry.Key, entry.Value.GetThumbnail());
                }
            }

            return iconList;
        }

        internal static string GetImageKey(int id, int data)
        {
            return id.ToString() + (data > 0 ? "_" + data.ToString() : "");
        }
    }
}
