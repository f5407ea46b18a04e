using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Substrate.NBT;
using Substrate.Nbt;
using Substrate.TileEntities;
using Substrate.Entities;
using Substrate;
using System.Collections;

namespace MCCToolChest.model
{
    //Item object
    public class InventoryItem
    {
        /// <summary>
        /// The item's own compound (id, Count, Damage, Slot and its "tag" with the enchantments);
        /// the inventory editor writes the fields below back into it when it saves.
        /// </summary>
        public TagNodeCompound Tag { get; set; }
        public short ID { get; set; }
        public Image Image { get; set; }
        public byte Slot { get; set; }
        /// <summary>
        /// Count, Slot and Stack are bytes (0 to 255), so a larger int needs an explicit cast.
        /// </summary>
        public byte Count { get; set; }
        public short Damage { get; set; }
        public short MaxDamage { get; set; }
        public bool Alternative { get; set; }
        public byte Stack { get; set; }
        public bool Enchanted { get; set; }
        public bool Known { get { return true; } } //All item right now. may be in the future...
        /// <summary>
        /// True when some known enchantment applies to this item's id.
        /// </summary>
        public bool Enchantable { get { return Constants.enchantments.Values.Any(e => e.Items.Contains(ID)); } }
        /// <summary>
        /// Leaves the numeric fields at zero, Image and Tag null, and Enchanted false.
        /// </summary>
        public InventoryItem() { }

        /// <summary>
        /// copy item
        /// </summary>
        /// <param name="item"></param>
        public InventoryItem(InventoryItem item)
        {
            ID = item.ID;
            Image = item.Image;
            Slot = item.Slot;
            Count = item.Count;
            Damage = item.Damage;
            MaxDamage = item.MaxDamage;
            Alternative = item.Alternative;
            Stack = item.Stack;
            Enchanted = item.Enchanted;
            Tag = (item.Tag != null) ? (TagNodeCompound)item.Tag.Copy() : new TagNodeCompound();
        }
    }
}
