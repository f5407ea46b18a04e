// Replaces NBTExplorer.Model.DataNode of the outside NBT editor: one node of the edited data (a
// file or a tag) with its child nodes, and whether it changed since it was opened or saved.
using System.Collections.Generic;

namespace NBTExplorer.Model
{
    public class DataNode
    {
        private readonly List<DataNode> _nodes = new List<DataNode>();
        private bool _modified;

        public DataNode Parent { get; private set; }

        public List<DataNode> Nodes
        {
            get { return _nodes; }
        }

        public virtual string NodeName
        {
            get { return ""; }
        }

        /// <summary>
        /// The text the tree shows for the node.
        /// </summary>
        public virtual string NodeDisplay
        {
            get { return NodeName; }
        }

        /// <summary>
        /// Setting it marks the parents too, so the file node above an edited tag reports the
        /// change; clearing it (after a save) clears the children.
        /// </summary>
        public bool IsDataModified
        {
            get { return _modified; }
            set
            {
                if (value)
                {
                    for (DataNode node = this; node != null; node = node.Parent)
                    {
                        node._modified = true;
                    }
                }
                else
                {
                    _modified = false;
                    foreach (DataNode child in _nodes)
                    {
                        child.IsDataModified = false;
                    }
                }
            }
        }

        protected void AddChild(DataNode child)
        {
            child.Parent = this;
            _nodes.Add(child);
        }
    }
}
