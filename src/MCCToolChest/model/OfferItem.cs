using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Substrate.Nbt;

namespace MCCToolChest.model
{
    /// <summary>
    /// One item of a villager offer (buy, buyB or sell), read and written straight in the offer's
    /// compound. An item the offer does not hold yet is added to it when its id is first set.
    /// </summary>
    public class OfferItem
    {
        private static Dictionary<short, Image> images = new Dictionary<short, Image>();

        private TagNodeCompound offer;
        private string key;
        private TagNodeCompound tag;

        public OfferItem(TagNodeCompound offer, string key)
        {
            this.offer = offer;
            this.key = key;
            tag = (offer[key] as TagNodeCompound) ?? new TagNodeCompound();
            UpdateImage();
        }

        /// <summary>
        /// The item's own compound: id, Count, Damage and its "tag" with the enchantments.
        /// </summary>
        public TagNodeCompound Tag
        {
            get { return tag; }
        }

        public short Id
        {
            get { return NbtEnchantments.EnchantmentIdReader.ReadId(tag); }
            set
            {
                tag["id"] = new TagNodeShort(value);
                offer[key] = tag;
                UpdateImage();
            }
        }

        public byte Count
        {
            get { return tag.ContainsKey("Count") ? (byte)(tag["Count"] as TagNodeByte) : (byte)0; }
            set { tag["Count"] = new TagNodeByte(value); }
        }

        public short Damage
        {
            get { return tag.ContainsKey("Damage") ? (short)(tag["Damage"] as TagNodeShort) : (short)0; }
            set { tag["Damage"] = new TagNodeShort(value); }
        }

        public bool Enchanted
        {
            get
            {
                TagNodeCompound extra = tag["tag"] as TagNodeCompound;
                TagNodeList ench = (extra != null) ? extra["ench"] as TagNodeList : null;
                return ench != null && ench.Count > 0;
            }
        }

        public bool Enchantable
        {
            get { return Constants.enchantments.Values.Any(e => e.Items.Contains(Id)); }
        }

        public Image Image { get; private set; }

        /// <summary>
        /// There is no item art: an item shows as its id on a plain tile, and nothing for id 0.
        /// </summary>
        internal void UpdateImage()
        {
            short id = Id;
            if (id <= 0)
            {
                Image = null;
                return;
            }
            if (!images.ContainsKey(id))
            {
                Bitmap bmp = new Bitmap(32, 32);
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
                {
                    g.Clear(Color.Gainsboro);
                    g.DrawString(id.ToString(), font, Brushes.Black, 1, 1);
                }
                images[id] = bmp;
            }
            Image = images[id];
        }
    }
}
