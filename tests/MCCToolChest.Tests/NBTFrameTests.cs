/*
 * Drives NBTFrame's controller on a temporary NBT file: open it, edit through the data nodes,
 * save, and read the file back with Substrate to see what reached disk. Write and Read wrap the
 * same path in a GZipStream or not, so each test fixes whether its file is compressed. Select
 * walks the tree view by tag name from the file's root node and selects the result, which is what
 * Copy, Paste and Delete act on. Confirmation prompts never open; the handler set in the
 * constructor logs each message and answers with the answer field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.controls;
using NBTExplorer.Controllers;
using NBTExplorer.Model;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class NBTFrameTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();
        private readonly NBTFrame frame = new NBTFrame();
        private readonly List<string> messages = new List<string>();
        /// <summary>
        /// Yes by default, so confirmed actions go ahead unless a test switches it to No.
        /// </summary>
        private DialogResult answer = DialogResult.Yes;

        public NBTFrameTests()
        {
            frame.Controller.ConfirmAction += (s, e) => { messages.Add(e.Message); e.Result = answer; };
        }

        public void Dispose()
        {
            frame.Dispose();
            File.Delete(path);
        }

        private void Write(TagNodeCompound root, bool gzip)
        {
            // The inner using closes first, which finishes the gzip stream before the file itself
            // closes.
            using (Stream file = File.Create(path))
            using (Stream s = gzip ? new GZipStream(file, CompressionMode.Compress) : file)
            {
                new NbtTree(root).WriteTo(s);
            }
        }

        private TagNodeCompound Read(bool gzip)
        {
            using (Stream file = File.OpenRead(path))
            using (Stream s = gzip ? new GZipStream(file, CompressionMode.Decompress) : file)
            {
                return new NbtTree(s).Root;
            }
        }

        private TreeNode Select(params string[] names)
        {
            TreeNode node = frame.tvNBTEdit.Nodes[0];
            foreach (string name in names)
            {
                // Nodes are matched on the DataNode's name rather than the displayed text, which
                // also carries the value.
                node = node.Nodes.Cast<TreeNode>().First(n => ((DataNode)n.Tag).NodeName == name);
            }
            frame.tvNBTEdit.SelectedNode = node;
            return node;
        }

        private static TagNodeCompound MapFile()
        {
            TagNodeCompound data = new TagNodeCompound();
            data.Add("scale", new TagNodeByte(3));
            data.Add("dimension", new TagNodeInt(0));
            data.Add("name", new TagNodeString("map"));
            TagNodeCompound root = new TagNodeCompound();
            root.Add("data", data);
            return root;
        }

        [Fact]
        public void EditedGzipFileIsSavedWithTheEditsAndStaysCompressed()
        {
            Write(MapFile(), true);
            // The null first entry adds no tree node; only the file shows, under its file name.
            frame.Controller.OpenFiles(new string[] { null, path });
            Assert.Single(frame.tvNBTEdit.Nodes);
            Assert.Equal(Path.GetFileName(path), frame.tvNBTEdit.Nodes[0].Text);

            TreeNode scale = Select("data", "scale");
            Assert.True(((TagDataNode)scale.Tag).SetValue("7"));
            Assert.True(frame.Controller.CheckModifications());
            Select("data", "name");
            frame.Controller.CopySelection();
            frame.Controller.PasteIntoSelection();
            // A copy pasted beside the original is renamed name1, and the new node becomes the
            // selection.
            Assert.Equal("name1: map", frame.tvNBTEdit.SelectedNode.Text);
            Select("data", "dimension");
            frame.Controller.DeleteSelection();
            // scale, name and name1 remain once dimension is deleted.
            Assert.Equal("data: 3 entries", frame.tvNBTEdit.Nodes[0].Nodes[0].Text);

            frame.Controller.Save();
            Assert.False(frame.Controller.CheckModifications());
            // Read through gzip, so the save kept the compression the file was opened with.
            TagNodeCompound data = (TagNodeCompound)Read(true)["data"];
            Assert.Equal(7, (int)(TagNodeByte)data["scale"]);
            Assert.Equal("map", (string)(TagNodeString)data["name1"]);
            Assert.False(data.ContainsKey("dimension"));
        }

        [Fact]
        public void TileEntitiesRebuiltThroughAppendTagAreSavedToARawFile()
        {
            TagNodeList tiles = new TagNodeList(TagType.TAG_END);
            TagNodeCompound level = new TagNodeCompound();
            level.Add("Blocks", new TagNodeByteArray(new byte[16]));
            level.Add("TileEntities", tiles);
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Level", level);
            Write(root, false);
            frame.Controller.OpenFiles(new string[] { path });
            frame.UpdateUI();

            // As the chunk designer's result is taken back: the list's nodes and items are cleared,
            // retyped and refilled through AppendTag, and the level node is marked.
            TagCompoundDataNode levelNode = (TagCompoundDataNode)frame.Controller.Tree.Nodes[0].Nodes[0].Tag;
            TagListDataNode tileNode = (TagListDataNode)levelNode.Nodes.First(n => n.NodeName == "TileEntities");
            // The tree nodes and the tag list are separate, so both are cleared before AppendTag
            // rebuilds them together.
            tileNode.Nodes.Clear();
            TagNodeList live = (TagNodeList)((TagNodeCompound)levelNode.Tag)["TileEntities"];
            live.Clear();
            // The list starts as TAG_END with no items, so it must be retyped before it can hold a
            // compound.
            live.ChangeValueType(TagType.TAG_COMPOUND);
            TagNodeCompound chest = new TagNodeCompound();
            chest.Add("id", new TagNodeString("Chest"));
            tileNode.AppendTag(chest);
            levelNode.IsDataModified = true;
            // The main window keeps the changed root and shows it again after other files.
            TagNodeCompound kept = (TagNodeCompound)((TagDataNode)frame.Controller.Tree.Nodes[0].Tag).Tag;
            // Opening no files clears the tree; OpenExistingNode then shows the kept root again,
            // still tied to its file name as the next assert checks.
            frame.Controller.OpenFiles(new string[] { null });
            frame.Controller.OpenExistingNode(kept);

            Assert.Equal(Path.GetFileName(path), frame.tvNBTEdit.Nodes[0].Text);
            // TileEntities is the second child of Level, after Blocks.
            Assert.Equal("TileEntities: 1 entries", frame.tvNBTEdit.Nodes[0].Nodes[0].Nodes[1].Text);
            Assert.True(frame.Controller.CheckModifications());
            frame.Controller.Save();
            TagNodeList saved = (TagNodeList)((TagNodeCompound)Read(false)["Level"])["TileEntities"];
            Assert.Equal("Chest", (string)(TagNodeString)((TagNodeCompound)saved[0])["id"]);
        }

        [Fact]
        public void RefusedEditsLeaveTheFileUnchanged()
        {
            TagNodeList ints = new TagNodeList(TagType.TAG_INT);
            ints.Add(new TagNodeInt(1));
            TagNodeCompound root = MapFile();
            root.Add("ints", ints);
            Write(root, true);
            frame.Controller.OpenFiles(new string[] { path });

            // scale is a byte tag, so 300 is out of range and SetValue refuses it.
            Assert.False(((TagDataNode)Select("data", "scale").Tag).SetValue("300"));
            answer = DialogResult.No;
            // With the answer now No, the delete is refused at its confirmation and scale stays.
            frame.Controller.DeleteSelection();
            Assert.NotNull(Select("data", "scale"));
            frame.Controller.CopySelection();
            Select("ints");
            // A byte tag pasted into a list of ints is not added; the list keeps its one item.
            frame.Controller.PasteIntoSelection();
            Assert.Single(Select("ints").Nodes);
            Select("data", "name");
            // Renaming name to scale is refused because data already holds a tag of that name.
            Assert.False(((TagCompoundDataNode)Select("data").Tag).RenameTag((TagDataNode)Select("data", "name").Tag, "scale"));

            // ConfirmAction ran exactly twice over these refused steps, and none of them left a
            // modification.
            Assert.Equal(2, messages.Count);
            Assert.False(frame.Controller.CheckModifications());
        }
    }
}
