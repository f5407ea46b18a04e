using System.Collections;
using System.Windows.Forms;
using MCCToolChest.model;

namespace MCCToolChest.comparer
{
    /// <summary>
    /// Sorts the items of a layer list by the number of the ChunkLayer in their Tag, in the order
    /// the list's Sorting asks for.
    /// </summary>
    public class LayerSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;
            int result = ((ChunkLayer)itemX.Tag).Layer.CompareTo(((ChunkLayer)itemY.Tag).Layer);

            if (itemX.ListView != null && itemX.ListView.Sorting == SortOrder.Descending)
            {
                result = -result;
            }

            return result;
        }
    }
}
