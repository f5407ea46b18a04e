/*
 * Fills the Options form, runs its private OK handler and checks that the values reach the stored
 * settings and come back in a fresh form. The current settings are read first and written back and
 * saved in finally, since the test changes the saved user settings.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.forms;
using MCCToolChest.Properties;
using MCCToolChest.utils;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class OptionsTests
    {
        private const BindingFlags Hidden = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void OptionsSavedOnOkAreStoredAndShownAgainByTheNextOptionsForm()
        {
            string library = Settings.Default.LibraryPath;
            string brd = Settings.Default.BRDPath;
            int console = Settings.Default.DefaultConsoleType;
            bool archive = Settings.Default.ArchiveGameFile;
            string folder = Path.Combine(Path.GetTempPath(), "library-" + Guid.NewGuid());
            try
            {
                using (Options options = new Options())
                {
                    Field<TextBox>(options, "tbLibraryPath").Text = folder;
                    Field<TextBox>(options, "tbBRDPath").Text = folder + "-brd";
                    Field<RadioButton>(options, "rbBRD").Checked = true;
                    // Flipping the current value makes sure the checkbox reached the settings
                    // rather than matching by chance.
                    Field<CheckBox>(options, "cbArchiveGames").Checked = !archive;
                    // The handler is private, so it is called by reflection with a null sender.
                    typeof(Options).GetMethod("cmdOK_Click", Hidden).Invoke(options, new object[] { null, EventArgs.Empty });
                    Assert.Equal(DialogResult.OK, options.DialogResult);
                }

                // A new instance reads the stored file, as the program does at its next start.
                Settings stored = new Settings();
                Assert.Equal(folder, stored.LibraryPath);
                Assert.Equal(folder + "-brd", stored.BRDPath);
                // Choosing the BRD radio button stores console type 1.
                Assert.Equal(1, stored.DefaultConsoleType);
                Assert.Equal(!archive, stored.ArchiveGameFile);
                // GetLibraryFolder appends a directory separator to the stored path.
                Assert.Equal(folder + Path.DirectorySeparatorChar, Utils.GetLibraryFolder());

                using (Options options = new Options())
                {
                    Assert.Equal(folder, Field<TextBox>(options, "tbLibraryPath").Text);
                    Assert.Equal(folder + "-brd", Field<TextBox>(options, "tbBRDPath").Text);
                    Assert.True(Field<RadioButton>(options, "rbBRD").Checked);
                    Assert.False(Field<RadioButton>(options, "rbPC").Checked);
                    Assert.Equal(!archive, Field<CheckBox>(options, "cbArchiveGames").Checked);
                }
            }
            finally
            {
                Settings.Default.LibraryPath = library;
                Settings.Default.BRDPath = brd;
                Settings.Default.DefaultConsoleType = console;
                Settings.Default.ArchiveGameFile = archive;
                Settings.Default.Save();
            }
        }
    }
}
