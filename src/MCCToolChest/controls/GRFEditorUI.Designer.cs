namespace MCCToolChest.controls
{
    partial class GRFEditorUI
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GRFEditorUI));
            this.splitContainerGRF = new System.Windows.Forms.SplitContainer();
            this.treeViewGRFSetting = new System.Windows.Forms.TreeView();
            this.listViewGRFRules = new System.Windows.Forms.ListView();
            this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.imageListGRF = new System.Windows.Forms.ImageList(this.components);
            this.tabControlGRF = new System.Windows.Forms.TabControl();
            this.tabPageSettings = new System.Windows.Forms.TabPage();
            this.tabPageMessages = new System.Windows.Forms.TabPage();
            this.treeViewMessages = new System.Windows.Forms.TreeView();
            this.buttonSaveGRF = new System.Windows.Forms.Button();
            this.buttonGRFHelp = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGRF)).BeginInit();
            this.splitContainerGRF.Panel1.SuspendLayout();
            this.splitContainerGRF.Panel2.SuspendLayout();
            this.splitContainerGRF.SuspendLayout();
            this.tabControlGRF.SuspendLayout();
            this.tabPageSettings.SuspendLayout();
            this.tabPageMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerGRF
            // 
            this.splitContainerGRF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerGRF.Location = new System.Drawing.Point(3, 3);
            this.splitContainerGRF.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerGRF.Name = "splitContainerGRF";
            this.splitContainerGRF.Panel1.Controls.Add(this.treeViewGRFSetting);
            this.splitContainerGRF.Panel2.Controls.Add(this.listViewGRFRules);
            this.splitContainerGRF.Size = new System.Drawing.Size(674, 523);
            this.splitContainerGRF.SplitterDistance = 432;
            this.splitContainerGRF.TabIndex = 0;
            // 
            // treeViewGRFSetting
            // 
            this.treeViewGRFSetting.AllowDrop = true;
            this.treeViewGRFSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewGRFSetting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.treeViewGRFSetting.HideSelection = false;
            this.treeViewGRFSetting.Location = new System.Drawing.Point(0, 0);
            this.treeViewGRFSetting.Name = "treeViewGRFSetting";
            this.treeViewGRFSetting.Size = new System.Drawing.Size(432, 523);
            this.treeViewGRFSetting.TabIndex = 0;
            this.treeViewGRFSetting.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewGRFSetting_NodeMouseDoubleClick);
            this.treeViewGRFSetting.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeViewGRFSetting_DragDrop);
            this.treeViewGRFSetting.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeViewGRFSetting_DragEnter);
            this.treeViewGRFSetting.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewGRFSetting_DragOver);
            this.treeViewGRFSetting.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewGRFSetting_KeyDown);
            this.treeViewGRFSetting.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewGRFSetting_MouseDown);
            // 
            // listViewGRFRules
            // 
            this.listViewGRFRules.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderId,
            this.columnHeaderName});
            this.listViewGRFRules.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewGRFRules.FullRowSelect = true;
            this.listViewGRFRules.LargeImageList = this.imageListGRF;
            this.listViewGRFRules.Location = new System.Drawing.Point(0, 0);
            this.listViewGRFRules.MultiSelect = false;
            this.listViewGRFRules.Name = "listViewGRFRules";
            this.listViewGRFRules.Size = new System.Drawing.Size(238, 523);
            this.listViewGRFRules.SmallImageList = this.imageListGRF;
            this.listViewGRFRules.TabIndex = 0;
            this.listViewGRFRules.UseCompatibleStateImageBehavior = false;
            this.listViewGRFRules.View = System.Windows.Forms.View.Details;
            this.listViewGRFRules.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listViewGRFSetting_ItemDrag);
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "Id";
            this.columnHeaderId.Width = 40;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 180;
            // 
            // imageListGRF
            // 
            this.imageListGRF.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListGRF.ImageStream")));
            this.imageListGRF.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListGRF.Images.SetKeyName(0, "container");
            this.imageListGRF.Images.SetKeyName(1, "rule");
            // 
            // tabControlGRF
            // 
            this.tabControlGRF.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlGRF.Controls.Add(this.tabPageSettings);
            this.tabControlGRF.Controls.Add(this.tabPageMessages);
            this.tabControlGRF.Location = new System.Drawing.Point(7, 0);
            this.tabControlGRF.Margin = new System.Windows.Forms.Padding(0);
            this.tabControlGRF.Name = "tabControlGRF";
            this.tabControlGRF.Padding = new System.Drawing.Point(0, 0);
            this.tabControlGRF.SelectedIndex = 0;
            this.tabControlGRF.Size = new System.Drawing.Size(688, 555);
            this.tabControlGRF.TabIndex = 16;
            // 
            // tabPageSettings
            // 
            this.tabPageSettings.Controls.Add(this.splitContainerGRF);
            this.tabPageSettings.Location = new System.Drawing.Point(4, 22);
            this.tabPageSettings.Name = "tabPageSettings";
            this.tabPageSettings.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSettings.Size = new System.Drawing.Size(680, 529);
            this.tabPageSettings.TabIndex = 1;
            this.tabPageSettings.Text = "Settings";
            this.tabPageSettings.UseVisualStyleBackColor = true;
            // 
            // tabPageMessages
            // 
            this.tabPageMessages.Controls.Add(this.treeViewMessages);
            this.tabPageMessages.Location = new System.Drawing.Point(4, 22);
            this.tabPageMessages.Name = "tabPageMessages";
            this.tabPageMessages.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMessages.Size = new System.Drawing.Size(711, 510);
            this.tabPageMessages.TabIndex = 0;
            this.tabPageMessages.Text = "Messages";
            this.tabPageMessages.UseVisualStyleBackColor = true;
            // 
            // treeViewMessages
            // 
            this.treeViewMessages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewMessages.Location = new System.Drawing.Point(3, 3);
            this.treeViewMessages.Name = "treeViewMessages";
            this.treeViewMessages.Size = new System.Drawing.Size(705, 504);
            this.treeViewMessages.TabIndex = 0;
            this.treeViewMessages.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewMessages_NodeMouseDoubleClick);
            this.treeViewMessages.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewMessages_KeyDown);
            this.treeViewMessages.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewMessages_MouseDown);
            // 
            // buttonSaveGRF
            // 
            this.buttonSaveGRF.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSaveGRF.Location = new System.Drawing.Point(597, 559);
            this.buttonSaveGRF.Name = "buttonSaveGRF";
            this.buttonSaveGRF.Size = new System.Drawing.Size(88, 23);
            this.buttonSaveGRF.TabIndex = 15;
            this.buttonSaveGRF.Text = "Save";
            this.buttonSaveGRF.UseVisualStyleBackColor = true;
            this.buttonSaveGRF.Visible = false;
            this.buttonSaveGRF.Click += new System.EventHandler(this.buttonSaveGRF_Click);
            // 
            // buttonGRFHelp
            // 
            this.buttonGRFHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonGRFHelp.Location = new System.Drawing.Point(11, 559);
            this.buttonGRFHelp.Name = "buttonGRFHelp";
            this.buttonGRFHelp.Size = new System.Drawing.Size(50, 23);
            this.buttonGRFHelp.TabIndex = 17;
            this.buttonGRFHelp.Text = "Help";
            this.buttonGRFHelp.UseVisualStyleBackColor = true;
            this.buttonGRFHelp.Click += new System.EventHandler(this.buttonGRFHelp_Click);
            // 
            // GRFEditorUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControlGRF);
            this.Controls.Add(this.buttonSaveGRF);
            this.Controls.Add(this.buttonGRFHelp);
            this.Name = "GRFEditorUI";
            this.Size = new System.Drawing.Size(701, 588);
            this.splitContainerGRF.Panel1.ResumeLayout(false);
            this.splitContainerGRF.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerGRF)).EndInit();
            this.splitContainerGRF.ResumeLayout(false);
            this.tabControlGRF.ResumeLayout(false);
            this.tabPageSettings.ResumeLayout(false);
            this.tabPageMessages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerGRF;
        private System.Windows.Forms.TreeView treeViewGRFSetting;
        private System.Windows.Forms.ListView listViewGRFRules;
        private System.Windows.Forms.ColumnHeader columnHeaderId;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ImageList imageListGRF;
        private System.Windows.Forms.TabControl tabControlGRF;
        private System.Windows.Forms.TabPage tabPageSettings;
        private System.Windows.Forms.TabPage tabPageMessages;
        private System.Windows.Forms.TreeView treeViewMessages;
        private System.Windows.Forms.Button buttonSaveGRF;
        private System.Windows.Forms.Button buttonGRFHelp;
    }
}
