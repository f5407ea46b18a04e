using System;
using Game.Blocks;
using MCCToolChest.model;
using ScanOrder.Tables;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// Builds the program's static tables once per test run, with the calls the main window's
    /// constructor makes; the block catalogue's trimming may run only once.
    /// </summary>
    internal static class Startup
    {
        private static readonly Lazy<bool> tables = new Lazy<bool>(() =>
        {
            ScanOrderTables.InitializeTables();
            BlockCatalog.RemoveEndpoints();
            BlockCatalog.BuildIdIndex();
            BlockCatalog.BuildNameIndex();
            ItemLookups.LoadItemsById();
            Constants.InitialiseStaticData();
            return true;
        });

        public static void Run()
        {
            bool built = tables.Value;
        }
    }
}
