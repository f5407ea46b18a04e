/*
 * Writes a WiiU world in which one region holds a full-format chunk and another holds a
 * partial-format chunk, each with pigs and one other animal. A condition (id equals Pig) and a
 * replacement formula for Health are added through the find-and-replace form's list controls.
 * BuildGroup turns them into the group that SearchReplaceWorker applies to the overworld, writing
 * the changes back to the region files. The test then checks which entities matched in each region
 * and reads the chunks back to compare every Health value, changed or not.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.model.SearchReplace;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class FindReplaceEntryTests
    {
        /// <summary>
        /// Reads the Health short of the entity at that index; throws if the tag is missing or of
        /// another type.
        /// </summary>
        private static short Health(TagNodeList entities, int index)
        {
            return ((TagNodeShort)((TagNodeCompound)entities[index])["Health"]).Data;
        }

        [Fact]
        public void ConditionAndFormulaFromTheFormChangeTheMatchingEntitiesInBothChunkFormats()
        {
            Startup.Run();
            Working.GameType = GameType2.WiiU;
            string fullRegion = Constants.regionFileNames[0];
            string partialRegion = Constants.regionFileNames[1];
            // Each chunk is written into the slot the helper picks for that region, and read back
            // from the same slot afterwards.
            int fullSlot = SearchTestWorld.Slot(fullRegion, 5);
            int partialSlot = SearchTestWorld.Slot(partialRegion, 0);
            using (SearchTestWorld world = new SearchTestWorld())
            {
                world.WriteRegion(fullRegion, new Dictionary<int, object>
                {
                    { fullSlot, SearchTestWorld.FullChunk(3, 4, SearchTestWorld.Entity("Pig", 10, 50.5, 64, 66), SearchTestWorld.Entity("Zombie", 20, 51, 64, 66), SearchTestWorld.Entity("Pig", 4, 52, 64, 66)) }
                });
                world.WriteRegion(partialRegion, new Dictionary<int, object>
                {
                    { partialSlot, SearchTestWorld.PartialChunk(-1, 2, SearchTestWorld.Entity("Cow", 10, -10, 70, 40), SearchTestWorld.Entity("Pig", 6, -12, 70, 41)) }
                });

                Dictionary<string, List<SearchReplaceResult>> results;
                using (FindReplaceEntry form = new FindReplaceEntry(world.Folder))
                {
                    ((MetaTagList)form.Controls.Find("metaTagList", true)[0]).AddCondition(new MatchCondition("id", "EQUALS", "Pig"));
                    ((ReplaceList)form.Controls.Find("replaceList", true)[0]).AddReplacement(new ReplaceValue("Health", "TAG_SHORT", "original * 2 + chunk_x"));
                    results = new SearchReplaceWorker().DoSearchReplace(SearchTestWorld.Overworld, form.BuildGroup(), world.Folder);
                }

                Assert.Equal(new[] { "Pig", "Pig" }, results[fullRegion].Select(r => ((TagNodeCompound)r.Node)["id"].ToString()));
                Assert.Single(results[partialRegion]);
                // The third region has no chunks, yet it is still a key in the results, with an
                // empty list.
                Assert.Empty(results[Constants.regionFileNames[2]]);
                TagNodeList full = world.ReadEntities(fullRegion, fullSlot);
                // With the formula original * 2 + chunk_x and chunk_x 3, the pigs go from 10 to 23
                // and from 4 to 11, and the zombie keeps 20.
                Assert.Equal(new short[] { 23, 20, 11 }, new[] { Health(full, 0), Health(full, 1), Health(full, 2) });
                TagNodeList partial = world.ReadEntities(partialRegion, partialSlot);
                // In the partial chunk chunk_x is -1, so the pig goes from 6 to 6 * 2 - 1 = 11,
                // and the cow keeps 10.
                Assert.Equal(new short[] { 10, 11 }, new[] { Health(partial, 0), Health(partial, 1) });
            }
        }
    }
}
