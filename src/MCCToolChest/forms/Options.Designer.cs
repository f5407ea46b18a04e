namespace MCCToolChest.forms
{
    partial class Options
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
            this.lbLibraryFolder = new System.Windows.Forms.Label();
            this.tbLibraryPath = new System.Windows.Forms.TextBox();
            this.cmdLibPathSelect = new System.Windows.Forms.Button();
            this.cmdOK = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdBRD = new System.Windows.Forms.Button();
            this.tbBRDPath = new System.Windows.Forms.TextBox();
            this.lbBRD = new System.Windows.Forms.Label();
            this.rbPC = new System.Windows.Forms.RadioButton();
            this.lbDefaultConsoleType = new System.Windows.Forms.Label();
            this.rbBRD = new System.Windows.Forms.RadioButton();
            this.cbArchiveGames = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lbLibraryFolder
            // 
            this.lbLibraryFolder.AutoSize = true;
            this.lbLibraryFolder.Location = new System.Drawing.Point(12, 13);
            this.lbLibraryFolder.Name = "lbLibraryFolder";
            this.lbLibraryFolder.Size = new System.Drawing.Size(70, 13);
            this.lbLibraryFolder.TabIndex = 0;
            this.lbLibraryFolder.Text = "Library Folder";
            // 
            // tbLibraryPath
            // 
            this.tbLibraryPath.Location = new System.Drawing.Point(12, 29);
            this.tbLibraryPath.Name = "tbLibraryPath";
            this.tbLibraryPath.Size = new System.Drawing.Size(329, 20);
            this.tbLibraryPath.TabIndex = 1;
            // 
            // cmdLibPathSelect
            // 
            this.cmdLibPathSelect.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdLibPathSelect.Location = new System.Drawing.Point(347, 28);
            this.cmdLibPathSelect.Name = "cmdLibPathSelect";
            this.cmdLibPathSelect.Size = new System.Drawing.Size(29, 23);
            this.cmdLibPathSelect.TabIndex = 2;
            this.cmdLibPathSelect.Text = "..";
            this.cmdLibPathSelect.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdLibPathSelect.UseVisualStyleBackColor = true;
            this.cmdLibPathSelect.Click += new System.EventHandler(this.cmdLibPathSelect_Click);
            // 
            // cmdOK
            // 
            this.cmdOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdOK.Location = new System.Drawing.Point(218, 190);
            this.cmdOK.Name = "cmdOK";
            this.cmdOK.Size = new System.Drawing.Size(75, 23);
            this.cmdOK.TabIndex = 25;
            this.cmdOK.Text = "OK";
            this.cmdOK.Click += new System.EventHandler(this.cmdOK_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(301, 190);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 27;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdBRD
            // 
            this.cmdBRD.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdBRD.Location = new System.Drawing.Point(347, 79);
            this.cmdBRD.Name = "cmdBRD";
            this.cmdBRD.Size = new System.Drawing.Size(29, 23);
            this.cmdBRD.TabIndex = 30;
            this.cmdBRD.Text = "..";
            this.cmdBRD.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.cmdBRD.UseVisualStyleBackColor = true;
            this.cmdBRD.Click += new System.EventHandler(this.cmdBRD_Click);
            // 
            // tbBRDPath
            // 
            this.tbBRDPath.Location = new System.Drawing.Point(12, 79);
            this.tbBRDPath.Name = "tbBRDPath";
            this.tbBRDPath.Size = new System.Drawing.Size(329, 20);
            this.tbBRDPath.TabIndex = 29;
            // 
            // lbBRD
            // 
            this.lbBRD.AutoSize = true;
            this.lbBRD.Location = new System.Drawing.Point(12, 63);
            this.lbBRD.Name = "lbBRD";
            this.lbBRD.Size = new System.Drawing.Size(179, 13);
            this.lbBRD.TabIndex = 28;
            this.lbBRD.Text = "Legacy Console Edition (Xbox 360)";
            // 
            // rbPC
            // 
            this.rbPC.AutoSize = true;
            this.rbPC.Location = new System.Drawing.Point(125, 117);
            this.rbPC.Name = "rbPC";
            this.rbPC.Size = new System.Drawing.Size(54, 17);
            this.rbPC.TabIndex = 0;
            this.rbPC.TabStop = true;
            this.rbPC.Text = "Game";
            this.rbPC.UseVisualStyleBackColor = true;
            // 
            // lbDefaultConsoleType
            // 
            this.lbDefaultConsoleType.AutoSize = true;
            this.lbDefaultConsoleType.Location = new System.Drawing.Point(9, 117);
            this.lbDefaultConsoleType.Name = "lbDefaultConsoleType";
            this.lbDefaultConsoleType.Size = new System.Drawing.Size(104, 13);
            this.lbDefaultConsoleType.TabIndex = 31;
            this.lbDefaultConsoleType.Text = "Default Console Type";
            // 
            // rbBRD
            // 
            this.rbBRD.AutoSize = true;
            this.rbBRD.Location = new System.Drawing.Point(193, 117);
            this.rbBRD.Name = "rbBRD";
            this.rbBRD.Size = new System.Drawing.Size(45, 17);
            this.rbBRD.TabIndex = 32;
            this.rbBRD.TabStop = true;
            this.rbBRD.Text = "BRD";
            this.rbBRD.UseVisualStyleBackColor = true;
            // 
            // cbArchiveGames
            // 
            this.cbArchiveGames.AutoSize = true;
            this.cbArchiveGames.Location = new System.Drawing.Point(12, 149);
            this.cbArchiveGames.Name = "cbArchiveGames";
            this.cbArchiveGames.Size = new System.Drawing.Size(151, 17);
            this.cbArchiveGames.TabIndex = 33;
            this.cbArchiveGames.Text = "Archive Games (.MinecraftGame)";
            this.cbArchiveGames.UseVisualStyleBackColor = true;
            // 
            // Options
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(388, 221);
            this.Controls.Add(this.cbArchiveGames);
            this.Controls.Add(this.rbBRD);
            this.Controls.Add(this.lbDefaultConsoleType);
            this.Controls.Add(this.rbPC);
            this.Controls.Add(this.cmdBRD);
            this.Controls.Add(this.tbBRDPath);
            this.Controls.Add(this.lbBRD);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOK);
            this.Controls.Add(this.cmdLibPathSelect);
            this.Controls.Add(this.tbLibraryPath);
            this.Controls.Add(this.lbLibraryFolder);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Options_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lbLibraryFolder;
        private System.Windows.Forms.TextBox tbLibraryPath;
        private System.Windows.Forms.Button cmdLibPathSelect;
        private System.Windows.Forms.Button cmdOK;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdBRD;
        private System.Windows.Forms.TextBox tbBRDPath;
        private System.Windows.Forms.Label lbBRD;
        private System.Windows.Forms.RadioButton rbPC;
        private System.Windows.Forms.Label lbDefaultConsoleType;
        private System.Windows.Forms.RadioButton rbBRD;
        private System.Windows.Forms.CheckBox cbArchiveGames;
    }
}
