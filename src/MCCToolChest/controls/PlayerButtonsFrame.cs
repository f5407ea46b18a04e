using System;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The button shown beside a player file: the inventory editor.
    /// </summary>
    public class PlayerButtonsFrame : ButtonsFrame
    {
        public event EventHandler InventoryEditor;

        public PlayerButtonsFrame()
        {
            AddButton("Inventory", () => InventoryEditor);
        }
    }
}
