using System;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The delete button of the inventory editor: a slot dragged onto it loses its item. It shows
    /// its second image while a slot is held over it.
    /// </summary>
    public class InventorySlotDelete : Button
    {
        private Image none;
        private Image delete;

        public InventorySlotDelete(Image none, Image delete)
        {
            this.none = none;
            this.delete = delete;
            Image = none;
            Size = new Size(46, 46);
            AllowDrop = true;
        }

        public event Action<InventorySlot> DeleteDone;

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
            // Only a dragged slot is accepted, and the delete image shows while it is held over
            // the button.
            if (drgevent.Data.GetDataPresent(typeof(InventorySlot)))
            {
                drgevent.Effect = DragDropEffects.Move;
                Image = delete;
            }
            else
            {
                drgevent.Effect = DragDropEffects.None;
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            Image = none;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            // The image is reset here as well, since a drop raises no DragLeave.
            Image = none;
            InventorySlot slot = drgevent.Data.GetData(typeof(InventorySlot)) as InventorySlot;
            if (slot != null)
            {
                // The setter empties the slot's display before DeleteDone runs, so handlers see
                // the slot already empty.
                slot.InventoryItem = null;
                if (DeleteDone != null)
                {
                    DeleteDone(slot);
                }
            }
        }
    }
}
