/*
 * Pairs a dimension string with a path string, both freely settable and stored without checks.
 */
namespace MCCToolChest.model
{
    public class DimensionWorkingData
    {
        private string _dimension;
        private string _path;

        /// <summary>
        /// Leaves both values null until the properties are set.
        /// </summary>
        public DimensionWorkingData()
        {
        }

        public DimensionWorkingData(string dimension, string path)
        {
            _dimension = dimension;
            _path = path;
        }

        public string Dimension
        {
            get { return _dimension; }
            set { _dimension = value; }
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }
    }
}
