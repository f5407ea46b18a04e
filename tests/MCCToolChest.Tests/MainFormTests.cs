using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class MainFormTests : IDisposable
    {
        private readonly TestWorld world = new TestWorld();
        private readonly MainForm form = new MainForm(new string[0]);

        public void Dispose()
        {
            // closing the window deletes the working folder the save was opened into
            form.Close();
            form.Dispose();
            world.Dispose();
        }

        /// <summary>
        /// Opens a save of the test world as File > Open... does, and returns the file tree.
        /// </summary>
        private TreeView OpenWorld()
        {
            world.Create(GameType2.WiiU);
            string savePath = world.SaveAs("108591");
            Working.SetCurrentFolder("");
            form.Show();
            typeof(MainForm).GetMethod("ExtractArchive", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { savePath });
            return Field<TreeView>(form, "fileTree");
        }

        /// <summary>
        /// Runs the action, which shows a dialog of type T, acts in that dialog once it is open and
        /// closes it if it is still open; a failure in the dialog is thrown once the action returns.
        /// </summary>
        internal static void WhenShown<T>(Action open, Action<T> act) where T : Form
        {
            Exception failure = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dialog != null)
                {
                    Application.Idle -= idle;
                    try
                    {
                        act(dialog);
                    }
                    catch (Exception error)
                    {
                        failure = error;
                    }
                    if (dialog.DialogResult == DialogResult.None)
                    {
                        dialog.Close();
                    }
                }
            };
            Application.Idle += idle;
            open();
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Loads the world in the folder into a main window, packed first so that the folder holds
        /// the save's marker file, runs one of the window's handlers and acts in the dialog of type
        /// T that the handler shows (WhenShown); returns whether Save is then enabled.
        /// </summary>
        internal static bool SaveEnabledAfter<T>(string folder, string handler, Action<T> act) where T : Form
        {
            Working.SetCurrentFolder(folder);
            new MCSupport(null).CreateSaveGame(folder + "save", false);
            using (MainForm main = new MainForm(new string[0]))
            {
                main.Show();
                Call(main, "LoadFolder", folder);
                WhenShown(() => Call(main, handler, main, EventArgs.Empty), act);
                bool enabled = Field<ToolStripButton>(main, "saveButton").Enabled;
                // closing the window would delete the folder, which the test reads afterwards
                Working.SetCurrentFolder("");
                main.Close();
                return enabled;
            }
        }

        [Fact]
        public void SelectedNodeShowsItsView()
        {
            TreeView tree = OpenWorld();
            DimensionDisplay dimensionDisplay = Field<DimensionDisplay>(form, "dimensionDisplay");
            RegionDisplay regionDisplay = Field<RegionDisplay>(form, "regionDisplay");
            NBTFrame nbtFrame = Field<NBTFrame>(form, "nbtFrame");

            TreeNode dimension = tree.Nodes[TestWorld.Dimension];
            tree.SelectedNode = dimension;
            Assert.True(dimensionDisplay.Visible);
            Assert.Same(dimension.Tag, dimensionDisplay.DimensionData);

            TreeNode region = dimension.Nodes[TestWorld.RegionName];
            tree.SelectedNode = region;
            Assert.True(regionDisplay.Visible);
            Assert.False(dimensionDisplay.Visible);
            Assert.Same(region.Tag, regionDisplay.RegionEntry);

            tree.SelectedNode = tree.Nodes["players"].Nodes["player1.dat"];
            Assert.True(nbtFrame.Visible);
            Assert.False(regionDisplay.Visible);
            Assert.Equal("Name: Steve", nbtFrame.tvNBTEdit.Nodes[0].Nodes[0].Text);
            Assert.False(Field<ChunkButtonsFrame>(form, "chunkButtons").Visible);

            tree.SelectedNode = region.Nodes[1];
            Assert.True(nbtFrame.Visible);
            Assert.True(Field<ChunkButtonsFrame>(form, "chunkButtons").Visible);
            TreeNode level = nbtFrame.tvNBTEdit.Nodes[0].Nodes[0];
            Assert.Equal("xPos: 40", level.Nodes[0].Text);
        }

        [Fact]
        public void TagPastedThroughTheEditMenuMarksTheFileModifiedAndIsSaved()
        {
            TreeView tree = OpenWorld();
            NBTFrame nbtFrame = Field<NBTFrame>(form, "nbtFrame");
            ToolStripButton saveButton = Field<ToolStripButton>(form, "saveButton");
            tree.SelectedNode = tree.Nodes["players"].Nodes["player1.dat"];
            Assert.False(saveButton.Enabled);

            nbtFrame.tvNBTEdit.SelectedNode = nbtFrame.tvNBTEdit.Nodes[0].Nodes[0];
            Field<ToolStripMenuItem>(form, "copyMenuItem").PerformClick();
            Field<ToolStripMenuItem>(form, "closeMenu").PerformClick();
            Assert.True(saveButton.Enabled);

            // leaving the file lists it among the modified files
            tree.SelectedNode = tree.Nodes[TestWorld.Dimension];
            Assert.Equal(new[] { "player1.dat" }, Field<ToolStripComboBox>(form, "modifiedFilesBox").Items.Cast<object>().Select(i => i.ToString()));

            saveButton.PerformClick();
            string opened = world.Open(Working.GetSaveFolder());
            TagNodeCompound player;
            using (Stream file = File.OpenRead(opened + Working.GetWorkFolder() + TestWorld.PlayerFile))
            {
                player = new NbtTree(file).Root;
            }
            Assert.Equal("Steve", ((TagNodeString)player["Name1"]).Data);
        }

        [Fact]
        public void ASaveThatDoesNotOpenLeavesTheOpenWorldInPlace()
        {
            OpenWorld();
            string opened = Working.GetCurrentFolder();
            string broken = world.NewFolder() + "108591";
            File.WriteAllBytes(broken, new byte[64]);

            GRFEditorTests.WithDialogs(new System.Collections.Generic.List<string>(), () => Call(form, "ExtractArchive", broken), dialog =>
            {
                if (!(dialog is SGExtractDialog))
                    dialog.Close();
            });

            Assert.Equal(opened, Working.GetCurrentFolder());
            // the old working folder would be deleted on a pool thread
            System.Threading.Thread.Sleep(500);
            Assert.True(Directory.Exists(opened));
        }
    }
}
