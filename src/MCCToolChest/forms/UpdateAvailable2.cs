/*
 * Shows a fixed Yes/No dialog whose buttons set DialogResult.Yes or DialogResult.No, so ShowDialog
 * returns the choice; Enter picks Yes and Esc picks No.
 */
using System.Windows.Forms;
using MCCToolChest.utils;

namespace MCCToolChest.forms
{
    /// <summary>
    /// Asks whether the update that the check found is to be downloaded now: Yes or No.
    /// </summary>
    public class UpdateAvailable2 : Form
    {
        private Label messageLabel;
        private Button yesButton;
        private Button noButton;

        public UpdateAvailable2()
        {
            InitializeComponent();
            // Runs after InitializeComponent, which creates the label.
            messageLabel.Text = "An update of " + ManagedVersion.Version() + " is available." +
                "\r\nDownload and install it now?";
        }

        private void InitializeComponent()
        {
            this.messageLabel = new System.Windows.Forms.Label();
            this.yesButton = new System.Windows.Forms.Button();
            this.noButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(296, 40);
            this.messageLabel.TabIndex = 0;
            // 
            // yesButton
            // 
            this.yesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesButton.Location = new System.Drawing.Point(152, 62);
            this.yesButton.Name = "yesButton";
            this.yesButton.Size = new System.Drawing.Size(75, 23);
            this.yesButton.TabIndex = 1;
            this.yesButton.Text = "Yes";
            // 
            // noButton
            // 
            this.noButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.noButton.Location = new System.Drawing.Point(233, 62);
            this.noButton.Name = "noButton";
            this.noButton.Size = new System.Drawing.Size(75, 23);
            this.noButton.TabIndex = 2;
            this.noButton.Text = "No";
            // 
            // UpdateAvailable2
            // 
            this.AcceptButton = this.yesButton;
            this.CancelButton = this.noButton;
            this.ClientSize = new System.Drawing.Size(320, 97);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.yesButton);
            this.Controls.Add(this.noButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateAvailable2";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Update available";
            this.ResumeLayout(false);
        }
    }
}
