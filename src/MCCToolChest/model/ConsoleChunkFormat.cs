namespace MCCToolChest.model
{
    /// <summary>
    /// How chunks are written for the console: as NBT (Protocol17, the default) or in the TU17
    /// binary layout.
    /// </summary>
    public enum ConsoleChunkFormat
    {
        Protocol17 = 0,
        TU17 = 1
    }
}
