/*
 * A dialog for picking a shared library item. On load it fills the type combo and starts a
 * background worker that downloads the item list. Its progress reports either add a tile for an
 * item that passes the current filters or tell an already shown tile to load its thumbnail. Typing
 * in the name or description box restarts a 300 ms timer, so filtering runs only once typing
 * pauses, while a type change refilters at once. Clicking a tile stores its item in LibraryItem
 * and closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.model;
using System.Drawing;
using MCCToolChest.utils;
using MCCToolChestDB.Model;

namespace MCCToolChest.forms
{
    public class LibraryItemCloud : Form
    {
        private Timer tmrFilter;
        /// <summary>
        /// NameFilter and DescFilter hold the text last applied by a filter pass, so an event that
        /// leaves a box's text unchanged does not restart the timer.
        /// </summary>
        private string NameFilter = string.Empty;
        private string DescFilter = string.Empty;
        private NBTLibraryItem _libraryItem;
        public NBTLibraryItem LibraryItem { get => _libraryItem; set => _libraryItem = value; }
        private List<NBTLibraryItem> _publicLibraryItems;
        /// <summary>
        /// Maps item ID to the tile currently shown, so Guid progress reports can find the tile to
        /// give a thumbnail. DoWork creates it, and it stays null until then.
        /// </summary>
        private Dictionary<Guid, CloudLibraryItem> _loadedLibraryCloudItems;
        private IContainer components;
        private FlowLayoutPanel flpLibraryItems;
        private Panel pnlFilter;
        private Label lblName;
        private TextBox txtDescription;
        private Label lblDescription;
        private TextBox txtName;
        private BackgroundWorker bgwEntryLoader;
        private ComboBox cboEntityType;
        private Label lblEntityType;

        public LibraryItemCloud()
        {
            InitializeComponent();
        }
        private void LibraryItemCloud_Load(object sender, EventArgs e)
        {
	            Icon = MCCToolChest.Properties.Resources.MCCTLogo;
            // There is only one entry, so only items whose entity type is "armor_stand" can ever
            // pass the filter.
            var s = new SortedDictionary<string, string>();
            s.Add("armor_stand", "Armor Stand");
            cboEntityType.DataSource = new BindingSource(s, null);
            cboEntityType.DisplayMember = "Value";
            cboEntityType.ValueMember = "Key";
            GetPublicLibraryItems();
        }
        private void GetPublicLibraryItems()
        {
            bgwEntryLoader.RunWorkerAsync();
        }
        private void FilterLibrary()
        {
            // Each pass discards all tiles and the ID map, then builds new tiles for every
            // downloaded item that passes; old controls are not reused.
            flpLibraryItems.Controls.Clear();
            if (_loadedLibraryCloudItems != null)
            {
                _loadedLibraryCloudItems.Clear();
            }
            if (_publicLibraryItems != null)
            {
                foreach (NBTLibraryItem entry in _publicLibraryItems)
                {
                    CloudLibraryItem c = GetFilteredControl(entry);
                    // The null check covers a filter pass that runs before DoWork has created the
                    // map.
                    if (c != null && _loadedLibraryCloudItems != null)
                    {
                        _loadedLibraryCloudItems[entry.ID] = c;
                    }
                }
            }
        }
        private CloudLibraryItem GetFilteredControl(NBTLibraryItem b)
        {
            CloudLibraryItem libraryItem = null;
            // Name and description use case-insensitive substring matching, and a blank or
            // whitespace-only box matches everything. For example, "stand" matches "Armor Stand".
            // The type must match exactly, ignoring case. A matching tile is added to the panel
            // here as a side effect; otherwise null is returned.
            string name = txtName.Text.ToLower();
            string desc = txtDescription.Text.ToLower();
            string entityType = cboEntityType.SelectedValue as string;
            if (string.IsNullOrWhiteSpace(name) || b.Name.ToLower().IndexOf(name) >= 0)
            {
                if (string.IsNullOrWhiteSpace(desc) || b.Description.ToLower().IndexOf(desc) >= 0)
                {
                    if (b.EntityType.ToLower() == entityType.ToLower())
                    {
                        libraryItem = new CloudLibraryItem(b, new LibraryItemSelected(LibraryItemSelected));
                        flpLibraryItems.Controls.Add(libraryItem);
                    }
                }
            }
            return libraryItem;
        }
        private void LibraryItemSelected(NBTLibraryItem b)
        {
            // A null selection is ignored. Otherwise the item is kept for the caller to read from
            // LibraryItem after ShowDialog returns OK.
            if (b != null)
            {
                _libraryItem = b;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }
        private void txtName_TextChanged(object sender, EventArgs e)
        {
            if (txtName.Text != NameFilter)
            {
                StartTimer();
            }
        }
        private void txtDescription_TextChanged(object sender, EventArgs e)
        {
            if (txtDescription.Text != DescFilter)
            {
                StartTimer();
            }
        }
        /// <summary>
        /// TextChanged and KeyUp both feed the timer. Comparing with the last applied text stops
        /// keys such as arrows from scheduling a needless pass.
        /// </summary>
        private void txtName_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtName.Text != NameFilter)
            {
                StartTimer();
            }
        }
        private void txtDescription_KeyUp(object sender, KeyEventArgs e)
        {
            if (txtDescription.Text != DescFilter)
            {
                StartTimer();
            }
        }
        private void StartTimer()
        {
            // The timer is created once, on first use. Calling Stop before Start resets the
            // countdown, so the pass runs 300 ms after the last change.
            if (tmrFilter == null)
            {
                tmrFilter = new Timer();
                tmrFilter.Interval = 300;
                tmrFilter.Tick += new EventHandler(tmrFilter_Tick);
            }
            tmrFilter.Stop();
            tmrFilter.Start();
        }
        private void tmrFilter_Tick(object sender, EventArgs e)
        {
            // The tick records the applied text and stops the timer, so each burst of typing
            // causes exactly one filter pass.
            Timer t = sender as Timer;
            if (t == null) return;
            FilterLibrary();
            NameFilter = txtName.Text;
            DescFilter = txtDescription.Text;
            t.Stop();
        }
        private void bgwEntryLoader_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on a pool thread. WorkerReportsProgress must be true before anything calls
            // ReportProgress. The full list returned by CallLibrary is kept for later filter
            // passes.
            BackgroundWorker worker = sender as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            _loadedLibraryCloudItems = new Dictionary<Guid, CloudLibraryItem>();
            workers.LibraryCloudWorker nBTLibraryCloudWorker = new workers.LibraryCloudWorker(worker);
            _publicLibraryItems = nBTLibraryCloudWorker.CallLibrary(Constants.WebConstants.Globals_ws, Constants.WebConstants.Procedures.GetLibraryItems, Constants.WebConstants.Procedures.GetLibraryItems_json);
        }
        private void bgwEntryLoader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // This handler runs on the UI thread. An item payload is filtered as it arrives; Add
            // would throw if the same ID were reported twice.
            if (e.UserState is NBTLibraryItem)
            {
                NBTLibraryItem nBTLibraryItem = e.UserState as NBTLibraryItem;
                CloudLibraryItem c = GetFilteredControl(nBTLibraryItem);
                if (c != null)
                {
                    _loadedLibraryCloudItems.Add(nBTLibraryItem.ID, c);
                }
            }
            else if (e.UserState is Guid)
            {
                // A Guid payload only reaches tiles currently in the map; reports for items that
                // are filtered out are ignored.
                Guid entityID = (Guid)e.UserState;
                if (_loadedLibraryCloudItems.ContainsKey(entityID))
                {
                    _loadedLibraryCloudItems[entityID].LoadThumbnail();
                }
            }
        }
        private void bgwEntryLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        private void RefreshLibraryItems_Click(object sender, EventArgs e)
        {
            // Wired to the type combo's SelectedIndexChanged, so a type change refilters
            // immediately without waiting for the timer, then records the applied text.
            FilterLibrary();
            NameFilter = txtName.Text;
            DescFilter = txtDescription.Text;
            flpLibraryItems.Focus();
        }
        private void LibraryItemCloud_Activated(object sender, EventArgs e)
        {
            flpLibraryItems.Focus();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            flpLibraryItems = new FlowLayoutPanel();
            pnlFilter = new Panel();
            cboEntityType = new ComboBox();
            lblEntityType = new Label();
            txtDescription = new TextBox();
            lblDescription = new Label();
            txtName = new TextBox();
            lblName = new Label();
            bgwEntryLoader = new BackgroundWorker();
            pnlFilter.SuspendLayout();
            SuspendLayout();
            // flpLibraryItems
            flpLibraryItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            flpLibraryItems.AutoScroll = true;
            flpLibraryItems.Location = new Point(0, 116);
            flpLibraryItems.Name = "flpLibraryItems";
            flpLibraryItems.Padding = new Padding(0, 6, 0, 0);
            flpLibraryItems.Size = new Size(582, 507);
            flpLibraryItems.TabIndex = 2;
            // pnlFilter
            pnlFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlFilter.Controls.Add(cboEntityType);
            pnlFilter.Controls.Add(lblEntityType);
            pnlFilter.Controls.Add(txtDescription);
            pnlFilter.Controls.Add(lblDescription);
            pnlFilter.Controls.Add(txtName);
            pnlFilter.Controls.Add(lblName);
            pnlFilter.Location = new Point(0, 7);
            pnlFilter.Name = "pnlFilter";
            pnlFilter.Size = new Size(582, 103);
            pnlFilter.TabIndex = 3;
            // cboEntityType
            cboEntityType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboEntityType.FormattingEnabled = true;
            cboEntityType.Location = new Point(76, 72);
            cboEntityType.Name = "cboEntityType";
            cboEntityType.Size = new Size(161, 21);
            cboEntityType.TabIndex = 5;
            cboEntityType.SelectedIndexChanged += new EventHandler(RefreshLibraryItems_Click);
            // lblEntityType
            lblEntityType.AutoSize = true;
            lblEntityType.Location = new Point(13, 76);
            lblEntityType.Name = "lblEntityType";
            lblEntityType.Size = new Size(31, 13);
            lblEntityType.TabIndex = 4;
            lblEntityType.Text = "Type:";
            // txtDescription
            txtDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtDescription.Location = new Point(76, 45);
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new Size(494, 20);
            txtDescription.TabIndex = 3;
            txtDescription.TextChanged += new EventHandler(txtDescription_TextChanged);
            txtDescription.KeyUp += new KeyEventHandler(txtDescription_KeyUp);
            // lblDescription
            lblDescription.AutoSize = true;
            lblDescription.Location = new Point(13, 48);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(60, 13);
            lblDescription.TabIndex = 2;
            lblDescription.Text = "Description:";
            // txtName
            txtName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtName.Location = new Point(76, 19);
            txtName.Name = "txtName";
            txtName.Size = new Size(494, 20);
            txtName.TabIndex = 1;
            txtName.TextChanged += new EventHandler(txtName_TextChanged);
            txtName.KeyUp += new KeyEventHandler(txtName_KeyUp);
            // lblName
            lblName.AutoSize = true;
            lblName.Location = new Point(13, 19);
            lblName.Name = "lblName";
            lblName.Size = new Size(35, 13);
            lblName.TabIndex = 0;
            lblName.Text = "Name:";
            // bgwEntryLoader
            bgwEntryLoader.DoWork += new DoWorkEventHandler(bgwEntryLoader_DoWork);
            bgwEntryLoader.ProgressChanged += new ProgressChangedEventHandler(bgwEntryLoader_ProgressChanged);
            bgwEntryLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwEntryLoader_RunWorkerCompleted);
            // LibraryItemCloud
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(582, 623);
            Controls.Add(pnlFilter);
            Controls.Add(flpLibraryItems);
            Name = "LibraryItemCloud";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Library Cloud";
            Activated += new EventHandler(LibraryItemCloud_Activated);
            Load += new EventHandler(LibraryItemCloud_Load);
            pnlFilter.ResumeLayout(false);
            pnlFilter.PerformLayout();
            ResumeLayout(false);
        }
    }
}
