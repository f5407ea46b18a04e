using System;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The button shown beside a map file: the map image editor.
    /// </summary>
    public class MapButtonsFrame : ButtonsFrame
    {
        public event EventHandler MapEditor;

        public MapButtonsFrame()
        {
            AddButton("Map", () => MapEditor);
        }
    }
}
