namespace MCCToolChest.model
{
    /// <summary>
    /// One biome replacement rule. A FromBiome of 1000 matches every biome.
    /// </summary>
    public class BiomeChange
    {
        public int FromBiome { get; set; }
        public int ToBiome { get; set; }
    }
}
