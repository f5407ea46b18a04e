/*
 * Builds a temporary Saviine dump, points the saved settings at it, reloads a WiiUWorldListUI and
 * simulates a click on its second row to check the raised SaveSelected event and which row ends up
 * marked active.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.Properties;
using Save_Manager.controls;
using Save_Manager.events;
using Xunit;

namespace MCCToolChest.Tests
{
    public class WiiUWorldListUITests
    {
        [Fact]
        public void ClickingARowRaisesSaveSelectedForThatSave()
        {
            string root = WiiUFileWorkerTests.MakeSaviineDump();
            try
            {
                // The settings are written before ReloadWorlds runs, since the list finds its
                // worlds through SaviinePath.
                Settings.Default["SaviinePath"] = root;
                Settings.Default["SaviineFolder"] = "unused";
                var list = new WiiUWorldListUI();
                object sender = null;
                SaveSelectedEventArgs selected = null;
                list.SaveSelected += (s, e) => { sender = s; selected = (SaveSelectedEventArgs)e; };

                list.ReloadWorlds();
                Control rows = list.Controls[0];
                Assert.Equal(2, rows.Controls.Count);
                var chosen = (WiiUWorldUI)rows.Controls[1];
                // OnClick is protected on Control, so reflection calls it directly to raise Click
                // as a user click would, with no visible window needed.
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(chosen, new object[] { EventArgs.Empty });

                Assert.Same(list, sender);
                Assert.Equal("Second", selected.Name);
                // GetFullPath normalizes the reported path so it can be compared with the combined
                // path.
                Assert.Equal(Path.Combine(root, "000500301001320A", "slot1", "world"), Path.GetFullPath(selected.Path));
                Assert.True(chosen.WorldActive);
                Assert.False(((WiiUWorldUI)rows.Controls[0]).WorldActive);
            }
            finally
            {
                // The recursive delete in finally removes the dump even when an assertion fails.
                Directory.Delete(root, true);
            }
        }
    }
}
