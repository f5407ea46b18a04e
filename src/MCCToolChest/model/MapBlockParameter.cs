using System.Drawing;
using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// One region's share of a dimension map, handed to MapBlocks.MapRegion on the thread pool:
    /// which region to draw, and back from it the image, the chunks drawn so far and whether it
    /// has finished.
    /// </summary>
    public class MapBlockParameter
    {
        public MapBlockParameter()
        {
        }

        public MapBlockParameter(string dimension, string region, string outFolderPath, ManualResetEvent doneEvent)
        {
            Dimension = dimension;
            Region = region;
            OutFolderPath = outFolderPath;
            DoneEvent = doneEvent;
        }

        public string Dimension { get; set; }

        /// <summary>
        /// The region file's name without its ending, as Constants.regionFileNames holds it.
        /// </summary>
        public string Region { get; private set; }

        /// <summary>
        /// The world's folder, the one that holds the working folder.
        /// </summary>
        public string OutFolderPath { get; set; }

        public ManualResetEvent DoneEvent { get; private set; }

        public int ChunkProcessedCount { get; set; }

        public bool Completed { get; set; }

        public Image Image { get; set; }
    }
}
