/*
 * Writes two fake package headers under SaveStorage beside the test binaries, loads them into an
 * XBox360PackagesUI and clicks one row to check the shown titles and the name reported by
 * SaveSelected.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Save_Manager.controls;
using Save_Manager.events;
using Xunit;

namespace MCCToolChest.Tests
{
    public class XBox360PackagesUITests
    {
        private static void WritePackage(string file, string magic, string title)
        {
            // The header is 0x1000 zeroed bytes; only the magic at offset 0 and the big-endian
            // UTF-16 title at 0x411 are set.
            byte[] header = new byte[0x1000];
            Encoding.ASCII.GetBytes(magic).CopyTo(header, 0);
            Encoding.BigEndianUnicode.GetBytes(title).CopyTo(header, 0x411);
            File.WriteAllBytes(file, header);
        }

        [Fact]
        public void ClickingAPackageRaisesSaveSelectedWithItsDisplayTitle()
        {
            string storage = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SaveStorage");
            string game = Path.Combine(storage, "584111F7");
            Directory.CreateDirectory(game);
            try
            {
                // The two packages use different magics, "CON " and "LIVE", so both kinds must be
                // listed.
                WritePackage(Path.Combine(game, "a"), "CON ", "My World");
                WritePackage(Path.Combine(game, "b"), "LIVE", "Other World");
                var packagesUI = new XBox360PackagesUI();
                SaveSelectedEventArgs selected = null;
                packagesUI.SaveSelected += (s, e) => selected = (SaveSelectedEventArgs)e;

                packagesUI.LoadPackages();
                Control rows = packagesUI.Controls[0];
                // The titles are sorted before comparing, so the check does not depend on the
                // order in which rows are added.
                Assert.Equal(new[] { "My World", "Other World" },
                    new[] { rows.Controls[0].Controls[0].Text, rows.Controls[1].Controls[0].Text }.OrderBy(t => t));
                var chosen = (XBox360PackageUI)rows.Controls[1];
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(chosen, new object[] { EventArgs.Empty });

                Assert.Equal(chosen.Controls[0].Text, selected.Name);
                Assert.True(chosen.WorldActive);
            }
            finally
            {
                // Deleting the whole SaveStorage folder in finally cleans up even on failure.
                Directory.Delete(storage, true);
            }
        }
    }
}
