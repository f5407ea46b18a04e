namespace MCCToolChest.Forms
{
    partial class MCPCFolder
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cwPCWorlds = new MCCToolChest.Controls.MCWorldList();
            this.SuspendLayout();
            // 
            // cwPCWorlds
            // 
            this.cwPCWorlds.BackColor = System.Drawing.Color.Transparent;
            this.cwPCWorlds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cwPCWorlds.Location = new System.Drawing.Point(0, 0);
            this.cwPCWorlds.Name = "cwPCWorlds";
            this.cwPCWorlds.Size = new System.Drawing.Size(371, 443);
            this.cwPCWorlds.TabIndex = 14;
            this.cwPCWorlds.WorldSelected += new System.EventHandler(this.cwPCWorlds_WorldSelected);
            this.cwPCWorlds.CancelClick += new System.EventHandler(this.cwPCWorlds_CancelClick);
            this.cwPCWorlds.FolderClick += new System.EventHandler(this.cwPCWorlds_FolderClick);
            // 
            // MCPCFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 443);
            this.Controls.Add(this.cwPCWorlds);
            this.Name = "MCPCFolder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select a Minecraft World";
            this.Load += new System.EventHandler(this.MCPCFolder_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private MCCToolChest.Controls.MCWorldList cwPCWorlds;
    }
}
