using System.Collections.Generic;
using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// The search of one region file on the thread pool: what to look for and where, and what the
    /// job reports back (progress, its results, and that it is done).
    /// </summary>
    public class SearchBlockParameter
    {
        public Block SearchBlock { get; set; }
        public string Dimension { get; set; }
        public string Region { get; set; }
        public string OutFolderPath { get; set; }
        public ManualResetEvent DoneEvent { get; set; }

        public List<BlockSearchResult> Result { get; set; }
        public bool Completed { get; set; }
        public int ChunkProcessedCount { get; set; }

        public SearchBlockParameter(Block searchBlock, string dimension, string region, string outFolderPath, ManualResetEvent doneEvent)
        {
            SearchBlock = searchBlock;
            Dimension = dimension;
            Region = region;
            OutFolderPath = outFolderPath;
            DoneEvent = doneEvent;
        }
    }
}
