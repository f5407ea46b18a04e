/*
 * Pairs a path string with an IndexEntry in a mutable holder. The parameterless constructor leaves
 * both null until the properties are assigned.
 */
namespace MCCToolChest.model
{
    public class RegionWorkingData
    {
        private string path;

        private IndexEntry indexEntry;

        public RegionWorkingData()
        {
        }

        public RegionWorkingData(string path, IndexEntry indexEntry)
        {
            this.path = path;
            this.indexEntry = indexEntry;
        }

        public string Path
        {
            get { return path; }
            set { path = value; }
        }

        public IndexEntry IndexEntry
        {
            get { return indexEntry; }
            set { indexEntry = value; }
        }
    }
}
