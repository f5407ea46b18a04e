/*
 * Restores a packed archive into a folder tree. ExtractArchive skips an eight-byte prefix in the
 * packed file, zlib-decompresses the rest and writes it as a marker file in the output folder.
 * UnpackMSFile then reopens that marker file, reads its index of entries and copies each entry's
 * byte range into its own file under the work folder. The marker file must be written before
 * unpacking starts, because both steps build its path from the same folder and marker name.
 * Progress messages go to an optional BackgroundWorker and are dropped when none was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using Substrate;
using Substrate.Nbt;

using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.MCSBCode.searchReplace;

using RegionFiles;
using StringLookup;

namespace Converters2
{
    class IndexExtractor
    {
        /// <summary>
        /// Optional progress sink; it stays null after the parameterless constructor, and
        /// ReportProgress then does nothing.
        /// </summary>
        private BackgroundWorker worker;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IndexExtractor()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IndexExtractor(BackgroundWorker worker)
        {
            this.worker = worker;
        }

        # region Unpack File

        /// <summary>
        /// look inside pack file and recreate sub folders and files
        /// </summary>
        /// <param name="unPacFile"></param>
        /// <param name="outFolder"></param>
        /// <param name="registerFiles"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ExtractArchive(string unPacFile, string outFolder, bool registerFiles = false)
        {
            // A blank input or output path makes the call a no-op: no progress is reported and
            // nothing is written.
            if (!string.IsNullOrWhiteSpace(unPacFile) && !string.IsNullOrWhiteSpace(outFolder))
            {
                ReportProgress(StringTable.BtrlP05CKM(42198), 0);                
                // The folder is normalised first because UnpackMSFile rebuilds the marker path by
                // plain concatenation and must reach the same file written here.
                outFolder = FileUtils.CheckFolderSep(outFolder);
                string msFile = outFolder + Working.GetMarkerFileName();
                CopyPackedDataToMSFile(unPacFile, msFile);
                UnpackMSFile(outFolder, registerFiles);
                ReportProgress(StringTable.BtrlP05CKM(42240), 100);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnpackMSFile(string folder, bool registerFiles = false)
        {
            // Built the same way ExtractArchive built it; if no marker file exists, nothing is
            // unpacked.
            string msFile = folder + Working.GetMarkerFileName();
            if (File.Exists(msFile))
            {
                
                using (BinaryReader reader = new BinaryReader(File.Open(msFile, FileMode.Open)))
                {
                    // ReadIndex loads the whole index into memory, and the same reader is then
                    // reused to copy each entry's bytes.
                    List<IndexEntry> entries = RegionFile.ReadIndex(reader);
                    // OrderBy is stable, so entries sharing an extension stay in index order; only
                    // the order of writing changes, not the content.
                    List<IndexEntry> sortedEntries = entries                        .OrderBy(p => p.FileExt)                        .ToList();
                    for (int i = 0; i < sortedEntries.Count; i++)
                    {
                        IndexEntry entry = sortedEntries[i];
                        // Percent counts finished entries and is truncated: with 3 entries the
                        // steps are 33, 66 and 100. Float math keeps integer division from giving
                        // 0.
                        int percent = (int)(((float)(i + 1) / (float)(sortedEntries.Count)) * 100);
                        ReportProgress(StringTable.BtrlP05CKM(42290) + entry.FilePath, percent);
                        string workFolder = folder + Working.GetWorkFolder();
                        CreateFile(reader, entry, workFolder);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateFile(BinaryReader reader, IndexEntry entry, string workFolder)
        {
            string filePath = workFolder + entry.FilePath;
            // An entry whose path resolves outside the folder the work folder name ends in, for
            // example through "..", is skipped without writing anything.
            if (!IsInsideFolder(filePath, Path.GetDirectoryName(workFolder)))
            {
                return;
            }
            EnsureFolderExists(filePath);


            // FileOffset is absolute within the marker file, so each entry seeks afresh and the
            // sort order above does not affect reads.
            reader.BaseStream.Seek((long)entry.FileOffset, SeekOrigin.Begin);
            // FileMode.Create truncates an existing file, so extracting again overwrites earlier
            // output.
            using (BinaryWriter writer = new BinaryWriter(File.Open(filePath, FileMode.Create)))
            {
                for (int i = 0; i < (long)entry.FileLength; i++)
                {
                    writer.Write(reader.ReadByte());
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool IsInsideFolder(string filePath, string folder)
        {
            // Trailing separators are trimmed and exactly one is appended, so C:\work2\a does not
            // match base C:\work. GetFullPath also resolves .. segments before the comparison.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(filePath);
            // The prefix test ignores case.
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureFolderExists(string filePath)
        {
            // The parent folder is created only when the looked-up string appears past the first
            // character; a match at position 0, or no match, leaves folders untouched.
            if (filePath.IndexOf(StringTable.BtrlP05CKM(2258)) > 0)
            {
                string folderPath = Path.GetDirectoryName(filePath);
                FileUtils.CreateDirectory(folderPath);
            }
        }

        #endregion

        #region Pack Msproj

        /// <summary>
        /// read the packed file, decompress its data and write it 
        /// to the data file in the output folder
        /// </summary>
        /// <param name="packedFile"></param>
        /// <param name="outFile"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyPackedDataToMSFile(string packedFile, string outFile)
        {            
            // Decompression works on the bytes after the eight-byte prefix, and the result is
            // written whole to outFile.
            byte[] packedData = ReadPackedData(packedFile);
            byte[] data = RegionFile.DecompressZlibBytes(packedData);
            FileUtils.WriteFile(data, outFile);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ReadPackedData(string packedFile)
        {
            // Stays null when the packed file does not exist.
            byte[] data = null;
            if (File.Exists(packedFile))
            {
                using (BinaryReader reader = new BinaryReader(File.Open(packedFile, FileMode.Open)))
                {
                    long length = reader.BaseStream.Length;
                    // The first eight bytes of the packed file are skipped; everything after them
                    // is passed on as the zlib stream.
                    reader.BaseStream.Seek((long)8, SeekOrigin.Begin);
                    data = new byte[length - 8];
                    int bytesRead = reader.Read(data, 0, data.Length);
                }
            }
            return data;
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReportProgress(string message, int percent = 0)
        {
            if (worker != null)
            {
                // The message travels as the user state; BackgroundWorker throws if its
                // WorkerReportsProgress is not enabled.
                worker.ReportProgress(percent, message);
            }
        }
    }
}
