/*
 * A dialog that shows a list of block changes in an embedded ReplaceBlockConfig editor and returns
 * the edited list. The constructor loads the list and sets the convert type after
 * InitializeComponent. The caller should read BlockList only after DialogResult.OK, because Cancel
 * closes the dialog without setting it, so it stays null.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.model;

#endregion

namespace MCCToolChest.forms
{
    public class BlockAssignment : Form
    {
        /// <summary>
        /// This is assigned only by CommitChanges, when Ok is clicked.
        /// </summary>
        private List<BlockChange> _answer;

        public List<BlockChange> BlockList
        {
            get { return _answer; }
        }

        public BlockAssignment(List<BlockChange> blockList, ConvertType convertType)
        {
            InitializeComponent();
            SetBlockChangeList(blockList);
            // This replaces the TO_PC value that InitializeComponent assigns to the editor.
            _replaceBlockConfig.ConvertType = convertType;
            _replaceBlockConfig.SetReset(true);
        }

        private void SetBlockChangeList(List<BlockChange> blockList)
        {
            _replaceBlockConfig.DisplayBlockChangeList(blockList);
        }

        private List<BlockChange> GetBlockChangeList()
        {
            return _replaceBlockConfig.BuildBlockChangeList();
        }

        private void CommitChanges(object sender, EventArgs e)
        {
            // The answer is captured before closing, so BlockList is filled when ShowDialog
            // returns OK.
            _answer = GetBlockChangeList();

            DialogResult = DialogResult.OK;
            Close();
        }

        private void CreatingForm(object sender, EventArgs e)
        {
            // The icon is applied on Load rather than in the generated layout code.
            Icon = Properties.Resources.CCLogo;
        }

        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Auto Generated

        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button _cancelButton;
        private Button _okButton;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ReplaceBlockConfig _replaceBlockConfig;

        private void InitializeComponent()
        {
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            _cancelButton = new Button();
            _okButton = new Button();
            _replaceBlockConfig = new ReplaceBlockConfig();
            toolStripMenuItem1 = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            tableLayoutPanel1.SuspendLayout();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panel1, 0, 1);
            tableLayoutPanel1.Controls.Add(_replaceBlockConfig, 0, 0);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            tableLayoutPanel1.Size = new System.Drawing.Size(832, 423);
            tableLayoutPanel1.TabIndex = 2;
            // 
            // panel1
            // 
            panel1.Controls.Add(_cancelButton);
            panel1.Controls.Add(_okButton);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 397);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(832, 26);
            panel1.TabIndex = 5;
            // 
            // _cancelButton
            // 
            _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _cancelButton.DialogResult = DialogResult.Cancel;
            _cancelButton.Location = new System.Drawing.Point(779, 0);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new System.Drawing.Size(50, 23);
            _cancelButton.TabIndex = 1;
            _cancelButton.Text = "Cancel";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _okButton
            // 
            _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _okButton.Location = new System.Drawing.Point(723, 0);
            _okButton.Name = "_okButton";
            _okButton.Size = new System.Drawing.Size(50, 23);
            _okButton.TabIndex = 0;
            _okButton.Text = "Ok";
            _okButton.UseVisualStyleBackColor = true;
            _okButton.Click += CommitChanges;
            // 
            // _replaceBlockConfig
            // 
            _replaceBlockConfig.ConvertType = ConvertType.TO_PC;
            _replaceBlockConfig.Dock = DockStyle.Fill;
            _replaceBlockConfig.Location = new System.Drawing.Point(3, 3);
            _replaceBlockConfig.Name = "_replaceBlockConfig";
            _replaceBlockConfig.Size = new System.Drawing.Size(826, 391);
            _replaceBlockConfig.TabIndex = 6;
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(32, 19);
            // 
            // BlockAssignment
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = _cancelButton;
            ClientSize = new System.Drawing.Size(832, 423);
            Controls.Add(tableLayoutPanel1);
            Name = "BlockAssignment";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Block Assignment";
            Load += CreatingForm;
            tableLayoutPanel1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
