/*
 * Checks that the region view lays out the chunks stored in a region file as a grid and raises
 * ChunkSelected only for a click on a stored chunk. Each test writes a real region file into its
 * own temporary folder, builds an index entry naming it, hands both to the view and drives its
 * mouse handlers through reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.model;
using MCCToolChest.store;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// Shares the collection of the other tests that set the static Working.GameType, so xUnit does
    /// not run them in parallel with these.
    /// </summary>
    [Collection("Working.GameType")]
    public class RegionDisplayTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public RegionDisplayTests()
        {
            Startup.Run();
            // Region files are written and read with the codec of this static game type, so it is
            // set before any file is touched.
            Working.GameType = GameType2.WiiU;
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes a region file holding a small chunk in each of the given slots (x + z * 32).
        /// </summary>
        internal static void WriteRegion(string path, params int[] slots)
        {
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Level", new TagNodeCompound());
            // Every slot gets the same root, a compound holding an empty Level.
            RegionFileTests.WriteRegion(path, slots.ToDictionary(slot => slot, slot => root));
        }

        internal static void Mouse(Control control, string method, int x, int y)
        {
            // OnMouseDown and its kin are protected members of Control, so they are reached by
            // reflection with a left-button event at (x, y).
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(control, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void RegionGridShowsTheStoredChunksAndAClickSelectsOne()
        {
            string path = Path.Combine(folder, "r.0.0.mcr");
            // With slot = x + z * 32 the chunks sit at (0, 0), (2, 3) and (20, 0); the last lies
            // beyond the 9-wide grid.
            WriteRegion(path, 0, 2 + 3 * 32, 20);
            byte[] record = new byte[144];
            System.Text.Encoding.UTF8.GetBytes("r.0.0.mcr").CopyTo(record, 0);
            IndexEntry entry = new IndexEntry(record) { ParentName = PegasusConstants.DimensionOverworld };
            RegionDisplay display = new RegionDisplay() { Size = new Size(300, 300) };
            ChunkSelectedEventArgs selected = null;
            display.ChunkSelected += (s, e) => selected = (ChunkSelectedEventArgs)e;

            display.RegionEntry = new RegionWorkingData(path, entry);

            // Outside the region named "region" the grid is 9 x 9, 31 pixels a cell from (10, 20).
            Assert.Equal(9, display.ChunkEntries.Count);
            Assert.True(display.ChunkEntries[0][0].IsPresent);
            Assert.True(display.ChunkEntries[2][3].IsPresent);
            Assert.False(display.ChunkEntries[1][1].IsPresent);
            // (46, 56) falls in cell (1, 1), which holds no chunk, so no event is raised.
            Mouse(display, "OnMouseDown", 10 + 1 * 31 + 5, 20 + 1 * 31 + 5);
            Assert.Null(selected);
            // (77, 118) falls in cell (2, 3), the chunk at slot 98; the event carries the entry's
            // parent dimension and the file name without its extension.
            Mouse(display, "OnMouseDown", 10 + 2 * 31 + 5, 20 + 3 * 31 + 5);
            Assert.Equal(PegasusConstants.DimensionOverworld, selected.Dimension);
            Assert.Equal("r.0.0", selected.Region);
            Assert.Equal(2 + 3 * 32, selected.ChunkIndex);
        }
    }
}
