/*
 * A dialog for choosing which console block entities belong in a list of names. On load it shows
 * every entity from the lookup, sorted by label, and checks each row whose console name is already
 * in the list. OK replaces the list with the checked rows' names, so a caller reads EntityList
 * after an OK result. Clicking a column header checks or clears all rows, and the first header's
 * image shows whether every row is checked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using MCCToolChest.model;
using MCCToolChest.controls;

namespace MCCToolChest.forms
{
    public partial class BlockEntityConversionList : Form
    {
        private static ImageList ImageList;
        private TileEntityLookup _tileEntityLookup = new TileEntityLookup();

        List<string> _entityList;

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public extern static int SendMessage(IntPtr hWnd, int msg,
                                                   IntPtr wParam, IntPtr lParam);
        public List<string> EntityList
        {
            get { return _entityList; }
            set { _entityList = value; }
        }

        public BlockEntityConversionList(List<string> entityList)
        {
            InitializeComponent();
            // Holds the caller's list until OK; after Cancel, EntityList is still this same
            // reference.
            _entityList = entityList;

            this.tileEntityListView.LargeImageList = BlockImageCache.GetImageList(); 
            this.tileEntityListView.SmallImageList = BlockImageCache.GetImageList();

            // The image list is shared through BlockImageCache, so the two header icons are added
            // only once, and finding the Delete key is taken to mean both are present.
            if (BlockImageCache.GetImageList().Images["Delete"] == null)
            {
                BlockImageCache.GetImageList().Images.Add("Delete", Properties.Resources.delete_x16); 
                BlockImageCache.GetImageList().Images.Add("empty", Properties.Resources.empty); 
            }

            this.tileEntityListView.Columns[0].ImageKey = "empty";
        }

        #region private methods
        private void FrmBlockEntityConversionList_Load(object sender, EventArgs e)
        {
            this.Icon = Properties.Resources.MCCToolChest_ico;
            RefreshList();
        }

        private void RefreshList()
        {
            tileEntityListView.Items.Clear();
            List<TileEntityItem> tileEntityItems =_tileEntityLookup.ConsoleEntities.Values.ToList().OrderBy(t => t.Label).ToList();

            foreach (TileEntityItem tileEntityItem in tileEntityItems)
            {
                ListViewItem lvItem = new ListViewItem();
                lvItem.UseItemStyleForSubItems = false;
                // Row icons are looked up in the shared image list by the block id's text.
                lvItem.ImageKey = tileEntityItem.BlockId.ToString();
                lvItem.Tag = tileEntityItem;

                ListViewItem.ListViewSubItem lbItem = lvItem.SubItems.Add(tileEntityItem.Label);
                lbItem.Font = new System.Drawing.Font("Segoe UI", 16F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point);
                // List.Contains compares names exactly, including case.
                lvItem.Checked = _entityList.Contains(tileEntityItem.ConsoleName);
                tileEntityListView.Items.Add(lvItem);
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A new list is built instead of clearing the old one, so the list passed to the
            // constructor is left unchanged.
            _entityList = new List<string>();

            for (int i=0; i < tileEntityListView.CheckedItems.Count; i++)
            {
                var item = tileEntityListView.CheckedItems[i];
                TileEntityItem tileEntityItem = item.Tag as TileEntityItem;
                _entityList.Add(tileEntityItem.ConsoleName); 
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

         private void TileEntityListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            ToggleAllChecked();
        }

        private void ToggleAllChecked()
        {
            // If every row is checked, all are cleared; otherwise all are checked. With 5 rows and
            // 3 checked, all 5 become checked. With no rows both counts are 0, so the header still
            // switches to Delete.
            bool allChecked = tileEntityListView.Items.Count == tileEntityListView.CheckedItems.Count;
            for (int i = 0; i < tileEntityListView.Items.Count; i++)
            {
                tileEntityListView.Items[i].Checked = allChecked == true ? false : true;
            }

            // Each Checked change also raises ItemChecked, which updates the header; this final
            // call leaves it matching the end state.
            SetImageKey();
        }

        private void SetImageKey()
        {
            // Delete marks the all-checked state, which the next header click would clear;
            // otherwise the header shows the empty image.
            tileEntityListView.Columns[0].ImageKey = tileEntityListView.Items.Count == tileEntityListView.CheckedItems.Count ? "Delete" : "empty";
        }  

        private void TileEntityListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            SetImageKey();
        }
        #endregion
    }
}
