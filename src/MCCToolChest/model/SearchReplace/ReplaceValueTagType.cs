namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// The node types a replace value can write, by the names ReplaceValue.NodeType holds: the NBT
    /// tag types, and NBT_STRING for a node given as hex text.
    /// </summary>
    public enum ReplaceValueTagType
    {
        TAG_BYTE,
        TAG_SHORT,
        TAG_INT,
        TAG_LONG,
        TAG_FLOAT,
        TAG_DOUBLE,
        TAG_BYTE_ARRAY,
        TAG_STRING,
        TAG_LIST,
        TAG_COMPOUND,
        TAG_INT_ARRAY,
        NBT_STRING
    }
}
