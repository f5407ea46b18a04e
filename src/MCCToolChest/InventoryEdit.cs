/*
 * Hooks every slot of both inventory editors so the focused slot is tracked, then adds one entry
 * for each file in the players folder, reading each file as NBT for its display data. Choosing a
 * player reads its file again, keeps that tree and path, and loads its Inventory and EnderItems
 * lists into the two editors. An open enchantment window follows the focused slot. Save builds
 * both lists anew from the editors, puts them into the kept tree and writes it over the player's
 * file.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.model;
using Substrate.Nbt;

namespace MCCToolChest
{
    /// <summary>
    /// Edits the inventory and ender chest of the players of the open world. The list on the left
    /// holds one entry per file in the world's player folder; Save writes the chosen player back.
    /// </summary>
    public class InventoryEdit : Form
    {
        /// <summary>
        /// Both are set only by OnPlayerSelected, and Save stays disabled until that runs.
        /// </summary>
        private string playerPath;
        private NbtTree playerTree;
        /// <summary>
        /// Null before any slot has had focus and again after a player change.
        /// </summary>
        private InventorySlot activeSlot;
        /// <summary>
        /// Null while no enchantment window is open, so at most one is open at a time.
        /// </summary>
        private EnchantForm enchantForm;

        private IContainer components = null;
        private FlowLayoutPanel pnlPlayers;
        private TabControl tabInventories;
        private TabPage tabInventory;
        private TabPage tabEnder;
        private InventoryEditor ivInventory;
        private InventoryEditor ivEnder;
        private InventoryListUI inventoryList;
        private Panel pnlButtons;
        private Button btnEnchant;
        private Button btnSave;
        private Button btnClose;

        public InventoryEdit()
        {
            InitializeComponent();
            foreach (InventoryEditor editor in new InventoryEditor[] { ivInventory, ivEnder })
            {
                foreach (InventorySlot slot in editor.slots.Values)
                {
                    // Focus on any slot of either editor makes it the active slot.
                    slot.GotFocus += OnSlotFocused;
                }
            }
            LoadPlayers();
        }

        /// <summary>
        /// The player files sit in the players folder of the working copy, the folder whose files
        /// the main window shows as player data.
        /// </summary>
        private void LoadPlayers()
        {
            // The three parts are joined as they stand, with no separator added between them.
            string folder = Working.GetCurrentFolder() + Working.GetWorkFolder() + StringLookup.StringTable.Get(42164);
            if (!Directory.Exists(folder))
            {
                // Without the folder the list stays empty and Save stays disabled.
                return;
            }
            foreach (string path in Directory.GetFiles(folder))
            {
                PlayerDisplayData data = new PlayerDisplayData(path, ReadPlayer(path).Root);
                pnlPlayers.Controls.Add(new PlayerItemUI(data, new PlayerSelected(OnPlayerSelected), new PlayerDelete(OnPlayerViewData)));
            }
        }

        private static NbtTree ReadPlayer(string path)
        {
            using (FileStream stream = File.OpenRead(path))
            {
                return new NbtTree(stream);
            }
        }

        private void OnPlayerSelected(string path)
        {
            playerPath = path;
            // The file is read again here, and this copy is the tree that Save changes and writes.
            playerTree = ReadPlayer(path);
            TagNodeCompound player = playerTree.Root;
            // A missing list is replaced by an empty compound list, so the editor starts empty.
            ivInventory.LoadInventory((player["Inventory"] as TagNodeList) ?? new TagNodeList(TagType.TAG_COMPOUND), InventoryType.PlayerInventory);
            ivEnder.LoadInventory((player["EnderItems"] as TagNodeList) ?? new TagNodeList(TagType.TAG_COMPOUND), InventoryType.PlayerEnderInventory);
            // A slot of the previous player no longer applies, so the enchantment window is given
            // null.
            activeSlot = null;
            if (enchantForm != null)
            {
                enchantForm.Update(activeSlot);
            }
            Text = "Inventory Editor - " + Path.GetFileName(path);
            btnSave.Enabled = true;
        }

        /// <summary>
        /// "View Data" on a player that was right-clicked shows that player.
        /// </summary>
        private void OnPlayerViewData(PlayerItemUI playerUI, string path)
        {
            OnPlayerSelected(path);
        }

        private void OnSlotFocused(object sender, EventArgs e)
        {
            activeSlot = sender as InventorySlot;
            if (enchantForm != null)
            {
                enchantForm.Update(activeSlot);
            }
        }

        private void OnEnchantClick(object sender, EventArgs e)
        {
            if (enchantForm == null)
            {
                // A click while the window is open does nothing.
                enchantForm = new EnchantForm();
                // Clearing the field on close lets the next click open a new window.
                enchantForm.FormClosed += OnEnchantFormClosed;
                enchantForm.Update(activeSlot);
                enchantForm.Show(this);
            }
        }

        private void OnEnchantFormClosed(object sender, FormClosedEventArgs e)
        {
            enchantForm = null;
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            // Each list is built anew from its editor and replaces the tree's entry as a whole.
            TagNodeList inventory = new TagNodeList(TagType.TAG_COMPOUND);
            ivInventory.Save(inventory);
            playerTree.Root["Inventory"] = inventory;
            TagNodeList ender = new TagNodeList(TagType.TAG_COMPOUND);
            ivEnder.Save(ender);
            playerTree.Root["EnderItems"] = ender;
            // File.Create truncates the existing file before the tree is written into it.
            using (FileStream stream = File.Create(playerPath))
            {
                playerTree.WriteTo(stream);
            }
            // Setting DialogResult closes the form when it is shown as a dialog.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlPlayers = new FlowLayoutPanel();
            this.tabInventories = new TabControl();
            this.tabInventory = new TabPage();
            this.tabEnder = new TabPage();
            this.ivInventory = new InventoryEditor();
            this.ivEnder = new InventoryEditor();
            this.inventoryList = new InventoryListUI();
            this.pnlButtons = new Panel();
            this.btnEnchant = new Button();
            this.btnSave = new Button();
            this.btnClose = new Button();
            this.tabInventories.SuspendLayout();
            this.tabInventory.SuspendLayout();
            this.tabEnder.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPlayers
            // 
            this.pnlPlayers.AutoScroll = true;
            this.pnlPlayers.Dock = DockStyle.Left;
            this.pnlPlayers.FlowDirection = FlowDirection.TopDown;
            this.pnlPlayers.Location = new Point(0, 0);
            this.pnlPlayers.Name = "pnlPlayers";
            this.pnlPlayers.Size = new Size(345, 420);
            this.pnlPlayers.TabIndex = 0;
            this.pnlPlayers.WrapContents = false;
            // 
            // tabInventories
            // 
            this.tabInventories.Controls.Add(this.tabInventory);
            this.tabInventories.Controls.Add(this.tabEnder);
            this.tabInventories.Dock = DockStyle.Fill;
            this.tabInventories.Location = new Point(345, 0);
            this.tabInventories.Name = "tabInventories";
            this.tabInventories.SelectedIndex = 0;
            this.tabInventories.Size = new Size(485, 420);
            this.tabInventories.TabIndex = 1;
            // 
            // tabInventory
            // 
            this.tabInventory.Controls.Add(this.ivInventory);
            this.tabInventory.Name = "tabInventory";
            this.tabInventory.Text = "Inventory";
            this.tabInventory.UseVisualStyleBackColor = true;
            // 
            // tabEnder
            // 
            this.tabEnder.Controls.Add(this.ivEnder);
            this.tabEnder.Name = "tabEnder";
            this.tabEnder.Text = "Ender Chest";
            this.tabEnder.UseVisualStyleBackColor = true;
            // 
            // ivInventory
            // 
            this.ivInventory.Dock = DockStyle.Fill;
            this.ivInventory.InventoryType = InventoryType.PlayerInventory;
            this.ivInventory.Name = "ivInventory";
            this.ivInventory.TabIndex = 0;
            // 
            // ivEnder
            // 
            this.ivEnder.Dock = DockStyle.Fill;
            this.ivEnder.InventoryType = InventoryType.PlayerEnderInventory;
            this.ivEnder.Name = "ivEnder";
            this.ivEnder.TabIndex = 0;
            // 
            // inventoryList
            // 
            this.inventoryList.Dock = DockStyle.Right;
            this.inventoryList.Location = new Point(830, 0);
            this.inventoryList.Name = "inventoryList";
            this.inventoryList.Size = new Size(248, 420);
            this.inventoryList.TabIndex = 2;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.btnEnchant);
            this.pnlButtons.Controls.Add(this.btnSave);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = DockStyle.Bottom;
            this.pnlButtons.Location = new Point(0, 420);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(1078, 40);
            this.pnlButtons.TabIndex = 3;
            // 
            // btnEnchant
            // 
            this.btnEnchant.Location = new Point(12, 8);
            this.btnEnchant.Name = "btnEnchant";
            this.btnEnchant.Size = new Size(100, 23);
            this.btnEnchant.TabIndex = 0;
            this.btnEnchant.Text = "Enchantments";
            this.btnEnchant.UseVisualStyleBackColor = true;
            this.btnEnchant.Click += new EventHandler(this.OnEnchantClick);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnSave.Enabled = false;
            this.btnSave.Location = new Point(910, 8);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(75, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new EventHandler(this.OnSaveClick);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(991, 8);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // InventoryEdit
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(1078, 460);
            this.Controls.Add(this.tabInventories);
            this.Controls.Add(this.pnlPlayers);
            this.Controls.Add(this.inventoryList);
            this.Controls.Add(this.pnlButtons);
            this.MinimizeBox = false;
            this.Name = "InventoryEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Inventory Editor";
            this.tabInventories.ResumeLayout(false);
            this.tabInventory.ResumeLayout(false);
            this.tabEnder.ResumeLayout(false);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
