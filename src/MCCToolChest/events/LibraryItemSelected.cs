/*
 * Delegate type for a handler that receives a single NBT library item.
 */
using MCCToolChestDB.Model;

namespace MCCToolChest.events
{
    public delegate void LibraryItemSelected(NBTLibraryItem libraryItem);
}
