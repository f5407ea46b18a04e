/*
 * Converts one PC region file into a console region file. ExtractPCRegion finds the PC file for a
 * region name, and ReadAndCreateTU17Region reads its chunk index and visits the chunks in
 * scan-table order. For each chunk, ReadBufferForBlocksInChunk decompresses the chunk NBT,
 * ConvertPCChunkData rebuilds it as a chunk NBT tree or as TU17 binary, and CompressChunkBuffer
 * wraps it for the current GameType before it is written. The PC* helpers filter and rewrite
 * entities and tile entities, mapping PC string ids to console names and numeric item or block
 * ids, and drop what cannot be mapped. Per-region state lives in instance fields:
 * quickBlockLookup, pcAirBlockInfo, the counters and the parameters bundle. These fields are set
 * at the start of each region and read by the per-chunk code, so overlapping calls on one instance
 * would share them.
 */
using Bootstrap;
using Game.Blocks;
using GameTypes;
using RegionFiles;
using ScanOrder.Tables;
using StringLookup;
using Substrate;
using Substrate.Nbt;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

using MCC = MCCToolChest;
using MCCutils = MCCToolChest.utils;
using FU = MCCToolChest.utils.FileUtils;
using Constants = MCCToolChest.model.Constants;
using Enums = MCCToolChest.model.Enums;
using lookups = MCCToolChest.model;

namespace MCCToolChest.MCSBCode
{
    public class ConvertFromPC
    {
        Dictionary<int, List<int>> chunkOrder;

        /// <summary>
        /// Set only by the object overload of ExtractPCRegion; while it is null, every progress,
        /// chunk counter and ProcessingCompleted update below is skipped.
        /// </summary>
        MCC::model.ConvertFromPCParameters convertFromPCParameters;
        /// <summary>
        /// PC entity id mapping; its PCEntities keys decide which entities, riders, passengers and
        /// item names survive, and its ConsoleName and EntityType values replace the PC data.
        /// </summary>
        lookups::EntityLookup pcEntity;
        /// <summary>
        /// PC tile entity id mapping; tile entities whose id is missing from its PCEntities are
        /// dropped from the converted chunk.
        /// </summary>
        lookups::TileEntityLookup pcTileEntity;
        /// <summary>
        /// Per-block flags reloaded for every region; index 256 is checked alongside the block's
        /// own slot, so when it is true every known block is tested against the change list.
        /// </summary>
        private bool[] quickBlockLookup;
        private int worldTime;
        private int weatherValue;
        /// <summary>
        /// Rule applied to block ids missing from BlockCatalog: the first BlockChange whose
        /// FromBlock is 10000, or a new default BlockChange when there is none.
        /// </summary>
        private lookups::BlockChange pcAirBlockInfo;
        /// <summary>
        /// processCount advances once per chunk slot visited, and by the whole region's slot count
        /// when a region has no chunks.
        /// </summary>
        int processCount;
        int processTotal;

        public ConvertFromPC()
        {
            // Bootstrapper.Initialize runs before the lookup objects below are constructed.
            Bootstrapper.Initialize();
            chunkOrder = new Dictionary<int, List<int>>();
            pcEntity = new lookups.EntityLookup();
            pcTileEntity = new lookups.TileEntityLookup();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExtractPCRegion(object threadContext)
        {
            // Any argument that is not a ConvertFromPCParameters is ignored, and DoneEvent is then
            // never set.
            var parameters = threadContext as MCC::model.ConvertFromPCParameters;
            if (parameters is not null)
            {
                // Stored before the work starts so that progress, chunk counters and the
                // ProcessingCompleted flag written deep inside the conversion reach this bundle.
                convertFromPCParameters = parameters;
                ExtractPCRegion(parameters.RegionName, parameters.RegionFolder, parameters.PCRegionFolder, parameters.WorkingFolder, parameters.ConvertParameters);
                // DoneEvent is set before Done becomes true, and only after the conversion
                // returns; an exception thrown by the conversion skips both.
                parameters.DoneEvent.Set();
                parameters.Done = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ExtractPCRegion(
            string regionName
            , string regionfolder
            , string pcRegionFolder
            , string workingFolder
            , MCC::model.ConvertParameters convertParameters
            )
        {
            // With no PC region folder nothing is written, not even an empty region.
            if (FU.CheckFolderExists(pcRegionFolder))
            {
                // The PC file path is the folder, a separator ensured by CheckFolderSep, the
                // region name and a suffix from the string table.
                string pcMcaRegionFile = FU.CheckFolderSep(pcRegionFolder) + regionName + StringTable.GetString(0x74AA);

                if (System.IO.File.Exists(pcMcaRegionFile))
                {
                    ReadAndCreateTU17Region(regionName, regionfolder, pcMcaRegionFile, workingFolder, convertParameters);
                }
                else
                {
                    // A missing PC region still yields an empty region file at the same work path
                    // ReadAndCreateTU17Region would write, so every region name gets an output
                    // file.
                    var newPath = workingFolder + MCC::model.Working.GetWorkFolder() + FU.CheckFolderSep(regionfolder) + regionName + Constants.CHUNK_INDEX;
                    RegionFile.CreateEmptyRegionFile(newPath);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ReadAndCreateTU17Region(
                    string regionName
                    , string regionFolder
                    , string pcRegionFile
                    , string workingFolder
                    , MCC::model.ConvertParameters convertParameters
                    )
        {
            // One compressor instance serves every chunk of the region.
            var compression = new XBOXCompression();

            List<lookups.ChunkIndexEntry> sortedChunks = null;
            // Each ChunkIndexEntry carries a chunk's slot index and its location in the PC file;
            // null or empty means the region holds no chunks.
            sortedChunks = RegionFile.LoadChunkIndex(pcRegionFile);

            // These per-region values go into fields because the per-chunk converters read them
            // from there rather than taking them as arguments.
            quickBlockLookup = MCCutils.Utils.GetQuickBlocksLookup(convertParameters);
            pcAirBlockInfo = GetPCAirBlockInfo(convertParameters);

            worldTime = MCC::model.Working.GetWorldTime();
            weatherValue = MCC::model.Working.GetWeatherValue();

            string regionFolderSep = MCCutils.FileUtils.CheckFolderSep(regionFolder);

            string convertedMcrFile = workingFolder + MCC::model.Working.GetWorkFolder() + regionFolderSep + regionName + Constants.CHUNK_INDEX;
            string convertedMcrDir = workingFolder + MCC::model.Working.GetWorkFolder() + regionFolderSep;
            // The work directory is created before the output file is opened in it.
            MCCutils.FileUtils.CreateDirectory(convertedMcrDir);

            if (sortedChunks is not null && sortedChunks.Count > 0)
            {
                // Sorting by ChunkIndex makes a list position equal to the slot number the scan
                // tables hold, which sortedChunks[list[i]] relies on.
                sortedChunks = sortedChunks.OrderBy(a => a.ChunkIndex).ToList();

                using (var writer = new BinaryWriter(File.Open(convertedMcrFile, FileMode.Create)))
                {
                    // A blank header is written first; the real index table is written after every
                    // chunk body.
                    RegionFile.WriteEmptyHeader(writer);

                    // The scan table fixes the order chunks are written in; ConvertNewGen selects
                    // table B instead of A, both keyed by region folder and then region name.
                    var list = convertParameters.ConvertNewGen ? ScanOrderTables.GetGroupsB()[regionFolder][regionName] : ScanOrderTables.GetGroupsA()[regionFolder][regionName];
                    using (var sortedChunksFs = new BinaryReader(File.Open(pcRegionFile, FileMode.Open)))
                    {
                        // Built once per region; ReadBufferForBlocksInChunk appends the chunk
                        // index to form each progress line.
                        string chunkProgressPrefix = "Reading PC data " + regionFolder + " " + regionName + " : ";
                        for (int i = 0; i < list.Count; i++)
                        {
                            var offsets = new lookups.ChunkData();
                            // SetIndexItem loads the entry into a ChunkData. ConvertPCChunkData
                            // later fills its NewFileSize, and CompressChunkBuffer reads it back.
                            offsets.SetIndexItem(sortedChunks[list[i]]);

                            var pcChunkData = ReadBufferForBlocksInChunk(offsets, sortedChunksFs, chunkProgressPrefix, convertParameters);
                            // Chunks with no stored sector come back null and are not written.
                            if ((pcChunkData is not null) && pcChunkData.Length > 0)
                            {
                                pcChunkData = CompressChunkBuffer(pcChunkData, offsets, compression);
                                RegionFile.WriteChunk(pcChunkData, offsets.GetLocation(), writer);
                            }
                        }
                    }

                    // The index table goes out last, once every chunk body has been written.
                    RegionFile.WriteChunkIndexTable(writer, sortedChunks);

                    if (this.convertFromPCParameters is not null)
                        convertFromPCParameters.ProcessingCompleted = true;
                }
            }
            else
            {
                if (this.convertFromPCParameters is not null)
                    convertFromPCParameters.ProcessingCompleted = true;

                // The region's slot count from Constants.regionSizes is added at once, so
                // processCount matches what visiting each slot would have added.
                processCount += Constants.regionSizes[regionFolder];
                RegionFile.CreateEmptyRegionFile(convertedMcrFile);
            }
        }

        /// <summary>
        /// Same conversion as ReadAndCreateTU17Region, but the region is assembled in a
        /// MemoryStream and written with one WriteFile call. It always uses scan table A, does not
        /// create the work directory, and writes no file when the PC region has no chunks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DoReadAndCreateTU17Region(
                    string regionName
                    , string regionFolder
                    , string pcRegionFile
                    , string workingFolder
                    , MCC::model.ConvertParameters convertParameters
                    )
        {
            XBOXCompression compression = new XBOXCompression();

            // Holds the header, the chunk bodies and the index table until the single write at the
            // end.
            MemoryStream buff = new MemoryStream();

            List<lookups.ChunkIndexEntry> sortedChunks = null;

            sortedChunks = RegionFile.LoadChunkIndex(pcRegionFile);

            quickBlockLookup = MCCutils.Utils.GetQuickBlocksLookup(convertParameters);

            pcAirBlockInfo = GetPCAirBlockInfo(convertParameters);

            worldTime = MCC::model.Working.GetWorldTime();
            weatherValue = MCC::model.Working.GetWeatherValue();
            if ((sortedChunks is not null) && (sortedChunks.Count > 0))
            {
                sortedChunks = sortedChunks.OrderBy(a => a.ChunkIndex).ToList();

                string regionFolderSep = MCCutils.FileUtils.CheckFolderSep(regionFolder);

                string convertedMcrFile = workingFolder + MCC::model.Working.GetWorkFolder() + regionFolderSep + regionName + Constants.CHUNK_INDEX;
                // The header placeholder is at the start of the buffer, as in the file-writing
                // path.
                RegionFile.WriteEmptyHeaderToStream(buff);

                List<int> list = ScanOrderTables.GetGroupsA()[regionFolder][regionName];
                using (var sortedChunksFs = new BinaryReader(File.Open(pcRegionFile, FileMode.Open)))
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var offsets = new lookups.ChunkData();
                        offsets.SetIndexItem(sortedChunks[list[i]]);

                        var pcChunkData = ReadBufferForBlocksInChunk(offsets, sortedChunksFs, "Reading PC data " + regionFolder + " " + regionName + " : ", convertParameters);

                        if (pcChunkData is not null && pcChunkData.Length > 0)
                        {
                            pcChunkData = CompressChunkBuffer(pcChunkData, offsets, compression);
                            RegionFile.WriteChunkToStream(pcChunkData, offsets.GetLocation(), buff);
                        }

                    }
                }

                // The index table is appended after all chunk bodies, and only then is the whole
                // buffer written to convertedMcrFile.
                RegionFile.WriteChunkIndexTableToStream(buff, sortedChunks);
                MCCutils.FileUtils.WriteFile(buff, convertedMcrFile);

                if (this.convertFromPCParameters is not null)
                    convertFromPCParameters.ProcessingCompleted = true;
            }
            else
            {
                if (this.convertFromPCParameters is not null)
                    convertFromPCParameters.ProcessingCompleted = true;

                processCount += Constants.regionSizes[regionFolder];
            }
        }

        /// <summary>
        /// Wraps one converted chunk for the current GameType. Each branch produces a buffer whose
        /// leading header holds the compressed length (buffer length minus 8) and NewFileSize. For
        /// a GameType outside the three handled here it returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] CompressChunkBuffer(
            byte[] chunkData
            , lookups.ChunkData chunkDataOffsets
            , XBOXCompression compression
        )
        {
            byte[] newChunkData = null;

            // The target GameType comes from the shared Working model, not from the parameters.
            if (MCC::model.Working.GameType == GameType2.Xbox360)
            {
                // DoCompress is given 8, and the length field written next is the buffer size
                // minus those 8 leading bytes.
                newChunkData = compression.DoCompress(chunkData, 8);
                RegionFile.WriteCompressedLengthField(newChunkData.Length - 8, newChunkData);
                RegionFile.WriteNewFileSizeField(chunkDataOffsets.NewFileSize, newChunkData);
            }
            else if (MCC::model.Working.GameType == GameType2.PS3)
            {
                var unCompLen = chunkData.Length;
                newChunkData = RegionFile.CompressDeflateBytes(chunkData);
                var headerArray = new byte[12]; // empty
                // This branch prepends 12 zero bytes, yet its length field still subtracts only 8:
                // a 100 byte deflate output gives a 112 byte buffer and a length field of 104.
                newChunkData = headerArray.Concat(newChunkData).ToArray();

                RegionFile.WriteCompressedLengthField(newChunkData.Length - 8, newChunkData);
                RegionFile.WriteNewFileSizeField(chunkDataOffsets.NewFileSize, newChunkData);
                // Only this branch also records the uncompressed length, taken before compression.
                RegionFile.WriteOriginalLengthField(unCompLen, newChunkData);
            }
            else if (MCC::model.Working.GameType == GameType2.WiiU)
            {
                newChunkData = RegionFile.CompressZlibBytes(chunkData);

                var headerArray = new byte[8]; // empty
                // Eight zero bytes reserve the header space that the two field writers fill.
                newChunkData = headerArray.Concat(newChunkData).ToArray();

                RegionFile.WriteCompressedLengthField(newChunkData.Length - 8, newChunkData);
                RegionFile.WriteNewFileSizeField(chunkDataOffsets.NewFileSize, newChunkData);
            }

            return newChunkData;
        }

        /// <summary>
        /// Reads one chunk from the PC region stream and returns it converted and RLE-packed, or
        /// returns null when the chunk has no stored sector.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ReadBufferForBlocksInChunk(
                                        lookups.ChunkData chunkDataOffsets
                                        , BinaryReader br
                                        , string consoleText
                                        , MCC::model.ConvertParameters convertParameters
                                        )
        {
            byte[] data = null;

            // Progress advances for every slot, including missing chunks.
            UpdateProcessCount(consoleText + chunkDataOffsets.GetLocation().ChunkIndex.ToString());

            if (chunkDataOffsets.GetLocation().OldChunkOffset > 0)
            {
                // OldChunkOffset counts 4096 byte sectors, so offset 3 starts at byte 12288; the
                // 4096u literal makes the product unsigned.
                br.BaseStream.Position = chunkDataOffsets.GetLocation().OldChunkOffset * 4096u;

                byte[] chunkByteLength = new byte[4];
                br.Read(chunkByteLength, 0, chunkByteLength.Length);

                if (BitConverter.IsLittleEndian)
                {
                    // The stored length is big-endian: bytes 00 00 01 00 read as 256 once reversed
                    // on a little-endian machine.
                    Array.Reverse(chunkByteLength);
                }

                int chunkByteLengthInt = BitConverter.ToInt32(chunkByteLength, 0);
                var compressionType = br.ReadByte();
                long remainingBytes = br.BaseStream.Length - br.BaseStream.Position;
                // The length includes the compression type byte just read, so the payload is one
                // byte shorter. A length below 1, or a payload running past the end of the file,
                // throws instead of reading.
                if (chunkByteLengthInt < 1 || (long)chunkByteLengthInt - 1 > remainingBytes)
                {
                    throw new InvalidDataException("Invalid chunk length " + chunkByteLengthInt + " for chunk " + chunkDataOffsets.GetLocation().ChunkIndex.ToString());
                }
                data = new byte[chunkByteLengthInt - 1]; //compressed
                br.Read(data, 0, data.Length);

                // Type 1 selects gzip; every other value is treated as zlib.
                if (compressionType == 1) //gzip
                {
                    data = RegionFile.DecompressGzipBytes(data);
                }
                else //zlib
                {
                    data = RegionFile.DecompressZlibBytes(data);
                }
                // Besides returning the packed bytes, conversion stores the uncompressed size in
                // chunkDataOffsets.NewFileSize.
                data = ConvertPCChunkData(chunkDataOffsets, data, convertParameters);

                if (this.convertFromPCParameters is not null)
                    convertFromPCParameters.ProcessedChunkCount++;
            }
            else
            {
                // A zero offset means the slot holds no chunk, and it is counted as missing.
                if (chunkDataOffsets is not null && this.convertFromPCParameters is not null)
                    convertFromPCParameters.MissingChunkCount++;
            }

            return data;
        }

        /// <summary>
        /// Parses decompressed PC NBT and rebuilds the chunk, either as a new NBT tree for the
        /// Protocol17 format or as TU17 binary data. It records that size in chunkData.NewFileSize
        /// and returns the bytes RLE-packed by PackRleStream.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] ConvertPCChunkData(
                        lookups.ChunkData chunkData
                        , byte[] pcBytes
                        , MCC::model.ConvertParameters convertParameters
        )
        {
            var ms = new MemoryStream();
            ms.Write(pcBytes, 0, pcBytes.Length);
            ms.WriteByte(0x00);
            ms.Seek(0, 0);

            NbtTree nbt = new NbtTree(ms);
            // 65536 is the full-column block count, 16 by 16 columns by 256 heights, which matches
            // the largest index the block loops produce.
            int pcStorageLength = 65536;

            byte[] tu17BinChunkData = null;
            // The two enums are compared through their int values.
            if ((int)convertParameters.ChunkFormat == (int)Enums.ChunkFormat.Protocol17)
            {
                var rootTag = ConvertChunkData(nbt.Root, pcStorageLength, convertParameters);
                nbt = new Substrate.Nbt.NbtTree(rootTag);

                var nbtson = new MemoryStream();
                nbt.WriteTo(nbtson);
                tu17BinChunkData = nbtson.ToArray();
            }
            else
            {
                tu17BinChunkData = BuildTU17ChunkData(nbt.Root, pcStorageLength, convertParameters);
            }
            // NewFileSize is the size before RLE packing and compression; CompressChunkBuffer
            // writes it into the chunk header.
            chunkData.NewFileSize = tu17BinChunkData.Length;

            ms = RegionFile.PackRleStream(tu17BinChunkData);
            byte[] ret = ms.ToArray();

            return ret;
        }

        /// <summary>
        /// Builds a chunk NBT tree from section-based PC chunk NBT. It flattens the 16 by 16 by 16
        /// sections into full-column block, data and light arrays, replaces unknown blocks, applies
        /// the block changes, and copies the height map and biomes. Entity and tile entity lists
        /// are filtered by the PC* helpers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeCompound ConvertChunkData(TagNodeCompound chunkData, int blocksPerSection, MCC::model.ConvertParameters convertParameters)
        {
            var nibbleSetters = new MCCutils.NibbleSetters();

            TagNodeCompound level = ((chunkData["Level"] as TagNodeCompound));
            int chunkX = (int)((TagNodeInt)level["xPos"]);
            int chunkZ = (int)((TagNodeInt)level["zPos"]);

            // This is the chunk's block origin; negative chunks use (chunkX + 1) * 16. For
            // example, chunkX -2 gives -16, and the realX formula below adds xLoop - 16 to reach
            // -32 to -17.
            int chunkRealX = chunkX >= 0 ? chunkX * 16 : (chunkX + 1) * 16;
            int chunkRealZ = chunkZ >= 0 ? chunkZ * 16 : (chunkZ + 1) * 16;

            TagNodeList entityTagList = null;
            if (convertParameters.ConvertEntities)
            {
                // Entities and tile entities are extracted before the block loop, which may call
                // TakeEntityAt on the chunk tree.
                entityTagList = PCExtractEntities(level, convertParameters);
            }
            else
            {
                entityTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty
            }

            TagNodeList tileEntityTagList = null;
            if (convertParameters.ConvertTileEntities)
            {
                tileEntityTagList = PCExtractTileEntities(level, convertParameters);
            }
            else
            {
                tileEntityTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty
            }

            // Tile ticks are never carried over; the list is always empty.
            TagNodeList TileTicksTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty

            int blocksPerSectionHalf = blocksPerSection / 2;

            TagNodeByteArray blocks = new TagNodeByteArray(new byte[blocksPerSection]);
            TagNodeByteArray data = new TagNodeByteArray(new byte[blocksPerSectionHalf]);
            TagNodeByteArray blockLight = new TagNodeByteArray(new byte[blocksPerSectionHalf]);
            TagNodeByteArray skyLight = new TagNodeByteArray(new byte[blocksPerSectionHalf]);

            // Presetting 0xFF makes every position that no section covers read as full skylight,
            // while blocks, data and block light stay zero there.
            SetByteArray(skyLight, 0xFF); //setting this to 0xFF is the default for MC

            // Only sections present in the list are copied.
            TagNodeList sections = level["Sections"] as TagNodeList;
            for (int loop = 0; loop < sections.Count; loop++)
            {
                TagNodeCompound section = (sections[loop] as TagNodeCompound);
                int sectionY = (int)((TagNodeByte)section["Y"]);

                int posSectionY = sectionY;

                // Sections 0 to 7 fill the lower half of each array and sections 8 to 15 the upper
                // half. From section 8 the y position restarts at 0 and 32768 is added, which sets
                // the top index bit.
                int sectionYHeight = sectionY >= 8 ? 32768 : 0;
                int sectionYHeightHalf = sectionYHeight / 2;
                posSectionY = sectionY < 8 ? posSectionY : posSectionY - 8;

                TagNodeByteArray sectionBlocksArray = (TagNodeByteArray)section["Blocks"];
                TagNodeByteArray sectionDataArray = (TagNodeByteArray)section["Data"];
                TagNodeByteArray sectioBlockLightArray = (TagNodeByteArray)section["BlockLight"];
                TagNodeByteArray sectionSkyLightArray = (TagNodeByteArray)section["SkyLight"];

                for (int xLoop = 0; xLoop < 16; xLoop++)
                {
                    // layer is the absolute y, sectionY * 16 + yLoop; it restarts for every xLoop
                    // because the y loop sits inside the x loop.
                    int layer = sectionY * 16;
                    for (int yLoop = 0; yLoop < 16; yLoop++)
                    {
                        for (int zLoop = 0; zLoop < 16; zLoop++)
                        {
                            // Example: x 1, z 2, section 9, y 3 gives posSectionY 1 and a y term
                            // of 3 + 16 + 32768 = 32787, so index = 2048 | 256 | 32787 = 35091.
                            // Within a half, x takes bits 11 to 14, z bits 7 to 10 and y bits 0 to
                            // 6.
                            int index = (xLoop << 11) | (zLoop << 7) | (yLoop + (posSectionY << 4) + sectionYHeight);

                            // The source section is ordered y, z, x over 4096 entries: x 1, y 3, z
                            // 2 reads entry 768 + 32 + 1 = 801.
                            int currentBlock = (int)sectionBlocksArray[(yLoop << 8) | (zLoop << 4) | xLoop];

                            int currentData = nibbleSetters.AnvilGet((byte[])sectionDataArray, xLoop, yLoop, zLoop);
                            int currentBlockLight = nibbleSetters.AnvilGet((byte[])sectioBlockLightArray, xLoop, yLoop, zLoop);
                            int currentSkyLight = nibbleSetters.AnvilGet((byte[])sectionSkyLightArray, xLoop, yLoop, zLoop);

                            // Ids that BlockCatalog does not know take the pcAirBlockInfo block
                            // and data and skip the change list.
                            if (!BlockCatalog.GetBlocksById().ContainsKey(currentBlock))
                            {
                                currentBlock = pcAirBlockInfo.ToBlock;
                                currentData = pcAirBlockInfo.ToData;
                            }
                            else if (convertParameters.ReplaceBlocks)
                            {
                                // The change list is scanned only when the block's own flag or the
                                // wildcard slot 256 is set.
                                if (quickBlockLookup[currentBlock] || quickBlockLookup[256])
                                {
                                    for (int bloop = 0; bloop < convertParameters.BlockChanges.Count; bloop++)
                                    {
                                        // Rules are tried in list order and the first whose block,
                                        // layer and data all match wins; -1 in FromBlock, Layers
                                        // or FromData matches anything.
                                        if (convertParameters.BlockChanges[bloop].FromBlock == -1
                                        || currentBlock == convertParameters.BlockChanges[bloop].FromBlock)
                                        {
                                            if (convertParameters.BlockChanges[bloop].Layers.Contains(layer)
                                            || convertParameters.BlockChanges[bloop].Layers.Contains(-1))
                                            {
                                                if (convertParameters.BlockChanges[bloop].FromData.Contains(-1)
                                                || convertParameters.BlockChanges[bloop].FromData.Contains(currentData))
                                                {
                                                    int tmpBlock = currentBlock;
                                                    // ToBlock is narrowed to a byte; a ToData or
                                                    // ToBlockLight of -1 keeps the current value.
                                                    currentBlock = (byte)convertParameters.BlockChanges[bloop].ToBlock;
                                                    if (convertParameters.BlockChanges[bloop].ToData != -1)
                                                    {
                                                        currentData = convertParameters.BlockChanges[bloop].ToData;
                                                    }
                                                    if (convertParameters.BlockChanges[bloop].ToBlockLight != -1)
                                                    {
                                                        currentBlockLight = convertParameters.BlockChanges[bloop].ToBlockLight;
                                                    }
                                                    // Whether the old block carried a tile entity
                                                    // decides if the entity at its position must go; the
                                                    // loop exits after this match either way.
                                                    if (!RegionFile.IsEntityBlock(tmpBlock))
                                                    {
                                                        break; //if the block wasn't one we need to replace the TileEntity for, exit.
                                                    }

                                                    else //take the TileEntity at this position away as the block was replaced.
                                                    {
                                                        // For a negative chunk, realX is the origin plus
                                                        // xLoop - 16: with chunkX -1, xLoop 0 gives -16 and
                                                        // xLoop 15 gives -1.
                                                        int realX = chunkRealX + (chunkX >= 0 ? xLoop : (16 - xLoop) * -1);
                                                        int realZ = chunkRealZ + (chunkZ >= 0 ? zLoop : (16 - zLoop) * -1);

                                                        // layer serves as the y coordinate of the position.
                                                        RegionFile.TakeEntityAt(chunkData, realX, layer, realZ);
                                                    }
                                                    break; //exit for loop when block found
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            blocks[(int)index] = (byte)currentBlock;

                            // currentSectionYHeight is the y within one array half;
                            // sectionYHeightHalf (0 or 16384) is passed as the nibble offset,
                            // matching the 32768 block offset.
                            int currentSectionYHeight = (yLoop + (posSectionY << 4));
                            nibbleSetters.RegionSet((byte[])data, xLoop, currentSectionYHeight, zLoop, (int)currentData, sectionYHeightHalf);
                            nibbleSetters.RegionSet((byte[])skyLight, xLoop, currentSectionYHeight, zLoop, currentSkyLight, sectionYHeightHalf);
                            nibbleSetters.RegionSet((byte[])blockLight, xLoop, currentSectionYHeight, zLoop, currentBlockLight, sectionYHeightHalf);
                        }
                        layer = layer + 1;
                    }
                }
            }

            // PC heights are ints, and each is narrowed to a byte, so a height of 256 would become
            // 0.
            TagNodeByteArray heightMap = new TagNodeByteArray(new byte[256]);
            if (level.ContainsKey("HeightMap"))
            {
                TagNodeIntArray tnHeightMap = (TagNodeIntArray)level["HeightMap"];
                for (int zloop = 0; zloop < 256; zloop++)
                {
                    heightMap[zloop] = (byte)tnHeightMap[zloop];
                }
            }

            // Biomes are transposed from z-major to x-major order: x 1, z 2 reads source entry 33
            // and writes entry 18.
            TagNodeByteArray biomes = new TagNodeByteArray(new byte[256]);
            if (level.ContainsKey("Biomes"))
            {
                TagNodeByteArray tnBiomes = (TagNodeByteArray)level["Biomes"];

                for (int xloop = 0; xloop < 16; xloop++)
                {
                    for (int zloop = 0; zloop < 16; zloop++)
                    {
                        biomes[xloop << 4 | zloop] = tnBiomes[zloop << 4 | xloop];
                    }
                }
            }

            // Biome replacement works per byte, so running it after the transpose changes the same
            // values.
            ApplyBiomeChange(biomes, convertParameters);

            // The new Level compound reuses the source xPos and zPos tags.
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Blocks", blocks);
            root.Add("DataVersion", new TagNodeLong(12944574));
            root.Add("xPos", level["xPos"]);
            root.Add("Data", data);
            root.Add("zPos", level["zPos"]);
            root.Add("HeightMap", heightMap);
            root.Add(StringTable.BtrlP05CKM(39946), new TagNodeLong(0));
            root.Add("BlockLight", blockLight);
            root.Add("SkyLight", skyLight);
            root.Add("ToBeTicked", new TagNodeShort(2046));
            root.Add("Biomes", biomes);
            root.Add("Entities", entityTagList);
            root.Add("TileEntities", tileEntityTagList);
            root.Add("TileTicks", TileTicksTagList);

            NbtTree nbt = new NbtTree();
            // The result is a fresh tree whose only child is Level.
            nbt.Root.Add("Level", root);

            return nbt.Root;
        }

        /// <summary>
        /// When ReplaceBiomes is set, replaces each biome byte by the first BiomeChanges rule that
        /// matches it, where a FromBiome of 1000 matches any value. Example: with the rules 4 to 1
        /// and then 1000 to 2, byte 4 becomes 1 and byte 7 becomes 2. A replaced byte is not
        /// matched again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyBiomeChange(TagNodeByteArray data, MCC::model.ConvertParameters convertParameters)
        {
            if (convertParameters.ReplaceBiomes)
            {
                for (int i = 0; i < data.Length; i++)
                {
                    for (int bloop = 0; bloop < convertParameters.BiomeChanges.Count; bloop++)
                    {
                        if (convertParameters.BiomeChanges[bloop].FromBiome == 1000
                            || data[i] == convertParameters.BiomeChanges[bloop].FromBiome)
                        {
                            data[i] = (byte)convertParameters.BiomeChanges[bloop].ToBiome;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first BlockChange whose FromBlock is 10000, the rule the block loops apply
        /// to unknown block ids. With no such rule, or a null list, it returns a new default
        /// BlockChange.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private lookups::BlockChange GetPCAirBlockInfo(MCC::model.ConvertParameters convertParameters)
        {
            if (convertParameters.BlockChanges is not null)
            {
                for (int loop = 0; loop < convertParameters.BlockChanges.Count; loop++)
                {
                    if (convertParameters.BlockChanges[loop].FromBlock == 10000)
                    {
                        return convertParameters.BlockChanges[loop];
                    }
                }
            }

            return new lookups::BlockChange();
        }

        /// <summary>
        /// Returns a converted copy of the chunk's tile entities. An entry is removed if its id is
        /// missing or not a string, if pcTileEntity does not know the id, or if x or z falls
        /// outside -432 to 431. Every remaining entry gets the console id and its per-type fixes.
        /// Copy leaves the source list unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeList PCExtractTileEntities(TagNodeCompound chunkData, MCC::model.ConvertParameters convertParameters)
        {
            var ret = chunkData.ContainsKey("TileEntities") ? chunkData["TileEntities"].Copy() as TagNodeList : new TagNodeList(TagType.TAG_COMPOUND) ;

            // Iterating backwards lets Remove drop entries without skipping the next one.
            for (int tloop = ret.Count - 1; tloop >= 0; tloop--)
            {
                TagNodeCompound tileEntity = ret[tloop] as TagNodeCompound;
                if (tileEntity.ContainsKey("id") && tileEntity["id"] is TagNodeString)
                {
                    int x = (int)(tileEntity["x"] as TagNodeInt);
                    int z = (int)(tileEntity["z"] as TagNodeInt);
                    var entityType = (string)(TagNodeString)tileEntity["id"];
                    // Unknown ids are dropped first; the coordinate range check applies only to
                    // known types.
                    if (!pcTileEntity.PCEntities.ContainsKey(entityType))
                    {
                        ret.Remove(tileEntity);
                    }
                    else if ((x > 431 || x < -432 || z > 431 || z < -432))
                    {
                        ret.Remove(tileEntity);
                    }
                    else
                    {
                        // From here on the id is the console name, and the special cases below
                        // compare against console names.
                        entityType = pcTileEntity.PCEntities[entityType].ConsoleName;
                        tileEntity["id"] = new TagNodeString(entityType);

                        if (entityType == StringTable.BtrlP05CKM(40084))
                        {
                            // shortItemName starts empty; a CustomName known to pcEntity sets it,
                            // and a Lock id known to pcEntity overrides it. CustomName is removed
                            // whether or not it matched.
                            string shortItemName = "";
                            if (tileEntity.ContainsKey("CustomName"))
                            {
                                if (pcEntity.PCEntities.ContainsKey((string)(TagNodeString)tileEntity["CustomName"]))
                                {
                                    shortItemName = (string)new TagNodeString(pcEntity.PCEntities[(string)(TagNodeString)tileEntity["CustomName"]].ConsoleName);
                                }
                                tileEntity.Remove("CustomName");
                            }
                            // The Lock compound always ends up with shortItemName as its id, and
                            // is created when absent; an existing Lock id is overwritten even when
                            // it did not resolve.
                            if (tileEntity.ContainsKey("Lock"))
                            {
                                if (((TagNodeCompound)tileEntity["Lock"]).ContainsKey("id") && pcEntity.PCEntities.ContainsKey((string)(TagNodeString)((TagNodeCompound)tileEntity["Lock"])["id"]))
                                {
                                    shortItemName = (string)new TagNodeString(pcEntity.PCEntities[(string)(TagNodeString)((TagNodeCompound)tileEntity["Lock"])["id"]].ConsoleName);
                                }

                                ((TagNodeCompound)tileEntity["Lock"])["id"] = new TagNodeString(shortItemName);
                            }
                            else
                            {
                                TagNodeCompound lockNode = new TagNodeCompound();
                                lockNode["id"] = new TagNodeString(shortItemName);
                                tileEntity["Lock"] = lockNode;
                            }

                            // Existing items keep their slots and only have their tag ids mapped
                            // through pcEntity. With no Items list, a single item in slot 1
                            // carrying shortItemName is created.
                            if (tileEntity.ContainsKey("Items"))
                            {
                                TagNodeList tileItems = tileEntity["Items"] as TagNodeList;
                                for (int iloop = 0; iloop < tileItems.Count; iloop++)
                                {
                                    TagNodeCompound item = tileItems[iloop] as TagNodeCompound;
                                    if (item.ContainsKey("tag"))
                                    {
                                        TagNodeCompound itemTag = item["tag"] as TagNodeCompound;
                                        if (itemTag.ContainsKey("id") && pcEntity.PCEntities.ContainsKey((string)(TagNodeString)itemTag["id"]))
                                        {
                                            itemTag["id"] = new TagNodeString(pcEntity.PCEntities[(string)(TagNodeString)itemTag["id"]].ConsoleName);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                TagNodeList tileItems = new TagNodeList(TagType.TAG_COMPOUND);
                                TagNodeCompound node = new TagNodeCompound();
                                node["Slot"] = new TagNodeInt(1);
                                TagNodeCompound newItem = new TagNodeCompound();
                                node["tag"] = newItem;
                                newItem["id"] = new TagNodeString(shortItemName);
                                tileItems.Add(node);
                                tileEntity["Items"] = tileItems;
                            }

                            // These fixed short values are written for this tile entity type
                            // whatever the source held.
                            tileEntity["CookTime"] = new TagNodeShort(20);
                            tileEntity["CookTimeTotal"] = new TagNodeShort(6);
                            tileEntity["BurnTime"] = new TagNodeShort(800);
                            tileEntity["BurnTimeTotal"] = new TagNodeShort(200);
                            tileEntity["RecordStartTick"] = new TagNodeShort(16);
                            tileEntity["RecordProgress"] = new TagNodeShort(4);
                            tileEntity["RecordTotalTime"] = new TagNodeShort(4);
                        }
                        else if (entityType == StringTable.BtrlP05CKM(40402))
                        {
                            PCConvertSignLines(tileEntity);
                        }

                        // This key is removed from every kept tile entity, and Findable, when
                        // present, is reset to 0.
                        tileEntity.Remove(StringTable.BtrlP05CKM(40414));
                        if (tileEntity.ContainsKey("Findable"))
                        {
                            tileEntity["Findable"] = new TagNodeByte(0);
                        }

                        if (tileEntity.ContainsKey("Item"))
                        {
                            // A string or int Item becomes an int id through PCGetMobId, which
                            // gives 0 when it cannot be resolved.
                            int mobId = PCGetMobId(tileEntity["Item"]);
                            tileEntity["Item"] = new TagNodeInt(mobId);
                        }

                        if (tileEntity.ContainsKey("Text"))
                        {
                            PCRemoveBAEFromSignText(tileEntity);
                        }
                    }
                }
                else
                {
                    ret.Remove(tileEntity);
                }

            }

            return ret;
        }

        /// <summary>
        /// Resolves a string name to an item id, falling back to a block id, narrowed through
        /// short. An int is kept only if it is a known item or block id. Any other tag or unknown
        /// value gives 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int PCGetMobId(TagNode tagNode)
        {
            int ret = 0;
            if (tagNode is TagNodeString)
            {
                string mobShortName = ((TagNodeString)tagNode).Data;
                if (lookups.ItemLookups.ItemsByName.ContainsKey(mobShortName))
                {
                    ret = (short)lookups.ItemLookups.ItemsByName[mobShortName].Id;
                }
                else if (BlockCatalog.GetBlocksByName().ContainsKey(mobShortName))
                {
                    ret = (short)BlockCatalog.GetBlocksByName()[mobShortName].Id;
                }
            }
            else if (tagNode is TagNodeInt)
            {
                int mobId = ((TagNodeInt)tagNode).Data;
                if (lookups.ItemLookups.ItemsById.ContainsKey(mobId) || BlockCatalog.GetBlocksById().ContainsKey(mobId))
                {
                    ret = mobId;
                }
            }

            return ret;
        }

        /// <summary>
        /// Converts sign lines Text1 to Text4 in order. If a line is missing or is not a string,
        /// the exception ends the conversion there, and earlier lines stay converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertSignLines(TagNodeCompound node)
        {
            try
            {
                ((TagNodeString)node["Text1"]).Data = ConvertPCTileEntityString(((TagNodeString)node["Text1"]).Data);
                ((TagNodeString)node["Text2"]).Data = ConvertPCTileEntityString(((TagNodeString)node["Text2"]).Data);
                ((TagNodeString)node["Text3"]).Data = ConvertPCTileEntityString(((TagNodeString)node["Text3"]).Data);
                ((TagNodeString)node["Text4"]).Data = ConvertPCTileEntityString(((TagNodeString)node["Text4"]).Data);
            }
            catch (Exception)
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ConvertPCTileEntityString(string txt)
        {
            try
            {
                if (txt.Trim().StartsWith("{\"translate\":"))
                {
                    JSONParser.JSONText script = new JSONParser.JSONText();
                    txt = script.ParseJSONText(txt);
                }

                if (txt.ToLower() == "null")
                {
                    txt = "";
                }
                else if (txt != null)
                {
                    txt = txt.Replace("BAE|RUN:/warp ", "");
                }
                else
                {
                    txt = "";
                }
            }
            catch (Exception)
            {
                txt = "";
            }

            txt = OctalUnicodeToString(txt);

            return txt;
        }

        /// <summary>
        /// Rewrites the Text list as numeric-id items. Each id, string or short, is turned into a
        /// name by PCGetSignText and looked up as an item, then as a block. A disabled match uses
        /// its priority as the id when that is positive and is dropped otherwise; entries with no
        /// id key or no match are dropped too. Ids 386 and 387 also get their Properties text
        /// converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCRemoveBAEFromSignText(TagNodeCompound tileEntity)
        {
            if (!tileEntity.ContainsKey("Text")) return;

            TagNodeList tileItems = tileEntity["Text"] as TagNodeList;
            if (tileItems is not null)
            {
                // Backwards iteration keeps Remove from skipping the entry after a removed one.
                for (int iloop = tileItems.Count - 1; iloop >= 0; iloop--)
                {
                    TagNodeCompound item = tileItems[iloop] as TagNodeCompound;

                    if (item.ContainsKey("id"))
                    {
                        string itemName = PCGetSignText(item);

                        short id = -1;
                        if (lookups::ItemLookups.ItemsByName.ContainsKey(itemName))
                        {
                            if (!lookups::ItemLookups.ItemsByName[itemName].GetIsEnabled())
                            {
                                id = (short)(lookups::ItemLookups.ItemsByName[itemName].GetPriority() > 0 ? lookups::ItemLookups.ItemsByName[itemName].GetPriority() : -1);
                            }
                            else
                            {
                                id = (short)lookups::ItemLookups.ItemsByName[itemName].Id;
                            }
                        }
                        else if (BlockCatalog.GetBlocksByName().ContainsKey(itemName))
                        {
                            if (!BlockCatalog.GetBlocksByName()[itemName].GetIsEnabled())
                            {
                                id = (short)(BlockCatalog.GetBlocksByName()[itemName].GetPriority() > 0 ? BlockCatalog.GetBlocksByName()[itemName].GetPriority() : -1);
                            }
                            else
                            {
                                id = (short)BlockCatalog.GetBlocksByName()[itemName].Id;
                            }
                        }

                        if (id >= 0)
                        {
                            item.Remove("id");
                            item.Add("id", new TagNodeShort(id));

                            if (id == 386 || id == 387)
                            {
                                PCConvertSignText(item);
                            }
                        }
                        else
                        {
                            tileItems.Remove(item);
                        }
                    }
                    else
                    {
                        tileItems.Remove(item);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertSignText(TagNodeCompound node)
        {
            if (node is not null && node.ContainsKey("Properties"))
            {
                TagNodeCompound properties = node["Properties"] as TagNodeCompound;
                if (properties.ContainsKey("Value"))
                {
                    TagNodeList tileItems = properties["Value"] as TagNodeList;
                    for (int iloop = 0; iloop < tileItems.Count; iloop++)
                    {
                        string itemName = (string)(TagNodeString)tileItems[iloop];
                        itemName = itemName.Replace("\"Header\":\"true\"", "\"Header\":\"1\"");
                        itemName = OctalUnicodeToString(itemName);
                        tileItems[iloop] = new TagNodeString(itemName);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string OctalUnicodeToString(string js)
        {
            StringBuilder ret = new StringBuilder();

            string currentHex = String.Empty;
            bool inUnicode = false;

            try
            {
                for (int loop = 0; loop < js.Length; loop++)
                {
                    char c = js[loop];
                    if (c == '\\' && !inUnicode && js[loop + 1] == 'u')
                    {
                        inUnicode = true;
                    }

                    if (inUnicode)
                    {
                        // Backslashes inside an escape are not gathered, so only the u and the hex
                        // digits count toward the five.
                        if (c != '\\')
                        {
                            currentHex += c;
                        }

                        if (currentHex.Length == 5)
                        {
                            byte[] stringBytes = MCCutils.Utils.ConvertHexStringToByteArray(currentHex.Substring(3));
                            string singleChar = System.Text.Encoding.ASCII.GetString(stringBytes);
                            ret.Append(singleChar);
                            inUnicode = false;
                            currentHex = String.Empty;
                        }
                    }
                    else
                    {
                        ret.Append(c);
                    }

                }
            }
            catch (Exception)
            {
                return js;
            }
            return ret.ToString();
        }

        /// <summary>
        /// Returns a string id as it is, or for a short id the item name, then the block name.
        /// Other tag types and unknown ids give an empty string. The caller has already checked
        /// that the id key exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string PCGetSignText(TagNodeCompound tileItem)
        {
            string itemName = string.Empty;

            if (tileItem["id"] is TagNodeString)
            {
                itemName = (string)(tileItem["id"] as TagNodeString);
            }
            else if (tileItem["id"] is TagNodeShort)
            {
                short itemID = (short)(tileItem["id"] as TagNodeShort);
                if (lookups::ItemLookups.ItemsById.ContainsKey(itemID))
                {
                    itemName = lookups::ItemLookups.ItemsById[itemID].Name;
                }
                else if (BlockCatalog.GetBlocksById().ContainsKey(itemID))
                {
                    itemName = BlockCatalog.GetBlocksById()[itemID].Name;
                }
            }
            return itemName;
        }

        /// <summary>
        /// The chunk's Entities list is passed on without copying; PCAddEntities builds a new list
        /// of copies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeList PCExtractEntities(TagNodeCompound chunkData, MCC::model.ConvertParameters convertParameters)
        {
            TagNodeList ret = chunkData.ContainsKey("Entities") ? chunkData["Entities"] as TagNodeList : new TagNodeList(TagType.TAG_COMPOUND);
            return PCAddEntities(ret);
        }

        /// <summary>
        /// Keeps the entities that PCIsMonster accepts, each as a converted copy. The loop runs
        /// backwards and appends, so the result is in reverse source order. An exception during
        /// conversion drops only that entity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeList PCAddEntities(TagNodeList list)
        {
            TagNodeList ret = new TagNodeList(TagType.TAG_COMPOUND);

            for (int eloop = list.Count - 1; eloop >= 0; eloop--)
            {
                if (list[eloop] is TagNodeCompound)
                {
                    TagNodeCompound entity = list[eloop] as TagNodeCompound;
                    if (entity is not null && PCIsMonster(entity))
                    {
                        try
                        {
                            // The check above ran on the original, so any Item id that
                            // PCAdjustEntityItem rewrote there is carried into this copy.
                            TagNodeCompound newNode = (TagNodeCompound)((TagNode)entity).Copy();
                            PCRemoveInvalidEntityData(newNode);
                            // Riding is tested on the original entity; one with a mount goes
                            // through the rider path, otherwise any passenger list is converted.
                            if (entity.ContainsKey("Riding"))
                            {
                                PCUpdateEntityRiders(newNode);
                            }
                            else
                            {
                                PCConvertPassengers(newNode);
                            }
                            ret.Add(newNode);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Decides whether an entity is kept. Ids other than Item and Painting must be known to
        /// pcEntity. Item and Painting need an Item compound that PCAdjustEntityItem can resolve,
        /// and that call also rewrites the item's id. A missing or non-string id gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PCIsMonster(TagNodeCompound entityNode)
        {
            bool ret = false;
            if (entityNode.ContainsKey("id") && entityNode["id"] is TagNodeString)
            {
                string name = (string)(TagNodeString)entityNode["id"];
                if (name != "Item" && name != "Painting")
                {
                    if (pcEntity.PCEntities.ContainsKey(name))
                    {
                        ret = true;
                    }
                }
                else
                {
                    ret = entityNode.ContainsKey("Item") && entityNode["Item"] is TagNodeCompound itemNode && PCAdjustEntityItem(itemNode);
                }
            }
            return ret;
        }

        /// <summary>
        /// Turns a single Riding compound into a one-element list holding the converted mount,
        /// recursing into the mount's own Riding. A mount that PCIsMonster rejects is removed
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCUpdateEntityRiders(TagNodeCompound entityNode)
        {
            if ((entityNode is null) || !entityNode.ContainsKey("Riding")) return;

            TagNodeCompound ridingNode = entityNode["Riding"] as TagNodeCompound;
            if ((ridingNode is not null) && PCIsMonster(ridingNode))
            {

                TagNodeList RidersList = new TagNodeList(TagType.TAG_COMPOUND);
                // The list replaces the compound first; the mount is then added to it and
                // converted in place.
                entityNode["Riding"] = RidersList;

                RidersList.Add(ridingNode);

                PCRemoveInvalidEntityData(ridingNode);

                if (ridingNode.ContainsKey("Riding"))
                {
                    PCUpdateEntityRiders(ridingNode);
                }
            }
            else
            {
                entityNode.Remove("Riding"); //remove the mount if its a mount of an unsupported type
            }
        }

        /// <summary>
        /// Moves the passenger list from its source key to Riding. Accepted passengers are
        /// converted in place, with recursion into their own passenger lists, and rejected ones are
        /// removed. An empty or non-list value is simply removed. Backwards iteration keeps Remove
        /// from skipping entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertPassengers(TagNodeCompound entityNode)
        {
            if ((entityNode is null) || !entityNode.ContainsKey(StringTable.BtrlP05CKM(40610))) return;

            TagNodeList passengers = entityNode[StringTable.BtrlP05CKM(40610)] as TagNodeList;
            entityNode.Remove(StringTable.BtrlP05CKM(40610));
            if ((passengers is not null) && passengers.Count > 0)
            {
                entityNode["Riding"] = passengers;
                for (int i = passengers.Count - 1; i >= 0; i--)
                {
                    TagNodeCompound passenger = passengers[i] as TagNodeCompound;
                    if ((passenger is not null) && PCIsMonster(passenger))
                    {
                        PCRemoveInvalidEntityData(passenger);
                        if (passenger.ContainsKey(StringTable.BtrlP05CKM(40610)))
                        {
                            PCConvertPassengers(passenger);
                        }
                    }
                    else
                    {
                        passengers.Remove(passenger);
                    }
                }
            }
        }

        /// <summary>
        /// Converts one accepted entity in place. The id becomes the pcEntity console name, and
        /// Item and Painting both become Item. Sheep get Type from EntityType and Status 0.
        /// Attributes, item lists and single items are then mapped, two types get the sign and
        /// trade fixes, four keys are removed and Findable is reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCRemoveInvalidEntityData(TagNodeCompound entityNode)
        {
            string monsterId = (string)(TagNodeString)entityNode["id"];
            int entityType = 0;
            if (monsterId != "Item" && monsterId != "Painting")
            {
                // The indexer throws for an id pcEntity does not know; callers reach this only
                // after PCIsMonster has accepted the id.
                var entityItem = pcEntity.PCEntities[monsterId];
                monsterId = entityItem.ConsoleName;
                entityType = entityItem.EntityType;
            }
            else
            {
                monsterId = "Item";
            }

            entityNode["id"] = new TagNodeString(monsterId);

            if (monsterId == "Sheep")
            {
                entityNode["Type"] = new TagNodeInt(entityType);
                entityNode["Status"] = new TagNodeInt(0);
            }

            PCAdjustAttributes(entityNode);

            if (entityNode.ContainsKey(StringTable.BtrlP05CKM(40664)))
            {
                PCAdjustItemList(entityNode[StringTable.BtrlP05CKM(40664)] as TagNodeList);
            }

            if (entityNode.ContainsKey("Text"))
            {
                PCAdjustItemList(entityNode["Text"] as TagNodeList);
            }

            // Item takes priority; the second key is adjusted only when Item is absent.
            if (entityNode.ContainsKey("Item"))
            {
                PCAdjustEntityItem(entityNode["Item"] as TagNodeCompound);
            }
            else if (entityNode.ContainsKey(StringTable.BtrlP05CKM(40686)))
            {
                PCAdjustEntityItem(entityNode[StringTable.BtrlP05CKM(40686)] as TagNodeCompound);
            }

            // These comparisons run after renaming, so they match console names.
            if (monsterId == StringTable.BtrlP05CKM(5556) || monsterId == StringTable.BtrlP05CKM(5986))
            {
                PCConvertLeftLeaningSignToWallSignOnly(entityNode);
            }

            if (monsterId == StringTable.BtrlP05CKM(7912) && entityNode.ContainsKey(StringTable.BtrlP05CKM(40710)))
            {
                PCConvertVillagerTrades(entityNode);
            }

            // These four keys are dropped from every converted entity.
            entityNode.Remove(StringTable.BtrlP05CKM(40726));
            entityNode.Remove(StringTable.BtrlP05CKM(40748));
            entityNode.Remove(StringTable.BtrlP05CKM(40768));
            entityNode.Remove(StringTable.BtrlP05CKM(40784));

            if (entityNode.ContainsKey("Findable"))
            {
                entityNode["Findable"] = new TagNodeByte(0);
            }
        }

        /// <summary>
        /// Converts up to three item compounds in each trade recipe with PCConvertTradeItem; a
        /// recipe entry that is not a compound makes the foreach cast throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertVillagerTrades(TagNodeCompound entityNode)
        {
            if (entityNode.ContainsKey(StringTable.BtrlP05CKM(40710)))
            {
                TagNodeCompound offers = entityNode[StringTable.BtrlP05CKM(40710)] as TagNodeCompound;
                if (offers.ContainsKey(StringTable.BtrlP05CKM(40818)))
                {
                    TagNodeList recipes = offers[StringTable.BtrlP05CKM(40818)] as TagNodeList;
                    foreach (TagNodeCompound recipe in recipes)
                    {
                        if (recipe.ContainsKey(StringTable.BtrlP05CKM(40836)))
                        {
                            PCConvertTradeItem(recipe[StringTable.BtrlP05CKM(40836)] as TagNodeCompound);
                        }
                        if (recipe.ContainsKey(StringTable.BtrlP05CKM(40846)))
                        {
                            PCConvertTradeItem(recipe[StringTable.BtrlP05CKM(40846)] as TagNodeCompound);
                        }
                        if (recipe.ContainsKey(StringTable.BtrlP05CKM(40858)))
                        {
                            PCConvertTradeItem(recipe[StringTable.BtrlP05CKM(40858)] as TagNodeCompound);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives a trade item a short id. A string resolves as an item, else as an enabled block. A
        /// short is kept if it is a known item, or a known block that is enabled, since &amp;&amp;
        /// binds tighter than ||. Unresolved ids become 388, and items without an id key are left
        /// as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertTradeItem(TagNodeCompound node)
        {
            short id = -1;
            bool found = false;
            if (node.ContainsKey("id"))
            {
                if (node["id"] is TagNodeString)
                {
                    string itemName = (string)(node["id"] as TagNodeString);
                    if (lookups::ItemLookups.ItemsByName.ContainsKey(itemName))
                    {
                        id = (short)lookups::ItemLookups.ItemsByName[itemName].Id;
                    }
                    else if (BlockCatalog.GetBlocksByName().ContainsKey(itemName) && BlockCatalog.GetBlocksByName()[itemName].GetIsEnabled())
                    {
                        id = (short)BlockCatalog.GetBlocksByName()[itemName].Id;
                    }
                }
                else if (node["id"] is TagNodeShort)
                {
                    short itemID = (short)(node["id"] as TagNodeShort);
                    if (lookups::ItemLookups.ItemsById.ContainsKey(itemID) || BlockCatalog.GetBlocksById().ContainsKey(itemID) && BlockCatalog.GetBlocksById()[itemID].GetIsEnabled())
                    {
                        id = itemID;
                    }
                }

                if (id >= 0)
                {
                    SetNamedShort(node, id);
                    found = true;
                }
                else
                {
                    // found stays false here, so the sign text and nested Text conversions below
                    // are skipped.
                    SetNamedShort(node, 388);
                }
            }

            if (found)
            {
                if (id == 386 || id == 387)
                {
                    PCConvertSignText(node);
                }
            }

            if (found && node.ContainsKey("Properties"))
            {
                TagNodeCompound properties = node["Properties"] as TagNodeCompound;
                if (properties is not null && properties.ContainsKey(StringTable.BtrlP05CKM(40870)))
                {
                    TagNodeCompound inner = properties[StringTable.BtrlP05CKM(40870)] as TagNodeCompound;
                    if (inner is not null && inner.ContainsKey("Text"))
                    {
                        PCAdjustItemList(inner["Text"] as TagNodeList);
                    }
                }
            }
        }

        /// <summary>
        /// Drops one key from every modifier and replaces a string AttributeName with an int Name
        /// taken from AttributeLookup.attributesByName. Modifiers whose name is unknown, not a
        /// string or absent are removed. The walk runs backwards so removals skip nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCAdjustAttributes(TagNodeCompound node)
        {
            if (node.ContainsKey("AttributeModifiers"))
            {
                TagNodeList modifiers = node["AttributeModifiers"] as TagNodeList;
                for (int i = modifiers.Count - 1; i >= 0; i--)
                {
                    TagNodeCompound modifier = modifiers[i] as TagNodeCompound;
                    if (modifier.ContainsKey(StringTable.BtrlP05CKM(40926)))
                    {
                        modifier.Remove(StringTable.BtrlP05CKM(40926));
                    }

                    if (modifier.ContainsKey("AttributeName") && modifier["AttributeName"] is TagNodeString)
                    {
                        string name = (string)modifier["AttributeName"].ToTagString();
                        if (MCC::model.AttributeLookup.attributesByName.ContainsKey(name))
                        {
                            modifier.Remove("AttributeName");
                            modifier.Add("Name", new TagNodeInt(MCC::model.AttributeLookup.attributesByName[name]));
                        }
                        else
                        {
                            modifiers.Remove(modifier);
                        }
                    }
                    else
                    {
                        modifiers.Remove(modifier);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the Rotation byte with fixed values. Rotation 0 to 3 chooses a Facing and
        /// OnGround value, steps TileX or TileZ by one, and shifts one coordinate of the second
        /// list by 0.03125 (1/32). Rotations 0 and 2 also write 180 or 0 as a float into the first
        /// Pos element. Any other rotation only removes Rotation, and a node without Rotation is
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCConvertLeftLeaningSignToWallSignOnly(TagNodeCompound Node)
        {
            double offSet = 0.03125;
            if (Node.ContainsKey("Rotation"))
            {
                byte rotationDir = (byte)(Node["Rotation"] as TagNodeByte);
                Node.Remove("Rotation");
                TagNodeList POSList = Node["Pos"] as TagNodeList;
                TagNodeList RotationList = Node[StringTable.BtrlP05CKM(40992)] as TagNodeList;
                double x = (double)(RotationList[0] as TagNodeDouble);
                double z = (double)(RotationList[2] as TagNodeDouble);
                int blockX = (int)(Node["TileX"] as TagNodeInt);
                int blockZ = (int)(Node["TileZ"] as TagNodeInt);
                if (rotationDir == 0)
                {
                    POSList[0] = new TagNodeFloat(180);
                    Node["Facing"] = new TagNodeByte(2);
                    Node["OnGround"] = new TagNodeByte(0);
                    Node["TileZ"] = new TagNodeInt(blockZ - 1);
                    RotationList[2] = new TagNodeDouble(z + offSet);
                }
                else if (rotationDir == 1)
                {
                    Node["Facing"] = new TagNodeByte(1);
                    Node["OnGround"] = new TagNodeByte(1);
                    Node["TileX"] = new TagNodeInt(blockX + 1);
                    RotationList[0] = new TagNodeDouble(x - offSet);
                }
                else if (rotationDir == 2)
                {
                    POSList[0] = new TagNodeFloat(0);
                    Node["Facing"] = new TagNodeByte(0);
                    Node["OnGround"] = new TagNodeByte(2);
                    Node["TileZ"] = new TagNodeInt(blockZ + 1);
                    RotationList[2] = new TagNodeDouble(z - offSet);
                }
                else if (rotationDir == 3)
                {
                    Node["Facing"] = new TagNodeByte(3);
                    Node["OnGround"] = new TagNodeByte(3);
                    Node["TileX"] = new TagNodeInt(blockX - 1);
                    RotationList[0] = new TagNodeDouble(x + offSet);
                }
            }
        }

        /// <summary>
        /// Maps an item compound's id to a short. A string resolves as an item, then as a block; a
        /// short must be a known item or block. Unresolved or other-typed ids become short 0 and
        /// return false, and a compound with no id key returns false unchanged. Resolved ids 386
        /// and 387 also get sign text conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool PCAdjustEntityItem(TagNodeCompound node)
        {
            short id = -1;
            bool found = false;
            if (node.ContainsKey("id"))
            {
                if (node["id"] is TagNodeString)
                {
                    string name = (string)(node["id"] as TagNodeString);
                    if (lookups::ItemLookups.ItemsByName.ContainsKey(name))
                    {
                        id = (short)lookups::ItemLookups.ItemsByName[name].Id;
                    }
                    else if (BlockCatalog.GetBlocksByName().ContainsKey(name))
                    {
                        id = (short)BlockCatalog.GetBlocksByName()[name].Id;
                    }

                    if (id >= 0)
                    {
                        node.Remove("id");
                        node.Add("id", new TagNodeShort(id));
                        found = true;
                    }
                    else
                    {
                        SetNamedShort(node, 0);
                    }
                }
                else if (node["id"] is TagNodeShort)
                {
                    id = (short)(node["id"] as TagNodeShort);
                    if (!lookups::ItemLookups.ItemsById.ContainsKey(id) && !BlockCatalog.GetBlocksById().ContainsKey(id))
                    {
                        SetNamedShort(node, 0);
                    }
                    else
                    {
                        found = true;
                    }
                }
                else
                {
                    SetNamedShort(node, 0);
                }
            }

            if (found)
            {
                if (id == 386 || id == 387)
                {
                    PCConvertSignText(node);
                }
            }
            return found;
        }

        /// <summary>
        /// Remove then Add replaces the id whatever tag type it held before.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetNamedShort(TagNodeCompound node, short id = 0)
        {
            node.Remove("id");
            node.Add("id", new TagNodeShort(id));
        }

        /// <summary>
        /// Maps each item's string id to a short item or block id and keeps short ids that are
        /// known. Items with unknown or other-typed ids are removed, items with no id key are kept
        /// unchanged, and a null list is ignored. The walk runs backwards so removals skip nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PCAdjustItemList(TagNodeList list)
        {
            if (list is not null)
            {
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    TagNodeCompound item = list[i] as TagNodeCompound;
                    if (item.ContainsKey("id"))
                    {
                        if (item["id"] is TagNodeString)
                        {
                            string itemShortName = (string)(item["id"] as TagNodeString);
                            short id = -1;

                            if (lookups::ItemLookups.ItemsByName.ContainsKey(itemShortName))
                            {
                                id = (short)lookups::ItemLookups.ItemsByName[itemShortName].Id;
                            }
                            else if (BlockCatalog.GetBlocksByName().ContainsKey(itemShortName))
                            {
                                id = (short)BlockCatalog.GetBlocksByName()[itemShortName].Id;
                            }

                            if (id >= 0)
                            {
                                item.Remove("id");
                                item.Add("id", new TagNodeShort(id));
                            }
                            else
                            {
                                list.Remove(item);
                            }
                        }
                        else if (item["id"] is TagNodeShort)
                        {
                            short id = (short)(item["id"] as TagNodeShort);
                            if (!lookups::ItemLookups.ItemsById.ContainsKey(id) && !BlockCatalog.GetBlocksById().ContainsKey(id))
                            {
                                list.Remove(item);
                            }
                        }
                        else
                        {
                            list.Remove(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills every byte; used to preset skylight to 0xFF.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetByteArray(TagNodeByteArray array, byte b)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = b;
            }
        }

        /// <summary>
        /// Counts one chunk slot; UpdateProgress then publishes the new count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateProcessCount(string chunk)
        {
            processCount++;
            int pc = (int)((float)(processCount + 1) / (float)processTotal * 100);
            UpdateProgress(chunk, pc);
        }

        /// <summary>
        /// Publishes processCount as the bundle's Count when a parameters bundle is attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateProgress(string text, int percent = 0)
        {
            if (convertFromPCParameters is not null)
                convertFromPCParameters.Count = processCount;
        }

        /// <summary>
        /// Builds the TU17 binary form of a PC chunk. The block pass follows ConvertChunkData, but
        /// the arrays are laid out section by section in y, x, z order. Data and block light are
        /// read only for non-air blocks, and optional validation corrects data values. The arrays,
        /// the chunk position and an NBT compound of the entity lists go to TU17Builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] BuildTU17ChunkData(
            TagNodeCompound chunkData
            , int blocksPerSection
            , MCC::model.ConvertParameters convertParameters)
        {
            var nibbleSetters = new MCCutils.NibbleSetters();

            TagNodeCompound level = ((chunkData["Level"] as TagNodeCompound));
            int chunkX = (int)((TagNodeInt)level["xPos"]);
            int chunkZ = (int)((TagNodeInt)level["zPos"]);

            int chunkFullX = chunkX >= 0 ? chunkX * 16 : (chunkX + 1) * 16;
            int chunkFullZ = chunkZ >= 0 ? chunkZ * 16 : (chunkZ + 1) * 16;

            TagNodeList entityTagList = null;
            if (convertParameters.ConvertEntities)
            {
                entityTagList = PCExtractEntities(level, convertParameters);
            }
            else
            {
                entityTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty
            }

            TagNodeList tileEntityTagList = null;
            if (convertParameters.ConvertTileEntities)
            {
                tileEntityTagList = PCExtractTileEntities(level, convertParameters);
            }
            else
            {
                tileEntityTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty
            }

            TagNodeList TileTicksTagList = new TagNodeList(TagType.TAG_COMPOUND); //set to empty

            int blocksPerSectionHalf = blocksPerSection / 2;

            TagNodeByteArray blocks = new TagNodeByteArray(new byte[blocksPerSection]);
            TagNodeByteArray data = new TagNodeByteArray(new byte[blocksPerSectionHalf]);
            TagNodeByteArray blockLight = new TagNodeByteArray(new byte[blocksPerSectionHalf]);
            TagNodeByteArray skyLight = new TagNodeByteArray(new byte[blocksPerSectionHalf]);

            SetByteArray(skyLight, 0xFF); //setting this to 0xFF is the default for MC

            TagNodeList sections = level["Sections"] as TagNodeList;
            for (int loop = 0; loop < sections.Count; loop++)
            {
                TagNodeCompound section = (sections[loop] as TagNodeCompound);
                int sectionY = (int)((TagNodeByte)section["Y"]);
                // Each section fills 4096 consecutive entries: section 2 starts at 8192.
                var sectionHeightIndex = sectionY * 4096;

                TagNodeByteArray sectionBlocksArray = (TagNodeByteArray)section["Blocks"];
                TagNodeByteArray sectionDataArray = (TagNodeByteArray)section["Data"];
                TagNodeByteArray sectioBlockLightArray = (TagNodeByteArray)section["BlockLight"];
                TagNodeByteArray sectionSkyLightArray = (TagNodeByteArray)section["SkyLight"];

                for (int xLoop = 0; xLoop < 16; xLoop++)
                {
                    int layer = sectionY * 16;
                    for (int yLoop = 0; yLoop < 16; yLoop++)
                    {
                        var yLoopHeightIndex = yLoop * 256;
                        for (int zLoop = 0; zLoop < 16; zLoop++)
                        {
                            // Example: section 2, y 3, x 1, z 2 gives 8192 + 768 + 16 + 2 = 8978,
                            // while the source entry read below is 1 + 768 + 32 = 801.
                            var index = sectionHeightIndex + yLoopHeightIndex + xLoop * 16 + zLoop;

                            int currentBlock = (int)sectionBlocksArray[xLoop + yLoopHeightIndex + zLoop * 16];

                            int currentData = 0;
                            int currentBlockLight = 0;
                            int currentSkyLight = 0;
                            // Block id 0 keeps data and block light at 0; skylight is read for
                            // every block.
                            if (currentBlock != 0)
                            {
                                currentData = nibbleSetters.AnvilGet((byte[])sectionDataArray, xLoop, yLoop, zLoop);
                                currentBlockLight = nibbleSetters.AnvilGet((byte[])sectioBlockLightArray, xLoop, yLoop, zLoop);
                            }
                            currentSkyLight = nibbleSetters.AnvilGet((byte[])sectionSkyLightArray, xLoop, yLoop, zLoop);

                            if (!BlockCatalog.GetBlocksById().ContainsKey(currentBlock))
                            {
                                currentBlock = pcAirBlockInfo.ToBlock;
                                currentData = pcAirBlockInfo.ToData;
                            }
                            else if (convertParameters.ReplaceBlocks)
                            {
                                if (quickBlockLookup[currentBlock] || quickBlockLookup[256])
                                {
                                    for (int bloop = 0; bloop < convertParameters.BlockChanges.Count; bloop++)
                                    {
                                        if (convertParameters.BlockChanges[bloop].FromBlock == -1
                                        || currentBlock == convertParameters.BlockChanges[bloop].FromBlock)
                                        {
                                            if (convertParameters.BlockChanges[bloop].Layers.Contains(layer)
                                            || convertParameters.BlockChanges[bloop].Layers.Contains(-1))
                                            {
                                                if (convertParameters.BlockChanges[bloop].FromData.Contains(-1)
                                                || convertParameters.BlockChanges[bloop].FromData.Contains(currentData))
                                                {
                                                    int tmpBlock = currentBlock;
                                                    currentBlock = (byte)convertParameters.BlockChanges[bloop].ToBlock;
                                                    if (convertParameters.BlockChanges[bloop].ToData != -1)
                                                    {
                                                        currentData = convertParameters.BlockChanges[bloop].ToData;
                                                    }
                                                    if (convertParameters.BlockChanges[bloop].ToBlockLight != -1)
                                                    {
                                                        currentBlockLight = convertParameters.BlockChanges[bloop].ToBlockLight;
                                                    }
                                                    if (!RegionFile.IsEntityBlock(tmpBlock))
                                                    {
                                                        break; //if the block wasn't one we need to replace the TileEntity for, exit.
                                                    }
                                                    else //take the TileEntity at this position away as the block was replaced.
                                                    {
                                                        int realX = chunkFullX + (chunkX >= 0 ? xLoop : (16 - xLoop) * -1);
                                                        int realZ = chunkFullZ + (chunkZ >= 0 ? zLoop : (16 - zLoop) * -1);

                                                        RegionFile.TakeEntityAt(chunkData, realX, layer, realZ);
                                                    }
                                                    break; //exit for loop when block found
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // With DataValidation, a nonzero data value not listed for its block
                            // becomes the first listed value, and a block with no list gets 0.
                            // This runs after replacement, so it also checks ToData results.
                            if (convertParameters.DataValidation && currentData > 0)
                            {
                                if (lookups::BlockDataValues.BlockDataList.ContainsKey(currentBlock))
                                {
                                    if (!lookups::BlockDataValues.BlockDataList[currentBlock].Contains(currentData))
                                    {
                                        currentData = lookups::BlockDataValues.BlockDataList[currentBlock][0];
                                    }
                                }
                                else
                                {
                                    currentData = 0;
                                }
                            }

                            blocks[(int)index] = (byte)currentBlock;
                            // TU17Set takes the absolute y (layer), unlike RegionSet, which takes
                            // a y within one array half.
                            nibbleSetters.TU17Set((byte[])data, xLoop, layer, zLoop, currentData);
                            nibbleSetters.TU17Set((byte[])(skyLight), xLoop, layer, zLoop, currentSkyLight);
                            nibbleSetters.TU17Set((byte[])blockLight, xLoop, layer, zLoop, currentBlockLight);
                        }
                        layer = layer + 1;
                    }
                }
            }

            TagNodeByteArray heightMap = new TagNodeByteArray(new byte[256]);
            if (level.ContainsKey("HeightMap"))
            {
                TagNodeIntArray tnHeightMap = (TagNodeIntArray)level["HeightMap"];
                for (int zloop = 0; zloop < 256; zloop++)
                {
                    heightMap[zloop] = (byte)tnHeightMap[zloop];
                }
            }

            // Same transpose as in ConvertChunkData: x 1, z 2 reads entry 33 and writes entry 18.
            TagNodeByteArray biomes = new TagNodeByteArray(new byte[256]);
            if (level.ContainsKey("Biomes"))
            {
                TagNodeByteArray tnBiomes = (TagNodeByteArray)level["Biomes"];

                for (int xloop = 0; xloop < 16; xloop++)
                {
                    for (int zloop = 0; zloop < 16; zloop++)
                    {
                        biomes[xloop << 4 | zloop] = tnBiomes[zloop << 4 | xloop];
                    }
                }
            }

            ApplyBiomeChange(biomes, convertParameters);

            // Only the three entity lists go into NBT here; blocks, light, height map and biomes
            // travel in the TU17ChunkData fields.
            TagNodeCompound root = new TagNodeCompound();
            root.Add("Entities", entityTagList);
            root.Add("TileEntities", tileEntityTagList);
            root.Add("TileTicks", TileTicksTagList);

            var tu17chunk = new lookups::TU17ChunkData();
            tu17chunk.TU17Version = convertParameters.TU17Version;
            tu17chunk.Blocks = (byte[])blocks;
            tu17chunk.BlockData = (byte[])data;
            tu17chunk.BlockLight = (byte[])blockLight;
            tu17chunk.SkyLight = (byte[])skyLight;
            tu17chunk.HeightMap = (byte[])heightMap;
            tu17chunk.Biomes = (byte[])biomes;
            tu17chunk.X = chunkX;
            tu17chunk.Z = chunkZ;
            tu17chunk.NBTData = root;
            var tu17ChunkBuilder = new TU17Builder();
            var ret = tu17ChunkBuilder.BuildChunk(tu17chunk).ToArray();
            return ret;
        }
    }
}
