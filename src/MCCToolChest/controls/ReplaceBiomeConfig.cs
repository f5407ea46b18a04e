/*
 * Fills two drop-downs with id and display-name pairs from Constants.biomeList, the source list
 * also offering an Any entry keyed by BiomeChange.AnyBiome. The Add button turns the two
 * selections into a new BiomeChange appended as a row; DisplayBiomeChangeList replaces all rows
 * with a given list, and BuildBiomeChangeList reads the rules back from the row Tags. The context
 * menu removes the first selected row or clears every row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.model;

namespace MCCToolChest.controls {
    /// <summary>
    /// Panel that edits an ordered list of biome replacement rules; each row's Tag holds its
    /// BiomeChange.
    /// </summary>
    public class ReplaceBiomeConfig : UserControl {
        IContainer components = null;
        Panel addPanel;
        ComboBox fromBiomeComboBox;
        ComboBox toBiomeComboBox;
        Button addButton;
        ListView biomeReplaceListView;
        ColumnHeader fromBiomeColumnHeader;
        ColumnHeader toBiomeColumnHeader;
        ContextMenuStrip biomeContextMenuStrip;
        ToolStripMenuItem removeRowToolStripMenuItem;
        ToolStripMenuItem clearAllToolStripMenuItem;

        public ReplaceBiomeConfig() {
            InitializeComponent();
            // Any is added first so it heads the source list; the target list gets no such entry,
            // so each ToBiome is a concrete id.
            fromBiomeComboBox.Items.Add(new KeyValuePair<int, string>(BiomeChange.AnyBiome, "Any"));
            // Without a biome table the target list stays empty, and Add then never creates a
            // rule.
            if (Constants.biomeList != null) {
                foreach (Biome biome in Constants.biomeList.Values) {
                    fromBiomeComboBox.Items.Add(new KeyValuePair<int, string>(biome.Id, BiomeName(biome.Id)));
                    toBiomeComboBox.Items.Add(new KeyValuePair<int, string>(biome.Id, BiomeName(biome.Id)));
                }
            }
        }

        public void DisplayBiomeChangeList(List<BiomeChange> biomeList) {
            biomeReplaceListView.Items.Clear();
            // A null list just leaves the view empty.
            if (biomeList == null) {
                return;
            }
            foreach (BiomeChange biomeChange in biomeList) {
                AddListViewItem(biomeChange);
            }
        }

        /// <summary>
        /// Returns the rules in row order.
        /// </summary>
        public List<BiomeChange> BuildBiomeChangeList() {
            // Row order is the order rows were added, since rows are only appended or removed; a
            // row whose Tag is not a BiomeChange is skipped.
            return biomeReplaceListView.Items.Cast<ListViewItem>().Select(item => item.Tag as BiomeChange).Where(change => change != null).ToList();
        }

        void AddListViewItem(BiomeChange biomeChange) {
            // The AnyBiome value is shown as "Any" rather than as a number.
            ListViewItem item = new ListViewItem(biomeChange.FromBiome == BiomeChange.AnyBiome ? "Any" : BiomeName(biomeChange.FromBiome));
            item.SubItems.Add(BiomeName(biomeChange.ToBiome));
            item.Tag = biomeChange;
            biomeReplaceListView.Items.Add(item);
        }

        static string BiomeName(int id) {
            // An id of 3 whose table entry is named Hills shows as "3 Hills", and an id missing
            // from the table shows as just "3".
            return Constants.biomeList != null && Constants.biomeList.ContainsKey(id) ? id + " " + Constants.biomeList[id].Name : id.ToString();
        }

        void addButton_Click(object sender, EventArgs e) {
            // Neither drop-down gets a starting selection, so nothing is added until both have
            // been picked.
            if (fromBiomeComboBox.SelectedItem == null || toBiomeComboBox.SelectedItem == null) {
                return;
            }
            // The same pair can be added more than once; no existing row is checked.
            AddListViewItem(new BiomeChange {
                FromBiome = ((KeyValuePair<int, string>)fromBiomeComboBox.SelectedItem).Key,
                ToBiome = ((KeyValuePair<int, string>)toBiomeComboBox.SelectedItem).Key
            });
        }

        void biomeContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            // Remove shows only while a row is selected, while Clear All always shows.
            removeRowToolStripMenuItem.Visible = biomeReplaceListView.SelectedItems.Count > 0;
        }

        void removeRowToolStripMenuItem_Click(object sender, EventArgs e) {
            if (biomeReplaceListView.SelectedItems.Count > 0) {
                // Only the first selected row goes, even when several are selected.
                biomeReplaceListView.Items.Remove(biomeReplaceListView.SelectedItems[0]);
            }
        }

        void clearAllToolStripMenuItem_Click(object sender, EventArgs e) {
            biomeReplaceListView.Items.Clear();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new Container();
            this.addPanel = new Panel();
            this.fromBiomeComboBox = new ComboBox();
            this.toBiomeComboBox = new ComboBox();
            this.addButton = new Button();
            this.biomeReplaceListView = new ListView();
            this.fromBiomeColumnHeader = new ColumnHeader();
            this.toBiomeColumnHeader = new ColumnHeader();
            this.biomeContextMenuStrip = new ContextMenuStrip(this.components);
            this.removeRowToolStripMenuItem = new ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new ToolStripMenuItem();
            this.addPanel.SuspendLayout();
            this.biomeContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // addPanel
            // 
            this.addPanel.Controls.Add(this.fromBiomeComboBox);
            this.addPanel.Controls.Add(this.toBiomeComboBox);
            this.addPanel.Controls.Add(this.addButton);
            this.addPanel.Dock = DockStyle.Top;
            this.addPanel.Location = new Point(0, 0);
            this.addPanel.Name = "addPanel";
            this.addPanel.Size = new Size(394, 29);
            this.addPanel.TabIndex = 0;
            // 
            // fromBiomeComboBox
            // 
            this.fromBiomeComboBox.DisplayMember = "Value";
            this.fromBiomeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fromBiomeComboBox.Location = new Point(3, 3);
            this.fromBiomeComboBox.Name = "fromBiomeComboBox";
            this.fromBiomeComboBox.Size = new Size(160, 21);
            this.fromBiomeComboBox.TabIndex = 0;
            // 
            // toBiomeComboBox
            // 
            this.toBiomeComboBox.DisplayMember = "Value";
            this.toBiomeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toBiomeComboBox.Location = new Point(169, 3);
            this.toBiomeComboBox.Name = "toBiomeComboBox";
            this.toBiomeComboBox.Size = new Size(160, 21);
            this.toBiomeComboBox.TabIndex = 1;
            // 
            // addButton
            // 
            this.addButton.Location = new Point(335, 2);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(50, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // biomeReplaceListView
            // 
            this.biomeReplaceListView.Columns.AddRange(new ColumnHeader[] {
            this.fromBiomeColumnHeader,
            this.toBiomeColumnHeader});
            this.biomeReplaceListView.ContextMenuStrip = this.biomeContextMenuStrip;
            this.biomeReplaceListView.Dock = DockStyle.Fill;
            this.biomeReplaceListView.FullRowSelect = true;
            this.biomeReplaceListView.Location = new Point(0, 29);
            this.biomeReplaceListView.Name = "biomeReplaceListView";
            this.biomeReplaceListView.Size = new Size(394, 304);
            this.biomeReplaceListView.TabIndex = 1;
            this.biomeReplaceListView.UseCompatibleStateImageBehavior = false;
            this.biomeReplaceListView.View = View.Details;
            // 
            // fromBiomeColumnHeader
            // 
            this.fromBiomeColumnHeader.Text = "From Biome";
            this.fromBiomeColumnHeader.Width = 180;
            // 
            // toBiomeColumnHeader
            // 
            this.toBiomeColumnHeader.Text = "To Biome";
            this.toBiomeColumnHeader.Width = 180;
            // 
            // biomeContextMenuStrip
            // 
            this.biomeContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.removeRowToolStripMenuItem,
            this.clearAllToolStripMenuItem});
            this.biomeContextMenuStrip.Name = "biomeContextMenuStrip";
            this.biomeContextMenuStrip.Size = new Size(125, 48);
            this.biomeContextMenuStrip.Opening += new CancelEventHandler(this.biomeContextMenuStrip_Opening);
            // 
            // removeRowToolStripMenuItem
            // 
            this.removeRowToolStripMenuItem.Name = "removeRowToolStripMenuItem";
            this.removeRowToolStripMenuItem.Size = new Size(124, 22);
            this.removeRowToolStripMenuItem.Text = "Remove";
            this.removeRowToolStripMenuItem.Click += new EventHandler(this.removeRowToolStripMenuItem_Click);
            // 
            // clearAllToolStripMenuItem
            // 
            this.clearAllToolStripMenuItem.Name = "clearAllToolStripMenuItem";
            this.clearAllToolStripMenuItem.Size = new Size(124, 22);
            this.clearAllToolStripMenuItem.Text = "Clear All";
            this.clearAllToolStripMenuItem.Click += new EventHandler(this.clearAllToolStripMenuItem_Click);
            // 
            // ReplaceBiomeConfig
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.biomeReplaceListView);
            this.Controls.Add(this.addPanel);
            this.Name = "ReplaceBiomeConfig";
            this.Size = new Size(394, 333);
            this.addPanel.ResumeLayout(false);
            this.biomeContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
