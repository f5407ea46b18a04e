/*
 * Loads a BlockChange into two block pickers, two list boxes and two number boxes, and on OK
 * writes every edited value back into that same object. ListText and ParseList are the two
 * directions of one mapping between a rule's list and its text, so a saved list reopens showing
 * the same text. Cancel closes through the form's CancelButton and leaves the object untouched.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Game.Blocks;
using MCCToolChest.model;
using MCCToolChest.utils;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Edits one block replacement rule in place; the rule is changed only when OK is pressed.
    /// An empty data or layer list matches any value, and -1 keeps the target's data or light.
    /// </summary>
    public class BlockAssign : Form
    {
        /// <summary>
        /// The caller's rule object, which okButton_Click edits in place rather than copying.
        /// </summary>
        private BlockChange blockChange;

        public BlockAssign(BlockChange blockChange)
        {
            InitializeComponent();
            this.blockChange = blockChange;
            // The source picker lists every block from GetAllBlocks, while the target picker
            // offers BlockCatalog.Blocks.
            fromBlockComboBox.DataSource = new List<Item>(BlockCatalog.GetAllBlocks());
            toBlockComboBox.DataSource = new List<Item>(BlockCatalog.Blocks);
            fromBlockComboBox.SelectedValue = blockChange.FromBlock;
            toBlockComboBox.SelectedValue = blockChange.ToBlock;
            fromDataTextBox.Text = ListText(blockChange.FromData);
            layersTextBox.Text = ListText(blockChange.Layers);
            // ToData and ToBlockLight must lie in -1 to 15, the up-down ranges set in
            // InitializeComponent, or setting Value throws.
            toDataUpDown.Value = blockChange.ToData;
            toBlockLightUpDown.Value = blockChange.ToBlockLight;
        }

        /// <summary>
        /// Any list holding -1 shows as an empty box, so the wildcard never appears as text; for
        /// example {3, -1} displays as empty.
        /// </summary>
        private static string ListText(List<int> values)
        {
            return values.Contains(-1) ? string.Empty : IntSringConverter.ConvertToString(values.ToArray());
        }

        private static List<int> ParseList(string text)
        {
            List<int> values = IntSringConverter.ConvertFromString(text);
            // When the converter returns no values, as for a blank box, the result is the
            // one-element list {-1}, which ListText shows as empty again.
            return values.Count == 0 ? new List<int> { -1 } : values;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // With no block selected in either picker the dialog stays open and nothing is
            // written.
            if (fromBlockComboBox.SelectedValue == null || toBlockComboBox.SelectedValue == null)
                return;
            blockChange.FromBlock = (int)fromBlockComboBox.SelectedValue;
            blockChange.FromData = ParseList(fromDataTextBox.Text);
            blockChange.Layers = ParseList(layersTextBox.Text);
            blockChange.ToBlock = (int)toBlockComboBox.SelectedValue;
            blockChange.ToData = (int)toDataUpDown.Value;
            blockChange.ToBlockLight = (int)toBlockLightUpDown.Value;
            // Only this path reports OK; a ShowDialog caller sees Cancel after the cancel button
            // or the close box.
            DialogResult = DialogResult.OK;
            Close();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label fromBlockLabel;
        private ComboBox fromBlockComboBox;
        private Label fromDataLabel;
        private TextBox fromDataTextBox;
        private Label layersLabel;
        private TextBox layersTextBox;
        private Label toBlockLabel;
        private ComboBox toBlockComboBox;
        private Label toDataLabel;
        private NumericUpDown toDataUpDown;
        private Label toBlockLightLabel;
        private NumericUpDown toBlockLightUpDown;
        private Button okButton;
        private Button cancelButton;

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
            this.fromBlockLabel = new Label();
            this.fromBlockComboBox = new ComboBox();
            this.fromDataLabel = new Label();
            this.fromDataTextBox = new TextBox();
            this.layersLabel = new Label();
            this.layersTextBox = new TextBox();
            this.toBlockLabel = new Label();
            this.toBlockComboBox = new ComboBox();
            this.toDataLabel = new Label();
            this.toDataUpDown = new NumericUpDown();
            this.toBlockLightLabel = new Label();
            this.toBlockLightUpDown = new NumericUpDown();
            this.okButton = new Button();
            this.cancelButton = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.toDataUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toBlockLightUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // fromBlockLabel
            // 
            this.fromBlockLabel.AutoSize = true;
            this.fromBlockLabel.Location = new Point(12, 15);
            this.fromBlockLabel.Name = "fromBlockLabel";
            this.fromBlockLabel.Text = "From Block";
            // 
            // fromBlockComboBox
            // 
            this.fromBlockComboBox.DisplayMember = "IdName";
            this.fromBlockComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.fromBlockComboBox.Location = new Point(120, 12);
            this.fromBlockComboBox.Name = "fromBlockComboBox";
            this.fromBlockComboBox.Size = new Size(250, 21);
            this.fromBlockComboBox.TabIndex = 0;
            this.fromBlockComboBox.ValueMember = "Id";
            // 
            // fromDataLabel
            // 
            this.fromDataLabel.AutoSize = true;
            this.fromDataLabel.Location = new Point(12, 42);
            this.fromDataLabel.Name = "fromDataLabel";
            this.fromDataLabel.Text = "From Block Data";
            // 
            // fromDataTextBox
            // 
            this.fromDataTextBox.Location = new Point(120, 39);
            this.fromDataTextBox.Name = "fromDataTextBox";
            this.fromDataTextBox.Size = new Size(250, 20);
            this.fromDataTextBox.TabIndex = 1;
            // 
            // layersLabel
            // 
            this.layersLabel.AutoSize = true;
            this.layersLabel.Location = new Point(12, 68);
            this.layersLabel.Name = "layersLabel";
            this.layersLabel.Text = "Layers";
            // 
            // layersTextBox
            // 
            this.layersTextBox.Location = new Point(120, 65);
            this.layersTextBox.Name = "layersTextBox";
            this.layersTextBox.Size = new Size(250, 20);
            this.layersTextBox.TabIndex = 2;
            // 
            // toBlockLabel
            // 
            this.toBlockLabel.AutoSize = true;
            this.toBlockLabel.Location = new Point(12, 94);
            this.toBlockLabel.Name = "toBlockLabel";
            this.toBlockLabel.Text = "To Block";
            // 
            // toBlockComboBox
            // 
            this.toBlockComboBox.DisplayMember = "IdName";
            this.toBlockComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toBlockComboBox.Location = new Point(120, 91);
            this.toBlockComboBox.Name = "toBlockComboBox";
            this.toBlockComboBox.Size = new Size(250, 21);
            this.toBlockComboBox.TabIndex = 3;
            this.toBlockComboBox.ValueMember = "Id";
            // 
            // toDataLabel
            // 
            this.toDataLabel.AutoSize = true;
            this.toDataLabel.Location = new Point(12, 120);
            this.toDataLabel.Name = "toDataLabel";
            this.toDataLabel.Text = "To Block Data";
            // 
            // toDataUpDown
            // 
            this.toDataUpDown.Location = new Point(120, 118);
            this.toDataUpDown.Maximum = 15;
            this.toDataUpDown.Minimum = -1;
            this.toDataUpDown.Name = "toDataUpDown";
            this.toDataUpDown.Size = new Size(60, 20);
            this.toDataUpDown.TabIndex = 4;
            // 
            // toBlockLightLabel
            // 
            this.toBlockLightLabel.AutoSize = true;
            this.toBlockLightLabel.Location = new Point(12, 146);
            this.toBlockLightLabel.Name = "toBlockLightLabel";
            this.toBlockLightLabel.Text = "To Block Light";
            // 
            // toBlockLightUpDown
            // 
            this.toBlockLightUpDown.Location = new Point(120, 144);
            this.toBlockLightUpDown.Maximum = 15;
            this.toBlockLightUpDown.Minimum = -1;
            this.toBlockLightUpDown.Name = "toBlockLightUpDown";
            this.toBlockLightUpDown.Size = new Size(60, 20);
            this.toBlockLightUpDown.TabIndex = 5;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(239, 178);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(60, 23);
            this.okButton.TabIndex = 6;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(310, 178);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(60, 23);
            this.cancelButton.TabIndex = 7;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // BlockAssign
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(384, 213);
            this.Controls.Add(this.fromBlockLabel);
            this.Controls.Add(this.fromBlockComboBox);
            this.Controls.Add(this.fromDataLabel);
            this.Controls.Add(this.fromDataTextBox);
            this.Controls.Add(this.layersLabel);
            this.Controls.Add(this.layersTextBox);
            this.Controls.Add(this.toBlockLabel);
            this.Controls.Add(this.toBlockComboBox);
            this.Controls.Add(this.toDataLabel);
            this.Controls.Add(this.toDataUpDown);
            this.Controls.Add(this.toBlockLightLabel);
            this.Controls.Add(this.toBlockLightUpDown);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BlockAssign";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Block Replacement";
            ((System.ComponentModel.ISupportInitialize)(this.toDataUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toBlockLightUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
