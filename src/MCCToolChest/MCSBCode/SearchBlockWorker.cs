/*
 * Searches one dimension for a block by running four region searches in parallel on the thread
 * pool and collecting their hits into a map keyed by region name. Search first fixes the expected
 * chunk total from the dimension's region size. It then queues a SearchBlocks.SearchRegion job for
 * each name in Constants.regionFileNames and polls the shared SearchBlockParameter objects every
 * 100 ms to report progress through the optional BackgroundWorker. Once every job is marked
 * Completed and has set its event, each job's Result list is copied into the returned map.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.ComponentModel;

using MCCToolChest.model;
using MCCToolChest.utils;

namespace MCCToolChest.MCSBCode
{
    public class SearchBlockWorker
    {
        private BackgroundWorker bWorker;
        private int chunkTotal = 0;

        public SearchBlockWorker()
        {
        }
        public SearchBlockWorker(BackgroundWorker backgroundWorker)
        {
            this.bWorker = backgroundWorker;
        }


        /// <summary>
        /// Thin wrapper over Search, which receives the region argument as its dimension.
        /// </summary>
        public Dictionary<string, List<BlockSearchResult>> DoSearch(Block searchBlock, string region, string outFolderPath)
        {
            Dictionary<string, List<BlockSearchResult>> chunkIndexByRegion = Search(searchBlock, region, outFolderPath);
            return chunkIndexByRegion;
        }


        /// <summary>
        /// 검색  대상 블럭을 찾는다.
        /// </summary>
        /// <param name="searchBlock">검색 대상 블럭</param>
        /// <param name="dimension">검색할 대상 dimension</param>
        /// <param name="outFolderPath">검색할 대상 폴더</param>
        /// <returns>검색한 블럭에 대한 chunk 역맵</returns>
        /// <remarks> 결과 맵에서 key는 region 파일을 의미, value는 해당 region 에서 찾아낸 블럭에 대한 chunk 의 역색인 값</remarks>
        public Dictionary<string, List<BlockSearchResult>> Search(Block searchBlock, string dimension, string outFolderPath)
        {
            // Must run before any progress report, because it sets the percentage denominator.
            countChangeChunks(dimension);

            Dictionary<string, List<BlockSearchResult>> chunkIndexByRegion = new Dictionary<string, List<BlockSearchResult>>();
            // The arrays are sized for four jobs. The foreach fills one slot per region file name,
            // and the loops below read all four slots, so the name list and this count have to
            // agree.
            int regionCount = 4;
            ManualResetEvent[] doneEvents = new ManualResetEvent[regionCount];
            SearchBlockParameter[] results = new SearchBlockParameter[regionCount];

            int idx = 0;
            foreach (string region in Constants.regionFileNames)
            {
                doneEvents[idx] = new ManualResetEvent(false);
                SearchBlockParameter sContext = new SearchBlockParameter(searchBlock, dimension, region, outFolderPath, doneEvents[idx]);
                SearchBlocks searchBlocks = new SearchBlocks();
                ThreadPool.QueueUserWorkItem(new WaitCallback(searchBlocks.SearchRegion), sContext);
                results[idx] = sContext;
                idx++;
            }



            // progress displayer
            bool flag = false;
            while (!flag)
            {
                int currCnt = 0;
                flag = true;
                for (int i = 0; i < regionCount; i++)
                {
                    // A job marked Completed can still have a null Result if its search threw.
                    if (!results[i].Completed)
                        flag = false;
                    currCnt += results[i].ChunkProcessedCount;
                }
                
                // Sent on every poll, including the last one after all jobs finish.
                reportProgress($"Progress : {currCnt} / {chunkTotal} chunk processed", currCnt);

                Thread.Sleep(100);
            }


            // wait for all
            WaitHandle.WaitAll(doneEvents);
            // Dictionary.Add throws if two jobs report the same Region name.
            for (int i = 0; i < regionCount; i++)
            {
                chunkIndexByRegion.Add(results[i].Region, results[i].Result);
            }


            return chunkIndexByRegion;
        }


        /// <summary>
        /// Treats each of the four region files as holding regionSizes[dimension] chunks. For
        /// example, a size of 1024 gives a total of 4096.
        /// </summary>
        private void countChangeChunks(string dimension)
        {
            int cnt = 0;
            cnt += Constants.regionSizes[dimension];
            chunkTotal = cnt * 4;
        }


        private void reportProgress(String message, int changedCnt)
        {
            // Float division, then truncation: 1024 of 4096 chunks reports 25.
            int progress = (int)(((float)changedCnt / (float)chunkTotal) * 100);
            sendProgressMessage(message, progress);
        }


        private void sendProgressMessage(String message, int progress = 0)
        {
            if (bWorker != null)
            {
                bWorker.ReportProgress(progress, message);
            }
        }
    }
}
