namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// The checks a condition makes; MatchCondition.Condition holds one of these names.
    /// </summary>
    public enum ConditionValueType
    {
        EQUALS,
        NOT_EQUAL,
        LESS_THAN,
        GREATER_THAN,
        EXIST,
        NOT_EXIST
    }
}
