/*
 * Edits an entity's armor and held items through one inventory editor in armor mode, shown under a
 * header that can collapse the panel. Loading gathers entries from the entity's ArmorItems (or
 * Equipment) and Equipment lists into one list, tagging each with a Slot byte. Saving reads the
 * editor's list back and routes each entry by that Slot: 0 and 5 go to Equipment positions 0 and
 * 1, and any other value n goes to ArmorItems position n − 1. The constructor loads at once, and
 * SaveArmor writes into the same compound that was passed in.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Substrate.Nbt;

namespace MCCToolChest.controls.EntityHelpers
{
	public class ArmorUI : UserControl
	{
		public ArmorUI(TagNodeCompound entity)
		{
			this.InitializeComponent();
			this.entity = entity;
			this.LoadArmor();
		}

		private void LoadArmor()
		{
			// The Slot tags below are set on the entity's own child compounds, not on copies.
			TagNodeList tagNodeList = new TagNodeList(TagType.TAG_COMPOUND);
			if (this.entity.ContainsKey("ArmorItems"))
			{
				TagNodeList tagNodeList2 = this.entity["ArmorItems"] as TagNodeList;
				for (int i = 0; i < tagNodeList2.Count; i++)
				{
					TagNodeCompound tagNodeCompound = tagNodeList2[i] as TagNodeCompound;
					if (tagNodeCompound.ContainsKey("id"))
					{
						// Entries without "id" are skipped, so slots follow list position, not how
						// many items are filled. ArmorItems[i] is slot i + 1, as SaveArmor expects.
						tagNodeCompound["Slot"] = new TagNodeByte((byte)(i + 1));
						tagNodeList.Add(tagNodeCompound);
					}
				}
			}
			else if (this.entity.ContainsKey("Equipment"))
			{
				TagNodeList tagNodeList3 = this.entity["Equipment"] as TagNodeList;
				for (int j = 0; j < tagNodeList3.Count; j++)
				{
					TagNodeCompound tagNodeCompound2 = tagNodeList3[j] as TagNodeCompound;
					if (tagNodeCompound2.ContainsKey("id"))
					{
						tagNodeCompound2["Slot"] = new TagNodeByte((byte)(j + 1));
						tagNodeList.Add(tagNodeCompound2);
					}
				}
			}
			if (this.entity.ContainsKey("Equipment"))
			{
				TagNodeList tagNodeList4 = this.entity["Equipment"] as TagNodeList;
				for (int k = 0; k < tagNodeList4.Count; k++)
				{
					TagNodeCompound tagNodeCompound3 = tagNodeList4[k] as TagNodeCompound;
					if (tagNodeCompound3.ContainsKey("id"))
					{
						// The first Equipment entry gets Slot 0 and every later one gets Slot 5,
						// which SaveArmor maps back to Equipment[1].
						byte b = (byte)((k == 0) ? k : 5);
						tagNodeCompound3["Slot"] = new TagNodeByte(b);
						tagNodeList.Add(tagNodeCompound3);
					}
				}
			}
			this.ivInventoryEditor.LoadInventory(tagNodeList, InventoryType.Armor);
		}

		public void SaveArmor()
		{
			TagNodeList nodes = new TagNodeList(TagType.TAG_COMPOUND);
			this.ivInventoryEditor.Save(nodes);
			// ArmorItems is rebuilt from scratch on every save. Equipment is kept, and its first two
			// entries, the held items, are emptied below so that a cleared slot is cleared there too.
			this.entity.Remove("ArmorItems");
			if (!this.entity.ContainsKey("ArmorItems"))
			{
				TagNodeList tagNodeList = new TagNodeList(TagType.TAG_COMPOUND);
				this.entity["ArmorItems"] = tagNodeList;
			}
			if (!this.entity.ContainsKey("Equipment"))
			{
				TagNodeList tagNodeList2 = new TagNodeList(TagType.TAG_COMPOUND);
				this.entity["Equipment"] = tagNodeList2;
			}
			TagNodeList tagNodeList3 = this.entity["ArmorItems"] as TagNodeList;
			TagNodeList tagNodeList4 = this.entity["Equipment"] as TagNodeList;
			// Padding to four armor positions and two Equipment positions keeps the indexed writes
			// below in range; for example, Slot 4 writes ArmorItems[3].
			for (int i = tagNodeList3.Count; i < 4; i++)
			{
				tagNodeList3.Add(new TagNodeCompound());
			}
			for (int j = tagNodeList4.Count; j < 2; j++)
			{
				tagNodeList4.Add(new TagNodeCompound());
			}
			tagNodeList4[0] = new TagNodeCompound();
			tagNodeList4[1] = new TagNodeCompound();
			for (int k = 0; k < nodes.Count; k++)
			{
				TagNodeCompound tagNodeCompound = nodes[k] as TagNodeCompound;
				byte b = (byte)(tagNodeCompound["Slot"] as TagNodeByte);
				// Slot 0 goes to Equipment[0] and Slot 5 becomes index 1; any other Slot n goes to
				// ArmorItems[n − 1].
				if (b == 0 || b == 5)
				{
					if (b > 0)
					{
						b = 1;
					}
					tagNodeList4[(int)b] = tagNodeCompound;
				}
				else
				{
					tagNodeList3[b - 1] = tagNodeCompound;
				}
				// Slot is only a routing key for the editor, so it is removed before the entry
				// stays in the entity.
				tagNodeCompound.Remove("Slot");
			}
		}

		private void OnHeaderChangeViewState(object sender, EventArgs e)
		{
			// Collapsing remembers the current height and shrinks the panel to the header's bottom
			// edge. Expanding restores that saved height.
			if (this.entityHelperHeader.ViewState == EntityHelperViewState.Contracted)
			{
				this.expandedHeight = base.Height;
				base.Height = this.entityHelperHeader.Top + this.entityHelperHeader.Height;
				return;
			}
			base.Height = this.expandedHeight;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.ivInventoryEditor = new InventoryEditor();
			this.entityHelperHeader = new EntityHelperHeader();
			base.SuspendLayout();
			this.ivInventoryEditor.Dock = DockStyle.Fill;
			this.ivInventoryEditor.InventoryType = InventoryType.Armor;
			this.ivInventoryEditor.Location = new Point(0, 35);
			this.ivInventoryEditor.Name = "ivInventoryEditor";
			this.ivInventoryEditor.Size = new Size(727, 342);
			this.ivInventoryEditor.TabIndex = 1;
			this.entityHelperHeader.BackColor = Color.Silver;
			this.entityHelperHeader.Dock = DockStyle.Top;
			this.entityHelperHeader.Font = new Font("Verdana", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.entityHelperHeader.ForeColor = Color.Black;
			this.entityHelperHeader.Location = new Point(0, 0);
			this.entityHelperHeader.Margin = new Padding(4);
			this.entityHelperHeader.Name = "entityHelperHeader";
			this.entityHelperHeader.Size = new Size(727, 35);
			this.entityHelperHeader.TabIndex = 0;
			this.entityHelperHeader.Text = "Armor";
			this.entityHelperHeader.ViewState = EntityHelperViewState.Expanded;
			this.entityHelperHeader.ChangeViewState += new EventHandler(this.OnHeaderChangeViewState);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.ivInventoryEditor);
			base.Controls.Add(this.entityHelperHeader);
			base.Name = "ArmorUI";
			base.Size = new Size(727, 377);
			base.ResumeLayout(false);
		}

		private int expandedHeight = 0;

		private TagNodeCompound entity;

		private IContainer components;

		private EntityHelperHeader entityHelperHeader;

		private InventoryEditor ivInventoryEditor;
	}
}
