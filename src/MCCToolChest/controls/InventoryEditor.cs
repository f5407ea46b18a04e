using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.Properties;
using Substrate.Nbt;

namespace MCCToolChest.controls
{
	public class InventoryEditor : UserControl
	{
		public Dictionary<byte, InventorySlot> slots;
		private NumericUpDown durability;
		private NumericUpDown id;
		private IContainer components;
		private Panel panel1;
		private InventorySlot selectedSlot;
		private bool showingSlot;
		private InventoryType inventoryType;
		/// <summary>
		/// Items whose Slot has no button here (a player's armour, for example); Save writes them
		/// back unchanged.
		/// </summary>
		private List<TagNodeCompound> otherItems = new List<TagNodeCompound>();

		public InventoryEditor()
		{
			// InitializeComponent must run first because it creates panel1, which
			// InitializeComponent2 fills. The slots dictionary must exist before AddSlot stores
			// into it.
			InitializeComponent();
			slots = new Dictionary<byte, InventorySlot>();
			InitializeComponent2();
		}

		private void InitializeComponent2()
		{
			panel1.Controls.Add(new Label
			{
				Location = new Point(287, 19),
				Size = new Size(54, 20),
				Text = "ID:",
				TextAlign = ContentAlignment.MiddleRight,
			});
			panel1.Controls.Add(new Label
			{
				Location = new Point(287, 44),
				Size = new Size(54, 20),
				Text = "Damage:",
				TextAlign = ContentAlignment.MiddleRight,
			});

			// ID accepts the signed 16-bit range; damage below accepts 0 to 255.
			id = new NumericUpDown
			{
				Location = new Point(344, 21),
				Size = new Size(57, 20),
				Minimum = Int16.MinValue,
				Maximum = Int16.MaxValue,
				TextAlign = HorizontalAlignment.Right,
				Enabled = false
			};
			panel1.Controls.Add(id);
			durability = new NumericUpDown
			{
				Location = new Point(344, 46),
				Size = new Size(57, 20),
				Minimum = Byte.MinValue,
				Maximum = Byte.MaxValue,
				TextAlign = HorizontalAlignment.Right,
				Enabled = false
			};
			panel1.Controls.Add(durability);

			// The top three rows hold slot keys 9 to 35. Slots step 50 px, so x runs from 7 to
			// 407.
			for (int x = 0; x < 9; x++)
			{
				AddSlot((byte)(x + 9), 7 + x * 50, 75);
			}
			for (int x = 0; x < 9; x++)
			{
				AddSlot((byte)(x + 18), 7 + x * 50, 125);
			}
			for (int x = 0; x < 9; x++)
			{
				AddSlot((byte)(x + 27), 7 + x * 50, 175);
			}
			// The bottom row holds keys 0 to 8 and is placed last, at y = 225.
			for (int x = 0; x < 9; x++)
			{
				AddSlot((byte)(x), 7 + x * 50, 225);
			}

			var clear = new InventorySlotDelete(Resources.none, Resources.delete)
			{
				Location = new Point(407, 19),
				UseVisualStyleBackColor = true
			};
			panel1.Controls.Add(clear);

			clear.DeleteDone += clear_DeleteDone;
			id.LostFocus += OnEnter;
			durability.LostFocus += OnEnter;
			id.ValueChanged += OnTextChanged;
			durability.ValueChanged += OnTextChanged;
		}

		/// <summary>
		/// Shows only the slots this kind of inventory has: 0 to 5 for armour and hands, 0 to 26
		/// for an ender chest, all 36 otherwise.
		/// </summary>
		public InventoryType InventoryType
		{
			get { return inventoryType; }
			set
			{
				inventoryType = value;
				foreach (KeyValuePair<byte, InventorySlot> pair in slots)
				{
					pair.Value.Visible = pair.Key < SlotCount();
				}
			}
		}

		private int SlotCount()
		{
			switch (inventoryType)
			{
				case InventoryType.Armor:
					return 6;
				case InventoryType.PlayerEnderInventory:
					return 27;
				default:
					return 36;
			}
		}

		/// <summary>
		/// Puts each item compound of the list into the slot its Slot byte names.
		/// </summary>
		public void LoadInventory(TagNodeList items, InventoryType type)
		{
			InventoryType = type;
			selectedSlot = null;
			clear_DeleteDone(null);
			otherItems.Clear();
			foreach (InventorySlot slot in slots.Values)
			{
				slot.InventoryItem = null;
			}
			foreach (TagNode node in items)
			{
				TagNodeCompound tag = node as TagNodeCompound;
				byte index = tag.ContainsKey("Slot") ? (byte)(tag["Slot"] as TagNodeByte) : (byte)255;
				if (!slots.ContainsKey(index) || index >= SlotCount())
				{
					otherItems.Add(tag);
					continue;
				}
				slots[index].InventoryItem = new InventoryItem
				{
					ID = NbtEnchantments.EnchantmentIdReader.ReadId(tag),
					Count = tag.ContainsKey("Count") ? (byte)(tag["Count"] as TagNodeByte) : (byte)1,
					Damage = tag.ContainsKey("Damage") ? (short)(tag["Damage"] as TagNodeShort) : (short)0,
					Slot = index,
					Tag = tag
				};
			}
		}

		/// <summary>
		/// Adds an item compound, with its Slot byte, to the list for every filled slot.
		/// </summary>
		public void Save(TagNodeList items)
		{
			foreach (KeyValuePair<byte, InventorySlot> pair in slots.OrderBy(p => p.Key))
			{
				InventoryItem item = pair.Value.InventoryItem;
				if (item == null || pair.Key >= SlotCount())
				{
					continue;
				}
				TagNodeCompound tag = item.Tag ?? new TagNodeCompound();
				tag["id"] = new TagNodeShort(item.ID);
				tag["Count"] = new TagNodeByte(item.Count);
				tag["Damage"] = new TagNodeShort(item.Damage);
				tag["Slot"] = new TagNodeByte(pair.Key);
				item.Tag = tag;
				items.Add(tag);
			}
			foreach (TagNodeCompound tag in otherItems)
			{
				items.Add(tag);
			}
		}

		private void AddSlot(byte i, int x, int y, Image image = null)
		{
			var slot = new InventorySlot(i)
			{
				Location = new Point(x, y),
				Default = image,
				UseVisualStyleBackColor = false,
			};
			slot.GotFocus += slot_GotFocus;
			panel1.Controls.Add(slot);
			// Dictionary.Add throws on a repeated key, so each slot index may be added only once.
			slots.Add(i, slot);
		}

		private void OnEnter(object sender, EventArgs e)
		{
			OnTextChanged(sender, e);
		}

		/// <summary>
		/// Writes the id and damage boxes into the selected slot: an id of 0 empties it, any other
		/// id fills it (with one item if it was empty).
		/// </summary>
		private void OnTextChanged(object sender, EventArgs e)
		{
			// The boxes are disabled while no slot is being edited, as after a delete.
			if (showingSlot || selectedSlot == null || !id.Enabled)
			{
				return;
			}
			if (id.Value == 0)
			{
				selectedSlot.InventoryItem = null;
			}
			else
			{
				InventoryItem item = selectedSlot.InventoryItem ?? new InventoryItem { Count = 1, Tag = new TagNodeCompound() };
				item.ID = (short)id.Value;
				item.Damage = (short)durability.Value;
				selectedSlot.InventoryItem = item;
			}
			ItemChanged(true);
		}

		private void slot_GotFocus(object sender, EventArgs e)
		{
			selectedSlot = sender as InventorySlot;
			InventoryItem item = selectedSlot.InventoryItem;
			short damage = (item != null) ? item.Damage : (short)0;
			// The boxes are filled without writing back into the slot.
			showingSlot = true;
			id.Enabled = true;
			durability.Enabled = true;
			id.Value = (item != null) ? item.ID : 0;
			durability.Minimum = Math.Min((short)0, damage);
			durability.Maximum = Math.Max(Byte.MaxValue, damage);
			durability.Value = damage;
			showingSlot = false;
		}

		/// <summary>
		/// Shows the selected slot's item again after it changed.
		/// </summary>
		public void ItemChanged(bool change, bool enchantment = false)
		{
			if (change && selectedSlot != null)
			{
				selectedSlot.Update();
			}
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
			panel1 = new Panel();
			SuspendLayout();
			panel1.Location = new Point(0, 0);
			panel1.Margin = new Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new Size(471, 380);
			panel1.TabIndex = 0;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(panel1);
			Name = "InventoryEditor";
			Size = new Size(511, 393);
			ResumeLayout(false);
		}

		private void clear_DeleteDone(InventorySlot obj)
		{
			id.Enabled = false;
			durability.Enabled = false;

			id.Value = 0;
			// Minimum is set before Value because NumericUpDown throws when Value falls outside
			// Minimum..Maximum.
			durability.Minimum = 0;
			durability.Value = 0;
		}
	}
}
