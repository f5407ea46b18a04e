/*
 * Runs a biome replacement over a world folder on a background thread, with progress shown in this
 * dialog. The embedded config control supplies the list of biome changes, and the combo box
 * supplies the dimension key. Clicking the button bundles both with the working folder and passes
 * them to a BackgroundWorker. The worker reports status text and a percentage to the label and
 * progress bar. When it finishes, the bar is reset and either success or the error message is
 * shown.
 */
using MCCToolChest.forms;
using MCCToolChest.controls;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using StringLookup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace MCCToolChest.forms {
    public class BiomeReplaceGlobal : Form {

        private string selectedFolder;
        private BackgroundWorker worker;
        private bool changesMade = false;
        /// <summary>
        /// Set to true as soon as a run is started, whether or not it later succeeds, so the caller
        /// can tell that the folder may have been modified.
        /// </summary>
        public bool ChangesMade {
            set { changesMade = value; }
            get {return changesMade;}
        }

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel1;
        private Button button1;
        private ComboBox comboDimension;
        private ProgressBar progressBar;
        private Label labelStatus;
        private Label label1;
        private ReplaceBiomeConfig replaceBiomeConfig1;

        /// <summary>
        /// InitializeComponent must run before BuildComponent, because the combo box that
        /// BuildComponent binds is created there.
        /// </summary>
        public BiomeReplaceGlobal(string workingFolder) {
            this.worker = new BackgroundWorker();
            this.selectedFolder = workingFolder;
            InitializeComponent();
            BuildComponent();
            InitWorker();
        }

        private void BuildComponent() {
            // The combo box shows each entry's Value and returns its Key as SelectedValue, which
            // startWorker casts to string.
            this.comboDimension.ValueMember = "Key";
            this.comboDimension.DisplayMember = "Value";
            this.comboDimension.DataSource = new BindingSource(Constants.dimensionNames, null);
        }

        private void button1_Click(object arg1, EventArgs arg2) {
            // Clicks during a run are ignored, because RunWorkerAsync throws if the worker is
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
            List<BiomeChange> biomeReplaceList = replaceBiomeConfig1.BuildBiomeChangeList();
            string dimension = (string)this.comboDimension.SelectedValue;
            ReplaceBiomeGlobalParameter param = new ReplaceBiomeGlobalParameter(dimension, biomeReplaceList, this.selectedFolder);

            this.worker.RunWorkerAsync(param);
        }

        /// <summary>
        /// Runs on a worker thread, so it must not touch controls; any exception it throws surfaces
        /// as arg2.Error in worker_Completed.
        /// </summary>
        private void worker_DoWork(object arg1, DoWorkEventArgs arg2) {

            var wrk = arg1 as BackgroundWorker;
            var param = arg2.Argument as ReplaceBiomeGlobalParameter;
            ReplaceBiomeGlobalWorker replaceGlobal = new ReplaceBiomeGlobalWorker(wrk);
            replaceGlobal.DoReplace(param.Dimension, param.ReplacementBiomeList, param.OutFolderPath);
        }

        private void worker_ProgressChanged(object arg1, ProgressChangedEventArgs arg2) {
            this.labelStatus.Text = arg2.UserState as string;
            // Only positive percentages move the bar, so a status-only report with 0 changes the
            // label text but leaves the bar where it was.
            if (arg2.ProgressPercentage > 0) {
                this.progressBar.Value = arg2.ProgressPercentage;
            }
            this.progressBar.Refresh();
        }
        private void worker_Completed(object arg1, RunWorkerCompletedEventArgs arg2) {
            // The bar returns to zero after both success and failure, ready for another run.
            this.progressBar.Value = 0;
            if (arg2.Error != null) {
                this.labelStatus.Text = "replacement failed: " + arg2.Error.Message;
            } else {
                this.labelStatus.Text = "replacement complete";
            }
        }

        private void Load_Handler(object arg1, EventArgs arg2) {
            this.Icon = MCCToolChest.Properties.Resources.tchest;
        }

       protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panel1 = new Panel();
            this.label1 = new Label();
            this.labelStatus = new Label();
            this.progressBar = new ProgressBar();
            this.comboDimension = new ComboBox();
            this.button1 = new Button();
            this.replaceBiomeConfig1 = new ReplaceBiomeConfig();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.replaceBiomeConfig1, 0, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = StringTable.GetString(8152);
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
            this.panel1.Name = StringTable.GetString(8564);
            this.panel1.Size = new Size(816, 34);
            this.panel1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(574, 11);
            this.label1.Margin = new Padding(0);
            this.label1.Name = StringTable.GetString(8190);
            this.label1.Size = new Size(56, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = StringTable.GetString(25506);
            this.label1.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new Point(282, 13);
            this.labelStatus.Name = StringTable.GetString(25528);
            this.labelStatus.Size = new Size(19, 13);
            this.labelStatus.TabIndex = 3;
            this.labelStatus.Text = StringTable.GetString(17638);
            // 
            // progressBar
            // 
            this.progressBar.Location = new Point(10, 6);
            this.progressBar.Name = StringTable.GetString(25550);
            this.progressBar.Size = new Size(265, 23);
            this.progressBar.TabIndex = 2;
            // 
            // comboDimension
            // 
            this.comboDimension.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboDimension.FormattingEnabled = true;
            this.comboDimension.Location = new Point(631, 6);
            this.comboDimension.Name = StringTable.GetString(25590);
            this.comboDimension.Size = new Size(89, 21);
            this.comboDimension.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.button1.Location = new Point(728, 6);
            this.button1.Name = StringTable.GetString(25610);
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = StringTable.GetString(25634);
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // replaceBiomeConfig1
            // 
            this.replaceBiomeConfig1.Dock = DockStyle.Fill;
            this.replaceBiomeConfig1.Location = new Point(3, 3);
            this.replaceBiomeConfig1.Name = StringTable.GetString(24984);
            this.replaceBiomeConfig1.Size = new Size(816, 511);
            this.replaceBiomeConfig1.TabIndex = 2;
            // 
            // BiomeReplaceGlobal
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(822, 557);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = StringTable.GetString(30210);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.GetString(30250);
            this.Load += new EventHandler(this.Load_Handler);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
