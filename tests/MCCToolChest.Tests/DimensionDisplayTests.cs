/*
 * Builds a WiiU world folder holding two region files, one with only chunk 0 and one with only
 * chunk 31 + 31 * 32, and loads its overworld into a DimensionDisplay sized for a 54 by 54 cell
 * grid. It then checks which cells show a chunk and what hovering over and clicking a cell report.
 * The constructor makes a fresh temporary folder for each test, and Dispose deletes it with
 * everything in it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.model;
using MCCToolChest.store;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// Tests that set the shared Working.GameType sit in one xUnit collection, so they don't run in
    /// parallel and change it under each other.
    /// </summary>
    [Collection("Working.GameType")]
    public class DimensionDisplayTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public DimensionDisplayTests()
        {
            Startup.Run();
            Working.GameType = GameType2.WiiU;
            Directory.CreateDirectory(Path.Combine(folder, "region"));
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OverworldGridJoinsTheFourRegionsAroundTheOrigin()
        {
            RegionDisplayTests.WriteRegion(Path.Combine(folder, "region", "r.0.0.mca"), 0);
            // 31 + 31 * 32 = 1023 is the last index of the region, its corner at 31, 31, which is
            // the chunk next to the origin for the region at -1, -1.
            RegionDisplayTests.WriteRegion(Path.Combine(folder, "region", "r.-1.-1.mca"), 31 + 31 * 32);
            // The 540 pixels hold 54 cells of 10 pixels, and the extra 14 and 24 leave room around
            // the grid, which starts at (10, 20).
            DimensionDisplay display = new DimensionDisplay() { Size = new Size(14 + 540, 24 + 540) };
            ChunkSelectedEventArgs selected = null;
            display.ChunkSelected += (s, e) => selected = (ChunkSelectedEventArgs)e;

            display.DimensionData = new DimensionWorkingData(PegasusConstants.DimensionOverworld, folder);

            // 54 x 54 cells of 10 pixels from (10, 20); the origin is between cells 26 and 27, and
            // the north-west region shows its last 27 chunks.
            Assert.True(display.ChunkEntries[27][27].IsPresent);
            Assert.True(display.ChunkEntries[26][26].IsPresent);
            Assert.False(display.ChunkEntries[0][0].IsPresent);
            // 10 + 26 * 10 + 5 is the middle of cell 26 across, and 20 + 26 * 10 + 5 is the middle
            // of cell 26 down, so the pointer is on the north-west region's chunk 1023.
            RegionDisplayTests.Mouse(display, "OnMouseMove", 10 + 26 * 10 + 5, 20 + 26 * 10 + 5);
            Label label = Field<Label>(display, "lblRegion");
            Assert.Equal(PegasusConstants.RegionNw + " -1, -1", label.Text);
            RegionDisplayTests.Mouse(display, "OnMouseDown", 10 + 26 * 10 + 5, 20 + 26 * 10 + 5);
            Assert.Equal(PegasusConstants.RegionNw, selected.Region);
            Assert.Equal(31 + 31 * 32, selected.ChunkIndex);
        }
    }
}
