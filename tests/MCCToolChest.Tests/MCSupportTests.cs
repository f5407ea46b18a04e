/*
 * TestWorld lays out a small unpacked world in temporary folders and drives SGExtractDialog to
 * pack it into a save, unpack a save, or write changes back. It keeps every folder it makes so
 * that Dispose can delete them. Create must run first, since it sets the game type and the current
 * folder that SaveAs packs from. MCSupportTests uses it to check three things: a save opens with
 * the same files for three console types chosen by save name, a name fitting no type extracts
 * nothing, and modified and deleted entries saved through the dialog are what a later open finds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GameTypes;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using StringLookup;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    /// <summary>
    /// A small unpacked world in a working folder, as ExtractArchive leaves one: an overworld
    /// region with two chunks and two other files, under the names the string table stand-in
    /// gives (the region's name matches IndexEntry's region pattern).
    /// </summary>
    internal class TestWorld : IDisposable
    {
        /// <summary>
        /// These names come from the string table, so the paths below are whatever it gives;
        /// RegionFile joins them with a backslash, the separator that Files uses in its keys.
        /// </summary>
        public static readonly string Dimension = StringTable.BtrlP05CKM(9726);
        public static readonly string RegionName = StringTable.GetString(100348);
        public static readonly string RegionFile = Dimension + "\\" + RegionName + ".mcr";
        public const string PlayerFile = "players\\player1.dat";
        public const string MapFile = "map_0.dat";

        /// <summary>
        /// Every folder made through NewFolder, deleted on Dispose.
        /// </summary>
        private readonly List<string> folders = new List<string>();

        /// <summary>
        /// Only xPos is stored, and callers pass the chunk's slot, so a chunk read back shows which
        /// slot it was written to.
        /// </summary>
        public static TagNodeCompound Chunk(int x)
        {
            TagNodeCompound level = new TagNodeCompound();
            level.Add("xPos", new TagNodeInt(x));
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Level", level);
            return root;
        }

        public static TagNodeCompound Player(string name)
        {
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Name", new TagNodeString(name));
            return root;
        }

        public static byte[] NbtBytes(TagNodeCompound root)
        {
            MemoryStream data = new MemoryStream();
            new NbtTree(root).WriteTo(data);
            return data.ToArray();
        }

        public string NewFolder()
        {
            // Ends with a separator so file names can be appended directly.
            string folder = FileUtils.CheckFolderSep(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
            Directory.CreateDirectory(folder);
            folders.Add(folder);
            return folder;
        }

        /// <summary>
        /// Makes the world the open one, with chunks in slots 3 and 40 of its region.
        /// </summary>
        public string Create(GameType2 gameType)
        {
            // SaveAs passes no source folder, so the current folder set here is the world it
            // packs; GameType is set first because GetWorkFolder depends on it.
            Startup.Run();
            Working.GameType = gameType;
            string folder = NewFolder();
            Working.SetCurrentFolder(folder);
            string work = folder + Working.GetWorkFolder();

            // Chunks go in slots 3 and 40, each with xPos equal to its slot.
            RegionFileTests.WriteRegion(work + RegionFile, new[] { 3, 40 }.ToDictionary(slot => slot, slot => Chunk(slot)));
            Directory.CreateDirectory(Path.GetDirectoryName(work + PlayerFile));
            File.WriteAllBytes(work + PlayerFile, NbtBytes(Player("Steve")));
            File.WriteAllBytes(work + MapFile, new byte[] { 1, 2, 3 });
            return folder;
        }

        /// <summary>
        /// The files under the work folder by their names in the save, with their bytes.
        /// </summary>
        public static Dictionary<string, byte[]> Files(string folder)
        {
            string work = folder + Working.GetWorkFolder();
            // Every file under the folder is read, but only those inside the work folder are kept,
            // keyed by their path after it with '/' turned into '\\'.
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Where(f => f.StartsWith(work))
                .ToDictionary(f => f.Substring(work.Length).Replace('/', '\\'), f => File.ReadAllBytes(f));
        }

        /// <summary>
        /// Runs the job in the progress dialog, as the main window does, until it closes itself.
        /// </summary>
        public static void Run(SGExtractDialog dialog)
        {
            // ShowDialog returns once the dialog closes itself after its job; the using then
            // disposes it.
            using (dialog)
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Packs the open world into a new save with the given file name, as File > Completion... does.
        /// </summary>
        public string SaveAs(string saveName)
        {
            // The file name given here is what decides the game type when the save is opened.
            string savePath = NewFolder() + saveName;
            Run(new SGExtractDialog("", savePath, RunTypes.Create));
            return savePath;
        }

        /// <summary>
        /// Unpacks the save into a new folder, named as File > Open... names it.
        /// </summary>
        public string Open(string saveFile)
        {
            // The folder is created before the dialog runs, so a save that extracts nothing still
            // leaves an empty folder.
            string folder = FileUtils.CheckFolderSep(NewFolder() + StringTable.Get(2258));
            Directory.CreateDirectory(folder);
            Run(new SGExtractDialog(saveFile, folder, RunTypes.Run));
            return folder;
        }

        public void Dispose()
        {
            foreach (string folder in folders)
            {
                Directory.Delete(folder, true);
            }
        }
    }

    /// <summary>
    /// Shares the collection with the other tests that change Working.GameType.
    /// </summary>
    [Collection("Working.GameType")]
    public class MCSupportTests : IDisposable
    {
        private readonly TestWorld world = new TestWorld();

        public void Dispose()
        {
            world.Dispose();
        }

        [Theory]
        [InlineData(GameType2.Xbox360, "850")]
        [InlineData(GameType2.PS3, "114070")]
        [InlineData(GameType2.WiiU, "108591")]
        public void SaveCreatedFromTheWorkingFolderOpensWithTheSameFiles(GameType2 gameType, string saveName)
        {
            string folder = world.Create(gameType);
            // Create leaves the world as current; SaveAs packs it, and Open unpacks it into a new
            // folder, setting Working.GameType from the save name.
            string opened = world.Open(world.SaveAs(saveName));

            Assert.Equal(gameType, Working.GameType);
            Assert.True(Working.IsValidSaveFolder(opened));
            Dictionary<string, byte[]> expected = TestWorld.Files(folder);
            Dictionary<string, byte[]> files = TestWorld.Files(opened);
            // Region, player file and map.
            Assert.Equal(3, files.Count);
            Assert.Equal(expected.Keys.OrderBy(k => k), files.Keys.OrderBy(k => k));
            Assert.All(expected, file => Assert.Equal(file.Value, files[file.Key]));
        }

        [Fact]
        public void SaveWhoseNameFitsNoGameTypeExtractsNothing()
        {
            world.Create(GameType2.Xbox360);
            // The world is created as Xbox 360, but the name world.bin matches no game type, so
            // opening finds nothing to extract.
            string opened = world.Open(world.SaveAs("world.bin"));

            Assert.Equal(GameType2.none, Working.GameType);
            Assert.Empty(Directory.GetFileSystemEntries(opened));
            Assert.False(Working.IsValidSaveFolder(opened));
        }

        [Fact]
        public void SavedChangesComeBackWhenTheSaveIsOpenedAgain()
        {
            world.Create(GameType2.PS3);
            string savePath = world.SaveAs("114070");
            string opened = world.Open(savePath);
            // The reopened folder becomes current so the tree and the save dialog work on it.
            Working.SetCurrentFolder(opened);
            TreeView tree = new TreeView();
            new MCFileTree().DisplaySGFiles(opened, tree, new ChunkLookup(), new ToolStripStatusLabel());

            TreeNode[] chunks = tree.Nodes.Find(TestWorld.RegionName, true)[0].Nodes.Cast<TreeNode>().ToArray();
            TreeNode player = tree.Nodes.Find("player1.dat", true)[0];
            TreeNode map = tree.Nodes.Find(TestWorld.MapFile, true)[0];
            // Chunk 3 gets new content with xPos 99, chunk 40 and the map are deleted, and the
            // player's name becomes Alex.
            Dictionary<string, ModifiedFile> modifiedFiles = new Dictionary<string, ModifiedFile>
            {
                { "chunk3", new ModifiedFile { Tag = chunks[0].Tag, FileState = FileStateType.MODIFIED, FileNode = TestWorld.Chunk(99) } },
                { "chunk40", new ModifiedFile { Tag = chunks[1].Tag, FileState = FileStateType.DELETED } },
                { "player", new ModifiedFile { Tag = player.Tag, FileState = FileStateType.MODIFIED, FileNode = TestWorld.Player("Alex") } },
                { "map", new ModifiedFile { Tag = map.Tag, FileState = FileStateType.DELETED } }
            };
            // Saving writes the changes into the existing save file, which is then opened again
            // into another folder.
            TestWorld.Run(new SGExtractDialog("", savePath, RunTypes.Save, modifiedFiles));

            string reopened = world.Open(savePath);
            Dictionary<string, byte[]> files = TestWorld.Files(reopened);
            // Ordinal order compares the two backslash paths char by char, independent of culture.
            Assert.Equal(new[] { TestWorld.RegionFile, TestWorld.PlayerFile }, files.Keys.OrderBy(k => k, StringComparer.Ordinal));
            Assert.Equal(TestWorld.NbtBytes(TestWorld.Player("Alex")), files[TestWorld.PlayerFile]);
            string regionPath = reopened + Working.GetWorkFolder() + TestWorld.RegionFile;
            List<ChunkIndexEntry> index = RegionFile.LoadChunkIndex(regionPath);
            // Only slot 3 still has a sector offset, so chunk 40 is gone from the index.
            Assert.Equal(new[] { 3 }, index.Where(e => e.OldChunkOffset > 0).Select(e => e.ChunkIndex));
            TagNodeCompound chunk = RegionFile.ParseNbtFromBytes(RegionFile.LoadDeflateChunkFromFile(index[3], regionPath));
            Assert.Equal(99, (int)(TagNodeInt)((TagNodeCompound)chunk["Level"])["xPos"]);
        }
    }
}
