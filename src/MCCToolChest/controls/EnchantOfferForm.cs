/*
 * Edits the enchantment entries stored in an offer item's NBT compound. They live under its "tag"
 * compound in an "ench" list of compounds, each holding "id" and "lvl" shorts. Update fills a list
 * view with the entries already present and a combo with the enchantments that apply to the item.
 * Picking a list row, a combo entry or an id in the currentLevel box all lead to
 * selectEnchantment, which brings the three controls into line and sets the level box's range.
 * Changing the level box writes through setLevelControl, which adds, updates or (at level 0)
 * removes the NBT node and its row, then calls the EnchantmentChanged callback. Each method that
 * sets controls itself first detaches the four change handlers and reattaches them at the end, so
 * its own changes do not re-enter the handlers or write to the item.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using MCCToolChest.model;
using Substrate.Nbt;
using Substrate;
using MCCToolChest.events;
using System.Drawing;
using System.Xml.Serialization;
using System.Web.Script.Serialization;

namespace MCCToolChest.controls
{
    public class EnchantOfferForm : Form
    {
        /// <summary>
        /// Item whose Tag compound is read and edited; null until Update is called, which
        /// forceCheck_CheckedChanged and enchantments_KeyDown check before using it.
        /// </summary>
        OfferItem offerItem;
        /// <summary>
        /// Maps an enchantment id to its compound in the item's "ench" list and to the list view
        /// row showing it. Update rebuilds it and setLevelControl keeps it in step. An id appears
        /// at most once, because Update skips a repeated id with a warning.
        /// </summary>
        Dictionary<short, Tuple<TagNodeCompound, ListViewItem>> enchantments = new Dictionary<short, Tuple<TagNodeCompound, ListViewItem>>();
        /// <summary>
        /// Callback raised once at the end of every setLevelControl call, after the NBT has been
        /// changed.
        /// </summary>
        EnchantmentChanged eventChanged;
        /// <summary>
        /// Placeholder entry built for an id that Constants.enchantments does not know.
        /// selectEnchantment removes it from the combo before each new selection, so at most one
        /// placeholder is listed at a time.
        /// </summary>
        Enchantment currentEnchantment;

        private System.ComponentModel.IContainer components = null;
        private CheckBox forceCheck;
        /// <summary>
        /// Holds the id of the enchantment being shown, not a level: selectEnchantment writes the
        /// id here, and currentLevel_ValueChanged reads it back as an id.
        /// </summary>
        private NumericUpDown currentLevel;
        /// <summary>
        /// Level of the shown enchantment; its range and enabled state are recomputed on every
        /// selection.
        /// </summary>
        private NumericUpDown levelValue;
        private ComboBox enchantmentCombo;
        private ColumnHeader levelColumn;
        private ColumnHeader nameColumn;
        private ListView enchantmentList;

        public EnchantOfferForm(EnchantmentChanged enchantmentChanged)
        {
            InitializeComponent();
            this.eventChanged = enchantmentChanged;
            // Leaves the id box blank until an enchantment is selected, even though its Value is
            // 0.
            this.currentLevel.Text = "";
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Centers the dialog over its owner each time it is first shown.
            CenterToParent();
        }

        /* This method is responsible for updating the list of enchantments
         * Namely, it resets all controls and populates them from the item.
         */
        public void Update(OfferItem offerItem)
        {
            // Handlers are detached so that clearing and refilling the controls below does not
            // call selectEnchantment or setLevelControl, which would write to the item being
            // loaded.
            this.enchantmentList.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged -= new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged -= new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged -= new EventHandler(this.levelValue_ValueChanged);

            this.offerItem = offerItem;
            this.enchantmentList.Items.Clear();
            this.currentLevel.Text = "";
            this.enchantmentCombo.Items.Clear();
            this.levelValue.Enabled = false;
            this.levelValue.Value = 0;

            // The pickers are opened only for an item that can take enchantments, already has
            // some, or when force mode is on; in any other case both are disabled.
            if (offerItem != null && offerItem != null && (offerItem.Enchantable || offerItem.Enchanted || this.forceCheck.Checked))
            {
                // The id box is editable only in force mode. The combo is also enabled for an
                // enchantable item, where its entries are limited to ones matching the item.
                this.currentLevel.Enabled = this.forceCheck.Checked;
                this.enchantmentCombo.Enabled = offerItem.Enchantable || forceCheck.Checked;

                TagNodeCompound tag = offerItem.Tag;
                // The item's own id, read by ReadId from its compound, decides which enchantments
                // are offered. Force mode offers every known enchantment.
                short offerItemIdAsEnchantable = NbtEnchantments.EnchantmentIdReader.ReadId(tag);

                foreach (KeyValuePair<int, Enchantment> pair in Constants.enchantments)
                {
                    Enchantment enchantment = pair.Value;

                    if (this.forceCheck.Checked || enchantment.Items.Contains(offerItemIdAsEnchantable))
                    {
                        this.enchantmentCombo.Items.Add(enchantment);
                    }
                }

                // Adds the current item enchantments
                enchantments.Clear();
                // An item without a "tag" compound or without an "ench" list simply shows no rows.
                if (tag.ContainsKey("tag"))
                {
                    TagNodeCompound tag0 = tag["tag"] as TagNodeCompound;
                    if (tag0.ContainsKey("ench"))
                    {
                        TagNodeList enchList = tag0["ench"] as TagNodeList;
                        foreach (TagNodeCompound enchNode in enchList)
                        {
                            short id = NbtEnchantments.EnchantmentIdReader.ReadId(enchNode);
                            // A repeated id is reported and skipped, so only its first compound is
                            // shown and stored in the dictionary.
                            if (enchantments.ContainsKey(id))
                            {
                                MessageBox.Show("Entry for enchantment " + offerItem + " appears more than once.", "Could not add enchantment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                continue;
                            }
                            string enchName;
                            if (Constants.enchantments.ContainsKey(id))
                            {
                                enchName = Constants.enchantments[id].Name;
                            }
                            else
                            {
                                enchName = "Unknown enchantment id:" + id;
                            }
                            // The level is read through TagNodeShort's conversion to short and
                            // shown as text in the second column.
                            short heh = (short)(enchNode["lvl"] as TagNodeShort);
                            ListViewItem item = new ListViewItem(new string[] { enchName, heh.ToString() });
                            // The row keeps its id as a boxed short, which
                            // enchantmentSelectedChanged and setLevelControl cast back with
                            // (short).
                            item.Tag = id;
                            this.enchantmentList.Items.Add(item);
                            enchantments.Add(id, Tuple.Create(enchNode, item));
                        }
                    }
                }
            }
            else
            {
                this.currentLevel.Enabled = false;
                this.enchantmentCombo.Enabled = false;
            }

            // Handlers are reattached only after every control holds its final value.
            this.enchantmentList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged += new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged += new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged += new EventHandler(this.levelValue_ValueChanged);

        }

        /// <summary>
        /// Shows enchantment id in all controls: it selects its row if one exists, puts the id in
        /// the id box, selects or adds it in the combo, and loads its stored level (0 if none). It
        /// also sets the level box's range and whether it can be edited.
        /// </summary>
        void selectEnchantment(short id)
        {
            this.enchantmentList.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged -= new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged -= new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged -= new EventHandler(this.levelValue_ValueChanged);

            Enchantment enchantment = null;
            if (Constants.enchantments.ContainsKey(id))
            {
                enchantment = Constants.enchantments[id];
            }

            TagNodeCompound existing = null;
            if (enchantments.ContainsKey(id))
            {
                existing = enchantments[id].Item1;
            }

            // The old selection is cleared first, so an id without a row leaves no row selected.
            this.enchantmentList.SelectedItems.Clear();
            if (enchantments.ContainsKey(id))
            {
                enchantments[id].Item2.Selected = true;
            }

            // Value and Text are both set because restoreState and the constructor blank the Text
            // while Value stays unchanged.
            this.currentLevel.Value = id;
            this.currentLevel.Text = id.ToString();
            if (currentEnchantment != null)
            {
                enchantmentCombo.Items.Remove(currentEnchantment);
            }
            // An unknown id gets a placeholder entry; a known one missing from the combo (for
            // example, one that doesn't match the item) is added and selected; one already listed
            // is selected by its name.
            if (enchantment == null)
            {
                currentEnchantment = new Enchantment(id, "Unknown enchantment id:" + id, 0, new List<short>());
                enchantmentCombo.SelectedIndex = enchantmentCombo.Items.Add(currentEnchantment);
            }
            else if (!enchantmentCombo.Items.Contains(enchantment))
            {
                enchantmentCombo.SelectedIndex = enchantmentCombo.Items.Add(enchantment);
            }
            else
            {
                enchantmentCombo.Text = enchantment.Name;
            }

            short level = 0;
            if ((existing != null) && existing.ContainsKey("lvl"))
            {
                level = (short)(existing["lvl"] as TagNodeShort);
            }
            // Editing is allowed in force mode, or for a known enchantment that matches the item
            // and has no stored level or one within 0..MaxLevel. Example: a stored level of 7 on
            // an enchantment with MaxLevel 5 leaves the box disabled unless force is on.
            levelValue.Enabled = forceCheck.Checked ||
                                 ((enchantment != null) && enchantment.Items.Contains(offerItem.Id)
                                  && ((existing == null) || (level >= 0 && level <= enchantment.MaxLevel)));

            // The enchantment == null test short-circuits before MaxLevel is read. Any level
            // outside 0..MaxLevel widens the range, so an out-of-range stored value can still be
            // shown.
            bool disableMaxChecks = forceCheck.Checked || enchantment == null ||
                (((existing != null) && level < 0) || (level > enchantment.MaxLevel));

            // The range is set before Value because NumericUpDown rejects a Value outside
            // Minimum..Maximum. Example: with MaxLevel 5 and a stored level of 7, the range
            // becomes the full short range so that Value 7 fits.
            levelValue.Minimum = disableMaxChecks ? short.MinValue : 0;
            levelValue.Maximum = disableMaxChecks ? short.MaxValue : enchantment.MaxLevel;
            levelValue.Value = existing != null ? level : 0;

            this.enchantmentList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged += new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged += new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged += new EventHandler(this.levelValue_ValueChanged);
        }

        /// <summary>
        /// Returns the controls to their no-selection state: no row or combo entry selected, id box
        /// blank, level box disabled at 0. The item's NBT is left untouched.
        /// </summary>
        void restoreState()
        {
            this.enchantmentList.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged -= new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged -= new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged -= new EventHandler(this.levelValue_ValueChanged);

            this.enchantmentList.SelectedItems.Clear();
            this.currentLevel.Value = 0;
            this.currentLevel.Text = "";
            this.enchantmentCombo.SelectedItem = null;
            this.levelValue.Enabled = false;
            this.levelValue.Value = 0;

            this.enchantmentList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged += new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged += new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged += new EventHandler(this.levelValue_ValueChanged);
        }

        /// <summary>
        /// Writes newLevel for the enchantment selected in the combo into the item's NBT and the
        /// list view, then raises the callback. It needs offerItem to be set and a combo selection
        /// to exist. Level 0 means removing the entry.
        /// </summary>
        void setLevelControl(short newLevel)
        {
            this.enchantmentList.ItemSelectionChanged -= new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged -= new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged -= new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged -= new EventHandler(this.levelValue_ValueChanged);

            // Keeps the level box in step when called from the Delete key with 0. When called from
            // the level box's own handler, the value is already this.
            this.levelValue.Value = newLevel;

            Enchantment selectedEnchantment = (Enchantment)enchantmentCombo.SelectedItem;

            if (newLevel != 0) // Set
            {
                // Check if we need to add a whole sub-structure
                if (!offerItem.Tag.ContainsKey("tag"))
                {
                    // Missing "tag" and "ench" containers are created on the first enchantment
                    // added, so writing works on a bare item.
                    offerItem.Tag["tag"] = new Substrate.Nbt.TagNodeCompound();
                }
                TagNodeCompound tag0 = offerItem.Tag["tag"] as TagNodeCompound;
                if (!tag0.ContainsKey("ench"))
                {
                    tag0["ench"] = new TagNodeList(TagType.TAG_COMPOUND);
                }
                TagNodeCompound targetedNode = null;
                // Check if there's any node that represents the selected enchantment
                TagNodeList list = tag0["ench"] as TagNodeList;
                // Entries are matched on their "id" short read directly, and the first match wins.
                foreach (TagNodeCompound node in list)
                {
                    TagNodeShort idNode = node["id"] as TagNodeShort;
                    short id = idNode;
                    if (id == selectedEnchantment.Id)
                    {
                        targetedNode = node;
                        break;
                    }
                }

                // If no existing node was found, create a new one and add it to the list
                if (targetedNode == null)
                {
                    // Example: adding level 3 for an id with no entry appends a compound {id,
                    // lvl:3} to "ench", adds and selects a row showing 3, and registers both in
                    // the dictionary.
                    targetedNode = new TagNodeCompound();
                    targetedNode["id"] = new TagNodeShort(selectedEnchantment.Id);
                    targetedNode["lvl"] = new TagNodeShort(newLevel);
                    list.Add(targetedNode);
                    ListViewItem item = new ListViewItem(new string[] { selectedEnchantment.Name, levelValue.Value.ToString() });
                    item.Tag = selectedEnchantment.Id;
                    this.enchantmentList.Items.Add(item);
                    // Selecting the row here does not call selectEnchantment, because the handlers
                    // are still detached.
                    item.Selected = true;
                    enchantments.Add(selectedEnchantment.Id, Tuple.Create(targetedNode, item));
                }
                // In case we do have a pre-existing node, update its value
                else
                {
                    // The dictionary needs no update, since its tuple already refers to this same
                    // compound, whose "lvl" changes in place.
                    targetedNode["lvl"] = new TagNodeShort(newLevel);
                    // Find the matching listviewitem and update its value
                    foreach (ListViewItem node in enchantmentList.Items)
                    {
                        if ((short)node.Tag == selectedEnchantment.Id)
                        {
                            node.SubItems[1].Text = levelValue.Value.ToString();
                        }
                    }
                }
            }
            else // Unset
            {
                TagNodeCompound nodeToRemove = null;

                // If no matching entry exists, nothing is changed, but the callback below still
                // fires.
                if (offerItem.Tag.ContainsKey("tag"))
                {
                    TagNodeCompound tag0 = offerItem.Tag["tag"] as TagNodeCompound;

                    if (tag0.ContainsKey("ench"))
                    {
                        TagNodeList list = tag0["ench"] as TagNodeList;
                        foreach (TagNodeCompound node in list)
                        {
                            TagNodeShort idNode = node["id"] as TagNodeShort;
                            short id = idNode;
                            if (id == selectedEnchantment.Id)
                            {
                                nodeToRemove = node;
                                break;
                            }
                        }

                        // Sanity
                        if (nodeToRemove != null)
                        {
                            list.Remove(nodeToRemove);
                            enchantments.Remove(selectedEnchantment.Id);
                            // Find the matching listviewitem and remove it
                            foreach (ListViewItem node in enchantmentList.Items)
                            {
                                if ((short)node.Tag == selectedEnchantment.Id)
                                {
                                    node.Remove();
                                    break;
                                }
                            }

                            // Empty containers are pruned: an empty "ench" list is removed, and
                            // then "tag" too if nothing else is left in it.
                            if (list.Count == 0)
                            {
                                tag0.Remove("ench");
                                if (tag0.Count == 0)
                                {
                                    offerItem.Tag.Remove("tag");
                                }
                            }
                        }
                    }
                }
            }

            // Raised after both the set and the unset paths, before the handlers are reattached.
            eventChanged();

            this.enchantmentList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.currentLevel.ValueChanged += new EventHandler(this.currentLevel_ValueChanged);
            this.enchantmentCombo.SelectedIndexChanged += new EventHandler(this.enchantmentComboSelectedChanged);
            this.levelValue.ValueChanged += new EventHandler(this.levelValue_ValueChanged);
        }

        void currentLevel_ValueChanged(object sender, EventArgs e)
        {
            // The cast to short always fits, because InitializeComponent limits this box to
            // -32768..32767.
            selectEnchantment((short)currentLevel.Value);
        }

        void enchantmentComboSelectedChanged(object sender, EventArgs e)
        {
            // A null selection, as after the combo is cleared, selects nothing.
            if (this.enchantmentCombo.SelectedItem != null)
            {
                Enchantment enchantment = (Enchantment)this.enchantmentCombo.SelectedItem;
                selectEnchantment((short)enchantment.Id);
            }
        }

        void enchantmentSelectedChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Selecting a row loads its enchantment by the id stored in the row's Tag, and
            // deselecting one clears the controls.
            if (e.IsSelected)
            {
                selectEnchantment((short)e.Item.Tag);
            }
            else
            {
                restoreState();
            }
        }

        void levelValue_ValueChanged(object sender, EventArgs e)
        {
            // Every user change of the level, including to 0, is written to the item at once.
            setLevelControl((short)levelValue.Value);
        }

        /// <summary>
        /// Reapplies the force setting to the current selection. It unlocks the id box, reconciles
        /// the combo's entries, and recomputes the level box's range and enabled state.
        /// </summary>
        void forceCheck_CheckedChanged(object sender, EventArgs e)
        {
            if (offerItem == null)
                return;

            Enchantment enchantment = null;
            // The enchantment is looked up from the id shown in the id box, not from the combo
            // selection.
            if (Constants.enchantments.ContainsKey((short)this.currentLevel.Value))
            {
                enchantment = Constants.enchantments[(short)this.currentLevel.Value];
            }

            currentLevel.Enabled = forceCheck.Checked;
            // With an unknown id and no level set, the selection is dropped instead of being kept.
            if (enchantment == null && levelValue.Value == new decimal(0))
            {
                restoreState();
                return;
            }
            enchantmentCombo.Enabled = offerItem.Enchantable || forceCheck.Checked;

            foreach (KeyValuePair<int, Enchantment> pair in Constants.enchantments)
            {
                Enchantment enchantmentValue = pair.Value;

                // In force mode every enchantment is listed. Otherwise entries that don't match
                // the item are removed, except the selected one, so the current selection stays in
                // place.
                if (forceCheck.Checked || enchantmentValue.Items.Contains(offerItem.Id))
                {
                    if (!enchantmentCombo.Items.Contains(enchantmentValue))
                    {
                        enchantmentCombo.Items.Add(enchantmentValue);
                    }
                }
                else if (enchantmentCombo.Items.Contains(enchantmentValue) && (enchantmentCombo.SelectedItem != enchantmentValue))
                {
                    enchantmentCombo.Items.Remove(enchantmentValue);
                }
            }

            // Without a selection the level box keeps its state, because there is no enchantment
            // to judge it against.
            if (enchantmentCombo.SelectedItem == null)
            {
                return;
            }

            // The same rule as in selectEnchantment is used, but it is judged on the level now in
            // the box rather than on the stored "lvl".
            levelValue.Enabled = forceCheck.Checked ||
                                 ((enchantment != null) && enchantment.Items.Contains(offerItem.Id)
                                  && ((levelValue.Value >= 0) && (levelValue.Value <= enchantment.MaxLevel)));

            bool disableMaxChecks = forceCheck.Checked || enchantment == null ||
                (((levelValue.Value < 0) || levelValue.Value > enchantment.MaxLevel));

            // The range is widened whenever the current value lies outside 0..MaxLevel, so it
            // always contains that value.
            levelValue.Minimum = disableMaxChecks ? short.MinValue : 0;
            levelValue.Maximum = disableMaxChecks ? short.MaxValue : enchantment.MaxLevel;
        }

        /// <summary>
        /// Delete removes the selected enchantment: writing level 0 drops its NBT entry and row,
        /// then restoreState clears the controls.
        /// </summary>
        void enchantments_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Delete)
                return;

            if (offerItem == null || enchantmentCombo.SelectedItem == null)
                return;

            setLevelControl(0);
            restoreState();
        }

        /// <summary>
        /// Column resizing is cancelled and the old width kept, so the list view's columns stay
        /// fixed.
        /// </summary>
        void enchantments_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            e.Cancel = true;
            e.NewWidth = this.enchantmentList.Columns[e.ColumnIndex].Width;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container when there is one, then the form itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their handlers. Control names and captions come from
        /// StringResources lookups by number. The id box is given the full short range, while the
        /// level box starts disabled with its default range until selectEnchantment sets one.
        /// </summary>
        private void InitializeComponent()
        {
            this.enchantmentList = new ListView();
            this.nameColumn = new ColumnHeader();
            this.levelColumn = new ColumnHeader();
            this.enchantmentCombo = new ComboBox();
            this.levelValue = new NumericUpDown();
            this.currentLevel = new NumericUpDown();
            this.forceCheck = new CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.levelValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // enchantmentList
            // 
            this.enchantmentList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.enchantmentList.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.levelColumn });
            this.enchantmentList.FullRowSelect = true;
            this.enchantmentList.GridLines = true;
            this.enchantmentList.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.enchantmentList.HideSelection = false;
            this.enchantmentList.Location = new Point(6, 6);
            this.enchantmentList.MultiSelect = false;
            this.enchantmentList.Name = StringResources.StringLookup.GetString(12710);
            this.enchantmentList.Size = new Size(302, 138);
            this.enchantmentList.TabIndex = 0;
            this.enchantmentList.UseCompatibleStateImageBehavior = false;
            this.enchantmentList.View = View.Details;
            this.enchantmentList.ColumnWidthChanging += new ColumnWidthChangingEventHandler(this.enchantments_ColumnWidthChanging);
            this.enchantmentList.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this.enchantmentSelectedChanged);
            this.enchantmentList.KeyDown += new KeyEventHandler(this.enchantments_KeyDown);
            // 
            // nameColumn
            // 
            this.nameColumn.Text = StringResources.StringLookup.GetString(8782);
            this.nameColumn.Width = 235;
            // 
            // levelColumn
            // 
            this.levelColumn.Text = StringResources.StringLookup.GetString(12744);
            this.levelColumn.TextAlign = HorizontalAlignment.Center;
            this.levelColumn.Width = 46;
            // 
            // enchantmentCombo
            // 
            this.enchantmentCombo.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.enchantmentCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.enchantmentCombo.Enabled = false;
            this.enchantmentCombo.FormattingEnabled = true;
            this.enchantmentCombo.Location = new Point(72, 151);
            this.enchantmentCombo.Name = StringResources.StringLookup.GetString(12758);
            this.enchantmentCombo.Size = new Size(170, 21);
            this.enchantmentCombo.TabIndex = 2;
            this.enchantmentCombo.SelectedIndexChanged += new EventHandler(this.enchantmentComboSelectedChanged);
            // 
            // levelValue
            // 
            this.levelValue.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.levelValue.Enabled = false;
            this.levelValue.Location = new Point(246, 151);
            this.levelValue.Name = StringResources.StringLookup.GetString(12776);
            this.levelValue.Size = new Size(62, 20);
            this.levelValue.TabIndex = 3;
            this.levelValue.TextAlign = HorizontalAlignment.Right;
            this.levelValue.ValueChanged += new EventHandler(this.levelValue_ValueChanged);
            // 
            // currentLevel
            // 
            this.currentLevel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.currentLevel.Enabled = false;
            this.currentLevel.Location = new Point(6, 151);
            this.currentLevel.Maximum = new decimal(new int[] { 32767, 0, 0, 0 });
            this.currentLevel.Minimum = new decimal(new int[] { 32768, 0, 0, int.MinValue });
            this.currentLevel.Name = StringResources.StringLookup.GetString(12798);
            this.currentLevel.Size = new Size(62, 20);
            this.currentLevel.TabIndex = 1;
            this.currentLevel.TextAlign = HorizontalAlignment.Right;
            this.currentLevel.ValueChanged += new EventHandler(this.currentLevel_ValueChanged);
            // 
            // forceCheck
            // 
            this.forceCheck.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.forceCheck.Location = new Point(8, 176);
            this.forceCheck.Name = StringResources.StringLookup.GetString(12814);
            this.forceCheck.Size = new Size(298, 18);
            this.forceCheck.TabIndex = 4;
            this.forceCheck.Text = StringResources.StringLookup.GetString(12834);
            this.forceCheck.UseVisualStyleBackColor = true;
            this.forceCheck.CheckedChanged += new EventHandler(this.forceCheck_CheckedChanged);
            // 
            // EnchantOfferForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(314, 199);
            this.Controls.Add(this.forceCheck);
            this.Controls.Add(this.currentLevel);
            this.Controls.Add(this.levelValue);
            this.Controls.Add(this.enchantmentCombo);
            this.Controls.Add(this.enchantmentList);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringResources.StringLookup.GetString(12912);
            this.ShowInTaskbar = false;
            this.Text = StringResources.StringLookup.GetString(12938);
            ((System.ComponentModel.ISupportInitialize)(this.levelValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currentLevel)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
