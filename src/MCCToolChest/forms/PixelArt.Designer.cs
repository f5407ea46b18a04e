namespace MCCToolChest.forms
{
    partial class PixelArt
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PixelArt));
            this.tsPixelArt = new System.Windows.Forms.ToolStrip();
            this.LoadFile = new System.Windows.Forms.ToolStripButton();
            this.ImageContainter = new System.Windows.Forms.PictureBox();
            this.tsPixelArt.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageContainter)).BeginInit();
            this.SuspendLayout();
            // 
            // tsPixelArt
            // 
            this.tsPixelArt.AutoSize = false;
            this.tsPixelArt.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsPixelArt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LoadFile});
            this.tsPixelArt.Location = new System.Drawing.Point(0, 0);
            this.tsPixelArt.Name = "tsPixelArt";
            this.tsPixelArt.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsPixelArt.Size = new System.Drawing.Size(691, 45);
            this.tsPixelArt.TabIndex = 23;
            this.tsPixelArt.Text = "tsPixelArt";
            // 
            // LoadFile
            // 
            this.LoadFile.AutoSize = false;
            this.LoadFile.BackColor = System.Drawing.Color.Transparent;
            this.LoadFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.LoadFile.Image = ((System.Drawing.Image)(resources.GetObject("LoadFile.Image")));
            this.LoadFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LoadFile.Name = "LoadFile";
            this.LoadFile.Size = new System.Drawing.Size(100, 22);
            this.LoadFile.Text = "Load File";
            this.LoadFile.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.LoadFile.Click += new System.EventHandler(this.LoadFile_Click);
            // 
            // ImageContainter
            // 
            this.ImageContainter.Location = new System.Drawing.Point(13, 49);
            this.ImageContainter.Name = "ImageContainter";
            this.ImageContainter.Size = new System.Drawing.Size(371, 414);
            this.ImageContainter.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.ImageContainter.TabIndex = 24;
            this.ImageContainter.TabStop = false;
            // 
            // PixelArt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(691, 481);
            this.Controls.Add(this.ImageContainter);
            this.Controls.Add(this.tsPixelArt);
            this.Name = "PixelArt";
            this.Text = "PixelArt";
            this.Load += new System.EventHandler(this.PixelArt_Load);
            this.tsPixelArt.ResumeLayout(false);
            this.tsPixelArt.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ImageContainter)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsPixelArt;
        private System.Windows.Forms.ToolStripButton LoadFile;
        private System.Windows.Forms.PictureBox ImageContainter;
    }
}
