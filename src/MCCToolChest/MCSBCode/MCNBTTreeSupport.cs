/*
 * Turns one stored world chunk into a serialized NBT stream. The compressed bytes are loaded with
 * a reader chosen by Working.GameType and expanded with UnpackRleStream. They are then parsed into
 * a compound, by TU17Converter or by Substrate's NbtTree depending on the world version, and
 * written into a fresh MemoryStream. The result is null when the game type is not one of the three
 * handled or no bytes are loaded.
 */
using System;
using System.IO;
using Substrate.Nbt;
using MCCToolChest.model;
using RegionFiles;
using GameTypes;

namespace MCCToolChest.MCSBCode
{
    public class MCNBTTreeSupport
    {
        public MemoryStream ConvertChunk(ChunkData chunkData, string filepath)
        {
            byte[] chunkBytes = null;

            if (Working.GameType == GameType2.WiiU)
            {
                chunkBytes = RegionFile.LoadZlibChunkFromFile(chunkData.GetLocation(), chunkData.Path);
            }
            else if (Working.GameType == GameType2.PS3)
            {
                chunkBytes = RegionFile.LoadDeflateChunkFromFile(chunkData.GetLocation(), chunkData.Path);
            }
            else if(Working.GameType == GameType2.Xbox360)
            {
                chunkBytes = RegionFile.LoadXboxChunkFromFile(chunkData.GetLocation(), chunkData.Path);
            }

            // Null chunk bytes, including those from any game type other than WiiU, PS3 or
            // Xbox360, give a null result.
            if (chunkBytes != null)
            {
                MemoryStream ms = RegionFile.UnpackRleStream(chunkBytes);

                // A parse failure yields a null compound, which is passed to NbtTree unchanged.
                TagNodeCompound nbt = GetTagNodeCompound(ms);
                NbtTree tree = new NbtTree(nbt);
                ms = new MemoryStream();
                // The returned stream is left where writing ended; no seek back to the start is
                // made here.
                tree.WriteTo(ms);

                return ms;

            }



            return null;
        }

        private TagNodeCompound GetTagNodeCompound(MemoryStream rStream)
        {
            TagNodeCompound nbt;
            // Both parts are compared separately: version 9.8 takes the TU17 path, while 10.2
            // takes the Substrate path because its minor part is below 8.
            if ((model.Working.WorldVersionMajor >= 9) && (model.Working.WorldVersionMinor >= 8))
            {
                nbt = GetTU17TagNodeCompound(rStream);
            }
            else
            {
                nbt = GetSubstrateTagNodeCompound(rStream);
            }
            return nbt;
        }

        private TagNodeCompound GetSubstrateTagNodeCompound(MemoryStream rStream)
        {
            TagNodeCompound nbt = null;
            if (rStream != null)
            {
                // Any exception while parsing is caught and discarded, leaving nbt null.
                try
                {
                    NbtTree tree = new NbtTree(rStream);
                    nbt = tree.Root;
                }
                catch (Exception ex)
                {

                }

            }
            return nbt;
        }

        private TagNodeCompound GetTU17TagNodeCompound(MemoryStream rStream)
        {
            TagNodeCompound nbt = null;
            if (rStream != null)
            {
                // As on the Substrate path, any exception from the conversion leaves nbt null.
                try
                {

                    TU17Converter converClass = new TU17Converter();
                    nbt = converClass.ConvertFromTU17(rStream);
                }
                catch (Exception ex)
                {

                }
            }
            return nbt;
        }
    }
}
