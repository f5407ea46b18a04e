/*
 * Converts one console-format region file into a PC region file. ConvertRegionFileToPC loads the
 * chunk index and walks the chunks in the order given by a scan-order table. It hands each chunk's
 * bytes to ConvertChunk, which unpacks them and tells NBT from TU17 layout by the first byte. The
 * chunk is then rebuilt as Anvil sections with optional block, biome, entity and tile-entity
 * conversion, and zlib-compressed behind a length and type prefix. Converted chunks are written in
 * 4096-byte sectors after a reserved header, and the index table is written last with the new
 * offsets. Per-instance fields carry state through this path: the block lookup, world time and
 * weather are refreshed for each region, and the thread parameters collect running counts.
 */
namespace MCCToolChest.MCSBCode
{
    using MCCToolChest.model;
    using MCCToolChest.utils;
    using StringLookup;
    using Substrate;
    using Substrate.Core;
    using Substrate.Nbt;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Holds state shared by the conversion methods. The entity and tile-entity lookups are built
    /// once per instance and reused for every region. quickBlocksLookup, worldTime and weatherValue
    /// are overwritten at the start of each ConvertRegionFileToPC call, so two regions converted at
    /// the same time on one instance would overwrite each other's values.
    /// </summary>
    public class ConvertToPC
    {
        /// <summary>
        /// Set only by the object overload. While it is null, ConvertRegionFileToPC skips every
        /// counter update.
        /// </summary>
        private MCCToolChest.model.ConvertToPCParameters threadParameters;
        /// <summary>
        /// Indexed by block id; index 0x100 is also read as a catch-all entry. A true entry lets a
        /// block enter the block-change loop, so the array needs at least 257 elements.
        /// </summary>
        private bool[] quickBlocksLookup;
        private Dictionary<int, List<int>> chunkGroups;
        private MCCToolChest.model.EntityLookup entityLookup;
        private MCCToolChest.model.TileEntityLookup tileEntityLookup;
        /// <summary>
        /// worldTime and weatherValue are read from Working at the start of each region conversion.
        /// </summary>
        private int worldTime;
        private int weatherValue;

        /// <summary>
        /// Creates the lookups once so every chunk converted by this instance uses the same entity
        /// and tile-entity tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConvertToPC()
        {
            this.chunkGroups = new Dictionary<int, List<int>>();
            this.entityLookup = new MCCToolChest.model.EntityLookup();
            this.tileEntityLookup = new MCCToolChest.model.TileEntityLookup();
        }

        /// <summary>
        /// Thread entry point taking an untyped context. A context that is not a
        /// ConvertToPCParameters does nothing at all, so its DoneEvent is never set and Done stays
        /// as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertRegionFileToPC(object threadContext)
        {
            MCCToolChest.model.ConvertToPCParameters parameters = threadContext as MCCToolChest.model.ConvertToPCParameters;
            if (parameters != null)
            {
                // Kept in the field so the typed overload can raise Count and the processed,
                // invalid and missing chunk counters as it works.
                this.threadParameters = parameters;
                this.ConvertRegionFileToPC(parameters.Region, parameters.RegionFolder, parameters.RegionName, parameters.WorkingFolder, parameters.ConvertParameters);
                // Runs only after the typed overload has returned, so the destination file,
                // including its index table, is already written and closed.
                parameters.DoneEvent.Set();
                parameters.Done = true;
            }
        }

        /// <summary>
        /// Reads the source region from the working folder and writes the PC region to the
        /// destination path. Each chunk from the scan order is converted and appended at a sector
        /// boundary, and its new offset and sector length are stored back into its index entry. The
        /// updated entries are then written as the index table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConvertRegionFileToPC(MCCToolChest.model.IndexEntry region, string regionFolder, string regionName, string workingFolderPath, MCCToolChest.model.ConvertParameters convertParameters)
        {
            List<MCCToolChest.model.ChunkIndexEntry> pCIndexEntries = null;
            // Source path inside the working folder. The destination directory and file name are
            // built from the PC world folder, the region folder and the region name, joined with
            // string-table pieces.
            string path = workingFolderPath + MCCToolChest.model.Working.GetWorkFolder() + region.FilePath;
            // Keeps regionFolder as it is when its lower-case form equals one table string;
            // otherwise another table string is appended to it.
            string str3 = (regionFolder.ToLower() == StringTable.GetString(0x25FE)) ? regionFolder : (regionFolder + StringTable.GetString(0x9B62));
            string pCWorldFolder = convertParameters.PCWorldFolder;
            string directoryName = pCWorldFolder + str3 + StringTable.GetString(0x8D2);
            string destFileName = directoryName + regionName + StringTable.GetString(0x74AA);
            // May give null or an empty list. Either one leads to the else branch, which writes an
            // empty region file.
            pCIndexEntries = RegionFiles.RegionFile.LoadChunkIndex(path);
            // Must be loaded before any chunk is converted, because ConvertTU17Chunk and
            // ConvertNbtChunk both index this array for every block.
            this.quickBlocksLookup = MCCToolChest.utils.Utils.GetQuickBlocksLookup(convertParameters);
            this.worldTime = MCCToolChest.model.Working.GetWorldTime();
            this.weatherValue = MCCToolChest.model.Working.GetWeatherValue();
            MCCToolChest.utils.FileUtils.EnsureFolderExists(directoryName);
            if ((pCIndexEntries != null) && (pCIndexEntries.Count > 0))
            {
                // After sorting by ChunkIndex, a list position can be used as a chunk index. The
                // scan-order values below rely on this, so each position must match its chunk
                // index.
                pCIndexEntries = pCIndexEntries.OrderBy<MCCToolChest.model.ChunkIndexEntry, int>(indexEntry => indexEntry.ChunkIndex).ToList<MCCToolChest.model.ChunkIndexEntry>();
                using (BinaryWriter writer = new BinaryWriter(File.Open(destFileName, FileMode.Create)))
                {
                    // Space for the header is reserved first so chunk data starts after it. The
                    // real table can only be written once every NewChunkOffset and NewChunkLength
                    // is known.
                    RegionFiles.RegionFile.WriteEmptyHeader(writer);
                    // Scan-order list for this folder and region. The dictionary indexers throw if
                    // either key is absent, and that exception is not caught in this method.
                    List<int> list3 = ScanOrder.Tables.ScanOrderTables.GetGroupsA()[regionFolder][regionName];
                    using (BinaryReader reader = new BinaryReader(File.Open(path, FileMode.Open)))
                    {
                        for (int i = 0; i < list3.Count; i++)
                        {
                            // Only positions listed in the scan order are visited. Any other entry
                            // keeps the offset fields it had after loading when the table is
                            // written.
                            MCCToolChest.model.ChunkIndexEntry entry = pCIndexEntries[list3[i]];
                            if (this.threadParameters != null)
                            {
                                this.threadParameters.Count++;
                            }
                            // An OldChunkOffset of zero means no chunk is stored at this position.
                            // The chunk is counted as missing and its entry is left unchanged.
                            if (entry.OldChunkOffset > 0)
                            {
                                byte[] c = null;
                                c = RegionFiles.RegionFile.ReadChunkByGameType(entry, reader);
                                c = this.ConvertChunk(c, convertParameters);
                                if ((c != null) && (c.Length > 0))
                                {
                                    // Padding needed to reach a whole 4096-byte sector. Example:
                                    // 5000 bytes gives 5000 % 4096 = 904, so the padding is 4096 −
                                    // 904 = 3192 bytes, the total is 8192, and NewChunkLength
                                    // becomes 2.
                                    long num2 = (c.Length % 0x1000) != 0L ? ((long) (0x1000 - (c.Length % 0x1000))) : ((long) 0);
                                    // Offset in sectors from the current stream position. Every
                                    // chunk is padded to whole sectors, so the position after each
                                    // chunk stays sector-aligned as long as the reserved header
                                    // is.
                                    entry.NewChunkOffset = (uint) (writer.BaseStream.Position / ((long) 0x1000));
                                    // The byte cast keeps only the low 8 bits of the sector count.
                                    entry.NewChunkLength = (byte) ((((long) c.Length) + num2) / ((long) 0x1000));
                                    writer.Write(c, 0, c.Length);
                                    // Writes the zero padding one byte at a time so the next chunk
                                    // starts on a sector boundary.
                                    for (int j = 0; j < num2; j++)
                                    {
                                        writer.Write((byte) 0);
                                    }
                                    if (this.threadParameters != null)
                                    {
                                        this.threadParameters.ProcessedChunkCount++;
                                    }
                                }
                                else if (this.threadParameters != null)
                                {
                                    // A null or empty result from ConvertChunk counts as invalid.
                                    // The entry's new offset fields are not set for it.
                                    this.threadParameters.InvalidChunkCount++;
                                }
                            }
                            else if (this.threadParameters != null)
                            {
                                this.threadParameters.MissingChunkCount++;
                            }
                        }
                    }
                    // Written after all chunks so the table holds the final sector offsets and
                    // lengths.
                    RegionFiles.RegionFile.WriteChunkIndexTable(writer, pCIndexEntries);
                }
            }
            else
            {
                if (this.threadParameters != null)
                {
                    // With no index entries, every chunk in this region's scan-order list is
                    // counted as missing.
                    this.threadParameters.MissingChunkCount += ScanOrder.Tables.ScanOrderTables.GetGroupsA()[regionFolder][regionName].Count;
                }
                // The destination still gets a file, so the PC world has a region file for every
                // converted console region.
                RegionFiles.RegionFile.CreateEmptyRegionFile(destFileName);
            }
        }

        /// <summary>
        /// Turns one stored console chunk into the bytes of a PC region-file chunk record, or null.
        /// It unpacks the RLE data and converts it through the NBT or TU17 path. The result is
        /// zlib-compressed and framed with a 4-byte big-endian length followed by a
        /// compression-type byte.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal byte[] ConvertChunk(byte[] chunkBytes, MCCToolChest.model.ConvertParameters convertParameters)
        {
            byte[] array = null;
            try
            {
                // The unpacked stream is read twice: once to peek at the first byte, then by the
                // parser.
                MemoryStream input = RegionFiles.RegionFile.UnpackRleStream(chunkBytes);
                input.Seek(0L, SeekOrigin.Begin);
                // Only the first byte is peeked; the seek back to 0 lets NbtTree or TU17Parser
                // read from the start.
                int num = input.ReadByte();
                input.Seek(0L, SeekOrigin.Begin);
                // 10 is the NBT compound tag id. A stream starting with a compound is parsed as
                // NBT, and anything else goes to the TU17 parser.
                if (num == 10)
                {
                    NbtTree tree = new NbtTree(input);
                    array = this.ConvertNbtChunk(tree.Root, convertParameters);
                }
                else
                {
                    TU17Parser parser = new TU17Parser();
                    parser.ParseChunk(input);
                    array = this.ConvertTU17Chunk(parser.Tu17Chunk, convertParameters);
                }
                // ConvertNbtChunk returns null when the expected root key is missing. That null
                // skips the framing and reaches the caller as an invalid chunk.
                if (array != null)
                {
                    array = RegionFiles.RegionFile.CompressZlibBytes(array);
                    // The length counts the compressed data plus the type byte. Example: 300
                    // compressed bytes give 301, written big-endian as 00 00 01 2D; the bytes are
                    // reversed on little-endian machines to get that order.
                    byte[] bytes = BitConverter.GetBytes(array.Length + 1);
                    if (BitConverter.IsLittleEndian)
                    {
                        Array.Reverse(bytes);
                    }
                    input = new MemoryStream();
                    input.Write(bytes, 0, bytes.Length);
                    // Type byte 2 marks zlib compression in the region chunk format.
                    input.WriteByte(2);
                    input.Write(array, 0, array.Length);
                    array = input.ToArray();
                }
            }
            catch (Exception)
            {
            }
            // Exceptions from parsing or conversion are swallowed. A failure before conversion
            // returns leaves array null, which ConvertRegionFileToPC counts as an invalid chunk.
            return array;
        }

        /// <summary>
        /// Rebuilds a TU17 chunk as an NBT tree. It copies 16×16×16 sections with block ids, data,
        /// sky light and block light, applying block changes on the way. It then adds the height
        /// map, biomes, entities and tile entities, and serializes the tree without compression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ConvertTU17Chunk(MCCToolChest.model.TU17ChunkData chunk, MCCToolChest.model.ConvertParameters convertParameters)
        {
            MCCToolChest.utils.NibbleSetters setters = new MCCToolChest.utils.NibbleSetters();
            TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
            int num = chunk.X;
            int num2 = chunk.Z;
            // First world coordinate of the chunk. For negative chunks the base is (X + 1) × 16,
            // and the per-block offset below counts back from it. Example: X = −1 gives a base of
            // 0.
            int num3 = ((num >= 0) ? num : (num + 1)) * 0x10;
            int num4 = ((num2 >= 0) ? num2 : (num2 + 1)) * 0x10;
            byte[] blocks = chunk.Blocks;
            byte[] blockData = chunk.BlockData;
            byte[] blockLight = chunk.BlockLight;
            byte[] skyLight = chunk.SkyLight;
            // A 65536-byte block array holds 16 sections; any other length is treated as 8
            // sections of 4096 blocks each.
            int num5 = (blocks.Length == 0x10000) ? 0x10 : 8;
            for (int i = 0; i < num5; i++)
            {
                // num9 is the section's start in the block array. num10 is the absolute layer,
                // starting at i × 16 and raised after each j, so it equals i × 16 + j.
                int num9 = i * 0x1000;
                bool flag = false;
                bool flag2 = false;
                bool flag3 = false;
                int num10 = i * 0x10;
                AnvilSection section = new AnvilSection((sbyte) i);
                for (int j = 0; j < 0x10; j++)
                {
                    int num12 = j * 0x100;
                    for (int k = 0; k < 0x10; k++)
                    {
                        for (int m = 0; m < 0x10; m++)
                        {
                            // Source order is section, then j (layer), then k, then m, so the
                            // index is i×4096 + j×256 + k×16 + m.
                            byte num15 = blocks[((num9 + num12) + (k * 0x10)) + m];
                            // Nibble index across the whole chunk: layer × 256 + k × 16 + m.
                            // Example: layer 17, k 2, m 3 gives 4352 + 32 + 3 = 4387.
                            int index = (k * 0x10) | ((num10 * 0x100) | m);
                            int num17 = setters.TU17GetFast(blockData, index);
                            int num18 = setters.TU17GetFast(blockLight, index);
                            int num19 = setters.TU17GetFast(skyLight, index);
                            // The quick lookup avoids scanning the change list for blocks no rule
                            // can match. The 0x100 entry opens the loop for every block.
                            if (convertParameters.ReplaceBlocks && (this.quickBlocksLookup[num15] || this.quickBlocksLookup[0x100]))
                            {
                                for (int n = 0; n < convertParameters.BlockChanges.Count; n++)
                                {
                                    // A rule matches when its FromBlock is −1 or equals the block,
                                    // its Layers contain this layer or −1, and its FromData
                                    // contain −1 or the current data value.
                                    if (((convertParameters.BlockChanges[n].FromBlock == -1) || (num15 == convertParameters.BlockChanges[n].FromBlock)) && ((convertParameters.BlockChanges[n].Layers.Contains(num10) || convertParameters.BlockChanges[n].Layers.Contains(-1)) && (convertParameters.BlockChanges[n].FromData.Contains(-1) || convertParameters.BlockChanges[n].FromData.Contains(num17))))
                                    {
                                        int fromBlock = num15;
                                        num15 = (byte) convertParameters.BlockChanges[n].ToBlock;
                                        if (convertParameters.BlockChanges[n].ToData != -1)
                                        {
                                            num17 = convertParameters.BlockChanges[n].ToData;
                                        }
                                        if (convertParameters.BlockChanges[n].ToBlockLight != -1)
                                        {
                                            num18 = convertParameters.BlockChanges[n].ToBlockLight;
                                        }
                                        // Checks the block id from before the change, so a
                                        // replaced entity block still passes its world coordinates
                                        // to TakeEntityAt.
                                        if (RegionFiles.RegionFile.IsEntityBlock(fromBlock))
                                        {
                                            // World coordinates for the call. Example: X = −1, k =
                                            // 0 gives 0 + (16 − 0) × −1 = −16, and k = 15 gives
                                            // −1, so chunk −1 covers −16 to −1.
                                            int num21 = num3 + ((num >= 0) ? k : ((0x10 - k) * -1));
                                            int num22 = num4 + ((num2 >= 0) ? m : ((0x10 - m) * -1));
                                            RegionFiles.RegionFile.TakeEntityAt(chunk.NBTData, num21, num10, num22);
                                        }
                                        // The first matching rule wins, and later rules are not
                                        // tried against the replaced block.
                                        break;
                                    }
                                }
                            }
                            // The three flags record whether the section holds any non-air block,
                            // any sky light other than 255, or any block light.
                            if (num15 != 0)
                            {
                                flag = true;
                            }
                            if (num19 != 0xff)
                            {
                                flag2 = true;
                            }
                            if (num18 != 0)
                            {
                                flag3 = true;
                            }
                            ((ByteArray) section.Blocks)[num12 | (m << 4) | k] = num15;
                            // The output block index is j×256 + m×16 + k, matching the (k, j, m)
                            // coordinates given to AnvilSet for the nibble arrays.
                            setters.AnvilSet(((NibbleArray) section.Data).Data, k, j, m, num17);
                            setters.AnvilSet(((NibbleArray) section.SkyLight).Data, k, j, m, num19);
                            setters.AnvilSet(((NibbleArray) section.BlockLight).Data, k, j, m, num18);
                        }
                    }
                    num10++;
                }
                // A section with only air, full sky light and no block light is left out of the
                // section list.
                if (flag || (flag2 || flag3))
                {
                    list.Add(section.BuildTree());
                }
            }
            // Without a source height map, all 256 values stay zero.
            TagNodeIntArray array = new TagNodeIntArray(new int[0x100]);
            if (chunk.HeightMap != null)
            {
                for (int n = 0; n < 0x100; n++)
                {
                    array[n] = chunk.HeightMap[n];
                }
            }
            TagNodeByteArray array2 = new TagNodeByteArray(new byte[0x100]);
            // Biomes are transposed: source index n×16 + num30 goes to num30×16 + n. Example:
            // source 1 (n 0, num30 1) lands at 16.
            if (chunk.Biomes != null)
            {
                for (int n = 0; n < 0x10; n++)
                {
                    for (int num30 = 0; num30 < 0x10; num30++)
                    {
                        array2[(num30 * 0x10) | n] = chunk.Biomes[(n * 0x10) + num30];
                    }
                }
            }
            // A FromBiome of 1000 matches every biome. For each column the first matching rule is
            // applied and the rest are skipped.
            if (convertParameters.ReplaceBiomes)
            {
                for (int n = 0; n < array2.Length; n++)
                {
                    for (int num31 = 0; num31 < convertParameters.BiomeChanges.Count; num31++)
                    {
                        if ((convertParameters.BiomeChanges[num31].FromBiome == 0x3e8) || (array2[n] == convertParameters.BiomeChanges[num31].FromBiome))
                        {
                            array2[n] = (byte) convertParameters.BiomeChanges[num31].ToBiome;
                            break;
                        }
                    }
                }
            }
            TagNodeList list2 = null;
            if (convertParameters.ConvertEntities)
            {
                try
                {
                    // A missing key gives an empty list. A present value that is not a list gives
                    // null, which makes ConvertEntities throw, and the catch then leaves an empty
                    // list.
                    list2 = chunk.NBTData.ContainsKey(StringTable.GetString(0x24E4)) ? (chunk.NBTData[StringTable.GetString(0x24E4)] as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
                    list2 = this.ConvertEntities(list2);
                }
                catch (Exception)
                {
                    // A failure here only empties the entity list; the rest of the chunk is still
                    // converted.
                    list2 = new TagNodeList(TagType.TAG_COMPOUND);
                }
            }
            else
            {
                list2 = new TagNodeList(TagType.TAG_COMPOUND);
            }
            TagNodeList list3 = null;
            if (convertParameters.ConvertTileEntities)
            {
                // Exceptions from ConvertTileEntities are not caught here, so they end the whole
                // chunk in ConvertChunk's catch.
                list3 = this.ConvertTileEntities(chunk.NBTData);
            }
            else
            {
                list3 = new TagNodeList(TagType.TAG_COMPOUND);
            }
            // Always written as an empty list.
            TagNodeList list4 = new TagNodeList(TagType.TAG_COMPOUND);
            // The chunk compound takes sections, height map, biomes, entities, tile entities and
            // the empty list, plus a long 0, the chunk X and Z, and two byte flags set to 1.
            TagNodeCompound tag = new TagNodeCompound();
            tag.Add(StringTable.GetString(0x9BB2), list);
            tag.Add(StringTable.GetString(0x9B18), array);
            tag.Add(StringTable.GetString(0x445E), array2);
            tag.Add(StringTable.GetString(0x24E4), list2.Copy());
            tag.Add(StringTable.GetString(0x9C56), list3);
            tag.Add(StringTable.GetString(0x9C72), list4);
            tag.Add(StringTable.GetString(0x9BF2), new TagNodeLong(0L));
            tag.Add(StringTable.GetString(0x9B2E), new TagNodeInt(num));
            tag.Add(StringTable.GetString(0x9B3A), new TagNodeInt(num2));
            tag.Add(StringTable.GetString(0xA066), new TagNodeByte((byte) 1));
            tag.Add(StringTable.GetString(0xA08A), new TagNodeByte((byte) 1));
            // The root holds the chunk compound under one key and the int 0xa9 under another.
            NbtTree tree = new NbtTree();
            tree.Root.Add(StringTable.GetString(0x9B0A), tag);
            tree.Root.Add(StringTable.GetString(0xA0AA), new TagNodeInt(0xa9));
            // The bytes are returned uncompressed; ConvertChunk does the zlib compression and
            // framing.
            using (MemoryStream stream2 = new MemoryStream())
            {
                tree.WriteTo(stream2);
                return stream2.ToArray();
            }
        }

        /// <summary>
        /// Same output as ConvertTU17Chunk, but it reads an NBT chunk whose block arrays use a
        /// column-major layout. It returns null when the root lacks the expected compound key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] ConvertNbtChunk(TagNodeCompound tag, MCCToolChest.model.ConvertParameters convertParameters)
        {
            if (tag.ContainsKey(StringTable.GetString(0x9B0A)))
            {
                MCCToolChest.utils.NibbleSetters setters = new MCCToolChest.utils.NibbleSetters();
                TagNodeList list = new TagNodeList(TagType.TAG_COMPOUND);
                TagNodeCompound compound = tag[StringTable.GetString(0x9B0A)] as TagNodeCompound;
                // These casts throw if X or Z is missing or of another type, and ConvertChunk's
                // catch turns that into a null chunk.
                int num = (int) (TagNodeInt) compound[StringTable.GetString(0x9B2E)];
                int num2 = (int) (TagNodeInt) compound[StringTable.GetString(0x9B3A)];
                int num3 = ((num >= 0) ? num : (num + 1)) * 0x10;
                int num4 = ((num2 >= 0) ? num2 : (num2 + 1)) * 0x10;
                TagNodeByteArray array = compound[StringTable.GetString(0x44B0)] as TagNodeByteArray;
                TagNodeByteArray array2 = compound[StringTable.GetString(0x20EC)] as TagNodeByteArray;
                TagNodeByteArray array3 = compound[StringTable.GetString(0x9BC6)] as TagNodeByteArray;
                TagNodeByteArray array4 = compound[StringTable.GetString(0x9BDE)] as TagNodeByteArray;
                // A 65536-byte block array gives 16 sections; otherwise 8 are built.
                int num5 = (array.Length == 0x10000) ? 0x10 : 8;
                for (int i = 0; i < num5; i++)
                {
                    // The source array is split into two halves along y. Sections 8 to 15 read
                    // from offset 32768, and num9 is the section's place within its half.
                    int num7 = (i < 8) ? 0 : 0x8000;
                    // Nibble arrays are half the size of the block array, so their half offset is
                    // 16384.
                    int num8 = num7 / 2;
                    int num9 = (i < 8) ? i : (i - 8);
                    AnvilSection section = new AnvilSection((sbyte) i);
                    bool flag = false;
                    bool flag2 = false;
                    bool flag3 = false;
                    for (int j = 0; j < 0x10; j++)
                    {
                        // num12 is the absolute layer, reset to i × 16 for each j and raised after
                        // each k.
                        int num12 = i * 0x10;
                        for (int k = 0; k < 0x10; k++)
                        {
                            for (int m = 0; m < 0x10; m++)
                            {
                                // Source index x×2048 + z×128 + y within the half, with j as x, m
                                // as z and k + num9×16 as y. Example: i 9, j 2, m 3, k 4 gives
                                // 4096 + 384 + 20 + 32768 = 37268.
                                int index = (((j << 11) | (m << 7)) | ((k + (num9 << 4)) + num7));
                                byte num15 = array.Data[index];
                                // Here array2 supplies data, array3 block light and array4 sky
                                // light, as shown by where num16, num17 and num18 are stored
                                // below.
                                int num16 = setters.RegionGet((byte[]) array2, j, k + (num9 << 4), m, num8);
                                int num17 = setters.RegionGet((byte[]) array3, j, k + (num9 << 4), m, num8);
                                int num18 = setters.RegionGet((byte[]) array4, j, k + (num9 << 4), m, num8);
                                // Same rule matching as the TU17 path, with num12 as the layer.
                                if (convertParameters.ReplaceBlocks && (this.quickBlocksLookup[num15] || this.quickBlocksLookup[0x100]))
                                {
                                    for (int n = 0; n < convertParameters.BlockChanges.Count; n++)
                                    {
                                        if (((convertParameters.BlockChanges[n].FromBlock == -1) || (num15 == convertParameters.BlockChanges[n].FromBlock)) && ((convertParameters.BlockChanges[n].Layers.Contains(num12) || convertParameters.BlockChanges[n].Layers.Contains(-1)) && (convertParameters.BlockChanges[n].FromData.Contains(-1) || convertParameters.BlockChanges[n].FromData.Contains(num16))))
                                        {
                                            int fromBlock = num15;
                                            num15 = (byte) convertParameters.BlockChanges[n].ToBlock;
                                            if (convertParameters.BlockChanges[n].ToData != -1)
                                            {
                                                num16 = convertParameters.BlockChanges[n].ToData;
                                            }
                                            if (convertParameters.BlockChanges[n].ToBlockLight != -1)
                                            {
                                                num17 = convertParameters.BlockChanges[n].ToBlockLight;
                                            }
                                            if (RegionFiles.RegionFile.IsEntityBlock(fromBlock))
                                            {
                                                // In this layout j is x and m is z. The
                                                // negative-chunk offset works as in
                                                // ConvertTU17Chunk, and the root tag is handed to
                                                // TakeEntityAt.
                                                int num20 = num3 + ((num >= 0) ? j : ((0x10 - j) * -1));
                                                int num21 = num4 + ((num2 >= 0) ? m : ((0x10 - m) * -1));
                                                RegionFiles.RegionFile.TakeEntityAt(tag, num20, num12, num21);
                                            }
                                            break;
                                        }
                                    }
                                }
                                if (num15 != 0)
                                {
                                    flag = true;
                                }
                                if (num18 != 0xff)
                                {
                                    flag2 = true;
                                }
                                if (num17 != 0)
                                {
                                    flag3 = true;
                                }
                                ((ByteArray) section.Blocks)[(k << 8) | (m << 4) | j] = num15;
                                // The output block index is k×256 + m×16 + j, matching the (j, k,
                                // m) coordinates given to AnvilSet.
                                setters.AnvilSet(((NibbleArray) section.Data).Data, j, k, m, num16);
                                setters.AnvilSet(((NibbleArray) section.SkyLight).Data, j, k, m, num18);
                                setters.AnvilSet(((NibbleArray) section.BlockLight).Data, j, k, m, num17);
                            }
                            num12++;
                        }
                    }
                    if (flag || (flag2 || flag3))
                    {
                        list.Add(section.BuildTree());
                    }
                }
                TagNodeIntArray array5 = new TagNodeIntArray(new int[0x100]);
                // Source height-map bytes are widened into the 256-int array.
                if (compound.ContainsKey(StringTable.GetString(0x9B18)))
                {
                    TagNodeByteArray array6 = compound[StringTable.GetString(0x9B18)] as TagNodeByteArray;
                    for (int i = 0; i < 0x100; i++)
                    {
                        array5[i] = array6[i];
                    }
                }
                TagNodeByteArray array7 = new TagNodeByteArray(new byte[0x100]);
                // Biomes are copied to the same index here, with no transposition.
                if (compound.ContainsKey(StringTable.GetString(0x445E)))
                {
                    TagNodeByteArray array8 = compound[StringTable.GetString(0x445E)] as TagNodeByteArray;
                    for (int i = 0; i < 0x10; i++)
                    {
                        for (int num23 = 0; num23 < 0x10; num23++)
                        {
                            array7[(num23 * 0x10) | i] = array8[(num23 * 0x10) | i];
                        }
                    }
                }
                // A FromBiome of 1000 matches every biome, and the first matching rule wins.
                if (convertParameters.ReplaceBiomes)
                {
                    for (int i = 0; i < array7.Length; i++)
                    {
                        for (int num24 = 0; num24 < convertParameters.BiomeChanges.Count; num24++)
                        {
                            if ((convertParameters.BiomeChanges[num24].FromBiome == 0x3e8) || (array7[i] == convertParameters.BiomeChanges[num24].FromBiome))
                            {
                                array7[i] = (byte) convertParameters.BiomeChanges[num24].ToBiome;
                                break;
                            }
                        }
                    }
                }
                TagNodeList list2 = null;
                if (convertParameters.ConvertEntities)
                {
                    try
                    {
                        // A missing list gives an empty one. Any exception in ConvertEntities
                        // falls to the catch and yields an empty list.
                        list2 = compound.ContainsKey(StringTable.GetString(0x24E4)) ? (compound[StringTable.GetString(0x24E4)] as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
                        list2 = this.ConvertEntities(list2);
                    }
                    catch (Exception)
                    {
                        list2 = new TagNodeList(TagType.TAG_COMPOUND);
                    }
                }
                else
                {
                    list2 = new TagNodeList(TagType.TAG_COMPOUND);
                }
                TagNodeList list3 = null;
                if (convertParameters.ConvertTileEntities)
                {
                    // ConvertTileEntities copies the source list, so the parsed tree is not
                    // changed by the conversion.
                    list3 = this.ConvertTileEntities(compound);
                }
                else
                {
                    list3 = new TagNodeList(TagType.TAG_COMPOUND);
                }
                TagNodeList list4 = new TagNodeList(TagType.TAG_COMPOUND);
                TagNodeCompound compound2 = new TagNodeCompound();
                compound2.Add(StringTable.GetString(0x9BB2), list);
                compound2.Add(StringTable.GetString(0x9B18), array5);
                compound2.Add(StringTable.GetString(0x445E), array7);
                compound2.Add(StringTable.GetString(0x24E4), list2.Copy());
                compound2.Add(StringTable.GetString(0x9C56), list3);
                compound2.Add(StringTable.GetString(0x9C72), list4);
                compound2.Add(StringTable.GetString(0x9BF2), new TagNodeLong(0L));
                // X and Z reuse the source tag nodes instead of new ones.
                compound2.Add(StringTable.GetString(0x9B2E), compound[StringTable.GetString(0x9B2E)]);
                compound2.Add(StringTable.GetString(0x9B3A), compound[StringTable.GetString(0x9B3A)]);
                compound2.Add(StringTable.GetString(0xA066), new TagNodeByte((byte) 1));
                compound2.Add(StringTable.GetString(0xA08A), new TagNodeByte((byte) 1));
                NbtTree tree = new NbtTree();
                tree.Root.Add(StringTable.GetString(0x9B0A), compound2);
                tree.Root.Add(StringTable.GetString(0xA0AA), new TagNodeInt(0xa9));
                using (MemoryStream stream2 = new MemoryStream())
                {
                    tree.WriteTo(stream2);
                    return stream2.ToArray();
                }
            }
            // Reached when the root has no chunk compound; ConvertChunk passes the null on.
            return null;
        }

        /// <summary>
        /// Returns a converted copy of the compound's tile-entity list, or an empty list if the key
        /// is absent. Known ids are renamed, one tile-entity kind gets sign-line formatting and
        /// loses five keys, and another gets its entity-id fields rebuilt. Any entry holding an
        /// item list has its item ids converted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeList ConvertTileEntities(TagNodeCompound tag)
        {
            TagNodeList list = tag.ContainsKey(StringTable.GetString(0x9C56)) ? (tag[StringTable.GetString(0x9C56)].Copy() as TagNodeList) : new TagNodeList(TagType.TAG_COMPOUND);
            // Walks backwards over the copy; entries are changed in place and none are removed.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                // An entry that is not a compound makes tag2 null, and the ContainsKey call then
                // throws, ending the chunk's conversion in ConvertChunk.
                TagNodeCompound tag2 = list[i] as TagNodeCompound;
                if (tag2.ContainsKey(StringTable.GetString(0x2472)) && (tag2[StringTable.GetString(0x2472)] is TagNodeString))
                {
                    string str = (TagNodeString) tag2[StringTable.GetString(0x2472)];
                    if (this.tileEntityLookup.ConsoleEntities.ContainsKey(str))
                    {
                        tag2[StringTable.GetString(0x2472)] = (TagNodeString) this.tileEntityLookup.ConsoleEntities[str].PCOldName;
                    }
                    // Compares str, the id read before renaming, so these checks still match after
                    // tag2's id has been replaced.
                    if (str == StringTable.GetString(0x9DD2))
                    {
                        this.ConvertSignText(tag2);
                        // These five keys are dropped only for this kind, after its four text
                        // lines are formatted.
                        tag2.Remove(StringTable.GetString(0xA0C4));
                        tag2.Remove(StringTable.GetString(0xA0D8));
                        tag2.Remove(StringTable.GetString(0xA0F8));
                        tag2.Remove(StringTable.GetString(0xA114));
                        tag2.Remove(StringTable.GetString(0xA120));
                    }
                    if (str == StringTable.GetString(0x9C94))
                    {
                        // Default id used when neither of the nested sources below gives a known
                        // entity.
                        string str2 = StringTable.GetString(0xA134);
                        // A known console id under this key sets str2. The key is removed whether
                        // or not the id is known.
                        if (tag2.ContainsKey(StringTable.GetString(0x9CAC)))
                        {
                            if (this.entityLookup.ConsoleEntities.ContainsKey((string) (TagNodeString) tag2[StringTable.GetString(0x9CAC)]))
                            {
                                str2 = (TagNodeString) this.entityLookup.ConsoleEntities[(string) (TagNodeString) tag2[StringTable.GetString(0x9CAC)]].PCOldName;
                            }
                            tag2.Remove(StringTable.GetString(0x9CAC));
                        }
                        // The nested compound's own known id overrides the value taken from the
                        // earlier key, and the result is written back as its id.
                        if (tag2.ContainsKey(StringTable.GetString(0x9CC0)))
                        {
                            if ((tag2[StringTable.GetString(0x9CC0)] as TagNodeCompound).ContainsKey(StringTable.GetString(0x2472)) && this.entityLookup.ConsoleEntities.ContainsKey((string) (TagNodeString) (tag2[StringTable.GetString(0x9CC0)] as TagNodeCompound)[StringTable.GetString(0x2472)]))
                            {
                                str2 = (TagNodeString) this.entityLookup.ConsoleEntities[(string) (TagNodeString) (tag2[StringTable.GetString(0x9CC0)] as TagNodeCompound)[StringTable.GetString(0x2472)]].PCOldName;
                            }
                            (tag2[StringTable.GetString(0x9CC0)] as TagNodeCompound)[StringTable.GetString(0x2472)] = new TagNodeString(str2);
                        }
                        else
                        {
                            // When the nested compound is missing, one is created holding only the
                            // chosen id.
                            TagNodeCompound node = new TagNodeCompound();
                            node[StringTable.GetString(0x2472)] = new TagNodeString(str2);
                            tag2[StringTable.GetString(0x9CC0)] = node;
                        }
                        // Each listed entry with a nested compound has its id mapped; ids missing
                        // from the lookup are left as they are.
                        if (tag2.ContainsKey(StringTable.GetString(0x9CD6)))
                        {
                            TagNodeList list2 = tag2[StringTable.GetString(0x9CD6)] as TagNodeList;
                            for (int j = 0; j < list2.Count; j++)
                            {
                                TagNodeCompound tag3 = list2[j] as TagNodeCompound;
                                if (tag3.ContainsKey(StringTable.GetString(0x2484)))
                                {
                                    TagNodeCompound tag4 = tag3[StringTable.GetString(0x2484)] as TagNodeCompound;
                                    if (tag4.ContainsKey(StringTable.GetString(0x2472)) && this.entityLookup.ConsoleEntities.ContainsKey((string) (TagNodeString) tag4[StringTable.GetString(0x2472)]))
                                    {
                                        // Only spawn-potential entity ids found in the lookup are
                                        // renamed, and the others keep their console id.
                                        tag4[StringTable.GetString(0x2472)] = new TagNodeString(this.entityLookup.ConsoleEntities[(string) (TagNodeString) tag4[StringTable.GetString(0x2472)]].PCOldName);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without the list, a one-entry list is built with an int field of 1
                            // and a nested compound carrying str2 as its id.
                            TagNodeList list3 = new TagNodeList(TagType.TAG_COMPOUND);
                            TagNodeCompound tag5 = new TagNodeCompound();
                            tag5[StringTable.GetString(0x9CF8)] = new TagNodeInt(1);
                            TagNodeCompound tag6 = new TagNodeCompound();
                            tag5[StringTable.GetString(0x2484)] = tag6;
                            tag6[StringTable.GetString(0x2472)] = new TagNodeString(str2);
                            list3.Add(tag5);
                            tag2[StringTable.GetString(0x9CD6)] = list3;
                        }
                    }
                }
                // Applies to every tile entity that has the item-list key, whatever its id.
                if (tag2.ContainsKey(StringTable.GetString(0x9E06)))
                {
                    this.ConvertItemIds(tag2);
                }
            }
            return list;
        }

        /// <summary>
        /// Formats the four sign-line strings in place. Any exception, such as a missing key or a
        /// non-string value, is swallowed, and lines already formatted keep their new text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertSignText(TagNodeCompound tag)
        {
            try
            {
                (tag[StringTable.GetString(0x9E14)] as TagNodeString).Data = this.FormatSignLine((string) (TagNodeString) tag[StringTable.GetString(0x9E14)]);
                (tag[StringTable.GetString(0x9E22)] as TagNodeString).Data = this.FormatSignLine((string) (TagNodeString) tag[StringTable.GetString(0x9E22)]);
                (tag[StringTable.GetString(0x9E30)] as TagNodeString).Data = this.FormatSignLine((string) (TagNodeString) tag[StringTable.GetString(0x9E30)]);
                (tag[StringTable.GetString(0x9E3E)] as TagNodeString).Data = this.FormatSignLine((string) (TagNodeString) tag[StringTable.GetString(0x9E3E)]);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Null, empty or whitespace-only text is first replaced by a table string, then the value
        /// is placed into the table format string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatSignLine(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                value = StringTable.GetString(0x7C28);
            }
            return string.Format(StringTable.GetString(0xA152), value);
        }

        /// <summary>
        /// Converts short item ids in the compound's item list to string names. Ids below 256 are
        /// looked up in the block catalog, higher ids in the item table, and entries with unknown
        /// ids are removed from the list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertItemIds(TagNodeCompound tag)
        {
            TagNodeList list = tag[StringTable.GetString(0x9E06)] as TagNodeList;
            if (list != null)
            {
                // Iterating backwards lets entries be removed without skipping the next one.
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    TagNodeCompound tag2 = list[i] as TagNodeCompound;
                    // Only short ids are converted; entries with ids of other types are left as
                    // they are.
                    if (tag2.ContainsKey(StringTable.GetString(0x2472)) && (tag2[StringTable.GetString(0x2472)] is TagNodeShort))
                    {
                        short key = (TagNodeShort) tag2[StringTable.GetString(0x2472)];
                        string str = null;
                        // Negative shorts are also below 0x100, so they are looked up in the block
                        // catalog.
                        if ((key < 0x100) && Game.Blocks.BlockCatalog.GetBlocksById().ContainsKey(key))
                        {
                            str = Game.Blocks.BlockCatalog.GetBlocksById()[key].Name;
                        }
                        if ((key >= 0x100) && MCCToolChest.model.ItemLookups.ItemsById.ContainsKey(key))
                        {
                            str = MCCToolChest.model.ItemLookups.ItemsById[key].Name;
                        }
                        if (str != null)
                        {
                            tag2.Remove(StringTable.GetString(0x2472));
                            tag2.Add(StringTable.GetString(0x2472), new TagNodeString(str));
                        }
                        else
                        {
                            // An item whose id is in neither table is dropped from the list.
                            list.Remove(tag2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list of converted copies of the known entities. Because the input is walked
        /// from the end, the output order is the reverse of the input order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagNodeList ConvertEntities(TagNodeList list)
        {
            TagNodeList list2 = new TagNodeList(TagType.TAG_COMPOUND);
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i] is TagNodeCompound)
                {
                    TagNodeCompound tag = list[i] as TagNodeCompound;
                    if ((tag != null) && this.IsKnownEntity(tag))
                    {
                        try
                        {
                            // Converts a deep copy, so the source list is untouched. An exception
                            // drops only this entity and the loop continues.
                            TagNodeCompound tag2 = (TagNodeCompound) tag.Copy();
                            this.ConvertEntity(tag2);
                            this.ConvertRiding(tag2);
                            list2.Add(tag2);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            return list2;
        }

        /// <summary>
        /// True when the entity has a string id that either equals one table string or is a key in
        /// the console entity lookup. Entities without a string id are never known.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsKnownEntity(TagNodeCompound entity)
        {
            bool flag = false;
            if (entity.ContainsKey(StringTable.GetString(0x2472)) && (entity[StringTable.GetString(0x2472)] is TagNodeString))
            {
                string key = (TagNodeString) entity[StringTable.GetString(0x2472)];
                if (key != StringTable.GetString(0x14CA))
                {
                    if (this.entityLookup.ConsoleEntities.ContainsKey(key))
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Moves the rider data from one key to another. A single compound is wrapped in a list,
        /// and each known rider is converted recursively; unknown riders are removed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertRiding(TagNodeCompound tag)
        {
            if ((tag != null) && tag.ContainsKey(StringTable.GetString(0x9E72)))
            {
                TagNodeList list;
                // A single compound is wrapped in a one-element list so both forms are handled the
                // same way.
                if (tag[StringTable.GetString(0x9E72)] is TagNodeCompound)
                {
                    TagNodeCompound tag2 = tag[StringTable.GetString(0x9E72)] as TagNodeCompound;
                    list = new TagNodeList(TagType.TAG_COMPOUND);
                    list.Add(tag2);
                }
                else
                {
                    list = tag[StringTable.GetString(0x9E72)] as TagNodeList;
                }
                // The old key is removed before the checks, so a null or empty value simply
                // disappears.
                tag.Remove(StringTable.GetString(0x9E72));
                if ((list != null) && (list.Count > 0))
                {
                    // The stored list is the same object the loop edits, so removals below show up
                    // in the tag.
                    tag[StringTable.GetString(0x9EA2)] = list;
                    for (int i = list.Count - 1; i >= 0; i--)
                    {
                        TagNodeCompound tag3 = list[i] as TagNodeCompound;
                        if ((tag3 != null) && this.IsKnownEntity(tag3))
                        {
                            this.ConvertEntity(tag3);
                            if (tag3.ContainsKey(StringTable.GetString(0x9E72)))
                            {
                                // Nesting is followed for each known rider that has its own rider
                                // key.
                                this.ConvertRiding(tag3);
                            }
                        }
                        else
                        {
                            list.Remove(tag3);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames the entity's id through the lookup and converts its attributes, unless the id
        /// equals the special table string. The lookup indexer throws for unknown ids, so callers
        /// check IsKnownEntity first. One id also gets its offers converted, and two fixed keys are
        /// cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertEntity(TagNodeCompound tag)
        {
            if (tag.ContainsKey(StringTable.GetString(0x2472)) && (tag[StringTable.GetString(0x2472)] is TagNodeString))
            {
                string key = (TagNodeString) tag[StringTable.GetString(0x2472)];
                if (key != StringTable.GetString(0x14CA))
                {
                    MCCToolChest.model.EntityItem item = this.entityLookup.ConsoleEntities[key];
                    tag[StringTable.GetString(0x2472)] = (TagNodeString) item.PCOldName;
                    this.ConvertAttributes(tag);
                }
                // Compares the console id read before renaming.
                if (key == StringTable.GetString(0x1EE8))
                {
                    this.ConvertOffers(tag);
                }
            }
            // This key is removed, and the next one is reset to byte 0 only if it is present.
            tag.Remove(StringTable.GetString(0xA176));
            if (tag.ContainsKey(StringTable.GetString(0xA182)))
            {
                tag[StringTable.GetString(0xA182)] = new TagNodeByte(0);
            }
        }

        /// <summary>
        /// For each attribute, one key is removed and a known int id is replaced by its string name
        /// under another key. Attributes whose id is unknown or not an int are removed from the
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertAttributes(TagNodeCompound tag)
        {
            if (tag.ContainsKey(StringTable.GetString(0x9FC6)))
            {
                TagNodeList list = tag[StringTable.GetString(0x9FC6)] as TagNodeList;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    TagNodeCompound tag2 = list[i] as TagNodeCompound;
                    tag2.Remove(StringTable.GetString(0x9FDE));
                    if (tag2.ContainsKey(StringTable.GetString(0x9FF4)) && (tag2[StringTable.GetString(0x9FF4)] is TagNodeInt))
                    {
                        int key = (int) tag2[StringTable.GetString(0x9FF4)].ToTagInt();
                        if (MCCToolChest.model.AttributeLookup.attributesById.ContainsKey(key))
                        {
                            tag2.Remove(StringTable.GetString(0x9FF4));
                            tag2.Add(StringTable.GetString(0x1F9C), new TagNodeString(MCCToolChest.model.AttributeLookup.attributesById[key]));
                        }
                        else
                        {
                            list.Remove(tag2);
                        }
                    }
                    else
                    {
                        list.Remove(tag2);
                    }
                }
            }
        }

        /// <summary>
        /// Converts the three item slots of every offer in the nested offer list. The foreach cast
        /// throws if an element is not a compound.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertOffers(TagNodeCompound tag)
        {
            if (tag.ContainsKey(StringTable.GetString(0x9F06)))
            {
                TagNodeCompound tag2 = tag[StringTable.GetString(0x9F06)] as TagNodeCompound;
                if (tag2.ContainsKey(StringTable.GetString(0x9F72)))
                {
                    foreach (TagNodeCompound tag3 in tag2[StringTable.GetString(0x9F72)] as TagNodeList)
                    {
                        if (tag3.ContainsKey(StringTable.GetString(0x9F84)))
                        {
                            this.ConvertItem(tag3[StringTable.GetString(0x9F84)] as TagNodeCompound);
                        }
                        if (tag3.ContainsKey(StringTable.GetString(0x9F8E)))
                        {
                            this.ConvertItem(tag3[StringTable.GetString(0x9F8E)] as TagNodeCompound);
                        }
                        if (tag3.ContainsKey(StringTable.GetString(0x9F9A)))
                        {
                            this.ConvertItem(tag3[StringTable.GetString(0x9F9A)] as TagNodeCompound);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tries the item table first, then the block catalog, for a short id. Unlike
        /// ConvertItemIds, an unknown id is left as a short and the item is kept. A nested item
        /// list under two levels of compounds is then passed to ConvertItemIds.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertItem(TagNodeCompound tag)
        {
            string str = null;
            if (tag.ContainsKey(StringTable.GetString(0x2472)) && (tag[StringTable.GetString(0x2472)] is TagNodeShort))
            {
                short key = (TagNodeShort) tag[StringTable.GetString(0x2472)];
                if (MCCToolChest.model.ItemLookups.ItemsById.ContainsKey(key))
                {
                    str = MCCToolChest.model.ItemLookups.ItemsById[key].Name;
                }
                else if (Game.Blocks.BlockCatalog.GetBlocksById().ContainsKey(key))
                {
                    str = Game.Blocks.BlockCatalog.GetBlocksById()[key].Name;
                }
                if (str != null)
                {
                    this.SetItemId(tag, str);
                }
            }
            if (tag.ContainsKey(StringTable.GetString(0x9E52)))
            {
                TagNodeCompound tag2 = tag[StringTable.GetString(0x9E52)] as TagNodeCompound;
                if ((tag2 != null) && tag2.ContainsKey(StringTable.GetString(0x9FA6)))
                {
                    TagNodeCompound tag3 = tag2[StringTable.GetString(0x9FA6)] as TagNodeCompound;
                    if ((tag3 != null) && tag3.ContainsKey(StringTable.GetString(0x9E06)))
                    {
                        this.ConvertItemIds(tag3);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the id with a string tag; the old short entry is removed first so Add does not
        /// meet an existing key.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetItemId(TagNodeCompound tag, string strPCId)
        {
            tag.Remove(StringTable.GetString(0x2472));
            tag.Add(StringTable.GetString(0x2472), new TagNodeString(strPCId));
        }
    }
}
