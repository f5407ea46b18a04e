/*
 * Writes an Xbox 360 player file with three inventory items and one ender chest item into a
 * temporary world. The test opens the inventory editor through the main form and selects the
 * player. Through the editor it adds an item to an empty slot, changes the damage of another,
 * deletes a third by dropping it on the delete target, and saves. The player file is then read
 * back to check each slot, including the untouched slot 100 and the ender items. The helper's
 * result must be true before the file is checked. The whole world folder is deleted in the finally
 * block.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;
using static MCCToolChest.Tests.EntityEditorDialogTests;

namespace MCCToolChest.Tests
{
    [Collection("Working.GameType")]
    public class InventoryEditTests
    {
        /// <summary>
        /// Count 1 and Damage 0 for every item, so any other value read back comes from the editor.
        /// </summary>
        private static TagNodeCompound Item(short id, byte slot)
        {
            TagNodeCompound item = new TagNodeCompound();
            item["id"] = new TagNodeShort(id);
            item["Count"] = new TagNodeByte(1);
            item["Damage"] = new TagNodeShort(0);
            item["Slot"] = new TagNodeByte(slot);
            return item;
        }

        private static TagNodeCompound InSlot(TagNodeList items, byte slot)
        {
            // Null when no item has that slot; throws if two items share it.
            return items.Cast<TagNodeCompound>().SingleOrDefault(i => (byte)(TagNodeByte)i["Slot"] == slot);
        }

        [Fact]
        public void ItemsAddedChangedAndRemovedAreSavedToThePlayerFile()
        {
            Startup.Run();
            string root = Path.Combine(Path.GetTempPath(), "inventory-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Working.GameType = GameTypes.GameType2.Xbox360;
            Working.SetCurrentFolder(root);
            // The players folder lies under the world's work folder; it is created before the file
            // is written.
            string players = root + Working.GetWorkFolder() + StringLookup.StringTable.Get(42164);
            Directory.CreateDirectory(players);
            string file = Path.Combine(players, "player1.dat");
            try
            {
                TagNodeCompound player = new TagNodeCompound();
                TagNodeList inventory = new TagNodeList(TagType.TAG_COMPOUND);
                inventory.Add(Item(1, 0));
                inventory.Add(Item(3, 1));
                inventory.Add(Item(301, 100));
                player["Inventory"] = inventory;
                TagNodeList ender = new TagNodeList(TagType.TAG_COMPOUND);
                ender.Add(Item(264, 4));
                player["EnderItems"] = ender;
                using (FileStream stream = File.Create(file))
                {
                    new NbtTree(player).WriteTo(stream);
                }

                // The callback runs on the opened inventory form, and the helper's result is
                // asserted true.
                Assert.True(MainFormTests.SaveEnabledAfter<InventoryEdit>(root, "OpenInventoryEdit", form =>
                {
                    Control playerUI = (Field<FlowLayoutPanel>(form, "pnlPlayers")).Controls[0];
                    // Clicking the first player control loads that player's inventory into the
                    // editor.
                    Call(playerUI, "OnClick", EventArgs.Empty);
                    var editor = Field<InventoryEditor>(form, "ivInventory");
                    var id = Field<NumericUpDown>(editor, "id");
                    var damage = Field<NumericUpDown>(editor, "durability");

                    // Focusing the empty slot 5 and setting an id creates an item there, which is
                    // saved with Count 1.
                    Call(editor.slots[5], "OnGotFocus", EventArgs.Empty);
                    id.Value = 276;
                    Call(editor.slots[0], "OnGotFocus", EventArgs.Empty);
                    // Focusing slot 0 loads its item, so the id box now shows 1, and the damage
                    // set next goes to slot 0.
                    Assert.Equal(1m, id.Value);
                    damage.Value = 3;
                    var delete = (Field<Panel>(editor, "panel1")).Controls.OfType<InventorySlotDelete>().Single();
                    // Dropping slot 1 on the delete target removes the item in it, id 3.
                    Call(delete, "OnDragDrop", Drag(editor.slots[1]));
                    Call(Field<Control>(form, "btnSave"), "OnClick", EventArgs.Empty);
                }));

                TagNodeCompound saved;
                using (FileStream stream = File.OpenRead(file))
                {
                    saved = new NbtTree(stream).Root;
                }
                TagNodeList items = (TagNodeList)saved["Inventory"];
                // Three items: slot 1's was removed and slot 5's added, leaving slots 0, 5 and
                // 100.
                Assert.Equal(3, items.Count);
                Assert.Equal((short)276, (short)(TagNodeShort)InSlot(items, 5)["id"]);
                Assert.Equal((byte)1, (byte)(TagNodeByte)InSlot(items, 5)["Count"]);
                Assert.Equal((short)3, (short)(TagNodeShort)InSlot(items, 0)["Damage"]);
                Assert.Null(InSlot(items, 1));
                Assert.Equal((short)301, (short)(TagNodeShort)InSlot(items, 100)["id"]);
                Assert.Equal((short)264, (short)(TagNodeShort)InSlot((TagNodeList)saved["EnderItems"], 4)["id"]);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
