using System;
using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.forms
{
    partial class BiomeEditor
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiomeEditor));
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.listViewContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyBiomeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteBiomeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyChangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeTooltipToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.undoChangesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.biomeSelectorLeft = new MCCToolChest.controls.BiomeSelector();
            this.biomeSelectorRight = new MCCToolChest.controls.BiomeSelector();
            this.copyBiomeButton = new System.Windows.Forms.PictureBox();
            this.biomeUI = new MCCToolChest.controls.BiomeUI();
            this.biomesListView = new System.Windows.Forms.ListView();
            this.idColumn = new System.Windows.Forms.ColumnHeader();
            this.biomeNameColumn = new System.Windows.Forms.ColumnHeader();
            this.listViewContextMenu.SuspendLayout();
            this.buttonContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.copyBiomeButton)).BeginInit();
            this.SuspendLayout();
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 180;
            // 
            // listViewContextMenu
            // 
            this.listViewContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyBiomeMenuItem,
            this.pasteBiomeMenuItem,
            this.applyChangesToolStripMenuItem,
            this.closeTooltipToolStripMenuItem});
            this.listViewContextMenu.Name = "contextMenuStrip1";
            this.listViewContextMenu.Size = new System.Drawing.Size(68, 92);
            // 
            // copyBiomeMenuItem
            // 
            this.copyBiomeMenuItem.Name = "copyBiomeMenuItem";
            this.copyBiomeMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // pasteBiomeMenuItem
            // 
            this.pasteBiomeMenuItem.Name = "pasteBiomeMenuItem";
            this.pasteBiomeMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // applyChangesToolStripMenuItem
            // 
            this.applyChangesToolStripMenuItem.Name = "applyChangesToolStripMenuItem";
            this.applyChangesToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // closeTooltipToolStripMenuItem
            // 
            this.closeTooltipToolStripMenuItem.Name = "closeTooltipToolStripMenuItem";
            this.closeTooltipToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            // 
            // buttonContextMenu
            // 
            this.buttonContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoChangesMenuItem});
            this.buttonContextMenu.Name = "buttonContextMenu";
            this.buttonContextMenu.Size = new System.Drawing.Size(120, 26);
            // 
            // undoChangesMenuItem
            // 
            this.undoChangesMenuItem.Name = "undoChangesMenuItem";
            this.undoChangesMenuItem.Size = new System.Drawing.Size(119, 22);
            this.undoChangesMenuItem.Text = "Undo Changes";
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(614, 508);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(697, 508);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(10, 10, 10, 10);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.biomeSelectorRight);
            this.splitContainer1.Panel1.Controls.Add(this.biomeSelectorLeft);
            this.splitContainer1.Panel1.Controls.Add(this.copyBiomeButton);
            this.splitContainer1.Panel1.Controls.Add(this.biomeUI);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(10);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.biomesListView);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(0, 10, 4, 10);
            this.splitContainer1.Size = new System.Drawing.Size(779, 507);
            this.splitContainer1.SplitterDistance = 525;
            this.splitContainer1.TabIndex = 1;
            // 
            // biomeSelectorLeft
            // 
            this.biomeSelectorLeft.Biome = 1000;
            this.biomeSelectorLeft.Location = new System.Drawing.Point(13, 470);
            this.biomeSelectorLeft.Name = "biomeSelectorLeft";
            this.biomeSelectorLeft.Size = new System.Drawing.Size(179, 26);
            this.biomeSelectorLeft.TabIndex = 8;
            this.biomeSelectorLeft.BiomeChanged += new System.EventHandler(this.BiomeSelectorLeft_BiomeChanged);
            // 
            // biomeSelectorRight
            // 
            this.biomeSelectorRight.Biome = 1000;
            this.biomeSelectorRight.Location = new System.Drawing.Point(262, 470);
            this.biomeSelectorRight.Name = "biomeSelectorRight";
            this.biomeSelectorRight.Size = new System.Drawing.Size(179, 26);
            this.biomeSelectorRight.TabIndex = 9;
            this.biomeSelectorRight.BiomeChanged += new System.EventHandler(this.BiomeSelectorRight_BiomeChanged);
            // 
            // copyBiomeButton
            // 
            this.copyBiomeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.copyBiomeButton.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.copyBiomeButton.Image = ((System.Drawing.Image)(resources.GetObject("copyBiomeButton.Image")));
            this.copyBiomeButton.Location = new System.Drawing.Point(467, 11);
            this.copyBiomeButton.Name = "copyBiomeButton";
            this.copyBiomeButton.Padding = new System.Windows.Forms.Padding(3, 2, 0, 0);
            this.copyBiomeButton.Size = new System.Drawing.Size(30, 30);
            this.copyBiomeButton.TabIndex = 6;
            this.copyBiomeButton.TabStop = false;
            this.copyBiomeButton.Click += new System.EventHandler(this.CopyBiomeButton_Click);
            // 
            // biomeUI
            // 
            this.biomeUI.Biomes = null;
            this.biomeUI.ChunkX = 0;
            this.biomeUI.ChunkZ = 0;
            this.biomeUI.CopyBiomeActive = false;
            this.biomeUI.Location = new System.Drawing.Point(0, 0);
            this.biomeUI.Name = "biomeUI";
            this.biomeUI.Size = new System.Drawing.Size(461, 473);
            this.biomeUI.TabIndex = 7;
            this.biomeUI.BiomeCopied += new System.EventHandler(this.BiomeUI_BiomeCopied);
            // 
            // biomesListView
            // 
            this.biomesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.idColumn,
            this.biomeNameColumn});
            this.biomesListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.biomesListView.FullRowSelect = true;
            this.biomesListView.Location = new System.Drawing.Point(0, 10);
            this.biomesListView.Name = "biomesListView";
            this.biomesListView.Size = new System.Drawing.Size(246, 487);
            this.biomesListView.TabIndex = 0;
            this.biomesListView.UseCompatibleStateImageBehavior = false;
            this.biomesListView.View = System.Windows.Forms.View.Details;
            this.biomesListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListView_ColumnClicked);
            this.biomesListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ListView_MouseDown);
            // 
            // idColumn
            // 
            this.idColumn.Text = "Id";
            this.idColumn.Width = 30;
            // 
            // biomeNameColumn
            // 
            this.biomeNameColumn.Text = "Biome";
            this.biomeNameColumn.Width = 160;
            // 
            // BiomeEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(779, 537);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.splitContainer1);
            this.Name = "BiomeEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Biome Editor Tool";
            this.Load += new System.EventHandler(this.BiomeForm_Load);
            this.listViewContextMenu.ResumeLayout(false);
            this.buttonContextMenu.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.copyBiomeButton)).EndInit();
            this.ResumeLayout(false);

        }

        #region private variables
        private ToolTip toolTip1;
        private System.ComponentModel.IContainer components;
        private SplitContainer splitContainer1;
        private ListView biomesListView;
        private ColumnHeader idColumn;
        private ColumnHeader biomeNameColumn;
        private ColumnHeader nameColumn;
        private ContextMenuStrip listViewContextMenu;
        private ContextMenuStrip buttonContextMenu;
        private ToolStripMenuItem copyBiomeMenuItem;
        private ToolStripMenuItem pasteBiomeMenuItem;
        private ToolStripMenuItem applyChangesToolStripMenuItem;
        private ToolStripMenuItem undoChangesMenuItem;
        private PictureBox copyBiomeButton;
        private Button okButton;
        private Button cancelButton;
        private ToolStripMenuItem closeTooltipToolStripMenuItem;
        private controls.BiomeUI biomeUI;
        private controls.BiomeSelector biomeSelectorLeft;
        private controls.BiomeSelector biomeSelectorRight;
        #endregion
    }
}
