/*
 * Packs a Wii U test world into a save with world version 9.8 and reopens it, then sets the
 * version back to 0 before MCFileTree lists the world, so the 9.8 read afterwards can only have
 * come from the save. The tree is then checked for its overworld, region and two chunk nodes, the
 * chunk lookup, and the player and map entries. It is also checked for a game-rules entry that is
 * absent until DisplayFileItem adds it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using Xunit;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// Tests in one xUnit collection do not run in parallel, which matters because Working.GameType
    /// and the current folder are static settings that these tests change.
    /// </summary>
    [Collection("Working.GameType")]
    public class MCFileTreeTests : IDisposable
    {
        private readonly TestWorld world = new TestWorld();

        public void Dispose()
        {
            world.Dispose();
        }

        [Fact]
        public void OpenedWorldIsListedByDimensionRegionAndChunk()
        {
            world.Create(GameType2.WiiU);
            Working.WorldVersionMajor = 9;
            Working.WorldVersionMinor = 8;
            string opened = world.Open(world.SaveAs("108591"));
            Working.WorldVersionMajor = 0;
            Working.WorldVersionMinor = 0;

            TreeView tree = new TreeView();
            ChunkLookup chunkLookup = new ChunkLookup();
            new MCFileTree().DisplaySGFiles(opened, tree, chunkLookup, new ToolStripStatusLabel());
            // the world version is the one the save was written with
            Assert.Equal(9, Working.WorldVersionMajor);
            Assert.Equal(8, Working.WorldVersionMinor);
            Working.WorldVersionMinor = 0;

            TreeNode dimension = tree.Nodes[TestWorld.Dimension];
            Assert.Equal("Overworld", dimension.Text);
            Assert.Equal(opened, ((DimensionWorkingData)dimension.Tag).Path);
            TreeNode region = dimension.Nodes[TestWorld.RegionName];
            Assert.Equal(opened + Working.GetWorkFolder() + TestWorld.RegionFile, ((RegionWorkingData)region.Tag).Path);
            Assert.Equal(new[] { 3, 40 }, region.Nodes.Cast<TreeNode>().Select(n => ((ChunkData)n.Tag).GetLocation().ChunkIndex));
            // Chunk (8, 1) is slot 8 + 1 * 32 = 40, the second chunk node.
            Assert.Same(region.Nodes[1], chunkLookup.FindChunkNode(TestWorld.Dimension, 8, 1));

            TreeNode player = tree.Nodes["players"].Nodes["player1.dat"];
            Assert.Equal(TestWorld.PlayerFile, ((IndexEntry)player.Tag).FilePath);
            Assert.Same(player, new MCFileTree().CheckFileExists((IndexEntry)player.Tag, tree));
            Assert.Equal(TestWorld.MapFile, ((IndexEntry)tree.Nodes[TestWorld.MapFile].Tag).FilePath);

            // an imported game-rules file gets its node once
            IndexEntry imported = new IndexEntry(Constants.grfIndexEntry);
            Assert.Null(new MCFileTree().CheckFileExists(imported, tree));
            TreeNode node = new MCFileTree().DisplayFileItem(imported, opened + Working.GetMarkerFileName(), tree);
            // A new IndexEntry built from the same constant finds the node, so the match does not
            // rest on the instance.
            Assert.Same(node, new MCFileTree().CheckFileExists(new IndexEntry(Constants.grfIndexEntry), tree));
        }
    }
}
