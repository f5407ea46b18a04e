using System;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.model;
using Substrate.Nbt;

namespace MCCToolChest.controls
{
    /// <summary>
    /// One slot of an inventory: a button that shows its item's id and count. An item from the
    /// item list can be dropped on it, and its item can be dragged onto the delete button.
    /// </summary>
    public class InventorySlot : Button
    {
        private byte index;
        private InventoryItem inventoryItem;
        private Point dragStart;

        public InventorySlot(byte index)
        {
            this.index = index;
            Size = new Size(46, 46);
            AllowDrop = true;
        }

        /// <summary>
        /// The image shown while the slot is empty.
        /// </summary>
        public Image Default { get; set; }

        /// <summary>
        /// The slot's item, or null when it is empty.
        /// </summary>
        public InventoryItem InventoryItem
        {
            get { return inventoryItem; }
            set
            {
                inventoryItem = value;
                Update();
            }
        }

        /// <summary>
        /// Shows the item again after it or its enchantments changed.
        /// </summary>
        public new void Update()
        {
            if (inventoryItem == null)
            {
                Image = Default;
                Text = "";
                BackColor = SystemColors.Control;
            }
            else
            {
                TagNodeCompound extra = (inventoryItem.Tag != null) ? inventoryItem.Tag["tag"] as TagNodeCompound : null;
                TagNodeList ench = (extra != null) ? extra["ench"] as TagNodeList : null;
                inventoryItem.Enchanted = ench != null && ench.Count > 0;
                Image = inventoryItem.Image;
                Text = inventoryItem.ID + Environment.NewLine + "x" + inventoryItem.Count;
                BackColor = inventoryItem.Enchanted ? Color.Plum : Color.White;
            }
            base.Update();
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);
            dragStart = mevent.Location;
        }

        protected override void OnMouseMove(MouseEventArgs mevent)
        {
            base.OnMouseMove(mevent);
            if (mevent.Button == MouseButtons.Left && inventoryItem != null
                && (Math.Abs(mevent.X - dragStart.X) > SystemInformation.DragSize.Width
                    || Math.Abs(mevent.Y - dragStart.Y) > SystemInformation.DragSize.Height))
            {
                DoDragDrop(this, DragDropEffects.Move);
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            drgevent.Effect = drgevent.Data.GetDataPresent(typeof(InventoryItem)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            if (drgevent.Data.GetDataPresent(typeof(InventoryItem)))
            {
                InventoryItem item = new InventoryItem((InventoryItem)drgevent.Data.GetData(typeof(InventoryItem)));
                item.Slot = index;
                InventoryItem = item;
                // Focus makes the editor show the new item's id and damage.
                Focus();
            }
        }
    }
}
