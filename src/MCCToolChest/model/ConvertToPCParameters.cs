using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// One console region to convert into a PC region file.
    /// </summary>
    public class ConvertToPCParameters : ConvertThreadParameters
    {
        public ConvertToPCParameters(IndexEntry region, string regionFolder, string regionName, string workingFolder, ConvertParameters convertParameters, ManualResetEvent doneEvent)
            : base(regionFolder, regionName, convertParameters, doneEvent)
        {
            Region = region;
            WorkingFolder = workingFolder;
        }

        /// <summary>
        /// The region's entry; its FilePath is relative to the working folder's work folder.
        /// </summary>
        public IndexEntry Region { get; private set; }
        public string WorkingFolder { get; private set; }
    }
}
