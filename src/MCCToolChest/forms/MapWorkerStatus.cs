/*
 * Runs a map image conversion on a BackgroundWorker while a small dialog shows its progress. The
 * constructor builds the controls, wires the worker's events and stores the parameters. The form's
 * Load event then starts the worker with those parameters as its argument. The conversion runs off
 * the UI thread, progress reports update the label and bar, and on completion any error is shown
 * before the dialog closes itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.MCSBCode.Workers;
using MCCToolChest.model.Parameter;

using System.Runtime.CompilerServices;
using StringLookup;

namespace MCCToolChest.forms
{
    public class MapWorkerStatus : Form
    {
        private MapConverterParameters parameters;
        private BackgroundWorker worker;
        private IContainer components;
        private ProgressBar progressBar;
        private Label statusLabel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MapWorkerStatus(MapConverterParameters parms)
        {
            // The worker must exist before InitializeWorker subscribes to its events.
            worker = new BackgroundWorker();
            InitializeComponent();
            InitializeWorker();
            // Assigning this after wiring works because the worker reads it only when Load fires,
            // which is after construction.
            parameters = parms;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MapWorkerStatus_Load(object sender, EventArgs e)
        {
            StartWorker();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeWorker()
        {
            worker.DoWork += Worker_DoWork;
            worker.ProgressChanged += Worker_ProgressChanged;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            // Without this, a ReportProgress call on the worker throws InvalidOperationException.
            worker.WorkerReportsProgress = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartWorker()
        {
            worker.RunWorkerAsync(parameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker backgroundWorker = sender as BackgroundWorker;
            // Any exception raised here, whether from a null argument or from the conversion,
            // arrives as e.Error in Worker_RunWorkerCompleted.
            MapConverterParameters p = e.Argument as MapConverterParameters;
            MapConverterWorker converter = new MapConverterWorker(backgroundWorker);
            converter.ConvertImage(p.Width, p.Height, p.Image, p.MapList, p.Index, p.RetainPerspective, p.Interpolate);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            statusLabel.Text = e.UserState as string;
            // A zero percentage updates only the text, so the bar keeps its last value.
            if (e.ProgressPercentage > 0)
            {
                progressBar.Value = e.ProgressPercentage;
            }
            // Refresh repaints at once instead of waiting for the next paint cycle.
            statusLabel.Refresh();
            progressBar.Refresh();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show(this, e.Error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The dialog has no control box, so this is how it closes, either on success or after
            // the error box is dismissed.
            Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            progressBar = new ProgressBar();
            statusLabel = new Label();
            SuspendLayout();
            progressBar.Location = new Point(12, 26);
            progressBar.Name = StringTable.Get(35970);
            progressBar.Size = new Size(426, 23);
            progressBar.TabIndex = 0;
            statusLabel.AutoSize = true;
            statusLabel.Location = new Point(15, 11);
            statusLabel.Name = StringTable.Get(25528);
            statusLabel.Size = new Size(35, 13);
            statusLabel.TabIndex = 1;
            statusLabel.Text = StringTable.Get(8190);
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(451, 66);
            ControlBox = false;
            Controls.Add(statusLabel);
            Controls.Add(progressBar);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Name = StringTable.Get(36008);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringTable.Get(36042);
            Load += MapWorkerStatus_Load;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
