/*
 * Writes a replacement block over earlier search hits, running one thread-pool job per region
 * file. DoReplace groups the hits by region name and then by chunk index. Replace queues a
 * ReplaceBlocks job for each region and polls the shared ReplaceBlockParameter objects every 100
 * ms to report chunk progress to the optional BackgroundWorker. Only when no job ends in the Error
 * state is the output folder passed to MCSupport for cleanup. chunkTotal is the progress
 * denominator and is built up while the jobs are queued.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;

using MCCToolChest.model;
using MCCToolChest.utils;



namespace MCCToolChest.MCSBCode
{
    public class ReplaceBlockWorker
    {
        /// <summary>
        /// Optional: when it is null, progress messages are dropped.
        /// </summary>
        private BackgroundWorker bWorker;
        /// <summary>
        /// Sum of chunk counts over all queued regions. It is only ever added to, so repeated
        /// Replace calls on one instance keep growing it.
        /// </summary>
        private int chunkTotal = 0;

        public ReplaceBlockWorker()
        {
        }
        public ReplaceBlockWorker(BackgroundWorker backgroundWorker)
        {
            this.bWorker = backgroundWorker;
        }


        /// <summary>
        /// Empty input returns before any job is queued, so no cleanup runs. Otherwise the hits are
        /// grouped and replaced, and the output folder is cleaned only when Replace reports that no
        /// region job ended in error.
        /// </summary>
        public void DoReplace( Block replacementBlock, List<BlockSearchResult> changeBlockList, string outFolderPath)
        {
            if(changeBlockList.Count == 0)
                return;
            Dictionary<string, Dictionary<int, List<BlockSearchResult>>> gMap = createChunkGroups(changeBlockList);
            if (Replace(replacementBlock, gMap, outFolderPath)) 
                prepareMinecraftServer(outFolderPath);
        }


        /// <summary>
        /// Only reached after Replace returned true. It hands the same BackgroundWorker to
        /// MCSupport along with the output path.
        /// </summary>
        private void prepareMinecraftServer(string outPath)
        {
            MCSupport support = new MCSupport(bWorker);
            support.cleanMCSDatFolder(outPath, false);
        }


        /// <summary>
        /// Builds a map of region name to chunk index to hits, creating the inner maps and lists
        /// the first time a key appears, so hits keep their input order within a chunk. For
        /// example, three hits in region A chunk 5 and one hit in region B chunk 5 give two outer
        /// keys, each holding one chunk list, of sizes 3 and 1.
        /// </summary>
        private Dictionary<string, Dictionary<int, List<BlockSearchResult>>> createChunkGroups(List<BlockSearchResult> changeBlockList)
        {
            Dictionary<string, Dictionary<int, List<BlockSearchResult>>> chunkInRegionDict = new Dictionary<string, Dictionary<int, List<BlockSearchResult>>>();
            // region
            Dictionary<int, List<BlockSearchResult>> chunkedResultDict;
            List<BlockSearchResult> chunkedResultList;

            int ci;
            string region;
            foreach (BlockSearchResult resultBlock in changeBlockList)
            {
                ci = resultBlock.ChunkIndex.ChunkIndex;
                region = resultBlock.Region;
                if (!chunkInRegionDict.ContainsKey(region))
                {
                    chunkInRegionDict[region] = new Dictionary<int, List<BlockSearchResult>>();
                }

                if (!chunkInRegionDict[region].ContainsKey(ci))
                {
                    chunkInRegionDict[region][ci] = new List<BlockSearchResult>();
                }
                chunkInRegionDict[region][ci].Add(resultBlock);
            }

            return chunkInRegionDict;
        }


        /// <summary>
        /// Each region's chunk map goes to its own ReplaceBlocks instance with its own
        /// ManualResetEvent. results[i] holds the same parameter object that the worker updates,
        /// and this is how progress and final state are read back here.
        /// </summary>
        public bool Replace(Block replacementBlock, Dictionary<string, Dictionary<int, List<BlockSearchResult>>> changeBlockList, string outFolderPath)
        {
            // one per region file
            int regionCount = changeBlockList.Count;

            ManualResetEvent[] doneEvents = new ManualResetEvent[regionCount];
            ReplaceBlockParameter[] results = new ReplaceBlockParameter[regionCount];

            int i = 0;
            foreach (Dictionary<int, List<BlockSearchResult>> c in changeBlockList.Values)
            {
                // Progress is measured in chunks, not individual hits, matching the chunk-based
                // progress message.
                chunkTotal += c.Count;
                doneEvents[i] = new ManualResetEvent(false);
                ReplaceBlockParameter rParam = new ReplaceBlockParameter(replacementBlock, c, outFolderPath, doneEvents[i]);
                ReplaceBlocks replaceBlocks = new ReplaceBlocks();
                ThreadPool.QueueUserWorkItem(new WaitCallback(replaceBlocks.Replace), rParam);
                results[i] = rParam;
                i++;
            }

            // Polls every 100 ms until no job is still in the Wait state, summing each job's
            // ChunkProcessedCount for the progress report on every pass.
            bool flag = false;
             while (!flag)
            {
                int currCnt = 0;
                flag = true;
               for (int j = 0; j < regionCount; j++)
                     {
                         if (results[j].ProcessState == ProcessStateType.Wait)
                            flag = false;
                         currCnt += results[j].ChunkProcessedCount;
                     }

                reportProgress($"Progress : {currCnt} / {chunkTotal} chunk processed", currCnt);
                Thread.Sleep(100);
             }

            // The polling loop ends on state alone, so this wait also ensures every job has
            // signalled its event before the results are judged.
            WaitHandle.WaitAll(doneEvents);

            {
                bool isSuccess = true;
                // A single region in the Error state makes the whole replace return false, which
                // skips the cleanup in DoReplace.
                for (int j = 0; j < regionCount; j++)
                {
                    if (results[j].ProcessState == ProcessStateType.Error)
                        isSuccess = false;
                }
                return isSuccess;
            }
        }



        private void reportProgress(String message, int changedCnt)
        {
            // Float division keeps the fraction. For example, 30 of 120 chunks gives 0.25 × 100 =
            // 25 percent after truncation.
            int progress = (int)(((float)changedCnt / (float)chunkTotal) * 100);
            sendProgressMessage(message, progress);
        }


        private void sendProgressMessage(String message, int progress = 0)
        {
            // Without a worker from the constructor, progress is discarded.
            if (bWorker != null)
            {
                bWorker.ReportProgress(progress, message);
            }
        }

    }
}
