namespace MCCToolChest.controls
{
    partial class BiomeUI
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.posLabel = new System.Windows.Forms.Label();
            this.biomeLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // posLabel
            // 
            this.posLabel.AutoSize = true;
            this.posLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.posLabel.Location = new System.Drawing.Point(3, 429);
            this.posLabel.Name = "posLabel";
            this.posLabel.Padding = new System.Windows.Forms.Padding(4);
            this.posLabel.Size = new System.Drawing.Size(10, 23);
            this.posLabel.TabIndex = 0;
            this.posLabel.Visible = false;
            // 
            // biomeLabel
            // 
            this.biomeLabel.AutoSize = true;
            this.biomeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.biomeLabel.Location = new System.Drawing.Point(32, 429);
            this.biomeLabel.Name = "biomeLabel";
            this.biomeLabel.Padding = new System.Windows.Forms.Padding(4);
            this.biomeLabel.Size = new System.Drawing.Size(10, 23);
            this.biomeLabel.TabIndex = 2;
            this.biomeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.biomeLabel.Visible = false;
            // 
            // BiomeUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.biomeLabel);
            this.Controls.Add(this.posLabel);
            this.Name = "BiomeUI";
            this.Size = new System.Drawing.Size(417, 452);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDowndHandler);
            this.MouseLeave += new System.EventHandler(this.BiomeTable_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.On_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label posLabel;
        private System.Windows.Forms.Label biomeLabel;

    }
}
