/*
 * Event data naming an inventory item by its integer id and short data value, both freely
 * settable.
 */
using System;

namespace MCCToolChest.events
{
    public class InventoryItemEventArg : EventArgs
    {
        private int _ID;
        private short _DATA;

        public int Id
        {
            get { return _ID; }
            set { _ID = value; }
        }
        public short Data
        {
            get { return _DATA; }
            set { _DATA = value; }
        }
    }
}
