/*
 * A Windows Forms user control that edits an ordered list of block replacement rules, one row per
 * rule, in a details-view list. Each row's Tag holds its BlockChange and UpdateListViewItem
 * renders the six columns from it, while BuildBlockChangeList reads the Tags back in row order, so
 * row order is rule order. Rows are added, edited in a BlockAssign dialog, removed, cleared,
 * reordered by drag-and-drop, loaded from or saved to a file once a settings check passes, or
 * reset from a built-in rule string chosen by ConvertType. Drag state is shared through dragItem,
 * set on mouse down and cleared on drop or mouse up, while the list view's LineBefore and
 * LineAfter properties mark the insert position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.forms;
using System.IO;


using MCCToolChest.model;
using MCCToolChest.utils;
using Game.Blocks;
namespace MCCToolChest.controls {
    public class ReplaceBlockConfig : UserControl {
        List<BlockChange> blockList;
        /// <summary>
        /// Picks the built-in rule set for Reset: FROM_PC loads the PC-to-pocket string, and any
        /// other value loads the pocket-to-PC string.
        /// </summary>
        ConvertType convertType;
        /// <summary>
        /// Row under the last mouse down, or null when the press was on empty space; MouseMove and
        /// DragOver do nothing while it is null, and a drop with it null reorders nothing.
        /// </summary>
        ListViewItem dragItem;
        IContainer components = null;
        MenuStrip menuStrip1;
        ToolStripMenuItem fileToolStripMenuItem;
        ToolStripMenuItem openToolStripMenuItem;
        ToolStripMenuItem saveAsToolStripMenuItem;
        ToolStripMenuItem addSelectedBlockToolStripMenuItem;
        ToolStripMenuItem allPCToPEToolStripMenuItem;
        /// <summary>
        /// The handlers set LineBefore and LineAfter to a row index or to -1 for no marker, then
        /// invalidate the control so it repaints.
        /// </summary>
        ListViewEx blockReplaceListView;
        ColumnHeader itemFromBlockIdColumnHeader;
        ColumnHeader fromDataValueColumnHeader;
        ColumnHeader fromLayersColumnHeader;
        ColumnHeader toBlockIdColumnHeader;
        ColumnHeader toDataValueColumnHeader;
        ColumnHeader toBlockLightColumnHeader;
        ContextMenuStrip blockContextMenuStrip;
        ToolStripMenuItem removeRowToolStripMenuItem;
        ToolStripMenuItem clearAllToolStripMenuItem;

        public List<BlockChange> BlockList {
            get {
                return blockList;
            }
        }
        public ConvertType ConvertType {
            get {
                return convertType;
            }
            set {
                convertType = value;
            }
        }
        public ReplaceBlockConfig() {
            InitializeComponent();
        }
        /// <summary>
        /// Shows or hides the menu item whose text is "Reset".
        /// </summary>
        public void SetReset(bool visible) {
            allPCToPEToolStripMenuItem.Visible = visible;
        }

        /// <summary>
        /// Replaces every row with one row per rule, in list order; a null list just leaves the
        /// view empty. Rows keep references to the given BlockChange objects, so later edits change
        /// those same objects.
        /// </summary>
        public void DisplayBlockChangeList(List<BlockChange> blockList) {
            blockReplaceListView.Items.Clear();
            if (blockList == null) {
                return;
            }

            for (int i = 0; i < blockList.Count; i++) {
                AddListViewItem(blockList[i]);
            }
        }
        /// <summary>
        /// Appends a row for a new default BlockChange, makes it the only selected row so EditBlock
        /// picks it, then opens the editor. If the dialog is cancelled, the row stays with its
        /// default values.
        /// </summary>
        void addSelectedBlockToolStripMenuItem_Click(object sender, EventArgs e) {
            BlockChange blockChange = new BlockChange();

            ListViewItem item = AddListViewItem(blockChange);

            DeselectAllItems();
            item.Selected = true;
            EditBlock();
        }
        /// <summary>
        /// New rows always go at the end of the list.
        /// </summary>
        private ListViewItem AddListViewItem(BlockChange blockChange) {
            ListViewItem item = new ListViewItem();

            UpdateListViewItem(blockChange, item);
            blockReplaceListView.Items.Add(item);

            return item;
        }
        /// <summary>
        /// Walks the selection from its last entry down, so clearing one entry never shifts the
        /// indices still to be visited.
        /// </summary>
        void DeselectAllItems() {
            if (blockReplaceListView.SelectedIndices.Count > 0) {
                for (int i = blockReplaceListView.SelectedIndices.Count - 1; i >= 0; i--) {
                    blockReplaceListView.Items[blockReplaceListView.SelectedIndices[i]].Selected = false;
                }
            }
        }
        /// <summary>
        /// Works for fresh and existing items alike: a new item has one subitem (its Text), so four
        /// to five blanks are padded to reach six, matching the six columns. A -1 anywhere in
        /// FromData or Layers shows "Any", e.g. data {3, -1} displays "Any", and ToData or
        /// ToBlockLight of -1 shows "Unchanged".
        /// </summary>
        void UpdateListViewItem(BlockChange blockChange, ListViewItem item) {
            for (int i = item.SubItems.Count; i < 6; i++) {
                item.SubItems.Add(string.Empty);
            }
            item.Text = BlockCatalog.GetBlocksById()[blockChange.FromBlock].IdName;
            item.SubItems[1].Text = blockChange.FromData.Contains(-1) ? "Any" : IntSringConverter.ConvertToString(blockChange.FromData.ToArray());
            item.SubItems[2].Text = blockChange.Layers.Contains(-1) ? "Any" : IntSringConverter.ConvertToString(blockChange.Layers.ToArray());
            item.SubItems[3].Text = BlockCatalog.GetBlocksById()[blockChange.ToBlock].IdName;
            item.SubItems[4].Text = blockChange.ToData == -1 ? "Unchanged" : blockChange.ToData.ToString();
            item.SubItems[5].Text = blockChange.ToBlockLight == -1 ? "Unchanged" : blockChange.ToBlockLight.ToString();

            // The Tag is what BuildBlockChangeList and EditBlock read back, so every rule row must
            // carry it.
            item.Tag = blockChange;
        }
        /// <summary>
        /// Collects the rules in current row order, skipping any row whose Tag is not a
        /// BlockChange; this is the order saved to file.
        /// </summary>
        public List<BlockChange> BuildBlockChangeList() {
            List<BlockChange> returnVal = new List<BlockChange>();

            for (int i = 0; i < blockReplaceListView.Items.Count; i++) {
                BlockChange bc = blockReplaceListView.Items[i].Tag as BlockChange;
                if (bc != null) {
                    returnVal.Add(bc);
                }
            }

            return returnVal;
        }
        /// <summary>
        /// Remove only makes sense with a selected row; Clear All stays visible either way.
        /// </summary>
        void blockContextMenuStrip_Opening(object sender, CancelEventArgs e) {
            if (blockReplaceListView.SelectedItems.Count == 0) {
                removeRowToolStripMenuItem.Visible = false;
                return;
            }

            removeRowToolStripMenuItem.Visible = true;
        }
        /// <summary>
        /// Removes just the first selected row, even when several are selected.
        /// </summary>
        void removeRowToolStripMenuItem_Click(object sender, EventArgs e) {
            if (blockReplaceListView.SelectedItems.Count == 0) {
                return;
            }
            blockReplaceListView.Items.Remove(blockReplaceListView.SelectedItems[0]);
        }
        void blockReplaceListView_MouseDoubleClick(object sender, MouseEventArgs e) {
            EditBlock();
        }
        /// <summary>
        /// The dialog receives the row's own BlockChange, and the row text is refreshed only when
        /// it closes with OK.
        /// </summary>
        void EditBlock() {
            if (blockReplaceListView.SelectedItems.Count == 0) {
                return;
            }
            ListViewItem item = blockReplaceListView.SelectedItems[0];
            BlockChange blockChange = item.Tag as BlockChange;
            if (blockChange != null) {
                BlockAssign frmBlockAssignment = new BlockAssign(blockChange);
                if (frmBlockAssignment.ShowDialog(this) == DialogResult.OK) {
                    UpdateListViewItem(blockChange, item);
                }
            }
        }

        void clearAllToolStripMenuItem_Click(object sender, EventArgs e) {
            blockReplaceListView.Items.Clear();
        }
        /// <summary>
        /// Replaces all current rows with the built-in set for the current ConvertType; unsaved
        /// rows are lost.
        /// </summary>
        void allPCToPEToolStripMenuItem_Click(object sender, EventArgs e) {
            List<BlockChange> blockChangeList;

            if (convertType == ConvertType.FROM_PC) {
                blockChangeList = Utils.ConvertBlockReplaceString(EnglishText.ALL_BLOCKS_PC_TO_POCKET);
            }
            else {
                blockChangeList = Utils.ConvertBlockReplaceString(EnglishText.ALL_BLOCKS_POCKET_TO_PC);
            }

            DisplayBlockChangeList(blockChangeList);
        }
        void blockReplaceListView_ItemDrag(object sender, ItemDragEventArgs e) {
            // The row is passed as drag data, but the drop handler ignores it and uses dragItem
            // instead.
            DoDragDrop(e.Item, DragDropEffects.Link);
        } 
        void blockReplaceListView_DragEnter(object sender, DragEventArgs e) {
            // Accepts any drag entering the list so that DragOver and DragDrop fire.
            e.Effect = DragDropEffects.Link;
        }
        void blockReplaceListView_DragDrop(object sender, DragEventArgs e) {
            // Retrieve the client coordinates of the drop location.
            Point clientPoint = blockReplaceListView.PointToClient(new Point(e.X, e.Y));

            // Retrieve the item that is at the drop location. If there
            // is no item at the drop location, exit the method.
            ListViewItem itemAtDropLoc =
                blockReplaceListView.GetItemAt(clientPoint.X, clientPoint.Y);
            if (itemAtDropLoc == null) {
                return;
            }

            // Retrieve the bounds of this item, so that we can determine
            // whether we are positioning above or below it.
            Rectangle itemBounds =
                itemAtDropLoc.GetBounds(ItemBoundsPortion.Entire);

            // Determine whether to insert the item above or below
            // the item it was dropped on.
            bool insertAbove;
            // Integer halving sets the split: a row with Top 40 and Height 17 gives 40 + 8 = 48,
            // so Y 47 inserts above and Y 48 below.
            if (clientPoint.Y < itemBounds.Top + (itemBounds.Height / 2)) {
                insertAbove = true;
            }
            else {
                insertAbove = false;
            }

            // Check that another item is not being dropped onto itself.
            if (dragItem != null && dragItem != itemAtDropLoc) {

                // Remove the item from its current position in the items collection,
                // and insert it in its new position.
                if (insertAbove) {
                    // The target's Index is read after the removal, so it already reflects the
                    // shift. Rows A, B, C with A dropped above C: removing A leaves B, C with C at
                    // 1, and inserting at 1 gives B, A, C.
                    blockReplaceListView.Items.Remove(dragItem);
                    blockReplaceListView.Items.Insert(itemAtDropLoc.Index, dragItem);
                }
                else {
                    blockReplaceListView.Items.Remove(dragItem);
                    // Dropping A on the lower half of C: after removal C is at 1, insert at 2
                    // gives B, C, A.
                    blockReplaceListView.Items.Insert(itemAtDropLoc.Index + 1, dragItem);
                }
            }

            // Set the reference to the drag-and-drop item to null, so that
            // we can tell that a drag-and-drop procedure is no longer taking
            // place.
            dragItem = null;
        }
        /// <summary>
        /// Mouse coordinates here are already client coordinates, so no conversion is done; probing
        /// at X 0 finds the row at that height whatever column the pointer is over.
        /// </summary>
        void blockReplaceListView_MouseMove(object sender, MouseEventArgs e) {
            // Verify that an item is currently being dragged.
            if (dragItem == null) {
                return;
            }

            // Change the mouse cursor to the 'drag' cursor.
            Cursor = Cursors.Hand;

            // Retrieve the bottom edge Y coordinate of the last item in
            // the ListView.
            int lastItemBottom =
                blockReplaceListView.Items[blockReplaceListView.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1;

            // Choose whether we are moving the cursor on the previous or
            // next item. This is necessary to avoid flickering of the 
            // ListView cursor on its boundaries.
            int cursorY = Math.Min(e.Y, lastItemBottom);

            // Retrieve the item that is being hovered over.
            ListViewItem hoveredItem = blockReplaceListView.GetItemAt(0, cursorY);
            if (hoveredItem == null) {
                return;
            }

            // Retrieve the bounds of this item, so that we can determine
            // whether we are hovering above or below it.
            Rectangle itemBounds =
                hoveredItem.GetBounds(ItemBoundsPortion.Entire);

            // Indicate where the dragged item will be dropped:
            // If we are hovering below the middle of a ListView row, 
            // indicate that the dragged item will be dropped below the selected item. Likewise, if 
            // we are hovering above the middle of a ListView row, indicate
            // that the dragged item will be dropped above the selected item.
            if (e.Y < itemBounds.Top + (itemBounds.Height / 2)) {
                // Exactly one of the two markers is set per move; the other is reset to -1 so only
                // one insert line shows.
                blockReplaceListView.LineBefore = hoveredItem.Index;
                blockReplaceListView.LineAfter = -1;
            }
            else {
                blockReplaceListView.LineBefore = -1;
                blockReplaceListView.LineAfter = hoveredItem.Index;
            }
            // Invalidate the ListView to force a redraw.
            blockReplaceListView.Invalidate();
        }
        /// <summary>
        /// Pressing on empty space clears dragItem, so a drag started there cannot reorder rows.
        /// </summary>
        void blockReplaceListView_MouseDown(object sender, MouseEventArgs e) {
            // Retrieve the item that is at the mouse down coordinates.
            dragItem = blockReplaceListView.GetItemAt(e.X, e.Y);
        }
        /// <summary>
        /// Ends any drag: clears both insert markers and the drag row and restores the cursor.
        /// </summary>
        void blockReplaceListView_MouseUp(object sender, MouseEventArgs e) {
            // Discard the drag-and-drop operation.
            blockReplaceListView.LineAfter = blockReplaceListView.LineBefore = -1;
            dragItem = null;
            // Restore the mouse cursor to its original style.
            Cursor = Cursors.Default;
        }
        /// <summary>
        /// Same marker logic as MouseMove, but drag event coordinates are screen-based, so the
        /// hovered row is found by converting them to client coordinates first.
        /// </summary>
        void blockReplaceListView_DragOver(object sender, DragEventArgs e) {
            if (dragItem == null) {
                return;
            }

            // Change the mouse cursor to the 'drag' cursor.
            Cursor = Cursors.Hand;

            // Retrieve the bottom edge Y coordinate of the last item in
            // the ListView.
            int lastItemBottom =
                blockReplaceListView.Items[blockReplaceListView.Items.Count - 1].GetBounds(ItemBoundsPortion.Entire).Bottom - 1;

            // Choose whether we are moving the cursor on the previous or
            // next item. This is necessary to avoid flickering of the 
            // ListView cursor on its boundaries.
            int cursorY = Math.Min(e.Y, lastItemBottom);

            // Retrieve the client coordinates of the drop location.
            Point clientPoint = blockReplaceListView.PointToClient(new Point(e.X, e.Y));

            // Retrieve the item that is being hovered over.
            ListViewItem hoveredItem =
                blockReplaceListView.GetItemAt(clientPoint.X, clientPoint.Y);
            if (hoveredItem == null) {
                return;
            }

            // Retrieve the bounds of this item, so that we can determine
            // whether we are hovering above or below it.
            Rectangle itemBounds =
                hoveredItem.GetBounds(ItemBoundsPortion.Entire);

            // Indicate where the dragged item will be dropped:
            // If we are hovering below the middle of a ListView row, 
            // indicate that the dragged item will be dropped below the selected item. Likewise, if 
            // we are hovering above the middle of a ListView row, indicate
            // that the dragged item will be dropped above the selected item.
            if (clientPoint.Y < itemBounds.Top + (itemBounds.Height / 2)) {
                blockReplaceListView.LineBefore = hoveredItem.Index;
                blockReplaceListView.LineAfter = -1;
            }
            else {
                blockReplaceListView.LineBefore = -1;
                blockReplaceListView.LineAfter = hoveredItem.Index;
            }

            // Invalidate the ListView to force a redraw.
            blockReplaceListView.Invalidate();
        }
        /// <summary>
        /// Needs the BRDPath setting to be non-blank; the chosen path is lowercased before its
        /// extension check, and a cancelled dialog or other extension loads nothing. The whole file
        /// is parsed and replaces all rows.
        /// </summary>
        void openToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!CheckToLocation()) {
                return;
            }

            string defaultPath = Utils.GetBlockReplaceDefFolder();
            string fileToLoad = FileUtils.OpenFile(EnglishText.FILE_EXT_BRD, EnglishText.BLOCK_REPLACE_DEF, defaultPath);
            if (!string.IsNullOrWhiteSpace(fileToLoad)) {
                if (fileToLoad.ToLower().EndsWith(EnglishText.FILE_EXT_BRD)) {
                    // The finally block disposes the reader even when parsing or display throws.
                    StreamReader streamReader = new StreamReader(fileToLoad);
                    try {
                        //process the file
                        string defFileText = streamReader.ReadToEnd();
                        List<BlockChange> blockChangeList =
                            Utils.ConvertBlockReplaceString(defFileText);

                        DisplayBlockChangeList(blockChangeList);

                    }
                    finally {
                        if (streamReader != null)
                            streamReader.Dispose();
                    }
                }
            }
        }
        /// <summary>
        /// Same settings check as Open; the rules are written in row order, overwriting any
        /// existing file (append is false), with a trailing newline from WriteLine.
        /// </summary>
        void saveAsToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!CheckToLocation()) {
                return;
            }

            string defaultPath = Utils.GetBlockReplaceDefFolder();
            string filePath = FileUtils.ShowSaveAsFileDialog(EnglishText.FILE_EXT_BRD, EnglishText.BLOCK_REPLACE_DEF,
                                               defaultPath, string.Empty);
            if (!string.IsNullOrWhiteSpace(filePath)) {
                if (filePath.ToLower().EndsWith(EnglishText.FILE_EXT_BRD)) {                    
                        List<BlockChange> blockList = BuildBlockChangeList();
                    string blockReplaceDefString = Utils.CreateBlockReplaceString(blockList);
                    using (StreamWriter streamWriter = new StreamWriter(filePath, false)) {
                       
                            streamWriter.WriteLine(blockReplaceDefString);
                       
                    }
                }
            }

        }
        /// <summary>
        /// Reads BRDPath from a new Settings instance; a null, empty or whitespace value shows a
        /// message and returns false, so Open and Save stop before any dialog.
        /// </summary>
        bool CheckToLocation() {
            Properties.Settings settings = new Properties.Settings(); 
            string defaultPath = settings.BRDPath;
            bool returnVal = false;
            if (string.IsNullOrWhiteSpace(defaultPath)) {
                MessageBox.Show(MiscText.MSG_SAVE_BRD_FILES_TO + Environment.NewLine + MiscText.MSG_UPDATE_IN_SETTINGS,
                    MiscText.DONT_DEFAULT);
            }
            else {
                returnVal = true;
            }

            return returnVal;
        }
        /// <summary>
        /// components owns the context menu, which was constructed with it, so disposing it
        /// releases that menu too.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The column order here matches subitem indexes 0 to 5 in UpdateListViewItem. AllowDrop
        /// must stay true for DragEnter and DragDrop to fire. The menu strip is added after the
        /// filled list view, so it docks to the top first and the list fills the rest.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();

            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.openToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsToolStripMenuItem = new ToolStripMenuItem();
            this.addSelectedBlockToolStripMenuItem = new ToolStripMenuItem();
            this.allPCToPEToolStripMenuItem = new ToolStripMenuItem();
            this.blockContextMenuStrip = new ContextMenuStrip(this.components);
            this.removeRowToolStripMenuItem = new ToolStripMenuItem();
            this.clearAllToolStripMenuItem = new ToolStripMenuItem();
            this.blockReplaceListView = new ListViewEx();
            this.itemFromBlockIdColumnHeader = new ColumnHeader();
            this.fromDataValueColumnHeader = new ColumnHeader();
            this.fromLayersColumnHeader = new ColumnHeader();
            this.toBlockIdColumnHeader = new ColumnHeader();
            this.toDataValueColumnHeader = new ColumnHeader();
            this.toBlockLightColumnHeader = new ColumnHeader();
            this.menuStrip1.SuspendLayout();
            this.blockContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.addSelectedBlockToolStripMenuItem,
            this.allPCToPEToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(813, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveAsToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new Size(103, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveAsToolStripMenuItem
            // 
            this.saveAsToolStripMenuItem.Name = "saveAsToolStripMenuItem";
            this.saveAsToolStripMenuItem.Size = new Size(103, 22);
            this.saveAsToolStripMenuItem.Text = "Save &As";
            this.saveAsToolStripMenuItem.Click += new EventHandler(this.saveAsToolStripMenuItem_Click);
            // 
            // addSelectedBlockToolStripMenuItem
            // 
            this.addSelectedBlockToolStripMenuItem.Name = "addSelectedBlockToolStripMenuItem";
            this.addSelectedBlockToolStripMenuItem.Size = new Size(41, 20);
            this.addSelectedBlockToolStripMenuItem.Text = "Add";
            this.addSelectedBlockToolStripMenuItem.Click += new EventHandler(this.addSelectedBlockToolStripMenuItem_Click);
            // 
            // allPCToPEToolStripMenuItem
            // 
            this.allPCToPEToolStripMenuItem.Name = "allPCToPEToolStripMenuItem";
            this.allPCToPEToolStripMenuItem.Size = new Size(47, 20);
            this.allPCToPEToolStripMenuItem.Text = "Reset";
            this.allPCToPEToolStripMenuItem.Click += new EventHandler(this.allPCToPEToolStripMenuItem_Click);
            // 
            // blockContextMenuStrip
            // 
            this.blockContextMenuStrip.Items.AddRange(new ToolStripItem[] {
            this.removeRowToolStripMenuItem,
            this.clearAllToolStripMenuItem});
            this.blockContextMenuStrip.Name = "blockContextMenuStrip";
            this.blockContextMenuStrip.Size = new Size(125, 48);
            this.blockContextMenuStrip.Opening += new CancelEventHandler(this.blockContextMenuStrip_Opening);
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
            // blockReplaceListView
            // 
            this.blockReplaceListView.AllowDrop = true;
            this.blockReplaceListView.Columns.AddRange(new ColumnHeader[] {
            this.itemFromBlockIdColumnHeader,
            this.fromDataValueColumnHeader,
            this.fromLayersColumnHeader,
            this.toBlockIdColumnHeader,
            this.toDataValueColumnHeader,
            this.toBlockLightColumnHeader});
            this.blockReplaceListView.ContextMenuStrip = this.blockContextMenuStrip;
            this.blockReplaceListView.Dock = DockStyle.Fill;
            this.blockReplaceListView.FullRowSelect = true;
            this.blockReplaceListView.LineAfter = -1;
            this.blockReplaceListView.LineBefore = -1;
            this.blockReplaceListView.Location = new Point(0, 24);
            this.blockReplaceListView.Name = "blockReplaceListView";
            this.blockReplaceListView.Size = new Size(813, 360);
            this.blockReplaceListView.TabIndex = 6;
            this.blockReplaceListView.UseCompatibleStateImageBehavior = false;
            this.blockReplaceListView.View = View.Details;
            this.blockReplaceListView.ItemDrag += new ItemDragEventHandler(this.blockReplaceListView_ItemDrag);
            this.blockReplaceListView.DragDrop += new DragEventHandler(this.blockReplaceListView_DragDrop);
            this.blockReplaceListView.DragEnter += new DragEventHandler(this.blockReplaceListView_DragEnter);
            this.blockReplaceListView.DragOver += new DragEventHandler(this.blockReplaceListView_DragOver);
            this.blockReplaceListView.MouseDoubleClick += new MouseEventHandler(this.blockReplaceListView_MouseDoubleClick);
            this.blockReplaceListView.MouseDown += new MouseEventHandler(this.blockReplaceListView_MouseDown);
            this.blockReplaceListView.MouseMove += new MouseEventHandler(this.blockReplaceListView_MouseMove);
            this.blockReplaceListView.MouseUp += new MouseEventHandler(this.blockReplaceListView_MouseUp);
            // 
            // itemFromBlockIdColumnHeader
            // 
            this.itemFromBlockIdColumnHeader.Text = "From Block";
            this.itemFromBlockIdColumnHeader.Width = 180;
            // 
            // fromDataValueColumnHeader
            // 
            this.fromDataValueColumnHeader.Text = "From Block Data";
            this.fromDataValueColumnHeader.Width = 100;
            // 
            // fromLayersColumnHeader
            // 
            this.fromLayersColumnHeader.Text = "Layers";
            this.fromLayersColumnHeader.Width = 100;
            // 
            // toBlockIdColumnHeader
            // 
            this.toBlockIdColumnHeader.Text = "To Block";
            this.toBlockIdColumnHeader.Width = 180;
            // 
            // toDataValueColumnHeader
            // 
            this.toDataValueColumnHeader.Text = "To Block Data";
            this.toDataValueColumnHeader.Width = 100;
            // 
            // toBlockLightColumnHeader
            // 
            this.toBlockLightColumnHeader.Text = "To Block Light";
            this.toBlockLightColumnHeader.Width = 120;
            // 
            // BlockReplace
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.blockReplaceListView);
            this.Controls.Add(this.menuStrip1);
            this.Name = "BlockReplace";
            this.Size = new Size(813, 384);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.blockContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
