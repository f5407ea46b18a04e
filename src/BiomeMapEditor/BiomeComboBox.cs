/*
 * Shows each entry of a fixed-height, non-editable drop-down list as its DropDownItem image, with
 * the item's text drawn just to the right of that image.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.controls;
using System.Drawing;

namespace BiomeMapEditor
{
    class BiomeComboBox : ComboBox
    {
        public BiomeComboBox()
        {
            this.DrawMode = DrawMode.OwnerDrawFixed;
            this.DropDownStyle = ComboBoxStyle.DropDownList;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            e.DrawFocusRectangle();
            if (e.Index >= 0 && e.Index < this.Items.Count)
            {
                // Every item must be a DropDownItem with an Image; an index of -1, as with no
                // selection, draws only the background and focus rectangle.
                DropDownItem item = (DropDownItem)this.Items[e.Index];
                e.Graphics.DrawImage(item.Image, e.Bounds.Left, e.Bounds.Top);
                e.Graphics.DrawString(item.Text, e.Font, new SolidBrush(e.ForeColor), e.Bounds.Left + item.Image.Width, e.Bounds.Top + 2);
            }
            base.OnDrawItem(e);
        }
    }
}
