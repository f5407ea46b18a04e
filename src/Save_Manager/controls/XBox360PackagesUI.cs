/*
 * Lists the save packages of one game in a scrolling panel and reports which package the user
 * picks. LoadPackages fills the game combo box from the repository and, when the list is not
 * empty, builds an XBox360PackageUI row for each package of the selected game. Each row calls
 * WorldSelected when picked. WorldSelected leaves only that row active and raises SaveSelected
 * with the package's display title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using X360.STFS;
using Save_Manager.model;
using Save_Manager.events;
using SaveStorage;

namespace Save_Manager.controls
{
    public class XBox360PackagesUI : UserControl
    {
        /// <summary>
        /// Supplies both the game list and the packages read for a chosen game.
        /// </summary>
        PackageRepository m_Wrapper = new PackageRepository();

        public event EventHandler SaveSelected;

        private IContainer components = null;
        private FlowLayoutPanel Packages;
        private Label gameLabel;
        private ComboBox comboWorlds;

        public XBox360PackagesUI()
        {
            InitializeComponent();
        }

        internal void LoadPackages()
        {
            var dict = m_Wrapper.GetGamesList();

            // The binding source exposes each dictionary entry as a KeyValuePair item, which
            // ReadWorldSaveFiles casts SelectedItem back to; the entry's Value is the text shown
            // in the list.
            comboWorlds.DataSource = new BindingSource(dict, null);
            comboWorlds.DisplayMember = "Value";
            comboWorlds.ValueMember = "Key";

            if (dict.Count > 0)
            {
                ReadWorldSaveFiles();
            }
        }

        private void ReadWorldSaveFiles()
        {
            KeyValuePair<string, string> selectedValue = (KeyValuePair<string, string>)comboWorlds.SelectedItem;
            // The Value of the selected entry, not its Key, is passed to the repository.
            STFSPackage[] packages = m_Wrapper.ReadSaveFiles(selectedValue.Value);
            XBox360PackageUI packageUI;
            foreach (STFSPackage package in packages)
            {
                packageUI = new XBox360PackageUI(WorldSelected, package);
                this.Packages.Controls.Add(packageUI);
            }
        }

        private void WorldSelected(XBox360PackageUI item, STFSPackage package)
        {
            // Only ReadWorldSaveFiles adds to Packages, so every child is an XBox360PackageUI and
            // the loop's cast holds.
            foreach (XBox360PackageUI wrapper in Packages.Controls)
            {
                wrapper.WorldActive = false;
            }

            item.WorldActive = true;

            //Call main form and tell it the user selected a specific save file from the GUI
            NotifyFileSelected(item, package);
        }

        private void NotifyFileSelected(XBox360PackageUI mainItem, STFSPackage package)
        {
            // No args are built when no handler is attached; the args carry only the title, not
            // the package itself.
            if (SaveSelected != null)
            {
                SaveSelectedEventArgs args = new SaveSelectedEventArgs();
                args.Name = package.Header.Title_Display;
                SaveSelected(this, args);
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
            this.Packages = new System.Windows.Forms.FlowLayoutPanel();
            this.gameLabel = new System.Windows.Forms.Label();
            this.comboWorlds = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // Packages
            // 
            this.Packages.AutoScroll = true;
            this.Packages.BackColor = System.Drawing.Color.White;
            this.Packages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Packages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Packages.Location = new System.Drawing.Point(0, 0);
            this.Packages.Name = "Packages";
            this.Packages.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.Packages.Size = new System.Drawing.Size(374, 600);
            this.Packages.TabIndex = 2;
            // 
            // gameLabel
            // 
            this.gameLabel.AutoSize = true;
            this.gameLabel.Location = new System.Drawing.Point(4, 16);
            this.gameLabel.Name = "gameLabel";
            this.gameLabel.Size = new System.Drawing.Size(39, 13);
            this.gameLabel.TabIndex = 1;
            this.gameLabel.Text = "Game:";
            // 
            // comboWorlds
            // 
            this.comboWorlds.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboWorlds.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboWorlds.FormattingEnabled = true;
            this.comboWorlds.Location = new System.Drawing.Point(44, 12);
            this.comboWorlds.Name = "comboWorlds";
            this.comboWorlds.Size = new System.Drawing.Size(321, 21);
            this.comboWorlds.TabIndex = 0;
            // 
            // XBox360PackagesUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Packages);
            this.Controls.Add(this.gameLabel);
            this.Controls.Add(this.comboWorlds);
            this.Name = "XBox360PackagesUI";
            this.Size = new System.Drawing.Size(374, 600);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
