// Replaces the tree controller of the outside NBT editor: fills a TreeView with NBT files as
// DataNodes, edits, renames, adds, removes, cuts, copies and pastes the selected tag, and saves.
// Questions and notices go to the host through ConfirmAction.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NBTExplorer.Model;
using NBTExplorer.Windows;
using Substrate.Nbt;

namespace NBTExplorer.Controllers
{
    public class NodeTreeController
    {
        // The copied tag, shared by every tree of the program.
        private static TagNode copiedTag;
        private static string copiedName;

        private readonly TreeView _tree;
        // The file node each opened root compound was shown under, for reopening it.
        private readonly ConditionalWeakTable<TagNodeCompound, NbtFileDataNode> _opened = new ConditionalWeakTable<TagNodeCompound, NbtFileDataNode>();

        public event EventHandler<MessageBoxEventArgs> ConfirmAction;

        public NodeTreeController(TreeView tree)
        {
            _tree = tree;
        }

        public TreeView Tree
        {
            get { return _tree; }
        }

        public DataNode SelectedNode
        {
            get { return _tree.SelectedNode == null ? null : _tree.SelectedNode.Tag as DataNode; }
        }

        private TagDataNode SelectedTag
        {
            get { return SelectedNode as TagDataNode; }
        }

        /// <summary>
        /// Shows the files in place of what the tree showed; a null path is skipped, and a file
        /// that holds no NBT data shows as its name alone.
        /// </summary>
        public void OpenFiles(string[] paths)
        {
            Clear();
            foreach (string path in paths)
            {
                if (path != null)
                {
                    NbtFileDataNode node = NbtFileDataNode.TryCreate(path);
                    if (node != null)
                    {
                        _opened.Add((TagNodeCompound)node.Tag, node);
                    }
                    _tree.Nodes.Add(node != null ? CreateTreeNode(node) : new TreeNode(Path.GetFileName(path)));
                }
            }
        }

        /// <summary>
        /// Shows the root compound of a file opened earlier, under the same file node, with the
        /// changes made to it since.
        /// </summary>
        public void OpenExistingNode(TagNodeCompound root)
        {
            NbtFileDataNode node;
            Clear();
            _tree.Nodes.Add(_opened.TryGetValue(root, out node) ? CreateTreeNode(node) : CreateTreeNode(new TagCompoundDataNode("", root)));
        }

        private void Clear()
        {
            _tree.SelectedNode = null;
            _tree.Nodes.Clear();
        }

        public bool CheckModifications()
        {
            foreach (TreeNode tn in _tree.Nodes)
            {
                DataNode node = tn.Tag as DataNode;
                if (node != null && node.IsDataModified)
                {
                    return true;
                }
            }
            return false;
        }

        public void Save()
        {
            foreach (TreeNode tn in _tree.Nodes)
            {
                NbtFileDataNode node = tn.Tag as NbtFileDataNode;
                if (node != null && node.IsDataModified)
                {
                    node.Save();
                }
            }
        }

        public bool CanEditSelection
        {
            get { return SelectedTag != null && SelectedTag.CanEditValue; }
        }

        public bool CanRenameSelection
        {
            get { return SelectedTag != null && SelectedTag.Parent is TagCompoundDataNode; }
        }

        public bool CanDeleteSelection
        {
            get { return SelectedTag != null && SelectedTag.Parent is TagDataNode; }
        }

        public bool CanCopySelection
        {
            get { return CanDeleteSelection; }
        }

        public bool CanCreateNode
        {
            get { return TargetTreeNode() != null; }
        }

        public bool CanPasteIntoSelection
        {
            get { return copiedTag != null && CanCreateNode; }
        }

        public void EditSelection()
        {
            TagDataNode node = SelectedTag;
            if (CanEditSelection)
            {
                string text = EditValue.Prompt("Edit Value", node.NodeName, node.EditText);
                if (text != null && !node.SetValue(text))
                {
                    Confirm("'" + text + "' is not a valid " + node.Tag.GetTagType() + " value.", MessageBoxButtons.OK);
                }
                _tree.SelectedNode.Text = node.NodeDisplay;
            }
        }

        public void RenameSelection()
        {
            TagDataNode node = SelectedTag;
            if (CanRenameSelection)
            {
                string name = EditValue.Prompt("Rename Tag", "Name", node.NodeName);
                if (name != null && name != node.NodeName && !((TagCompoundDataNode)node.Parent).RenameTag(node, name))
                {
                    Confirm("The name '" + name + "' is empty or already taken.", MessageBoxButtons.OK);
                }
                _tree.SelectedNode.Text = node.NodeDisplay;
            }
        }

        public void DeleteSelection()
        {
            if (CanDeleteSelection && Confirm("Delete " + SelectedTag.NodeDisplay + "?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                RemoveSelection();
            }
        }

        public void CopySelection()
        {
            if (CanCopySelection)
            {
                copiedTag = SelectedTag.Tag.Copy();
                copiedName = SelectedTag.NodeName;
            }
        }

        public void CutSelection()
        {
            if (CanCopySelection)
            {
                CopySelection();
                RemoveSelection();
            }
        }

        public void PasteIntoSelection()
        {
            if (CanPasteIntoSelection)
            {
                PasteIntoSelection(copiedName, copiedTag.Copy());
            }
        }

        /// <summary>
        /// Pastes the tag into the selected compound or list, or beside the selected value; a name
        /// already taken in a compound gets a number appended.
        /// </summary>
        public void PasteIntoSelection(string tagName, TagNode tag)
        {
            if (CanCreateNode)
            {
                TagNodeCompound compound = ((TagDataNode)TargetTreeNode().Tag).Tag as TagNodeCompound;
                string baseName = String.IsNullOrEmpty(tagName) ? "Tag" : tagName;
                string name = baseName;
                for (int i = 1; compound != null && compound.ContainsKey(name); i++)
                {
                    name = baseName + i;
                }
                AddToSelection(name, tag);
            }
        }

        /// <summary>
        /// Adds a new tag of the type, with a zero or empty value, asking for its name when it goes
        /// into a compound.
        /// </summary>
        public void CreateNode(TagType type)
        {
            if (CanCreateNode)
            {
                string name = "";
                if (TargetTreeNode().Tag is TagCompoundDataNode)
                {
                    name = EditValue.Prompt("New " + type, "Name", "");
                }
                if (name != null)
                {
                    AddToSelection(name, NewTag(type));
                }
            }
        }

        private void AddToSelection(string name, TagNode tag)
        {
            TreeNode target = TargetTreeNode();
            TagDataNode child = ((TagDataNode)target.Tag).AddTag(name, tag);
            if (child == null)
            {
                Confirm("The tag cannot be added here: its name is empty or taken, or the list holds another type.", MessageBoxButtons.OK);
                return;
            }
            TreeNode tn = CreateTreeNode(child);
            target.Nodes.Add(tn);
            target.Text = ((DataNode)target.Tag).NodeDisplay;
            _tree.SelectedNode = tn;
        }

        private void RemoveSelection()
        {
            TreeNode tn = _tree.SelectedNode;
            TagDataNode parent = (TagDataNode)SelectedTag.Parent;
            parent.RemoveTag(SelectedTag);
            tn.Parent.Text = parent.NodeDisplay;
            tn.Remove();
        }

        /// <summary>
        /// The tree node of the compound or list a new tag goes into: the selection itself, or the
        /// parent of a selected value.
        /// </summary>
        private TreeNode TargetTreeNode()
        {
            TreeNode tn = _tree.SelectedNode;
            if (SelectedTag == null)
            {
                return null;
            }
            if (!(SelectedTag is TagCompoundDataNode || SelectedTag is TagListDataNode))
            {
                tn = tn.Parent;
            }
            return tn;
        }

        private DialogResult Confirm(string message, MessageBoxButtons buttons)
        {
            MessageBoxEventArgs e = new MessageBoxEventArgs(message, buttons);
            EventHandler<MessageBoxEventArgs> handler = ConfirmAction;
            if (handler != null)
            {
                handler(this, e);
            }
            return e.Result;
        }

        private static TreeNode CreateTreeNode(DataNode node)
        {
            TreeNode tn = new TreeNode(node.NodeDisplay);
            tn.Tag = node;
            foreach (DataNode child in node.Nodes)
            {
                tn.Nodes.Add(CreateTreeNode(child));
            }
            return tn;
        }

        private static TagNode NewTag(TagType type)
        {
            switch (type)
            {
                case TagType.TAG_BYTE: return new TagNodeByte(0);
                case TagType.TAG_SHORT: return new TagNodeShort(0);
                case TagType.TAG_INT: return new TagNodeInt(0);
                case TagType.TAG_LONG: return new TagNodeLong(0);
                case TagType.TAG_FLOAT: return new TagNodeFloat(0);
                case TagType.TAG_DOUBLE: return new TagNodeDouble(0);
                case TagType.TAG_BYTE_ARRAY: return new TagNodeByteArray(new byte[0]);
                case TagType.TAG_STRING: return new TagNodeString("");
                case TagType.TAG_LIST: return new TagNodeList(TagType.TAG_END);
                case TagType.TAG_INT_ARRAY: return new TagNodeIntArray(new int[0]);
                default: return new TagNodeCompound();
            }
        }
    }
}
