namespace MCCToolChest.model
{
    /// <summary>
    /// One biome replacement rule. A FromBiome of AnyBiome matches every biome.
    /// </summary>
    public class BiomeChange
    {
        public const int AnyBiome = 1000;

        public int FromBiome { get; set; }
        public int ToBiome { get; set; }
    }
}
