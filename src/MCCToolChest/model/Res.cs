/*
 * Holds tile entity ids as string constants in two groups. Every TEID_ constant is defined as a
 * TE_ITEM_ constant rather than as its own literal. A pair therefore always holds the same string,
 * and a new TE_ITEM_ value carries over to its partner. Being const, the values are compiled into
 * the code that uses them, so that code must be rebuilt after a change.
 */
namespace MCCToolChest.model
{
    /// <summary>
    /// Tile entity ids: the desktop edition's names (TE_ITEM_*) and the console edition's names
    /// (TEID_*), which are the older desktop names. Each value is the id of the block it is paired
    /// with in TileEntityLookup.
    /// </summary>
    public static class Res
    {
        /// <summary>
        /// Only this group holds string literals. Each TEID_ constant below takes its text from one
        /// of these.
        /// </summary>
        public const string TE_ITEM_TRAP = "Trap";
        public const string TE_ITEM_DISPENSOR = "Music";
        public const string TE_ITEM_MOVEPISTONOLD = "Piston";
        public const string TE_ITEM_MOBSPAWNER = "MobSpawner";
        public const string TE_ITEM_CHEST = "Chest";
        public const string TE_ITEM_FURNACE = "Furnace";
        public const string TE_ITEM_SIGN = "Sign";
        public const string TE_ITEM_MUSIC = "RecordPlayer";
        public const string TE_ITEM_ENCHTABLE = "EnchantTable";
        public const string TE_ITEM_BREWING = "Cauldron";
        public const string TE_ITEM_ENDPORTAL = "Airportal";
        public const string TE_ITEM_ENDERCHEST = "EnderChest";
        public const string TE_ITEM_BEACON = "Beacon";
        public const string TE_ITEM_PLANTEROVER = "FlowerPot";
        public const string TE_ITEM_MOBHEAD = "Skull";
        public const string TE_ITEM_COMPARATOR = "Comparator";
        public const string TE_ITEM_DAYLIGHTSENSOR = "DLDetector";
        public const string TE_ITEM_HOPPER = "Hopper";
        public const string TE_ITEM_DROPPER = "Dropper";
        public const string TE_ITEM_BANNER = "Banner";
        public const string TE_ITEM_MOVEPISTONNEW = "EndGateway";

        /// <summary>
        /// Each name here is an alias that yields the same string as the TE_ITEM_ constant it is
        /// set to. Comparing or looking up by value therefore cannot tell a TEID_ name from its
        /// TE_ITEM_ partner. Use the names as they stand.
        /// </summary>
        public const string TEID_TALLYTRAP = TE_ITEM_TRAP;
        public const string TEID_TALLYDISPENSOR = TE_ITEM_DISPENSOR;
        public const string TEID_TALLYOLDMOVEPISTONNO = TE_ITEM_MOVEPISTONOLD;
        public const string TEID_TALLYTEMPACCESSLISTMOBS = TE_ITEM_MOBSPAWNER;
        public const string TEID_TALLYTEMPITEMJOINNBT = TE_ITEM_CHEST;
        public const string TEID_TALLYTEMPITEMJOINNBTSNG = TE_ITEM_FURNACE;
        public const string TEID_TALLYTEMPTEXTURLROUTING = TE_ITEM_SIGN;
        public const string TEID_TALLYMUSISNGESSIONS = TE_ITEM_MUSIC;
        public const string TEID_TALLYSPACEBIGSPACARENA = TE_ITEM_ENCHTABLE;
        /// <summary>
        /// This line and the next are both set to TE_ITEM_BREWING, so two TEID_ names hold one and
        /// the same string.
        /// </summary>
        public const string TEID_TALLYSPACEBIGSPACARENAPLXYMS = TE_ITEM_BREWING;
        public const string TEID_TALLYCAULDRON = TE_ITEM_BREWING;
        public const string TEID_TALLYSPACEBIGSPACARENAPLXYMB = TE_ITEM_ENDPORTAL;
        public const string TEID_TALLYENDERPEARLSUSYED = TE_ITEM_ENDERCHEST;
        public const string TEID_TALLYSPACEBIGSPACARENAPLXNBM = TE_ITEM_BEACON;
        public const string TEID_TALLYSPACENSILENTREVENGEDEX = TE_ITEM_PLANTEROVER;
        public const string TEID_TALLYTEMPTEXTURLROUTINGAPP29 = TE_ITEM_MOBHEAD;
        public const string TEID_TALLYEDLOFNEBCOMXICNTSYX = TE_ITEM_COMPARATOR;
        public const string TEID_TALLYTHEHALLOFPAIN = TE_ITEM_DAYLIGHTSENSOR;
        public const string TEID_TALLYINACTIVECHTCEYH4012 = TE_ITEM_HOPPER;
        public const string TEID_TALLYDROPPER = TE_ITEM_DROPPER;
        public const string TEID_TALLYCOMHALLOFPAIN = TE_ITEM_BANNER;
        /// <summary>
        /// This is the last pair. An added id needs a TE_ITEM_ literal above and a TEID_ alias
        /// here.
        /// </summary>
        public const string TEID_TALLYRECPISTIONS = TE_ITEM_MOVEPISTONNEW;
    }
}
