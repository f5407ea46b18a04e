namespace MCCToolChest
{
    /// <summary>
    /// The view the main window shows on the right for the selected tree node.
    /// </summary>
    public enum DisplayUI
    {
        NONE,
        DIMENSION,
        REGION,
        MAP,
        GRF,
        NBT
    }
}
