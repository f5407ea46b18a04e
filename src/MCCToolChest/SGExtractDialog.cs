/*
 * Shows a small progress dialog that runs one save-game operation on a BackgroundWorker as soon as
 * the form is shown. Each constructor stores the paths, parameters and run type in fields. The
 * Shown handler packs these into RunArgs and starts the worker. DoWork picks an operation by
 * RunType and passes the worker to MCSupport, WorldExporter or IndexExtractor so they can report
 * progress, which updates the label and the bar. On completion, the dialog hides, reports any
 * error, shows a ConversionStatus dialog if a conversion produced a status, and closes.
 */
using Converters;
using Converters2;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MCCToolChest
{
    public class SGExtractDialog : Form
    {
        private IContainer components;
        private BackgroundWorker backgroundWorker;
        private Label statusLabel;
        private ProgressBar extractBar;
        private string pcPath;
        private string filePath;
        private string folderPath;
        private RunTypes runType;
        private Dictionary<string, ModifiedFile> modifiedFiles;
        private ConvertParameters convertParameters;
        /// <summary>
        /// This array is indexed by (int)runType in the Shown handler, so its six entries must
        /// follow the numeric order of RunTypes. A value above 5 would throw there.
        /// </summary>
        private string[] runTitles;
        /// <summary>
        /// Only the three conversion branches set this field, and they set it on the worker thread.
        /// When it is non-null, the completion handler, which runs on the UI thread, opens a
        /// ConversionStatus dialog.
        /// </summary>
        private ConvertStatus convertStatus;

        /// <summary>
        /// Every other constructor chains to this one, so the titles, the controls and the worker
        /// settings always exist before the fields are filled in.
        /// </summary>
        public SGExtractDialog()
        {
            string[] strArray1 = new string[] { "Loading", "Creating ", "Saving ", "Converting FromConsoleSaveFile", "Converting ToConsoleSaveFile", "ToConsoleSaveFile" };
            this.runTitles = strArray1;
            this.InitializeComponent();
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// Fields that a constructor does not set stay null and are passed to the worker as null.
        /// </summary>
        public SGExtractDialog(string folderPath, RunTypes runType) : this()
        {
            this.folderPath = folderPath;
            this.runType = runType;
        }

        public SGExtractDialog(string folderPath, ConvertParameters convertParameters, RunTypes runType) : this()
        {
            this.folderPath = folderPath;
            this.convertParameters = convertParameters;
            this.runType = runType;
        }

        public SGExtractDialog(string pcPath, string folderPath, ConvertParameters convertParameters, RunTypes runType) : this()
        {
            this.pcPath = pcPath;
            this.folderPath = folderPath;
            this.convertParameters = convertParameters;
            this.runType = runType;
        }

        /// <summary>
        /// filePath is also what DetectGameType reads, so the Run type needs this constructor or
        /// the one below it.
        /// </summary>
        public SGExtractDialog(string filePath, string folderPath, RunTypes runType) : this()
        {
            this.filePath = filePath;
            this.folderPath = folderPath;
            this.runType = runType;
        }

        /// <summary>
        /// Adds the modified-file map, and only the Save branch of DoWork uses it.
        /// </summary>
        public SGExtractDialog(string filePath, string folderPath, RunTypes runType, Dictionary<string, ModifiedFile> modifiedFiles) : this(filePath, folderPath, runType)
        {
            this.modifiedFiles = modifiedFiles;
        }

        /// <summary>
        /// Runs on the worker thread with the RunArgs built in the Shown handler. All three helpers
        /// are created whatever the run type is. An exception thrown here reaches the completion
        /// handler as c.Error.
        /// </summary>
        private void BackgroundWorker_DoWork(object b, DoWorkEventArgs c)
        {
            BackgroundWorker worker = b as BackgroundWorker;
            worker.WorkerReportsProgress = true;
            RunArgs args = c.Argument as RunArgs;
            MCSupport support = new MCSupport(worker);
            WorldExporter exporter = new WorldExporter(worker);
            IndexExtractor extractor = new IndexExtractor(worker);
            if (args.RunType == RunTypes.Run)
            {
                // Sets the static Working.GameType from the file name. If the result matches none
                // of the three branches, the Run type does nothing.
                this.DetectGameType();
                if (Working.GameType == GameTypes.GameType2.PS3)
                {
                    support.ExtractSaveGame(args.FilePath, args.FolderPath, false);
                }
                else if (Working.GameType == GameTypes.GameType2.Xbox360)
                {
                    exporter.ExportFiles(args.FilePath, args.FolderPath, false);
                }
                else if (Working.GameType == GameTypes.GameType2.WiiU)
                {
                    extractor.ExtractArchive(args.FilePath, args.FolderPath, false);
                }
            }
            else if (args.RunType == RunTypes.Create)
            {
                support.CreateSaveGame(args.FolderPath, false);
            }
            else if (args.RunType == RunTypes.Save)
            {
                support.SaveFiles(args.FolderPath, args.ModifiedFiles);
            }
            else if (args.RunType == RunTypes.ConvertToPC)
            {
                // The status is kept in a field so that the completion handler can show it after
                // the worker finishes.
                this.convertStatus = support.ConvertToPC(args.FolderPath, args.ConvertParameters);
            }
            else if (args.RunType == RunTypes.ConvertFromPC)
            {
                this.convertStatus = support.ConvertFromPC(args.PcPath, args.FolderPath, args.ConvertParameters);
            }
            else if (args.RunType == RunTypes.ConvertToConsole)
            {
                this.convertStatus = support.ConvertToConsole(args.FolderPath, args.ConvertParameters);
            }
        }

        /// <summary>
        /// Runs on the UI thread. If UserState is not a string, the label text becomes null.
        /// </summary>
        private void BackgroundWorker_ProgressChanged(object b, ProgressChangedEventArgs c)
        {
            this.statusLabel.Text = c.UserState as string;
            this.statusLabel.Refresh();
            // 0x65 is 101, so only values from 1 to 100 reach ProgressBar.Value, which throws
            // outside its Minimum to Maximum range. A value of 0 leaves the bar where it was.
            if ((c.ProgressPercentage > 0) && (c.ProgressPercentage < 0x65))
            {
                this.extractBar.Value = c.ProgressPercentage;
            }
            this.extractBar.Refresh();
        }

        /// <summary>
        /// The form is hidden first, so the error box and the status dialog appear without the
        /// progress window behind them. IsBusy is already false here, so the Close call at the end
        /// is not cancelled by the FormClosing handler.
        /// </summary>
        private void BackgroundWorker_RunWorkerCompleted(object b, RunWorkerCompletedEventArgs c)
        {
            base.Visible = false;
            if (c.Error != null)
            {
                MessageBox.Show(this, c.Error.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            if (this.convertStatus != null)
            {
                ConversionStatus status = new ConversionStatus(this.convertStatus);
                status.ShowDialog(this);
            }
            base.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.backgroundWorker = new BackgroundWorker();
            this.statusLabel = new Label();
            this.extractBar = new ProgressBar();
            base.SuspendLayout();
            this.backgroundWorker.DoWork += new DoWorkEventHandler(this.BackgroundWorker_DoWork);
            this.backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(this.BackgroundWorker_ProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.BackgroundWorker_RunWorkerCompleted);
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 0x2f);
            this.statusLabel.Name = "StatusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0x23, 13);
            this.statusLabel.TabIndex = 0;
            this.statusLabel.Text = "Status";
            this.extractBar.Location = new System.Drawing.Point(12, 12);
            this.extractBar.Name = "ExtractBar";
            this.extractBar.Size = new System.Drawing.Size(0x17e, 0x17);
            this.extractBar.TabIndex = 1;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(0x196, 0x4f);
            base.ControlBox = false;
            base.Controls.Add(this.extractBar);
            base.Controls.Add(this.statusLabel);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "ExtractDialog";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Loading";
            base.FormClosing += new FormClosingEventHandler(this.SGExtractDialog_FormClosing);
            base.Shown += new EventHandler(this.SGExtractDialog_Shown);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Together with ControlBox being false, this keeps the dialog open while the worker is
        /// running.
        /// </summary>
        private void SGExtractDialog_FormClosing(object b, FormClosingEventArgs c)
        {
            if (this.backgroundWorker.IsBusy)
            {
                c.Cancel = true;
            }
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending, so work stops only if the code running in
        /// DoWork checks that flag.
        /// </summary>
        private void CancelWork(object b, EventArgs c)
        {
            if (this.backgroundWorker.WorkerSupportsCancellation)
            {
                this.backgroundWorker.CancelAsync();
            }
        }

        /// <summary>
        /// The work starts from Shown rather than from the constructor, so the dialog is on screen
        /// before progress reports arrive. The title is chosen from runTitles by the run type.
        /// </summary>
        private void SGExtractDialog_Shown(object b, EventArgs c)
        {
            this.Text = this.runTitles[(int) this.runType];
            RunArgs argument = new RunArgs {
                RunType = this.runType,
                FilePath = this.filePath,
                FolderPath = this.folderPath,
                PcPath = this.pcPath,
                ConvertParameters = this.convertParameters,
                ModifiedFiles = this.modifiedFiles
            };
            this.backgroundWorker.RunWorkerAsync(argument);
        }

        private void DetectGameType()
        {
            // Only the file name is passed, without its directory.
            Working.DetectGameTypeFromName(Path.GetFileName(this.filePath));
        }
    }
}
