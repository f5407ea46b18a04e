/*
 * Runs one conversion job per region for every dimension the parameters choose. Each job gets its
 * own parameters object, converter instance and unsignalled ManualResetEvent, and is queued on the
 * thread pool. The calling thread then polls all the events, reporting chunk progress through the
 * worker until every event is set. The per-job counters are summed into the ConvertStatus, which
 * also collects the error text of any job that threw. The three public conversions differ only in
 * the parameters they build and the converter method they queue, and each returns only after all
 * its jobs are done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MCCToolChest.model;
using MCCToolChest.utils;
using StringLookup;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// The world conversions: each region of each chosen dimension is converted on the thread
    /// pool, the chunk counts are reported while they run, and the totals are returned.
    /// </summary>
    public partial class MCSupport
    {
        /// <summary>
        /// Writes the working world's regions as PC region files into the PC world folder.
        /// </summary>
        public ConvertStatus ConvertToPC(string folderPath, ConvertParameters convertParameters)
        {
            List<ConvertThreadParameters> jobs = new List<ConvertThreadParameters>();
            ConvertStatus status = new ConvertStatus();
            foreach (string dimension in GetDimensions(convertParameters))
            {
                foreach (string regionName in Constants.regionFileNames)
                {
                    // A blank 144-byte record gives an index entry whose path is then set to the
                    // region's file under its dimension.
                    IndexEntry region = new IndexEntry(new byte[144]);
                    region.FilePath = FileUtils.CheckFolderSep(dimension) + regionName + Constants.CHUNK_INDEX;
                    ConvertToPCParameters parameters = new ConvertToPCParameters(region, dimension, regionName,
                        FileUtils.CheckFolderSep(folderPath), convertParameters, new ManualResetEvent(false));
                    // Each region gets a new ConvertToPC instance, so jobs running at the same
                    // time share no converter object.
                    StartJob(new ConvertToPC().ConvertRegionFileToPC, parameters, jobs, status);
                }
            }
            return WaitForJobs(jobs, status);
        }

        /// <summary>
        /// Reads the PC world's region files into the working world.
        /// </summary>
        public ConvertStatus ConvertFromPC(string pcPath, string folderPath, ConvertParameters convertParameters)
        {
            List<ConvertThreadParameters> jobs = new List<ConvertThreadParameters>();
            ConvertStatus status = new ConvertStatus();
            foreach (string dimension in GetDimensions(convertParameters))
            {
                // The PC dimension's region folder, as ConvertToPC writes it.
                string pcDimension = (dimension.ToLower() == StringTable.GetString(0x25FE)) ? dimension : (dimension + StringTable.GetString(0x9B62));
                string pcRegionFolder = FileUtils.CheckFolderSep(pcPath) + pcDimension + StringTable.GetString(0x8D2);
                foreach (string regionName in Constants.regionFileNames)
                {
                    ConvertFromPCParameters parameters = new ConvertFromPCParameters(regionName, dimension, pcRegionFolder,
                        FileUtils.CheckFolderSep(folderPath), convertParameters, new ManualResetEvent(false));
                    StartJob(new ConvertFromPC().ExtractPCRegion, parameters, jobs, status);
                }
            }
            return WaitForJobs(jobs, status);
        }

        /// <summary>
        /// Re-encodes the working world's regions for the console that the parameters name, into
        /// the chosen folder laid out as that console's working folder.
        /// </summary>
        public ConvertStatus ConvertToConsole(string folderPath, ConvertParameters convertParameters)
        {
            List<ConvertThreadParameters> jobs = new List<ConvertThreadParameters>();
            ConvertStatus status = new ConvertStatus();
            foreach (string dimension in GetDimensions(convertParameters))
            {
                string srcFolder = FileUtils.CheckFolderSep(folderPath) + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension);
                // The source is the current console's work folder under folderPath. The
                // destination is the target console's work folder, chosen by game type, under
                // PCWorldFolder.
                string dstFolder = FileUtils.CheckFolderSep(convertParameters.PCWorldFolder) + Working.WorkFolders[(int)convertParameters.GetGameType()] + FileUtils.CheckFolderSep(dimension);
                // The destination folder is made before any job is queued, so the region jobs only
                // write into it.
                FileUtils.EnsureFolderExists(dstFolder);
                foreach (string regionName in Constants.regionFileNames)
                {
                    ConvertConsoleParameters parameters = new ConvertConsoleParameters(dimension, regionName, srcFolder, dstFolder,
                        convertParameters, new ManualResetEvent(false));
                    StartJob(new ConvertConsole().ConvertConsoleRegion, parameters, jobs, status);
                }
            }
            return WaitForJobs(jobs, status);
        }

        /// <summary>
        /// Dimensions are added in a fixed order, one per set flag. With no flag set the list is
        /// empty, no job is queued, and WaitForJobs returns zero counts at once.
        /// </summary>
        private static List<string> GetDimensions(ConvertParameters convertParameters)
        {
            List<string> dimensions = new List<string>();
            if (convertParameters.ConvertOverworld)
                dimensions.Add(StringTable.GetString(9726));
            if (convertParameters.ConvertNether)
                dimensions.Add(StringTable.GetString(9742));
            if (convertParameters.ConvertTheEnd)
                dimensions.Add(StringTable.GetString(9756));
            return dimensions;
        }

        /// <summary>
        /// A region that throws is recorded as failed and marked done, so the wait still ends.
        /// </summary>
        private static void StartJob(WaitCallback convert, ConvertThreadParameters parameters, List<ConvertThreadParameters> jobs, ConvertStatus status)
        {
            jobs.Add(parameters);
            // The parameters object is both the state passed to the callback and the entry in
            // jobs, so the counts a job writes are what WaitForJobs reads.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    convert(state);
                }
                catch (Exception ex)
                {
                    // Several pool threads can fail at the same time, so additions to the shared
                    // error list are locked on the status.
                    lock (status)
                    {
                        status.Errors.Add(parameters.RegionFolder + " " + parameters.RegionName + ": " + ex.Message);
                    }
                    // Here the event is set only when the job throws. Without it, WaitForJobs
                    // would keep polling a job that has stopped.
                    parameters.DoneEvent.Set();
                }
            }, parameters);
        }

        private ConvertStatus WaitForJobs(List<ConvertThreadParameters> jobs, ConvertStatus status)
        {
            // The total is the expected chunk count: each job adds the size that regionSizes gives
            // for its region folder.
            int total = jobs.Sum(job => Constants.regionSizes[job.RegionFolder]);
            bool done = false;
            while (!done)
            {
                // WaitOne(0) tests each event without blocking. The flag is taken before the
                // counts, so the last pass reports the final totals.
                done = jobs.All(job => job.DoneEvent.WaitOne(0));
                int count = jobs.Sum(job => job.Count);
                if (worker != null && total > 0)
                {
                    // Progress is capped at 100: with 4096 chunks in total and 1024 counted, it
                    // reports 25.
                    worker.ReportProgress(Math.Min(100, count * 100 / total), "Converting ... " + count + " / " + total + " chunks");
                }
                if (!done)
                {
                    Thread.Sleep(100);
                }
            }
            // Once all events are set, the per-job counts are summed into the returned status.
            status.RegionCount = jobs.Count;
            status.ProcessedChunkCount = jobs.Sum(job => job.ProcessedChunkCount);
            status.MissingChunkCount = jobs.Sum(job => job.MissingChunkCount);
            status.InvalidChunkCount = jobs.Sum(job => job.InvalidChunkCount);
            return status;
        }
    }
}
