/*
 * Checks two static tables built by Startup: the scan orders over a 27 x 27 block of the 32 x 32
 * slot grid, and the block catalogue after Startup's trimming.
 */
using Game.Blocks;
using ScanOrder.Tables;
using StringLookup;
using Xunit;

namespace MCCToolChest.Tests
{
    public class ScanOrderTablesTests
    {
        [Fact]
        public void CornerOrdersCoverTheirCornerOfTheGrid()
        {
            Startup.Run();
            var orders = ScanOrderTables.GetOrders27();

            var lowLow = orders[StringTable.BtrlP05CKM(9892)];
            Assert.Equal(27 * 27, lowLow.Count);
            Assert.Equal(0, lowLow[0]);
            // 26 * 32 + 26 = 858 is slot (26, 26), so this order runs corner to corner over the 27
            // x 27 block at the grid's origin.
            Assert.Equal(26 * 32 + 26, lowLow[lowLow.Count - 1]);

            var highHigh = orders[StringTable.BtrlP05CKM(9768)];
            // 1023 - 858 = 165 is slot (5, 5), so this order covers the block ending at (31, 31).
            Assert.Equal(1023 - 26 * 32 - 26, highHigh[0]);
            Assert.Equal(1023, highHigh[highHigh.Count - 1]);
            // The GetGroupsA entry is the same dictionary object, not a copy.
            Assert.Same(orders, ScanOrderTables.GetGroupsA()[StringTable.BtrlP05CKM(9726)]);
        }

        [Fact]
        public void BlockCatalogIndexesEveryBlockAndTrimsTheEnds()
        {
            Startup.Run();

            Assert.Equal(218, BlockCatalog.Blocks.Count);
            Assert.Equal(0, BlockCatalog.Blocks[0].Id);
            Assert.True(BlockCatalog.GetBlocksById().ContainsKey(10000));
            var stone = BlockCatalog.GetBlocksById()[1];
            Assert.Same(stone, BlockCatalog.GetBlocksByName()[stone.GetTitle()]);
        }
    }
}
