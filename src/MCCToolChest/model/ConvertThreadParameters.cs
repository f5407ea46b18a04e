using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// What the converters share for one region run on the thread pool: the region, the options,
    /// the event set when the region is done, and the chunk counts that the caller polls.
    /// </summary>
    public abstract class ConvertThreadParameters
    {
        protected ConvertThreadParameters(string regionFolder, string regionName, ConvertParameters convertParameters, ManualResetEvent doneEvent)
        {
            RegionFolder = regionFolder;
            RegionName = regionName;
            ConvertParameters = convertParameters;
            DoneEvent = doneEvent;
        }

        /// <summary>
        /// The dimension folder, a key of the scan-order tables.
        /// </summary>
        public string RegionFolder { get; private set; }
        public string RegionName { get; private set; }
        public ConvertParameters ConvertParameters { get; private set; }
        public ManualResetEvent DoneEvent { get; private set; }
        public bool Done { get; set; }
        public int Count { get; set; }
        public int ProcessedChunkCount { get; set; }
        public int MissingChunkCount { get; set; }
        public int InvalidChunkCount { get; set; }
    }
}
