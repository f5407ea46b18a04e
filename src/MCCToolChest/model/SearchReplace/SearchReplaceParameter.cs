using System.Collections.Generic;
using System.Threading;

namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// The work of one thread of SearchReplaceWorker: a region of a dimension to search with a
    /// group, and what the thread reports back.
    /// </summary>
    public class SearchReplaceParameter
    {
        public SearchReplaceParameter(string dimension, string region, SearchReplaceGroup group, string outFolderPath, ManualResetEvent doneEvent)
        {
            Dimension = dimension;
            Region = region;
            Group = group;
            OutFolderPath = outFolderPath;
            DoneEvent = doneEvent;
        }

        public string Dimension { get; private set; }

        public string Region { get; private set; }

        public SearchReplaceGroup Group { get; private set; }

        public string OutFolderPath { get; private set; }

        public ManualResetEvent DoneEvent { get; private set; }

        public int ChunkProcessedCount { get; set; }

        public bool Completed { get; set; }

        public List<SearchReplaceResult> Result { get; set; }
    }
}
