namespace MCCToolChest.workers
{
    /// <summary>
    /// The part of a condition text that ParseConditionsWorker is reading.
    /// </summary>
    public enum ConditionParseState
    {
        NodeName,
        Condition,
        Value
    }
}
