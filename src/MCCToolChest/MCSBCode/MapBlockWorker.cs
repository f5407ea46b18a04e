/*
 * Renders a four-region map image. DoMap queues one MapBlocks.MapRegion job per name in
 * Constants.regionFileNames on the thread pool, giving each job its own MapBlockParameter and
 * ManualResetEvent. Every 100 ms it polls those parameter objects for their Completed flags and
 * processed chunk counts, and reports progress to an optional BackgroundWorker. It then waits on
 * the events and pastes the four region images into a 2 by 2 grid of 512-pixel tiles.
 */
using System.Collections.Generic;
using MCCToolChest.model;
using System.Threading;
using System.ComponentModel;
using System.Drawing;

namespace MCCToolChest.MCSBCode
{
    public class MapBlockWorker
    {


        /// <summary>
        /// Pixel edge of one region tile; the 1024-pixel result holds two tiles per side.
        /// </summary>
        private int tileSize;
        private System.ComponentModel.BackgroundWorker backgroundWorker;

        /// <summary>
        /// Set by CountChunks before any progress is reported, and used as the divisor for the
        /// percentage.
        /// </summary>
        private int totalChunkCount;
        public MapBlockWorker()
        {
            this.tileSize = 512;
        }
		
        public MapBlockWorker(BackgroundWorker backgroundWorker)
        {
            this.tileSize = 512;
            this.backgroundWorker = backgroundWorker;
        }

        public Bitmap MapBlocks(string region, string outFolderPath)
        {
            Bitmap result = this.DoMap(region, outFolderPath);
            return result;
        }

        public Bitmap DoMap(string dimension, string outFolderPath)
        {
            this.CountChunks(dimension);
            Dictionary<string, Image> regionImages = new Dictionary<string, Image>();
            // Both arrays hold four slots, one per region name, so the loop relies on
            // Constants.regionFileNames listing four names.
            ManualResetEvent[] doneEvents = new ManualResetEvent[4];
            MapBlockParameter[] parameters = new MapBlockParameter[4];
            int index = 0;
            foreach (string regionFileName in Constants.regionFileNames)
            {
                doneEvents[index] = new ManualResetEvent(false);
                MapBlockParameter parameter = new MapBlockParameter(dimension, regionFileName, outFolderPath, doneEvents[index]);
                MapBlocks callback = new MapBlocks();
                ThreadPool.QueueUserWorkItem(new WaitCallback(callback.MapRegion), parameter);
                parameters[index] = parameter;
                index++;
            }
            bool completed = false;
            // Ends only once a pass finds every job Completed. Each pass sums the jobs' running
            // chunk counts for the progress message.
            while (!completed)
            {
                int processedCount = 0;
                completed = true;
                for (int j = 0; j < 4; j++)
                {
                    bool isRunning = !parameters[j].Completed;
                    if (isRunning)
                    {
                        completed = false;
                    }
                    processedCount += parameters[j].ChunkProcessedCount;
                }
                this.ReportScanProgress("map scanning ... " + processedCount + " / " + this.totalChunkCount + " chunks", processedCount);
                Thread.Sleep(100);
            }
            // Blocks until every job has also signalled its done event.
            WaitHandle.WaitAll(doneEvents);
            for (int k = 0; k < 4; k++)
            {
                // Keys come from each parameter's Region, so two jobs reporting the same region
                // would make Add throw.
                regionImages.Add(parameters[k].Region, parameters[k].Image);
            }
            Bitmap result = this.CombineRegionImages(regionImages);
            return result;
        }

        private Bitmap CombineRegionImages(Dictionary<string, Image> regionImages)
        {
            Bitmap bitmap = new Bitmap(1024, 1024);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The images are keyed by the names in Constants.regionFileNames. Regions at -1
                // go left and up, as in the MapDimension grid drawn over this image.
                graphics.DrawImage(regionImages[StringLookup.StringTable.BtrlP05CKM(9768)], 0, 0);
                graphics.DrawImage(regionImages[StringLookup.StringTable.BtrlP05CKM(9812)], this.tileSize, 0);
                graphics.DrawImage(regionImages[StringLookup.StringTable.BtrlP05CKM(9852)], 0, this.tileSize);
                graphics.DrawImage(regionImages[StringLookup.StringTable.BtrlP05CKM(9892)], this.tileSize, this.tileSize);
            }
            return bitmap;
        }

        private void CountChunks(string dimension)
        {
            int chunkCount = 0;
            // Every region of a dimension is counted at the same size; for example, a regionSizes
            // entry of 1024 gives a total of 4096 chunks.
            chunkCount += Constants.regionSizes[dimension];
            this.totalChunkCount = chunkCount * 4;
        }

        private void ReportScanProgress(string message, int processedCount)
        {
            // Computed in float, then truncated; 1000 of 4096 chunks gives 24.41, reported as 24.
            int percent = (int)((float)processedCount / (float)this.totalChunkCount * 100f);
            this.ReportProgress(message, percent);
        }

        private void ReportProgress(string message, int percent = 0)
        {
            // Without a worker, as after the parameterless constructor, progress messages are
            // dropped.
            bool hasWorker = this.backgroundWorker != null;
            if (hasWorker)
            {
                this.backgroundWorker.ReportProgress(percent, message);
            }
        }
    }

}
