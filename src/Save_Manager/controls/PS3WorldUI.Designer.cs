namespace Save_Manager.controls
{
    partial class PS3WorldUI
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.thumbPictureBox = new System.Windows.Forms.PictureBox();
            this.renameTextBox = new System.Windows.Forms.TextBox();
            this.worldContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.firstToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thirdToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.thumbPictureBox)).BeginInit();
            this.worldContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.sizeLabel.Location = new System.Drawing.Point(71, 46);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(45, 16);
            this.sizeLabel.TabIndex = 5;
            this.sizeLabel.Text = "Size";
            this.sizeLabel.Click += new System.EventHandler(this.sizeLabel_Click);
            this.sizeLabel.DoubleClick += new System.EventHandler(this.World_DoubleClick);
            this.sizeLabel.MouseEnter += new System.EventHandler(this.WorldEnter);
            this.sizeLabel.MouseLeave += new System.EventHandler(this.WorldLeave);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.nameLabel.Location = new System.Drawing.Point(70, 3);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 4;
            this.nameLabel.Text = "Name";
            this.nameLabel.Click += new System.EventHandler(this.selectWorld);
            this.nameLabel.DoubleClick += new System.EventHandler(this.World_DoubleClick);
            this.nameLabel.MouseEnter += new System.EventHandler(this.WorldEnter);
            this.nameLabel.MouseLeave += new System.EventHandler(this.WorldLeave);
            // 
            // thumbPictureBox
            // 
            this.thumbPictureBox.Location = new System.Drawing.Point(2, 1);
            this.thumbPictureBox.Name = "thumbPictureBox";
            this.thumbPictureBox.Size = new System.Drawing.Size(64, 64);
            this.thumbPictureBox.TabIndex = 3;
            this.thumbPictureBox.TabStop = false;
            this.thumbPictureBox.Click += new System.EventHandler(this.selectWorld);
            this.thumbPictureBox.DoubleClick += new System.EventHandler(this.World_DoubleClick);
            this.thumbPictureBox.MouseEnter += new System.EventHandler(this.WorldEnter);
            this.thumbPictureBox.MouseLeave += new System.EventHandler(this.WorldLeave);
            // 
            // renameTextBox
            // 
            this.renameTextBox.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)0);
            this.renameTextBox.Location = new System.Drawing.Point(70, 3);
            this.renameTextBox.Name = "renameTextBox";
            this.renameTextBox.Size = new System.Drawing.Size(216, 26);
            this.renameTextBox.TabIndex = 6;
            this.renameTextBox.Visible = false;
            // 
            // worldContextMenuStrip
            // 
            this.worldContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.firstToolStripMenuItem,
            this.viewInfoToolStripMenuItem,
            this.thirdToolStripMenuItem});
            this.worldContextMenuStrip.Name = "worldContextMenuStrip";
            this.worldContextMenuStrip.Size = new System.Drawing.Size(177, 70);
            // 
            // firstToolStripMenuItem
            // 
            this.firstToolStripMenuItem.Name = "firstToolStripMenuItem";
            this.firstToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.firstToolStripMenuItem.Text = "First";
            this.firstToolStripMenuItem.Visible = false;
            // 
            // viewInfoToolStripMenuItem
            // 
            this.viewInfoToolStripMenuItem.Name = "viewInfoToolStripMenuItem";
            this.viewInfoToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.viewInfoToolStripMenuItem.Text = "Encrypt/Decrypt";
            this.viewInfoToolStripMenuItem.Click += new System.EventHandler(this.viewInfoToolStripMenuItem_Click);
            // 
            // thirdToolStripMenuItem
            // 
            this.thirdToolStripMenuItem.Name = "thirdToolStripMenuItem";
            this.thirdToolStripMenuItem.Size = new System.Drawing.Size(176, 22);
            this.thirdToolStripMenuItem.Text = "Third";
            this.thirdToolStripMenuItem.Visible = false;
            // 
            // PS3WorldUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ContextMenuStrip = this.worldContextMenuStrip;
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.thumbPictureBox);
            this.Controls.Add(this.renameTextBox);
            this.Name = "PS3WorldUI";
            this.Size = new System.Drawing.Size(292, 67);
            this.Click += new System.EventHandler(this.selectWorld);
            this.DoubleClick += new System.EventHandler(this.World_DoubleClick);
            this.MouseEnter += new System.EventHandler(this.WorldEnter);
            this.MouseLeave += new System.EventHandler(this.WorldLeave);
            ((System.ComponentModel.ISupportInitialize)(this.thumbPictureBox)).EndInit();
            this.worldContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label sizeLabel;
        private System.Windows.Forms.Label nameLabel;
        private System.Windows.Forms.PictureBox thumbPictureBox;
        private System.Windows.Forms.TextBox renameTextBox;
        private System.Windows.Forms.ContextMenuStrip worldContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem firstToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem thirdToolStripMenuItem;
    }
}
