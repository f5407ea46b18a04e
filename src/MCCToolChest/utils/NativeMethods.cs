using System.Drawing;
using System.Windows.Forms;

namespace MCCToolChest.utils
{
    public static class NativeMethods
    {
        /// <summary>
        /// Scrolls a tree view by one node while a drag hovers near its top or bottom edge.
        /// </summary>
        public static void Scroll(TreeView treeView)
        {
            Point point = treeView.PointToClient(Control.MousePosition);
            TreeNode node = treeView.GetNodeAt(point);
            if (node == null)
            {
                return;
            }
            if (point.Y < treeView.ItemHeight && node.PrevVisibleNode != null)
            {
                node.PrevVisibleNode.EnsureVisible();
            }
            else if (point.Y > treeView.ClientSize.Height - treeView.ItemHeight && node.NextVisibleNode != null)
            {
                node.NextVisibleNode.EnsureVisible();
            }
        }
    }
}
