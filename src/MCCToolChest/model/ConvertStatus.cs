using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// The totals of a conversion over all its regions, which the ConversionStatus dialog shows.
    /// </summary>
    public class ConvertStatus
    {
        public int RegionCount { get; set; }
        public int ProcessedChunkCount { get; set; }
        public int MissingChunkCount { get; set; }
        public int InvalidChunkCount { get; set; }

        /// <summary>
        /// One line for each region that failed.
        /// </summary>
        public List<string> Errors { get; } = new List<string>();
    }
}
