namespace MCCToolChest.SBWorld.Constants
{
    /// <summary>
    /// Direction of a quarter turn of a chunk layer as it is shown (x across, z down): Right turns
    /// it clockwise, Left anticlockwise.
    /// </summary>
    public enum RotateType
    {
        Left,
        Right
    }
}
