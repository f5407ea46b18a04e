/*
 * Builds a fake save dump on disk and checks that WiiUFileWorker lists only the saves of known
 * games, in game order, with name, data path, size and icon taken from the files.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Save_Manager.workers;
using Xunit;

namespace MCCToolChest.Tests
{
    public class WiiUFileWorkerTests
    {
        /// <summary>
        /// Makes a saviine dump: a save under two of the three listed games, one under an unknown
        /// game, one nested a level too deep, and a file that is no .sid.
        /// </summary>
        internal static string MakeSaviineDump()
        {
            string root = Path.Combine(Path.GetTempPath(), "wiiu-" + Guid.NewGuid().ToString("N"));
            // Second is written first, under the later game id, so the expected order cannot come
            // from writing order.
            WriteSave(Path.Combine(root, "000500301001320A", "slot1"), "Second", 7, 5000);
            WriteSave(Path.Combine(root, "000500301001300A", "slot1"), "First", 3, 2500000);
            WriteSave(Path.Combine(root, "0005003010013FFA", "slot1"), "Unknown game", 3, 10);
            WriteSave(Path.Combine(root, "000500301001300A", "slot2", "deeper"), "Too deep", 3, 10);
            File.WriteAllText(Path.Combine(root, "000500301001300A", "slot1", "notes.txt"), "x");
            return root;
        }

        private static void WriteSave(string folder, string name, int iconWidth, int dataSize)
        {
            Directory.CreateDirectory(folder);
            // A .sid file is a 256-byte header with the name in UTF-16 big-endian, zero-padded,
            // followed by a PNG icon; the save data sits beside it in a file named world.
            byte[] header = new byte[256];
            byte[] nameBytes = Encoding.BigEndianUnicode.GetBytes(name);
            Array.Copy(nameBytes, header, nameBytes.Length);

            using (FileStream sid = File.Create(Path.Combine(folder, "world.sid")))
            using (Bitmap icon = new Bitmap(iconWidth, 2))
            {
                sid.Write(header, 0, header.Length);
                icon.Save(sid, ImageFormat.Png);
            }
            File.WriteAllBytes(Path.Combine(folder, "world"), new byte[dataSize]);
        }

        [Fact]
        public void ListsTheSavesOfTheKnownGamesInGameOrder()
        {
            string root = MakeSaviineDump();
            try
            {
                var saves = new WiiUFileWorker().LoadFileList(root, "unused");

                // The unknown game, the nested folder and notes.txt yield no entries.
                Assert.Equal(2, saves.Count);
                Assert.Equal("First", saves[0].Name);
                // Path and Size come from the data file world, not from world.sid.
                Assert.Equal(Path.Combine(root, "000500301001300A", "slot1", "world"), saves[0].Path);
                Assert.Equal(2500000, saves[0].Size);
                Assert.Equal(3, saves[0].Image.Width);
                Assert.Equal("Second", saves[1].Name);
                Assert.Equal(5000, saves[1].Size);
                Assert.Equal(7, saves[1].Image.Width);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

    }
}
