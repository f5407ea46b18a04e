/*
 * Six comparison operators that a search criterion can carry. Equal is the default value.
 */
namespace MCCToolChest.model
{
    public enum SearchCondition
    {
        Equal,
        NotEqual,
        GreaterThan,
        LessThan,
        GreaterThanEqual,
        LessThanEqual
    }
}
