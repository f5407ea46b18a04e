using System.ComponentModel;
using System.Windows.Forms;

namespace MCCToolChest.controls
{
	public class InventoryListUI : UserControl
	{
		private IContainer components;

		public InventoryListUI()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The search box sits above the list: the text box is at y = 3 and the list starts at y =
		/// 29.
		/// </summary>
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
