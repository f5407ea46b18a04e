using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ArchiveUnpacking
{
    internal class ArchiveUnpacker
    {
        private System.ComponentModel.BackgroundWorker _bw;
        public ArchiveUnpacker()
        {
        }

        public ArchiveUnpacker(System.ComponentModel.BackgroundWorker b)
        {
            _bw = b;
        }

        /// <summary>
        /// Does nothing when either path is empty. Reports progress 0 and 100 around the whole run,
        /// and per-entry values in between.
        /// </summary>
        internal void Unpack(string srcFile, string targetFolder, bool extractFiles = false)
        {
            if (string.IsNullOrWhiteSpace(srcFile) || string.IsNullOrWhiteSpace(targetFolder))
            {
                return;
            }
            ProgressWorker(@"Reading Index Data", 0);
            targetFolder = FileUtils.CheckFolderSep(targetFolder);
            string indexFilePath = "";

            // The decompressed index is written into the target folder, then read back from there
            // by BuildFileStructure.
            indexFilePath = targetFolder + Working.GetMarkerFileName();

            ExtractLZXFile(srcFile, indexFilePath);

            BuildFileStructure(targetFolder, extractFiles);
            ProgressWorker(@"Reading Index Data", 100);
        }

        private void BuildFileStructure(string srcFolder, bool extractFiles)
        {
            //Index file.
            string indexFile = srcFolder + Working.GetMarkerFileName();

            if (File.Exists(indexFile))
            {
                using (BinaryReader br = new BinaryReader(File.Open(indexFile, FileMode.Open)))
                {
                    List<IndexEntry> il = RegionFile.ReadIndex(br);

                    // Entries are written in file-extension order, not archive order, so the
                    // progress messages follow that order.
                    List<IndexEntry> els = il.OrderBy(b => b.FileExt).ToList();
                    for (int i = 0; i < els.Count; i++)
                    {
                        IndexEntry ie = els[i];
                        // Progress counts entries, not bytes. With 4 entries the steps are 25, 50,
                        // 75 and 100.
                        int pc = (int)(((float)(i + 1) / (float)els.Count) * 100);
                        ProgressWorker(@"Extracting Index Data : " + ie.FilePath, pc);
                        WriteFile(br, ie, srcFolder + Working.GetWorkFolder());
                    }
                }
            }
        }

        private void WriteFile(BinaryReader br, IndexEntry ie, string destFolder)
        {
            string fp = destFolder + ie.FilePath;
            // Entries whose path resolves outside the destination folder, for example through
            // "..", are skipped.
            if (!IsInsideFolder(fp, destFolder))
            {
                return;
            }
            CreateDirectory(fp);
            br.BaseStream.Seek(ie.FileOffset, SeekOrigin.Begin);
            using (BinaryWriter bw = new BinaryWriter(File.Open(fp, FileMode.Create)))
            {
                for (int i = 0; i < ie.FileLength; i++)
                {
                    bw.Write(br.ReadByte());
                }
            }


        }
        private static bool IsInsideFolder(string path, string folder)
        {
            // A trailing separator is added to the root so that a sibling such as "out2" does not
            // match a root of "out".
            string root = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        private void CreateDirectory(string p)
        {
            // A directory is created only when the path contains "/" after the first character.
            if (p.IndexOf(@"/") > 0)
            {
                string pp = Path.GetDirectoryName(p);
                FileUtils.CreateDirectory(pp);
            }
        }
        private void CreateDirectory(IndexEntry ie, string destFolder)
        {
            CreateDirectory(destFolder + ie.FilePath);
        }
        private void DeleteEveryFileInFolder(string folder)
        {
            string[] files = Directory.GetFiles(folder);
            foreach (string f in files)
            {
                File.Delete(f);
            }
        }

        

        private void ExtractLZXFile(string srcFile, string targetFolder)
        {
            byte[] fileBytes = GetBinaryFileAsBytes(srcFile);
            byte[] lz4 = RegionFile.DecompressZlibBytes(fileBytes);
            FileUtils.WriteFile(lz4, targetFolder);
        }
        private byte[] GetBinaryFileAsBytes(string filePath)
        {
            //file.vo4m has a sub 8 byte header. need to ignore that off the top.

            byte[] bs = null;
            if (File.Exists(filePath))
            {
                using (BinaryReader br = new BinaryReader(File.Open(filePath, FileMode.Open)))
                {
                    long l = br.BaseStream.Length;
                    // The first 8 bytes of the source file are skipped, so the returned array is 8
                    // bytes shorter than the file.
                    br.BaseStream.Seek(0x08, SeekOrigin.Begin);
                    bs = new byte[l-0x08];
                    br.Read(bs, 0, bs.Length);
                }
            }
            // Null when the file does not exist.
            return bs;
        }
        private void ProgressWorker(string m, int p = 0)
        {
            if (_bw != null)
            {
                _bw.ReportProgress(p, m);
            }
        }
    }
}
