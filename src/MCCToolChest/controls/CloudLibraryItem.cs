/*
 * Shows one library entry as a clickable tile with its title, description and author, plus an
 * optional thumbnail read from disk. Every child control forwards click, mouse-down and hover
 * events to the same handlers, so the whole tile acts as one target. A left click passes the entry
 * to the selection callback given at construction, and hovering tints the tile.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MCCToolChest.events;
using MCCToolChest.utils;
using MCCToolChestDB.Model;

namespace MCCToolChest.controls
{
	public class CloudLibraryItem : UserControl
	{
		public CloudLibraryItem(NBTLibraryItem nbtLibraryItem, LibraryItemSelected libraryItemSelected)
		{
			this.InitializeComponent();
			this.libraryItem = nbtLibraryItem;
			this.libraryItemSelected = libraryItemSelected;
			this.lblItemTitle.Text = nbtLibraryItem.Name;
			this.lblItemDescription.Text = nbtLibraryItem.Description;
			this.lblItemAuthor.Text = nbtLibraryItem.Author;
			this.LoadThumbnail();
		}

		private void OnItemClick(object sender, EventArgs e)
		{
			if (!this.rightClicked)
			{
				this.libraryItemSelected(this.libraryItem);
			}
		}

		private void OnItemMouseDown(object sender, MouseEventArgs e)
		{
			// Mouse-down is recorded before Click fires, so a click made with the right button
			// reports no selection.
			this.rightClicked = (e.Button == MouseButtons.Right);
		}

		private void OnItemMouseEnter(object sender, EventArgs e)
		{
			(this.Parent as FlowLayoutPanel).Focus();
			this.SetHighlight(Color.LightBlue);
		}

		private void OnItemMouseLeave(object sender, EventArgs e)
		{
			this.SetHighlight(Color.White);
		}

		private void SetHighlight(Color color)
		{
			this.BackColor = color;
		}

		internal void LoadThumbnail()
		{
			try
			{
				// The thumbnail is expected as the entry's ID plus ".png" in the library image
				// folder. A missing file leaves the picture empty, and any load error is ignored.
				string path = Path.Combine(Utils.LibraryImagePath(), this.libraryItem.ID.ToString() + ".png");
				if (File.Exists(path))
				{
					this.pbThumbnail.Image = Image.FromFile(path);
				}
			}
			catch (Exception)
			{
			}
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
			this.lblItemTitle = new Label();
			this.lblItemDescription = new Label();
			this.pbThumbnail = new PictureBox();
			this.lblItemThumbnailInfo = new Label();
			this.lblItemAuthor = new Label();
			this.lblItemAuthorLabel = new Label();
			this.lblItemTitleLabel = new Label();
			((ISupportInitialize)this.pbThumbnail).BeginInit();
			base.SuspendLayout();
			this.lblItemTitle.AutoSize = true;
			this.lblItemTitle.Location = new Point(185, 6);
			this.lblItemTitle.Name = "lblItemTitle";
			this.lblItemTitle.Size = new Size(35, 13);
			this.lblItemTitle.TabIndex = 1;
			this.lblItemTitle.Text = "label1";
			this.lblItemTitle.Click += new EventHandler(this.OnItemClick);
			this.lblItemTitle.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemTitle.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemTitle.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.lblItemDescription.Location = new Point(144, 44);
			this.lblItemDescription.Name = "lblItemDescription";
			this.lblItemDescription.Size = new Size(399, 60);
			this.lblItemDescription.TabIndex = 2;
			this.lblItemDescription.Text = "label2";
			this.lblItemDescription.Click += new EventHandler(this.OnItemClick);
			this.lblItemDescription.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemDescription.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemDescription.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.pbThumbnail.BackgroundImageLayout = ImageLayout.Center;
			this.pbThumbnail.Location = new Point(9, 6);
			this.pbThumbnail.Name = "pbThumbnail";
			this.pbThumbnail.Size = new Size(128, 128);
			this.pbThumbnail.TabIndex = 0;
			this.pbThumbnail.TabStop = false;
			this.pbThumbnail.Click += new EventHandler(this.OnItemClick);
			this.pbThumbnail.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.pbThumbnail.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.pbThumbnail.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.lblItemThumbnailInfo.AutoSize = true;
			this.lblItemThumbnailInfo.ForeColor = SystemColors.Highlight;
			this.lblItemThumbnailInfo.Location = new Point(144, 119);
			this.lblItemThumbnailInfo.Name = "label1";
			this.lblItemThumbnailInfo.Size = new Size(90, 13);
			this.lblItemThumbnailInfo.TabIndex = 3;
			this.lblItemThumbnailInfo.Text = "138858x indexes";
			this.lblItemThumbnailInfo.Click += new EventHandler(this.OnItemClick);
			this.lblItemThumbnailInfo.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemThumbnailInfo.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemThumbnailInfo.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.lblItemAuthor.AutoSize = true;
			this.lblItemAuthor.Location = new Point(241, 119);
			this.lblItemAuthor.Name = "lblItemAuthor";
			this.lblItemAuthor.Size = new Size(35, 13);
			this.lblItemAuthor.TabIndex = 4;
			this.lblItemAuthor.Text = "label2";
			this.lblItemAuthor.Click += new EventHandler(this.OnItemClick);
			this.lblItemAuthor.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemAuthor.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemAuthor.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.lblItemAuthorLabel.AutoSize = true;
			this.lblItemAuthorLabel.ForeColor = SystemColors.Highlight;
			this.lblItemAuthorLabel.Location = new Point(144, 31);
			this.lblItemAuthorLabel.Name = "lblItemAuthorLabel";
			this.lblItemAuthorLabel.Size = new Size(60, 13);
			this.lblItemAuthorLabel.TabIndex = 5;
			this.lblItemAuthorLabel.Text = "Submitted:";
			this.lblItemAuthorLabel.Click += new EventHandler(this.OnItemClick);
			this.lblItemAuthorLabel.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemAuthorLabel.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemAuthorLabel.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			this.lblItemTitleLabel.AutoSize = true;
			this.lblItemTitleLabel.ForeColor = SystemColors.Highlight;
			this.lblItemTitleLabel.Location = new Point(144, 6);
			this.lblItemTitleLabel.Name = "lblItemTitleLabel";
			this.lblItemTitleLabel.Size = new Size(35, 13);
			this.lblItemTitleLabel.TabIndex = 6;
			this.lblItemTitleLabel.Text = "Title:";
			this.lblItemTitleLabel.Click += new EventHandler(this.OnItemClick);
			this.lblItemTitleLabel.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			this.lblItemTitleLabel.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			this.lblItemTitleLabel.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.Controls.Add(this.lblItemTitleLabel);
			base.Controls.Add(this.lblItemAuthorLabel);
			base.Controls.Add(this.lblItemAuthor);
			base.Controls.Add(this.lblItemThumbnailInfo);
			base.Controls.Add(this.lblItemDescription);
			base.Controls.Add(this.lblItemTitle);
			base.Controls.Add(this.pbThumbnail);
			base.Name = "CloudLibraryItem";
			base.Size = new Size(557, 138);
			base.Click += new EventHandler(this.OnItemClick);
			base.MouseDown += new MouseEventHandler(this.OnItemMouseDown);
			base.MouseEnter += new EventHandler(this.OnItemMouseEnter);
			base.MouseLeave += new EventHandler(this.OnItemMouseLeave);
			((ISupportInitialize)this.pbThumbnail).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private NBTLibraryItem libraryItem;

		private bool rightClicked = false;

		private LibraryItemSelected libraryItemSelected;

		private IContainer components;

		private PictureBox pbThumbnail;

		private Label lblItemTitle;

		private Label lblItemDescription;

		private Label lblItemThumbnailInfo;

		private Label lblItemAuthor;

		private Label lblItemAuthorLabel;

		private Label lblItemTitleLabel;
	}
}
