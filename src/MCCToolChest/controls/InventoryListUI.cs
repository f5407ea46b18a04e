/*
 * Lists every block and item as searchable tiles, and lets a row be dragged out as a one-count
 * item. The constructor builds the controls, hooks search and drag, then fills the list once. Each
 * change to the search box rebuilds the whole list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Game.Blocks;
using MCCToolChest.model;
using Substrate.Nbt;

namespace MCCToolChest.controls
{
	public class InventoryListUI : UserControl
	{
		private IContainer components;

		public InventoryListUI()
		{
			InitializeComponent();
			textBox1.TextChanged += OnSearchChanged;
			listView1.ItemDrag += OnItemDrag;
			// Starts with an empty search, which matches every entry.
			ShowItems();
		}

		/// <summary>
		/// Lists every block and item whose text holds the search box's text.
		/// </summary>
		private void ShowItems()
		{
			List<Item> all = new List<Item>(BlockCatalog.Blocks);
			all.AddRange(ItemLookups.ItemsById.Values);
			// Both sides are lowered with the invariant culture, so matching ignores case.
			string search = textBox1.Text.ToLowerInvariant();
			listView1.BeginUpdate();
			listView1.Items.Clear();
			foreach (Item item in all)
			{
				string text = item.Id + " " + item.GetTitle();
				if (text.ToLowerInvariant().Contains(search))
				{
					// The row's Tag keeps the id that OnItemDrag reads back.
					listView1.Items.Add(new ListViewItem(text) { Tag = item.Id });
				}
			}
			listView1.EndUpdate();
		}

		private void OnSearchChanged(object sender, System.EventArgs e)
		{
			ShowItems();
		}

		/// <summary>
		/// A dragged row carries one of its item, for an inventory slot or a villager offer.
		/// </summary>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			ListViewItem row = e.Item as ListViewItem;
			// The boxed Tag is unboxed as int, then narrowed to short for ID.
			InventoryItem item = new InventoryItem { ID = (short)(int)row.Tag, Count = 1, Tag = new TagNodeCompound() };
			DoDragDrop(item, DragDropEffects.Copy);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			listView1 = new ListView();
			textBox1 = new TextBox();
			SuspendLayout();
			listView1.Location = new System.Drawing.Point(4, 29);
			listView1.Name = "listView1";
			listView1.Size = new System.Drawing.Size(237, 642);
			listView1.TabIndex = 0;
			listView1.UseCompatibleStateImageBehavior = false;
			listView1.View = System.Windows.Forms.View.Tile;
			textBox1.Location = new System.Drawing.Point(4, 3);
			textBox1.Name = "textBox1";
			textBox1.Size = new System.Drawing.Size(237, 20);
			textBox1.TabIndex = 1;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(textBox1);
			Controls.Add(listView1);
			Name = "InventoryListUI";
			Size = new System.Drawing.Size(248, 678);
			ResumeLayout(false);
			PerformLayout();
		}

		private ListView listView1;
		private TextBox textBox1;
	}
}
