/*
 * Tests search-and-replace by handing SearchReplaceProcess a parent list together with one of its
 * items, as the chunk search does, plus path steps, criteria, a variable table and a results list.
 * The theory checks how each condition operator and the ALL and ANY match types choose among three
 * sample entities. The facts check that replace values run in order, share variables, delete nodes
 * and apply per list item under an Items[all] path. Edits land in the passed NBT in place, so the
 * tests read the same nodes back.
 */
using System.Collections.Generic;
using System.Linq;
using MCCToolChest.MCSBCode.searchReplace;
using MCCToolChest.model.SearchReplace;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class SearchReplaceProcessTests
    {
        /// <summary>
        /// The expected results treat the Pig, Cow and Zombie as having Health 10, 4 and 20, and
        /// only the Zombie has IsBaby.
        /// </summary>
        private static TagNodeList Entities()
        {
            TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
            list.Add(SearchTestWorld.Entity("Pig", 10, 1, 64, 1));
            list.Add(SearchTestWorld.Entity("Cow", 4, 2, 65, 2));
            TagNodeCompound zombie = SearchTestWorld.Entity("Zombie", 20, 3, 66, 3);
            zombie.Add("IsBaby", new TagNodeByte(1));
            list.Add(zombie);
            return list;
        }

        /// <summary>
        /// Runs the criteria on each item of the list as the chunk search does, and returns the ids
        /// of the items it matched.
        /// </summary>
        private static List<string> Matches(TagNodeList list, SearchReplaceCriteria criteria)
        {
            List<SearchReplaceResult> results = new List<SearchReplaceResult>();
            // A fresh process runs for each item, all of them adding to one shared results list;
            // ToList iterates a copy of the list.
            foreach (TagNode item in list.ToList())
            {
                new SearchReplaceProcess(0, 0).InitSRProcess(new List<TagNode> { list, item }, new string[0], criteria, new Dictionary<string, object>(), results);
            }
            // Each result's node is the matched entity compound, so its id names it.
            return results.Select(r => ((TagNodeCompound)r.Node)["id"].ToString()).ToList();
        }

        [Theory]
        [InlineData(ConditionMatchType.ALL, "id EQUALS Pig, Cow", "Pig Cow")]
        [InlineData(ConditionMatchType.ALL, "id NOT_EQUAL Pig, Cow", "Zombie")]
        [InlineData(ConditionMatchType.ALL, "Health GREATER_THAN 4", "Pig Zombie")]
        [InlineData(ConditionMatchType.ALL, "Health LESS_THAN 10", "Cow")]
        [InlineData(ConditionMatchType.ALL, "IsBaby EXIST", "Zombie")]
        [InlineData(ConditionMatchType.ALL, "IsBaby NOT_EXIST", "Pig Cow")]
        [InlineData(ConditionMatchType.ALL, "Health GREATER_THAN 4|id NOT_EQUAL Zombie", "Pig")]
        [InlineData(ConditionMatchType.ANY, "Health GREATER_THAN 15|id EQUALS Cow", "Cow Zombie")]
        public void ConditionsSelectTheItemsTheyDescribe(ConditionMatchType matchType, string conditions, string expected)
        {
            SearchReplaceCriteria criteria = new SearchReplaceCriteria() { MatchType = matchType };
            foreach (string condition in conditions.Split('|'))
            {
                // Splitting into at most three parts keeps a value such as "Pig, Cow" whole; EXIST
                // and NOT_EXIST carry no value and get an empty string.
                string[] parts = condition.Split(new[] { ' ' }, 3);
                criteria.Conditions.Add(new MatchCondition(parts[0], parts[1], parts.Length > 2 ? parts[2] : ""));
            }

            List<string> matched = Matches(Entities(), criteria);

            // Both sides are sorted, so order is ignored. Example: ALL with "Health GREATER_THAN
            // 4" and "id NOT_EQUAL Zombie" leaves only Pig, as Cow's 4 is not above 4; ANY with
            // "Health GREATER_THAN 15" or "id EQUALS Cow" gives Cow and Zombie.
            Assert.Equal(expected.Split(' ').OrderBy(s => s), matched.OrderBy(s => s));
        }

        [Fact]
        public void ValuesSetListItemsUseVariablesAndDeleteInOrder()
        {
            TagNodeList list = Entities();
            SearchReplaceCriteria criteria = new SearchReplaceCriteria();
            criteria.Conditions.Add(new MatchCondition("id", "EQUALS", "Pig"));
            // lift and step are entries in the variables table; this value sets lift to 2.5 + 0.5
            // = 3.0.
            criteria.Values.Add(new ReplaceValue("lift", "TAG_DOUBLE", "step + 0.5"));
            // Runs after lift is set, so Pos[1] becomes 64 + 3.0 = 67.0, as checked below.
            criteria.Values.Add(new ReplaceValue("Pos[1]", "TAG_DOUBLE", "original + lift"));
            criteria.Values.Add(new ReplaceValue("Health", "TAG_SHORT", "DELETE"));
            // The test expects id still to read Pig after this value.
            criteria.Values.Add(new ReplaceValue("id", "TAG_STRING", "original +"));
            Dictionary<string, object> variables = new Dictionary<string, object> { { "lift", 0.0 }, { "step", 2.5 } };

            // Only list[0], the Pig, is passed, so the DELETE leaves the Cow's Health in place.
            new SearchReplaceProcess(0, 0).InitSRProcess(new List<TagNode> { list, list[0] }, new string[0], criteria, variables, new List<SearchReplaceResult>());

            TagNodeCompound pig = (TagNodeCompound)list[0];
            Assert.Equal(67.0, ((TagNodeDouble)((TagNodeList)pig["Pos"])[1]).Data);
            Assert.False(pig.ContainsKey("Health"));
            Assert.Equal("Pig", pig["id"].ToString());
            Assert.True(((TagNodeCompound)list[1]).ContainsKey("Health"));
        }

        [Fact]
        public void AConditionOnANodeThatOneListItemLacksSkipsOnlyThatItem()
        {
            TagNodeList items = new TagNodeList(TagType.TAG_COMPOUND);
            foreach (bool named in new[] { true, false, true })
            {
                TagNodeCompound item = new TagNodeCompound();
                item["Count"] = new TagNodeByte(1);
                if (named)
                {
                    TagNodeCompound tag = new TagNodeCompound();
                    tag["Name"] = new TagNodeString("a");
                    item["tag"] = tag;
                }
                items.Add(item);
            }
            TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
            TagNodeCompound cart = SearchTestWorld.Entity("MinecartChest", 1, 5.5, 64, 5.5);
            cart["Items"] = items;
            list.Add(cart);
            SearchReplaceCriteria criteria = new SearchReplaceCriteria();
            criteria.Conditions.Add(new MatchCondition("tag.Name", "EQUALS", "a"));
            criteria.Values.Add(new ReplaceValue("Count", "TAG_BYTE", "5"));

            // Items[all] applies the criteria to each entry of the cart's Items list in turn; the
            // middle entry lacks tag.Name, so only it keeps Count 1 while the call still reports
            // true.
            bool processed = new SearchReplaceProcess(0, 0).InitSRProcess(new List<TagNode> { list, cart }, new[] { "Items[all]" }, criteria, new Dictionary<string, object>(), new List<SearchReplaceResult>());

            Assert.True(processed);
            Assert.Equal(new byte[] { 5, 1, 5 }, items.Select(i => ((TagNodeByte)((TagNodeCompound)i)["Count"]).Data));
        }
    }
}
