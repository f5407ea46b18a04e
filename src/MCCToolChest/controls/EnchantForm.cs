/*
 * Edits the enchantment list of an inventory slot's item, which is stored as the "ench" list
 * inside the item's "tag" NBT compound. Update loads a slot: it fills the combo box with the
 * enchantments allowed for the item and lists the entries already on it, keeping each id's
 * compound and list row in updateMap. Selecting a row, picking from the combo box or typing an id
 * all go through updateGui, which syncs the controls and sets the level limits. A level change
 * goes through updateTag, which writes or removes the NBT entry and the list row, then calls
 * updateSlot.Update. Update, updateGui, resetGui and updateTag each detach the four change
 * handlers while they set controls and reattach them at the end, so these programmatic changes do
 * not trigger one another.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Substrate.Nbt;
using System.Linq;

using MCCToolChest.model;

#endregion

namespace MCCToolChest.controls
{
    /// <summary>
    /// A dialog box for editing the Enchantments of an item.
    /// </summary>
    public class EnchantForm : Form
    {
        private System.Windows.Forms.ColumnHeader nameColumn;
        private System.Windows.Forms.ColumnHeader levelColumn;
        private System.Windows.Forms.ListView listView;
        /// <summary>
        /// Raw enchantment id, enabled only in unsafe mode; its range is set to the full short
        /// range in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.NumericUpDown idBox;
        private System.Windows.Forms.NumericUpDown levelBox;
        private System.Windows.Forms.ComboBox comboBox;
        /// <summary>
        /// When checked, the combo box offers every known enchantment and level limits widen to the
        /// full short range.
        /// </summary>
        private System.Windows.Forms.CheckBox unsafeBox;

        /// <summary>
        /// Slot being edited; set by Update, read by every handler, and written through by
        /// updateTag.
        /// </summary>
        private InventorySlot updateSlot;
        /// <summary>
        /// Maps an enchantment id to its compound in the item's NBT and its row in listView. On
        /// duplicate ids the first entry read is kept.
        /// </summary>
        private Dictionary<short, Tuple<TagNodeCompound, ListViewItem>> updateMap;
        /// <summary>
        /// Placeholder combo box entry for an id missing from Constants.enchantments; updateGui
        /// removes it before it adds another, so at most one exists.
        /// </summary>
        private Enchantment tempEnch;

        private IContainer components;

        public EnchantForm()
        {
            InitializeComponent();
            updateMap = new Dictionary<short, Tuple<TagNodeCompound, ListViewItem>>();

            //This will bypass a bug in the Mono implementation.
            idBox.Text = "";
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Centering is done once the form is shown, so it is placed relative to its parent
            // window.
            this.CenterToParent();
        }

        /// <summary>
        /// Update the form to include Enchantments of the supplied InventorySlot.
        /// </summary>
        /// <param name="slot"></param>
        public void Update(InventorySlot slot)
        {
            // Without detaching, the resets below would fire the handlers; for example,
            // levelBox.Value = 0 would run updateTag(0) against the half-loaded state.
            listView.ItemSelectionChanged -= listView_ItemSelectionChanged;
            idBox.ValueChanged -= idBox_ValueChanged;
            comboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged;
            levelBox.ValueChanged -= levelBox_ValueChanged;

            updateSlot = slot;
            listView.Items.Clear();
            idBox.Text = "";
            comboBox.Items.Clear();
            levelBox.Enabled = false;
            levelBox.Value = 0;

            // An item that is not enchantable but already carries enchantments still has its list
            // loaded in safe mode; only the id box and combo box stay disabled.
            if (slot == null || slot.InventoryItem == null
                || (!slot.InventoryItem.Enchantable && !slot.InventoryItem.Enchanted && !unsafeBox.Checked)) {
                idBox.Enabled = false;
                comboBox.Enabled = false;
            }
            else {
                //Don't unecessarily add in unsafe values if just opened to view
                //an enchanted item.
                idBox.Enabled = unsafeBox.Checked;
                comboBox.Enabled = slot.InventoryItem.Enchantable || unsafeBox.Checked; 

                TagNodeCompound slotTag = slot.InventoryItem.Tag;
                short slotId = slot.InventoryItem.ID;

                // In safe mode only enchantments whose Items contain this item's ID are offered;
                // unsafe mode offers them all.
                foreach (KeyValuePair<int, Enchantment> enchantPair in Constants.enchantments) {
                    Enchantment ench = enchantPair.Value;
                    if (unsafeBox.Checked || ench.Items.Contains(slotId)) {
                        comboBox.Items.Add(ench);
                    }
                }

                updateMap.Clear();

                //Read in enchants and update the gui.
                if (slotTag.ContainsKey("tag")) {
                    TagNodeCompound tag = slotTag["tag"] as TagNodeCompound;
                    if (tag.ContainsKey("ench")) {
                        TagNodeList enchantments = tag["ench"] as TagNodeList;

                        foreach (TagNodeCompound enchantment in enchantments) {
                            short id = (TagNodeShort)enchantment["id"];
                            // A duplicate id still gets its own row, but updateMap keeps the first
                            // compound, so selecting either row edits the first entry.
                            if (updateMap.ContainsKey(id)) {
                                MessageBox.Show(
                                    "WARNING: Duplicate enchants on item: "
                                    + slot
                                    + "\nThe Enchant Editor will not recognize the dupe entries."
                                    + "This may lead to unexpected behaviour.",
                                    "Warning",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning
                                );
                            }

                            String name;
                            if (Constants.enchantments.ContainsKey(id))
                                name = Constants.enchantments[id].Name;
                            else
                                name = "Enchantment Not Found: " + id;
                            int lvl = (TagNodeShort)enchantment["lvl"];

                            ListViewItem item = new ListViewItem(new String[] { name, lvl.ToString() });
                            // The row's Tag holds the short id; the handlers and updateTag cast it
                            // back with (short).
                            item.Tag = id;
                            listView.Items.Add(item);
                            if (!updateMap.ContainsKey(id))
                                updateMap.Add(id, Tuple.Create(enchantment, item));
                        }
                    }
                }
            }

            listView.ItemSelectionChanged += listView_ItemSelectionChanged;
            idBox.ValueChanged += idBox_ValueChanged;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            levelBox.ValueChanged += levelBox_ValueChanged;
        }

        /// <summary>
        /// Updates the interface elements from a change in the enchant Id. Will
        /// instantiate a temporary Enchantment in the combo box if the Id cannot
        /// be matched.
        /// </summary>
        private void updateGui(short id)
        {
            listView.ItemSelectionChanged -= listView_ItemSelectionChanged;
            idBox.ValueChanged -= idBox_ValueChanged;
            comboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged;
            levelBox.ValueChanged -= levelBox_ValueChanged;

            Enchantment ench = null;
            if (Constants.enchantments.ContainsKey(id))
                ench = Constants.enchantments[id];

            // enchTag stays null when the enchantment is not yet on the item; no row is then
            // selected and the level shows 0.
            TagNodeCompound enchTag = null;
            if (updateMap.ContainsKey(id))
                enchTag = updateMap[id].Item1;

            listView.SelectedItems.Clear();
            if (updateMap.ContainsKey(id))
                updateMap[id].Item2.Selected = true;

            idBox.Value = id;
            idBox.Text = id.ToString();

            // The previous placeholder is dropped first, so stale unknown ids do not pile up in
            // the combo box.
            if (tempEnch != null)
                comboBox.Items.Remove(tempEnch);

            // An unknown id gets a placeholder with MaxLevel 0 and no items. A known id that was
            // filtered out of the combo box, such as one read from the item in safe mode, is added
            // back so it can be shown.
            if (ench == null) {
                tempEnch = new Enchantment(id, "Enchantment Not Found: " + id, 0, new List<short>());
                comboBox.SelectedIndex = comboBox.Items.Add(tempEnch);
            }
            else if (!comboBox.Items.Contains(ench)) {
                comboBox.SelectedIndex = comboBox.Items.Add(ench);
            }
            else {
                // The id is already in the combo box, so it is selected by setting Text to its
                // name.
                comboBox.Text = ench.Name;
            }

            short lvl = 0;
            if (enchTag != null && enchTag.ContainsKey("lvl")) {
                lvl = (TagNodeShort)enchTag["lvl"];
            }
            // In safe mode the level is editable only for a known enchantment valid for this item
            // whose stored level lies in 0..MaxLevel. For example, with MaxLevel 3 and a stored
            // level of 5, the box is disabled.
            levelBox.Enabled = unsafeBox.Checked
                || ((ench != null)
                    && ench.Items.Contains(updateSlot.InventoryItem.ID)
                    && (enchTag == null || (lvl >= 0 && lvl <= ench.MaxLevel)));

            // The range is widened in unsafe mode, for unknown ids, and for stored levels outside
            // 0..MaxLevel, so the value set below cannot fall outside Minimum..Maximum. With a
            // stored level of 5 and MaxLevel 3, the range becomes -32768..32767 and 5 is shown.
            // When ench is null the first two tests end the expression before ench.MaxLevel is
            // read.
            bool isRange = (unsafeBox.Checked || ench == null || (enchTag != null && lvl < 0) || lvl > ench.MaxLevel);
            // Minimum and Maximum are set before Value, so the new value is checked against the
            // new range.
            levelBox.Minimum = isRange ? Int16.MinValue : 0;
            levelBox.Maximum = isRange ? Int16.MaxValue : ench.MaxLevel;
            levelBox.Value = enchTag != null ? lvl : 0;

            listView.ItemSelectionChanged += listView_ItemSelectionChanged;
            idBox.ValueChanged += idBox_ValueChanged;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            levelBox.ValueChanged += levelBox_ValueChanged;
        }

        /// <summary>
        /// Clears selection and editors without touching the NBT. Handlers are detached so
        /// levelBox.Value = 0 does not call updateTag(0) and remove the enchantment.
        /// </summary>
        private void resetGui()
        {
            listView.ItemSelectionChanged -= listView_ItemSelectionChanged;
            idBox.ValueChanged -= idBox_ValueChanged;
            comboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged;
            levelBox.ValueChanged -= levelBox_ValueChanged;

            listView.SelectedItems.Clear();
            idBox.Value = 0;
            idBox.Text = "";
            comboBox.SelectedItem = null;
            levelBox.Enabled = false;
            levelBox.Value = 0;

            listView.ItemSelectionChanged += listView_ItemSelectionChanged;
            idBox.ValueChanged += idBox_ValueChanged;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            levelBox.ValueChanged += levelBox_ValueChanged;
        }

        /// <summary>
        /// Set the level of the enchantment and edit the underlying
        /// tag.
        /// </summary>
        /// <param name="lvl"></param>
        private void updateTag(short lvl)
        {
            // A nonzero lvl adds or updates the entry for the combo box's enchantment; 0 removes
            // it. Any missing "tag" compound and "ench" list are created first.
            listView.ItemSelectionChanged -= listView_ItemSelectionChanged;
            idBox.ValueChanged -= idBox_ValueChanged;
            comboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged;
            levelBox.ValueChanged -= levelBox_ValueChanged;

            // Sets the box as well, so the Delete key path shows 0.
            levelBox.Value = lvl;

            // This can be the placeholder from updateGui, which lets unknown ids be written in
            // unsafe mode.
            Enchantment ench = (Enchantment)comboBox.SelectedItem;

            //Add / modify tag
            if (lvl != 0) {
                if (!updateSlot.InventoryItem.Tag.ContainsKey("tag"))
                    updateSlot.InventoryItem.Tag["tag"] = new TagNodeCompound();

                TagNodeCompound slotTag = updateSlot.InventoryItem.Tag["tag"] as TagNodeCompound;
                if (!slotTag.ContainsKey("ench"))
                    slotTag["ench"] = new TagNodeList(TagType.TAG_COMPOUND);

                TagNodeCompound enchTag = null;
                TagNodeList enchList = slotTag["ench"] as TagNodeList;
                // Finds the first entry with this id, the same one updateMap keeps.
                foreach (TagNodeCompound tag in enchList) {
                    short id = (TagNodeShort)tag["id"];
                    if (id == ench.Id) {
                        enchTag = tag;
                        break;
                    }
                }

                // For a new entry, the compound, a selected list row and an updateMap entry are
                // created together. Selecting the row does not reach updateGui because handlers
                // are detached.
                if (enchTag == null) {
                    enchTag = new TagNodeCompound();
                    enchTag["id"] = new TagNodeShort(ench.Id);
                    enchTag["lvl"] = new TagNodeShort(lvl);
                    enchList.Add(enchTag);

                    //Update the gui
                    ListViewItem newItem = new ListViewItem(new String[] { ench.Name, levelBox.Value.ToString() });
                    newItem.Tag = ench.Id;
                    listView.Items.Add(newItem);
                    newItem.Selected = true;
                    updateMap.Add(ench.Id, Tuple.Create(enchTag, newItem));
                }
                else {
                    // Every row with this id gets the new level text, including rows for duplicate
                    // entries.
                    enchTag["lvl"] = new TagNodeShort(lvl);

                    //Update the gui
                    foreach (ListViewItem item in listView.Items) {
                        if ((short)item.Tag == ench.Id) {
                            item.SubItems[1].Text = levelBox.Value.ToString();
                        }
                    }
                }
            }
            //Remove from tag
            else {
                // Removes the first matching entry, its updateMap entry and the first row with the
                // same id; nothing changes if the id is not on the item.
                TagNodeCompound removeTag = null;

                if (updateSlot.InventoryItem.Tag.ContainsKey("tag")) {
                    TagNodeCompound slotTag = updateSlot.InventoryItem.Tag["tag"] as TagNodeCompound;
                    if (slotTag.ContainsKey("ench")) {
                        TagNodeList enchList = slotTag["ench"] as TagNodeList;
                        foreach (TagNodeCompound tag in enchList) {
                            short id = (TagNodeShort)tag["id"];
                            if (id == ench.Id) {
                                removeTag = tag;
                                break;
                            }
                        }

                        if (removeTag != null) {
                            enchList.Remove(removeTag);
                            updateMap.Remove(ench.Id);

                            //Update the gui
                            foreach (ListViewItem item in listView.Items) {
                                if ((short)item.Tag == ench.Id) {
                                    item.Remove();
                                    break;
                                }
                            }

                            //Clean up if unecessary nodes
                            if (enchList.Count == 0) {
                                slotTag.Remove("ench");
                                if (slotTag.Count == 0) {
                                    updateSlot.InventoryItem.Tag.Remove("tag");
                                }
                            }
                        }
                    }
                }
            }

            // Called after every level change, including a removal that found nothing.
            updateSlot.Update();

            listView.ItemSelectionChanged += listView_ItemSelectionChanged;
            idBox.ValueChanged += idBox_ValueChanged;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
            levelBox.ValueChanged += levelBox_ValueChanged;
        }

        /// <summary>
        /// Update the gui and underlying tag if the id is changed.
        /// </summary>
        private void idBox_ValueChanged(Object source, EventArgs e)
        {
            // idBox's range is -32768..32767, so the cast to short cannot overflow.
            updateGui((short)idBox.Value);
        }

        /// <summary>
        /// Updates the enchant Id combobox a different item is selected.
        /// If the name is not present then a new Enchantment instance is
        /// added to the combo box to stand-in for the non-located id.
        /// </summary>
        private void comboBox_SelectedIndexChanged(Object source, EventArgs e)
        {
            // SelectedItem is null after resetGui or Update clears it; that case is ignored.
            if (comboBox.SelectedItem != null)
                updateGui(((Enchantment)comboBox.SelectedItem).Id);
        }

        /// <summary>
        /// Updates the enchant Id and Level boxes when a new item is selected
        /// from the list view.
        /// </summary>
        private void listView_ItemSelectionChanged(Object source, ListViewItemSelectionChangedEventArgs e)
        {
            // With single selection, moving to another row raises a deselect (resetGui) and then a
            // select (updateGui) for the new row.
            if (e.IsSelected)
                updateGui((short)e.Item.Tag);
            else
                resetGui();
        }

        /// <summary>
        /// Updates the level of an enchantment and adds the new enchantment
        /// to the underlying tag.
        /// </summary>
        private void levelBox_ValueChanged(Object source, EventArgs e)
        {
            // Each level change is written straight to the NBT; reaching 0 removes the
            // enchantment.
            updateTag((short)levelBox.Value);
        }

        /// <summary>
        /// Handles the possible state changes triggered by modifying the
        /// unsafe check box. Which modifies what the gui will allow the user
        /// to edit.
        /// </summary>
        private void unsafeBox_CheckedChanged(Object source, EventArgs e)
        {
            if (updateSlot == null || updateSlot.InventoryItem == null)
                return;

            Enchantment ench = null;
            // The id comes from idBox, which resetGui sets to 0.
            if (Constants.enchantments.ContainsKey((short)idBox.Value))
                ench = Constants.enchantments[(short)idBox.Value];

            idBox.Enabled = unsafeBox.Checked;

            // If nothing known is selected and the level is 0, the editors are just reset, and the
            // combo box contents are left as they are.
            if (ench == null && levelBox.Value == 0) {
                resetGui();
                return;
            }

            comboBox.Enabled = updateSlot.InventoryItem.Enchantable || unsafeBox.Checked;
            // Allowed enchantments are added. Disallowed ones are removed unless they are the
            // current selection, so turning unsafe mode off keeps the enchantment being edited.
            foreach (KeyValuePair<int, Enchantment> enchantPair in Constants.enchantments) {
                Enchantment curEnch = enchantPair.Value;
                if (unsafeBox.Checked || curEnch.Items.Contains(updateSlot.InventoryItem.ID)) {
                    if (!comboBox.Items.Contains(curEnch))
                        comboBox.Items.Add(curEnch);
                }
                else {
                    if (comboBox.Items.Contains(curEnch) && comboBox.SelectedItem != curEnch)
                        comboBox.Items.Remove(curEnch);
                }
            }

            if (comboBox.SelectedItem == null)
                return;

            // Same rules as updateGui, but applied to the level now in the box rather than the
            // stored one.
            levelBox.Enabled = unsafeBox.Checked
                || ((ench != null)
                    && ench.Items.Contains(updateSlot.InventoryItem.ID)
                    && (levelBox.Value >= 0 && levelBox.Value <= ench.MaxLevel));

            // When the range narrows to 0..MaxLevel, the current value already lies inside it, so
            // no clamping change reaches updateTag.
            bool isRange = (unsafeBox.Checked || ench == null || levelBox.Value < 0 || levelBox.Value > ench.MaxLevel);
            levelBox.Minimum = isRange ? Int16.MinValue : 0;
            levelBox.Maximum = isRange ? Int16.MaxValue : ench.MaxLevel;
        }

        /// <summary>
        /// Allow user to press the "Del" key to remove the selected enchatment from
        /// the listview and underlying tag.
        /// </summary>
        private void listView_KeyDown(Object source, KeyEventArgs e)
        {
            // Delete acts only when an enchantment is chosen in the combo box. updateTag(0)
            // removes it, then resetGui clears the editors.
            if (e.KeyCode != Keys.Delete || updateSlot == null
                || updateSlot.InventoryItem == null || comboBox.SelectedItem == null)
                return;

            updateTag(0);
            resetGui();
        }

        /// <summary>
        /// Prevent the user from resizing the columns of the list view.
        /// </summary>
        private void listView_ColumnWidthChanging(Object source, ColumnWidthChangingEventArgs e)
        {
            // Restoring NewWidth as well as cancelling keeps each column at its designer width.
            e.Cancel = true;
            e.NewWidth = listView.Columns[e.ColumnIndex].Width;
        }

        protected override void Dispose(bool disposing)
        {
            // Frees designer components, then lets Form dispose the controls.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The list view uses single, full-row selection. The combo box is a
        /// drop-down list, so only its listed items can be picked. idBox's decimal bounds are 32767
        /// and, with the sign bit set, -32768.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(EnchantForm));
            this.listView = new System.Windows.Forms.ListView();
            this.nameColumn = new System.Windows.Forms.ColumnHeader();
            this.levelColumn = new System.Windows.Forms.ColumnHeader();
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.levelBox = new System.Windows.Forms.NumericUpDown();
            this.idBox = new System.Windows.Forms.NumericUpDown();
            this.unsafeBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.levelBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.idBox)).BeginInit();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumn,
            this.levelColumn});
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(6, 6);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(302, 138);
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.ColumnWidthChanging += new System.Windows.Forms.ColumnWidthChangingEventHandler(this.listView_ColumnWidthChanging);
            this.listView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView_ItemSelectionChanged);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            // 
            // nameColumn
            // 
            this.nameColumn.Text = "Name";
            this.nameColumn.Width = 235;
            // 
            // levelColumn
            // 
            this.levelColumn.Text = "Level";
            this.levelColumn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.levelColumn.Width = 46;
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Enabled = false;
            this.comboBox.FormattingEnabled = true;
            this.comboBox.Location = new System.Drawing.Point(72, 151);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(170, 21);
            this.comboBox.TabIndex = 2;
            this.comboBox.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);
            // 
            // levelBox
            // 
            this.levelBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.levelBox.Enabled = false;
            this.levelBox.Location = new System.Drawing.Point(246, 151);
            this.levelBox.Name = "levelBox";
            this.levelBox.Size = new System.Drawing.Size(62, 20);
            this.levelBox.TabIndex = 3;
            this.levelBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.levelBox.ValueChanged += new System.EventHandler(this.levelBox_ValueChanged);
            // 
            // idBox
            // 
            this.idBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.idBox.Enabled = false;
            this.idBox.Location = new System.Drawing.Point(6, 151);
            this.idBox.Maximum = new decimal(new int[] {
            32767,
            0,
            0,
            0});
            this.idBox.Minimum = new decimal(new int[] {
            32768,
            0,
            0,
            -2147483648});
            this.idBox.Name = "idBox";
            this.idBox.Size = new System.Drawing.Size(62, 20);
            this.idBox.TabIndex = 1;
            this.idBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.idBox.ValueChanged += new System.EventHandler(this.idBox_ValueChanged);
            // 
            // unsafeBox
            // 
            this.unsafeBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.unsafeBox.Location = new System.Drawing.Point(8, 176);
            this.unsafeBox.Name = "unsafeBox";
            this.unsafeBox.Size = new System.Drawing.Size(298, 18);
            this.unsafeBox.TabIndex = 4;
            this.unsafeBox.Text = "Unsafe Mode (Will allow you to edit anything)";
            this.unsafeBox.UseVisualStyleBackColor = true;
            this.unsafeBox.CheckedChanged += new System.EventHandler(this.unsafeBox_CheckedChanged);
            // 
            // EnchantForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 199);
            this.Controls.Add(this.unsafeBox);
            this.Controls.Add(this.idBox);
            this.Controls.Add(this.levelBox);
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.listView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnchantForm";
            this.ShowInTaskbar = false;
            this.Text = "Enchantment Editor";
            ((System.ComponentModel.ISupportInitialize)(this.levelBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.idBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
