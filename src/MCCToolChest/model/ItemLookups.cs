/*
 * Builds a fixed table of items in two static dictionaries, one keyed by name and one keyed by
 * numeric id. The static constructor fills the name table with 205 entries. Each key is the same
 * string the entry passes as the item's second constructor argument, and every string is fetched
 * from StringLookup.StringTable by index. The id table stays null until LoadItemsById builds it by
 * walking every value in the name table, so that call must come after any change to the name table
 * and before anyone reads ItemsById. Both properties return the live dictionaries rather than
 * copies, so a change made through either one is seen by every caller.
 */
namespace MCCToolChest.model
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Has no instance members. All state lives in the two static fields below and is shared by
    /// every user of the type.
    /// </summary>
    public class ItemLookups
    {
        /// <summary>
        /// Id-keyed view of the same items, built from itemsByName by LoadItemsById. It is null
        /// from type initialization until the first call, and each later call replaces it with a
        /// new dictionary.
        /// </summary>
        private static Dictionary<int, Item> itemsById;
        /// <summary>
        /// Name-keyed master table. It is created and filled once in the static constructor and
        /// never reassigned elsewhere in this class, so it is the only source the id table is
        /// derived from.
        /// </summary>
        private static Dictionary<string, Item> itemsByName;

        /// <summary>
        /// Returns the same dictionary instance on every read. An Add or Remove done by a caller
        /// changes the table that every other caller sees, and also changes what the next
        /// LoadItemsById call indexes. Reading this property runs the static constructor first if
        /// needed, so the result is never null.
        /// </summary>
        public static Dictionary<string, Item> ItemsByName
        {
            // NoInlining tells the JIT to keep this getter as a real call instead of folding its
            // body into callers. Apart from that, it behaves as a plain field read.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return itemsByName;
            }
        }

        /// <summary>
        /// Unlike ItemsByName, this can return null, and does until LoadItemsById has run at least
        /// once. A caller that kept the reference from before a rebuild still holds the old
        /// dictionary, which this class no longer updates.
        /// </summary>
        public static Dictionary<int, Item> ItemsById
        {
            // Same JIT hint as the name getter; the only observable effect is that the getter
            // stays a separate call.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return itemsById;
            }
        }

        /// <summary>
        /// Rebuilds the id table from scratch by copying every value of the name table under its
        /// Id, so each call reflects the name table as it stands at that moment. The field is
        /// assigned before the loop, so if two items report the same Id, Add throws
        /// ArgumentException and itemsById is left holding the partly filled new dictionary rather
        /// than the previous one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void LoadItemsById()
        {
            // The field points at the new, empty dictionary before any item is added, so a read of
            // ItemsById during the loop returns an incomplete table.
            itemsById = new Dictionary<int, Item>();
            // The Dictionary does not specify the order in which it enumerates its values. Order
            // does not matter here, because each item lands under its own key. When all Ids
            // differ, the new table's Count equals the name table's Count, which is 205 for the
            // shown entries if each Item's Id returns the number passed as its first constructor
            // argument.
            foreach (Item item in itemsByName.Values)
            {
                // Add, not the indexer, is used, so a second item with an Id already present
                // throws ArgumentException instead of silently replacing the first, and the loop
                // stops there.
                itemsById.Add(item.Id, item);
            }
        }

        /// <summary>
        /// Runs once, before the first access to any static member of ItemLookups, so both
        /// properties and LoadItemsById always find a filled name table. If any Add below throws,
        /// the runtime wraps the error in TypeInitializationException and every later use of the
        /// type throws again, leaving the whole table unusable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ItemLookups()
        {
            // Marks the id table as not yet built. LoadItemsById is the only place that assigns it
            // a dictionary.
            itemsById = null;
            // Uses the default string comparer, which is ordinal and case-sensitive, so a name
            // lookup must match the table string exactly, including letter case.
            itemsByName = new Dictionary<string, Item>();
            // Every entry follows one pattern: fetch a string by index, use it as the key, and
            // pass the same index again so the item's second argument equals its key, with a third
            // index supplying the third argument. Here id 256 starts a run that rises by one per
            // entry up to 448.
            itemsByName.Add(StringLookup.StringTable.GetString(88316), new Item(256, StringLookup.StringTable.GetString(88316), StringLookup.StringTable.GetString(88362)));
            // Keys must be non-null and distinct across the whole table. Dictionary.Add throws
            // ArgumentNullException for a null key and ArgumentException for a repeated one, and
            // either one aborts type initialization.
            itemsByName.Add(StringLookup.StringTable.GetString(88388), new Item(257, StringLookup.StringTable.GetString(88388), StringLookup.StringTable.GetString(88436)));
            itemsByName.Add(StringLookup.StringTable.GetString(88464), new Item(258, StringLookup.StringTable.GetString(88464), StringLookup.StringTable.GetString(88504)));
            itemsByName.Add(StringLookup.StringTable.GetString(88524), new Item(259, StringLookup.StringTable.GetString(88524), StringLookup.StringTable.GetString(88578)));
            itemsByName.Add(StringLookup.StringTable.GetString(88612), new Item(260, StringLookup.StringTable.GetString(88612), StringLookup.StringTable.GetString(88646)));
            itemsByName.Add(StringLookup.StringTable.GetString(88660), new Item(261, StringLookup.StringTable.GetString(88660), StringLookup.StringTable.GetString(88690)));
            // The string indices do not form one ascending run. This entry and a number of later
            // ones take both their key and their third argument from lower positions of
            // StringLookup.StringTable, while their ids keep the running sequence, here 262.
            itemsByName.Add(StringLookup.StringTable.GetString(49898), new Item(262, StringLookup.StringTable.GetString(49898), StringLookup.StringTable.GetString(5576)));
            itemsByName.Add(StringLookup.StringTable.GetString(88700), new Item(263, StringLookup.StringTable.GetString(88700), StringLookup.StringTable.GetString(88732)));
            itemsByName.Add(StringLookup.StringTable.GetString(88744), new Item(264, StringLookup.StringTable.GetString(88744), StringLookup.StringTable.GetString(88782)));
            itemsByName.Add(StringLookup.StringTable.GetString(88800), new Item(265, StringLookup.StringTable.GetString(88800), StringLookup.StringTable.GetString(88844)));
            itemsByName.Add(StringLookup.StringTable.GetString(88868), new Item(266, StringLookup.StringTable.GetString(88868), StringLookup.StringTable.GetString(88912)));
            itemsByName.Add(StringLookup.StringTable.GetString(88936), new Item(267, StringLookup.StringTable.GetString(88936), StringLookup.StringTable.GetString(88980)));
            itemsByName.Add(StringLookup.StringTable.GetString(89004), new Item(268, StringLookup.StringTable.GetString(89004), StringLookup.StringTable.GetString(89052)));
            itemsByName.Add(StringLookup.StringTable.GetString(89080), new Item(269, StringLookup.StringTable.GetString(89080), StringLookup.StringTable.GetString(89130)));
            itemsByName.Add(StringLookup.StringTable.GetString(89160), new Item(270, StringLookup.StringTable.GetString(89160), StringLookup.StringTable.GetString(89212)));
            itemsByName.Add(StringLookup.StringTable.GetString(89244), new Item(271, StringLookup.StringTable.GetString(89244), StringLookup.StringTable.GetString(89288)));
            itemsByName.Add(StringLookup.StringTable.GetString(89312), new Item(272, StringLookup.StringTable.GetString(89312), StringLookup.StringTable.GetString(89358)));
            itemsByName.Add(StringLookup.StringTable.GetString(89384), new Item(273, StringLookup.StringTable.GetString(89384), StringLookup.StringTable.GetString(89432)));
            itemsByName.Add(StringLookup.StringTable.GetString(89460), new Item(274, StringLookup.StringTable.GetString(89460), StringLookup.StringTable.GetString(89510)));
            itemsByName.Add(StringLookup.StringTable.GetString(89540), new Item(275, StringLookup.StringTable.GetString(89540), StringLookup.StringTable.GetString(89582)));
            itemsByName.Add(StringLookup.StringTable.GetString(89604), new Item(276, StringLookup.StringTable.GetString(89604), StringLookup.StringTable.GetString(89654)));
            itemsByName.Add(StringLookup.StringTable.GetString(89684), new Item(277, StringLookup.StringTable.GetString(89684), StringLookup.StringTable.GetString(89736)));
            itemsByName.Add(StringLookup.StringTable.GetString(89768), new Item(278, StringLookup.StringTable.GetString(89768), StringLookup.StringTable.GetString(89822)));
            itemsByName.Add(StringLookup.StringTable.GetString(89856), new Item(279, StringLookup.StringTable.GetString(89856), StringLookup.StringTable.GetString(89902)));
            itemsByName.Add(StringLookup.StringTable.GetString(89928), new Item(280, StringLookup.StringTable.GetString(89928), StringLookup.StringTable.GetString(89962)));
            itemsByName.Add(StringLookup.StringTable.GetString(89976), new Item(281, StringLookup.StringTable.GetString(89976), StringLookup.StringTable.GetString(90008)));
            itemsByName.Add(StringLookup.StringTable.GetString(90020), new Item(282, StringLookup.StringTable.GetString(90020), StringLookup.StringTable.GetString(90070)));
            itemsByName.Add(StringLookup.StringTable.GetString(90100), new Item(283, StringLookup.StringTable.GetString(90100), StringLookup.StringTable.GetString(90148)));
            itemsByName.Add(StringLookup.StringTable.GetString(90176), new Item(284, StringLookup.StringTable.GetString(90176), StringLookup.StringTable.GetString(90226)));
            itemsByName.Add(StringLookup.StringTable.GetString(90256), new Item(285, StringLookup.StringTable.GetString(90256), StringLookup.StringTable.GetString(90308)));
            itemsByName.Add(StringLookup.StringTable.GetString(90340), new Item(286, StringLookup.StringTable.GetString(90340), StringLookup.StringTable.GetString(90384)));
            // Only the third argument breaks the local pattern here: it comes from a lower index
            // than its neighbours, while the key index and the id, 287, stay in sequence.
            itemsByName.Add(StringLookup.StringTable.GetString(90408), new Item(287, StringLookup.StringTable.GetString(90408), StringLookup.StringTable.GetString(88240)));
            itemsByName.Add(StringLookup.StringTable.GetString(90444), new Item(288, StringLookup.StringTable.GetString(90444), StringLookup.StringTable.GetString(90482)));
            itemsByName.Add(StringLookup.StringTable.GetString(90500), new Item(289, StringLookup.StringTable.GetString(90500), StringLookup.StringTable.GetString(90542)));
            itemsByName.Add(StringLookup.StringTable.GetString(90564), new Item(290, StringLookup.StringTable.GetString(90564), StringLookup.StringTable.GetString(90608)));
            itemsByName.Add(StringLookup.StringTable.GetString(90632), new Item(291, StringLookup.StringTable.GetString(90632), StringLookup.StringTable.GetString(90674)));
            itemsByName.Add(StringLookup.StringTable.GetString(90696), new Item(292, StringLookup.StringTable.GetString(90696), StringLookup.StringTable.GetString(90736)));
            itemsByName.Add(StringLookup.StringTable.GetString(90756), new Item(293, StringLookup.StringTable.GetString(90756), StringLookup.StringTable.GetString(90802)));
            itemsByName.Add(StringLookup.StringTable.GetString(90828), new Item(294, StringLookup.StringTable.GetString(90828), StringLookup.StringTable.GetString(90872)));
            itemsByName.Add(StringLookup.StringTable.GetString(90896), new Item(295, StringLookup.StringTable.GetString(90896), StringLookup.StringTable.GetString(90942)));
            itemsByName.Add(StringLookup.StringTable.GetString(65402), new Item(296, StringLookup.StringTable.GetString(65402), StringLookup.StringTable.GetString(65436)));
            itemsByName.Add(StringLookup.StringTable.GetString(90956), new Item(297, StringLookup.StringTable.GetString(90956), StringLookup.StringTable.GetString(90990)));
            itemsByName.Add(StringLookup.StringTable.GetString(91004), new Item(298, StringLookup.StringTable.GetString(91004), StringLookup.StringTable.GetString(91056)));
            itemsByName.Add(StringLookup.StringTable.GetString(91082), new Item(299, StringLookup.StringTable.GetString(91082), StringLookup.StringTable.GetString(91142)));
            itemsByName.Add(StringLookup.StringTable.GetString(91172), new Item(300, StringLookup.StringTable.GetString(91172), StringLookup.StringTable.GetString(91228)));
            itemsByName.Add(StringLookup.StringTable.GetString(91258), new Item(301, StringLookup.StringTable.GetString(91258), StringLookup.StringTable.GetString(91308)));
            itemsByName.Add(StringLookup.StringTable.GetString(91338), new Item(302, StringLookup.StringTable.GetString(91338), StringLookup.StringTable.GetString(91394)));
            itemsByName.Add(StringLookup.StringTable.GetString(91422), new Item(303, StringLookup.StringTable.GetString(91422), StringLookup.StringTable.GetString(91486)));
            itemsByName.Add(StringLookup.StringTable.GetString(91522), new Item(304, StringLookup.StringTable.GetString(91522), StringLookup.StringTable.GetString(91582)));
            itemsByName.Add(StringLookup.StringTable.GetString(91614), new Item(305, StringLookup.StringTable.GetString(91614), StringLookup.StringTable.GetString(91668)));
            itemsByName.Add(StringLookup.StringTable.GetString(91694), new Item(306, StringLookup.StringTable.GetString(91694), StringLookup.StringTable.GetString(91740)));
            itemsByName.Add(StringLookup.StringTable.GetString(91766), new Item(307, StringLookup.StringTable.GetString(91766), StringLookup.StringTable.GetString(91820)));
            itemsByName.Add(StringLookup.StringTable.GetString(91854), new Item(308, StringLookup.StringTable.GetString(91854), StringLookup.StringTable.GetString(91904)));
            itemsByName.Add(StringLookup.StringTable.GetString(91934), new Item(309, StringLookup.StringTable.GetString(91934), StringLookup.StringTable.GetString(91978)));
            itemsByName.Add(StringLookup.StringTable.GetString(92002), new Item(310, StringLookup.StringTable.GetString(92002), StringLookup.StringTable.GetString(92054)));
            // No entry refers to another while the table is being filled. Reordering these Add
            // calls changes only the order LoadItemsById happens to walk, not the contents of
            // either table.
            itemsByName.Add(StringLookup.StringTable.GetString(92086), new Item(311, StringLookup.StringTable.GetString(92086), StringLookup.StringTable.GetString(92146)));
            itemsByName.Add(StringLookup.StringTable.GetString(92186), new Item(312, StringLookup.StringTable.GetString(92186), StringLookup.StringTable.GetString(92242)));
            itemsByName.Add(StringLookup.StringTable.GetString(92278), new Item(313, StringLookup.StringTable.GetString(92278), StringLookup.StringTable.GetString(92328)));
            itemsByName.Add(StringLookup.StringTable.GetString(92358), new Item(314, StringLookup.StringTable.GetString(92358), StringLookup.StringTable.GetString(92408)));
            itemsByName.Add(StringLookup.StringTable.GetString(92438), new Item(315, StringLookup.StringTable.GetString(92438), StringLookup.StringTable.GetString(92496)));
            itemsByName.Add(StringLookup.StringTable.GetString(92534), new Item(316, StringLookup.StringTable.GetString(92534), StringLookup.StringTable.GetString(92588)));
            itemsByName.Add(StringLookup.StringTable.GetString(92622), new Item(317, StringLookup.StringTable.GetString(92622), StringLookup.StringTable.GetString(92670)));
            itemsByName.Add(StringLookup.StringTable.GetString(92698), new Item(318, StringLookup.StringTable.GetString(92698), StringLookup.StringTable.GetString(92732)));
            itemsByName.Add(StringLookup.StringTable.GetString(92746), new Item(319, StringLookup.StringTable.GetString(92746), StringLookup.StringTable.GetString(92786)));
            itemsByName.Add(StringLookup.StringTable.GetString(92814), new Item(320, StringLookup.StringTable.GetString(92814), StringLookup.StringTable.GetString(92868)));
            itemsByName.Add(StringLookup.StringTable.GetString(49720), new Item(321, StringLookup.StringTable.GetString(49720), StringLookup.StringTable.GetString(5556)));
            itemsByName.Add(StringLookup.StringTable.GetString(92902), new Item(322, StringLookup.StringTable.GetString(92902), StringLookup.StringTable.GetString(92950)));
            itemsByName.Add(StringLookup.StringTable.GetString(60892), new Item(323, StringLookup.StringTable.GetString(60892), StringLookup.StringTable.GetString(40402)));
            itemsByName.Add(StringLookup.StringTable.GetString(65670), new Item(324, StringLookup.StringTable.GetString(65670), StringLookup.StringTable.GetString(65716)));
            itemsByName.Add(StringLookup.StringTable.GetString(92978), new Item(325, StringLookup.StringTable.GetString(92978), StringLookup.StringTable.GetString(93014)));
            itemsByName.Add(StringLookup.StringTable.GetString(93030), new Item(326, StringLookup.StringTable.GetString(93030), StringLookup.StringTable.GetString(93078)));
            itemsByName.Add(StringLookup.StringTable.GetString(93106), new Item(327, StringLookup.StringTable.GetString(93106), StringLookup.StringTable.GetString(93152)));
            // The ids stay contiguous at this point, with 328 directly after 327. Every id from
            // 256 to 448 appears exactly once in this table.
            itemsByName.Add(StringLookup.StringTable.GetString(49142), new Item(328, StringLookup.StringTable.GetString(49142), StringLookup.StringTable.GetString(6656)));
            itemsByName.Add(StringLookup.StringTable.GetString(93178), new Item(329, StringLookup.StringTable.GetString(93178), StringLookup.StringTable.GetString(93214)));
            itemsByName.Add(StringLookup.StringTable.GetString(66140), new Item(330, StringLookup.StringTable.GetString(66140), StringLookup.StringTable.GetString(66182)));
            itemsByName.Add(StringLookup.StringTable.GetString(93230), new Item(331, StringLookup.StringTable.GetString(93230), StringLookup.StringTable.GetString(93270)));
            itemsByName.Add(StringLookup.StringTable.GetString(50038), new Item(332, StringLookup.StringTable.GetString(50038), StringLookup.StringTable.GetString(5590)));
            itemsByName.Add(StringLookup.StringTable.GetString(49448), new Item(333, StringLookup.StringTable.GetString(49448), StringLookup.StringTable.GetString(6608)));
            itemsByName.Add(StringLookup.StringTable.GetString(93290), new Item(334, StringLookup.StringTable.GetString(93290), StringLookup.StringTable.GetString(93328)));
            itemsByName.Add(StringLookup.StringTable.GetString(93346), new Item(335, StringLookup.StringTable.GetString(93346), StringLookup.StringTable.GetString(93392)));
            itemsByName.Add(StringLookup.StringTable.GetString(93404), new Item(336, StringLookup.StringTable.GetString(93404), StringLookup.StringTable.GetString(93438)));
            itemsByName.Add(StringLookup.StringTable.GetString(93452), new Item(337, StringLookup.StringTable.GetString(93452), StringLookup.StringTable.GetString(66884)));
            itemsByName.Add(StringLookup.StringTable.GetString(66896), new Item(338, StringLookup.StringTable.GetString(66896), StringLookup.StringTable.GetString(66930)));
            itemsByName.Add(StringLookup.StringTable.GetString(93494), new Item(339, StringLookup.StringTable.GetString(93494), StringLookup.StringTable.GetString(93528)));
            itemsByName.Add(StringLookup.StringTable.GetString(93542), new Item(340, StringLookup.StringTable.GetString(93542), StringLookup.StringTable.GetString(93574)));
            itemsByName.Add(StringLookup.StringTable.GetString(93586), new Item(341, StringLookup.StringTable.GetString(93586), StringLookup.StringTable.GetString(93630)));
            // This entry and the next take their keys from lower indices, but their third
            // arguments, 93652 and 93694, fall inside the ascending run the surrounding entries
            // use.
            itemsByName.Add(StringLookup.StringTable.GetString(49182), new Item(342, StringLookup.StringTable.GetString(49182), StringLookup.StringTable.GetString(93652)));
            itemsByName.Add(StringLookup.StringTable.GetString(49234), new Item(343, StringLookup.StringTable.GetString(49234), StringLookup.StringTable.GetString(93694)));
            itemsByName.Add(StringLookup.StringTable.GetString(50160), new Item(344, StringLookup.StringTable.GetString(50160), StringLookup.StringTable.GetString(5502)));
            itemsByName.Add(StringLookup.StringTable.GetString(93740), new Item(345, StringLookup.StringTable.GetString(93740), StringLookup.StringTable.GetString(93778)));
            itemsByName.Add(StringLookup.StringTable.GetString(93796), new Item(346, StringLookup.StringTable.GetString(93796), StringLookup.StringTable.GetString(93842)));
            itemsByName.Add(StringLookup.StringTable.GetString(93868), new Item(347, StringLookup.StringTable.GetString(93868), StringLookup.StringTable.GetString(93902)));
            itemsByName.Add(StringLookup.StringTable.GetString(93916), new Item(348, StringLookup.StringTable.GetString(93916), StringLookup.StringTable.GetString(93968)));
            itemsByName.Add(StringLookup.StringTable.GetString(94000), new Item(349, StringLookup.StringTable.GetString(94000), StringLookup.StringTable.GetString(94032)));
            itemsByName.Add(StringLookup.StringTable.GetString(94052), new Item(350, StringLookup.StringTable.GetString(94052), StringLookup.StringTable.GetString(94098)));
            itemsByName.Add(StringLookup.StringTable.GetString(94124), new Item(351, StringLookup.StringTable.GetString(94124), StringLookup.StringTable.GetString(94154)));
            itemsByName.Add(StringLookup.StringTable.GetString(94164), new Item(352, StringLookup.StringTable.GetString(94164), StringLookup.StringTable.GetString(94196)));
            itemsByName.Add(StringLookup.StringTable.GetString(94208), new Item(353, StringLookup.StringTable.GetString(94208), StringLookup.StringTable.GetString(94242)));
            itemsByName.Add(StringLookup.StringTable.GetString(67402), new Item(354, StringLookup.StringTable.GetString(67402), StringLookup.StringTable.GetString(67434)));
            itemsByName.Add(StringLookup.StringTable.GetString(63340), new Item(355, StringLookup.StringTable.GetString(63340), StringLookup.StringTable.GetString(63370)));
            itemsByName.Add(StringLookup.StringTable.GetString(94256), new Item(356, StringLookup.StringTable.GetString(94256), StringLookup.StringTable.GetString(67506)));
            itemsByName.Add(StringLookup.StringTable.GetString(94296), new Item(357, StringLookup.StringTable.GetString(94296), StringLookup.StringTable.GetString(94332)));
            itemsByName.Add(StringLookup.StringTable.GetString(94348), new Item(358, StringLookup.StringTable.GetString(94348), StringLookup.StringTable.GetString(8896)));
            itemsByName.Add(StringLookup.StringTable.GetString(94392), new Item(359, StringLookup.StringTable.GetString(94392), StringLookup.StringTable.GetString(94428)));
            itemsByName.Add(StringLookup.StringTable.GetString(94444), new Item(360, StringLookup.StringTable.GetString(94444), StringLookup.StringTable.GetString(68186)));
            // An added entry needs a key not already in the table, or the static constructor
            // throws. It also needs an unused id; otherwise LoadItemsById throws when it meets the
            // repeated Id, assuming Id reflects the first constructor argument.
            itemsByName.Add(StringLookup.StringTable.GetString(94478), new Item(361, StringLookup.StringTable.GetString(94478), StringLookup.StringTable.GetString(94528)));
            itemsByName.Add(StringLookup.StringTable.GetString(94558), new Item(362, StringLookup.StringTable.GetString(94558), StringLookup.StringTable.GetString(94604)));
            itemsByName.Add(StringLookup.StringTable.GetString(94630), new Item(363, StringLookup.StringTable.GetString(94630), StringLookup.StringTable.GetString(94662)));
            itemsByName.Add(StringLookup.StringTable.GetString(94682), new Item(364, StringLookup.StringTable.GetString(94682), StringLookup.StringTable.GetString(94728)));
            itemsByName.Add(StringLookup.StringTable.GetString(47714), new Item(365, StringLookup.StringTable.GetString(47714), StringLookup.StringTable.GetString(94742)));
            itemsByName.Add(StringLookup.StringTable.GetString(94768), new Item(366, StringLookup.StringTable.GetString(94768), StringLookup.StringTable.GetString(94820)));
            itemsByName.Add(StringLookup.StringTable.GetString(94852), new Item(367, StringLookup.StringTable.GetString(94852), StringLookup.StringTable.GetString(94900)));
            itemsByName.Add(StringLookup.StringTable.GetString(50190), new Item(368, StringLookup.StringTable.GetString(50190), StringLookup.StringTable.GetString(5760)));
            itemsByName.Add(StringLookup.StringTable.GetString(94928), new Item(369, StringLookup.StringTable.GetString(94928), StringLookup.StringTable.GetString(94970)));
            itemsByName.Add(StringLookup.StringTable.GetString(94992), new Item(370, StringLookup.StringTable.GetString(94992), StringLookup.StringTable.GetString(95036)));
            itemsByName.Add(StringLookup.StringTable.GetString(95060), new Item(371, StringLookup.StringTable.GetString(95060), StringLookup.StringTable.GetString(95106)));
            itemsByName.Add(StringLookup.StringTable.GetString(69036), new Item(372, StringLookup.StringTable.GetString(69036), StringLookup.StringTable.GetString(69082)));
            itemsByName.Add(StringLookup.StringTable.GetString(50278), new Item(373, StringLookup.StringTable.GetString(50278), StringLookup.StringTable.GetString(57024)));
            itemsByName.Add(StringLookup.StringTable.GetString(95132), new Item(374, StringLookup.StringTable.GetString(95132), StringLookup.StringTable.GetString(95180)));
            itemsByName.Add(StringLookup.StringTable.GetString(95208), new Item(375, StringLookup.StringTable.GetString(95208), StringLookup.StringTable.GetString(95252)));
            itemsByName.Add(StringLookup.StringTable.GetString(95276), new Item(376, StringLookup.StringTable.GetString(95276), StringLookup.StringTable.GetString(95340)));
            itemsByName.Add(StringLookup.StringTable.GetString(95384), new Item(377, StringLookup.StringTable.GetString(95384), StringLookup.StringTable.GetString(95432)));
            itemsByName.Add(StringLookup.StringTable.GetString(95460), new Item(378, StringLookup.StringTable.GetString(95460), StringLookup.StringTable.GetString(95506)));
            itemsByName.Add(StringLookup.StringTable.GetString(61094), new Item(379, StringLookup.StringTable.GetString(61094), StringLookup.StringTable.GetString(69146)));
            itemsByName.Add(StringLookup.StringTable.GetString(61144), new Item(380, StringLookup.StringTable.GetString(61144), StringLookup.StringTable.GetString(61074)));
            // The key index here is in the running sequence, but the third argument, 5822, comes
            // from far lower in the string table, as several other third arguments in this table
            // do.
            itemsByName.Add(StringLookup.StringTable.GetString(95532), new Item(381, StringLookup.StringTable.GetString(95532), StringLookup.StringTable.GetString(5822)));
            itemsByName.Add(StringLookup.StringTable.GetString(95574), new Item(382, StringLookup.StringTable.GetString(95574), StringLookup.StringTable.GetString(95626)));
            itemsByName.Add(StringLookup.StringTable.GetString(95662), new Item(383, StringLookup.StringTable.GetString(95662), StringLookup.StringTable.GetString(95704)));
            itemsByName.Add(StringLookup.StringTable.GetString(95726), new Item(384, StringLookup.StringTable.GetString(95726), StringLookup.StringTable.GetString(5942)));
            itemsByName.Add(StringLookup.StringTable.GetString(95784), new Item(385, StringLookup.StringTable.GetString(95784), StringLookup.StringTable.GetString(95830)));
            itemsByName.Add(StringLookup.StringTable.GetString(95856), new Item(386, StringLookup.StringTable.GetString(95856), StringLookup.StringTable.GetString(95906)));
            itemsByName.Add(StringLookup.StringTable.GetString(95938), new Item(387, StringLookup.StringTable.GetString(95938), StringLookup.StringTable.GetString(95986)));
            itemsByName.Add(StringLookup.StringTable.GetString(96014), new Item(388, StringLookup.StringTable.GetString(96014), StringLookup.StringTable.GetString(96052)));
            itemsByName.Add(StringLookup.StringTable.GetString(49632), new Item(389, StringLookup.StringTable.GetString(49632), StringLookup.StringTable.GetString(6008)));
            itemsByName.Add(StringLookup.StringTable.GetString(61392), new Item(390, StringLookup.StringTable.GetString(61392), StringLookup.StringTable.GetString(70680)));
            itemsByName.Add(StringLookup.StringTable.GetString(96070), new Item(391, StringLookup.StringTable.GetString(96070), StringLookup.StringTable.GetString(70742)));
            itemsByName.Add(StringLookup.StringTable.GetString(96106), new Item(392, StringLookup.StringTable.GetString(96106), StringLookup.StringTable.GetString(70798)));
            itemsByName.Add(StringLookup.StringTable.GetString(96142), new Item(393, StringLookup.StringTable.GetString(96142), StringLookup.StringTable.GetString(96190)));
            itemsByName.Add(StringLookup.StringTable.GetString(96218), new Item(394, StringLookup.StringTable.GetString(96218), StringLookup.StringTable.GetString(96274)));
            itemsByName.Add(StringLookup.StringTable.GetString(96310), new Item(395, StringLookup.StringTable.GetString(96310), StringLookup.StringTable.GetString(96340)));
            itemsByName.Add(StringLookup.StringTable.GetString(96362), new Item(396, StringLookup.StringTable.GetString(96362), StringLookup.StringTable.GetString(96412)));
            itemsByName.Add(StringLookup.StringTable.GetString(61450), new Item(397, StringLookup.StringTable.GetString(61450), StringLookup.StringTable.GetString(70894)));
            itemsByName.Add(StringLookup.StringTable.GetString(96442), new Item(398, StringLookup.StringTable.GetString(96442), StringLookup.StringTable.GetString(96500)));
            itemsByName.Add(StringLookup.StringTable.GetString(96538), new Item(399, StringLookup.StringTable.GetString(96538), StringLookup.StringTable.GetString(96584)));
            itemsByName.Add(StringLookup.StringTable.GetString(96610), new Item(400, StringLookup.StringTable.GetString(96610), StringLookup.StringTable.GetString(96656)));
            itemsByName.Add(StringLookup.StringTable.GetString(96682), new Item(401, StringLookup.StringTable.GetString(96682), StringLookup.StringTable.GetString(6234)));
            itemsByName.Add(StringLookup.StringTable.GetString(96724), new Item(402, StringLookup.StringTable.GetString(96724), StringLookup.StringTable.GetString(96778)));
            itemsByName.Add(StringLookup.StringTable.GetString(96808), new Item(403, StringLookup.StringTable.GetString(96808), StringLookup.StringTable.GetString(96860)));
            itemsByName.Add(StringLookup.StringTable.GetString(61508), new Item(404, StringLookup.StringTable.GetString(61508), StringLookup.StringTable.GetString(71320)));
            itemsByName.Add(StringLookup.StringTable.GetString(96892), new Item(405, StringLookup.StringTable.GetString(96892), StringLookup.StringTable.GetString(68804)));
            itemsByName.Add(StringLookup.StringTable.GetString(96938), new Item(406, StringLookup.StringTable.GetString(96938), StringLookup.StringTable.GetString(96974)));
            itemsByName.Add(StringLookup.StringTable.GetString(49344), new Item(407, StringLookup.StringTable.GetString(49344), StringLookup.StringTable.GetString(6838)));
            itemsByName.Add(StringLookup.StringTable.GetString(49290), new Item(408, StringLookup.StringTable.GetString(49290), StringLookup.StringTable.GetString(6908)));
            itemsByName.Add(StringLookup.StringTable.GetString(97004), new Item(409, StringLookup.StringTable.GetString(97004), StringLookup.StringTable.GetString(97060)));
            itemsByName.Add(StringLookup.StringTable.GetString(97096), new Item(410, StringLookup.StringTable.GetString(97096), StringLookup.StringTable.GetString(97158)));
            // Entries with ids 411 through 422 do not change the pattern. Only their string
            // indices move between the ascending run and lower positions.
            itemsByName.Add(StringLookup.StringTable.GetString(48520), new Item(411, StringLookup.StringTable.GetString(48520), StringLookup.StringTable.GetString(97200)));
            itemsByName.Add(StringLookup.StringTable.GetString(97224), new Item(412, StringLookup.StringTable.GetString(97224), StringLookup.StringTable.GetString(97274)));
            itemsByName.Add(StringLookup.StringTable.GetString(97304), new Item(413, StringLookup.StringTable.GetString(97304), StringLookup.StringTable.GetString(97350)));
            itemsByName.Add(StringLookup.StringTable.GetString(97376), new Item(414, StringLookup.StringTable.GetString(97376), StringLookup.StringTable.GetString(97422)));
            itemsByName.Add(StringLookup.StringTable.GetString(97452), new Item(415, StringLookup.StringTable.GetString(97452), StringLookup.StringTable.GetString(97498)));
            itemsByName.Add(StringLookup.StringTable.GetString(49480), new Item(416, StringLookup.StringTable.GetString(49480), StringLookup.StringTable.GetString(6480)));
            itemsByName.Add(StringLookup.StringTable.GetString(97524), new Item(417, StringLookup.StringTable.GetString(97524), StringLookup.StringTable.GetString(97580)));
            itemsByName.Add(StringLookup.StringTable.GetString(97616), new Item(418, StringLookup.StringTable.GetString(97616), StringLookup.StringTable.GetString(97676)));
            itemsByName.Add(StringLookup.StringTable.GetString(97716), new Item(419, StringLookup.StringTable.GetString(97716), StringLookup.StringTable.GetString(97778)));
            itemsByName.Add(StringLookup.StringTable.GetString(97820), new Item(420, StringLookup.StringTable.GetString(97820), StringLookup.StringTable.GetString(97852)));
            itemsByName.Add(StringLookup.StringTable.GetString(97864), new Item(421, StringLookup.StringTable.GetString(97864), StringLookup.StringTable.GetString(97904)));
            // This entry and two later ones pass two extra arguments, false and 0, and so call a
            // five-parameter Item constructor. All other entries use the three-argument form. No
            // entry in this table has 0 as its id.
            itemsByName.Add(StringLookup.StringTable.GetString(97924), new Item(422, StringLookup.StringTable.GetString(97924), StringLookup.StringTable.GetString(6550), false, 0));
            itemsByName.Add(StringLookup.StringTable.GetString(97992), new Item(423, StringLookup.StringTable.GetString(97992), StringLookup.StringTable.GetString(98028)));
            itemsByName.Add(StringLookup.StringTable.GetString(98052), new Item(424, StringLookup.StringTable.GetString(98052), StringLookup.StringTable.GetString(98102)));
            itemsByName.Add(StringLookup.StringTable.GetString(61758), new Item(425, StringLookup.StringTable.GetString(61758), StringLookup.StringTable.GetString(61742)));
            itemsByName.Add(StringLookup.StringTable.GetString(98132), new Item(426, StringLookup.StringTable.GetString(98132), StringLookup.StringTable.GetString(98178)));
            // These five entries, ids 427 to 431, take their keys and third arguments from one
            // contiguous lower stretch of indices, 74526 to 74860, while the ids continue the
            // running sequence.
            itemsByName.Add(StringLookup.StringTable.GetString(74526), new Item(427, StringLookup.StringTable.GetString(74526), StringLookup.StringTable.GetString(74572)));
            itemsByName.Add(StringLookup.StringTable.GetString(74598), new Item(428, StringLookup.StringTable.GetString(74598), StringLookup.StringTable.GetString(74642)));
            itemsByName.Add(StringLookup.StringTable.GetString(74666), new Item(429, StringLookup.StringTable.GetString(74666), StringLookup.StringTable.GetString(74712)));
            itemsByName.Add(StringLookup.StringTable.GetString(74738), new Item(430, StringLookup.StringTable.GetString(74738), StringLookup.StringTable.GetString(74784)));
            itemsByName.Add(StringLookup.StringTable.GetString(74810), new Item(431, StringLookup.StringTable.GetString(74810), StringLookup.StringTable.GetString(74860)));
            itemsByName.Add(StringLookup.StringTable.GetString(98204), new Item(432, StringLookup.StringTable.GetString(98204), StringLookup.StringTable.GetString(98252)));
            itemsByName.Add(StringLookup.StringTable.GetString(98280), new Item(433, StringLookup.StringTable.GetString(98280), StringLookup.StringTable.GetString(98342)));
            itemsByName.Add(StringLookup.StringTable.GetString(98384), new Item(434, StringLookup.StringTable.GetString(98384), StringLookup.StringTable.GetString(98424)));
            itemsByName.Add(StringLookup.StringTable.GetString(98444), new Item(435, StringLookup.StringTable.GetString(98444), StringLookup.StringTable.GetString(75632)));
            itemsByName.Add(StringLookup.StringTable.GetString(98496), new Item(436, StringLookup.StringTable.GetString(98496), StringLookup.StringTable.GetString(98546)));
            itemsByName.Add(StringLookup.StringTable.GetString(98576), new Item(437, StringLookup.StringTable.GetString(98576), StringLookup.StringTable.GetString(98626)));
            itemsByName.Add(StringLookup.StringTable.GetString(98660), new Item(438, StringLookup.StringTable.GetString(98660), StringLookup.StringTable.GetString(5878)));
            // This is the second of the three five-argument entries. Its last value is 262, which
            // is also the id of an earlier entry in this table, whereas the other two
            // five-argument entries pass 0.
            itemsByName.Add(StringLookup.StringTable.GetString(50108), new Item(439, StringLookup.StringTable.GetString(50108), StringLookup.StringTable.GetString(6296), false, 262));
            itemsByName.Add(StringLookup.StringTable.GetString(98710), new Item(440, StringLookup.StringTable.GetString(98710), StringLookup.StringTable.GetString(98758)));
            itemsByName.Add(StringLookup.StringTable.GetString(98786), new Item(441, StringLookup.StringTable.GetString(98786), StringLookup.StringTable.GetString(98842)));
            // This is the last of the three five-argument entries, again passing false and 0.
            itemsByName.Add(StringLookup.StringTable.GetString(98878), new Item(442, StringLookup.StringTable.GetString(98878), StringLookup.StringTable.GetString(98914), false, 0));
            itemsByName.Add(StringLookup.StringTable.GetString(98930), new Item(443, StringLookup.StringTable.GetString(98930), StringLookup.StringTable.GetString(98966)));
            itemsByName.Add(StringLookup.StringTable.GetString(98982), new Item(444, StringLookup.StringTable.GetString(98982), StringLookup.StringTable.GetString(99028)));
            itemsByName.Add(StringLookup.StringTable.GetString(99054), new Item(445, StringLookup.StringTable.GetString(99054), StringLookup.StringTable.GetString(99098)));
            itemsByName.Add(StringLookup.StringTable.GetString(99122), new Item(446, StringLookup.StringTable.GetString(99122), StringLookup.StringTable.GetString(99168)));
            itemsByName.Add(StringLookup.StringTable.GetString(99194), new Item(447, StringLookup.StringTable.GetString(99194), StringLookup.StringTable.GetString(99240)));
            // Id 448 closes the first contiguous block: 256 through 448 inclusive is 448 − 256 + 1
            // = 193 entries.
            itemsByName.Add(StringLookup.StringTable.GetString(99266), new Item(448, StringLookup.StringTable.GetString(99266), StringLookup.StringTable.GetString(99316)));
            // The ids jump from 448 to 2256 here, so once LoadItemsById has run, ItemsById has no
            // entry for any id from 449 to 2255. Reading one of those with the indexer throws
            // KeyNotFoundException, while TryGetValue returns false.
            itemsByName.Add(StringLookup.StringTable.GetString(99346), new Item(2256, StringLookup.StringTable.GetString(99346), StringLookup.StringTable.GetString(99388)));
            itemsByName.Add(StringLookup.StringTable.GetString(99406), new Item(2257, StringLookup.StringTable.GetString(99406), StringLookup.StringTable.GetString(99450)));
            itemsByName.Add(StringLookup.StringTable.GetString(99470), new Item(2258, StringLookup.StringTable.GetString(99470), StringLookup.StringTable.GetString(99520)));
            itemsByName.Add(StringLookup.StringTable.GetString(99546), new Item(2259, StringLookup.StringTable.GetString(99546), StringLookup.StringTable.GetString(99594)));
            itemsByName.Add(StringLookup.StringTable.GetString(99618), new Item(2260, StringLookup.StringTable.GetString(99618), StringLookup.StringTable.GetString(99662)));
            // The second block keeps the one-per-entry rise, 2256 to 2261 so far, and its string
            // indices continue ascending from the end of the first block's run.
            itemsByName.Add(StringLookup.StringTable.GetString(99682), new Item(2261, StringLookup.StringTable.GetString(99682), StringLookup.StringTable.GetString(99728)));
            itemsByName.Add(StringLookup.StringTable.GetString(99750), new Item(2262, StringLookup.StringTable.GetString(99750), StringLookup.StringTable.GetString(99802)));
            itemsByName.Add(StringLookup.StringTable.GetString(99830), new Item(2263, StringLookup.StringTable.GetString(99830), StringLookup.StringTable.GetString(99876)));
            itemsByName.Add(StringLookup.StringTable.GetString(99898), new Item(2264, StringLookup.StringTable.GetString(99898), StringLookup.StringTable.GetString(99946)));
            itemsByName.Add(StringLookup.StringTable.GetString(99970), new Item(2265, StringLookup.StringTable.GetString(99970), StringLookup.StringTable.GetString(100016)));
            itemsByName.Add(StringLookup.StringTable.GetString(100038), new Item(2266, StringLookup.StringTable.GetString(100038), StringLookup.StringTable.GetString(100080)));
            // The last entry has id 2267, so the second block covers 2256 to 2267, which is 12
            // entries. That brings the table to 193 + 12 = 205 items, the Count of ItemsByName
            // once the constructor returns.
            itemsByName.Add(StringLookup.StringTable.GetString(100098), new Item(2267, StringLookup.StringTable.GetString(100098), StringLookup.StringTable.GetString(100144)));
        }
    }
}
