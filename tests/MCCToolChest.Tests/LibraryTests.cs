/*
 * Checks the round trip of a tag through the NBT library. A compound selected in the NBT editor
 * pane is saved as a library item under a category, found again in a new Library form after
 * LibraryManager's static state is reset, and pasted into another compound. RestartLibraryManager
 * does that reset by reflection. OpenLibrary joins a form to the pane through a function returning
 * the selected tag and through the controller's paste method. The library folder setting points at
 * a temporary folder for the test and is put back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Library2;
using MCCToolChest.controls;
using MCCToolChest.forms;
using MCCToolChest.model;
using MCCToolChest.Properties;
using NBTExplorer.Model;
using NBTModel.Interop;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Forgets what LibraryManager has read, as a new start of the program would.
        /// </summary>
        internal static void RestartLibraryManager()
        {
            Type manager = typeof(LibraryManager);
            BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
            // GetField returns null for a name that does not exist, so these strings must match
            // LibraryManager's private static fields or SetValue throws.
            manager.GetField("loaded", statics).SetValue(null, false);
            manager.GetField("items", statics).SetValue(null, new List<LibraryItem>());
            manager.GetField("categories", statics).SetValue(null, new List<string>());
        }

        /// <summary>
        /// A Library form joined to the NBT editor pane as the main window joins them.
        /// </summary>
        private static Library OpenLibrary(NBTFrame frame)
        {
            // The first function gives the library the selected tag, or null when the selected
            // node is not a TagDataNode; the second pastes a tag into the selection.
            Library library = new Library(() => frame.Controller.SelectedNode is TagDataNode node ? node.Tag : null, frame.Controller.PasteIntoSelection);
            library.Show();
            return library;
        }

        private static void Select(NBTFrame frame, string name)
        {
            // Looks only among the direct children of the first root node and throws when none of
            // them has that name.
            frame.tvNBTEdit.SelectedNode = frame.tvNBTEdit.Nodes[0].Nodes.Cast<TreeNode>().First(n => ((DataNode)n.Tag).NodeName == name);
        }

        [Fact]
        public void ATagSavedFromTheEditorIsListedAfterARestartAndPastedBackIntoTheEditor()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string oldPath = Settings.Default.LibraryPath;
            TagNodeCompound chest = new TagNodeCompound();
            chest.Add("id", new TagNodeString("Chest"));
            chest.Add("Count", new TagNodeByte(3));
            TagNodeCompound root = new TagNodeCompound();
            root.Add("chest", chest);
            // The empty compound is the target the saved item is pasted into later.
            root.Add("empty", new TagNodeCompound());
            try
            {
                Settings.Default["LibraryPath"] = folder;
                RestartLibraryManager();
                using (NBTFrame frame = new NBTFrame())
                {
                    frame.Controller.OpenExistingNode(root);
                    using (Library library = OpenLibrary(frame))
                    {
                        Select(frame, "chest");
                        Field<TextBox>(library, "txtName").Text = "Full chest";
                        Field<TextBox>(library, "txtCategory").Text = "Storage";
                        Field<Button>(library, "btnFromEditor").PerformClick();
                        Field<Button>(library, "btnSave").PerformClick();
                    }
                    Assert.Single(Directory.GetFiles(folder, "*.item"));

                    RestartLibraryManager();
                    using (Library library = OpenLibrary(frame))
                    {
                        // The category is chosen first, and the list must then hold exactly the
                        // one saved item.
                        Field<ComboBox>(library, "cboCategory").SelectedItem = "Storage";
                        ListBox items = Field<ListBox>(library, "lstItems");
                        Assert.Single(items.Items);
                        items.SelectedIndex = 0;
                        Select(frame, "empty");
                        Field<Button>(library, "btnUse").PerformClick();
                    }
                }

                // The pasted tag is named after the library item, Full chest, and its serialized
                // bytes must equal those of the original chest.
                TagNode pasted = ((TagNodeCompound)root["empty"])["Full chest"];
                Assert.Equal(NbtClipboardData.SerializeNode(chest), NbtClipboardData.SerializeNode(pasted));
            }
            finally
            {
                Settings.Default["LibraryPath"] = oldPath;
                Directory.Delete(folder, true);
            }
        }
    }
}
