/*
 * A fixed dialog that asks for a dimension and block X and Z coordinates, each limited by its box
 * to between -30,000,000 and 30,000,000. The caller reads them back through Dimension, BlockX and
 * BlockZ.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.model;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Asks for a dimension and the world block coordinates of a column, whose chunk the main
    /// window then selects in the tree.
    /// </summary>
    public class JumpTo : Form
    {
        private Label dimensionLabel;
        private ComboBox dimensionBox;
        private Label xLabel;
        private NumericUpDown xBox;
        private Label zLabel;
        private NumericUpDown zBox;
        private Button okButton;
        private Button cancelButton;

        // the dimensions' folder names, in the order of their display names in the box
        private List<string> dimensions;

        public JumpTo()
        {
            InitializeComponent();
            dimensions = Constants.dimensionNames.Keys.ToList();
            dimensionBox.Items.AddRange(Constants.dimensionNames.Values.ToArray());
            dimensionBox.SelectedIndex = 0;
        }

        public string Dimension
        {
            // The box's selected index maps straight to this list; the constructor selects the
            // first entry, so the index is never -1.
            get { return dimensions[dimensionBox.SelectedIndex]; }
        }

        public int BlockX
        {
            // The cast loses nothing, because the box shows no decimal places.
            get { return (int)xBox.Value; }
        }

        public int BlockZ
        {
            get { return (int)zBox.Value; }
        }

        private void InitializeComponent()
        {
            this.dimensionLabel = new System.Windows.Forms.Label();
            this.dimensionBox = new System.Windows.Forms.ComboBox();
            this.xLabel = new System.Windows.Forms.Label();
            this.xBox = new System.Windows.Forms.NumericUpDown();
            this.zLabel = new System.Windows.Forms.Label();
            this.zBox = new System.Windows.Forms.NumericUpDown();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.xBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.zBox)).BeginInit();
            this.SuspendLayout();
            // 
            // dimensionLabel
            // 
            this.dimensionLabel.AutoSize = true;
            this.dimensionLabel.Location = new System.Drawing.Point(12, 15);
            this.dimensionLabel.Name = "dimensionLabel";
            this.dimensionLabel.Size = new System.Drawing.Size(56, 13);
            this.dimensionLabel.TabIndex = 0;
            this.dimensionLabel.Text = "Dimension";
            // 
            // dimensionBox
            // 
            this.dimensionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dimensionBox.Location = new System.Drawing.Point(80, 12);
            this.dimensionBox.Name = "dimensionBox";
            this.dimensionBox.Size = new System.Drawing.Size(140, 21);
            this.dimensionBox.TabIndex = 1;
            // 
            // xLabel
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.Location = new System.Drawing.Point(12, 44);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(14, 13);
            this.xLabel.TabIndex = 2;
            this.xLabel.Text = "X";
            // 
            // xBox
            // 
            this.xBox.Location = new System.Drawing.Point(80, 42);
            this.xBox.Maximum = new decimal(new int[] { 30000000, 0, 0, 0 });
            this.xBox.Minimum = new decimal(new int[] { 30000000, 0, 0, -2147483648 });
            this.xBox.Name = "xBox";
            this.xBox.Size = new System.Drawing.Size(140, 20);
            this.xBox.TabIndex = 3;
            // 
            // zLabel
            // 
            this.zLabel.AutoSize = true;
            this.zLabel.Location = new System.Drawing.Point(12, 72);
            this.zLabel.Name = "zLabel";
            this.zLabel.Size = new System.Drawing.Size(14, 13);
            this.zLabel.TabIndex = 4;
            this.zLabel.Text = "Z";
            // 
            // zBox
            // 
            this.zBox.Location = new System.Drawing.Point(80, 70);
            this.zBox.Maximum = new decimal(new int[] { 30000000, 0, 0, 0 });
            this.zBox.Minimum = new decimal(new int[] { 30000000, 0, 0, -2147483648 });
            this.zBox.Name = "zBox";
            this.zBox.Size = new System.Drawing.Size(140, 20);
            this.zBox.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(64, 104);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "OK";
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(145, 104);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            // 
            // JumpTo
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(232, 139);
            this.Controls.Add(this.dimensionLabel);
            this.Controls.Add(this.dimensionBox);
            this.Controls.Add(this.xLabel);
            this.Controls.Add(this.xBox);
            this.Controls.Add(this.zLabel);
            this.Controls.Add(this.zBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JumpTo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Jump To";
            ((System.ComponentModel.ISupportInitialize)(this.xBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.zBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
