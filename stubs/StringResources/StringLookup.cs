// Stand-in for a second encoded string table of the program, which is not in the tree.
// It decodes nothing: it gives the same id-made placeholders as stubs/StringLookup/StringTable.cs.
namespace StringResources
{
    public static class StringLookup
    {
        public static string Get(int id)
        {
            return global::StringLookup.StringTable.Get(id);
        }

        public static string GetString(int id)
        {
            return Get(id);
        }
    }
}
