namespace MCCToolChest.model
{
    /// <summary>
    /// The job SGExtractDialog runs; the values index its title list in this order.
    /// </summary>
    public enum RunTypes
    {
        Run,
        Create,
        Save,
        ConvertToPC,
        ConvertFromPC,
        ConvertToConsole
    }
}
