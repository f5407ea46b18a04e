/*
 * Runs one search-and-replace over several region files at once on the thread pool, and collects
 * each region's results under its region name. SearchReplace first sets the expected chunk total:
 * the region size for the dimension times four. It then queues one SearchReplaceChunks job per
 * region name, each with its own SearchReplaceParameter and ManualResetEvent. Every 100 ms it
 * polls all parameters, summing their processed counts to report progress, until each reports
 * Completed. It then waits on the events and builds the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using MCCToolChest.model.SearchReplace;
using MCCToolChest.MCSBCode.Workers;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode
{
    public class SearchReplaceWorker
    {
        /// <summary>
        /// Null when the parameterless constructor is used; logEntry then silently drops every
        /// progress report.
        /// </summary>
        BackgroundWorker bw;
        /// <summary>
        /// Expected chunk count across the four regions; SearchReplace sets it before polling, and
        /// it is the divisor for the progress percentage.
        /// </summary>
        int chunkProcessTotal;

        public SearchReplaceWorker()
        {
        }

        public SearchReplaceWorker(BackgroundWorker backgroundWorker)
        {
            this.bw = backgroundWorker;
        }

        public Dictionary<String, List<SearchReplaceResult>> DoSearchReplace(
            String dimension,
            SearchReplaceGroup searchReplaceGroup,
            String outFolderPath)
        {
            Dictionary<String, List<SearchReplaceResult>> Result =
                SearchReplace(dimension, searchReplaceGroup, outFolderPath);

            return Result;
        }

        public Dictionary<String, List<SearchReplaceResult>> SearchReplace(
            String dimension,
            SearchReplaceGroup searchReplaceGroup,
            String outFolderPath)
        {
            CalculateTotalChunksToBeProcessed(dimension);

            Dictionary<String, List<SearchReplaceResult>> result = new Dictionary<String, List<SearchReplaceResult>>();
            // One event and one parameter slot per region, filled at indexes 0 to 3 in the order
            // of Constants.regionFileNames.
            ManualResetEvent[] doneEvents = new ManualResetEvent[4];
            SearchReplaceParameter[] searchReplaceParameters = new SearchReplaceParameter[4];

            int index = 0;
            foreach (var region in Constants.regionFileNames)
            {
                doneEvents[index] = new ManualResetEvent(false);
                SearchReplaceParameter searchReplaceParam = new SearchReplaceParameter(dimension, region,
                    searchReplaceGroup, outFolderPath, doneEvents[index]);
                var workerClass = new SearchReplaceChunks();
                // The parameter object is shared between this thread and the queued worker, which
                // updates its Completed flag, ChunkProcessedCount and Result.
                ThreadPool.QueueUserWorkItem(workerClass.SearchRegion,searchReplaceParam);
                searchReplaceParameters[index] = searchReplaceParam;
                index++;
            }
            bool complete = false;
            // Polls instead of blocking so that progress can be reported; the loop ends only once
            // every parameter reports Completed.
            while (!complete)
            {
                int processedCount = 0;
                complete = true;

                for (int i = 0; i < 4; i++)
                {
                    if (!searchReplaceParameters[i].Completed) complete = false;
                    processedCount += searchReplaceParameters[i].ChunkProcessedCount;
                }
                logProgress("Chunks Processed: " + processedCount.ToString() + "/"
                    + chunkProcessTotal.ToString() + " Completed.   ", processedCount);

                Thread.Sleep(100);
            }
            // Also waits for every worker's done event before any Result is read.
            WaitHandle.WaitAll(doneEvents);

            for (int z = 0; z < 4; z++)
                result.Add(searchReplaceParameters[z].Region, searchReplaceParameters[z].Result);

            return result;
        }

        private void CalculateTotalChunksToBeProcessed(string dimension)
        {
            int count = 0;
            count += Constants.regionSizes[dimension];

            // Example: a region size of 1024 for the dimension gives a total of 4096.
            chunkProcessTotal = count * 4; //need the same chunks on each of the four regions.
        }

        private void logProgress(String entry, int count)
        {
            // The float division keeps the fraction before scaling; for example, 1024 of 4096
            // gives 25.
            int percent = (int)(((float)count / (float)chunkProcessTotal) * 100);
            logEntry(entry, percent);
        }

        private void logEntry(String entry, int progress = 0)
        {
            if (bw != null)
                bw.ReportProgress(progress, entry);
        }
    }
}
