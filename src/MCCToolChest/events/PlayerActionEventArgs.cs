/*
 * Two event argument types: one carries a path string, the other an inventory type. Each
 * parameterless constructor leaves the value at its default (null, or the enum's zero value) until
 * the property sets it.
 */
using System;

namespace MCCToolChest.events
{
    public class PlayerActionEventArgs : EventArgs
    {

        private string _path;
        public PlayerActionEventArgs()
        {
        }

        public PlayerActionEventArgs(string path)
        {
            _path = path;
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
    }

    public class InventoryEditEventArgs : EventArgs
    {
        private controls.InventoryType _inventoryType;

        public controls.InventoryType InventoryType
        {
            get { return _inventoryType; }
            set { _inventoryType = value; }
        }

        public InventoryEditEventArgs()
        {
        }
        public InventoryEditEventArgs(controls.InventoryType inventoryType)
        {
            _inventoryType = inventoryType;
        }
    }
}
