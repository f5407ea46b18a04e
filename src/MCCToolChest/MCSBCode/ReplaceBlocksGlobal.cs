/*
 * Applies a list of block replacement rules to every stored chunk of one region file, then
 * replaces that file with the rewritten copy. The object overload is the thread entry point: it
 * reads its inputs from a ReplaceBlockGlobalParameter, records Completed or Error on it and
 * signals its DoneEvent. The string overload streams chunks from the region file into a temporary
 * file in scan-table order and decodes each one as Anvil NBT or TU17 data. It then passes the
 * chunk to the matching ReplaceBlocks overload, copying unchanged chunks byte for byte and
 * rebuilding changed ones. Both ReplaceBlocks overloads apply rules first-match-wins and share
 * bulkBlockEntities when adding default tile entities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using Substrate.Nbt;
using MCCToolChest.utils;
using MCCToolChest.model;
using RegionFiles;
using ScanOrder.Tables;

namespace MCCToolChest.MCSBCode
{
    public class ReplaceBlocksGlobal
    {
        /// <summary>
        /// Set only by the object overload; if the string overload is called directly on a fresh
        /// instance, this stays null and the progress counting is skipped.
        /// </summary>
        private ReplaceBlockGlobalParameter threadParam;
        /// <summary>
        /// Created once per instance and handed to every AddEntityFromDefaults call, so whatever
        /// that call keeps here carries over across all chunks this instance processes.
        /// </summary>
        private Dictionary<int, TagNodeCompound> bulkBlockEntities;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ReplaceBlocksGlobal()
        {
            bulkBlockEntities = new Dictionary<int, TagNodeCompound>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Replace(
                    object threadContext
                )
        {
            // The `as` cast yields null rather than throwing when the context has another type.
            threadParam = threadContext as ReplaceBlockGlobalParameter;
            try
            {
                Replace(
                            threadParam.Dimension,
                            threadParam.Region,
                            threadParam.ReplacementBlockList,
                            threadParam.OutFolderPath
                        );
                // Reached only when the whole region was rewritten and moved into place without an
                // exception.
                threadParam.ProcessState = ProcessStateType.Completed;
            }
            catch (Exception e)
            {
                // MessageBox.Show is modal, so the worker thread waits here until the user
                // dismisses the error before the state is set.
                MessageBox.Show(e.Message, "Error");
                threadParam.ProcessState = ProcessStateType.Error;
            }
            // Placed after the try/catch so a waiting thread is released on both success and
            // caught failure.
            threadParam.DoneEvent.Set();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Replace(
                    string dimension,
                    string region,
                    List<BlockChange> replacementBlockList,
                    string workingFolder
                )
        {
            List<ChunkIndexEntry> chunkIndexList = null;
            // The source and temporary paths differ only in extension, so the final move at the
            // end stays inside the same work folder.
            String fileName = workingFolder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension) + region + Working.fileWithExtensions(Working.ImportedFileType.MCA2Coder);
            String tmpFile = workingFolder + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension) + region + Working.fileWithExtensions(Working.ImportedFileType.TMP);

            // A null or empty index leaves both files untouched and the method returns without
            // writing anything.
            chunkIndexList = RegionFile.LoadChunkIndex(fileName);
            if (
                        chunkIndexList != null
                        && chunkIndexList.Count > 0
                    )
            {
                // Values taken from the scan-order table are used as positions into this list, so
                // it is sorted by ChunkIndex first.
                chunkIndexList = chunkIndexList.OrderBy(b => b.ChunkIndex).ToList();

                BinaryReader bwMCA = new BinaryReader(File.Open(fileName, FileMode.Open));
                try
                {
                    BinaryWriter bw = new BinaryWriter(File.Open(tmpFile, FileMode.Create));
                    try
                    {
                        // The header slot is reserved first; the chunk index table is written only
                        // after every chunk has gone through WriteChunk with its entry.
                        RegionFile.WriteEmptyHeader(bw);

                        // A dimension or region name missing from the tables makes the dictionary
                        // lookup throw KeyNotFoundException, which the threaded path reports as
                        // Error.
                        List<int> regionIndexList = ScanOrderTables.GetGroupsA()[dimension][region];
                        for (int i = 0; i < regionIndexList.Count; i++)
                        {
                            ChunkIndexEntry en = chunkIndexList[regionIndexList[i]];

                            // An entry with no stored offset holds no chunk, so nothing is read or
                            // written for it, though it still counts toward progress.
                            if (en.OldChunkOffset > 0)
                            {
                                bool changed = false;
                                // The compressed bytes are kept so an unchanged chunk can be
                                // copied without recompressing.
                                byte[] getRawData = RegionFile.ReadChunkBytes(bwMCA, en);
                                byte[] rawData = RegionFile.DecompressChunk(en, getRawData);

                                object recordNBT = null;
                                // 0x0A is the NBT compound tag id, so a chunk starting with it is
                                // parsed as NBT; anything else goes through the RLE unpacker and
                                // the TU17 parser.
                                if (rawData[0] == 0xA) // Anvil
                                {
                                    TagNodeCompound root = RegionFile.ParseNbtFromBytes(rawData);
                                    changed = ReplaceBlocks(root, replacementBlockList);
                                    recordNBT = root;
                                }
                                else // TU17
                                {
                                    MemoryStream ms = RegionFile.UnpackRleStream(rawData);
                                    TU17Parser p = new TU17Parser();
                                    TU17ChunkData neededData = p.ParseChunk(ms);
                                    changed = ReplaceBlocks(
                                            neededData,
                                            replacementBlockList
                                        );
                                    recordNBT = neededData;
                                }

                                // Only changed chunks are re-encoded from the edited object;
                                // recordNBT holds either the NBT root or the TU17 data, whichever
                                // was parsed.
                                if (changed)
                                {
                                    ChunkData baseData = new ChunkData();
                                    baseData.SetIndexItem(en);

                                    if (
                                                rawData != null
                                                && rawData.Length > 0
                                            )
                                    {
                                        rawData = RegionFile.BuildChunkBytes(recordNBT, baseData);
                                        RegionFile.WriteChunk(rawData, en, bw);
                                    }
                                }
                                else
                                {
                                    RegionFile.WriteChunk(getRawData, en, bw);
                                }
                            }

                            // Counted once per scan-table slot, including empty slots.
                            if (threadParam != null)
                                threadParam.ChunkProcessedCount++;
                        }

                        // Written last so the table comes after all chunk data in the output.
                        RegionFile.WriteChunkIndexTable(bw, chunkIndexList);
                    }
                    finally
                    {
                        bw.Dispose();
                    }
                }
                finally
                {
                    bwMCA.Dispose();
                }

                // Both streams are disposed by this point, so neither file is still open when the
                // temporary file replaces the original.
                FileUtils.FileIsExist(fileName);
                FileUtils.FileMove(tmpFile, fileName);
            }
        }

        /// <summary>
        /// Edits the Blocks, Data and BlockLight arrays of an NBT chunk in place and returns true
        /// if any block matched a rule.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReplaceBlocks(
                TagNodeCompound origRoot,
                List<BlockChange> replacementBlockList
            )
        {
            bool needChange = false;
            NibbleSetters nibbleSetters = new NibbleSetters();

            TagNodeCompound levelTagCompound = origRoot["Level"] as TagNodeCompound;

            TagNodeByteArray blocks = levelTagCompound["Blocks"] as TagNodeByteArray;
            TagNodeByteArray data = levelTagCompound["Data"] as TagNodeByteArray;
            TagNodeByteArray addBlocks = levelTagCompound["AddBlocks"] as TagNodeByteArray;
            TagNodeByteArray blockLights = levelTagCompound["BlockLight"] as TagNodeByteArray;
            TagNodeList tileEntities = levelTagCompound["TileEntities"] as TagNodeList;
            
            int xPos = (TagNodeInt)levelTagCompound["xPos"];
            int zPos = (TagNodeInt)levelTagCompound["zPos"];

            // Converts the chunk coordinate to a base block coordinate: xPos 2 gives 32, xPos -1
            // gives 0 and xPos -2 gives -16, with negative chunks offset again per block below.
            int mcaX = (xPos >= 0) ? xPos * 16 : ((xPos + 1) * 16);
            int mcaZ = (zPos >= 0) ? zPos * 16 : ((zPos + 1) * 16);

            // A 65536-byte Blocks array is treated as 256 blocks tall and walked as 16 sections;
            // any other length is walked as 8 sections.
            bool half = (blocks.Length == (4096 * 16)) ? true : false;

            int Sections = (half) ? 16 : 8;
            for (int s = 0; s < Sections; s++)
            {
                // Sections 8 and up live in the upper 32768 bytes of Blocks; half2 is half that
                // offset and is passed with the Data and BlockLight arrays.
                int half4 = (s < 8) ? 0 : 32768;
                int half2 = half4 / 2;
                int idx = (s < 8) ? s : s - 8;
                for (int y = 0; y < 16; y++)
                {
                    // Reset for every y and incremented after each z pass, so during z pass k it
                    // equals s*16 + k, the block's absolute height that the Layers rule is checked
                    // against.
                    int sectionBockCount = s * 16;
                    for (int z = 0; z < 16; z++)
                    {
                        for (int x = 0; x < 16; x++)
                        {
                            // Look for match from block
                            int index = (y << (4 + 4 + 3)) + (x << (4 + 3)) + z + (idx << 4) + half4;
                            // Offset is y*2048 + x*128 + idx*16 + z + half4, so y and x pick the
                            // column and idx*16+z is the height in that half; for example s 9, y
                            // 0, x 0, z 3 gives 32768 + 16 + 3 = 32787.
                            byte b = blocks[index];

                            // Read once before the rule loop, so every rule is tested against the
                            // block's original data value.
                            int extaData = nibbleSetters.RegionGet(data, y, z + (idx << 4), x, half2);
                            // Rules are tried in list order, and the break after a match means at
                            // most one rule changes each block.
                            for (int c = 0; c < replacementBlockList.Count; c++)
                            {
                                if (
                                            replacementBlockList[c].FromBlock == -1
                                            || b == replacementBlockList[c].FromBlock
                                        )
                                {
                                    // A Layers entry of -1 matches every height; otherwise it must
                                    // contain the exact height.
                                    if (
                                                replacementBlockList[c].Layers.Contains(sectionBockCount)
                                                || replacementBlockList[c].Layers.Contains(-1) // all layers
                                            )
                                    {
                                        if (
                                                    replacementBlockList[c].FromData.Contains(-1)
                                                    || replacementBlockList[c].FromData.Contains(extaData)
                                                )
                                        {
                                            
                                            // Change block
                                            blocks[index] = (byte)replacementBlockList[c].ToBlock;

                                            // set data as needed
                                            if (replacementBlockList[c].ToData != -1)
                                            {
                                                // Data is written only when the rule sets ToData; a
                                                // -1 keeps the existing value.
                                                nibbleSetters.RegionSet(
                                                            data,
                                                            y, z + (idx << 4), x,
                                                            replacementBlockList[c].ToData,
                                                            half2
                                                        );
                                            }
                                            if (replacementBlockList[c].ToBlockLight != -1)
                                            {
                                                // Block light is likewise left as is when
                                                // ToBlockLight is -1.
                                                nibbleSetters.RegionSet(
                                                            blockLights,
                                                            y, z + (idx << 4), x,
                                                            replacementBlockList[c].ToBlockLight,
                                                            half2
                                                        );
                                            }

                                            // Fix tile entity, if present
                                            int thisX = mcaX + ((xPos >= 0) ? y : (16 - y) * -1);
                                            // World coordinates for tile entities come from loop y
                                            // as X and loop x as Z; for xPos -2, mcaX is -16, so y
                                            // 0 gives -32 and y 15 gives -17.
                                            int thisZ = mcaZ + ((zPos >= 0) ? x : (16 - x) * -1);
                                            // b still holds the block id from before the
                                            // overwrite, so the old block's tile entity is removed
                                            // at that position.
                                            if (RegionFile.IsEntityBlock(b))
                                            {
                                                RegionFile.TakeEntityAt(
                                                            origRoot,
                                                            thisX, sectionBockCount, thisZ
                                                        );
                                            }
                                            // A default tile entity is added when the new block id
                                            // needs one, even if the old block's entity was just
                                            // removed.
                                            if (RegionFile.IsEntityBlock((byte)replacementBlockList[c].ToBlock))
                                            {
                                                RegionFile.AddEntityFromDefaults(
                                                            (byte)replacementBlockList[c].ToBlock,
                                                            tileEntities,
                                                            thisX, sectionBockCount, thisZ,
                                                            bulkBlockEntities
                                                        );
                                            }

                                            needChange = true;
                                            break;
                                        } // extraData
                                    } // Layers
                                } // FromBlock
                            } // for each replacement choice
                        } // for each X

                        sectionBockCount++;
                    } // for each Z
                } // for each Y
            }

            return needChange;
        }


        /// <summary>
        /// Same rule matching as the NBT overload, but on the flat TU17 arrays, with 256 heights
        /// walked directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReplaceBlocks(
                    TU17ChunkData neededData,
                    List<BlockChange> replacementBlockList
                )
        {
            bool needChange = false;
            NibbleSetters neededSetter = new NibbleSetters();

            byte[] blocks = neededData.Blocks;
            byte[] data = neededData.BlockData;
            byte[] blockLight = neededData.BlockLight;

            // Tile entities for this format live in the NBT data attached to the parsed chunk.
            TagNodeList tileEntites = neededData.NBTData["TileEntities"] as TagNodeList;

            int xPos = neededData.X;
            int zPos = neededData.Z;

            // Same base-coordinate rule as the NBT overload: zPos -1 gives 0, zPos 3 gives 48.
            int mcaX = (xPos >= 0) ? xPos * 16 : ((xPos + 1) * 16);
            int mcaZ = (zPos >= 0) ? zPos * 16 : ((zPos + 1) * 16);

            for (int y = 0; y < 256; y++)
            {
                for (int z = 0; z < 16; z++)
                {
                    for (int x = 0; x < 16; x++)
                    {
                        // Look for match from block
                        int index = (
                                    (y * 16 * 16)
                                    + z * 16
                                    + x
                                );
                        // The flat offset is y*256 + z*16 + x; for example y 64, z 2, x 5 gives
                        // 16421, the same offset used for the data and light values.
                        byte b = blocks[index];
                        
                        // Read before the rule loop, so matching uses the block's original data
                        // value.
                        int extaData = neededSetter.TU17GetFast(data, index);
                        for (int c = 0; c < replacementBlockList.Count; c++)
                        {
                            if (
                                    replacementBlockList[c].FromBlock == -1
                                    || b == replacementBlockList[c].FromBlock
                                )
                            {
                                // Here the height checked against Layers is the loop y itself,
                                // from 0 to 255.
                                if (
                                        replacementBlockList[c].Layers.Contains(y)
                                        || replacementBlockList[c].Layers.Contains(-1) // all layers
                                    )
                                {
                                    if (
                                            replacementBlockList[c].FromData.Contains(-1)
                                            || replacementBlockList[c].FromData.Contains(extaData)
                                        )
                                    {
                                        // Change block
                                        blocks[index] = (byte)replacementBlockList[c].ToBlock;

                                        // set data as needed
                                        if (replacementBlockList[c].ToData != -1)
                                        {
                                            neededSetter.TU17SetFast(
                                                    data, index, replacementBlockList[c].ToData
                                                );
                                        }
                                        if (replacementBlockList[c].ToBlockLight!= -1)
                                        {
                                            neededSetter.TU17SetFast(
                                                    blockLight, index, replacementBlockList[c].ToBlockLight
                                                );
                                        }

                                        // Fix tile entity, if present
                                        int thisX = mcaX + ((xPos >= 0) ? z : (16 - z) * -1);
                                        // World X comes from loop z and world Z from loop x, with
                                        // the same negative-chunk adjustment as in the NBT
                                        // overload.
                                        int thisZ = mcaZ + ((zPos >= 0) ? x : (16 - x) * -1);
                                        if (RegionFile.IsEntityBlock(b))
                                        {
                                            RegionFile.TakeEntityAt(
                                                        neededData.NBTData,
                                                        thisX, y, thisZ
                                                    );
                                        }
                                        if (RegionFile.IsEntityBlock((byte)replacementBlockList[c].ToBlock))
                                        {
                                            RegionFile.AddEntityFromDefaults(
                                                        (byte)replacementBlockList[c].ToBlock,
                                                        tileEntites,
                                                        thisX, y, thisZ,
                                                        bulkBlockEntities
                                                    );
                                        }

                                        needChange = true;
                                        // Stops at the first matching rule so later rules never
                                        // see the block just written.
                                        break;
                                    } // extraData
                                } // Layers
                            } // FromBlock
                        } // each replacement
                    } // for each x
                } // for each z
            } // for each y
            // True if at least one block in the chunk was replaced, which makes the caller rebuild
            // and write the chunk.
            return needChange;
        }
    }
}
