/*
 * Runs a two-step find and replace over the working folder. A search worker scans the chosen
 * dimension for one block and returns its finds grouped in lists. The completion handler flattens
 * these into a checkable list view and keeps each find in its row's Tag. The replace worker later
 * takes the checked rows' finds back out of those tags and rewrites them with the replacement
 * block. Both workers share one progress handler, and neither is started while either is running.
 */
using Game.Blocks;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MCCToolChest.forms {
    /// <summary>
    /// Dialog that finds a block in one dimension of the working folder, lists where it stands,
    /// and replaces the checked finds with another block.
    /// </summary>
    public class BlockReplaceInteractive : Form {

        /// <summary>
        /// The folder both workers use; it is set once in the constructor.
        /// </summary>
        private string selectedFolder;
        private BackgroundWorker searchWorker;
        private BackgroundWorker replaceWorker;
        /// <summary>
        /// Set as soon as a replace starts; searches alone leave it false.
        /// </summary>
        private bool changesMade = false;
        public bool ChangesMade {
            set { changesMade = value; }
            get { return changesMade; }
        }

        private System.ComponentModel.IContainer components = null;
        private Panel searchPanel;
        private Label labelDimension;
        private ComboBox comboDimension;
        private Label labelSearchBlock;
        private ComboBox comboSearchBlock;
        private NumericUpDown searchDataUpDown;
        private Button searchButton;
        private ListView resultListView;
        private ColumnHeader blockColumnHeader;
        private ColumnHeader dataColumnHeader;
        private ColumnHeader xColumnHeader;
        private ColumnHeader yColumnHeader;
        private ColumnHeader zColumnHeader;
        private ColumnHeader regionColumnHeader;
        private ColumnHeader chunkColumnHeader;
        private Panel replacePanel;
        private Label labelReplaceBlock;
        private ComboBox comboReplaceBlock;
        private NumericUpDown replaceDataUpDown;
        private Button replaceButton;
        private ProgressBar progressBar;
        private Label labelStatus;

        public BlockReplaceInteractive(string workingFolder) {
            this.searchWorker = new BackgroundWorker();
            this.replaceWorker = new BackgroundWorker();
            this.selectedFolder = workingFolder;
            InitializeComponent();
            BuildComponent();
            InitWorker();
        }

        private void BuildComponent() {
            this.comboDimension.ValueMember = "Key";
            this.comboDimension.DisplayMember = "Value";
            this.comboDimension.DataSource = new BindingSource(Constants.dimensionNames, null);
            this.comboSearchBlock.DisplayMember = "IdName";
            this.comboSearchBlock.ValueMember = "Id";
            this.comboSearchBlock.DataSource = new List<Item>(BlockCatalog.Blocks);
            this.comboReplaceBlock.DisplayMember = "IdName";
            this.comboReplaceBlock.ValueMember = "Id";
            this.comboReplaceBlock.DataSource = new List<Item>(BlockCatalog.Blocks);
        }

        private void InitWorker() {
            this.searchWorker.DoWork += new DoWorkEventHandler(searchWorker_DoWork);
            this.searchWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            this.searchWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(searchWorker_Completed);
            this.searchWorker.WorkerReportsProgress = true;
            this.replaceWorker.DoWork += new DoWorkEventHandler(replaceWorker_DoWork);
            this.replaceWorker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            this.replaceWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(replaceWorker_Completed);
            this.replaceWorker.WorkerReportsProgress = true;
        }

        /// <summary>
        /// True while either worker runs, so a search and a replace never overlap and the list is
        /// not rebuilt during a replace.
        /// </summary>
        private bool IsBusy {
            get { return this.searchWorker.IsBusy || this.replaceWorker.IsBusy; }
        }

        private void searchButton_Click(object sender, EventArgs e) {
            if (!IsBusy && this.comboSearchBlock.SelectedValue != null) {
                // A data value of -1 finds the block whatever its data.
                Block searchBlock = new Block((int)this.comboSearchBlock.SelectedValue, (int)this.searchDataUpDown.Value);
                // Old finds are cleared before the search starts, so rows from an earlier search
                // never mix with new ones.
                this.resultListView.Items.Clear();
                // Only the block, dimension and folder from this parameter reach Search; its two
                // null slots go unused on this path.
                this.searchWorker.RunWorkerAsync(new SearchBlockParameter(searchBlock, (string)this.comboDimension.SelectedValue, null, this.selectedFolder, null));
            }
        }

        private void searchWorker_DoWork(object sender, DoWorkEventArgs e) {
            var param = e.Argument as SearchBlockParameter;
            // The dictionary Search returns travels through e.Result to searchWorker_Completed on
            // the UI thread.
            e.Result = new SearchBlockWorker(sender as BackgroundWorker).Search(param.SearchBlock, param.Dimension, param.OutFolderPath);
        }

        private void searchWorker_Completed(object sender, RunWorkerCompletedEventArgs e) {
            this.progressBar.Value = 0;
            var found = e.Result as Dictionary<string, List<BlockSearchResult>>;
            // A region whose search failed holds no list.
            foreach (BlockSearchResult result in found.Values.Where(list => list != null).SelectMany(list => list)) {
                // Each find becomes one row: block id, then data, X, Y, Z, region and the chunk as
                // "x, z"; for example a find in chunk 3, -2 shows "3, -2".
                ListViewItem item = new ListViewItem(result.BlockId.ToString());
                item.SubItems.Add(result.Data.ToString());
                item.SubItems.Add(result.X.ToString());
                item.SubItems.Add(result.Y.ToString());
                item.SubItems.Add(result.Z.ToString());
                item.SubItems.Add(result.Region);
                item.SubItems.Add(result.ChunkX + ", " + result.ChunkZ);
                // Rows start checked, so pressing Replace straight after a search replaces every
                // find.
                item.Checked = true;
                // The Tag keeps the find itself, which replaceButton_Click reads back; the text
                // columns are for display.
                item.Tag = result;
                this.resultListView.Items.Add(item);
            }
            // The row count equals the total size of all non-null lists.
            this.labelStatus.Text = this.resultListView.Items.Count + " blocks found";
        }

        private void replaceButton_Click(object sender, EventArgs e) {
            if (!IsBusy && this.comboReplaceBlock.SelectedValue != null) {
                // A data value of -1 keeps each block's data.
                Block replacementBlock = new Block((int)this.comboReplaceBlock.SelectedValue, (int)this.replaceDataUpDown.Value);
                // Only checked rows are sent, in list order; with none checked, the worker still
                // starts with an empty list.
                List<BlockSearchResult> changeBlockList = this.resultListView.CheckedItems.Cast<ListViewItem>().Select(item => item.Tag as BlockSearchResult).ToList();
                // The first item is the replacement block and the second the finds;
                // replaceWorker_DoWork casts the argument back to this same tuple type.
                this.replaceWorker.RunWorkerAsync(Tuple.Create(replacementBlock, changeBlockList));
                changesMade = true;
            }
        }

        private void replaceWorker_DoWork(object sender, DoWorkEventArgs e) {
            var param = e.Argument as Tuple<Block, List<BlockSearchResult>>;
            // The folder comes from the form field rather than the tuple, and no dimension is
            // passed to DoReplace.
            new ReplaceBlockWorker(sender as BackgroundWorker).DoReplace(param.Item1, param.Item2, this.selectedFolder);
        }

        private void replaceWorker_Completed(object sender, RunWorkerCompletedEventArgs e) {
            this.progressBar.Value = 0;
            // The finds are gone from the world now, so the list is cleared.
            this.resultListView.Items.Clear();
            this.labelStatus.Text = "replacement complete";
        }

        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            this.labelStatus.Text = e.UserState as string;
            // Percentages outside 1 to 100 leave the bar unchanged, keeping Value inside the bar's
            // default 0 to 100 range; the status text is updated either way.
            if (e.ProgressPercentage > 0 && e.ProgressPercentage <= 100) {
                this.progressBar.Value = e.ProgressPercentage;
            }
            // Refresh repaints the bar at once instead of waiting for the next paint message.
            this.progressBar.Refresh();
        }

        private void Load_Handler(object sender, EventArgs e) {
            this.Icon = MCCToolChest.Properties.Resources.tchest;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The result list is added to Controls before the two panels so that, under WinForms
        /// docking order, the top and bottom panels claim their strips first and the Fill list
        /// takes the space between.
        /// </summary>
        private void InitializeComponent() {
            this.searchPanel = new Panel();
            this.labelDimension = new Label();
            this.comboDimension = new ComboBox();
            this.labelSearchBlock = new Label();
            this.comboSearchBlock = new ComboBox();
            this.searchDataUpDown = new NumericUpDown();
            this.searchButton = new Button();
            this.resultListView = new ListView();
            this.blockColumnHeader = new ColumnHeader();
            this.dataColumnHeader = new ColumnHeader();
            this.xColumnHeader = new ColumnHeader();
            this.yColumnHeader = new ColumnHeader();
            this.zColumnHeader = new ColumnHeader();
            this.regionColumnHeader = new ColumnHeader();
            this.chunkColumnHeader = new ColumnHeader();
            this.replacePanel = new Panel();
            this.labelReplaceBlock = new Label();
            this.comboReplaceBlock = new ComboBox();
            this.replaceDataUpDown = new NumericUpDown();
            this.replaceButton = new Button();
            this.progressBar = new ProgressBar();
            this.labelStatus = new Label();
            this.searchPanel.SuspendLayout();
            ((ISupportInitialize)(this.searchDataUpDown)).BeginInit();
            this.replacePanel.SuspendLayout();
            ((ISupportInitialize)(this.replaceDataUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // searchPanel
            // 
            this.searchPanel.Controls.Add(this.labelDimension);
            this.searchPanel.Controls.Add(this.comboDimension);
            this.searchPanel.Controls.Add(this.labelSearchBlock);
            this.searchPanel.Controls.Add(this.comboSearchBlock);
            this.searchPanel.Controls.Add(this.searchDataUpDown);
            this.searchPanel.Controls.Add(this.searchButton);
            this.searchPanel.Dock = DockStyle.Top;
            this.searchPanel.Location = new Point(0, 0);
            this.searchPanel.Name = "searchPanel";
            this.searchPanel.Size = new Size(680, 36);
            this.searchPanel.TabIndex = 0;
            // 
            // labelDimension
            // 
            this.labelDimension.AutoSize = true;
            this.labelDimension.Location = new Point(8, 11);
            this.labelDimension.Name = "labelDimension";
            this.labelDimension.Size = new Size(56, 13);
            this.labelDimension.TabIndex = 0;
            this.labelDimension.Text = "Dimension";
            // 
            // comboDimension
            // 
            this.comboDimension.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDimension.FormattingEnabled = true;
            this.comboDimension.Location = new Point(70, 7);
            this.comboDimension.Name = "comboDimension";
            this.comboDimension.Size = new Size(100, 21);
            this.comboDimension.TabIndex = 1;
            // 
            // labelSearchBlock
            // 
            this.labelSearchBlock.AutoSize = true;
            this.labelSearchBlock.Location = new Point(182, 11);
            this.labelSearchBlock.Name = "labelSearchBlock";
            this.labelSearchBlock.Size = new Size(50, 13);
            this.labelSearchBlock.TabIndex = 2;
            this.labelSearchBlock.Text = "Find block";
            // 
            // comboSearchBlock
            // 
            this.comboSearchBlock.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboSearchBlock.FormattingEnabled = true;
            this.comboSearchBlock.Location = new Point(245, 7);
            this.comboSearchBlock.Name = "comboSearchBlock";
            this.comboSearchBlock.Size = new Size(220, 21);
            this.comboSearchBlock.TabIndex = 3;
            // 
            // searchDataUpDown
            // 
            this.searchDataUpDown.Location = new Point(475, 8);
            this.searchDataUpDown.Maximum = new decimal(15);
            this.searchDataUpDown.Minimum = new decimal(-1);
            this.searchDataUpDown.Name = "searchDataUpDown";
            this.searchDataUpDown.Size = new Size(45, 20);
            this.searchDataUpDown.TabIndex = 4;
            this.searchDataUpDown.Value = new decimal(-1);
            // 
            // searchButton
            // 
            this.searchButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.searchButton.Location = new Point(597, 6);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new Size(75, 23);
            this.searchButton.TabIndex = 5;
            this.searchButton.Text = "Search";
            this.searchButton.UseVisualStyleBackColor = true;
            this.searchButton.Click += new EventHandler(this.searchButton_Click);
            // 
            // resultListView
            // 
            this.resultListView.CheckBoxes = true;
            this.resultListView.Columns.AddRange(new ColumnHeader[] {
            this.blockColumnHeader,
            this.dataColumnHeader,
            this.xColumnHeader,
            this.yColumnHeader,
            this.zColumnHeader,
            this.regionColumnHeader,
            this.chunkColumnHeader});
            this.resultListView.Dock = DockStyle.Fill;
            this.resultListView.FullRowSelect = true;
            this.resultListView.Location = new Point(0, 36);
            this.resultListView.Name = "resultListView";
            this.resultListView.Size = new Size(680, 368);
            this.resultListView.TabIndex = 1;
            this.resultListView.UseCompatibleStateImageBehavior = false;
            this.resultListView.View = View.Details;
            // 
            // blockColumnHeader
            // 
            this.blockColumnHeader.Text = "Block";
            this.blockColumnHeader.Width = 80;
            // 
            // dataColumnHeader
            // 
            this.dataColumnHeader.Text = "Data";
            this.dataColumnHeader.Width = 50;
            // 
            // xColumnHeader
            // 
            this.xColumnHeader.Text = "X";
            this.xColumnHeader.Width = 70;
            // 
            // yColumnHeader
            // 
            this.yColumnHeader.Text = "Y";
            this.yColumnHeader.Width = 50;
            // 
            // zColumnHeader
            // 
            this.zColumnHeader.Text = "Z";
            this.zColumnHeader.Width = 70;
            // 
            // regionColumnHeader
            // 
            this.regionColumnHeader.Text = "Region";
            this.regionColumnHeader.Width = 150;
            // 
            // chunkColumnHeader
            // 
            this.chunkColumnHeader.Text = "Chunk";
            this.chunkColumnHeader.Width = 80;
            // 
            // replacePanel
            // 
            this.replacePanel.Controls.Add(this.labelReplaceBlock);
            this.replacePanel.Controls.Add(this.comboReplaceBlock);
            this.replacePanel.Controls.Add(this.replaceDataUpDown);
            this.replacePanel.Controls.Add(this.replaceButton);
            this.replacePanel.Controls.Add(this.progressBar);
            this.replacePanel.Controls.Add(this.labelStatus);
            this.replacePanel.Dock = DockStyle.Bottom;
            this.replacePanel.Location = new Point(0, 404);
            this.replacePanel.Name = "replacePanel";
            this.replacePanel.Size = new Size(680, 66);
            this.replacePanel.TabIndex = 2;
            // 
            // labelReplaceBlock
            // 
            this.labelReplaceBlock.AutoSize = true;
            this.labelReplaceBlock.Location = new Point(170, 11);
            this.labelReplaceBlock.Name = "labelReplaceBlock";
            this.labelReplaceBlock.Size = new Size(70, 13);
            this.labelReplaceBlock.TabIndex = 0;
            this.labelReplaceBlock.Text = "Replace with";
            // 
            // comboReplaceBlock
            // 
            this.comboReplaceBlock.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboReplaceBlock.FormattingEnabled = true;
            this.comboReplaceBlock.Location = new Point(245, 7);
            this.comboReplaceBlock.Name = "comboReplaceBlock";
            this.comboReplaceBlock.Size = new Size(220, 21);
            this.comboReplaceBlock.TabIndex = 1;
            // 
            // replaceDataUpDown
            // 
            this.replaceDataUpDown.Location = new Point(475, 8);
            this.replaceDataUpDown.Maximum = new decimal(15);
            this.replaceDataUpDown.Minimum = new decimal(-1);
            this.replaceDataUpDown.Name = "replaceDataUpDown";
            this.replaceDataUpDown.Size = new Size(45, 20);
            this.replaceDataUpDown.TabIndex = 2;
            this.replaceDataUpDown.Value = new decimal(-1);
            // 
            // replaceButton
            // 
            this.replaceButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.replaceButton.Location = new Point(597, 6);
            this.replaceButton.Name = "replaceButton";
            this.replaceButton.Size = new Size(75, 23);
            this.replaceButton.TabIndex = 3;
            this.replaceButton.Text = "Replace";
            this.replaceButton.UseVisualStyleBackColor = true;
            this.replaceButton.Click += new EventHandler(this.replaceButton_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(10, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(265, 23);
            this.progressBar.TabIndex = 4;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(282, 42);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(19, 13);
            this.labelStatus.TabIndex = 5;
            this.labelStatus.Text = "";
            // 
            // BlockReplaceInteractive
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(680, 470);
            this.Controls.Add(this.resultListView);
            this.Controls.Add(this.replacePanel);
            this.Controls.Add(this.searchPanel);
            this.Name = "BlockReplaceInteractive";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find and Replace Block";
            this.Load += new EventHandler(this.Load_Handler);
            this.searchPanel.ResumeLayout(false);
            this.searchPanel.PerformLayout();
            ((ISupportInitialize)(this.searchDataUpDown)).EndInit();
            this.replacePanel.ResumeLayout(false);
            this.replacePanel.PerformLayout();
            ((ISupportInitialize)(this.replaceDataUpDown)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
