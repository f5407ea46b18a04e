/*
 * Turns a list of block replace rules into its string form and back, checking each rule keeps its
 * place and every field.
 */
using System.Collections.Generic;
using MCCToolChest.model;
using MCCToolChest.utils;
using Xunit;

namespace MCCToolChest.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void BlockReplaceStringRoundTripKeepsEveryRule()
        {
            var rules = new List<BlockChange>
            {
                new BlockChange { FromBlock = 10000, ToBlock = 0 },
                new BlockChange { FromBlock = 35, FromData = new List<int> { 1, 14 }, Layers = new List<int> { 0, 63, 255 },
                    ToBlock = 159, ToData = -1, ToBlockLight = 15 },
            };

            List<BlockChange> read = Utils.ConvertBlockReplaceString(Utils.CreateBlockReplaceString(rules));

            Assert.Equal(2, read.Count);
            for (int i = 0; i < rules.Count; i++)
            {
                Assert.Equal(rules[i].FromBlock, read[i].FromBlock);
                Assert.Equal(rules[i].FromData, read[i].FromData);
                Assert.Equal(rules[i].Layers, read[i].Layers);
                Assert.Equal(rules[i].ToBlock, read[i].ToBlock);
                Assert.Equal(rules[i].ToData, read[i].ToData);
                Assert.Equal(rules[i].ToBlockLight, read[i].ToBlockLight);
            }
        }
    }
}
