using Game.Blocks;
using MCCToolChest.model;
using ScanOrder.Tables;

namespace Bootstrap
{
    /// <summary>
    /// Builds the static tables the converters read, as the main window does at start, when they
    /// have not been built yet; a converter may run without the main window.
    /// </summary>
    public static class Bootstrapper
    {
        private static readonly object sync = new object();

        public static void Initialize()
        {
            lock (sync)
            {
                if (ScanOrderTables.GetGroupsA() == null)
                    ScanOrderTables.InitializeTables();
                if (BlockCatalog.GetBlocksById() == null)
                {
                    BlockCatalog.RemoveEndpoints();
                    BlockCatalog.BuildIdIndex();
                    BlockCatalog.BuildNameIndex();
                }
                if (ItemLookups.ItemsById == null)
                    ItemLookups.LoadItemsById();
                if (Constants.regionSizes == null)
                    Constants.InitialiseStaticData();
            }
        }
    }
}
