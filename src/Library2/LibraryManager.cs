/*
 * Keeps a process-wide, in-memory library of items and their categories, loaded once from the
 * library folder. EnsureLoaded must run first, since both lists start empty; it reads the category
 * file, then every item file, adding any category an item names that the file lacked. Items are
 * sorted by name after loading, while AddOrReplaceItem and RemoveItem change only the in-memory
 * list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.workers;

namespace Library2
{
    class LibraryManager
    {
        /*
         * Class for getting/manipulating library items from file in memory.
         */

        // List of categories
        private static List<String> categories = new List<String>();

        // List of library items
        private static List<LibraryItem> items = new List<LibraryItem>();

        // Library loaded
        private static bool loaded = false;

        // Load library if it has not been loaded yet
        public static void EnsureLoaded()
        {
            // The flag is set only after both loads return, so if either throws, a later call
            // tries again.
            if (loaded == false)
            {
                LoadCategories();
                LoadItems();
                loaded = true;
            }
        }

        // Get string list of categories
        public static String[] GetCategories()
        {
            return categories.ToArray();
        }

        // Get items that contain given category
        public static List<LibraryItem> GetItemsByCategory(String category)
        {
            // The "[ All ]" value returns the live list itself, so a caller changing it changes
            // the library; other values give a new list, matched case-sensitively.
            if (category == "[ All ]") { return items; }

            return (from p in items
                    where p.Category == category
                    select p).ToList();
        }

        // Remove item from collection
        public static void RemoveItem(String name)
        {
            foreach (LibraryItem p in items)
            {
                // Case-insensitive, so "Tree" removes "tree"; only the first match goes, and
                // breaking at once avoids enumerating the changed list.
                if (p.Name.ToLower() == name.ToLower())
                {
                    items.Remove(p);
                    break;
                }
            }
        }

        // Add item to collection
        public static void AddOrReplaceItem(LibraryItem item)
        {
            // The new item goes to the end, so the list is no longer in name order after this
            // call.
            LibraryManager.RemoveItem(item.Name);
            items.Add(item);
        }

        // Load categories
        private static void LoadCategories()
        {
            // Plain concatenation, so the folder value must already end with a separator.
            String path = Utils.GetLibraryFolder() + "categories.lib";
            
            if (File.Exists(path) == false) { return; }

            foreach (String line in File.ReadLines(path))
            {
                String category = line.Trim();
                // One category per line; blank lines and repeats are skipped and file order is
                // kept.
                if (!String.IsNullOrWhiteSpace(category) && !categories.Contains(category))
                {
                    categories.Add(category);
                }
            }
        }

        // Load items
        private static void LoadItems()
        {
            String folder = Utils.GetLibraryFolder();
            String[] files = Directory.GetFiles(folder, "*.item");

            foreach (String file in files)
            {
                LibraryItem item = LoadItem(file);
                if (item != null)
                {
                    items.Add(item);
                    if (!String.IsNullOrWhiteSpace(item.Category)
                        && !categories.Contains(item.Category))
                    {
                        String addCat = item.Category.Trim();
                        categories.Add(addCat);
                    }
                }
            }

            items = (from x in items
                          orderby x.Name
                          select x).ToList();
        }

        // Load single item
        private static LibraryItem LoadItem(String path)
        {
            LibraryItem item = null;
            String content = null;

            if (File.Exists(path))
            {
                // Opened read-only and shared with other readers and writers, so a read-only file
                // or one held open elsewhere can still be read.
                using (StreamReader reader = new StreamReader(File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                {
                    content = reader.ReadToEnd();
                }
            }

            if (!String.IsNullOrWhiteSpace(content))
            {
                try
                {
                    // A parse failure, or a null result making the Path assignment throw, is
                    // swallowed and returns null, so LoadItems skips that file.
                    item = DataConversion.Deserialize<LibraryItem>(content);
                    item.Path = path;
                }
                catch (Exception)
                { }
            }

            return item;
        }

    }
}
