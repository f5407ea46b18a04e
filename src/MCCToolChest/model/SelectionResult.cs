namespace MCCToolChest.model
{
    /// <summary>
    /// What the PC world picker returned: a world from the game's saves folder, or the choice of
    /// another folder.
    /// </summary>
    public enum SelectionResult
    {
        MinecraftGame,
        MinecraftBRD
    }
}
