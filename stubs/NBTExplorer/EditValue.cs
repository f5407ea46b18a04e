// Replaces the value and name dialog of the outside NBT editor: one line of text, OK or Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace NBTExplorer.Windows
{
    public class EditValue : Form
    {
        private Label promptLabel;
        private TextBox valueBox;
        private Button okButton;
        private Button cancelButton;

        public EditValue()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the dialog; the entered text, or null when it was cancelled.
        /// </summary>
        public static string Prompt(string caption, string prompt, string text)
        {
            using (EditValue dialog = new EditValue())
            {
                dialog.Text = caption;
                dialog.promptLabel.Text = prompt;
                dialog.valueBox.Text = text;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.valueBox.Text : null;
            }
        }

        private void InitializeComponent()
        {
            promptLabel = new Label();
            valueBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            promptLabel.AutoSize = true;
            promptLabel.Location = new Point(12, 9);
            promptLabel.Name = "promptLabel";
            valueBox.Location = new Point(12, 28);
            valueBox.Name = "valueBox";
            valueBox.Size = new Size(290, 20);
            valueBox.TabIndex = 0;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(146, 58);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 1;
            okButton.Text = "OK";
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(227, 58);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = "Cancel";
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(314, 93);
            Controls.Add(promptLabel);
            Controls.Add(valueBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "EditValue";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
