/*
 * Loads a game rules file from a working folder, parses it into a rule catalogue, a tree of rule
 * items and per-language message lists, and shows them in the Settings tree, the rule list and the
 * Messages tree. Every edit (dialog edits, Ctrl+C/Ctrl+V, Delete, Insert, and dragging rules from
 * the list into the tree) changes the parsed objects in place and updates the matching tree node
 * in the same step, so the tree order matches the order of each item's Rules list. Each edit marks
 * the data changed and raises DataChanged. UpdateGRF serializes the same three collections and
 * writes them back. InitGRFEditor must run before any edit or save, because the handlers look up
 * rule names in a map built during loading.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.MCSBCode.GRFSupport;
using MCCToolChest.forms;
using MCCToolChest.utils;
using MCCToolChest.MCSBCode;
using GrfExport;

namespace MCCToolChest.controls
{
#pragma warning disable 1591

    public partial class GRFEditorUI : UserControl
    {
        #region Variable(s) etc.

        /// <summary>
        /// Format for rule Ids in the list's Id column, so Id 7 shows as "07" while 123 stays
        /// "123".
        /// </summary>
        private const string STR_2DIGITS = "D2";
        /// <summary>
        /// Address of the help document that the Help button opens.
        /// </summary>
        private const string STR_GRFHELP_URL = "https://docs.example/mcc-doc/_CH10_-_Mission_creation_and_conception.pdf#page=47";
        private const string STR_GRF_ERROR = "Game rules error";
        private const string STR_GRF_NO_LOAD = "Could not read the game rules file.";
        private const string STR_GRF_NO_SAVE = "Could not update the game rules file! Check that it is not locked by another process.";
        private const string STR_GRF_SAVED = "Game rules file updated";
        private const string STR_GRF_STATUS = "Game rules";
        private const string STR_GRF_TREE_LANGUAGE = "msg ";
        /// <summary>
        /// Joins a node's key and its value, as in "name &lt;=&gt; value" or "messageId &lt;=&gt;
        /// text". Loading, editing and pasting all build node text this way.
        /// </summary>
        private const string STR_SEPARATOR = " <=> ";

        /// <summary>
        /// Raised with null EventArgs after each in-memory edit, but not after a save.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// InitGRFEditor compares against this and reloads only when a different folder is passed.
        /// Clear resets it to an empty string.
        /// </summary>
        private string m_workingFolder;

        /// <summary>
        /// Despite the name, this is keyed by rule Id. Every tree handler gets a node's display
        /// name with m_name2GRFRule[item.Id], which throws if an item's Id has no rule.
        /// </summary>
        private Dictionary<int, GRFRule> m_name2GRFRule = null;

        /// <summary>
        /// Set by every edit and by a successful save. Only Clear and a folder change in
        /// InitGRFEditor set it back to false.
        /// </summary>
        private bool m_grfChanged;

        /// <summary>
        /// Holds the parser's own collections rather than copies. The edit handlers mutate them,
        /// and UpdateGRF serializes them.
        /// </summary>
        private Dictionary<int, GRFRule> m_grfRules = null;

        private List<GRFRuleItem> m_ruleItems = null;

        private List<LanguageMessages> m_messages = null;

        #endregion

        #region Constructor(s)

        public GRFEditorUI()
        {
            InitializeComponent();
        }

        #endregion

        #region Method(s) Public

        /// <summary>
        /// A folder that matches the current one is ignored, so the views are not rebuilt. The
        /// folder is stored before loading, so if loading fails, a later call with the same folder
        /// does not retry. Any load or parse exception is shown in a message box and not rethrown.
        /// </summary>
        public void InitGRFEditor(string workingFolder)
        {
            if (m_workingFolder != workingFolder)
            {
                m_workingFolder = workingFolder;
                m_grfChanged = false;

                try
                {
                    DoGRFInit();
                }
                catch (Exception)
                {
                    MessageBox.Show(STR_GRF_NO_LOAD, STR_GRF_ERROR);
                }
            }
        }

        /// <summary>
        /// Resets only the folder and the change flag. The trees and the list keep their contents
        /// until the next successful load.
        /// </summary>
        public void Clear()
        {
            m_workingFolder = string.Empty;
            m_grfChanged = false;
        }

        public bool GrfChanged
        {
            get { return m_grfChanged; }
            set {m_grfChanged = value; }
        }

        #endregion

        #region Method(s) Private

        /// <summary>
        /// Order matters here: the Id-to-rule map must exist before GRFFillTreeView runs, because
        /// that method looks up each item's name in it. Each view is cleared first so that a reload
        /// does not duplicate nodes. BeginUpdate and EndUpdate hold back repainting during the bulk
        /// adds. If LoadGRF or Parse throws, the fields and views keep their previous contents.
        /// </summary>
        private void DoGRFInit()
        {
            byte[] buffer = GRFUtils.LoadGRF(m_workingFolder);
            GRFParser parser = new GRFParser();
            parser.Parse(buffer);

            m_grfRules = parser.Rules;
            m_ruleItems = parser.RuleItems;
            m_messages = parser.Messages;

            listViewGRFRules.Items.Clear();
            GRFFillRules(parser.Rules);
            GRFMapNames2Rules(parser.Rules);

            treeViewGRFSetting.BeginUpdate();
            treeViewGRFSetting.Nodes.Clear();
            GRFFillTreeView(parser.RuleItems, null, -1);
            treeViewGRFSetting.EndUpdate();

            treeViewMessages.BeginUpdate();
            treeViewMessages.Nodes.Clear();
            GRFFillTreeView(parser.Messages);
            treeViewMessages.EndUpdate();
        }

        /// <summary>
        /// Writes the rules, rule items and messages as they now stand in memory. On success it
        /// sets the change flag to true and shows a confirmation. On any exception it shows the
        /// could-not-save message and leaves the flag alone.
        /// </summary>
        public void UpdateGRF()
        {
            try
            {
                GrfSerializer writer = new GrfSerializer();
                byte[] buffer = writer.Serialize(m_grfRules, m_ruleItems, m_messages, m_workingFolder);
                GRFUtils.UpdateGRF(m_workingFolder, buffer);
                MessageBox.Show(STR_GRF_SAVED, STR_GRF_STATUS);
                m_grfChanged = true;
            }
            catch (Exception)
            {
                MessageBox.Show(STR_GRF_NO_SAVE, STR_GRF_ERROR);
            }
        }

        /// <summary>
        /// Builds a two-level tree: one root per language, labelled "msg " plus the language and
        /// tagged with its LanguageMessages, with one child per message tagged with its
        /// MessageItem. The message handlers check these tag types to tell the two levels apart.
        /// </summary>
        private void GRFFillTreeView(List<LanguageMessages> items)
        {
            foreach (LanguageMessages message in items)
            {
                TreeNode languageNode = new TreeNode(STR_GRF_TREE_LANGUAGE + message.Language);
                languageNode.Tag = message;

                foreach (MessageItem mi in message.Messages)
                {
                    TreeNode messageNode = languageNode.Nodes.Add(mi.MessageId + STR_SEPARATOR + mi.Message);
                    messageNode.Tag = mi;
                }

                treeViewMessages.Nodes.Add(languageNode);
            }
        }

        /// <summary>
        /// Add throws if two rules carry the same Id.
        /// </summary>
        private void GRFMapNames2Rules(Dictionary<int, GRFRule> rules)
        {
            m_name2GRFRule = new Dictionary<int, GRFRule>();

            foreach (GRFRule rule in rules.Values)
            {
                m_name2GRFRule.Add(rule.Id, rule);
            }
        }

        /// <summary>
        /// Rules with a blank name are left out of the list. Image index 0 (keyed "container") goes
        /// to names in GRFParser.containerNodes, and index 1 ("rule") to all others. The Tag keeps
        /// the GRFRule so that a drag-drop can read its Id.
        /// </summary>
        private void GRFFillRules(Dictionary<int, GRFRule> rules)
        {
            foreach (GRFRule rule in rules.Values)
            {
                if (string.IsNullOrWhiteSpace(rule.Name))
                {
                    continue;
                }

                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = rule.Id.ToString(STR_2DIGITS);
                lvItem.SubItems.Add(rule.Name);
                lvItem.Tag = rule;
                lvItem.ImageIndex = GRFParser.containerNodes.Contains(rule.Name) ? 0 : 1;

                listViewGRFRules.Items.Add(lvItem);
            }
        }

        /// <summary>
        /// Adds each item as a node and recurses into its child Rules. A container name with a
        /// blank value shows the name alone; anything else shows, for example, "Limit &lt;=&gt; 5".
        /// With no parent, nodes go to the tree root. An index of -1 appends; a value of 0 or more
        /// inserts at that position. Recursive calls never pass an index, so children are always
        /// appended in list order.
        /// </summary>
        private void GRFFillTreeView(List<GRFRuleItem> ruleItems, TreeNode parentNode, int index = -1)
        {
            foreach (GRFRuleItem item in ruleItems)
            {
                TreeNode itemNode = null;

                // Determine fully qualified node
                string name = m_name2GRFRule[item.Id].Name;
                string val = item.Value;
                string txt = "";
                if (GRFParser.containerNodes.Contains(name) && string.IsNullOrWhiteSpace(val))
                {
                    txt = name;
                }
                else
                {
                    txt = name + STR_SEPARATOR + val;
                }

                // Add node to parent node in the treeview
                if (parentNode != null)
                {
                    if (index < 0)
                    {
                        itemNode = parentNode.Nodes.Add(txt);
                    }
                    else
                    {
                        itemNode = parentNode.Nodes.Insert(index, txt);
                    }
                }
                else
                {
                    itemNode = treeViewGRFSetting.Nodes.Add(txt);
                }
                // The tag links the node back to the model object that the edit, copy, paste,
                // delete and drop handlers change.
                itemNode.Tag = item;

                // Check for container node with rules in it
                if (item.Rules != null)
                {
                    GRFFillTreeView(item.Rules, itemNode);
                }

                // Do some finalizing
                itemNode.ImageIndex = GRFParser.containerNodes.Contains(name) ? 0 : 1;
                // Each node is expanded as it is added, so the whole loaded tree opens fully
                // expanded.
                itemNode.Expand();
            }
        }

        private void buttonSaveGRF_Click(object sender, EventArgs e)
        {
            UpdateGRF();
        }

        private void treeViewGRFSetting_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            GRFRuleEdit_DoubleClick();
        }

        /// <summary>
        /// Shared by double-click and Enter. The dialog gets the item itself and the name map, and
        /// the node text is rebuilt from item.Value only when the dialog returns OK. A container
        /// with a blank value and at least one child is not editable. An empty container can still
        /// be edited, and its text then takes the "name &lt;=&gt; value" form.
        /// </summary>
        private void GRFRuleEdit_DoubleClick()
        {
            TreeNode node = treeViewGRFSetting.SelectedNode;

            if (node != null && node.Tag != null && node.Tag is GRFRuleItem)
            {
                GRFRuleItem item = node.Tag as GRFRuleItem;
                string name = m_name2GRFRule[item.Id].Name;
                string val = item.Value;

                if (GRFParser.containerNodes.Contains(name) && string.IsNullOrWhiteSpace(val) && item.Rules != null && item.Rules.Count > 0)
                {
                    // Skip empty container nodes that contain rules
                    return;
                }

                EditGRFRule dlg = new EditGRFRule(item, m_name2GRFRule);
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.OK)
                {
                    node.Text = name + STR_SEPARATOR + item.Value;
                    GRFDataChanged();
                }
            }
        }

        /// <summary>
        /// Right-clicking moves the selection to the node under the cursor, because the copy,
        /// paste, delete and edit handlers all act on SelectedNode.
        /// </summary>
        private void treeViewGRFSetting_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo info = treeViewGRFSetting.HitTest(e.Location);
                if (info.Node != null)
                {
                    treeViewGRFSetting.SelectedNode = info.Node;
                }
            }
        }

        private void treeViewGRFSetting_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Control)
            {
                GRFRuleCopy();
            }
            else if (e.KeyCode == Keys.V && e.Control)
            {
                GRFRulePaste();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                GRFRuleDelete();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                GRFRuleEdit_DoubleClick();
            }
        }

        /// <summary>
        /// Puts the result of item.Copy() on the clipboard rather than the tree's own item.
        /// </summary>
        private void GRFRuleCopy()
        {
            if (treeViewGRFSetting.SelectedNode != null &&
                treeViewGRFSetting.SelectedNode.Tag is GRFRuleItem)
            {
                GRFRuleItem item = (treeViewGRFSetting.SelectedNode.Tag as GRFRuleItem);
                item = item.Copy();
                PutGRFRuleItemOnClipboard(item);
            }
        }

        /// <summary>
        /// Only a container node with a blank value accepts a paste; any other target does nothing.
        /// The pasted item is appended to the container's Rules, which is created if null. Only
        /// that item is then rendered under the selected node, and its own child rules come along
        /// through the recursion in GRFFillTreeView.
        /// </summary>
        private void GRFRulePaste()
        {
            if (treeViewGRFSetting.SelectedNode != null &&
                treeViewGRFSetting.SelectedNode.Tag is GRFRuleItem)
            {
                GRFRuleItem item = (treeViewGRFSetting.SelectedNode.Tag as GRFRuleItem);
                string name = m_name2GRFRule[item.Id].Name;
                string val = item.Value;

                if (GRFParser.containerNodes.Contains(name) && string.IsNullOrWhiteSpace(val))
                {
                    GRFRuleItem newItem = GetGRFRuleItemFromClipboard();
                    if (newItem != null)
                    {
                        // Paste data into container node
                        if (item.Rules == null)
                        {
                            item.Rules = new List<GRFRuleItem>();
                        }
                        item.Rules.Add(newItem);

                        // Refresh the TreeView
                        List<GRFRuleItem> items2Add = new List<GRFRuleItem>();
                        items2Add.Add(newItem);
                        GRFFillTreeView(items2Add, treeViewGRFSetting.SelectedNode);

                        GRFDataChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Root nodes cannot be deleted because they have no parent to remove them from. The item
        /// is removed from the parent's Rules before its node leaves the tree.
        /// </summary>
        private void GRFRuleDelete()
        {
            if (treeViewGRFSetting.SelectedNode != null &&
                treeViewGRFSetting.SelectedNode.Tag is GRFRuleItem &&
                treeViewGRFSetting.SelectedNode.Parent != null)
            {
                GRFRuleItem item = treeViewGRFSetting.SelectedNode.Tag as GRFRuleItem;
                GRFRuleItem parent = treeViewGRFSetting.SelectedNode.Parent.Tag as GRFRuleItem;
                parent.Rules.Remove(item);
                treeViewGRFSetting.SelectedNode.Remove();

                GRFDataChanged();
            }
        }

        /// <summary>
        /// The format name is the type's full name, and GetGRFRuleItemFromClipboard reads with that
        /// same key. The single-argument SetDataObject keeps the data on the clipboard only while
        /// this application is running.
        /// </summary>
        private void PutGRFRuleItemOnClipboard(GRFRuleItem item)
        {
            DataObject o = new DataObject();
            o.SetData(typeof(GRFRuleItem).FullName, true, item);
            Clipboard.SetDataObject(o);
        }

        /// <summary>
        /// Returns null when the clipboard has no data in this format or holds another type, and
        /// the paste then does nothing.
        /// </summary>
        private GRFRuleItem GetGRFRuleItemFromClipboard()
        {
            return Clipboard.GetData(typeof(GRFRuleItem).FullName) as GRFRuleItem;
        }

        private void treeViewMessages_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            MessageEdit_DoubleClick();
        }

        /// <summary>
        /// Shared by double-click and Enter. Only message nodes open the dialog; language nodes are
        /// ignored. The dialog edits the MessageItem in place, and the node text is rebuilt only on
        /// OK.
        /// </summary>
        private void MessageEdit_DoubleClick()
        {
            TreeNode node = treeViewMessages.SelectedNode;

            if (node != null && node.Tag != null && node.Tag is MessageItem)
            {
                MessageItem item = node.Tag as MessageItem;
                EditGRFMessage dlg = new EditGRFMessage(item);
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.OK)
                {
                    node.Text = item.MessageId + STR_SEPARATOR + item.Message;
                    GRFDataChanged();
                }
            }
        }

        private void treeViewMessages_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                TreeViewHitTestInfo info = treeViewMessages.HitTest(e.Location);
                if (info.Node != null)
                {
                    treeViewMessages.SelectedNode = info.Node;
                }
            }
        }

        /// <summary>
        /// Works like the settings tree's key handling, with Insert added to create a new message.
        /// </summary>
        private void treeViewMessages_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.C && e.Control)
            {
                MessageCopy();
            }
            else if (e.KeyCode == Keys.V && e.Control)
            {
                MessagePaste();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                MessageDelete();
            }
            else if (e.KeyCode == Keys.Insert)
            {
                MessageNew();
            }
            else if (e.KeyCode == Keys.Enter)
            {
                MessageEdit_DoubleClick();
            }
        }

        private void MessageCopy()
        {
            if (treeViewMessages.SelectedNode != null &&
                treeViewMessages.SelectedNode.Tag is MessageItem)
            {
                MessageItem item = (treeViewMessages.SelectedNode.Tag as MessageItem);
                item = item.Copy();
                PutMessageItemOnClipboard(item);
            }
        }

        /// <summary>
        /// A message can be pasted on a language node or on one of its messages. In both cases it
        /// goes to the end of that language's list, not beside the selected message, and the new
        /// node becomes the selection.
        /// </summary>
        private void MessagePaste()
        {
            if (treeViewMessages.SelectedNode != null)
            {
                if (treeViewMessages.SelectedNode.Tag is LanguageMessages ||
                    treeViewMessages.SelectedNode.Tag is MessageItem)
                {
                    TreeNode parent = (treeViewMessages.SelectedNode.Tag is LanguageMessages) ? treeViewMessages.SelectedNode : treeViewMessages.SelectedNode.Parent;
                    LanguageMessages message = (parent.Tag as LanguageMessages);
                    MessageItem newItem = GetMessageItemFromClipboard();
                    if (newItem != null && message != null)
                    {
                        message.Messages.Add(newItem);
                        TreeNode messageNode = parent.Nodes.Add(newItem.MessageId + STR_SEPARATOR + newItem.Message);
                        messageNode.Tag = newItem;
                        treeViewMessages.SelectedNode = messageNode;
                        GRFDataChanged();
                    }
                }
            }
        }

        private void MessageDelete()
        {
            if (treeViewMessages.SelectedNode != null &&
                treeViewMessages.SelectedNode.Tag is MessageItem)
            {
                MessageItem item = treeViewMessages.SelectedNode.Tag as MessageItem;
                // A message node's parent is always its language node, so the tag cast finds the
                // list that holds the item.
                LanguageMessages parent = treeViewMessages.SelectedNode.Parent.Tag as LanguageMessages;
                parent.Messages.Remove(item);
                treeViewMessages.SelectedNode.Remove();

                GRFDataChanged();
            }
        }

        /// <summary>
        /// The new, empty MessageItem is added to the language and the tree only when the dialog
        /// returns OK, so cancelling leaves nothing behind. The target language is chosen the same
        /// way as in MessagePaste.
        /// </summary>
        private void MessageNew()
        {
            if (treeViewMessages.SelectedNode != null)
            {
                if (treeViewMessages.SelectedNode.Tag is LanguageMessages ||
                    treeViewMessages.SelectedNode.Tag is MessageItem)
                {
                    TreeNode parent = (treeViewMessages.SelectedNode.Tag is LanguageMessages) ? treeViewMessages.SelectedNode : treeViewMessages.SelectedNode.Parent;
                    LanguageMessages message = (parent.Tag as LanguageMessages);
                    MessageItem newItem = new MessageItem();
                    EditGRFMessage dlg = new EditGRFMessage(newItem);
                    dlg.ShowDialog(this);
                    if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        message.Messages.Add(newItem);
                        TreeNode messageNode = parent.Nodes.Add(newItem.MessageId + STR_SEPARATOR + newItem.Message);
                        messageNode.Tag = newItem;
                        treeViewMessages.SelectedNode = messageNode;
                        GRFDataChanged();
                    }
                }
            }
        }

        private void PutMessageItemOnClipboard(MessageItem item)
        {
            DataObject o = new DataObject();
            o.SetData(typeof(MessageItem).FullName, true, item);
            Clipboard.SetDataObject(o);
        }

        private MessageItem GetMessageItemFromClipboard()
        {
            return Clipboard.GetData(typeof(MessageItem).FullName) as MessageItem;
        }

        private void listViewGRFSetting_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // The list's SelectedItems collection is the drag payload. Since MultiSelect is off,
            // it holds at most one rule.
            listViewGRFRules.DoDragDrop(listViewGRFRules.SelectedItems, DragDropEffects.Copy);
        }

        private void treeViewGRFSetting_DragEnter(object sender, DragEventArgs e)
        {
            // Any drag entering the tree is offered Copy. The payload type is checked only at the
            // drop.
            e.Effect = DragDropEffects.Copy;
            treeViewGRFSetting.Focus();
        }

        private void treeViewGRFSetting_DragDrop(object sender, DragEventArgs e)
        {
            // The payload is matched by the full type name of the collection that
            // listViewGRFSetting_ItemDrag passes to DoDragDrop.
            if (e.Data.GetDataPresent(typeof(ListView.SelectedListViewItemCollection).FullName, false))
            {
                // DragEventArgs gives screen coordinates, and GetTreeNode converts them to tree
                // coordinates.
                TreeNode destinationNode = GetTreeNode(sender as TreeView, e.X, e.Y);

                if (destinationNode != null)
                {
                    // 1. Determine where to drop the new nodes
                    int index = destinationNode.Index;
                    // Dropping on an empty container appends into it. Dropping on any other node
                    // inserts into that node's parent before it. For example, a drop on the child
                    // at index 2 inserts the new item at Rules[2] and as node 2, and the target
                    // moves to index 3. The model and the tree use the same index, which relies on
                    // the tree's child order matching the Rules list.
                    if (IsSelectedNodeViewDataNode(destinationNode))
                    {
                        index = -1;   // Indicate append
                    }
                    else
                    {
                        destinationNode = destinationNode.Parent;
                    }

                    // 2. Create new rule items
                    GRFRuleItem parentRule = destinationNode.Tag as GRFRuleItem;
                    ListView.SelectedListViewItemCollection items = (ListView.SelectedListViewItemCollection)e.Data.GetData(typeof(ListView.SelectedListViewItemCollection).FullName);
                    foreach (ListViewItem item in items)
                    {
                        GRFRule rule = item.Tag as GRFRule;
                        // Each dropped rule becomes a new item with the rule's Id and a null
                        // value, to be filled in later through the edit dialog.
                        GRFRuleItem newRule = new GRFRuleItem(rule.Id, null);
                        if (parentRule.Rules == null)
                        {
                            parentRule.Rules = new List<GRFRuleItem>();
                        }
                        if (index < 0)
                        {
                            parentRule.Rules.Add(newRule);
                        }
                        else
                        {
                            parentRule.Rules.Insert(index, newRule);
                        }

                        // Refresh the TreeView
                        List<GRFRuleItem> items2Add = new List<GRFRuleItem>();
                        items2Add.Add(newRule);
                        GRFFillTreeView(items2Add, destinationNode, index);
                        destinationNode.Expand();
                    }
                    GRFDataChanged();
                }
            }
        }

        /// <summary>
        /// Converts the drag's screen point to client coordinates and returns the node there, or
        /// null over empty space.
        /// </summary>
        private TreeNode GetTreeNode(TreeView source, int xSource, int ySource)
        {
            Point screenPoint = new Point(xSource, ySource);
            Point clientPoint = source.PointToClient(screenPoint);
            TreeNode destinationNode = source.GetNodeAt(clientPoint);
            return destinationNode;
        }

        /// <summary>
        /// True for a null node or for a container with a blank value, meaning that dropped rules
        /// go inside it. False for any other node. The condition reduces to "not a container, or a
        /// container with a value".
        /// </summary>
        private bool IsSelectedNodeViewDataNode(TreeNode node)
        {
            bool answer = true;

            if (node != null)
            {
                GRFRuleItem item = node.Tag as GRFRuleItem;
                string name = m_name2GRFRule[item.Id].Name;
                string val = item.Value;

                if (!GRFParser.containerNodes.Contains(name) ||
                    (GRFParser.containerNodes.Contains(name) && !string.IsNullOrWhiteSpace(val)))
                {
                    answer = false;
                }
            }

            return answer;
        }

        private void treeViewGRFSetting_DragOver(object sender, DragEventArgs e)
        {
            // Selecting the hovered node shows the user where a drop will land.
            // NativeMethods.Scroll is called on every DragOver, even when no node is under the
            // cursor.
            TreeNode destinationNode = GetTreeNode(sender as TreeView, e.X, e.Y);
            if (destinationNode != null)
            {
                treeViewGRFSetting.SelectedNode = destinationNode;
            }
            NativeMethods.Scroll(treeViewGRFSetting);
        }

        private void buttonGRFHelp_Click(object sender, EventArgs e)
        {
            string url = STR_GRFHELP_URL;
            CallBrowser browser = new CallBrowser();
            browser.Call(url);
        }

        /// <summary>
        /// Single place where edits mark the data as changed and notify listeners.
        /// </summary>
        private void GRFDataChanged()
        {
            m_grfChanged = true;
            OnDataChanged(this);
        }

        protected virtual void OnDataChanged(object sender)
        {
            // The delegate is read into a local before the null check. The event always reports
            // this control as the sender, whatever argument is passed, with null EventArgs.
            EventHandler handler = DataChanged;
            if (handler != null)
            {
                handler(this, null);
            }
        }

        #endregion
    }
}
