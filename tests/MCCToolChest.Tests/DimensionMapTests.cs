/*
 * Writes a one-chunk WiiU world to a temporary folder and makes it the current folder. It then
 * opens the dimension map through the main form's private handler, the same path as View >
 * Statistics, and waits for the map to be drawn. The test saves that map as a PNG and checks two
 * pixels of the file. The current directory and the working folder are saved first and restored in
 * the finally block, so other tests see them as before.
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
using MCCToolChest.forms;
using MCCToolChest.model;
using MCCToolChest.utils;
using StringLookup;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;
using static MCCToolChest.Tests.MapDimensionTests;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// Shares the Working.GameType collection, so it never runs at the same time as other tests
    /// that change the game type.
    /// </summary>
    [Collection("Working.GameType")]
    public class DimensionMapTests
    {
        /// <summary>
        /// View > Statistics opens the dimension map on the open world's first dimension, and the
        /// overview drawn from it is saved as a PNG.
        /// </summary>
        [Fact]
        public void StatisticsDrawsTheOpenWorldAndSavesItAsPng()
        {
            Startup.Run();
            Working.GameType = GameType2.WiiU;
            // CheckFolderSep gives the folder a trailing separator, so folder + "map.png" names a
            // file inside it.
            string folder = FileUtils.CheckFolderSep(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            string directory = Environment.CurrentDirectory;
            string oldFolder = Working.GetCurrentFolder();
            try
            {
                // A chunk's block array of 32768 entries, all zero except the one block the helper
                // sets to 2.
                byte[] blocks = new byte[32768];
                SetBlock(blocks, 0, 64, 0, 2);
                WriteRegion(folder, StringTable.BtrlP05CKM(9726), StringTable.BtrlP05CKM(9892), new Dictionary<int, byte[]> { { 0, blocks } });
                Working.SetCurrentFolder(folder);

                using (MainForm form = new MainForm(new string[0]))
                {
                    // The handler is private, so reflection calls it with the same arguments a
                    // menu click would pass.
                    typeof(MainForm).GetMethod("OpenDimensionMap", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                    DimensionMap dimensionMap = Application.OpenForms.OfType<DimensionMap>().Single();
                    MapDimension panel = Field<MapDimension>(dimensionMap, "dimensionPanel1");
                    // The map is drawn after the form opens, so messages are pumped until the
                    // panel has a bitmap.
                    SearchReplaceWorld.PumpUntil(() => panel.Map != null);

                    dimensionMap.SaveImage(panel.Map, folder + "map.png");
                    dimensionMap.Close();
                }
                using (Bitmap saved = new Bitmap(folder + "map.png"))
                {
                    // The written chunk shows at pixel 512, 512 in that colour, while the pixel at
                    // 530, 512 stays fully transparent.
                    Assert.Equal(Color.FromArgb(127, 178, 56).ToArgb(), saved.GetPixel(512, 512).ToArgb());
                    Assert.Equal(0, saved.GetPixel(530, 512).A);
                }
            }
            finally
            {
                // Restored in case opening the main form or saving the image changed the process's
                // current directory.
                Environment.CurrentDirectory = directory;
                Working.SetCurrentFolder(oldFolder);
                Directory.Delete(folder, true);
            }
        }
    }
}
