using System;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The buttons shown beside a chunk: block designer, biome editor and entity editor.
    /// </summary>
    public class ChunkButtonsFrame : ButtonsFrame
    {
        public event EventHandler BlockEditor;
        public event EventHandler BiomeEditor;
        public event EventHandler EntityEditor;

        public ChunkButtonsFrame()
        {
            AddButton("Blocks", () => BlockEditor);
            AddButton("Biomes", () => BiomeEditor);
            AddButton("Entities", () => EntityEditor);
        }
    }
}
