using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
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
    }
}
