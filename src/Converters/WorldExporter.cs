/*
 * Copies a packed world file into the target folder under a marker name, reads its index, and
 * writes each listed entry out as its own file below the work folder. ExportFiles drives the run.
 * Unpack reads the index and loops over the entries in extension order. CreateContentItem copies
 * each entry's bytes after checking that its path stays inside the folder and creating any needed
 * directory. Progress goes through UpdateProgress, which does nothing when no BackgroundWorker was
 * given.
 */
using System;
using System.IO;
using System.Linq;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;

namespace Converters
{
    class WorldExporter
    {
        /// <summary>
        /// Null when the parameterless constructor was used, which silences all progress reports.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;

        public WorldExporter()
        {

        }

        public WorldExporter(System.ComponentModel.BackgroundWorker worker)
        {
            backgroundWorker = worker;
        }

        internal void ExportFiles(string source, string target, bool zipOutput = false)
        {
            // With either path blank, nothing is copied and no progress is reported.
            if (!string.IsNullOrWhiteSpace(source) && !string.IsNullOrWhiteSpace(target))
            {
                UpdateProgress("Unpacking World from: ", 0);
                target = FileUtils.CheckFolderSep(target);
                // The source is copied to this marker path first, and Unpack then reads the copy
                // rather than the source.
                string saveNameFile = target + Working.GetMarkerFileName();
                FileUtils.CopyFile(source, saveNameFile);

                Unpack(target, zipOutput);
                UpdateProgress("Unpacked World!", 100);
            }
        }

        private void Unpack(string target, bool zipOutput = false)
        {
            string idxFile = target + Working.GetMarkerFileName();
            if (File.Exists(idxFile))
            {
                using (BinaryReader inputReader = new BinaryReader(File.Open(idxFile, FileMode.Open)))
                {
                    var ie = RegionFile.ReadIndex(inputReader);

                    // Entries are grouped by file extension; the order does not affect reading,
                    // since each entry seeks to its own offset in the shared reader.
                    var orderedie = ie.OrderBy(IndexEntryExt);
                    var orderiedie = orderedie.ToList();
                    for (int i = 0; i < orderiedie.Count; i++)
                    {

                        var ientry = orderiedie[i];
                        var recordCount = orderiedie.Count;
                        // Percent counts the current entry as done: with 4 entries it reports 25,
                        // 50, 75 and 100.
                        int done = (int)((float)(i + 1) / recordCount * 100);

                        UpdateProgress("De-compile File: " + ientry.FilePath, done);

                        CreateContentItem(inputReader, ientry, target + Working.GetWorkFolder());
                    }
                }
            }

        }

        private void CreateContentItem(BinaryReader inputReader, IndexEntry ientry, string target)
        {
            string filePathName = target + ientry.FilePath;
            // Entries whose full path resolves outside the directory part of target are skipped
            // without writing anything.
            if (!IsInsideFolder(Path.GetDirectoryName(target), filePathName))
            {
                return;
            }
            TestFilePath(filePathName);
            inputReader.BaseStream.Seek(ientry.FileOffset, SeekOrigin.Begin);
            using (BinaryWriter outputWriter = new BinaryWriter(File.Open(filePathName, FileMode.Create)))
            {
                // Copies FileLength bytes one at a time; FileMode.Create replaces an existing
                // file, and BinaryReader.ReadByte throws EndOfStreamException if the index points
                // past the end of the data.
                for (long data = 0; data < (long)ientry.FileLength; data++)
                {
                    outputWriter.Write(inputReader.ReadByte());
                }
            }
        }

        private static bool IsInsideFolder(string folder, string filePathName)
        {
            string basePath = Path.GetFullPath(folder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                // The trailing separator stops a sibling such as "worldX" from matching a base of
                // "world".
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(filePathName);
            // The comparison ignores case.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        private void TestFilePath(string filePathName)
        {
            // The parent folder is created only when the looked-up string occurs after the first
            // character; a match at position zero, or no match, creates nothing.
            if (filePathName.IndexOf(StringLookup.StringTable.GetString(2258)) > 0)
            {
                string path = Path.GetDirectoryName(filePathName);
                FileUtils.CreateFolder(path);
            }
        }

        private void UpdateProgress(string text, int percent)
        {
            if (backgroundWorker != null)
            {
                backgroundWorker.ReportProgress(percent, text);
            }
        }

        private static Func<IndexEntry, string> IndexEntryExt = (ie) => ie.FileExt;
    }

}
