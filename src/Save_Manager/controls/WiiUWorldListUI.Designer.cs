namespace Save_Manager.controls
{
    partial class WiiUWorldListUI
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
            this.worldListFLP = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // worldListFLP
            // 
            this.worldListFLP.AutoScroll = true;
            this.worldListFLP.BackColor = System.Drawing.Color.White;
            this.worldListFLP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.worldListFLP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.worldListFLP.Location = new System.Drawing.Point(0, 0);
            this.worldListFLP.Name = "worldListFLP";
            this.worldListFLP.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.worldListFLP.Size = new System.Drawing.Size(260, 371);
            this.worldListFLP.TabIndex = 3;
            // 
            // WiiUWorldListUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.worldListFLP);
            this.Name = "WiiUWorldListUI";
            this.Size = new System.Drawing.Size(260, 371);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.FlowLayoutPanel worldListFLP;
    }
}
