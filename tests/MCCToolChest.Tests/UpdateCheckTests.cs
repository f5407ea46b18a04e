using System;
using System.Windows.Forms;
using MCCToolChest.model;
using NAppUpdate.Framework;
using StringLookup;
using Xunit;

namespace MCCToolChest.Tests
{
    public class UpdateCheckTests
    {
        /// <summary>
        /// The main window sets the update source in its constructor and checks when it loads;
        /// with no update found it opens no prompt.
        /// </summary>
        [Fact]
        public void CheckAtStartUpReportsNoUpdate()
        {
            string directory = Environment.CurrentDirectory;
            string folder = Working.GetCurrentFolder();
            Working.SetCurrentFolder("");
            UpdateManager manager = UpdateManager.Instance;
            // another test's window may have checked already
            typeof(UpdateManager).GetProperty("State").SetValue(manager, UpdateManager.UpdateProcessState.NotChecked);
            try
            {
                using (MainForm form = new MainForm(new string[0]))
                {
                    Assert.Equal(StringTable.GetString(54530), manager.UpdateSource.FeedUrl);
                    Assert.NotEqual(UpdateManager.UpdateProcessState.Checked, manager.State);

                    form.Show();
                    Application.DoEvents();

                    Assert.Equal(UpdateManager.UpdateProcessState.Checked, manager.State);
                    Assert.Equal(0, manager.UpdatesAvailable);
                    Assert.Single(Application.OpenForms);
                    form.Close();
                }
            }
            finally
            {
                Environment.CurrentDirectory = directory;
                Working.SetCurrentFolder(folder);
            }
        }
    }
}
