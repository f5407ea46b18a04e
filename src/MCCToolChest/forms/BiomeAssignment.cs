/*
 * Modal dialog for editing a list of biome replacements. The constructor gives the incoming list
 * to the ReplaceBiomeConfig control for display. OK asks that control to build a new list, stores
 * it in BiomeList and closes with DialogResult.OK. Cancel closes through its button's dialog
 * result, so BiomeList stays null unless OK was pressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.controls;
using System.Collections.Generic;
using MCCToolChest.Properties;
using StringLookup;

namespace MCCToolChest.forms {

    public class BiomeAssignment : System.Windows.Forms.Form {
        private List<BiomeChange> _biomeList;
        private IContainer components;
        private TableLayoutPanel layoutPanel;
        private Panel buttonPanel;
        private Button cancelButton;
        private Button okButton;
        private ReplaceBiomeConfig BiomeReplace;

        public List<BiomeChange> BiomeList {
            get { return _biomeList; }
        }

        /// <summary>
        /// The incoming list is only displayed and never stored, so BiomeList never returns it.
        /// </summary>
        public BiomeAssignment(List<BiomeChange> biomeList) {
            InitializeComponent();
            BiomeReplace.DisplayBiomeChangeList(biomeList);
        }

        private void button1_Click(object sender, EventArgs e) {
            _biomeList = BiomeReplace.BuildBiomeChangeList();
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void BiomeAssignment_Load(object sender, EventArgs e) {
            Icon = Resources.fe7_icon;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Two-row table: the biome editor fills the percentage row, and the buttons sit in a fixed
        /// 35-pixel row under it.
        /// </summary>
        private void InitializeComponent() {
            layoutPanel = new TableLayoutPanel();
            buttonPanel = new Panel();
            cancelButton = new Button();
            okButton = new Button();
            BiomeReplace = new ReplaceBiomeConfig();
            layoutPanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            this.SuspendLayout();

            layoutPanel.AutoSize = true;
            layoutPanel.ColumnCount = 1;
            layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            layoutPanel.Controls.Add(buttonPanel, 0, 1);
            layoutPanel.Controls.Add(BiomeReplace, 0, 0);
            layoutPanel.Dock = DockStyle.Fill;
            layoutPanel.Location = new Point(0, 0);
            layoutPanel.Name = StringTable.Get(24916);
            layoutPanel.RowCount = 2;
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 35f));
            layoutPanel.Size = new Size(400, 374);
            layoutPanel.TabIndex = 2;

            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);
            buttonPanel.Dock = DockStyle.Fill;
            buttonPanel.Location = new Point(0, 339);
            buttonPanel.Margin = new Padding(0);
            buttonPanel.Name = StringTable.Get(8564);
            buttonPanel.Size = new Size(400, 35);
            buttonPanel.TabIndex = 5;

            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new Point(344, 7);
            cancelButton.Name = StringTable.Get(24954);
            cancelButton.Size = new Size(50, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = StringTable.Get(13022);
            cancelButton.UseVisualStyleBackColor = true;

            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(288, 7);
            okButton.Name = StringTable.Get(11252);
            okButton.Size = new Size(50, 23);
            okButton.TabIndex = 0;
            okButton.Text = StringTable.Get(24976);
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(button1_Click);

            BiomeReplace.Dock = DockStyle.Fill;
            BiomeReplace.Location = new Point(3, 3);
            BiomeReplace.Name = StringTable.Get(24984);
            BiomeReplace.Size = new Size(394, 333);
            BiomeReplace.TabIndex = 6;

            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            this.ClientSize = new Size(400, 374);
            this.Controls.Add(layoutPanel);
            this.Name = StringTable.Get(25026);
            StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.Get(25060);
            Load += new EventHandler(BiomeAssignment_Load);
            layoutPanel.ResumeLayout(false);
            buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
