using System.Collections.Generic;
using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// The replace job of one region file on the thread pool: the found blocks grouped by chunk
    /// index, the block they become, and the job's progress and state.
    /// </summary>
    public class ReplaceBlockParameter
    {
        public Block ReplacementBlock { get; set; }
        public Dictionary<int, List<BlockSearchResult>> ChangeBlockList { get; set; }
        public string OutFolderPath { get; set; }
        public ManualResetEvent DoneEvent { get; set; }

        public ProcessStateType ProcessState { get; set; }
        public int ChunkProcessedCount { get; set; }

        public ReplaceBlockParameter(Block replacementBlock, Dictionary<int, List<BlockSearchResult>> changeBlockList, string outFolderPath, ManualResetEvent doneEvent)
        {
            ReplacementBlock = replacementBlock;
            ChangeBlockList = changeBlockList;
            OutFolderPath = outFolderPath;
            DoneEvent = doneEvent;
        }
    }
}
