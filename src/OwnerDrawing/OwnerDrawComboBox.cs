/*
 * A drop-down list whose entries are painted by hand. Each item must be a DropDownItem and is
 * drawn as its image, with its text just to the right, after the standard background and focus
 * rectangle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.controls;

namespace OwnerDrawing
{
	internal class OwnerDrawComboBox : ComboBox
	{
		public OwnerDrawComboBox()
		{
			base.DrawMode = DrawMode.OwnerDrawFixed;
			base.DropDownStyle = ComboBoxStyle.DropDownList;
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			if (e.Index >= 0 && e.Index < base.Items.Count)
			{
				DropDownItem dropDownItem = (DropDownItem)base.Items[e.Index];
				e.Graphics.DrawImage(dropDownItem.Image, e.Bounds.Left, e.Bounds.Top);
				e.Graphics.DrawString(dropDownItem.Text, e.Font, new SolidBrush(e.ForeColor), (float)(e.Bounds.Left + dropDownItem.Image.Width), (float)(e.Bounds.Top + 2));
			}
			base.OnDrawItem(e);
		}
	}
}
