using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MCCToolChest.Events;
using MCCToolChest.model;
using MCCToolChest.utils;

namespace MCCToolChest.Controls
{
    /// <summary>
    /// Lists the worlds in the PC game's saves folder. Picking one raises WorldSelected with its
    /// folder; the folder button asks for another place instead.
    /// </summary>
    public class MCWorldList : UserControl
    {
        public event EventHandler WorldSelected;
        public event EventHandler CancelClick;
        public event EventHandler FolderClick;

        public MCWorldList()
        {
            InitializeComponent();
        }

        public void SetDisplayType(PCSelectDisplayType displayType)
        {
            // Any type other than Source gets the texts for the world to convert to.
            if (displayType == PCSelectDisplayType.Source)
            {
                titleLabel.Text = "Select the world to convert from";
                folderButton.Text = "Other Folder...";
            }
            else
            {
                titleLabel.Text = "Select the world to convert to";
                folderButton.Text = "New World";
            }
        }

        /// <summary>
        /// One row for each folder in the saves folder.
        /// </summary>
        public void LoadWorldList()
        {
            worldListView.Items.Clear();
            string savesFolder = Utils.GetMCSaveFolder();
            // A missing saves folder leaves the list empty and raises nothing.
            if (!Directory.Exists(savesFolder))
                return;
            foreach (string folder in Directory.GetDirectories(savesFolder))
            {
                ListViewItem item = new ListViewItem(Path.GetFileName(folder));
                // Tag holds the folder path after CheckFolderSep, and WorldSelected passes it on
                // with the row's text.
                item.Tag = FileUtils.CheckFolderSep(folder);
                worldListView.Items.Add(item);
            }
        }

        /// <summary>
        /// Also runs on a double-click in the list.
        /// </summary>
        private void selectButton_Click(object sender, EventArgs e)
        {
            // With nothing selected nothing happens. MultiSelect is off, so the first selected row
            // is the only one.
            if (worldListView.SelectedItems.Count == 0)
                return;
            ListViewItem item = worldListView.SelectedItems[0];
            WorldSelected?.Invoke(this, new PCWorldEventArgs(item.Text, (string)item.Tag));
        }

        private void folderButton_Click(object sender, EventArgs e)
        {
            FolderClick?.Invoke(this, EventArgs.Empty);
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            CancelClick?.Invoke(this, EventArgs.Empty);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label titleLabel;
        private ListView worldListView;
        private Panel buttonPanel;
        private Button selectButton;
        private Button folderButton;
        private Button cancelButton;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// worldListView is added first, so it is docked last and fills the space between the title
        /// and the button panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.titleLabel = new Label();
            this.worldListView = new ListView();
            this.buttonPanel = new Panel();
            this.selectButton = new Button();
            this.folderButton = new Button();
            this.cancelButton = new Button();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // titleLabel
            // 
            this.titleLabel.Dock = DockStyle.Top;
            this.titleLabel.Location = new Point(0, 0);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Padding = new Padding(3);
            this.titleLabel.Size = new Size(371, 24);
            this.titleLabel.TabIndex = 0;
            // 
            // worldListView
            // 
            this.worldListView.Dock = DockStyle.Fill;
            this.worldListView.FullRowSelect = true;
            this.worldListView.HeaderStyle = ColumnHeaderStyle.None;
            this.worldListView.Location = new Point(0, 24);
            this.worldListView.MultiSelect = false;
            this.worldListView.Name = "worldListView";
            this.worldListView.Size = new Size(371, 383);
            this.worldListView.TabIndex = 1;
            this.worldListView.UseCompatibleStateImageBehavior = false;
            this.worldListView.View = View.List;
            this.worldListView.DoubleClick += new EventHandler(this.selectButton_Click);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.selectButton);
            this.buttonPanel.Controls.Add(this.folderButton);
            this.buttonPanel.Controls.Add(this.cancelButton);
            this.buttonPanel.Dock = DockStyle.Bottom;
            this.buttonPanel.Location = new Point(0, 407);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new Size(371, 36);
            this.buttonPanel.TabIndex = 2;
            // 
            // selectButton
            // 
            this.selectButton.Location = new Point(6, 7);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new Size(100, 23);
            this.selectButton.TabIndex = 0;
            this.selectButton.Text = "Select";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new EventHandler(this.selectButton_Click);
            // 
            // folderButton
            // 
            this.folderButton.Location = new Point(112, 7);
            this.folderButton.Name = "folderButton";
            this.folderButton.Size = new Size(100, 23);
            this.folderButton.TabIndex = 1;
            this.folderButton.UseVisualStyleBackColor = true;
            this.folderButton.Click += new EventHandler(this.folderButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(265, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(100, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // MCWorldList
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.worldListView);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.buttonPanel);
            this.Name = "MCWorldList";
            this.Size = new Size(371, 443);
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
