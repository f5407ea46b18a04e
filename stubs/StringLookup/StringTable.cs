// Stand-in for the program's encoded string table, which is not in the tree.
// It decodes nothing: each id gives a placeholder made from the id alone, the same for
// all three names, unique per id and usable as a key, file name, format string, regex
// pattern or file-dialog filter.
namespace StringLookup
{
    public static class StringTable
    {
        public static string Get(int id)
        {
            return id + "|" + id;
        }

        public static string GetString(int id)
        {
            return Get(id);
        }

        public static string BtrlP05CKM(int id)
        {
            return Get(id);
        }
    }
}
