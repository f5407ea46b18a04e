/*
 * Runs the global block replace with one rule on the shared test world, where gold is placed in
 * both chunk formats, and checks that only the gold found with data 2 became block 1 with data 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.model;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class BlockReplaceGlobalTests
    {
        [Fact]
        public void RuleChangesExactlyTheMatchingBlocksInBothChunkFormats()
        {
            using (SearchReplaceWorld world = new SearchReplaceWorld())
            {
                Assert.True(MainFormTests.SaveEnabledAfter<BlockReplaceGlobal>(world.Folder, "OnBlockReplaceGlobalClick", form =>
                {
                    Field<ComboBox>(form, "comboDimension").SelectedValue = world.Dimension;
                    // FromData lists the data values that match, so gold with any other data must
                    // be left alone.
                    BlockChange rule = new BlockChange { FromBlock = SearchReplaceWorld.GoldId, FromData = new List<int> { 2 }, ToBlock = 1, ToData = 0 };
                    Field<ReplaceBlockConfig>(form, "replaceBlockConfig1").DisplayBlockChangeList(new List<BlockChange> { rule });
                    Label status = Field<Label>(form, "labelStatus");
                    Field<Button>(form, "button1").PerformClick();
                    SearchReplaceWorld.PumpUntil(() => status.Text == "replacement complete");
                    Assert.True(form.ChangesMade);

                    // The predicate picks the gold placements expected to now hold id 1 and data
                    // 0.
                    world.AssertGoldReplaced(g => g.Data == 2, 1, 0);
                }));
            }
        }
    }
}
