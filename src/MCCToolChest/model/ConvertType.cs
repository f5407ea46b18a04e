namespace MCCToolChest.model
{
    /// <summary>
    /// Direction of a conversion; the replacement rules are kept per direction.
    /// </summary>
    public enum ConvertType
    {
        TO_PC,
        FROM_PC
    }
}
