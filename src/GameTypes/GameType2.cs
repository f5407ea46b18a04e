namespace GameTypes
{
    /// <summary>
    /// The console a save comes from. The numbers index the per-game arrays in Working, with 0 for
    /// none.
    /// </summary>
    public enum GameType2
    {
        none = 0,
        Xbox360 = 1,
        PS3 = 2,
        WiiU = 3
    }
}
