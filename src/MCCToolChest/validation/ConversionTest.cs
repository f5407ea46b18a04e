/*
 * Runs a chunk through a round-trip conversion and writes the result to disk. DoConversionTest
 * sends the bytes through ConvertToPC.ConvertChunk. It then strips a five-byte header, gunzips the
 * rest and passes it to ConvertFromPC.ConvertPCChunkData. The output is gzip-compressed and saved
 * as dataout.chunk in the given folder. The second step's chunk format depends on the static
 * Working.WorldVersionMinor, so that value must be set before a run.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;

using MCCToolChest.model;
using MCCToolChest.MCSBCode;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.utils;

namespace MCCToolChest.validation
{
    public class ConversionTest
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DoConversionTest(byte[] chunk, string path)
        {
            // The first pass's output feeds the second pass, which skips five bytes and then
            // treats the rest as gzip data.
            byte[] converted1 = ConvertPCToConsole(chunk, path);
            byte[] converted2 = Console_To_PC(converted1, path);
            MemoryStream converted3 = NbtEnchantments.EnchantmentIdReader.compress_GZip(converted2);
            WriteBytesToWorld(converted3.ToArray(), path);
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        void WriteBytesToWorld(byte[] chunk, string path)
        {
            // The name is joined with a literal backslash. FileMode.Create truncates any earlier
            // dataout.chunk, so each run replaces the previous output.
            string ChunkFileName = path + "\\dataout.chunk";

            // This runs before File.Open, which throws DirectoryNotFoundException if the folder is
            // missing.
            FileUtils.CreateFolder(path);

            using (BinaryWriter w = new BinaryWriter(File.Open(ChunkFileName, FileMode.Create)))
            {
                w.Write(chunk, 0, chunk.Length);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        byte[] ConvertPCToConsole(byte[] chunk, string path)
        {
            // Entity and overworld conversion are on, while biome replacement, block replacement
            // and data validation are off. Unlike the reverse step, no chunk format is set here.
            ConvertParameters conversionParms = new ConvertParameters();
            conversionParms.ConvertEntities = true;
            conversionParms.ConvertOverworld = true;
            conversionParms.ReplaceBiomes = false;
            conversionParms.ReplaceBlocks = false;
            conversionParms.DataValidation = false;

            ConvertToPC converter = new ConvertToPC();
            return converter.ConvertChunk(chunk, conversionParms);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        byte[] Console_To_PC(byte[] chunk, string path)
        {
            ChunkData cdata = new ChunkData();

            ConvertParameters conversionParms = new ConvertParameters();
            conversionParms.ConvertEntities = true;
            conversionParms.ConvertOverworld = true;
            conversionParms.ReplaceBiomes = false;
            conversionParms.ReplaceBlocks = false;
            conversionParms.DataValidation = false;

            // Minor versions above 7 select the TU17 format, and 8 to 11 also pick a matching
            // TU17Version. For example, 9 gives VERSION_9, while 12 or more keep the default
            // TU17Version. At 7 or below, ChunkFormat is left unset.
            if (Working.WorldVersionMinor > 7)
            {
                conversionParms.ChunkFormat = ConsoleChunkFormat.TU17;

                if (Working.WorldVersionMinor == 8)
                {
                    conversionParms.TU17Version = TU17VersionType.VERSION_8;
                }
                else if (Working.WorldVersionMinor == 9)
                {
                    conversionParms.TU17Version = TU17VersionType.VERSION_9;
                }
                else if (Working.WorldVersionMinor == 10)
                {
                    conversionParms.TU17Version = TU17VersionType.VERSION_10;
                }
                else if (Working.WorldVersionMinor == 11)
                {
                    conversionParms.TU17Version = TU17VersionType.VERSION_11;
                }
            }

            ConvertFromPC converter = new ConvertFromPC();
            // Drops the first five bytes before gunzipping. For example, a 105-byte input passes
            // 100 bytes to DecompressGzipBytes.
            chunk = RegionFiles.RegionFile.DecompressGzipBytes(chunk.Skip(5).ToArray());
            return converter.ConvertPCChunkData(cdata, chunk, conversionParms);
        }
    }
}
