namespace MCCToolChest.model
{
    /// <summary>
    /// Whether the PC world picker chooses the world to read or the world to write.
    /// </summary>
    public enum PCSelectDisplayType
    {
        Source,
        Destination
    }
}
