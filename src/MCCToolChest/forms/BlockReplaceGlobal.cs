/*
 * Collects replacement rules from an embedded editor, then runs them over one chosen dimension on
 * a BackgroundWorker. The worker splits the run into one job per region file, each processed on
 * the thread pool by its own ReplaceBlocksGlobal instance. It polls the jobs' chunk counters to
 * report progress to the UI thread. All jobs receive the same rule list, dimension and folder, and
 * each signals completion through its own ManualResetEvent.
 */
using MCCToolChest.controls;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace MCCToolChest.forms {
    /// <summary>
    /// Dialog that applies a list of block replacement rules to every region of one dimension in
    /// the working folder.
    /// </summary>
    public class BlockReplaceGlobal : Form {

        private string selectedFolder;
        private BackgroundWorker worker;
        /// <summary>
        /// Set when a replacement run starts, whether or not it finishes, and exposed through
        /// ChangesMade.
        /// </summary>
        private bool changesMade = false;
        public bool ChangesMade {
            set { changesMade = value; }
            get { return changesMade; }
        }

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button button1;
        private ComboBox comboDimension;
        private ProgressBar progressBar;
        private Label labelStatus;
        private Label label1;
        private ReplaceBlockConfig replaceBlockConfig1;

        public BlockReplaceGlobal(string workingFolder) {
            this.worker = new BackgroundWorker();
            this.selectedFolder = workingFolder;
            InitializeComponent();
            BuildComponent();
            InitWorker();
        }

        private void BuildComponent() {
            // Binds to Constants.dimensionNames entries: Key is the value handed to the worker,
            // Value is the text shown.
            this.comboDimension.ValueMember = "Key";
            this.comboDimension.DisplayMember = "Value";
            this.comboDimension.DataSource = new BindingSource(Constants.dimensionNames, null);
            this.replaceBlockConfig1.SetReset(false);
        }

        private void button1_Click(object arg1, EventArgs arg2) {
            // Clicks during a run are ignored, since RunWorkerAsync throws if the worker is
            // already busy.
            if (!this.worker.IsBusy) {
                startWorker();
                changesMade = true;
            }
        }

        private void InitWorker() {
            this.worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            this.worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
            this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_Completed);
            this.worker.WorkerReportsProgress = true;
        }

        private void startWorker() {
            // The whole dimension goes to the worker in one parameter; it makes one per region.
            List<BlockChange> blockReplaceList = replaceBlockConfig1.BuildBlockChangeList();
            string dimension = (string)this.comboDimension.SelectedValue;
            // Region and done event are left null here; worker_DoWork fills them in for each job
            // it creates.
            this.worker.RunWorkerAsync(new ReplaceBlockGlobalParameter(dimension, null, blockReplaceList, this.selectedFolder, null));
        }

        /// <summary>
        /// Replaces the four regions in parallel on the thread pool and polls their chunk counts
        /// until none is waiting.
        /// </summary>
        private void worker_DoWork(object arg1, DoWorkEventArgs arg2) {
            var wrk = arg1 as BackgroundWorker;
            var param = arg2.Argument as ReplaceBlockGlobalParameter;
            List<ReplaceBlockGlobalParameter> jobs = new List<ReplaceBlockGlobalParameter>();
            foreach (string region in Constants.regionFileNames) {
                ReplaceBlockGlobalParameter job = new ReplaceBlockGlobalParameter(param.Dimension, region,
                    param.ReplacementBlockList, param.OutFolderPath, new ManualResetEvent(false));
                // Each job gets a fresh ReplaceBlocksGlobal and its own unsignaled event, so no
                // two jobs share a replacer instance.
                ThreadPool.QueueUserWorkItem(new WaitCallback(new ReplaceBlocksGlobal().Replace), job);
                jobs.Add(job);
            }
            // Progress counts Constants.regionSizes[dimension] chunks per region; for example with
            // four jobs and a size of 1024, chunkTotal is 4096 and 2048 processed chunks report 50
            // percent.
            int chunkTotal = Constants.regionSizes[param.Dimension] * jobs.Count;
            // Polls every 100 ms while any job still reports the Wait state, summing all counters
            // each time.
            while (jobs.Exists(job => job.ProcessState == ProcessStateType.Wait)) {
                int count = jobs.Sum(job => job.ChunkProcessedCount);
                wrk.ReportProgress(count * 100 / chunkTotal, $"Progress : {count} / {chunkTotal} chunk processed");
                Thread.Sleep(100);
            }
            // The polling loop only drives progress; WaitAll blocks until every job has set its
            // DoneEvent, so RunWorkerCompleted cannot fire before then.
            WaitHandle.WaitAll(jobs.Select(job => job.DoneEvent).ToArray());
        }

        private void worker_ProgressChanged(object arg1, ProgressChangedEventArgs arg2) {
            this.labelStatus.Text = arg2.UserState as string;
            // A zero percentage leaves the bar where it was, but the status text is still updated.
            if (arg2.ProgressPercentage > 0) {
                this.progressBar.Value = arg2.ProgressPercentage;
            }
            this.progressBar.Refresh();
        }

        private void worker_Completed(object arg1, RunWorkerCompletedEventArgs arg2) {
            // Runs on the UI thread after DoWork returns, resetting the bar for the next run.
            this.progressBar.Value = 0;
            this.labelStatus.Text = "replacement complete";
        }

        private void Load_Handler(object arg1, EventArgs arg2) {
            this.Icon = MCCToolChest.Properties.Resources.tchest;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The rule editor fills the top table row, and a fixed 40-pixel row below holds the
        /// progress bar, status, dimension picker and Replace button.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.labelStatus = new Label();
            this.progressBar = new ProgressBar();
            this.comboDimension = new ComboBox();
            this.button1 = new Button();
            this.replaceBlockConfig1 = new ReplaceBlockConfig();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.replaceBlockConfig1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(822, 557);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.labelStatus);
            this.panel1.Controls.Add(this.progressBar);
            this.panel1.Controls.Add(this.comboDimension);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 520);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(816, 34);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(574, 11);
            this.label1.Margin = new Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(56, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Dimension";
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(282, 13);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(19, 13);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = "";
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(10, 6);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(265, 23);
            this.progressBar.TabIndex = 2;
            // 
            // comboDimension
            // 
            this.comboDimension.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDimension.FormattingEnabled = true;
            this.comboDimension.Location = new Point(631, 6);
            this.comboDimension.Name = "comboDimension";
            this.comboDimension.Size = new Size(89, 21);
            this.comboDimension.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.Location = new Point(728, 6);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Replace";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // replaceBlockConfig1
            // 
            this.replaceBlockConfig1.Dock = DockStyle.Fill;
            this.replaceBlockConfig1.Location = new Point(3, 3);
            this.replaceBlockConfig1.Name = "replaceBlockConfig1";
            this.replaceBlockConfig1.Size = new Size(816, 511);
            this.replaceBlockConfig1.TabIndex = 2;
            // 
            // BlockReplaceGlobal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(822, 557);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "BlockReplaceGlobal";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Replace Blocks";
            this.Load += new EventHandler(this.Load_Handler);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
