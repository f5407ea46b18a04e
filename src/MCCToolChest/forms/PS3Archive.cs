/*
 * Runs two file dialogs and then one PS3ARCWorker call per button: extracting asks for the archive
 * first and the target folder second, building asks for the source folder first and the output
 * path second. A handler goes on only while each dialog returns non-blank text, and the folder
 * passes through FileUtils.CheckFolderSep before it reaches the worker. The status label changes
 * only after the worker call returns, so it keeps its old text if that call throws.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MCCToolChest.MCSBCode.Workers;
using MCCToolChest.utils;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Unpacks a PS3 .arc archive into a folder, or packs a folder into one, with PS3ARCWorker.
    /// </summary>
    public class PS3Archive : Form
    {
        /// <summary>
        /// Filter text pairs a description with a pattern; both the open and the save dialog use
        /// it, with the .arc pair listed first.
        /// </summary>
        private const string ArcFilter = "PS3 archives (*.arc)|*.arc|All files (*.*)|*.*";

        private IContainer components;
        private Button extractButton;
        private Button buildButton;
        private Label statusLabel;

        public PS3Archive()
        {
            InitializeComponent();
        }

        private void OnExtractClick(object sender, EventArgs e)
        {
            string arcPath = FileUtils.ShowOpenFileDialog("Open PS3 archive", ArcFilter, null, null);
            if (!String.IsNullOrWhiteSpace(arcPath))
            {
                string folder = FileUtils.OpenFolderDialog(null, "Folder to extract the archive into");
                if (!String.IsNullOrWhiteSpace(folder))
                {
                    new PS3ARCWorker().ExtractArchive(arcPath, FileUtils.CheckFolderSep(folder));
                    // Shows the folder as the user chose it, not the value CheckFolderSep
                    // returned.
                    statusLabel.Text = "Extracted to " + folder;
                }
            }
        }

        private void OnBuildClick(object sender, EventArgs e)
        {
            string folder = FileUtils.OpenFolderDialog(null, "Folder to pack into an archive");
            if (!String.IsNullOrWhiteSpace(folder))
            {
                string arcPath = FileUtils.ShowSaveFileDialog("Save PS3 archive", ArcFilter, null, null);
                if (!String.IsNullOrWhiteSpace(arcPath))
                {
                    new PS3ARCWorker().BuildArchive(arcPath, FileUtils.CheckFolderSep(folder));
                    statusLabel.Text = "Built " + arcPath;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.extractButton = new Button();
            this.buildButton = new Button();
            this.statusLabel = new Label();
            this.SuspendLayout();
            // 
            // extractButton
            // 
            this.extractButton.Location = new System.Drawing.Point(12, 12);
            this.extractButton.Name = "extractButton";
            this.extractButton.Size = new System.Drawing.Size(120, 23);
            this.extractButton.TabIndex = 0;
            this.extractButton.Text = "Extract Archive...";
            this.extractButton.Click += new EventHandler(this.OnExtractClick);
            // 
            // buildButton
            // 
            this.buildButton.Location = new System.Drawing.Point(138, 12);
            this.buildButton.Name = "buildButton";
            this.buildButton.Size = new System.Drawing.Size(120, 23);
            this.buildButton.TabIndex = 1;
            this.buildButton.Text = "Build Archive...";
            this.buildButton.Click += new EventHandler(this.OnBuildClick);
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new System.Drawing.Point(12, 47);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(0, 13);
            this.statusLabel.TabIndex = 2;
            // 
            // PS3Archive
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 72);
            this.Controls.Add(this.extractButton);
            this.Controls.Add(this.buildButton);
            this.Controls.Add(this.statusLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PS3Archive";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "PS3 Archive";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
