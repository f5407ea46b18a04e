namespace MCCToolChest.model
{
    /// <summary>
    /// Whether a map is as its file holds it, made new, or changed since it was read.
    /// </summary>
    public enum MapStatusType
    {
        Unchanged,
        New,
        Changed
    }
}
