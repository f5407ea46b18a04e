/*
 * Builds a fixed-size dialog that reports the counts held by a ConvertStatus and lists its error
 * lines. The constructor lays out the controls, then puts the four counts on the label, one per
 * line, and the errors into the read-only text box. The OK button closes the dialog with
 * DialogResult.OK, because that is its DialogResult and it is also the AcceptButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.model;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Shows the totals of a finished conversion and the regions that failed.
    /// </summary>
    public class ConversionStatus : Form
    {
        public ConversionStatus(ConvertStatus convertStatus)
        {
            // This has to run first, because totalsLabel and errorsTextBox stay null until it
            // creates them.
            InitializeComponent();
            totalsLabel.Text = "Regions: " + convertStatus.RegionCount + Environment.NewLine
                + "Chunks converted: " + convertStatus.ProcessedChunkCount + Environment.NewLine
                + "Chunks missing: " + convertStatus.MissingChunkCount + Environment.NewLine
                + "Chunks not converted: " + convertStatus.InvalidChunkCount;
            errorsTextBox.Lines = convertStatus.Errors.ToArray();
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label totalsLabel;
        private TextBox errorsTextBox;
        private Button okButton;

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
            this.totalsLabel = new Label();
            this.errorsTextBox = new TextBox();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // totalsLabel
            // 
            this.totalsLabel.Location = new Point(12, 12);
            this.totalsLabel.Name = "totalsLabel";
            this.totalsLabel.Size = new Size(360, 60);
            this.totalsLabel.TabIndex = 0;
            // 
            // errorsTextBox
            // 
            this.errorsTextBox.Location = new Point(12, 78);
            this.errorsTextBox.Multiline = true;
            this.errorsTextBox.Name = "errorsTextBox";
            this.errorsTextBox.ReadOnly = true;
            this.errorsTextBox.ScrollBars = ScrollBars.Both;
            this.errorsTextBox.Size = new Size(360, 100);
            this.errorsTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(297, 186);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // ConversionStatus
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 221);
            this.Controls.Add(this.totalsLabel);
            this.Controls.Add(this.errorsTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConversionStatus";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Conversion Status";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
