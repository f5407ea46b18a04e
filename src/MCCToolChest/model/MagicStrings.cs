/*
 * Holds a shared font family name as a named constant.
 */
namespace MCCToolChest.model
{
    public static class MagicStrings
    {
        public const string ARIAL_FONT = "Arial";
    }
}
