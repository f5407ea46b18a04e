namespace MCCToolChest.model
{
    /// <summary>
    /// A block's tile entity under its console name and its PC names (the older and the current
    /// one).
    /// </summary>
    public class TileEntityItem
    {
        public TileEntityItem(int blockId, string consoleName, string pcOldName, string pcName)
        {
            BlockId = blockId;
            ConsoleName = consoleName;
            PCOldName = pcOldName;
            PCName = pcName;
        }

        public int BlockId { get; private set; }
        public string ConsoleName { get; private set; }
        public string PCOldName { get; private set; }
        public string PCName { get; private set; }

        public string Label
        {
            get { return ConsoleName; }
        }
    }
}
