namespace MCCToolChest.forms
{
    partial class EntitySearchEntry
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
            this.lbDimension = new System.Windows.Forms.Label();
            this.cboDimension = new System.Windows.Forms.ComboBox();
            this.lbEntityId = new System.Windows.Forms.Label();
            this.txtEntityId = new System.Windows.Forms.TextBox();
            this.cmdSearch = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDimension
            // 
            this.lbDimension.AutoSize = true;
            this.lbDimension.Location = new System.Drawing.Point(12, 15);
            this.lbDimension.Name = "lbDimension";
            this.lbDimension.Size = new System.Drawing.Size(56, 13);
            this.lbDimension.TabIndex = 0;
            this.lbDimension.Text = "Dimension";
            // 
            // cboDimension
            // 
            this.cboDimension.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDimension.FormattingEnabled = true;
            this.cboDimension.Location = new System.Drawing.Point(90, 12);
            this.cboDimension.Name = "cboDimension";
            this.cboDimension.Size = new System.Drawing.Size(180, 21);
            this.cboDimension.TabIndex = 1;
            // 
            // lbEntityId
            // 
            this.lbEntityId.AutoSize = true;
            this.lbEntityId.Location = new System.Drawing.Point(12, 45);
            this.lbEntityId.Name = "lbEntityId";
            this.lbEntityId.Size = new System.Drawing.Size(47, 13);
            this.lbEntityId.TabIndex = 2;
            this.lbEntityId.Text = "Entity id";
            // 
            // txtEntityId
            // 
            this.txtEntityId.Location = new System.Drawing.Point(90, 42);
            this.txtEntityId.Name = "txtEntityId";
            this.txtEntityId.Size = new System.Drawing.Size(180, 20);
            this.txtEntityId.TabIndex = 3;
            // 
            // cmdSearch
            // 
            this.cmdSearch.Location = new System.Drawing.Point(114, 76);
            this.cmdSearch.Name = "cmdSearch";
            this.cmdSearch.Size = new System.Drawing.Size(75, 23);
            this.cmdSearch.TabIndex = 4;
            this.cmdSearch.Text = "Search";
            this.cmdSearch.UseVisualStyleBackColor = true;
            this.cmdSearch.Click += new System.EventHandler(this.OnSearchClick);
            // 
            // cmdCancel
            // 
            this.cmdCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdCancel.Location = new System.Drawing.Point(195, 76);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(75, 23);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            // 
            // EntitySearchEntry
            // 
            this.AcceptButton = this.cmdSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdCancel;
            this.ClientSize = new System.Drawing.Size(284, 111);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdSearch);
            this.Controls.Add(this.txtEntityId);
            this.Controls.Add(this.lbEntityId);
            this.Controls.Add(this.cboDimension);
            this.Controls.Add(this.lbDimension);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EntitySearchEntry";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Entity Search";
            this.Load += new System.EventHandler(this.OnLoad);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbDimension;
        private System.Windows.Forms.ComboBox cboDimension;
        private System.Windows.Forms.Label lbEntityId;
        private System.Windows.Forms.TextBox txtEntityId;
        private System.Windows.Forms.Button cmdSearch;
        private System.Windows.Forms.Button cmdCancel;
    }
}
