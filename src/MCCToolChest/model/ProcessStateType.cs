namespace MCCToolChest.model
{
    /// <summary>
    /// State of one region job on the thread pool: Wait while it runs, then Completed or Error.
    /// </summary>
    public enum ProcessStateType
    {
        Wait,
        Completed,
        Error
    }
}
