using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.Properties;

namespace MCCToolChest.controls
{
	public class InventoryEditor : UserControl
	{
		public Dictionary<byte, InventorySlot> slots;
		private NumericUpDown durability;
		private NumericUpDown id;
		private IContainer components;
		private Panel panel1;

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
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
		}

		private void slot_GotFocus(object sender, EventArgs e)
		{
		}

		public void ItemChanged(bool change, bool enchantment = false)
		{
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
