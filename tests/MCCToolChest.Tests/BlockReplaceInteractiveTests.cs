/*
 * Covers the interactive block replace: searching the shared test world for gold must report every
 * placed gold block, replacing checked finds with stone must change exactly those, and replacing
 * with or away from a chest must add or drop the matching tile entities.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class BlockReplaceInteractiveTests
    {
        /// <summary>
        /// Block ids used as the replacement blocks.
        /// </summary>
        private const byte StoneId = 1, ChestId = 54;

        [Fact]
        public void FindsThePlacedBlocksAndReplacesTheCheckedOnesInBothChunkFormats()
        {
            using (SearchReplaceWorld world = new SearchReplaceWorld())
            {
                Assert.True(MainFormTests.SaveEnabledAfter<BlockReplaceInteractive>(world.Folder, "OnBlockReplaceClick", form =>
                {
                    Field<ComboBox>(form, "comboDimension").SelectedValue = world.Dimension;
                    Field<ComboBox>(form, "comboSearchBlock").SelectedValue = (int)SearchReplaceWorld.GoldId;
                    Label status = Field<Label>(form, "labelStatus");
                    Field<Button>(form, "searchButton").PerformClick();
                    // The search finishes after the click returns; its status text ends with
                    // "blocks found" once it is done.
                    SearchReplaceWorld.PumpUntil(() => status.Text.EndsWith("blocks found"));

                    ListView results = Field<ListView>(form, "resultListView");
                    List<BlockSearchResult> found = results.Items.Cast<ListViewItem>().Select(item => (BlockSearchResult)item.Tag).ToList();
                    // Each find is compared as (region, local x, y, local z, data); both sides are
                    // sorted, so the list order does not matter.
                    Assert.Equal(world.Gold.Select(g => (g.Region, g.X, g.Y, g.Z, g.Data)).OrderBy(g => g),
                        found.Select(r => (r.Region, r.LocalX, r.Y, r.LocalZ, r.Data)).OrderBy(g => g));

                    // The find with data 0 in the TU17 chunk is left out of the replace.
                    var kept = world.Gold.Single(g => g.Tu17 && g.Data == 0);
                    // The find is picked by its Y alone, so Single needs that Y to be unique among
                    // the results.
                    results.Items.Cast<ListViewItem>().Single(item => ((BlockSearchResult)item.Tag).Y == kept.Y).Checked = false;
                    Field<ComboBox>(form, "comboReplaceBlock").SelectedValue = (int)StoneId;
                    Field<NumericUpDown>(form, "replaceDataUpDown").Value = 3;
                    Field<Button>(form, "replaceButton").PerformClick();
                    SearchReplaceWorld.PumpUntil(() => status.Text == "replacement complete");
                    Assert.True(form.ChangesMade);

                    // Every gold placement except the unchecked one must now be stone with data 3.
                    world.AssertGoldReplaced(g => g != kept, StoneId, 3);
                }));
            }
        }

        [Fact]
        public void ReplacingWithAChestGivesEachNewChestItsTileEntityAndReplacingAChestTakesItAway()
        {
            using (SearchReplaceWorld world = new SearchReplaceWorld())
            {
                // Only the finds in the first gold placement's region are changed, so the
                // TileEntities list read back holds the new chests alone.
                List<BlockSearchResult> gold = new SearchBlockWorker().Search(new Block(SearchReplaceWorld.GoldId, -1), world.Dimension, world.Folder)
                    .Values.SelectMany(list => list).Where(r => r.Region == world.Gold[0].Region).ToList();
                new ReplaceBlockWorker().DoReplace(new Block(ChestId, -1), gold, world.Folder);
                TagNodeList tileEntities = (TagNodeList)world.Read(world.Gold[0].Region, false)["TileEntities"];
                // One tile entity is expected per new chest, at the find's X, Y and Z; these are
                // the world coordinates, not the LocalX and LocalZ compared in the test above.
                Assert.Equal(gold.Select(r => (r.X, r.Y, r.Z)).OrderBy(p => p),
                    tileEntities.Cast<TagNodeCompound>().Select(t => ((int)(TagNodeInt)t["x"], (int)(TagNodeInt)t["y"], (int)(TagNodeInt)t["z"])).OrderBy(p => p));

                List<BlockSearchResult> chests = new SearchBlockWorker().Search(new Block(ChestId, -1), world.Dimension, world.Folder)
                    .Values.SelectMany(list => list).ToList();
                // Replacing every chest with stone must also take away all their tile entities, so
                // the list ends up empty.
                new ReplaceBlockWorker().DoReplace(new Block(StoneId, 0), chests, world.Folder);
                Assert.Empty((TagNodeList)world.Read(world.Gold[0].Region, false)["TileEntities"]);
            }
        }
    }
}
