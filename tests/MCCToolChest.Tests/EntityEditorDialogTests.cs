/*
 * Drives the entity editor dialog through reflection the way a user would: it selects an entity,
 * clicks the position grid, drops and edits items in the armour slots, adds a trade offer and
 * presses OK, then checks the NBT written back. The private helpers reach non-public fields and
 * protected event handlers, so mouse, drag, focus and click events fire without the form ever
 * being shown. The helper panel is read only after the selection, and the test expects four
 * helpers for the villager by then.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.controls.EntityHelpers;
using MCCToolChest.model;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class EntityEditorDialogTests
    {
        /// <summary>
        /// Reads a non-public instance field declared on the owner's runtime type; a field private
        /// to a base class is not found by this lookup, and a missing name ends in a
        /// NullReferenceException from GetValue.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Invokes a non-public instance method by searching the declared methods of each type from
        /// the runtime type up through its bases, so a protected handler such as OnClick is found
        /// on whichever class declares it.
        /// </summary>
        internal static void Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo method = null;
            // If no type declares the name, type becomes null after object and the next GetMethod
            // call throws NullReferenceException.
            while (method == null)
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                type = type.BaseType;
            }
            method.Invoke(owner, args);
        }

        /// <summary>
        /// Wraps the payload in a DataObject as a real drag would, with zero key state and position
        /// and every effect allowed.
        /// </summary>
        internal static DragEventArgs Drag(object data)
        {
            return new DragEventArgs(new DataObject(data), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
        }

        /// <summary>
        /// The list's element type comes from the first item; a call with no items yields an empty
        /// compound list.
        /// </summary>
        private static TagNodeList List(params TagNode[] items)
        {
            TagNodeList list = new TagNodeList(items.Length > 0 ? items[0].GetTagType() : TagType.TAG_COMPOUND);
            foreach (TagNode item in items)
            {
                list.Add(item);
            }
            return list;
        }

        [Fact]
        public void PositionArmourAndOfferEditedInTheHelpersLandInTheEntity()
        {
            Startup.Run();
            TagNodeCompound villager = new TagNodeCompound();
            villager["id"] = new TagNodeString("Villager");
            // Pos x 20.5 lies in chunk 1 (blocks 16 to 31) and z -3.5 in chunk -1 (blocks -16 to
            // -1), the chunk the expected coordinates below are based on.
            villager["Pos"] = List(new TagNodeDouble(20.5), new TagNodeDouble(64), new TagNodeDouble(-3.5));
            TagNodeCompound boots = new TagNodeCompound();
            boots["id"] = new TagNodeShort(301);
            boots["Count"] = new TagNodeByte(1);
            boots["Damage"] = new TagNodeShort(0);
            villager["ArmorItems"] = List(boots, new TagNodeCompound(), new TagNodeCompound(), new TagNodeCompound());
            TagNodeCompound sword = new TagNodeCompound();
            sword["id"] = new TagNodeShort(267);
            villager["Equipment"] = List(sword, new TagNodeCompound());
            villager[NodeKeys.Profession] = new TagNodeInt(0);
            TagNodeCompound pig = new TagNodeCompound();
            pig["id"] = new TagNodeString("Pig");

            // Index 1 selects the villager; the pig ahead of it shifts it off the first entry.
            var dialog = new EntityEditorDialog(List(pig, villager), new TagNodeList(TagType.TAG_COMPOUND));
            (Field<ListBox>(dialog, "lbEntities")).SelectedIndex = 1;
            Control.ControlCollection helpers = (Field<FlowLayoutPanel>(dialog, "pnlHelpers")).Controls;
            // The test then uses helpers[0] as the position grid, helpers[1] for armour and
            // helpers[3] for offers.
            Assert.Equal(4, helpers.Count);

            // Position: the grid shows chunk (1, -1); cell (3, 5) plus half a block.
            Call(helpers[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10 + 3 * 20 + 10, 50 + 5 * 20 + 10, 0));

            // Armour: a chestplate dropped on slot 3 (ArmorItems[2]) gets a damage value.
            var armor = Field<InventoryEditor>(helpers[1], "ivInventoryEditor");
            // Slots are offset by one from ArmorItems: slots[1] shows ArmorItems[0] and slots[3]
            // ArmorItems[2], while slots[0] shows Equipment[0].
            Assert.Equal((short)301, armor.slots[1].InventoryItem.ID);
            // Dropping sets the slot's item, and focusing the slot afterwards makes the editor's
            // durability and id boxes act on it.
            Call(armor.slots[3], "OnDragDrop", Drag(new InventoryItem { ID = 299, Count = 1 }));
            Call(armor.slots[3], "OnGotFocus", EventArgs.Empty);
            (Field<NumericUpDown>(armor, "durability")).Value = 7;
            // Held item: the sword in slot 0 (Equipment[0]) is cleared.
            Call(armor.slots[0], "OnGotFocus", EventArgs.Empty);
            (Field<NumericUpDown>(armor, "id")).Value = 0;

            // Offer: the add button adds a recipe, and an item dropped on its first slot is asked.
            var offers = (OfferEditorUI)helpers[3];
            Call(Field<Control>(offers, "btnAdd"), "OnClick", EventArgs.Empty);
            Control offer = (Field<FlowLayoutPanel>(offers, "pnlOffers")).Controls[0];
            // The sender is passed as null; the drop carries a count of 5, yet the buy stack read
            // back below is expected to hold 1.
            Call(offer, "pbBuyA_DragDrop", null, Drag(new InventoryItem { ID = 388, Count = 5 }));

            // Clicking OK is what writes the helper edits back into Entities, so every check below
            // must come after it.
            Call(Field<Control>(dialog, "btnOK"), "OnClick", EventArgs.Empty);
            Assert.Equal(DialogResult.OK, dialog.DialogResult);

            TagNodeCompound edited = (TagNodeCompound)dialog.Entities[1];
            TagNodeList pos = (TagNodeList)edited["Pos"];
            // Cell (3, 5) in chunk (1, -1) plus half a block: x = 16 + 3 + 0.5 = 19.5 and z = -16
            // + 5 + 0.5 = -11.5; y is not checked.
            Assert.Equal(19.5, (double)(TagNodeDouble)pos[0]);
            Assert.Equal(-11.5, (double)(TagNodeDouble)pos[2]);
            TagNodeList armour = (TagNodeList)edited["ArmorItems"];
            Assert.Equal((short)301, (short)(TagNodeShort)((TagNodeCompound)armour[0])["id"]);
            TagNodeCompound chest = (TagNodeCompound)armour[2];
            Assert.Equal((short)299, (short)(TagNodeShort)chest["id"]);
            Assert.Equal((short)7, (short)(TagNodeShort)chest["Damage"]);
            // The armour entry is expected to carry no Slot key, its place given only by its index
            // in ArmorItems.
            Assert.False(chest.ContainsKey("Slot"));
            // Setting the id box to 0 is expected to remove the id tag from the held item rather
            // than store zero.
            Assert.False(((TagNodeCompound)((TagNodeList)edited["Equipment"])[0]).ContainsKey("id"));
            TagNodeList recipes = (TagNodeList)((TagNodeCompound)edited["Offers"])["Recipes"];
            TagNodeCompound buy = (TagNodeCompound)((TagNodeCompound)recipes[0])["buy"];
            Assert.Equal((short)388, (short)(TagNodeShort)buy["id"]);
            Assert.Equal((byte)1, (byte)(TagNodeByte)buy["Count"]);
        }
    }
}
