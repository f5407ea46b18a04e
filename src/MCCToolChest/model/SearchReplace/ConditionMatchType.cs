namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// How the conditions of one criteria combine: every condition must match, or one is enough.
    /// </summary>
    public enum ConditionMatchType
    {
        ALL,
        ANY
    }
}
