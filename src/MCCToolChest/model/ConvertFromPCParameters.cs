using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// One PC region file to convert into the open console world.
    /// </summary>
    public class ConvertFromPCParameters : ConvertThreadParameters
    {
        public ConvertFromPCParameters(string regionName, string regionFolder, string pcRegionFolder, string workingFolder, ConvertParameters convertParameters, ManualResetEvent doneEvent)
            : base(regionFolder, regionName, convertParameters, doneEvent)
        {
            PCRegionFolder = pcRegionFolder;
            WorkingFolder = workingFolder;
        }

        /// <summary>
        /// The PC dimension's region folder.
        /// </summary>
        public string PCRegionFolder { get; private set; }
        public string WorkingFolder { get; private set; }
        public bool ProcessingCompleted { get; set; }
    }
}
