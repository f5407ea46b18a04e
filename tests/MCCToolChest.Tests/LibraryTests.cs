using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Library2;
using MCCToolChest.forms;
using MCCToolChest.model;
using MCCToolChest.Properties;
using NBTModel.Interop;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class LibraryTests
    {
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Forgets what LibraryManager has read, as a new start of the program would.
        /// </summary>
        internal static void RestartLibraryManager()
        {
            Type manager = typeof(LibraryManager);
            BindingFlags statics = BindingFlags.Static | BindingFlags.NonPublic;
            manager.GetField("loaded", statics).SetValue(null, false);
            manager.GetField("items", statics).SetValue(null, new List<LibraryItem>());
            manager.GetField("categories", statics).SetValue(null, new List<string>());
        }

        [Fact]
        public void ASnippetSavedFromTheEditorIsListedAfterARestartAndHandedBackToTheEditor()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string oldPath = Settings.Default.LibraryPath;
            try
            {
                Settings.Default["LibraryPath"] = folder;
                RestartLibraryManager();
                TagNodeCompound chest = new TagNodeCompound();
                chest.Add("id", new TagNodeString("Chest"));
                chest.Add("Count", new TagNodeByte(3));
                string usedName = null;
                TagNode used = null;

                using (Library library = new Library(() => chest, (n, t) => { usedName = n; used = t; }))
                {
                    library.Show();
                    Field<TextBox>(library, "txtName").Text = "Full chest";
                    Field<TextBox>(library, "txtCategory").Text = "Storage";
                    Field<Button>(library, "btnFromEditor").PerformClick();
                    Field<Button>(library, "btnSave").PerformClick();
                }
                Assert.Single(Directory.GetFiles(folder, "*.item"));

                RestartLibraryManager();
                using (Library library = new Library(() => null, (n, t) => { usedName = n; used = t; }))
                {
                    library.Show();
                    ComboBox categories = Field<ComboBox>(library, "cboCategory");
                    categories.SelectedItem = "Storage";
                    ListBox items = Field<ListBox>(library, "lstItems");
                    Assert.Single(items.Items);
                    items.SelectedIndex = 0;
                    Field<Button>(library, "btnUse").PerformClick();
                }

                Assert.Equal("Full chest", usedName);
                Assert.Equal(NbtClipboardData.SerializeNode(chest), NbtClipboardData.SerializeNode(used));
            }
            finally
            {
                Settings.Default["LibraryPath"] = oldPath;
                Directory.Delete(folder, true);
            }
        }
    }
}
