/*
 * Carries the replace job of one region file. The constructor fills only the inputs, while
 * ProcessState and ChunkProcessedCount are left for the job to update as it runs.
 */
using System.Collections.Generic;
using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// The rule-list replace of one region file on the thread pool, with the job's progress and
    /// state.
    /// </summary>
    public class ReplaceBlockGlobalParameter
    {
        public string Dimension { get; set; }
        public string Region { get; set; }
        public List<BlockChange> ReplacementBlockList { get; set; }
        public string OutFolderPath { get; set; }
        /// <summary>
        /// The event comes from the caller, which keeps it and can wait on it.
        /// </summary>
        public ManualResetEvent DoneEvent { get; set; }

        /// <summary>
        /// The constructor does not set this, so it starts as Wait, the enum's zero value, until
        /// the job sets Completed or Error.
        /// </summary>
        public ProcessStateType ProcessState { get; set; }
        public int ChunkProcessedCount { get; set; }

        public ReplaceBlockGlobalParameter(string dimension, string region, List<BlockChange> replacementBlockList, string outFolderPath, ManualResetEvent doneEvent)
        {
            Dimension = dimension;
            Region = region;
            ReplacementBlockList = replacementBlockList;
            OutFolderPath = outFolderPath;
            DoneEvent = doneEvent;
        }
    }
}
