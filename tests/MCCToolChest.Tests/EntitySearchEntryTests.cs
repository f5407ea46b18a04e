/*
 * Writes a PS3 world with two regions: one holding two full-format chunks and one holding a single
 * partial-format chunk. It then runs the entity search form over the overworld, once with an empty
 * filter and once with a fragment of a name. The checks cover the region keys of the result, each
 * entity's id, chunk, position, type and parent, and how positions are rounded for display.
 */
using System.Collections.Generic;
using System.Linq;
using GameTypes;
using MCCToolChest.forms;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class EntitySearchEntryTests
    {
        [Fact]
        public void SearchListsTheEntitiesOfBothChunkFormatsWithTheirPlace()
        {
            Startup.Run();
            Working.GameType = GameType2.PS3;
            string fullRegion = Constants.regionFileNames[2];
            string partialRegion = Constants.regionFileNames[3];
            TagNodeCompound skeleton = SearchTestWorld.Entity("Skeleton", 20, 8.25, 70, 9.5);
            // The spider is stored under the skeleton's Riding tag, so the search lists it after
            // the skeleton with Skeleton as its parent.
            skeleton.Add("Riding", SearchTestWorld.Entity("Spider", 16, 8.25, 69, 9.5));
            using (SearchTestWorld world = new SearchTestWorld())
            {
                // Chunks in slots 33 and 66 are at chunk 1, 1 and 2, 2; the slot in the partial
                // region is 1023, its last one.
                world.WriteRegion(fullRegion, new Dictionary<int, object>
                {
                    { 33, SearchTestWorld.FullChunk(1, 1, SearchTestWorld.Entity("Sheep", 8, 17.5, 64, 18)) },
                    { 66, SearchTestWorld.FullChunk(2, 2, skeleton) }
                });
                world.WriteRegion(partialRegion, new Dictionary<int, object>
                {
                    { 1023, SearchTestWorld.PartialChunk(31, 31, SearchTestWorld.Entity("Zombie", 20, 511, 12, 500.125)) }
                });

                Dictionary<string, List<EntitySearchResult>> all, zombies;
                using (EntitySearchEntry form = new EntitySearchEntry(world.Folder))
                {
                    // An empty filter lists every entity; "zomb" is lower-case and still finds the
                    // Zombie, so name matching ignores case.
                    all = form.Search(SearchTestWorld.Overworld, "");
                    zombies = form.Search(SearchTestWorld.Overworld, "zomb");
                }

                // Every region name is a key, in table order, even one that has no entities.
                Assert.Equal(Constants.regionFileNames, all.Keys);
                Assert.Equal(new[] { "Sheep 1, 1 17.5, 64, 18 PASSIVE ", "Skeleton 2, 2 8.25, 70, 9.5 ENEMY ", "Spider 2, 2 8.25, 69, 9.5 ENEMY Skeleton" },
                    all[fullRegion].Select(r => r.EntityId + " " + r.ChunkString() + " " + r.PositionString() + " " + r.EntityType + " " + r.Parent));
                EntitySearchResult zombie = Assert.Single(zombies.Values.SelectMany(r => r));
                Assert.Equal(partialRegion, zombie.Region);
                Assert.Equal(SearchTestWorld.Overworld, zombie.Dimension);
                Assert.Equal(1023, zombie.ChunkIndex.ChunkIndex);
                // The z of 500.125 is shown with two decimals as 500.13.
                Assert.Equal("511, 12, 500.13", zombie.PositionString());
            }
        }
    }
}
