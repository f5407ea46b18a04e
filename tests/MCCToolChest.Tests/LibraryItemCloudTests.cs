/*
 * Serves two NBT library items, one with a thumbnail, from a temporary folder through a
 * LibraryServer on a free loopback port, and points the library settings at that address and at an
 * empty library folder. The Library form's cloud button then opens the LibraryItemCloud window
 * while a 100 ms timer polls Application.OpenForms. Once the first tile's thumbnail has loaded,
 * the timer checks that one tile is listed and invokes that tile's click handler; if 20 seconds
 * pass without that, it closes the window. The form must end up holding the chosen item's name and
 * NBT, with its thumbnail copied into the library folder. Both settings are put back and both
 * folders deleted in finally.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using LibraryService;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.Properties;
using MCCToolChest.workers;
using MCCToolChestDB.Model;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class LibraryItemCloudTests
    {
        /// <summary>
        /// Each item is written as its name plus .json in the served folder; the returned item
        /// carries the random ID that the thumbnail file name and the final checks need.
        /// </summary>
        private static NBTLibraryItem WriteServiceItem(string folder, string name, string entityType)
        {
            NBTLibraryItem item = new NBTLibraryItem { ID = Guid.NewGuid(), Name = name, Author = "tester", Category = "Mobs", Description = name + " snippet", Instruction = "paste", NBTString = "0800000003616263", EntityType = entityType };
            File.WriteAllText(Path.Combine(folder, name + ".json"), DataConversion.Serialize(item));
            return item;
        }

        [Fact]
        public void TheCloudListComesFromTheServiceOnLoopbackAndAChosenItemFillsTheLibraryForm()
        {
            string served = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string library = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(served, "nbt"));
            Directory.CreateDirectory(library);
            NBTLibraryItem stand = WriteServiceItem(served, "Posed stand", "armor_stand");
            WriteServiceItem(served, "Zombie", "zombie");
            using (Bitmap picture = new Bitmap(4, 4))
            {
                picture.Save(Path.Combine(served, "nbt", stand.ID + "_nbt.png"), ImageFormat.Png);
            }
            // Binding to port 0 lets the system pick a free loopback port; the listener is stopped
            // at once so the library server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            string oldPath = Settings.Default.LibraryPath;
            string oldAddress = Settings.Default.LibraryServiceAddress;
            CloudLibraryItem tile = null;
            try
            {
                Settings.Default["LibraryPath"] = library;
                Settings.Default["LibraryServiceAddress"] = address;
                // The library folder setting has just changed, so LibraryManager's static state is
                // reset before the form reads it.
                LibraryTests.RestartLibraryManager();
                using (new LibraryServer(served, address))
                using (Library form = new Library(() => null, (n, t) => { }))
                using (Timer chooser = new Timer { Interval = 100 })
                {
                    DateTime giveUp = DateTime.Now.AddSeconds(20);
                    chooser.Tick += (s, e) =>
                    {
                        LibraryItemCloud cloud = Application.OpenForms["LibraryItemCloud"] as LibraryItemCloud;
                        FlowLayoutPanel list = cloud == null ? null : Field<FlowLayoutPanel>(cloud, "flpLibraryItems");
                        tile = list == null || list.Controls.Count == 0 ? null : (CloudLibraryItem)list.Controls[0];
                        // the thumbnail shows once the worker has downloaded it
                        if (tile != null && Field<PictureBox>(tile, "pbThumbnail").Image != null)
                        {
                            chooser.Stop();
                            Assert.Single(list.Controls);
                            // OnItemClick is not public, so it is invoked by reflection, with the
                            // tile as both the target and the sender.
                            typeof(CloudLibraryItem).GetMethod("OnItemClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tile, new object[] { tile, EventArgs.Empty });
                        }
                        else if (DateTime.Now > giveUp && cloud != null)
                        {
                            chooser.Stop();
                            // Closing the cloud window after 20 seconds ends the wait, so the test
                            // fails on its assertions rather than never returning.
                            cloud.Close();
                        }
                    };
                    form.Show();
                    chooser.Start();
                    // The assertions below rely on this click returning only after the cloud
                    // window has closed, with the timer's ticks running while that window is open.
                    Field<Button>(form, "btnCloud").PerformClick();

                    Assert.True(File.Exists(Path.Combine(library, stand.ID + ".png")));
                    Assert.Equal("Posed stand", Field<TextBox>(form, "txtName").Text);
                    Assert.Equal("0800000003616263", Field<TextBox>(form, "txtNBT").Text);
                }
            }
            finally
            {
                // The tile is kept in a variable outside the using blocks so it can be disposed
                // here.
                if (tile != null) tile.Dispose();
                Settings.Default["LibraryPath"] = oldPath;
                Settings.Default["LibraryServiceAddress"] = oldAddress;
                Directory.Delete(served, true);
                Directory.Delete(library, true);
            }
        }
    }
}
