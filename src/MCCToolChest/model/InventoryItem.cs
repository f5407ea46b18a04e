using System.Collections.Generic;
using System.Drawing;
using Substrate.NBT;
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
        /// Tag holds another InventoryItem, so an item can nest an item of its own type.
        /// </summary>
        public InventoryItem Tag { get; set; }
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
        /// Leaves the numeric fields at zero, Image and Tag null, and Enchanted false.
        /// </summary>
        public InventoryItem() { }

        /// <summary>
        /// copy item
        /// </summary>
        /// <param name="item"></param>
        public InventoryItem(InventoryItem item) { }
    }
}
