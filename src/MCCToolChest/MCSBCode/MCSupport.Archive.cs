using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Converters;
using GameTypes;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using Substrate.Nbt;
using Writers;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// Opening and writing the save itself. Every console's save holds the same index archive
    /// that RegionFile.ReadIndex reads: the Xbox 360 keeps it as it is, the PS3 deflates it and the
    /// Wii U zlib-packs it, both behind an 8-byte header that holds its unpacked length.
    /// </summary>
    public partial class MCSupport
    {
        private const int SaveHeaderSize = 8;
        private const int IndexHeaderSize = 12;
        private const int IndexRecordSize = 144;
        private const int IndexNameSize = 128;

        /// <summary>
        /// Unpacks a PS3 save into the folder, as WorldExporter does with the archive it holds.
        /// </summary>
        public void ExtractSaveGame(string saveFile, string folder, bool registerFiles)
        {
            byte[] packed = FileUtils.ReadFile(saveFile);
            MemoryStream archive = new MemoryStream();
            using (DeflateStream deflate = new DeflateStream(new MemoryStream(packed, SaveHeaderSize, packed.Length - SaveHeaderSize), CompressionMode.Decompress))
            {
                deflate.CopyTo(archive);
            }
            string archiveFile = Path.GetTempFileName();
            FileUtils.WriteFile(archive, archiveFile);
            new WorldExporter(worker).ExportFiles(archiveFile, folder, registerFiles);
            File.Delete(archiveFile);
        }

        /// <summary>
        /// Packs the files of the open world's working folder into a save for its console, and
        /// keeps the archive as the folder's marker file, which the file tree reads.
        /// </summary>
        public void CreateSaveGame(string savePath, bool registerFiles)
        {
            string folder = Working.GetCurrentFolder();
            byte[] archive = BuildIndexArchive(folder);
            FileUtils.WriteFile(archive, folder + Working.GetMarkerFileName());

            if (Working.GameType == GameType2.Xbox360)
            {
                FileUtils.WriteFile(archive, savePath);
            }
            else if (Working.GameType == GameType2.PS3)
            {
                FileUtils.WriteFile(PackSave(RegionFile.CompressDeflateBytes(archive), archive.Length), savePath);
            }
            else if (Working.GameType == GameType2.WiiU)
            {
                FileUtils.WriteFile(PackSave(RegionFile.CompressZlibBytes(archive), archive.Length), savePath);
            }
            ReportProgress("Saved " + savePath, 100);
        }

        /// <summary>
        /// Writes the changes into the working folder - edited NBT back into its file or chunk,
        /// deleted files and chunks out - and packs the folder into the save. Pinned files are no
        /// change; added files were copied in already.
        /// </summary>
        public void SaveFiles(string savePath, Dictionary<string, ModifiedFile> modifiedFiles)
        {
            string workFolder = Working.GetCurrentFolder() + Working.GetWorkFolder();
            foreach (ModifiedFile file in modifiedFiles.Values.Where(m => m.Tag is IndexEntry || m.Tag is RegionWorkingData))
            {
                string path = file.Tag is IndexEntry ? workFolder + ((IndexEntry)file.Tag).FilePath : ((RegionWorkingData)file.Tag).Path;
                if (file.FileState == FileStateType.DELETED)
                {
                    FileUtils.FileIsExist(path);
                }
                else if (file.FileNode != null && file.FileState != FileStateType.PINNED)
                {
                    MemoryStream data = new MemoryStream();
                    new NbtTree(file.FileNode).WriteTo(data);
                    FileUtils.WriteFile(data, path);
                }
            }

            var regions = modifiedFiles.Values.Where(m => m.Tag is ChunkData && m.FileState != FileStateType.PINNED)
                .GroupBy(m => ((ChunkData)m.Tag).Path);
            foreach (var region in regions)
            {
                ReportProgress("Saving " + region.Key, 0);
                SaveChunks(region.Key, region.ToList());
            }
            CreateSaveGame(savePath, false);
        }

        /// <summary>
        /// Empties the folder's scratch folder, where chunks are unpacked for the NBT view, so
        /// that nothing read before the world changed is shown again.
        /// </summary>
        public void cleanMCSDatFolder(string folder, bool removeFolder)
        {
            string datFolder = FileUtils.CheckFolderSep(folder) + Working.GetDefaultFolderName();
            if (Directory.Exists(datFolder))
            {
                foreach (string file in Directory.GetFiles(datFolder))
                {
                    File.Delete(file);
                }
                if (removeFolder)
                {
                    Directory.Delete(datFolder);
                }
            }
        }

        /// <summary>
        /// The save's index archive: the index's offset, the file count and the world version, the
        /// files one after another, then a 144-byte record per file (its name in UTF-16 as the game
        /// writes it, its length and offset). The files are those under the work folder, named as
        /// from there.
        /// </summary>
        private byte[] BuildIndexArchive(string folder)
        {
            string workFolder = Working.GetWorkFolder().Replace('/', '\\');
            List<string> files = Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Where(f => f.Substring(folder.Length).Replace('/', '\\').StartsWith(workFolder))
                .OrderBy(f => f, StringComparer.Ordinal).ToList();

            MemoryStream archive = new MemoryStream();
            archive.Write(new byte[IndexHeaderSize], 0, IndexHeaderSize);
            List<byte[]> records = new List<byte[]>();
            for (int i = 0; i < files.Count; i++)
            {
                string name = files[i].Substring(folder.Length + workFolder.Length).Replace('/', '\\');
                ReportProgress("Packing File: " + name, (i + 1) * 100 / files.Count);
                byte[] data = File.ReadAllBytes(files[i]);
                byte[] record = new byte[IndexRecordSize];
                byte[] nameBytes = Encoding.BigEndianUnicode.GetBytes(name);
                Array.Copy(nameBytes, record, Math.Min(nameBytes.Length, IndexNameSize));
                IndexEntry entry = new IndexEntry(record) { FileLength = (uint)data.Length, FileOffset = (uint)archive.Position };
                entry.UpdateRawData();
                records.Add(entry.RawData);
                archive.Write(data, 0, data.Length);
            }

            int indexOffset = (int)archive.Position;
            foreach (byte[] record in records)
            {
                archive.Write(record, 0, record.Length);
            }
            archive.Position = 0;
            ArchiveCodec codec = new ArchiveCodec();
            codec.WriteVarInt(indexOffset, archive);
            codec.WriteVarInt(records.Count, archive);
            codec.WriteInt16(Working.WorldVersionMajor, archive);
            codec.WriteInt16(Working.WorldVersionMinor, archive);
            return archive.ToArray();
        }

        /// <summary>
        /// Writes the region again: a deleted chunk is left out, an edited one is rebuilt from its
        /// NBT (in the console's own layout from world version 9.8 on, as MCNBTTreeSupport reads
        /// it), and the others are copied as they are stored.
        /// </summary>
        private void SaveChunks(string regionPath, List<ModifiedFile> changes)
        {
            List<ChunkIndexEntry> index = RegionFile.LoadChunkIndex(regionPath);
            MemoryStream region = new MemoryStream();
            RegionFile.WriteEmptyHeaderToStream(region);
            using (BinaryReader reader = new BinaryReader(File.OpenRead(regionPath)))
            {
                foreach (ChunkIndexEntry entry in index.Where(e => e.OldChunkOffset > 0))
                {
                    ModifiedFile change = changes.FirstOrDefault(m => ((ChunkData)m.Tag).GetLocation().ChunkIndex == entry.ChunkIndex);
                    if (change != null && change.FileState == FileStateType.DELETED)
                    {
                        continue;
                    }
                    byte[] chunkBytes = RegionFile.ReadChunkBytes(reader, entry);
                    if (change != null && change.FileNode != null)
                    {
                        ChunkData chunk = (ChunkData)change.Tag;
                        object record = change.FileNode;
                        if (Working.WorldVersionMajor >= 9 && Working.WorldVersionMinor >= 8)
                        {
                            MemoryStream tu17 = new TU17Converter().ConvertToTU17(change.FileNode);
                            chunk.NewFileSize = (int)tu17.Length;
                            record = RegionFile.PackRleStream(tu17.ToArray()).ToArray();
                        }
                        chunkBytes = RegionFile.BuildChunkBytes(record, chunk);
                    }
                    RegionFile.WriteChunkToStream(chunkBytes, entry, region);
                }
            }
            RegionFile.WriteChunkIndexTableToStream(region, index);
            FileUtils.WriteFile(region, regionPath);
        }

        private static MemoryStream PackSave(byte[] packed, int length)
        {
            MemoryStream save = new MemoryStream();
            ArchiveCodec codec = new ArchiveCodec();
            codec.WriteVarInt(0, save);
            codec.WriteVarInt(length, save);
            save.Write(packed, 0, packed.Length);
            return save;
        }

        private void ReportProgress(string message, int percent)
        {
            if (worker != null)
            {
                worker.ReportProgress(percent, message);
            }
        }
    }
}
