/*
 * Replaces the tail of a stored chunk with freshly serialised NBT. RebuildPartialChunk unpacks the
 * RLE-packed original and serialises the children of the given compound. MergeAndRebuildChunkFile
 * keeps the original bytes up to the earlier of the entities and tile-entities markers, then
 * appends the new data and trailing zero bytes. The unpacked size is recorded in chunkData before
 * the result is packed again.
 */
using System.IO;
using System.Linq;
using Substrate.Nbt;
using RegionFiles;
using MCCToolChest.utils;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode.Workers
{
    public class PartialChunkWorker
    {
        public byte[] RebuildPartialChunk(TagNodeCompound partial, byte[] origChunk, ChunkData chunkData)
        {
            byte[] resultArray = null;
            byte[] partialData = RegionFile.UnpackRleStream(origChunk).ToArray();
            MemoryStream mem = new MemoryStream();

            NbtTree tree = new NbtTree(partial);
            tree.ChildrenWriteTo(mem);
            byte[] newData = mem.ToArray();

            resultArray = MergeAndRebuildChunkFile(chunkData, newData, partialData);
            chunkData.NewFileSize = resultArray.Length;

            mem = RegionFile.PackRleStream(resultArray);
            return mem.ToArray();
        }

        private byte[] MergeAndRebuildChunkFile(ChunkData chunk, byte[] newData, byte[] partialData)
        {
            // Number of zero bytes written after the new data: two for WorldVersionMinor 7 or
            // lower, one otherwise.
            int cc = ((Working.WorldVersionMinor <= 7) ? 2 : 1);
            int[] entitiesFound = ByteSearch.ByteSearch.Locate(partialData, Constants.entitiesSearchBytes);
            int[] teFound = ByteSearch.ByteSearch.Locate(partialData, Constants.TileEntitiesSearchBytes);

            int lastMarker = 0;

            // Picks the earliest positive marker position; a position of 0 counts as not found.
            // For example, tile entities at 500 and entities at 300 give 300.
            if (teFound.Length > 0) lastMarker = teFound[0];
            if (entitiesFound.Length > 0 && entitiesFound[0]>0)
                if (entitiesFound[0] < lastMarker || lastMarker == 0) lastMarker = entitiesFound[0];

            // When neither marker is found, the original unpacked bytes are returned unchanged.
            if (lastMarker > 0)
            {
                byte[] beginningData;
                byte[] endData;
                // Only the part before the marker is kept; endData is not used.
                RegionFile.SplitArray(partialData, lastMarker, out beginningData, out endData);
                MemoryStream mem = new MemoryStream();
                mem.Write(beginningData, 0, beginningData.Length);
                mem.Write(newData, 0, newData.Length);
                for (int i = 0; i < cc; i++) mem.WriteByte((byte)0);
                partialData = mem.ToArray();
            }
            return partialData;
        }
    }
}
