/*
 * Adds MoveUp and MoveDown to TreeNode. Each swaps a node with its neighbouring sibling by
 * removing it and inserting it one place over, then selects it again in its tree. A node without a
 * parent, a first child moving up and a last child moving down are left where they are.
 */
using System;
using System.Windows.Forms;

namespace MCCToolChest.controls
{
    public static class Extensions
    {


        public static void MoveUp(this TreeNode node)
        {
            TreeNode parent = node.Parent;
            if (parent != null)
            {
                int index = parent.Nodes.IndexOf(node);
                if (index > 0)
                {
                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index - 1, node);

                    node.TreeView.SelectedNode = node;
                }
            }
        }

        public static void MoveDown(this TreeNode node)
        {
            TreeNode parent = node.Parent;
            if (parent != null)
            {
                int index = parent.Nodes.IndexOf(node);
                if (index < (parent.Nodes.Count - 1))
                {

                    parent.Nodes.RemoveAt(index);
                    parent.Nodes.Insert(index + 1, node);

                    node.TreeView.SelectedNode = node;
                }
            }
        }

    }
}
