/*
 * Builds two string-keyed lookup tables over one static list of tile entity items: one keyed by
 * each item's PC old and current names, the other by its console name. The constructor fills both
 * in list order. A key already present is skipped rather than overwritten, so the earliest entry
 * yielding a name owns it. Each instance builds its own dictionaries, and both are exposed through
 * settable properties.
 */
using System.Collections.Generic;
using System.Web.UI;
using System.Web.Script.Serialization;
using Substrate.Nbt;

namespace MCCToolChest.model
{
    public class TileEntityLookup
    {
        /// <summary>
        /// Static and shared by every instance, so changes to it reach only tables built
        /// afterwards; each entry is an integer followed by three Res strings, and several entries
        /// pass identical strings and differ only in the integer.
        /// </summary>
        internal static List<TileEntityItem> TE_DATA = new List<TileEntityItem>
        {
            new TileEntityItem(23, Res.TE_ITEM_TRAP, Res.TE_ITEM_TRAP,Res.TEID_TALLYTRAP),
            new TileEntityItem(25, Res.TE_ITEM_DISPENSOR, Res.TE_ITEM_DISPENSOR,Res.TEID_TALLYDISPENSOR),
            new TileEntityItem(36, Res.TE_ITEM_MOVEPISTONOLD, Res.TE_ITEM_MOVEPISTONOLD,Res.TEID_TALLYOLDMOVEPISTONNO),
            new TileEntityItem(52, Res.TE_ITEM_MOBSPAWNER, Res.TE_ITEM_MOBSPAWNER,Res.TEID_TALLYTEMPACCESSLISTMOBS),
            new TileEntityItem(54, Res.TE_ITEM_CHEST, Res.TE_ITEM_CHEST,Res.TEID_TALLYTEMPITEMJOINNBT),
            new TileEntityItem(61, Res.TE_ITEM_FURNACE, Res.TE_ITEM_FURNACE,Res.TEID_TALLYTEMPITEMJOINNBTSNG),
            new TileEntityItem(62, Res.TE_ITEM_FURNACE, Res.TE_ITEM_FURNACE,Res.TEID_TALLYTEMPITEMJOINNBTSNG),
            new TileEntityItem(63, Res.TE_ITEM_SIGN, Res.TE_ITEM_SIGN,Res.TEID_TALLYTEMPTEXTURLROUTING),
            new TileEntityItem(68, Res.TE_ITEM_SIGN, Res.TE_ITEM_SIGN,Res.TEID_TALLYTEMPTEXTURLROUTING),
            new TileEntityItem(84, Res.TE_ITEM_MUSIC, Res.TE_ITEM_MUSIC,Res.TEID_TALLYMUSISNGESSIONS),
            new TileEntityItem(116, Res.TE_ITEM_ENCHTABLE, Res.TE_ITEM_ENCHTABLE,Res.TEID_TALLYSPACEBIGSPACARENA),
            new TileEntityItem(117, Res.TE_ITEM_BREWING, Res.TE_ITEM_BREWING,Res.TEID_TALLYSPACEBIGSPACARENAPLXYMS),
            new TileEntityItem(118, Res.TE_ITEM_BREWING, Res.TE_ITEM_BREWING,Res.TEID_TALLYCAULDRON),
            new TileEntityItem(119, Res.TE_ITEM_ENDPORTAL, Res.TE_ITEM_ENDPORTAL,Res.TEID_TALLYSPACEBIGSPACARENAPLXYMB),
            new TileEntityItem(130, Res.TE_ITEM_ENDERCHEST, Res.TE_ITEM_ENDERCHEST,Res.TEID_TALLYENDERPEARLSUSYED),
            new TileEntityItem(138, Res.TE_ITEM_BEACON, Res.TE_ITEM_BEACON,Res.TEID_TALLYSPACEBIGSPACARENAPLXNBM),
            new TileEntityItem(140, Res.TE_ITEM_PLANTEROVER, Res.TE_ITEM_PLANTEROVER,Res.TEID_TALLYSPACENSILENTREVENGEDEX),
            new TileEntityItem(144, Res.TE_ITEM_MOBHEAD, Res.TE_ITEM_MOBHEAD,Res.TEID_TALLYTEMPTEXTURLROUTINGAPP29),
            new TileEntityItem(146, Res.TE_ITEM_CHEST, Res.TE_ITEM_CHEST,Res.TEID_TALLYTEMPITEMJOINNBT),
            new TileEntityItem(149, Res.TE_ITEM_COMPARATOR, Res.TE_ITEM_COMPARATOR,Res.TEID_TALLYEDLOFNEBCOMXICNTSYX),
            new TileEntityItem(151, Res.TE_ITEM_DAYLIGHTSENSOR, Res.TE_ITEM_DAYLIGHTSENSOR,Res.TEID_TALLYTHEHALLOFPAIN),
            new TileEntityItem(154, Res.TE_ITEM_HOPPER, Res.TE_ITEM_HOPPER,Res.TEID_TALLYINACTIVECHTCEYH4012),
            new TileEntityItem(158, Res.TE_ITEM_DROPPER, Res.TE_ITEM_DROPPER,Res.TEID_TALLYDROPPER),
            new TileEntityItem(176, Res.TE_ITEM_BANNER, Res.TE_ITEM_BANNER,Res.TEID_TALLYCOMHALLOFPAIN),
            new TileEntityItem(177, Res.TE_ITEM_BANNER, Res.TE_ITEM_BANNER,Res.TEID_TALLYCOMHALLOFPAIN),
            new TileEntityItem(209, Res.TE_ITEM_MOVEPISTONNEW, Res.TE_ITEM_MOVEPISTONNEW,Res.TEID_TALLYRECPISTIONS),
        };

        /// <summary>
        /// The two fills are independent of each other; each one assigns a newly created dictionary
        /// to its property.
        /// </summary>
        public TileEntityLookup()
        {
            PopulatePCEntities();
            PopulateConsoleEntities();
        }

        /// <summary>
        /// Keyed by both PCOldName and PCName of each TE_DATA item; the public setter lets the
        /// whole table be replaced after construction.
        /// </summary>
        public Dictionary<string, TileEntityItem> PCEntities { get; set; }

        public Dictionary<string, TileEntityItem> ConsoleEntities { get; set; }
        
        private void PopulatePCEntities()
        {
            this.PCEntities = new Dictionary<string, TileEntityItem>();
            foreach (TileEntityItem te in TE_DATA)
            {
                // The two names are checked separately, so an item whose old and current names
                // match is added once, and a later item never displaces an earlier one under a
                // shared name.
                if (!this.PCEntities.ContainsKey(te.PCOldName))
                {
                    this.PCEntities.Add(te.PCOldName, te);
                }

                if (!this.PCEntities.ContainsKey(te.PCName))
                {
                    this.PCEntities.Add(te.PCName, te);
                }
            }
        }

        private void PopulateConsoleEntities()
        {
            this.ConsoleEntities = new Dictionary<string, TileEntityItem>();
            foreach (TileEntityItem te in TE_DATA)
            {
                // A duplicate console name is skipped instead of letting Add throw
                // ArgumentException; a null name would still make ContainsKey throw
                // ArgumentNullException.
                if (!this.ConsoleEntities.ContainsKey(te.ConsoleName))
                {
                    this.ConsoleEntities.Add(te.ConsoleName, te);
                }
            }
        }
    }
}
