using System;
using System.Windows.Forms;

namespace MCCToolChest.events
{
    /// <summary>
    /// Raised by the biome grid when a biome is picked from it, with the mouse button that picked
    /// it.
    /// </summary>
    public class BiomeCopiedEventArgs : EventArgs
    {
        public BiomeCopiedEventArgs(int biome, MouseButtons button)
        {
            Biome = biome;
            Button = button;
        }

        public int Biome { get; private set; }

        public MouseButtons Button { get; private set; }
    }
}
