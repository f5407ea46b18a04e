namespace MCCToolChest.controls.EntityHelpers
{
    partial class OfferItemUI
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pbBuyA = new System.Windows.Forms.PictureBox();
            this.pbBuyB = new System.Windows.Forms.PictureBox();
            this.pbSell = new System.Windows.Forms.PictureBox();
            this.lblMaxUses = new System.Windows.Forms.Label();
            this.cbReward = new System.Windows.Forms.CheckBox();
            this.tbMaxUses = new System.Windows.Forms.TextBox();
            this.tbBuyA_NumberOfItems = new System.Windows.Forms.TextBox();
            this.tbBuyB_NumberOfItems = new System.Windows.Forms.TextBox();
            this.tbSell_NumberOfItems = new System.Windows.Forms.TextBox();
            this.tmr = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pbBuyA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBuyB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSell)).BeginInit();
            this.SuspendLayout();
            // 
            // pbBuyA
            // 
            this.pbBuyA.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.pbBuyA.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBuyA.Location = new System.Drawing.Point(6, 8);
            this.pbBuyA.Name = "pbBuyA";
            this.pbBuyA.Padding = new System.Windows.Forms.Padding(5);
            this.pbBuyA.Size = new System.Drawing.Size(44, 44);
            this.pbBuyA.TabIndex = 0;
            this.pbBuyA.TabStop = false;
            this.pbBuyA.Click += new System.EventHandler(this.pbBuyA_Label_Click);
            this.pbBuyA.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbBuyA_DragDrop);
            this.pbBuyA.DragOver += new System.Windows.Forms.DragEventHandler(this.pbBuyA_DragOver);
            this.pbBuyA.Paint += new System.Windows.Forms.PaintEventHandler(this.pbBuyA_Paint);
            this.pbBuyA.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.pbBuyA.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // pbBuyB
            // 
            this.pbBuyB.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.pbBuyB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbBuyB.Location = new System.Drawing.Point(55, 8);
            this.pbBuyB.Name = "pbBuyB";
            this.pbBuyB.Padding = new System.Windows.Forms.Padding(5);
            this.pbBuyB.Size = new System.Drawing.Size(44, 44);
            this.pbBuyB.TabIndex = 1;
            this.pbBuyB.TabStop = false;
            this.pbBuyB.Click += new System.EventHandler(this.pbBuyB_Label_Click);
            this.pbBuyB.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbBuyB_DragDrop);
            this.pbBuyB.DragOver += new System.Windows.Forms.DragEventHandler(this.pbBuyB_DragOver);
            this.pbBuyB.Paint += new System.Windows.Forms.PaintEventHandler(this.pbBuyB_Paint);
            this.pbBuyB.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.pbBuyB.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // pbSell
            // 
            this.pbSell.BackColor = System.Drawing.Color.FromArgb(230, 230, 230);
            this.pbSell.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbSell.Location = new System.Drawing.Point(121, 8);
            this.pbSell.Name = "pbSell";
            this.pbSell.Padding = new System.Windows.Forms.Padding(5);
            this.pbSell.Size = new System.Drawing.Size(44, 44);
            this.pbSell.TabIndex = 2;
            this.pbSell.TabStop = false;
            this.pbSell.Click += new System.EventHandler(this.pbSell_Label_Click);
            this.pbSell.DragDrop += new System.Windows.Forms.DragEventHandler(this.pbSell_DragDrop);
            this.pbSell.DragOver += new System.Windows.Forms.DragEventHandler(this.pbSell_DragOver);
            this.pbSell.Paint += new System.Windows.Forms.PaintEventHandler(this.pbSell_Paint);
            this.pbSell.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.pbSell.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // lblMaxUses
            // 
            this.lblMaxUses.AutoSize = true;
            this.lblMaxUses.Location = new System.Drawing.Point(169, 9);
            this.lblMaxUses.Name = "lblMaxUses";
            this.lblMaxUses.Size = new System.Drawing.Size(50, 13);
            this.lblMaxUses.TabIndex = 3;
            this.lblMaxUses.Click += new System.EventHandler(this.UserControl1_Click);
            this.lblMaxUses.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.lblMaxUses.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // cbReward
            // 
            this.cbReward.AutoSize = true;
            this.cbReward.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cbReward.Location = new System.Drawing.Point(168, 36);
            this.cbReward.Name = "cbReward";
            this.cbReward.Size = new System.Drawing.Size(76, 17);
            this.cbReward.TabIndex = 5;
            this.cbReward.UseVisualStyleBackColor = true;
            this.cbReward.Click += new System.EventHandler(this.UserControl1_Click);
            this.cbReward.Enter += new System.EventHandler(this.cbReward_Enter);
            this.cbReward.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.cbReward.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // tbMaxUses
            // 
            this.tbMaxUses.Location = new System.Drawing.Point(224, 6);
            this.tbMaxUses.Name = "tbMaxUses";
            this.tbMaxUses.Size = new System.Drawing.Size(54, 20);
            this.tbMaxUses.TabIndex = 4;
            this.tbMaxUses.Click += new System.EventHandler(this.UserControl1_Click);
            this.tbMaxUses.Enter += new System.EventHandler(this.tbMaxUses_Enter);
            this.tbMaxUses.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.tbMaxUses.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            // 
            // tbBuyA_NumberOfItems
            // 
            this.tbBuyA_NumberOfItems.Location = new System.Drawing.Point(6, 53);
            this.tbBuyA_NumberOfItems.Name = "tbBuyA_NumberOfItems";
            this.tbBuyA_NumberOfItems.Size = new System.Drawing.Size(44, 20);
            this.tbBuyA_NumberOfItems.TabIndex = 0;
            this.tbBuyA_NumberOfItems.Visible = false;
            this.tbBuyA_NumberOfItems.Enter += new System.EventHandler(this.pbBuyA_Click);
            this.tbBuyA_NumberOfItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbBuyA_NumberOfItems_KeyUp);
            this.tbBuyA_NumberOfItems.Leave += new System.EventHandler(this.pbBuyA_DoubleClick);
            // 
            // tbBuyB_NumberOfItems
            // 
            this.tbBuyB_NumberOfItems.Location = new System.Drawing.Point(55, 53);
            this.tbBuyB_NumberOfItems.Name = "tbBuyB_NumberOfItems";
            this.tbBuyB_NumberOfItems.Size = new System.Drawing.Size(44, 20);
            this.tbBuyB_NumberOfItems.TabIndex = 1;
            this.tbBuyB_NumberOfItems.Visible = false;
            this.tbBuyB_NumberOfItems.Enter += new System.EventHandler(this.pbBuyB_Click);
            this.tbBuyB_NumberOfItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbBuyB_NumberOfItems_KeyUp);
            this.tbBuyB_NumberOfItems.Leave += new System.EventHandler(this.pbBuyB_DoubleClick);
            // 
            // tbSell_NumberOfItems
            // 
            this.tbSell_NumberOfItems.Location = new System.Drawing.Point(121, 53);
            this.tbSell_NumberOfItems.Name = "tbSell_NumberOfItems";
            this.tbSell_NumberOfItems.Size = new System.Drawing.Size(44, 20);
            this.tbSell_NumberOfItems.TabIndex = 2;
            this.tbSell_NumberOfItems.Visible = false;
            this.tbSell_NumberOfItems.Enter += new System.EventHandler(this.pbSell_Click);
            this.tbSell_NumberOfItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSell_NumberOfItems_KeyUp);
            this.tbSell_NumberOfItems.Leave += new System.EventHandler(this.pbSell_DoubleClick);
            // 
            // tmr
            // 
            this.tmr.Tick += new System.EventHandler(this.tmr_Tick);
            // 
            // OfferItemUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tbSell_NumberOfItems);
            this.Controls.Add(this.tbBuyB_NumberOfItems);
            this.Controls.Add(this.tbBuyA_NumberOfItems);
            this.Controls.Add(this.tbMaxUses);
            this.Controls.Add(this.cbReward);
            this.Controls.Add(this.lblMaxUses);
            this.Controls.Add(this.pbSell);
            this.Controls.Add(this.pbBuyB);
            this.Controls.Add(this.pbBuyA);
            this.Name = "OfferItemUI";
            this.Size = new System.Drawing.Size(299, 61);
            this.Click += new System.EventHandler(this.UserControl1_Click);
            this.MouseEnter += new System.EventHandler(this.OfferItemUI_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.OfferItemUI_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.pbBuyA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbBuyB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbSell)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pbBuyA;
        private System.Windows.Forms.PictureBox pbBuyB;
        private System.Windows.Forms.PictureBox pbSell;
        private System.Windows.Forms.Label lblMaxUses;
        private System.Windows.Forms.CheckBox cbReward;
        private System.Windows.Forms.TextBox tbMaxUses;
        private System.Windows.Forms.TextBox tbBuyA_NumberOfItems;
        private System.Windows.Forms.TextBox tbBuyB_NumberOfItems;
        private System.Windows.Forms.TextBox tbSell_NumberOfItems;
        private System.Windows.Forms.Timer tmr;
    }
}
