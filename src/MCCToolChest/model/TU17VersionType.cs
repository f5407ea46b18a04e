namespace MCCToolChest.model
{
    /// <summary>
    /// The version number at the start of a console (TU17) chunk; TU17Builder writes the value
    /// itself.
    /// </summary>
    public enum TU17VersionType
    {
        VERSION_8 = 8,
        VERSION_9 = 9,
        VERSION_10 = 10,
        VERSION_11 = 11
    }
}
