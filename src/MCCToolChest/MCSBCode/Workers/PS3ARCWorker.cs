/*
 * Unpacks and builds an archive that holds a table of contents followed by the data of all files
 * laid end to end. ExtractArchive reads a count, then for each entry a name, a position and a
 * size, and writes each entry's bytes to a file under the working path. Entries whose path
 * resolves outside that path are skipped. BuildArchive walks the working folder recursively,
 * appends every file to a data stream while noting its offset, then builds the table twice: once
 * to learn its length, and again after shifting every offset by that length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using MCCToolChest.utils;
using MCCToolChest.model;
using Writers;

namespace MCCToolChest.MCSBCode.Workers
{
    public class PS3ARCWorker
    {
        /// <summary>
        /// Shared codec used by ExtractArchive to read the big-endian integers of the table.
        /// </summary>
        ArchiveCodec bSwap;

        public PS3ARCWorker()
        {
            bSwap = new ArchiveCodec();
        }

        public void ExtractArchive(String arcPath, String workingPath)
        {
            List<ArcEntry> entries = new List<ArcEntry>();
            byte[] arcData = FileUtils.ReadFile(arcPath);
            MemoryStream arcStream = null;
            // When ReadFile yields null, the entry list stays empty, so ExtractAllFilesFromArc
            // loops over nothing and never touches the null stream.
            if (arcData != null)
            {
                arcStream = new MemoryStream(arcData);

                int count = bSwap.ReadInt32(arcStream);
                for (int n = 0; n < count; n++)
                {
                    string name = ReadString(arcStream);
                    int pos = bSwap.ReadInt32(arcStream);
                    int size = bSwap.ReadInt32(arcStream);
                    ArcEntry entry = new ArcEntry(name, size, pos);
                    entries.Add(entry);
                }
            }
            ExtractAllFilesFromArc(workingPath, entries, arcStream);
        }

        private string ReadString(MemoryStream arcStream)
        {
            // The name is prefixed by a two-byte big-endian length, reversed on little-endian
            // hosts; for example, bytes 00 05 give a length of 5, followed by five UTF-8 bytes.
            byte[] buf = new byte[2];
            arcStream.Read(buf, 0, 2);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(buf);
            short strLen = BitConverter.ToInt16(buf, 0);

            byte[] strBin = new byte[strLen];
            arcStream.Read(strBin, 0, strLen);

            System.Text.Encoding enc = System.Text.Encoding.UTF8;
            string result = enc.GetString(strBin);

            return result;
        }

        private void ExtractAllFilesFromArc(string workingPath, List<ArcEntry> entries, MemoryStream mainStream)
        {
            // Reads the data in list order from the point where the table ends; Pos is not used
            // for seeking, so the data must follow the table in entry order.
            foreach (ArcEntry entry in entries)
            {
                byte[] data = new byte[entry.Size];
                mainStream.Read(data, 0, entry.Size);
                // Names are stored as the text after the working path (see BuildArchive), so plain
                // concatenation restores the full path.
                string filePath = workingPath + entry.Name;
                // The entry's bytes are already consumed at this point, so a skipped entry leaves
                // the stream aligned for the next one.
                if (!IsInsideFolder(workingPath, filePath))
                    continue;
                string dirName = Path.GetDirectoryName(filePath);
                Directory.CreateDirectory(dirName);
                FileUtils.WriteFile(data, filePath);
            }
        }

        private static bool IsInsideFolder(string basePath, string filePath)
        {
            // Normalises the root to exactly one trailing separator, so a base of work does not
            // match a sibling such as workother; an empty base means the current directory, and
            // the comparison ignores case.
            string root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(filePath);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public void BuildArchive(String arcPath, String workingPath)
        {
            MemoryStream dataArea = new MemoryStream();
            List<ArcEntry> arcEntries = new List<ArcEntry>();

            List<string> fileNames = getFilesFromDirectory(workingPath);
            foreach (var file in fileNames)
            {
                byte[] data = FileUtils.ReadFile(file);
                int dataSize = data.Length;
                int dataPos = (int)dataArea.Position;
                // Stores the path relative to workingPath by cutting off its prefix;
                // ExtractAllFilesFromArc concatenates it back.
                string fileName = file.Substring(workingPath.Length);
                dataArea.Write(data, 0, data.Length);

                var newArcEntry = new ArcEntry(fileName, dataSize, dataPos);
                arcEntries.Add(newArcEntry);
            }

            var tocArea = buildTOC(arcEntries);
            // Data offsets were counted from 0 within dataArea; for example, with a 40-byte table
            // the first file's Pos becomes 40, its absolute position in the written file.
            var correction = (int)tocArea.Length;
            foreach (var entry in arcEntries)
                entry.Pos += correction;
            tocArea = buildTOC(arcEntries);
      
            writeArcFile(arcPath, tocArea, dataArea);

        }

        private void writeArcFile(string arcPath, MemoryStream tocArea, MemoryStream dataArea)
        {
            // FileMode.Create overwrites any existing archive; the table is written first, then
            // the data, matching the corrected offsets.
            using (var arcFile = new BinaryWriter(File.Open(arcPath, FileMode.Create)))
            { 
                arcFile.Write(tocArea.ToArray()); 
                arcFile.Write(dataArea.ToArray());
            }
        }

        private MemoryStream buildTOC(List<ArcEntry> arcEntries)
        {
            ArchiveCodec bsw = new ArchiveCodec();
            MemoryStream mem = new MemoryStream();
            bsw.WriteVarInt(arcEntries.Count, mem);
            foreach (var entry in arcEntries)
            {
                bsw.WriteString(entry.Name, mem);
                bsw.WriteVarInt(entry.Pos, mem);
                bsw.WriteVarInt(entry.Size, mem);
            }
            return mem;
        }

        private List<string> getFilesFromDirectory(string path)
        {
            List<string> data = new List<string>();
            foreach (var file in Directory.GetFiles(path))
                data.Add(file);
            foreach (var dir in Directory.GetDirectories(path))
                data.AddRange(getFilesFromDirectory(dir));
            return data;
        }
    }
}
