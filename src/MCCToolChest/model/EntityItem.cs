namespace MCCToolChest.model
{
    /// <summary>
    /// An entity under its console name and its PC names (the older and the current one), with
    /// its numeric entity id.
    /// </summary>
    public class EntityItem
    {
        public EntityItem(int entityType, string consoleName, string pcOldName, string pcName)
        {
            EntityType = entityType;
            ConsoleName = consoleName;
            PCOldName = pcOldName;
            PCName = pcName;
        }

        public int EntityType { get; private set; }
        public string ConsoleName { get; private set; }
        public string PCOldName { get; private set; }
        public string PCName { get; private set; }
    }
}
