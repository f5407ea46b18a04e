namespace MCCToolChest.model
{
    /// <summary>
    /// NBT tag names of a villager entity.
    /// </summary>
    public static class NodeKeys
    {
        public const string Profession = "Profession";
        public const string Career = "Career";
    }
}
