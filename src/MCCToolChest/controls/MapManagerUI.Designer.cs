namespace MCCToolChest.controls
{
    partial class MapManagerUI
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mapList = new System.Windows.Forms.ListBox();
            this.mapImage = new System.Windows.Forms.PictureBox();
            this.importButton = new System.Windows.Forms.Button();
            this.acrossLabel = new System.Windows.Forms.Label();
            this.mapsAcross = new System.Windows.Forms.NumericUpDown();
            this.downLabel = new System.Windows.Forms.Label();
            this.mapsDown = new System.Windows.Forms.NumericUpDown();
            this.keepSizeRatio = new System.Windows.Forms.CheckBox();
            this.interpolate = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.mapImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapsAcross)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapsDown)).BeginInit();
            this.SuspendLayout();
            // 
            // mapList
            // 
            this.mapList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.mapList.FormattingEnabled = true;
            this.mapList.Location = new System.Drawing.Point(8, 8);
            this.mapList.Name = "mapList";
            this.mapList.Size = new System.Drawing.Size(150, 420);
            this.mapList.TabIndex = 0;
            this.mapList.SelectedIndexChanged += new System.EventHandler(this.OnMapSelected);
            // 
            // mapImage
            // 
            this.mapImage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mapImage.Location = new System.Drawing.Point(170, 8);
            this.mapImage.Name = "mapImage";
            this.mapImage.Size = new System.Drawing.Size(258, 258);
            this.mapImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.mapImage.TabIndex = 1;
            this.mapImage.TabStop = false;
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(170, 330);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(120, 23);
            this.importButton.TabIndex = 6;
            this.importButton.Text = "Import image...";
            this.importButton.UseVisualStyleBackColor = true;
            this.importButton.Click += new System.EventHandler(this.OnImportClick);
            // 
            // acrossLabel
            // 
            this.acrossLabel.AutoSize = true;
            this.acrossLabel.Location = new System.Drawing.Point(170, 278);
            this.acrossLabel.Name = "acrossLabel";
            this.acrossLabel.Size = new System.Drawing.Size(66, 13);
            this.acrossLabel.Text = "Maps across";
            // 
            // mapsAcross
            // 
            this.mapsAcross.Location = new System.Drawing.Point(240, 276);
            this.mapsAcross.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.mapsAcross.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.mapsAcross.Name = "mapsAcross";
            this.mapsAcross.Size = new System.Drawing.Size(45, 20);
            this.mapsAcross.TabIndex = 2;
            this.mapsAcross.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // downLabel
            // 
            this.downLabel.AutoSize = true;
            this.downLabel.Location = new System.Drawing.Point(295, 278);
            this.downLabel.Name = "downLabel";
            this.downLabel.Size = new System.Drawing.Size(61, 13);
            this.downLabel.Text = "Maps down";
            // 
            // mapsDown
            // 
            this.mapsDown.Location = new System.Drawing.Point(362, 276);
            this.mapsDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.mapsDown.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.mapsDown.Name = "mapsDown";
            this.mapsDown.Size = new System.Drawing.Size(45, 20);
            this.mapsDown.TabIndex = 3;
            this.mapsDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // keepSizeRatio
            // 
            this.keepSizeRatio.AutoSize = true;
            this.keepSizeRatio.Checked = true;
            this.keepSizeRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.keepSizeRatio.Location = new System.Drawing.Point(170, 304);
            this.keepSizeRatio.Name = "keepSizeRatio";
            this.keepSizeRatio.Size = new System.Drawing.Size(96, 17);
            this.keepSizeRatio.TabIndex = 4;
            this.keepSizeRatio.Text = "Keep size ratio";
            this.keepSizeRatio.UseVisualStyleBackColor = true;
            // 
            // interpolate
            // 
            this.interpolate.AutoSize = true;
            this.interpolate.Checked = true;
            this.interpolate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.interpolate.Location = new System.Drawing.Point(295, 304);
            this.interpolate.Name = "interpolate";
            this.interpolate.Size = new System.Drawing.Size(62, 17);
            this.interpolate.TabIndex = 5;
            this.interpolate.Text = "Smooth";
            this.interpolate.UseVisualStyleBackColor = true;
            // 
            // MapManagerUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.interpolate);
            this.Controls.Add(this.keepSizeRatio);
            this.Controls.Add(this.mapsDown);
            this.Controls.Add(this.downLabel);
            this.Controls.Add(this.mapsAcross);
            this.Controls.Add(this.acrossLabel);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.mapImage);
            this.Controls.Add(this.mapList);
            this.Name = "MapManagerUI";
            this.Size = new System.Drawing.Size(440, 440);
            ((System.ComponentModel.ISupportInitialize)(this.mapImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapsAcross)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.mapsDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox mapList;
        private System.Windows.Forms.PictureBox mapImage;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Label acrossLabel;
        private System.Windows.Forms.NumericUpDown mapsAcross;
        private System.Windows.Forms.Label downLabel;
        private System.Windows.Forms.NumericUpDown mapsDown;
        private System.Windows.Forms.CheckBox keepSizeRatio;
        private System.Windows.Forms.CheckBox interpolate;
    }
}
