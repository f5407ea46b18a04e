/*
 * Hosts a tree view that a NodeTreeController fills and edits, under a tool strip whose Add, Edit,
 * Rename and Delete buttons forward to the controller. After each of those calls, and on every
 * selection change, UpdateUI recomputes which buttons are enabled from the controller's Can flags
 * and from the first child of the first root node, then raises UIUpdated. The Blocks, Biomes and
 * Map buttons do no editing themselves; they only raise BlockEditor, BiomeEditor or MapEditor for
 * a listener.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using NBTExplorer.Controllers;
using NBTExplorer.Model;
using Substrate.Nbt;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The NBT tree editor pane: a tool strip over the tree that the controller fills with the open
    /// file or chunk. The chunk and map editors are offered when the first compound holds their data.
    /// </summary>
    public class NBTFrame : UserControl
    {
        private IContainer components;
        private NodeTreeController controller;

        public event EventHandler UIUpdated;
        public event EventHandler BlockEditor;
        public event EventHandler MapEditor;
        public event EventHandler BiomeEditor;

        public NBTFrame()
        {
            InitializeComponent();
            // The controller is given the tree view, so it can only be created after
            // InitializeComponent has built tvNBTEdit.
            controller = new NodeTreeController(tvNBTEdit);
            foreach (TagType type in Enum.GetValues(typeof(TagType)))
            {
                if (type != TagType.TAG_END)
                {
                    // Each drop-down item keeps its TagType in Tag, which OnAddItemClicked casts
                    // back to choose the kind of node to create.
                    addButton.DropDownItems.Add(type.ToString()).Tag = type;
                }
            }
        }

        public NodeTreeController Controller
        {
            get { return controller; }
        }

        /// <summary>
        /// Enables the buttons for the selection and what is open, then raises UIUpdated.
        /// </summary>
        public void UpdateUI()
        {
            addButton.Enabled = controller.CanCreateNode;
            editButton.Enabled = controller.CanEditSelection;
            renameButton.Enabled = controller.CanRenameSelection;
            deleteButton.Enabled = controller.CanDeleteSelection;

            TagCompoundDataNode first = null;
            // The check reaches two levels down, to the first child of the first root node; an
            // empty tree or a root without children leaves all three editor buttons disabled.
            if (tvNBTEdit.Nodes.Count > 0 && tvNBTEdit.Nodes[0].Nodes.Count > 0)
            {
                first = tvNBTEdit.Nodes[0].Nodes[0].Tag as TagCompoundDataNode;
            }
            TagNodeCompound compound = first == null ? null : (TagNodeCompound)first.Tag;
            // A compound holding "Blocks" and "Biomes" but no "colors" enables the Blocks and
            // Biomes buttons and leaves Map disabled.
            blocksButton.Enabled = compound != null && compound.ContainsKey("Blocks");
            biomesButton.Enabled = compound != null && compound.ContainsKey("Biomes");
            mapButton.Enabled = compound != null && compound.ContainsKey("colors");

            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list.
            EventHandler handler = UIUpdated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnNodeSelected(object sender, TreeViewEventArgs e)
        {
            UpdateUI();
        }

        private void OnNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // A double-click edits the selection exactly as the Edit button does, then refreshes
            // the buttons.
            controller.EditSelection();
            UpdateUI();
        }

        private void OnAddItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            controller.CreateNode((TagType)e.ClickedItem.Tag);
            UpdateUI();
        }

        private void OnEditClick(object sender, EventArgs e)
        {
            controller.EditSelection();
            UpdateUI();
        }

        private void OnRenameClick(object sender, EventArgs e)
        {
            controller.RenameSelection();
            UpdateUI();
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            controller.DeleteSelection();
            UpdateUI();
        }

        private void OnBlocksClick(object sender, EventArgs e)
        {
            // The listener receives this frame as sender and must read the open data through
            // Controller or the tree itself.
            if (BlockEditor != null) BlockEditor(this, e);
        }

        private void OnBiomesClick(object sender, EventArgs e)
        {
            if (BiomeEditor != null) BiomeEditor(this, e);
        }

        private void OnMapClick(object sender, EventArgs e)
        {
            if (MapEditor != null) MapEditor(this, e);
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
            toolStrip = new ToolStrip();
            addButton = new ToolStripDropDownButton();
            editButton = new ToolStripButton();
            renameButton = new ToolStripButton();
            deleteButton = new ToolStripButton();
            editorSeparator = new ToolStripSeparator();
            blocksButton = new ToolStripButton();
            biomesButton = new ToolStripButton();
            mapButton = new ToolStripButton();
            tvNBTEdit = new TreeView();
            toolStrip.SuspendLayout();
            SuspendLayout();
            // 
            // toolStrip
            // 
            toolStrip.GripStyle = ToolStripGripStyle.Hidden;
            toolStrip.Items.AddRange(new ToolStripItem[] { addButton, editButton, renameButton, deleteButton, editorSeparator, blocksButton, biomesButton, mapButton });
            toolStrip.Name = "toolStrip";
            toolStrip.TabIndex = 1;
            // 
            // addButton
            // 
            addButton.Name = "addButton";
            addButton.Text = "Add";
            addButton.DropDownItemClicked += new ToolStripItemClickedEventHandler(OnAddItemClicked);
            // 
            // editButton
            // 
            editButton.Name = "editButton";
            editButton.Text = "Edit";
            editButton.Click += new EventHandler(OnEditClick);
            // 
            // renameButton
            // 
            renameButton.Name = "renameButton";
            renameButton.Text = "Rename";
            renameButton.Click += new EventHandler(OnRenameClick);
            // 
            // deleteButton
            // 
            deleteButton.Name = "deleteButton";
            deleteButton.Text = "Delete";
            deleteButton.Click += new EventHandler(OnDeleteClick);
            // 
            // blocksButton
            // 
            blocksButton.Name = "blocksButton";
            blocksButton.Text = "Blocks";
            blocksButton.Click += new EventHandler(OnBlocksClick);
            // 
            // biomesButton
            // 
            biomesButton.Name = "biomesButton";
            biomesButton.Text = "Biomes";
            biomesButton.Click += new EventHandler(OnBiomesClick);
            // 
            // mapButton
            // 
            mapButton.Name = "mapButton";
            mapButton.Text = "Map";
            mapButton.Click += new EventHandler(OnMapClick);
            // 
            // tvNBTEdit
            // 
            tvNBTEdit.Dock = DockStyle.Fill;
            tvNBTEdit.HideSelection = false;
            tvNBTEdit.Name = "tvNBTEdit";
            tvNBTEdit.TabIndex = 0;
            tvNBTEdit.AfterSelect += new TreeViewEventHandler(OnNodeSelected);
            tvNBTEdit.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(OnNodeDoubleClick);
            // 
            // NBTFrame
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tvNBTEdit);
            Controls.Add(toolStrip);
            Name = "NBTFrame";
            Size = new System.Drawing.Size(236, 551);
            toolStrip.ResumeLayout(false);
            toolStrip.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        private ToolStrip toolStrip;
        private ToolStripDropDownButton addButton;
        private ToolStripButton editButton;
        private ToolStripButton renameButton;
        private ToolStripButton deleteButton;
        private ToolStripSeparator editorSeparator;
        private ToolStripButton blocksButton;
        private ToolStripButton biomesButton;
        private ToolStripButton mapButton;
        /// <summary>
        /// Unlike the other controls this field is internal, so code elsewhere in the assembly can
        /// reach the tree directly.
        /// </summary>
        internal TreeView tvNBTEdit;
    }
}
