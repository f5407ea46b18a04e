using System;
using MCCToolChest.model;
using MCCToolChest.Properties;
using ScanOrder.Tables;
using Xunit;

namespace MCCToolChest.Tests
{
    public class ConstantsTests
    {
        [Fact]
        public void StartupTablesAgreeWithTheScanOrderTables()
        {
            Startup.Run();

            // Every dimension and region a search walks through has its scan order, and each
            // region's size is the number of chunks its scan order visits.
            foreach (string dimension in Constants.dimensionNames.Keys)
            {
                foreach (string region in Constants.regionFileNames)
                {
                    Assert.Equal(Constants.regionSizes[dimension], ScanOrderTables.GetGroupsA()[dimension][region].Count);
                }
            }

            // Enchantments name only items the program's item table knows.
            foreach (Enchantment enchantment in Constants.enchantments.Values)
            {
                Assert.All(enchantment.Items, id => Assert.True(ItemLookups.ItemsById.ContainsKey(id), enchantment.Name + " " + id));
            }
            Assert.Contains((short)276, Constants.enchantments[16].Items);
            Assert.DoesNotContain((short)276, Constants.enchantments[5].Items);
        }

        [Fact]
        public void SavedSettingIsReadBackByANewInstance()
        {
            string before = Settings.Default.LastOpenFile;
            string value = "world-" + Guid.NewGuid();
            try
            {
                Settings.Default.LastOpenFile = value;
                Settings.Default.Save();

                Settings read = new Settings();
                Assert.Equal(value, read.LastOpenFile);
                // The settings left at their defaults keep them through the save.
                Assert.Equal(Settings.Default.Properties["LibraryServiceAddress"].DefaultValue, read.LibraryServiceAddress);
            }
            finally
            {
                Settings.Default.LastOpenFile = before;
                Settings.Default.Save();
            }
        }
    }
}
