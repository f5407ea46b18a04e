/*
 * Edits the stored application settings. The constructor copies Settings.Default into the
 * controls, and the browse buttons change only the text boxes. OK writes every control back and
 * saves. Nothing reaches the settings before OK, so closing with Cancel leaves them unchanged.
 */
using MCCToolChest.Properties;
using MCCToolChest.utils;
using System;
using System.Windows.Forms;

namespace MCCToolChest.forms
{
    public partial class Options : Form
    {
        public Options()
        {
            InitializeComponent();
            this.tbLibraryPath.Text = Settings.Default.LibraryPath;
            this.tbBRDPath.Text = Settings.Default.BRDPath;
            // Any stored value other than 0 checks the BRD button, so 0 means Game and every other
            // value means BRD.
            if (Settings.Default.DefaultConsoleType == 0)
            {
                this.rbPC.Checked = true;
            }
            else
            {
                this.rbBRD.Checked = true;
            }
            this.cbArchiveGames.Checked = Settings.Default.ArchiveGameFile;
        }

        private void cmdLibPathSelect_Click(object sender, EventArgs e)
        {
            Settings settings = new Settings();
            // The picker starts at the path held by a new Settings instance, not at the text box
            // contents. A blank or whitespace result leaves the box untouched.
            string path = FileUtils.getPathToFolder(settings.LibraryPath, "Select the Library Root Path");
            if (!String.IsNullOrWhiteSpace(path))
            {
                this.tbLibraryPath.Text = path;
            }
        }

        private void cmdBRD_Click(object sender, EventArgs e)
        {
            Settings settings = new Settings();
            // Follows the same pattern for the BRD path and uses the same prompt text.
            string path = FileUtils.getPathToFolder(settings.BRDPath, "Select the Library Root Path");
            if (!String.IsNullOrWhiteSpace(path))
            {
                this.tbBRDPath.Text = path;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            Settings.Default.LibraryPath = this.tbLibraryPath.Text;
            Settings.Default.BRDPath = this.tbBRDPath.Text;
            // Stores the radio choice as 0 for Game and 1 otherwise, which matches the
            // constructor's mapping.
            Settings.Default.DefaultConsoleType = (rbPC.Checked) ? 0 : 1;
            Settings.Default.ArchiveGameFile = this.cbArchiveGames.Checked;
            // Save persists the four values; without it the changes would last only for this run.
            Settings.Default.Save();

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void Options_Load(object sender, EventArgs e)
        {
            this.Icon = global::MCCToolChest.Properties.Resources.MCC_Toolchest;
        }

        /// <summary>
        /// Left empty because the button's designer DialogResult of Cancel closes the dialog, and
        /// no settings are written.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
        }
    }
}
