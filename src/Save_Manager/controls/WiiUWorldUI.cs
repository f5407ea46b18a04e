/*
 * Shows one save entry as a row with icon, name and size, and passes user actions to two callbacks
 * supplied by the owner. A click anywhere on the row calls the selection callback, and a double
 * click calls the open callback; both mark the row active. Hovering tints the row light blue, and
 * leaving restores white unless the row is active. The Rename menu item swaps the name label for a
 * text box until that box loses focus.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Save_Manager.model;

namespace Save_Manager.controls
{
    public class WiiUWorldUI : UserControl
    {
        private WiiUGameFile _saveDef;
        /// <summary>
        /// ItemLeaved reads this flag so that an active row keeps its tint when the mouse leaves.
        /// </summary>
        private bool _worldActive;

        //events
        protected WiiUWorldAction _worldSelected = null;
        protected WiiUWorldAction _worldOpen = null;

        private IContainer components = null;
        private Label sizeLabel;
        private Label nameLabel;
        private PictureBox iconBox;
        private TextBox nameEdit;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem openMenuItem;
        private ToolStripMenuItem removeMenuItem;
        private ToolStripMenuItem renameMenuItem;

        /// <summary>
        /// Setting this property also repaints the row: light blue when true, white when false.
        /// </summary>
        public bool WorldActive
        {
            get { return _worldActive; }
            set
            {
                _worldActive = value;
                SetColor(_worldActive ? Color.LightBlue : Color.White);
            }
        }

        public WiiUGameFile SaveDef { get { return _saveDef; } set { _saveDef = value; } }

        /// <summary>
        /// InitializeComponent must run before Setup, which writes into the child controls; saveDef
        /// must not be null, since Setup reads its fields.
        /// </summary>
        public WiiUWorldUI(WiiUWorldAction wiiuWorldSelected, WiiUWorldAction wiiuWorldOpen, WiiUGameFile saveDef)
        {
            InitializeComponent();
            _worldSelected = wiiuWorldSelected;
            _worldOpen = wiiuWorldOpen;
            _saveDef = saveDef;
            Setup();
        }

        private void Setup()
        {
            nameEdit.Text = _saveDef.Name;
            nameLabel.Text = _saveDef.Name;
            iconBox.Image = _saveDef.Image;

            long bytes = _saveDef.Size;
            // Divides by 1,000,000 (decimal megabytes) and keeps one decimal place: 2,500,000
            // bytes gives 2.5 and the text "2.5 MB".
            float mbytes = (float)bytes / 1000000f;
            sizeLabel.Text = mbytes.ToString("0.0") + " MB";
        }

        private void ItemEntered(object sender, EventArgs e)
        {
            SetColor(Color.LightBlue);
        }

        private void ItemLeaved(object sender, EventArgs e)
        {
            if (_worldActive) return;
            SetColor(Color.White);
        }

        private void SetColor(Color color)
        {
            BackColor = color;
        }

        private void OnSelection(object sender, EventArgs e)
        {
            opendFile();
        }

        /// <summary>
        /// Also calls opendFile, so starting a rename selects this entry as well.
        /// </summary>
        private void beginEdit()
        {
            nameLabel.Visible = false;
            nameEdit.Visible = true;
            nameEdit.Focus();
            opendFile();
        }

        private void stopEdit()
        {
            nameLabel.Visible = true;
            nameEdit.Visible = false;
            // Only the label shows the new name; _saveDef keeps its old name.
            nameLabel.Text = nameEdit.Text;
        }

        private void opendFile()
        {
            // Sets the flag without calling SetColor, and because ItemLeaved then returns early,
            // the hover tint stays on.
            _worldSelected(this, _saveDef);
            _worldActive = true;
        }

        private void savaFile()
        {
            _worldOpen(this, _saveDef);
            _worldActive = true;
        }

        private void NameClick(object sender, EventArgs e)
        {
            beginEdit();
        }

        private void nameEdit_LostFocus(object sender, EventArgs e)
        {
            stopEdit();
        }

        private void oneParamDelegate2(object sender, EventArgs e)
        {
            savaFile();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All children except nameEdit share the Click, DoubleClick and hover handlers, so the
        /// whole row acts as one target; nameEdit sits over nameLabel and starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.sizeLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.iconBox = new System.Windows.Forms.PictureBox();
            this.nameEdit = new System.Windows.Forms.TextBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.renameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // sizeLabel
            // 
            this.sizeLabel.AutoSize = true;
            this.sizeLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sizeLabel.Location = new System.Drawing.Point(71, 46);
            this.sizeLabel.Name = "sizeLabel";
            this.sizeLabel.Size = new System.Drawing.Size(45, 16);
            this.sizeLabel.TabIndex = 5;
            this.sizeLabel.Text = "Size";
            this.sizeLabel.Click += new System.EventHandler(this.OnSelection);
            this.sizeLabel.DoubleClick += new System.EventHandler(this.oneParamDelegate2);
            this.sizeLabel.MouseEnter += new System.EventHandler(this.ItemEntered);
            this.sizeLabel.MouseLeave += new System.EventHandler(this.ItemLeaved);
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new System.Drawing.Font(DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameLabel.Location = new System.Drawing.Point(70, 3);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(51, 20);
            this.nameLabel.TabIndex = 4;
            this.nameLabel.Text = "Name";
            this.nameLabel.Click += new System.EventHandler(this.OnSelection);
            this.nameLabel.DoubleClick += new System.EventHandler(this.oneParamDelegate2);
            this.nameLabel.MouseEnter += new System.EventHandler(this.ItemEntered);
            this.nameLabel.MouseLeave += new System.EventHandler(this.ItemLeaved);
            // 
            // iconBox
            // 
            this.iconBox.Location = new System.Drawing.Point(2, 1);
            this.iconBox.Name = "iconBox";
            this.iconBox.Size = new System.Drawing.Size(64, 64);
            this.iconBox.TabIndex = 3;
            this.iconBox.TabStop = false;
            this.iconBox.Click += new System.EventHandler(this.OnSelection);
            this.iconBox.DoubleClick += new System.EventHandler(this.oneParamDelegate2);
            this.iconBox.MouseEnter += new System.EventHandler(this.ItemEntered);
            this.iconBox.MouseLeave += new System.EventHandler(this.ItemLeaved);
            // 
            // nameEdit
            // 
            this.nameEdit.Font = new System.Drawing.Font(DefaultFont.FontFamily, 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.nameEdit.Location = new System.Drawing.Point(70, 3);
            this.nameEdit.Name = "nameEdit";
            this.nameEdit.Size = new System.Drawing.Size(216, 26);
            this.nameEdit.TabIndex = 6;
            this.nameEdit.Visible = false;
            this.nameEdit.Leave += new System.EventHandler(this.nameEdit_LostFocus);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openMenuItem,
            this.renameMenuItem,
            this.removeMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(177, 70);
            // 
            // openMenuItem
            // 
            this.openMenuItem.Name = "openMenuItem";
            this.openMenuItem.Size = new System.Drawing.Size(176, 22);
            this.openMenuItem.Text = "Open";
            // 
            // renameMenuItem
            // 
            this.renameMenuItem.Name = "renameMenuItem";
            this.renameMenuItem.Size = new System.Drawing.Size(176, 22);
            this.renameMenuItem.Text = "Rename";
            this.renameMenuItem.Click += new System.EventHandler(this.NameClick);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Name = "removeMenuItem";
            this.removeMenuItem.Size = new System.Drawing.Size(176, 22);
            this.removeMenuItem.Text = "Remove";
            // 
            // WiiUWorldUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sizeLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.iconBox);
            this.Controls.Add(this.nameEdit);
            this.Name = "WiiUWorldUI";
            this.ContextMenuStrip = this.contextMenu;
            this.Size = new System.Drawing.Size(292, 67);
            this.Click += new System.EventHandler(this.OnSelection);
            this.DoubleClick += new System.EventHandler(this.oneParamDelegate2);
            this.MouseEnter += new System.EventHandler(this.ItemEntered);
            this.MouseLeave += new System.EventHandler(this.ItemLeaved);
            ((System.ComponentModel.ISupportInitialize)(this.iconBox)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
