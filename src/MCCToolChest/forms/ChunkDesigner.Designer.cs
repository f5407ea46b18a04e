using MCCToolChest.controls;
namespace MCCToolChest.forms
{
	partial class ChunkDesigner
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChunkDesigner));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.chkIsoLang = new System.Windows.Forms.CheckBox();
			this.nmContentSize = new System.Windows.Forms.NumericUpDown();
			this.lblContentY = new System.Windows.Forms.Label();
			this.chkSearch = new System.Windows.Forms.CheckBox();
			this.pbRotateRight = new System.Windows.Forms.PictureBox();
			this.pbRotateLeft = new System.Windows.Forms.PictureBox();
			this.pbCopyBlock = new System.Windows.Forms.PictureBox();
			this.pbFlipVert = new System.Windows.Forms.PictureBox();
			this.pbFlipHori = new System.Windows.Forms.PictureBox();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.Dgv = new System.Windows.Forms.ListView();
			this.colId = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.txtSearch = new System.Windows.Forms.TextBox();
			this.DgvLayers = new System.Windows.Forms.ListView();
			this.colLayer = new System.Windows.Forms.ColumnHeader();
			this.colTile = new System.Windows.Forms.ColumnHeader();
			this.layerContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.addLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyCurrentLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyCurrentLayerToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.pasteCurrentLayerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dgvContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.cloneToAllLayersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.blockStatsRight = new MCCToolChest.controls.BlockSettingsUI();
			this.blockStatsCopied = new MCCToolChest.controls.BlockSettingsUI();
			this.blockStats = new MCCToolChest.controls.BlockSettingsUI();
			this.ChunkUI = new MCCToolChest.controls.ChunkUI();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmContentSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRotateRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRotateLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbCopyBlock)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlipVert)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlipHori)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.layerContextMenu.SuspendLayout();
			this.dgvContextMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Margin = new System.Windows.Forms.Padding(10);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.chkIsoLang);
			this.splitContainer1.Panel1.Controls.Add(this.nmContentSize);
			this.splitContainer1.Panel1.Controls.Add(this.lblContentY);
			this.splitContainer1.Panel1.Controls.Add(this.chkSearch);
			this.splitContainer1.Panel1.Controls.Add(this.blockStatsRight);
			this.splitContainer1.Panel1.Controls.Add(this.pbRotateRight);
			this.splitContainer1.Panel1.Controls.Add(this.pbRotateLeft);
			this.splitContainer1.Panel1.Controls.Add(this.pbCopyBlock);
			this.splitContainer1.Panel1.Controls.Add(this.pbFlipVert);
			this.splitContainer1.Panel1.Controls.Add(this.pbFlipHori);
			this.splitContainer1.Panel1.Controls.Add(this.blockStatsCopied);
			this.splitContainer1.Panel1.Controls.Add(this.blockStats);
			this.splitContainer1.Panel1.Controls.Add(this.ChunkUI);
			this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(10);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
			this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 10, 4, 10);
			this.splitContainer1.Size = new System.Drawing.Size(964, 662);
			this.splitContainer1.SplitterDistance = 623;
			this.splitContainer1.TabIndex = 1;
			// 
			// chkIsoLang
			// 
			this.chkIsoLang.Location = new System.Drawing.Point(577, 322);
			this.chkIsoLang.Name = "chkIsoLang";
			this.chkIsoLang.Size = new System.Drawing.Size(74, 40);
			this.chkIsoLang.TabIndex = 15;
			this.chkIsoLang.Text = "Ismetric Language";
			this.chkIsoLang.UseVisualStyleBackColor = true;
			this.chkIsoLang.Visible = false;
			// 
			// nmContentSize
			// 
			this.nmContentSize.Location = new System.Drawing.Point(577, 300);
			this.nmContentSize.Name = "nmContentSize";
			this.nmContentSize.Size = new System.Drawing.Size(54, 20);
			this.nmContentSize.TabIndex = 14;
			this.nmContentSize.Visible = false;
			// 
			// lblContentY
			// 
			this.lblContentY.AutoSize = true;
			this.lblContentY.Location = new System.Drawing.Point(574, 283);
			this.lblContentY.Name = "lblContentY";
			this.lblContentY.Size = new System.Drawing.Size(57, 13);
			this.lblContentY.TabIndex = 13;
			this.lblContentY.Text = "Content-Y";
			this.lblContentY.Visible = false;
			// 
			// chkSearch
			// 
			this.chkSearch.AutoSize = true;
			this.chkSearch.Location = new System.Drawing.Point(445, 587);
			this.chkSearch.Name = "chkSearch";
			this.chkSearch.Size = new System.Drawing.Size(56, 17);
			this.chkSearch.TabIndex = 12;
			this.chkSearch.Text = "Search";
			this.chkSearch.UseVisualStyleBackColor = true;
			this.chkSearch.CheckedChanged += new System.EventHandler(this.BtnSearch_ValueClick);
			// 
			// pbRotateRight
			// 
			this.pbRotateRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbRotateRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbRotateRight.Image = ((System.Drawing.Image)(resources.GetObject("pbRotateRight.Image")));
			this.pbRotateRight.Location = new System.Drawing.Point(577, 83);
			this.pbRotateRight.Name = "pbRotateRight";
			this.pbRotateRight.Padding = new System.Windows.Forms.Padding(1, 2, 0, 0);
			this.pbRotateRight.Size = new System.Drawing.Size(30, 30);
			this.pbRotateRight.TabIndex = 10;
			this.pbRotateRight.TabStop = false;
			this.pbRotateRight.Click += new System.EventHandler(this.HandleFlipHori);
			// 
			// pbRotateLeft
			// 
			this.pbRotateLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbRotateLeft.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbRotateLeft.Image = ((System.Drawing.Image)(resources.GetObject("pbRotateLeft.Image")));
			this.pbRotateLeft.Location = new System.Drawing.Point(577, 47);
			this.pbRotateLeft.Name = "pbRotateLeft";
			this.pbRotateLeft.Padding = new System.Windows.Forms.Padding(1, 2, 0, 0);
			this.pbRotateLeft.Size = new System.Drawing.Size(30, 30);
			this.pbRotateLeft.TabIndex = 9;
			this.pbRotateLeft.TabStop = false;
			this.pbRotateLeft.Click += new System.EventHandler(this.HandleFlipVert);
			// 
			// pbCopyBlock
			// 
			this.pbCopyBlock.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbCopyBlock.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbCopyBlock.Image = ((System.Drawing.Image)(resources.GetObject("pbCopyBlock.Image")));
			this.pbCopyBlock.Location = new System.Drawing.Point(577, 119);
			this.pbCopyBlock.Name = "pbCopyBlock";
			this.pbCopyBlock.Padding = new System.Windows.Forms.Padding(1, 2, 0, 0);
			this.pbCopyBlock.Size = new System.Drawing.Size(30, 30);
			this.pbCopyBlock.TabIndex = 8;
			this.pbCopyBlock.TabStop = false;
			this.pbCopyBlock.Click += new System.EventHandler(this.HandleRotateRight);
			// 
			// pbFlipVert
			// 
			this.pbFlipVert.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbFlipVert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlipVert.Image = ((System.Drawing.Image)(resources.GetObject("pbFlipVert.Image")));
			this.pbFlipVert.Location = new System.Drawing.Point(577, 155);
			this.pbFlipVert.Name = "pbFlipVert";
			this.pbFlipVert.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
			this.pbFlipVert.Size = new System.Drawing.Size(30, 30);
			this.pbFlipVert.TabIndex = 7;
			this.pbFlipVert.TabStop = false;
			this.pbFlipVert.Click += new System.EventHandler(this.HandleRotateLeft);
			// 
			// pbFlipHori
			// 
			this.pbFlipHori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.pbFlipHori.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbFlipHori.Image = ((System.Drawing.Image)(resources.GetObject("pbFlipHori.Image")));
			this.pbFlipHori.Location = new System.Drawing.Point(577, 11);
			this.pbFlipHori.Name = "pbFlipHori";
			this.pbFlipHori.Padding = new System.Windows.Forms.Padding(3, 2, 0, 0);
			this.pbFlipHori.Size = new System.Drawing.Size(30, 30);
			this.pbFlipHori.TabIndex = 6;
			this.pbFlipHori.TabStop = false;
			this.pbFlipHori.Click += new System.EventHandler(this.CopySelectedBlocked);
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 10);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.Dgv);
			this.splitContainer2.Panel1.Controls.Add(this.txtSearch);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.DgvLayers);
			this.splitContainer2.Size = new System.Drawing.Size(333, 642);
			this.splitContainer2.SplitterDistance = 295;
			this.splitContainer2.TabIndex = 0;
			// 
			// Dgv
			// 
			this.Dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Dgv.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colId,
            this.colDescription});
			this.Dgv.FullRowSelect = true;
			this.Dgv.Location = new System.Drawing.Point(0, 21);
			this.Dgv.Name = "Dgv";
			this.Dgv.Size = new System.Drawing.Size(333, 274);
			this.Dgv.TabIndex = 0;
			this.Dgv.UseCompatibleStateImageBehavior = false;
			this.Dgv.View = System.Windows.Forms.View.Details;
			this.Dgv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FillBlock);
			// 
			// colId
			// 
			this.colId.Text = "";
			this.colId.Width = 30;
			// 
			// colDescription
			// 
			this.colDescription.Text = "Name";
			this.colDescription.Width = 216;
			// 
			// txtSearch
			// 
			this.txtSearch.Dock = System.Windows.Forms.DockStyle.Top;
			this.txtSearch.Location = new System.Drawing.Point(0, 0);
			this.txtSearch.Name = "txtSearch";
			this.txtSearch.Size = new System.Drawing.Size(333, 20);
			this.txtSearch.TabIndex = 0;
			this.txtSearch.KeyUp += new System.Windows.Forms.KeyEventHandler(this.BlockSearch_Key);
			// 
			// DgvLayers
			// 
			this.DgvLayers.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLayer,
            this.colTile});
			this.DgvLayers.ContextMenuStrip = this.layerContextMenu;
			this.DgvLayers.Dock = System.Windows.Forms.DockStyle.Fill;
			this.DgvLayers.FullRowSelect = true;
			this.DgvLayers.HideSelection = false;
			this.DgvLayers.Location = new System.Drawing.Point(0, 0);
			this.DgvLayers.Name = "DgvLayers";
			this.DgvLayers.Size = new System.Drawing.Size(333, 343);
			this.DgvLayers.Sorting = System.Windows.Forms.SortOrder.Descending;
			this.DgvLayers.TabIndex = 0;
			this.DgvLayers.UseCompatibleStateImageBehavior = false;
			this.DgvLayers.View = System.Windows.Forms.View.Details;
			this.DgvLayers.SelectedIndexChanged += new System.EventHandler(this.SelectedLayerChanged);
			this.DgvLayers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.DgvLayers_KeyDown);
			// 
			// colLayer
			// 
			this.colLayer.Text = "Layer";
			this.colLayer.Width = 40;
			// 
			// colTile
			// 
			this.colTile.Text = "Tileentity";
			this.colTile.Width = 304;
			// 
			// layerContextMenu
			// 
			this.layerContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addLayerToolStripMenuItem,
            this.copyCurrentLayerToolStripMenuItem,
            this.copyCurrentLayerToolStripMenuItem1,
            this.pasteCurrentLayerToolStripMenuItem});
			this.layerContextMenu.Name = "contextMenuStrip2";
			this.layerContextMenu.Size = new System.Drawing.Size(138, 92);
			// 
			// addLayerToolStripMenuItem
			// 
			this.addLayerToolStripMenuItem.Name = "addLayerToolStripMenuItem";
			this.addLayerToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.addLayerToolStripMenuItem.Text = "&Add Layer";
			this.addLayerToolStripMenuItem.Visible = false;
			this.addLayerToolStripMenuItem.Click += new System.EventHandler(this.AddNewLayer);
			// 
			// copyCurrentLayerToolStripMenuItem
			// 
			this.copyCurrentLayerToolStripMenuItem.Name = "copyCurrentLayerToolStripMenuItem";
			this.copyCurrentLayerToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.copyCurrentLayerToolStripMenuItem.Text = "Delete Layer";
			this.copyCurrentLayerToolStripMenuItem.Visible = false;
			// 
			// copyCurrentLayerToolStripMenuItem1
			// 
			this.copyCurrentLayerToolStripMenuItem1.Name = "copyCurrentLayerToolStripMenuItem1";
			this.copyCurrentLayerToolStripMenuItem1.Size = new System.Drawing.Size(137, 22);
			this.copyCurrentLayerToolStripMenuItem1.Text = "Copy Layer";
			this.copyCurrentLayerToolStripMenuItem1.Click += new System.EventHandler(this.copyCurrentLayerToolStripMenuItem1_Click);
			// 
			// pasteCurrentLayerToolStripMenuItem
			// 
			this.pasteCurrentLayerToolStripMenuItem.Name = "pasteCurrentLayerToolStripMenuItem";
			this.pasteCurrentLayerToolStripMenuItem.Size = new System.Drawing.Size(137, 22);
			this.pasteCurrentLayerToolStripMenuItem.Text = "Paste Layer";
			this.pasteCurrentLayerToolStripMenuItem.Click += new System.EventHandler(this.pasteCurrentLayerToolStripMenuItem_Click);
			// 
			// dgvContextMenu
			// 
			this.dgvContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cloneToAllLayersToolStripMenuItem});
			this.dgvContextMenu.Name = "contextMenuStrip1";
			this.dgvContextMenu.Size = new System.Drawing.Size(120, 26);
			// 
			// cloneToAllLayersToolStripMenuItem
			// 
			this.cloneToAllLayersToolStripMenuItem.Name = "cloneToAllLayersToolStripMenuItem";
			this.cloneToAllLayersToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
			this.cloneToAllLayersToolStripMenuItem.Text = "Clone To All...";
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(882, 663);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 2;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(799, 663);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 3;
			this.okButton.Text = "Export";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.importChunkToolStripMenuItem_Click);
			// 
			// blockStatsRight
			// 
			this.blockStatsRight.Location = new System.Drawing.Point(355, 585);
			this.blockStatsRight.Name = "blockStatsRight";
			this.blockStatsRight.Size = new System.Drawing.Size(148, 76);
			this.blockStatsRight.TabIndex = 11;
			this.blockStatsRight.Text = "Block 2";
			this.blockStatsRight.BlockChanged += new System.EventHandler(this.ToggleSearch_ChunkUI);
			// 
			// blockStatsCopied
			// 
			this.blockStatsCopied.Location = new System.Drawing.Point(187, 585);
			this.blockStatsCopied.Name = "blockStatsCopied";
			this.blockStatsCopied.Size = new System.Drawing.Size(150, 73);
			this.blockStatsCopied.TabIndex = 5;
			this.blockStatsCopied.Text = "Copied Block";
			// 
			// blockStats
			// 
			this.blockStats.Location = new System.Drawing.Point(12, 585);
			this.blockStats.Name = "blockStats";
			this.blockStats.Size = new System.Drawing.Size(157, 73);
			this.blockStats.TabIndex = 4;
			this.blockStats.Text = "Settings";
			// 
			// ChunkUI
			// 
			this.ChunkUI.ChunkX = 0;
			this.ChunkUI.ChunkZ = 0;
			this.ChunkUI.CopyBlockActive = false;
			this.ChunkUI.Level = null;
			this.ChunkUI.Location = new System.Drawing.Point(0, 0);
			this.ChunkUI.Name = "ChunkUI";
			this.ChunkUI.SearchActive = false;
			this.ChunkUI.SearchBlock = null;
			this.ChunkUI.Size = new System.Drawing.Size(570, 579);
			this.ChunkUI.TabIndex = 3;
			this.ChunkUI.BlockCopied += new System.EventHandler(this.HandleBlockCopied);
			this.ChunkUI.BlockChanged += new System.EventHandler(this.ChunkDesigner_KeyDown);
			// 
			// ChunkDesigner
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(964, 692);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.splitContainer1);
			this.Name = "ChunkDesigner";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TOK Construct";
			this.Load += new System.EventHandler(this.HandleChunkDesignerLoad);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nmContentSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRotateRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbRotateLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbCopyBlock)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlipVert)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbFlipHori)).EndInit();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel1.PerformLayout();
			this.splitContainer2.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
			this.splitContainer2.ResumeLayout(false);
			this.layerContextMenu.ResumeLayout(false);
			this.dgvContextMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.ListView DgvLayers;
		private System.Windows.Forms.ListView Dgv;
		private System.Windows.Forms.ColumnHeader colId;
		private System.Windows.Forms.ColumnHeader colDescription;
		private ChunkUI ChunkUI;
		private BlockSettingsUI blockStatsCopied;
		private BlockSettingsUI blockStats;
		private System.Windows.Forms.PictureBox pbRotateRight;
		private System.Windows.Forms.PictureBox pbRotateLeft;
		private System.Windows.Forms.PictureBox pbCopyBlock;
		private System.Windows.Forms.PictureBox pbFlipVert;
		private System.Windows.Forms.PictureBox pbFlipHori;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.TextBox txtSearch;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.ContextMenuStrip layerContextMenu;
		private System.Windows.Forms.ContextMenuStrip dgvContextMenu;
		private System.Windows.Forms.ToolStripMenuItem addLayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyCurrentLayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyCurrentLayerToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem pasteCurrentLayerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem cloneToAllLayersToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader colLayer;
		private System.Windows.Forms.ColumnHeader colTile;
		private System.Windows.Forms.CheckBox chkSearch;
		private BlockSettingsUI blockStatsRight;
		private System.Windows.Forms.CheckBox chkIsoLang;
		private System.Windows.Forms.NumericUpDown nmContentSize;
		private System.Windows.Forms.Label lblContentY;

	}
}
