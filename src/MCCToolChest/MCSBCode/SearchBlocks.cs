/*
 * Scans the chunks of one region file for blocks that match an id and data value, and turns each
 * hit into a BlockSearchResult with world coordinates, local x/z and the block's light level.
 * compareAndFillResult loads the chunk index, visits only the positions ScanOrderTables lists for
 * that dimension and region, and decodes each stored chunk either as NBT or as RLE-packed TU17
 * data before handing it to the matching compare method. SearchRegion is the thread-pool entry
 * point: it reads its inputs from a SearchBlockParameter and writes the result back into it. It
 * also bumps ChunkProcessedCount per visited chunk so a poller can show progress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Linq;

using Substrate.Nbt;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;
using ScanOrder.Tables;

namespace MCCToolChest.MCSBCode
{
    public class SearchBlocks
    {
        /// <summary>
        /// Set only by SearchRegion. When Search is called directly it stays null, so no progress
        /// is counted, and a later SearchRegion call on the same instance overwrites it.
        /// </summary>
        private SearchBlockParameter searchContext;

        /// <summary>
        /// 검색  대상 블럭을 찾는다.
        /// </summary>
        /// <param name="searchBlock">검색 대상 블럭</param>
        /// <param name="region">검색할 대상 dimension</param>
        /// <param name="outFolderPath">검색할 대상 폴더</param>
        /// <returns>검색한 블럭에 대한 chunk 역맵</returns>
        /// <remarks> 결과 맵에서 key는 region 파일을 의미, value는 해당 region 에서 찾아낸 블럭에 대한 chunk 의 역색인 값</remarks>
        public Dictionary<string, List<BlockSearchResult>> Search(Block searchBlock, string region, string outFolderPath)
        {
            // Sequential counterpart of the threaded path: it searches every region file name in
            // turn on the calling thread.
            Dictionary<string, List<BlockSearchResult>> resultMap = new Dictionary<string, List<BlockSearchResult>>();

            foreach (string regionName in Constants.regionFileNames)
            {
                List<BlockSearchResult> searchResult = compareAndFillResult(searchBlock, region, regionName, outFolderPath);
                resultMap.Add(regionName, searchResult);
            }
            return resultMap;
        }

        public void SearchRegion(object threadContext)
        {
            searchContext = threadContext as SearchBlockParameter;

            List<BlockSearchResult> result = null;
            try
            {
                result = compareAndFillResult(
                    searchContext.SearchBlock,
                    searchContext.Dimension, searchContext.Region,
                           searchContext.OutFolderPath);
            }
            catch (Exception ex)
            {
                // The failure is shown to the user rather than rethrown, so execution falls
                // through to mark the job finished with a null Result.
                MessageBox.Show(ex.Message, "검색에 실패했습니다.");
            }

            // These lines run after the try/catch, so a failed search still signals completion to
            // the waiting side.
            searchContext.Result = result;
            searchContext.Completed = true;
            searchContext.DoneEvent.Set();
        }

        private List<BlockSearchResult> compareAndFillResult( Block searchBlock, string dimension, string reserveName, string outFolderPath )
        {
            List<BlockSearchResult> chunkResult = new List<BlockSearchResult>();
            List<ChunkIndexEntry> ces = null;
            //reserveName은 region 파일 이름...
            string regionPath = outFolderPath + Working.GetWorkFolder() + FileUtils.CheckFolderSep(dimension) + reserveName + Constants.CHUNK_INDEX;

            // The same path serves for the chunk index here and, below, for reading chunk bytes.
            ces = RegionFile.LoadChunkIndex(regionPath);
            // A null or empty index returns an empty result list.
            if (ces != null && ces.Count() > 0)
            {
                //sorted list
                ces = ces.OrderBy(x => x.ChunkIndex).ToList();

                using (BinaryReader regionBuffer = new BinaryReader(File.Open(regionPath, FileMode.Open)))
                {
                    // The table values are used as positions into the list sorted by ChunkIndex,
                    // so this lookup depends on that ordering.
                    List<int> targetChunkIndexes = ScanOrderTables.GetGroupsA()[dimension][reserveName];

                    // The loop stops early once 1500 hits exist, and the compare methods return
                    // once the count passes 1500, so a region's list tops out at 1501 entries.
                    for (int i = 0; i < targetChunkIndexes.Count && chunkResult.Count < 1500; i++)
                    {
                        ChunkIndexEntry ci = ces[targetChunkIndexes[i]];
                        // Only entries with a positive OldChunkOffset are read. The others are
                        // skipped but still counted as processed.
                        if (ci.OldChunkOffset > 0)
                        {
                            // The first byte picks the decoder: 10 is the NBT compound tag id, and
                            // any other value is treated as RLE-packed TU17 data.
                            byte[] chunkBuf = RegionFile.ReadChunkByGameType(ci, regionBuffer);

                            // NBT compound tag
                            if (chunkBuf[0] == 10)
                            {
                                TagNodeCompound tCompound = RegionFile.ParseNbtFromBytes(chunkBuf);
                                compareNBTBlock(searchBlock, dimension, reserveName, ci, chunkResult, tCompound);
                            }
                            else
                            {
                                //TU17 Format : region파일에서 추출한 byte[] 버퍼를 ParseChunk 메서드로 파싱
                                MemoryStream memoryReader = RegionFile.UnpackRleStream(chunkBuf);
                                TU17Parser parser = new TU17Parser();
                                TU17ChunkData chunkData = parser.ParseChunk(memoryReader);
                                compareBinBlock(searchBlock, dimension, reserveName, ci, chunkResult, chunkData);
                            }

                        }
                        // Counted for every visited table position, whether or not the chunk was
                        // read.
                        if (searchContext != null)
                            searchContext.ChunkProcessedCount += 1;
                    }
                }
            }
            return chunkResult;
        }
        /// <summary>
        /// Handles the NBT layout: a flat Blocks array indexed x first, then z, then height. The
        /// 4-bit data and block light are read through NibbleSetters at half the byte offset. A
        /// 65536-byte array is walked as 16 slices of 16 rows, and any other length as 8.
        /// </summary>
        private void compareNBTBlock(Block searchBlock, string dimension, 
            string reservName, ChunkIndexEntry ci, List<BlockSearchResult> chunkResult, 
            TagNodeCompound tCompound )
        {
            NibbleSetters nSetter = new NibbleSetters();
            TagNodeCompound levelTag = tCompound[Constants.LEVEL_TAG] as TagNodeCompound;
            TagNodeByteArray blocksTag = levelTag[Constants.BLOCKS_TAG] as TagNodeByteArray;
            TagNodeByteArray dataTag = levelTag[Constants.DATA_TAG] as TagNodeByteArray;
            TagNodeByteArray blockLightTag = levelTag[Constants.BLOCK_LIGHT_TAG] as TagNodeByteArray;

            int chunkXPos = (int)(TagNodeInt)levelTag[Constants.X_POS];
            int chunkZPos = (int)(TagNodeInt)levelTag[Constants.Z_POS];

            // Chunk origin in blocks. For negative chunks it is the origin of the next chunk up,
            // for example 0 for chunk -1 and -16 for chunk -2, and the per-block formula below
            // subtracts from there.
            int chunkXcoord = (chunkXPos >= 0) ? (chunkXPos << 4) : ((chunkXPos + 1) << 4);
            int chunkZcoord = (chunkZPos >= 0) ? (chunkZPos << 4) : ((chunkZPos + 1) << 4);

            int sectionCount = ((blocksTag.Length == 65536) ? 16 : 8);
            for (int sectionY = 0; sectionY < sectionCount; sectionY++)
            {

                // Slices 8 to 15 live in the upper 32768 bytes. The nibble arrays are half that
                // size, hence a halfChunkOffset of 16384.
                int chunkOffset = ((sectionY < 8) ? 0 : 32768);
                int halfChunkOffset = chunkOffset / 2;
                // 섹션 블록(16x16x16)의 높이 값을 구한다기 보다는, (16x16)x2x7.5 의 넓이를 갖는 영역으로 자르기(slice) 한다.
                int y = ((sectionY < 8) ? sectionY : (sectionY - 8));

                for (int x = 0; x < 16; x++)
                {
                    // Reset for every x and advanced once per y1, so it equals sectionY*16 + y1
                    // whenever a hit is recorded.
                    int blockCoordInitialY = sectionY * 16;
                    for (int y1 = 0; y1 < 16; y1++)
                    {
                        for (int z = 0; z < 16; z++)
                        {
                            // The bit fields don't overlap, so | acts as +. For x=1, z=2, y1=3 and
                            // sectionY=9 (y=1), the offset is 2048 + 256 + 19 + 32768 = 35091.
                            int offset = (x << 11) | (z << 7) | (y1 + ((y) << 4)) + chunkOffset;

                            byte blockId = blocksTag[offset];
                            int data = nSetter.RegionGet( dataTag, x, y1 + (y << 4), z, halfChunkOffset);
                            // The id must match first. A searchBlock.Data of -1 then accepts any
                            // data value; otherwise the data must be equal.
                            if (blockId == searchBlock.Id)
                            {
                                // 블럭 종류가 같을때만 세부 데이터를 비교한다.
                                if (data == searchBlock.Data || searchBlock.Data == -1)
                                {
                                    int originalBlockLight = nSetter.RegionGet(blockLightTag, x, y1 + (y << 4), z, halfChunkOffset);

                                    // For chunk -1 and x=0, the result is 0 + (16-0)*-1 = -16, and
                                    // x=15 gives -1, so negative chunks still map local 0 to 15
                                    // onto ascending world coordinates.
                                    int blockCoordX = chunkXcoord + ((chunkXPos >= 0) ? x : ((16 - x) * -1));
                                    int blockCoordZ = chunkZcoord + ((chunkZPos >= 0) ? z : ((16 - z) * -1));

                                    BlockSearchResult result =
                                        new BlockSearchResult((int)blockId, data, originalBlockLight,
                                                              dimension, reservName, ci,
                                                              chunkXPos, chunkZPos,
                                                              blockCoordX, blockCoordInitialY, blockCoordZ);
                                    result.LocalX = x;
                                    result.LocalZ = z;
                                    chunkResult.Add(result);

                                    // 설정한 상한치를 넘어서면 오류방지를 위해 더 이상 추가하지 않는다.
                                    if (chunkResult.Count > 1500)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        blockCoordInitialY++;
                    }
                }
            }
        }

        /// <summary>
        /// Handles TU17 chunks: blocks are read as 256 layers of 16×16 with x before z, and the
        /// data and light nibbles are read by the same offset through TU17GetFast.
        /// </summary>
        private void compareBinBlock(Block searchBlock, 
            string dimension, 
            string reserveName, ChunkIndexEntry ci, 
            List<BlockSearchResult> chunkResult, 
            TU17ChunkData chunkData)
        {
            NibbleSetters nSetter = new NibbleSetters();

            byte[] blocksTag = chunkData.Blocks;
            byte[] dataTag = chunkData.BlockData;
            byte[] blockLightTag = chunkData.BlockLight;

            int chunkXPos = chunkData.X;
            int chunkZPos = chunkData.Z;

            // Same origin rule as the NBT path, written with multiplication instead of shifts.
            int chunkXcoord = (chunkXPos >= 0) ? (chunkXPos * 16) : ((chunkXPos + 1) * 16);
            int chunkZcoord = (chunkZPos >= 0) ? (chunkZPos * 16) : ((chunkZPos + 1) * 16);

            for(int y = 0; y < 256; y++)
            {
                for ( int x = 0; x<16; x++)
                {
                    for ( int z = 0; z<16; z++)
                    {
                        // For example, y=2, x=3 and z=4 give 512 + 48 + 4 = 564.
                        int offset = y*256 + x*16 + z;
                        byte blockId = blocksTag[offset];
                        int data = nSetter.TU17GetFast(dataTag, offset);

                        if (blockId == searchBlock.Id)
                        {
                            // 블럭 종류가 같을때만 세부 데이터를 비교한다.
                            if (data == searchBlock.Data || searchBlock.Data == -1)
                            {
                                int originalBlockLight = nSetter.TU17GetFast(blockLightTag, offset);

                                int blockCoordX = chunkXcoord + ((chunkXPos >= 0) ? x : ((16 - x) * -1));
                                int blockCoordZ = chunkZcoord + ((chunkZPos >= 0) ? z : ((16 - z) * -1));


                                // Unlike the NBT path, y is the loop's height value itself and
                                // goes straight into the result.
                                BlockSearchResult result =
                                    new BlockSearchResult((int)blockId, data, originalBlockLight,
                                                          dimension, reserveName, ci,
                                                          chunkXPos, chunkZPos,
                                                          blockCoordX, y, blockCoordZ);

                                result.LocalX = x;
                                result.LocalZ = z;

                                chunkResult.Add(result);

                                // 설정한 상한치를 넘어서면 오류방지를 위해 더 이상 추가하지 않는다.
                                if (chunkResult.Count > 1500)
                                {
                                    return;
                                }
                            }
                        }
                    }
                }
            }

        }
    }
}
