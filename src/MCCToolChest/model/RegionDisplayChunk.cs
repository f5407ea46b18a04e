/*
 * Holds one chunk entry for display: its dimension and region names, a chunk index, a presence
 * flag and two region coordinates. Each field is exposed through a plain get/set property with no
 * checks.
 */
namespace MCCToolChest.model
{
    public class RegionDisplayChunk
    {
        private string dimension;

        private string region;

        private int chunkIndex;

        private bool isPresent;

        /// <summary>
        /// Backing fields for RegionX and RegionZ. Both stay zero until they are set.
        /// </summary>
        private int rx, rz;


        public string Dimension
        {
            get { return dimension; }
            set { dimension = value; }
        }

        public string Region
        {
            get { return region; }
            set { region = value; }
        }

        public int ChunkIndex
        {
            get { return chunkIndex; }
            set { chunkIndex = value; }
        }

        public bool IsPresent
        {
            get { return isPresent; }
            set { isPresent = value; }
        }

        public int RegionX
        {
            get { return rx; }
            set { rx = value; }
        }

        public int RegionZ
        {
            get { return rz; }
            set { rz = value; }
        }
    }
}
