namespace MCCToolChest.SBWorld.Constants
{
    /// <summary>
    /// Mirror of a chunk layer as it is shown (x across, z down): Horizontal swaps left and right
    /// (x), Vertical swaps top and bottom (z).
    /// </summary>
    public enum FlipType
    {
        Horizontal,
        Vertical
    }
}
