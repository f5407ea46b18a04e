namespace MCCToolChest.model
{
    /// <summary>
    /// Whether an entity found by the entity search is a hostile mob.
    /// </summary>
    public enum EntityType
    {
        PASSIVE,
        ENEMY
    }
}
