/*
 * Finds the program's folders and data files, and stores and loads block and biome replacement
 * rules as line-based text. PC-to-console block rules live in the application settings, while
 * every other block direction and all biome rules go to files in the user's application data
 * folder. ConvertBlockReplaceString and CreateBlockReplaceString are inverses for well-formed
 * rules. The class also wraps raw chunk entity bytes in an NBT compound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.Properties;

namespace MCCToolChest.utils
{
    /// <summary>
    /// The program's folders, and the block and biome replacement rules kept per conversion
    /// direction. A block-replace string holds one rule a line:
    /// FromBlock;FromData;Layers;ToBlock;ToData;ToBlockLight, the lists comma-separated.
    /// </summary>
    public static partial class Utils
    {
        /// <summary>
        /// Splitting on both characters makes CRLF and LF text read the same. RemoveEmptyEntries,
        /// used at each split, drops the empty piece between \r and \n.
        /// </summary>
        private static readonly char[] LineBreaks = { '\r', '\n' };

        public static string GetLibraryFolder()
        {
            return FileUtils.CheckFolderSep(Settings.Default.LibraryPath);
        }

        public static string LibraryImagePath()
        {
            return GetLibraryFolder();
        }

        public static string GetBlockReplaceDefFolder()
        {
            return FileUtils.CheckFolderSep(Settings.Default.BRDPath);
        }

        /// <summary>
        /// The PC game's own saves folder.
        /// </summary>
        public static string GetMCSaveFolder()
        {
            // Built from the current user's roaming ApplicationData folder. The path is only
            // composed; nothing checks that it exists.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".minecraft", "saves");
        }

        public static string ReadMCPCFolder()
        {
            // Returns an empty string, not null, when no folder has been saved yet, because
            // ReadDataFile treats a missing file as empty.
            return ReadDataFile("MCPCFolder.txt");
        }

        public static void SaveMCPCFolder(string folder)
        {
            File.WriteAllText(DataFile("MCPCFolder.txt"), folder);
        }

        /// <summary>
        /// The saved rules, or the built-in ones when none are saved. The PC-to-console rules are
        /// kept in the FromPCBlockTranslations setting, which an upgrade clears.
        /// </summary>
        public static List<BlockChange> ReadBlockChanges(ConvertType convertType)
        {
            string text;
            // Only FROM_PC reads the settings store. Any other direction reads a file named after
            // the enum value followed by _Blocks.txt.
            if (convertType == ConvertType.FROM_PC)
            {
                text = Settings.Default.FromPCBlockTranslations;
            }
            else
            {
                text = ReadDataFile(convertType + "_Blocks.txt");
            }
            // Text that is missing or only whitespace falls back to the built-in table for the
            // direction: PC-to-pocket for FROM_PC, pocket-to-PC otherwise.
            if (string.IsNullOrWhiteSpace(text))
            {
                text = (convertType == ConvertType.FROM_PC) ? EnglishText.ALL_BLOCKS_PC_TO_POCKET : EnglishText.ALL_BLOCKS_POCKET_TO_PC;
            }
            return ConvertBlockReplaceString(text);
        }

        public static void SaveBlockChanges(ConvertType convertType, List<BlockChange> blockChanges)
        {
            string text = CreateBlockReplaceString(blockChanges);
            // This must mirror the split in ReadBlockChanges, or saved rules would not be found on
            // the next read. FROM_PC rules persist through Settings.Save and the rest as a file.
            if (convertType == ConvertType.FROM_PC)
            {
                Settings.Default.FromPCBlockTranslations = text;
                Settings.Default.Save();
            }
            else
            {
                File.WriteAllText(DataFile(convertType + "_Blocks.txt"), text);
            }
        }

        /// <summary>
        /// One rule a line: FromBiome;ToBiome.
        /// </summary>
        public static List<BiomeChange> ReadBiomeChanges(ConvertType convertType)
        {
            List<BiomeChange> biomeChanges = new List<BiomeChange>();
            // A missing file reads as empty and gives an empty list. Unlike block rules, biome
            // rules have no built-in fallback.
            foreach (string line in ReadDataFile(convertType + "_Biomes.txt").Split(LineBreaks, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(';');
                if (parts.Length == 2)
                {
                    BiomeChange biomeChange = new BiomeChange();
                    // int.Parse throws FormatException when a two-field line holds a non-number,
                    // so one bad line stops the whole read.
                    biomeChange.FromBiome = int.Parse(parts[0]);
                    biomeChange.ToBiome = int.Parse(parts[1]);
                    biomeChanges.Add(biomeChange);
                }
            }
            return biomeChanges;
        }

        public static void SaveBiomeChanges(ConvertType convertType, List<BiomeChange> biomeChanges)
        {
            StringBuilder text = new StringBuilder();
            foreach (BiomeChange biomeChange in biomeChanges)
            {
                text.AppendLine(biomeChange.FromBiome + ";" + biomeChange.ToBiome);
            }
            File.WriteAllText(DataFile(convertType + "_Biomes.txt"), text.ToString());
        }

        /// <summary>
        /// Lines that do not hold six fields are skipped.
        /// </summary>
        public static List<BlockChange> ConvertBlockReplaceString(string text)
        {
            List<BlockChange> blockChanges = new List<BlockChange>();
            foreach (string line in (text ?? "").Split(LineBreaks, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = line.Split(';');
                if (parts.Length == 6)
                {
                    BlockChange blockChange = new BlockChange();
                    blockChange.FromBlock = int.Parse(parts[0]);
                    blockChange.FromData = IntSringConverter.ConvertFromString(parts[1]);
                    blockChange.Layers = IntSringConverter.ConvertFromString(parts[2]);
                    blockChange.ToBlock = int.Parse(parts[3]);
                    blockChange.ToData = int.Parse(parts[4]);
                    blockChange.ToBlockLight = int.Parse(parts[5]);
                    blockChanges.Add(blockChange);
                }
            }
            return blockChanges;
        }

        public static string CreateBlockReplaceString(List<BlockChange> blockChanges)
        {
            StringBuilder text = new StringBuilder();
            foreach (BlockChange blockChange in blockChanges)
            {
                // For example, FromBlock 1, FromData {0,2}, no Layers, ToBlock 4, ToData 0 and
                // ToBlockLight 0 become 1;0,2;;4;0;0, which reads back as the same rule.
                text.AppendLine(blockChange.FromBlock + ";"
                    + IntSringConverter.ConvertToString(blockChange.FromData.ToArray()) + ";"
                    + IntSringConverter.ConvertToString(blockChange.Layers.ToArray()) + ";"
                    + blockChange.ToBlock + ";" + blockChange.ToData + ";" + blockChange.ToBlockLight);
            }
            return text.ToString();
        }

        /// <summary>
        /// "0a1f" gives { 0x0A, 0x1F }.
        /// </summary>
        public static byte[] ConvertHexStringToByteArray(string hex)
        {
            return NBTExplorer.Windows.Utils.ConvertHexStringToByteArray(hex);
        }

        /// <summary>
        /// Wraps the tags found after a chunk's Entities or TileEntities marker in an unnamed
        /// compound (tag 10, empty name, closing end tag), so that they read as one NBT tree.
        /// </summary>
        public static byte[] AddPreFixPostFix(byte[] data)
        {
            // With 5 data bytes the result is 9 bytes long. Byte 0 is compound tag 10, and bytes
            // 1-2 stay 0 as the big-endian name length. Bytes 3-7 hold the data, and the last byte
            // stays 0 as the end tag.
            byte[] result = new byte[data.Length + 4];
            result[0] = 10;
            Array.Copy(data, 0, result, 3, data.Length);
            return result;
        }

        private static string DataFile(string name)
        {
            return Path.Combine(Application.UserAppDataPath, name);
        }

        private static string ReadDataFile(string name)
        {
            string path = DataFile(name);
            // Trimming drops trailing line breaks and spaces, so a stored folder path comes back
            // exact and a blank file counts as empty.
            return File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
        }
    }
}
