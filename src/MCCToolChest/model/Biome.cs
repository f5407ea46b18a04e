namespace MCCToolChest.model
{
    /// <summary>
    /// One biome: its id as stored in a chunk's biome array, its name and its map colour
    /// (0xRRGGBB).
    /// </summary>
    public class Biome
    {
        public Biome(byte id, string name, int color)
        {
            Id = id;
            Name = name;
            Color = color;
        }

        public byte Id { get; private set; }

        public string Name { get; private set; }

        public int Color { get; private set; }
    }
}
