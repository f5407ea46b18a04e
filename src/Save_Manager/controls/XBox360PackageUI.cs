/*
 * Shows one save package as a row labelled with the display title from its header. Clicks on the
 * row or on its label both call the delegate passed in, with this row and its package. Setting
 * WorldActive to true tints the row light blue, and false turns it white.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using X360.STFS;

namespace Save_Manager.controls
{
    /// <summary>
    /// One list row for an Xbox 360 save package, showing its display title. A click hands the
    /// row and its package to the list.
    /// </summary>
    public class XBox360PackageUI : UserControl
    {
        private STFSPackage _package;
        private bool _worldActive;
        private XBOX360WorldAction _worldSelected;

        private Label nameLabel;

        public bool WorldActive
        {
            get { return _worldActive; }
            set
            {
                _worldActive = value;
                BackColor = _worldActive ? Color.LightBlue : Color.White;
            }
        }

        public XBox360PackageUI(XBOX360WorldAction worldSelected, STFSPackage package)
        {
            // This creates nameLabel, so it has to run before the title is set below.
            InitializeComponent();
            _worldSelected = worldSelected;
            _package = package;
            nameLabel.Text = package.Header.Title_Display;
        }

        private void OnSelection(object sender, EventArgs e)
        {
            _worldSelected(this, _package);
        }

        private void InitializeComponent()
        {
            this.nameLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.Location = new System.Drawing.Point(3, 3);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name";
            this.nameLabel.Click += new System.EventHandler(this.OnSelection);
            // 
            // XBox360PackageUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.nameLabel);
            this.Name = "XBox360PackageUI";
            this.Size = new System.Drawing.Size(350, 28);
            this.Click += new System.EventHandler(this.OnSelection);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
