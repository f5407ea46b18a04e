/*
 * Holds fixed NBT tag names, messages and byte headers, plus game tables that have no initializer
 * and are filled by InitialiseStaticData. The readonly fields are set when the class is first
 * used. InitialiseStaticData reads the dimension names once and uses the same strings as keys in
 * two tables. It then encodes the game-rules index entry and builds the biomes, enchantments,
 * villager careers and drop-down lists. Calling it again replaces each table with a new object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MCCToolChest.controls;
using MCCToolChest.Properties;
using StringLookup;

namespace MCCToolChest.model
{
    /// <summary>
    /// Game tables and fixed names that the whole program reads. The tables are built by
    /// InitialiseStaticData, which the main window calls once at start; the dimension and region
    /// names come from the string table, as the scan-order tables take them.
    /// </summary>
    public static class Constants
    {
        // chunk NBT tag names
        public const string LEVEL_TAG = "Level";
        public const string BLOCKS_TAG = "Blocks";
        public const string DATA_TAG = "Data";
        public const string BLOCK_LIGHT_TAG = "BlockLight";
        public const string X_POS = "xPos";
        public const string Z_POS = "zPos";
        public const string TileEntity_Info_Y = "y";

        /// <summary>
        /// Ending of a console region file in the working folder.
        /// </summary>
        public static readonly string CHUNK_INDEX = StringTable.BtrlP05CKM(39678);

        // members of the DropDownItem entries that the combo boxes bind to
        public const string ComboBoxValue = "Value";
        public const string ComboBoxDisplay = "Text";

        public const string DATATYPE_STRING = "String";
        public const string DATATYPE_XML = "XML";
        public const string DATATYPE_JSON = "JSON";
        public const string DATATYPE_PYTHON = "Python";

        /// <summary>
        /// Read once when the class is first used, so a later change of the Documents folder is not
        /// seen.
        /// </summary>
        public static readonly string DOCUMENTS_FOLDER = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        public const string MSGWorking = "Working...";
        public const string MSGAUPDATED = "An update has been prepared. Restart now to apply it?";
        public const string MSGARESTART = "Restart";

        /// <summary>
        /// Headers of the named list tags "Entities" and "TileEntities" as they stand in chunk
        /// data: tag type 9, the name length (big-endian) and the name.
        /// </summary>
        public static readonly byte[] entitiesSearchBytes = ListTagHeader("Entities");
        /// <summary>
        /// Both headers come from ListTagHeader when the class is first used: "TileEntities" is 12
        /// bytes, which gives 9, 0, 12 and then the name, 15 bytes in all.
        /// </summary>
        public static readonly byte[] TileEntitiesSearchBytes = ListTagHeader("TileEntities");

        /// <summary>
        /// Dimension folder name to the name shown for it.
        /// </summary>
        public static Dictionary<string, string> dimensionNames;

        /// <summary>
        /// The four region files of each dimension, the same names the scan-order tables use.
        /// </summary>
        public static List<string> regionFileNames;

        /// <summary>
        /// Dimension folder name to the number of chunks each of its region files holds: the
        /// overworld uses 27 x 27 chunks of every region file, the nether 9 x 9, the end all 32 x 32.
        /// </summary>
        public static Dictionary<string, int> regionSizes;

        /// <summary>
        /// Keyed by int although biome ids are bytes. Ids 40 to 126 and several above 128 are
        /// absent, so an indexer lookup throws KeyNotFoundException for them.
        /// </summary>
        public static Dictionary<int, Biome> biomeList;

        /// <summary>
        /// Keyed by enchantment id, with gaps (0 to 10, 16 to 22, 32 to 35, 48 to 51, 61, 62, 70,
        /// 71), so an indexer lookup of an absent id throws as well.
        /// </summary>
        public static Dictionary<int, Enchantment> enchantments;

        /// <summary>
        /// Careers of each villager profession, indexed by the Profession value.
        /// </summary>
        public static List<List<string>> careers;

        public static List<DropDownItem> replaceNodeTypeValues;
        public static List<DropDownItem> variableDataTypes;
        public static List<DropDownItem> variableListTypes;

        /// <summary>
        /// Index entry (name, length and offset fields) for the game-rules file that is imported
        /// into the working folder.
        /// </summary>
        public static byte[] grfIndexEntry;

        public static class WebConstants
        {
            /// <summary>
            /// Address of the NBT library web service, from the user settings.
            /// </summary>
            public static string Globals_ws
            {
                // Read from Settings.Default on every access, so a changed setting applies to the
                // next read.
                get { return Settings.Default.LibraryServiceAddress; }
            }

            public static class Procedures
            {
                public const string GetLibraryItems = "GetLibraryItems";
                public const string GetLibraryItems_json = "GetLibraryItems_json";
            }
        }

        // item ids the enchantment table refers to
        static readonly short[] helmets = { 298, 302, 306, 310, 314 };
        static readonly short[] chestplates = { 299, 303, 307, 311, 315 };
        static readonly short[] leggings = { 300, 304, 308, 312, 316 };
        static readonly short[] boots = { 301, 305, 309, 313, 317 };
        static readonly short[] swords = { 267, 268, 272, 276, 283 };
        static readonly short[] axes = { 258, 271, 275, 279, 286 };
        static readonly short[] pickaxes = { 257, 270, 274, 278, 285 };
        static readonly short[] shovels = { 256, 269, 273, 277, 284 };
        static readonly short[] hoes = { 290, 291, 292, 293, 294 };
        static readonly short[] bow = { 261 };
        static readonly short[] fishingRod = { 346 };
        static readonly short[] otherTools = { 259, 359, 398, 442, 443 };
        /// <summary>
        /// 443 also stands in otherTools; Distinct in the Curse of Vanishing list removes that
        /// repeat.
        /// </summary>
        static readonly short[] wearable = { 397, 443 };
        static readonly short[] enchantedBook = { 403 };

        /// <summary>
        /// Each call creates new objects for every table it sets, and code that kept a reference to
        /// an earlier table keeps the old one.
        /// </summary>
        public static void InitialiseStaticData()
        {
            // Each of these is read once and used as a key in both dimensionNames and regionSizes,
            // so the two tables have the same keys.
            string overworld = StringTable.BtrlP05CKM(9726);
            string nether = StringTable.BtrlP05CKM(9742);
            string end = StringTable.BtrlP05CKM(9756);

            dimensionNames = new Dictionary<string, string>
            {
                { overworld, "Overworld" },
                { nether, "Nether" },
                { end, "The End" }
            };

            regionFileNames = new List<string>
            {
                StringTable.BtrlP05CKM(9892),
                StringTable.BtrlP05CKM(9812),
                StringTable.BtrlP05CKM(9852),
                StringTable.BtrlP05CKM(9768)
            };

            // Chunk counts per region file: 27 * 27 = 729, 9 * 9 = 81 and 32 * 32 = 1024.
            regionSizes = new Dictionary<string, int>
            {
                { overworld, 27 * 27 },
                { nether, 9 * 9 },
                { end, 32 * 32 }
            };

            // 144 bytes: the name fills from the start of the first 128, and the last 16 are left
            // at zero here. The name is trimmed of leading slashes and backslashes, then encoded
            // as UTF-16 big-endian at two bytes per character. A 10-character name fills 20 bytes,
            // and anything past 64 characters is cut.
            grfIndexEntry = new byte[144];
            byte[] grfName = Encoding.BigEndianUnicode.GetBytes(StringTable.GetString(41488).TrimStart('\\', '/'));
            Array.Copy(grfName, grfIndexEntry, Math.Min(grfName.Length, 128));

            InitialiseBiomes();
            InitialiseEnchantments();

            // List index 0 to 5 is the Profession value; indexing outside that range throws
            // ArgumentOutOfRangeException.
            careers = new List<List<string>>
            {
                new List<string> { "Farmer", "Fisherman", "Shepherd", "Fletcher" },
                new List<string> { "Librarian", "Cartographer" },
                new List<string> { "Cleric" },
                new List<string> { "Armorer", "Weapon Smith", "Tool Smith" },
                new List<string> { "Butcher", "Leatherworker" },
                new List<string> { "Nitwit" }
            };

            // Twelve choices in display order; the last is NBT text rather than a single tag type.
            replaceNodeTypeValues = new List<DropDownItem>
            {
                new DropDownItem("", "TAG_BYTE", "Byte"),
                new DropDownItem("", "TAG_SHORT", "Short"),
                new DropDownItem("", "TAG_INT", "Int"),
                new DropDownItem("", "TAG_LONG", "Long"),
                new DropDownItem("", "TAG_FLOAT", "Float"),
                new DropDownItem("", "TAG_DOUBLE", "Double"),
                new DropDownItem("", "TAG_STRING", "String"),
                new DropDownItem("", "TAG_BYTE_ARRAY", "Byte Array"),
                new DropDownItem("", "TAG_INT_ARRAY", "Int Array"),
                new DropDownItem("", "TAG_LIST", "List"),
                new DropDownItem("", "TAG_COMPOUND", "Compound"),
                new DropDownItem("", "NBT_STRING", "NBT Text")
            };

            variableListTypes = new List<DropDownItem>
            {
                new DropDownItem("", "Byte", "Byte"),
                new DropDownItem("", "Short", "Short"),
                new DropDownItem("", "Int", "Int"),
                new DropDownItem("", "Long", "Long"),
                new DropDownItem("", "Float", "Float"),
                new DropDownItem("", "Double", "Double"),
                new DropDownItem("", "String", "String")
            };

            // the value types SearchReplaceVariable.ToVariable converts, then the text types
            variableDataTypes = new List<DropDownItem>(variableListTypes.Where(t => t.Value != "String"))
            {
                new DropDownItem("", "<byte list type>", "Byte Array"),
                new DropDownItem("", "<int list type>", "Int Array"),
                new DropDownItem("", "List", "List"),
                new DropDownItem("", DATATYPE_STRING, "String"),
                new DropDownItem("", DATATYPE_XML, "XML"),
                new DropDownItem("", DATATYPE_JSON, "JSON"),
                new DropDownItem("", DATATYPE_PYTHON, "Python")
            };
        }

        /// <summary>
        /// Ids 0 to 39, 127 and a sparse set from 129 to 167, 62 biomes in all.
        /// </summary>
        private static void InitialiseBiomes()
        {
            // A new dictionary on each call, so a second call keeps no stale entries.
            biomeList = new Dictionary<int, Biome>();
            AddBiome(0, "Ocean", 0x000070);
            AddBiome(1, "Plains", 0x8DB360);
            AddBiome(2, "Desert", 0xFA9418);
            AddBiome(3, "Extreme Hills", 0x606060);
            AddBiome(4, "Forest", 0x056621);
            AddBiome(5, "Taiga", 0x0B6659);
            AddBiome(6, "Swampland", 0x07F9B2);
            AddBiome(7, "River", 0x0000FF);
            AddBiome(8, "Hell", 0xFF0000);
            AddBiome(9, "The End", 0x8080FF);
            AddBiome(10, "Frozen Ocean", 0x9090A0);
            AddBiome(11, "Frozen River", 0xA0A0FF);
            AddBiome(12, "Ice Plains", 0xFFFFFF);
            AddBiome(13, "Ice Mountains", 0xA0A0A0);
            AddBiome(14, "Mushroom Island", 0xFF00FF);
            AddBiome(15, "Mushroom Island Shore", 0xA000FF);
            AddBiome(16, "Beach", 0xFADE55);
            AddBiome(17, "Desert Hills", 0xD25F12);
            AddBiome(18, "Forest Hills", 0x22551C);
            AddBiome(19, "Taiga Hills", 0x163933);
            AddBiome(20, "Extreme Hills Edge", 0x72789A);
            AddBiome(21, "Jungle", 0x537B09);
            AddBiome(22, "Jungle Hills", 0x2C4205);
            AddBiome(23, "Jungle Edge", 0x628B17);
            AddBiome(24, "Deep Ocean", 0x000030);
            AddBiome(25, "Stone Beach", 0xA2A284);
            AddBiome(26, "Cold Beach", 0xFAF0C0);
            AddBiome(27, "Birch Forest", 0x307444);
            AddBiome(28, "Birch Forest Hills", 0x1F5F32);
            AddBiome(29, "Roofed Forest", 0x40511A);
            AddBiome(30, "Cold Taiga", 0x31554A);
            AddBiome(31, "Cold Taiga Hills", 0x243F36);
            AddBiome(32, "Mega Taiga", 0x596651);
            AddBiome(33, "Mega Taiga Hills", 0x454F3E);
            AddBiome(34, "Extreme Hills+", 0x507050);
            AddBiome(35, "Savanna", 0xBDB25F);
            AddBiome(36, "Savanna Plateau", 0xA79D64);
            AddBiome(37, "Mesa", 0xD94515);
            AddBiome(38, "Mesa Plateau F", 0xB09765);
            AddBiome(39, "Mesa Plateau", 0xCA8C65);
            AddBiome(127, "The Void", 0x000000);
            AddBiome(129, "Sunflower Plains", 0xB5DB88);
            AddBiome(130, "Desert M", 0xFFBC40);
            AddBiome(131, "Extreme Hills M", 0x888888);
            AddBiome(132, "Flower Forest", 0x2D8E49);
            AddBiome(133, "Taiga M", 0x338E81);
            AddBiome(134, "Swampland M", 0x2FFFDA);
            AddBiome(140, "Ice Plains Spikes", 0xB4DCDC);
            AddBiome(149, "Jungle M", 0x7BA331);
            AddBiome(151, "Jungle Edge M", 0x8AB33F);
            AddBiome(155, "Birch Forest M", 0x589C6C);
            AddBiome(156, "Birch Forest Hills M", 0x47875A);
            AddBiome(157, "Roofed Forest M", 0x687942);
            AddBiome(158, "Cold Taiga M", 0x597D72);
            AddBiome(160, "Mega Spruce Taiga", 0x818E79);
            AddBiome(161, "Mega Spruce Taiga Hills", 0x6D7766);
            AddBiome(162, "Extreme Hills+ M", 0x789878);
            AddBiome(163, "Savanna M", 0xE5DA87);
            AddBiome(164, "Savanna Plateau M", 0xCFC58C);
            AddBiome(165, "Mesa (Bryce)", 0xFF6D3D);
            AddBiome(166, "Mesa Plateau F M", 0xD8BF8D);
            AddBiome(167, "Mesa Plateau M", 0xF2B48D);
        }

        /// <summary>
        /// Assigns through the indexer, so a repeated id replaces the earlier biome instead of
        /// throwing.
        /// </summary>
        private static void AddBiome(byte id, string name, int color)
        {
            biomeList[id] = new Biome(id, name, color);
        }

        private static void InitialiseEnchantments()
        {
            // armour has 20 ids and digging has 15. damageable adds swords, hoes, bow, fishing rod
            // and other tools to them, 52 ids in all.
            short[] armour = helmets.Concat(chestplates).Concat(leggings).Concat(boots).ToArray();
            short[] digging = pickaxes.Concat(shovels).Concat(axes).ToArray();
            short[] damageable = armour.Concat(swords).Concat(digging).Concat(hoes).Concat(bow)
                .Concat(fishingRod).Concat(otherTools).ToArray();

            enchantments = new Dictionary<int, Enchantment>();
            AddEnchantment(0, "Protection", 4, armour);
            AddEnchantment(1, "Fire Protection", 4, armour);
            AddEnchantment(2, "Feather Falling", 4, boots);
            AddEnchantment(3, "Blast Protection", 4, armour);
            AddEnchantment(4, "Projectile Protection", 4, armour);
            AddEnchantment(5, "Respiration", 3, helmets);
            AddEnchantment(6, "Aqua Affinity", 1, helmets);
            AddEnchantment(7, "Thorns", 3, armour);
            AddEnchantment(8, "Depth Strider", 3, boots);
            AddEnchantment(9, "Frost Walker", 2, boots);
            AddEnchantment(10, "Curse of Binding", 1, armour.Concat(wearable).ToArray());
            AddEnchantment(16, "Sharpness", 5, swords.Concat(axes).ToArray());
            AddEnchantment(17, "Smite", 5, swords.Concat(axes).ToArray());
            AddEnchantment(18, "Bane of Arthropods", 5, swords.Concat(axes).ToArray());
            AddEnchantment(19, "Knockback", 2, swords);
            AddEnchantment(20, "Fire Aspect", 2, swords);
            AddEnchantment(21, "Looting", 3, swords);
            AddEnchantment(22, "Sweeping Edge", 3, swords);
            // 359 is also in otherTools; only Efficiency adds it to the 15 digging ids.
            AddEnchantment(32, "Efficiency", 5, digging.Concat(new short[] { 359 }).ToArray());
            AddEnchantment(33, "Silk Touch", 1, digging);
            AddEnchantment(34, "Unbreaking", 3, damageable);
            AddEnchantment(35, "Fortune", 3, digging);
            AddEnchantment(48, "Power", 5, bow);
            AddEnchantment(49, "Punch", 2, bow);
            AddEnchantment(50, "Flame", 1, bow);
            AddEnchantment(51, "Infinity", 1, bow);
            AddEnchantment(61, "Luck of the Sea", 3, fishingRod);
            AddEnchantment(62, "Lure", 3, fishingRod);
            AddEnchantment(70, "Mending", 1, damageable);
            // damageable (52 ids) plus wearable gives 54 ids. 443 is in both otherTools and
            // wearable, so Distinct leaves 53, and AddEnchantment then adds the book id for 54.
            AddEnchantment(71, "Curse of Vanishing", 1, damageable.Concat(wearable).Distinct().ToArray());
        }

        /// <summary>
        /// Every enchantment also applies to enchanted books.
        /// </summary>
        private static void AddEnchantment(short id, string name, int maxLevel, short[] items)
        {
            // Each item list gets book id 403 at its end, and the short id widens to the int key.
            // Indexer assignment lets a repeated id replace the earlier entry.
            enchantments[id] = new Enchantment(id, name, maxLevel, items.Concat(enchantedBook).ToList());
        }

        /// <summary>
        /// Writes tag type 9, then the UTF-8 byte length as two bytes with the high byte first,
        /// then the name. "Entities" is 8 bytes, which gives 9, 0, 8 and the eight name bytes, 11
        /// in all.
        /// </summary>
        private static byte[] ListTagHeader(string name)
        {
            byte[] nameBytes = Encoding.UTF8.GetBytes(name);
            byte[] header = new byte[3 + nameBytes.Length];
            header[0] = 9;
            // Each cast keeps only the low eight bits of its value: a 300-byte name gives 1 and
            // 44, and a length above 65535 loses its higher bits.
            header[1] = (byte)(nameBytes.Length >> 8);
            header[2] = (byte)nameBytes.Length;
            nameBytes.CopyTo(header, 3);
            return header;
        }
    }
}
