namespace MCCToolChest.model
{
    /// <summary>
    /// Why a file of the working folder is in the main window's list of modified files; a pinned
    /// file is only kept at hand and is no change.
    /// </summary>
    public enum FileStateType
    {
        ADDED,
        MODIFIED,
        DELETED,
        PINNED
    }
}
