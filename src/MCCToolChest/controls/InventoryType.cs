/*
 * Enumeration of seven inventory kinds: the player's inventory, the player's ender inventory, four
 * size-named kinds from Standard down to Tiny, and Armor.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using MCCToolChest.model;

using MCCToolChest.events;
using MCCToolChest.utils;
using MCCToolChest.MCSBCode;

namespace MCCToolChest.controls
{
    public enum InventoryType
    {
        PlayerInventory,
        PlayerEnderInventory,
        Standard,
        Medium,
        Small,
        Tiny,
        Armor
    }
}
