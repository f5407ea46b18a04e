/*
 * Shows a game rules file in a Windows form so it can be edited. GRFUtils loads the bytes and
 * GRFParser splits them into rule definitions, a tree of rule items and message lists per
 * language. Each tree node's Tag holds the model object it shows. Every edit changes that model
 * object in place and then updates only the affected nodes: dialogs on double-click or Enter,
 * clipboard copy and paste, Delete, Insert for messages, and dragging from the rule list into the
 * rule tree. Save serializes the same objects back through GrfSerializer and GRFUtils.UpdateGRF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.MCSBCode.GRFSupport;
using MCCToolChest.utils;
using MCCToolChest.Properties;
using GrfExport;

namespace MCCToolChest.forms {
    public class GRFEditor : Form {
        /// <summary>
        /// Folder handed to GRFUtils both when loading and when saving, so the file is written back
        /// to where it was read from.
        /// </summary>
        private string workingFolder;
        /// <summary>
        /// Becomes true only after a save has returned without an exception; editing alone never
        /// sets it.
        /// </summary>
        private bool grfChanged = false;
        /// <summary>
        /// Rules keyed by each rule's own Id, built by ProduceRuleMapping; every name lookup in
        /// this form indexes it and throws KeyNotFoundException for an Id it lacks.
        /// </summary>
        private Dictionary<int, GRFRule> rules;
        /// <summary>
        /// The parser's rule dictionary as received, passed unchanged to the serializer on save.
        /// </summary>
        private Dictionary<int, GRFRule> allrules;
        /// <summary>
        /// Top-level rule items from the parser; paste, drop and delete change their nested Rules
        /// lists, and save writes whatever these lists then hold.
        /// </summary>
        private List<GRFRuleItem> ruleItems;
        /// <summary>
        /// One entry per language; message paste, create and delete add to or remove from these
        /// lists directly.
        /// </summary>
        private List<LanguageMessages> messages;

        private IContainer components;
        private SplitContainer splitContainer;
        private TreeView treeViewGRFRules;
        private ListView listViewAllGRFRules;
        private ColumnHeader columnHeaderId;
        private ColumnHeader columnHeaderName;
        private Button buttonSaveGRF;
        private TabControl tabControl;
        private TabPage tabPageMessages;
        private TabPage tabPageRules;
        private TreeView treeViewMessages;
        private ImageList imageListRules;
        private Button buttonHelp;

        /// <summary>
        /// InitializeComponent must run first because LoadDlg fills the tree and list controls it
        /// creates.
        /// </summary>
        public GRFEditor(string workingFolder) {
            // Required for Windows Form Designer support
            InitializeComponent();
            this.workingFolder = workingFolder;
            // Any exception from loading or parsing is shown as a message box and not rethrown, so
            // the constructor returns with whatever was filled before the failure.
            try {
                LoadDlg();
            } catch (Exception exp) {
                MessageBox.Show("Could not extract information from Gameplay.grf! Gameplay.grf was probably compiled in a old grfc version. Use a complete rebuild of Gameplay.grf.", "error loading Gameplay.grf");
            }
        }

        public bool GrfChanged {
            get { return grfChanged; }
            set { grfChanged = value; }
        }

        /// <summary>
        /// The mapping must exist before the rule tree is built, because
        /// ProduceRuleRuleItemTreeViewItems looks up every item's name in rules.
        /// </summary>
        private void LoadDlg() {
            // The raw bytes are parsed once; the three collections taken from the parser are the
            // objects the rest of the form edits.
            byte[] buf = GRFUtils.LoadGRF(workingFolder);
            GRFParser grfParser = new GRFParser();

            grfParser.Parse(buf);
            allrules = grfParser.Rules;
            ruleItems = grfParser.RuleItems;
            messages = grfParser.Messages;

            loadAllRules(grfParser.Rules);
            ProduceRuleMapping(grfParser.Rules);

            // BeginUpdate and EndUpdate hold off redrawing while a whole tree is rebuilt from
            // scratch.
            treeViewGRFRules.BeginUpdate();
            treeViewGRFRules.Nodes.Clear();
            ProduceRuleRuleItemTreeViewItems(grfParser.RuleItems, null);
            treeViewGRFRules.EndUpdate();

            treeViewMessages.BeginUpdate();
            treeViewMessages.Nodes.Clear();
            produceMessagesTreeViewItems(grfParser.Messages);
            treeViewMessages.EndUpdate();
        }

        /// <summary>
        /// Serializes the in-memory rules, items and messages and overwrites the file; the success
        /// box and the GrfChanged flag are reached only if both calls complete.
        /// </summary>
        private void WriteGrfFileClick(object sender, EventArgs e) {
            try {
                GrfSerializer grfwriter = new GrfSerializer();
                byte[] result = grfwriter.Serialize(allrules, ruleItems, messages, workingFolder);
                GRFUtils.UpdateGRF(workingFolder, result);
                MessageBox.Show("grf file updated", "Mission Item Editor");
                grfChanged = true;
            } catch (Exception e2) {
                MessageBox.Show("Could not update Gameplay.grf! Check that Gameplay.grf is not locked by another process.", "error loading Gameplay.grf");
            }
        }

        /**
         * produce a message tree view item for each language
         */

        private void produceMessagesTreeViewItems(List<LanguageMessages> languages) {
            // Each language becomes a root node tagged with its LanguageMessages, and each message
            // a child tagged with its MessageItem, shown as "id <=> text"; handlers tell the two
            // node kinds apart by these Tag types.
            foreach (LanguageMessages language in languages) {
                List<MessageItem> list = language.Messages;
                TreeNode node = new TreeNode("msg " + language.Language);
                node.Tag = language;
                foreach (MessageItem list0 in list) {
                    TreeNode sub = node.Nodes.Add(list0.MessageId + " <=> " + list0.Message);
                    sub.Tag = list0;
                }
                treeViewMessages.Nodes.Add(node);
            }
        }

        /**
         * create a rule mapping for faster access
         */

        private void ProduceRuleMapping(Dictionary<int, GRFRule> rules) {
            // Keys come from rule.Id, not from the source dictionary's keys; two rules with the
            // same Id would make Add throw ArgumentException.
            this.rules = new Dictionary<int, GRFRule>();
            foreach (GRFRule rule in rules.Values) {
                this.rules.Add(rule.Id, rule);
            }
        }

        /**
         * create a list of all available rules
         */

        private void loadAllRules(Dictionary<int, GRFRule> rules) {
            foreach (GRFRule rule in rules.Values) {
                // A rule with a null or whitespace name gets no list entry, so it cannot be
                // dragged in, though it still stays in the rules mapping.
                if (String.IsNullOrWhiteSpace(rule.Name)) { continue; }	// ignore rules with empty name
                ListViewItem item = new ListViewItem();
                // "D4" pads the Id to four digits, so Id 7 shows as "0007".
                item.Text = rule.Id.ToString("D4");
                item.SubItems.Add(rule.Name);
                item.Tag = rule;

                // Index 0 and 1 match the image list keys set in InitializeComponent,
                // container.png and rule.png.
                if (GRFParser.containerNodes.Contains(rule.Name)) {
                    item.ImageIndex = 0;
                } else {
                    item.ImageIndex = 1;
                }
                listViewAllGRFRules.Items.Add(item);
            }
        }

        /**
         * creates a list view item for each rule and rule item
         */

        private void ProduceRuleRuleItemTreeViewItems(List<GRFRuleItem> datas, TreeNode parent, int preferedIndex = -1) {
            // Builds one node per item and recurses into each item's Rules. A non-negative
            // preferedIndex places every node of this call at that index under parent; the
            // recursive call uses the default -1, so children are always appended in list order.
            foreach (GRFRuleItem data in datas) {
                TreeNode sub = null;
                string name = rules[data.Id].Name;
                string value = data.Value;
                string txt = "";

                // A container with a blank value shows its name alone; anything else shows "name
                // <=> value", e.g. a rule named Speed with value 3 shows "Speed <=> 3". A null
                // value therefore displays as "name <=> ".
                if (GRFParser.containerNodes.Contains(name) && String.IsNullOrWhiteSpace(value)) {
                    txt = name;
                } else {
                    txt = name + " <=> " + value;
                }

                if (parent != null) {
                    if (preferedIndex < 0) {
                        sub = parent.Nodes.Add(txt);
                    } else {
                        sub = parent.Nodes.Insert(preferedIndex, txt);
                    }
                } else {
                    // With no parent the node becomes a root of the rule tree, as on the first
                    // call from LoadDlg.
                    sub = treeViewGRFRules.Nodes.Add(txt);
                }
                sub.Tag = data;

                // Children are built before the image is set and the node expanded, so the whole
                // loaded tree starts fully expanded.
                if (data.Rules != null) {
                    ProduceRuleRuleItemTreeViewItems(data.Rules, sub);
                }
                if (GRFParser.containerNodes.Contains(name)) {
                    sub.ImageIndex = 0;
                } else {
                    sub.ImageIndex = 1;
                }
                sub.Expand();
            }
        }

        /**
         * EVENTS
         */

        private void EditGRF_Load(object sender, EventArgs e) {
            this.Icon = Resources.Garage_16;
        }

        private void BtnSaveGRFClick(object sender, EventArgs e) {
            this.WriteGrfFileClick(sender, e);
        }

        /// <summary>
        /// Both double-click handlers act on the selected node rather than on e.Node, relying on
        /// the click having already selected it.
        /// </summary>
        private void TreeViewMessagesDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            OpenTreeViewItem();
        }

        private void TreeViewGRFRulesDoubleClick(object sender, TreeNodeMouseClickEventArgs e) {
            EditSelectedRule();
        }

        /**
         * edits the value of the selected rule item
         */

        private void EditSelectedRule() {
            // Only nodes tagged with a GRFRuleItem are edited; the dialog gets the item itself, so
            // after OK the node text is rebuilt from the item's current Value.
            TreeNode treeNode = treeViewGRFRules.SelectedNode;
            if ((treeNode != null) && (treeNode.Tag != null) && (treeNode.Tag is GRFRuleItem)) {
                GRFRuleItem grfRuleItem = treeNode.Tag as GRFRuleItem;
                string name = rules[grfRuleItem.Id].Name;
                string value = grfRuleItem.Value;
                // Editing is refused only for a container with a blank value that already has
                // children; a blank container with no children can still have a value set.
                if (!(GRFParser.containerNodes.Contains(name) && String.IsNullOrWhiteSpace(value) && grfRuleItem.Rules != null && grfRuleItem.Rules.Count > 0)) {
                    EditGRFRule editGrfItem = new EditGRFRule(grfRuleItem, rules);
                    editGrfItem.ShowDialog(this);
                    if (editGrfItem.DialogResult == DialogResult.OK) {
                        treeNode.Text = name + " <=> " + grfRuleItem.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Right-click does not select a tree node on its own, so this moves the selection under
        /// the pointer, making following key presses act on the clicked node.
        /// </summary>
        private void TreeViewGRFRulesMouseDown(object sender, MouseEventArgs mouseEvent) {
            if (mouseEvent.Button == MouseButtons.Right) {
                if (treeViewGRFRules.HitTest(mouseEvent.Location).Node != null) {
                    treeViewGRFRules.SelectedNode = treeViewGRFRules.HitTest(mouseEvent.Location).Node;
                }
            }
        }

        /// <summary>
        /// Ctrl+C copies, Ctrl+V pastes, Delete removes and Enter edits, all acting on the selected
        /// node.
        /// </summary>
        private void TreeViewGRFRulesKeyDown(object sender, KeyEventArgs keyEvent) {
            if (keyEvent.KeyCode == Keys.C && keyEvent.Control) {
                CopyRuleIntoClipBoard();
            } else {
                if (keyEvent.KeyCode == Keys.V && keyEvent.Control) {
                    AddRuleFromClipboard();
                } else {
                    if (keyEvent.KeyCode == Keys.Delete) {
                        DeleteRule();
                    } else {
                        if (keyEvent.KeyCode == Keys.Return) {
                            EditSelectedRule();
                        }
                    }
                }
            }
        }

        /**
         * copy modification
         */

        private void CopyRuleIntoClipBoard() {
            // The clipboard receives the result of item.Copy(), not the object held in the tree
            // node's Tag.
            if ((treeViewGRFRules.SelectedNode != null) && treeViewGRFRules.SelectedNode.Tag is GRFRuleItem) {
                GRFRuleItem item = treeViewGRFRules.SelectedNode.Tag as GRFRuleItem;
                item = item.Copy();
                SendRuleItemInClipBoard(item);
            }
        }

        /**
         * paste modification
         */

        private void AddRuleFromClipboard() {
            // Pasting is allowed only onto a container with a blank value; the pasted item is
            // appended both to the model's Rules and, through a one-element list, as the last
            // child node.
            if ((treeViewGRFRules.SelectedNode != null) && treeViewGRFRules.SelectedNode.Tag is GRFRuleItem) {
                GRFRuleItem item = treeViewGRFRules.SelectedNode.Tag as GRFRuleItem;
                string name = rules[item.Id].Name;
                string value = item.Value;
                if (GRFParser.containerNodes.Contains(name) && String.IsNullOrWhiteSpace(value)) {
                    GRFRuleItem rule = ReceiveRuleItemFromClipBoard();
                    if (rule != null) {
                        // A container loaded without children has a null Rules list, so it is
                        // created on first paste.
                        if (item.Rules == null) {
                            item.Rules = new List<GRFRuleItem>();
                        }
                        item.Rules.Add(rule);

                        List<GRFRuleItem> list = new List<GRFRuleItem>();
                        list.Add(rule);
                        ProduceRuleRuleItemTreeViewItems(list, treeViewGRFRules.SelectedNode);
                    }
                }
            }
        }

        /**
         * supprim modification
         */

        private void DeleteRule() {
            // Root nodes are never deleted because they have no parent item to remove them from.
            if ((treeViewGRFRules.SelectedNode != null) && treeViewGRFRules.SelectedNode.Tag is GRFRuleItem && treeViewGRFRules.SelectedNode.Parent != null) {
                GRFRuleItem item = treeViewGRFRules.SelectedNode.Tag as GRFRuleItem;
                GRFRuleItem root = treeViewGRFRules.SelectedNode.Parent.Tag as GRFRuleItem;
                // The item is removed from the parent's Rules list first and then its node,
                // keeping the model and tree in step.
                root.Rules.Remove(item);
                treeViewGRFRules.SelectedNode.Remove();
            }
        }

        /**
         * puts the selected GRFRuleItem into clip board
         */

        private void SendRuleItemInClipBoard(GRFRuleItem item) {
            DataObject data = new DataObject();
            // The full type name is the clipboard format key; the receive method reads the same
            // key, so the two must stay identical.
            data.SetData(typeof(GRFRuleItem).FullName, true, item);
            Clipboard.SetDataObject(data);
        }

        /**
         * retrieve the GRFRuleItem from clip board
         */

        private GRFRuleItem ReceiveRuleItemFromClipBoard() {
            // The as cast turns a missing entry or one of another type into null, which makes
            // paste do nothing.
            GRFRuleItem item = Clipboard.GetData(typeof(GRFRuleItem).FullName) as GRFRuleItem;
            return item;
        }

        /**
         * deals modifications of a message item : value (only)
         */

        private void OpenTreeViewItem() {
            // Only message nodes open the dialog; the dialog edits the MessageItem in place, and
            // after OK the node text is redrawn from it.
            TreeNode treeNode = treeViewMessages.SelectedNode;
            if ((treeNode != null) && (treeNode.Tag != null) && (treeNode.Tag is MessageItem)) {
                MessageItem messageItem = treeNode.Tag as MessageItem;
                EditGRFMessage editMessage = new EditGRFMessage(messageItem);
                editMessage.ShowDialog(this);
                if (editMessage.DialogResult == DialogResult.OK) {
                    treeNode.Text = messageItem.MessageId + " <=> " + messageItem.Message;
                }
            }
        }

        /// <summary>
        /// Selects the node under a right-click for the same reason as in the rule tree.
        /// </summary>
        private void MouseDownMessageTree(object sender, MouseEventArgs mouseEvent) {
            if (mouseEvent.Button == MouseButtons.Right) {
                if (treeViewMessages.HitTest(mouseEvent.Location).Node != null) {
                    treeViewMessages.SelectedNode = treeViewMessages.HitTest(mouseEvent.Location).Node;
                }
            }
        }

        /**
         * OUTSIDE KEYBOARD : copy/paste/delete/insert/modify
         */

        private void KeyDownMessageTree(object sender, KeyEventArgs keyEvent) {
            // Ctrl+C, Ctrl+V, Delete, Insert and Enter map to copy, paste, delete, create and edit
            // on the message tree.
            if (keyEvent.KeyCode == Keys.C && keyEvent.Control) {
                CopyTreeViewItemMessagesIntoClipboard();
            } else {
                if (keyEvent.KeyCode == Keys.V && keyEvent.Control) {
                    AddNewTreeViewItemMessagesFromClipboard();
                } else {
                    if (keyEvent.KeyCode == Keys.Delete) {
                        DeleteTreeViewItemMessagesFromClipboard();
                    } else {
                        if (keyEvent.KeyCode == Keys.Insert) {
                            CreateTreeViewItemMessages();
                        } else {
                            if (keyEvent.KeyCode == Keys.Return) {
                                OpenTreeViewItem();
                            }
                        }
                    }
                }
            }
        }

        /**
         * copy modification
         */

        private void CopyTreeViewItemMessagesIntoClipboard() {
            if ((treeViewMessages.SelectedNode != null) && treeViewMessages.SelectedNode.Tag is MessageItem) {
                MessageItem item = treeViewMessages.SelectedNode.Tag as MessageItem;
                item = item.Copy();
                SendMessageItemIntoClipboard(item);
            }
        }

        /**
         * paste modification
         */

        private void AddNewTreeViewItemMessagesFromClipboard() {
            // The target language is the selected language node, or the parent of a selected
            // message; the pasted item goes to the end of that language's list and its new node is
            // selected.
            if (treeViewMessages.SelectedNode != null) {
                if (treeViewMessages.SelectedNode.Tag is LanguageMessages || treeViewMessages.SelectedNode.Tag is MessageItem) {
                    TreeNode parentNode = treeViewMessages.SelectedNode.Tag is LanguageMessages ? treeViewMessages.SelectedNode : treeViewMessages.SelectedNode.Parent;
                    LanguageMessages parent = parentNode.Tag as LanguageMessages;
                    MessageItem item = ReceiveMessageItemFromClipboard();
                    if ((item != null) && (parent != null)) {
                        parent.Messages.Add(item);
                        TreeNode subitem = parentNode.Nodes.Add(item.MessageId + " <=> " + item.Message);
                        subitem.Tag = item;
                        treeViewMessages.SelectedNode = subitem;
                    }
                }
            }
        }

        /**
         * supprim modification
         */

        private void DeleteTreeViewItemMessagesFromClipboard() {
            // The selected message is removed from its language's list and its node dropped;
            // language nodes themselves are never deleted.
            if ((treeViewMessages.SelectedNode != null) && treeViewMessages.SelectedNode.Tag is MessageItem) {
                MessageItem item = treeViewMessages.SelectedNode.Tag as MessageItem;
                LanguageMessages parent = treeViewMessages.SelectedNode.Parent.Tag as LanguageMessages;
                parent.Messages.Remove(item);
                treeViewMessages.SelectedNode.Remove();
            }
        }

        /**
         * creation modification
         */

        private void CreateTreeViewItemMessages() {
            // A blank MessageItem is filled in the dialog and added only when it closes with OK;
            // otherwise it is discarded and nothing changes.
            if (treeViewMessages.SelectedNode != null) {
                if (treeViewMessages.SelectedNode.Tag is LanguageMessages || treeViewMessages.SelectedNode.Tag is MessageItem) {
                    TreeNode parentNode = treeViewMessages.SelectedNode.Tag is LanguageMessages ? treeViewMessages.SelectedNode : treeViewMessages.SelectedNode.Parent;
                    LanguageMessages parent = parentNode.Tag as LanguageMessages;
                    MessageItem item = new MessageItem();
                    EditGRFMessage p = new EditGRFMessage(item);
                    p.ShowDialog(this);
                    if (p.DialogResult == DialogResult.OK) {
                        parent.Messages.Add(item);
                        TreeNode subitem = parentNode.Nodes.Add(item.MessageId + " <=> " + item.Message);
                        subitem.Tag = item;
                        treeViewMessages.SelectedNode = subitem;
                    }
                }
            }
        }

        /**
         * puts the selected MessageItem into clip board
         */

        private void SendMessageItemIntoClipboard(MessageItem item) {
            DataObject data = new DataObject();
            data.SetData(typeof(MessageItem).FullName, true, item);
            Clipboard.SetDataObject(data);
        }

        /**
         * retrieve the MessageItem from clip board
         */

        private MessageItem ReceiveMessageItemFromClipboard() {
            MessageItem item = Clipboard.GetData(typeof(MessageItem).FullName) as MessageItem;
            return item;
        }

        /**
         * FROM INSIDE DRAG & DROP (one from inside to inside)
         */

        private void GRFListViewItem_ItemDrag(object sender, ItemDragEventArgs e) {
            // The drag carries the list's SelectedItems collection; with MultiSelect off it holds
            // at most one rule.
            listViewAllGRFRules.DoDragDrop(listViewAllGRFRules.SelectedItems, DragDropEffects.Copy);
        }

        /**
         * FROM INSIDE DRAG & DROP (one from inside to inside) : first approach
         */

        private void GRFTreeViewItem_DragEnter(object sender, DragEventArgs e) {
            // Any drag entering the tree is shown as a copy; the drop handler then ignores data
            // that did not come from the rule list.
            e.Effect = DragDropEffects.Copy;
            treeViewGRFRules.Focus();
        }

        /**
         * FROM INSIDE DRAG & DROP (one from inside to inside) : drop
         */

        private void GRFTreeViewItem_DragDrop(object sender, DragEventArgs e) {
            // This format name is the full type name of the collection passed to DoDragDrop, so
            // only drags started from the rule list are handled.
            if (e.Data.GetDataPresent("System.Windows.Forms.ListView+SelectedListViewItemCollection", false)) {
                TreeNode node = FetchTreeNodeFromPoint((sender as TreeView), e.X, e.Y);

                if (node != null) {
                    // Dropping on a container with a blank value appends the new rule as its last
                    // child. Dropping on any other node that has a parent inserts into that node's
                    // parent at the node's index, so the new rule lands just before the node it
                    // was dropped on.
                    int prefered = node.Index;

                    // For example, a drop on a node with Index 2 under a container inserts the new
                    // item at position 2 of that container's Rules and as child node 2.
                    if (IsTreeNodeDropFromRoot(node)) {
                        prefered = -1;
                    } else {
                        // A drop on a root node that is not a blank container has no parent to
                        // insert into, so the drop is ignored.
                        if (node.Parent == null) {
                            return;
                        }
                        node = node.Parent;
                    }

                    GRFRuleItem parent = node.Tag as GRFRuleItem;
                    ListView.SelectedListViewItemCollection coll = (ListView.SelectedListViewItemCollection)e.Data.GetData("System.Windows.Forms.ListView+SelectedListViewItemCollection");
                    foreach (ListViewItem item in coll) {
                        GRFRule rule = item.Tag as GRFRule;
                        // New items start with a null value, so a dropped container shows only its
                        // name.
                        GRFRuleItem ruleItem = new GRFRuleItem(rule.Id, null);

                        if (parent.Rules == null) {
                            parent.Rules = new List<GRFRuleItem>();
                        }
                        if (prefered < 0) {
                            parent.Rules.Add(ruleItem);
                        } else {
                            parent.Rules.Insert(prefered, ruleItem);
                        }

                        List<GRFRuleItem> list = new List<GRFRuleItem>();
                        list.Add(ruleItem);
                        // The node is inserted at the same index as the model item, which keeps
                        // node order matching Rules order.
                        ProduceRuleRuleItemTreeViewItems(list, node, prefered);
                        node.Expand();
                    }
                }
            }
        }

        /**
         * retrieves a drop node from the actual position
         */

        private TreeNode FetchTreeNodeFromPoint(TreeView treeView, int x, int y) {
            // Drag events report screen coordinates, which must be converted to the tree's client
            // area before GetNodeAt.
            Point clientPoint = treeView.PointToClient(new Point(x, y));
            TreeNode node = treeView.GetNodeAt(clientPoint);
            return node;
        }

        /**
         * inform if the source of drop node refers to root node
         */

        private bool IsTreeNodeDropFromRoot(TreeNode node) {
            // Returns true for a container whose value is blank, and also for a null node; any
            // other node returns false.
            bool result = true;
            if (node != null) {
                GRFRuleItem grfRuleItem = node.Tag as GRFRuleItem;
                string name = rules[grfRuleItem.Id].Name;
                string value = grfRuleItem.Value;
                if (!GRFParser.containerNodes.Contains(name) || (GRFParser.containerNodes.Contains(name) && !String.IsNullOrWhiteSpace(value))) {
                    result = false;
                }
            }
            return result;
        }

        /**
         * FROM INSIDE DRAG/DROP between TreeNodes
         */

        private void GRFTreeViewItemDragOver(object sender, DragEventArgs e) {
            // Selecting the node under the pointer during the drag shows where the drop will land;
            // HideSelection is off, so the highlight stays visible.
            TreeNode node = FetchTreeNodeFromPoint((sender as TreeView), e.X, e.Y);
            if (node != null) {
                treeViewGRFRules.SelectedNode = node;
            }
            NativeMethods.Scroll(treeViewGRFRules);
        }

        /**
         * The pdf link to the doc action
         */

        private void LinkModifyActionClick(object sender, EventArgs e) {
            // The help button opens a fixed documentation address through CallBrowser.
            string url = "https://docs.example/mcc-doc/_CH10_-_Mission_creation_and_conception.pdf#page=47";
            CallBrowser browser = new CallBrowser();
            browser.Call(url);
            return;
        }

        protected override void Dispose(bool disposing) {
            // components owns the image list, which was created with it as its container.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// The rule tree's AllowDrop is what lets the drag handlers fire at all, and image list
        /// index 0 and 1 are the container and rule icons used throughout.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(GRFEditor));
            this.splitContainer = new SplitContainer();
            this.treeViewGRFRules = new TreeView();
            this.listViewAllGRFRules = new ListView();
            this.columnHeaderId = new ColumnHeader();
            this.columnHeaderName = new ColumnHeader();
            this.imageListRules = new ImageList(this.components);
            this.buttonSaveGRF = new Button();
            this.tabControl = new TabControl();
            this.tabPageRules = new TabPage();
            this.tabPageMessages = new TabPage();
            this.treeViewMessages = new TreeView();
            this.buttonHelp = new Button();
            ((ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPageRules.SuspendLayout();
            this.tabPageMessages.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = DockStyle.Fill;
            this.splitContainer.Location = new Point(3, 3);
            this.splitContainer.Margin = new Padding(0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeViewGRFRules);
            this.splitContainer.Panel2.Controls.Add(this.listViewAllGRFRules);
            this.splitContainer.Size = new Size(705, 504);
            this.splitContainer.SplitterDistance = 452;
            this.splitContainer.TabIndex = 0;
            // 
            // treeViewGRFRules
            // 
            this.treeViewGRFRules.AllowDrop = true;
            this.treeViewGRFRules.Dock = DockStyle.Fill;
            this.treeViewGRFRules.Font = new Font("Courier New", 8.25F);
            this.treeViewGRFRules.HideSelection = false;
            this.treeViewGRFRules.Location = new Point(0, 0);
            this.treeViewGRFRules.Name = "treeViewGRFRules";
            this.treeViewGRFRules.Size = new Size(452, 504);
            this.treeViewGRFRules.TabIndex = 0;
            this.treeViewGRFRules.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeViewGRFRulesDoubleClick);
            this.treeViewGRFRules.DragDrop += new DragEventHandler(this.GRFTreeViewItem_DragDrop);
            this.treeViewGRFRules.DragEnter += new DragEventHandler(this.GRFTreeViewItem_DragEnter);
            this.treeViewGRFRules.DragOver += new DragEventHandler(this.GRFTreeViewItemDragOver);
            this.treeViewGRFRules.KeyDown += new KeyEventHandler(this.TreeViewGRFRulesKeyDown);
            this.treeViewGRFRules.MouseDown += new MouseEventHandler(this.TreeViewGRFRulesMouseDown);
            // 
            // listViewAllGRFRules
            // 
            this.listViewAllGRFRules.Columns.AddRange(new ColumnHeader[] {
                this.columnHeaderId,
                this.columnHeaderName});
            this.listViewAllGRFRules.Dock = DockStyle.Fill;
            this.listViewAllGRFRules.FullRowSelect = true;
            this.listViewAllGRFRules.LargeImageList = this.imageListRules;
            this.listViewAllGRFRules.Location = new Point(0, 0);
            this.listViewAllGRFRules.MultiSelect = false;
            this.listViewAllGRFRules.Name = "listViewAllGRFRules";
            this.listViewAllGRFRules.Size = new Size(249, 504);
            this.listViewAllGRFRules.SmallImageList = this.imageListRules;
            this.listViewAllGRFRules.TabIndex = 0;
            this.listViewAllGRFRules.UseCompatibleStateImageBehavior = false;
            this.listViewAllGRFRules.View = View.Details;
            this.listViewAllGRFRules.ItemDrag += new ItemDragEventHandler(this.GRFListViewItem_ItemDrag);
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "Id";
            this.columnHeaderId.Width = 40;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Name";
            this.columnHeaderName.Width = 180;
            // 
            // imageListRules
            // 
            this.imageListRules.ImageStream = ((ImageListStreamer)(resources.GetObject("imageListRules.ImageStream")));
            this.imageListRules.TransparentColor = Color.Transparent;
            this.imageListRules.Images.SetKeyName(0, "container.png");
            this.imageListRules.Images.SetKeyName(1, "rule.png");
            // 
            // buttonSaveGRF
            // 
            this.buttonSaveGRF.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.buttonSaveGRF.Location = new Point(621, 547);
            this.buttonSaveGRF.Name = "buttonSaveGRF";
            this.buttonSaveGRF.Size = new Size(88, 23);
            this.buttonSaveGRF.TabIndex = 1;
            this.buttonSaveGRF.Text = "Save";
            this.buttonSaveGRF.UseVisualStyleBackColor = true;
            this.buttonSaveGRF.Click += new EventHandler(this.BtnSaveGRFClick);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tabControl.Controls.Add(this.tabPageRules);
            this.tabControl.Controls.Add(this.tabPageMessages);
            this.tabControl.Location = new Point(0, 5);
            this.tabControl.Margin = new Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(719, 536);
            this.tabControl.TabIndex = 2;
            // 
            // tabPageRules
            // 
            this.tabPageRules.Controls.Add(this.splitContainer);
            this.tabPageRules.Location = new Point(4, 22);
            this.tabPageRules.Name = "tabPageRules";
            this.tabPageRules.Padding = new Padding(3);
            this.tabPageRules.Size = new Size(711, 510);
            this.tabPageRules.TabIndex = 1;
            this.tabPageRules.Text = "Rules";
            this.tabPageRules.UseVisualStyleBackColor = true;
            // 
            // tabPageMessages
            // 
            this.tabPageMessages.Controls.Add(this.treeViewMessages);
            this.tabPageMessages.Location = new Point(4, 22);
            this.tabPageMessages.Name = "tabPageMessages";
            this.tabPageMessages.Padding = new Padding(3);
            this.tabPageMessages.Size = new Size(711, 510);
            this.tabPageMessages.TabIndex = 0;
            this.tabPageMessages.Text = "Messages";
            this.tabPageMessages.UseVisualStyleBackColor = true;
            // 
            // treeViewMessages
            // 
            this.treeViewMessages.Dock = DockStyle.Fill;
            this.treeViewMessages.Location = new Point(3, 3);
            this.treeViewMessages.Name = "treeViewMessages";
            this.treeViewMessages.Size = new Size(705, 504);
            this.treeViewMessages.TabIndex = 0;
            this.treeViewMessages.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(this.TreeViewMessagesDoubleClick);
            this.treeViewMessages.KeyDown += new KeyEventHandler(this.KeyDownMessageTree);
            this.treeViewMessages.MouseDown += new MouseEventHandler(this.MouseDownMessageTree);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.buttonHelp.Location = new Point(4, 547);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(50, 23);
            this.buttonHelp.TabIndex = 14;
            this.buttonHelp.Text = "Help";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.LinkModifyActionClick);
            // 
            // GRFEditor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(716, 576);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.buttonSaveGRF);
            this.Name = "GRFEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "GRF Editor";
            this.Load += new EventHandler(this.EditGRF_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            ((ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tabPageRules.ResumeLayout(false);
            this.tabPageMessages.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
