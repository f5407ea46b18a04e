using System;

namespace MCCToolChest.events
{
    /// <summary>
    /// Raised by a biome selector when its biome is set.
    /// </summary>
    public class BiomeChangedEventArgs : EventArgs
    {
        public BiomeChangedEventArgs(int biome)
        {
            Biome = biome;
        }

        public int Biome { get; private set; }
    }
}
