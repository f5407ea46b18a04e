namespace MCCToolChest.forms
{
    partial class BlockEntityConversionList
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tileEntityListView = new System.Windows.Forms.ListView();
            this.colIcon = new System.Windows.Forms.ColumnHeader();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tileEntityListView
            // 
            this.tileEntityListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tileEntityListView.CheckBoxes = true;
            this.tileEntityListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colIcon,
            this.colName});
            this.tileEntityListView.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tileEntityListView.FullRowSelect = true;
            this.tileEntityListView.Location = new System.Drawing.Point(12, 12);
            this.tileEntityListView.Name = "tileEntityListView";
            this.tileEntityListView.Size = new System.Drawing.Size(392, 520);
            this.tileEntityListView.TabIndex = 0;
            this.tileEntityListView.UseCompatibleStateImageBehavior = false;
            this.tileEntityListView.View = System.Windows.Forms.View.Details;
            this.tileEntityListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.TileEntityListView_ColumnClick);
            this.tileEntityListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.TileEntityListView_ItemChecked);
            // 
            // colIcon
            // 
            this.colIcon.Text = "";
            this.colIcon.Width = 70;
            // 
            // colName
            // 
            this.colName.Text = "Block Entity";
            this.colName.Width = 280;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(245, 543);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 7;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(329, 543);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // BlockEntityConversionList
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(417, 573);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tileEntityListView);
            this.Name = "BlockEntityConversionList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Block Entity Conversion";
            this.Load += new System.EventHandler(this.FrmBlockEntityConversionList_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView tileEntityListView;
        private System.Windows.Forms.ColumnHeader colIcon;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
