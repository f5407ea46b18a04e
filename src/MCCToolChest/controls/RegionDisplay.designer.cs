using System.ComponentModel;

namespace MCCToolChest.controls
{
    partial class RegionDisplay
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.posLbl = new System.Windows.Forms.Label();
            this.titleLbl = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // posLbl
            // 
            this.posLbl.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.posLbl.AutoSize = true;
            this.posLbl.Location = new System.Drawing.Point(3, 146);
            this.posLbl.MinimumSize = new System.Drawing.Size(2, 0);
            this.posLbl.Name = "posLbl";
            this.posLbl.Size = new System.Drawing.Size(2, 13);
            this.posLbl.TabIndex = 0;
            // 
            // titleLbl
            // 
            this.titleLbl.AutoSize = true;
            this.titleLbl.Location = new System.Drawing.Point(10, 5);
            this.titleLbl.Name = "titleLbl";
            this.titleLbl.Size = new System.Drawing.Size(35, 13);
            this.titleLbl.TabIndex = 1;
            this.titleLbl.Text = "label1";
            // 
            // RegionDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.titleLbl);
            this.Controls.Add(this.posLbl);
            this.Name = "RegionDisplay";
            this.Size = new System.Drawing.Size(150, 165);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.RegionDisplay_MouseDown);
            this.MouseLeave += new System.EventHandler(this.RegionDisplay_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.RegionDisplay_MouseMove);
            this.Resize += new System.EventHandler(this.RegionDisplay_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label posLbl;
        private System.Windows.Forms.Label titleLbl;
    }
}
