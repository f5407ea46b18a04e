/*
 * Holds a fixed, id-ordered table of block item records and derives three views from it: a trimmed
 * list, an index by id and an index by title. The master table in allBlocks is built once, when
 * the class is first used. The derived fields start out null and are filled only by calling
 * RemoveEndpoints, BuildIdIndex and BuildNameIndex. Each of those methods can be called on its
 * own, in any order, and rebuilds its result from scratch. Until the matching build method has
 * run, Blocks, GetBlocksById and GetBlocksByName return null, while GetAllBlocks returns the
 * master table from the start. Every member is static, so the built collections are shared by all
 * callers.
 */
using System.Collections.Generic;
using System.Linq;
using ItemRecord = MCCToolChest.model.Item;
using StringLookup;

namespace Game.Blocks
{
    /// <summary>
    /// All state and members are static, so an instance of this class carries nothing of its own;
    /// callers work through the class name.
    /// </summary>
    class BlockCatalog
    {
        /// <summary>
        /// Trimmed view of the master table, without its first and last entries. It holds null
        /// until RemoveEndpoints assigns it and is replaced wholesale on each later call.
        /// </summary>
        private static List<ItemRecord> blocks;
        /// <summary>
        /// Hands out the list object itself, so anything a caller adds or removes is seen by every
        /// other reader until RemoveEndpoints runs again and swaps in a fresh list.
        /// </summary>
        internal static List<ItemRecord> Blocks
        {
            get { return blocks;}
        }

        /// <summary>
        /// Returns the master list itself, not a copy. Entries a caller adds or removes here change
        /// what the build methods later trim and index, and the id index will throw if a caller
        /// adds a duplicate id.
        /// </summary>
        internal static List<ItemRecord> GetAllBlocks(){return allBlocks;}

        /// <summary>
        /// Lookup from record id to record, covering every entry of the master table. It is null
        /// until BuildIdIndex runs.
        /// </summary>
        private static Dictionary<int, ItemRecord> blocksById;
        /// <summary>
        /// Returns the live dictionary, or null before BuildIdIndex has run; callers must check for
        /// null or call the build first.
        /// </summary>
        public static Dictionary<int, ItemRecord> GetBlocksById(){return blocksById;}

        /// <summary>
        /// Lookup from each record's title, as returned by GetTitle, to the record. It is null
        /// until BuildNameIndex runs.
        /// </summary>
        private static Dictionary<string, ItemRecord> blocksByName;
        /// <summary>
        /// Returns the live dictionary, or null before BuildNameIndex has run. Keys use the default
        /// string comparer, so lookups are case-sensitive and ordinal.
        /// </summary>
        public static Dictionary<string, ItemRecord> GetBlocksByName(){return blocksByName;}

        /// <summary>
        /// Master table of 220 records in ascending id order: a leading entry with id -1, ids 0
        /// through 217 with no gaps, and a trailing entry with id 10000. RemoveEndpoints relies on
        /// this layout, since it drops by position rather than by id, so a new record must go
        /// between the two end entries to appear in Blocks. Most entries use the three-argument
        /// constructor. A few pass extra values: ids 161 and 162 each name the other as their
        /// trailing number, and 51, 90 and 119 share the same trailing arguments.
        /// </summary>
        private static List<ItemRecord> allBlocks = new List<ItemRecord>
        {
            new ItemRecord(-1, StringTable.BtrlP05CKM(61874), StringTable.BtrlP05CKM(61874)),
new ItemRecord(0, StringTable.BtrlP05CKM(61898), StringTable.BtrlP05CKM(61928)),
new ItemRecord(1, StringTable.BtrlP05CKM(61938), StringTable.BtrlP05CKM(61972)),
new ItemRecord(2, StringTable.BtrlP05CKM(61986), StringTable.BtrlP05CKM(62020)),
new ItemRecord(3, StringTable.BtrlP05CKM(62046), StringTable.BtrlP05CKM(62078)),
new ItemRecord(4, StringTable.BtrlP05CKM(62090), StringTable.BtrlP05CKM(62136)),
new ItemRecord(5, StringTable.BtrlP05CKM(62162), StringTable.BtrlP05CKM(62198)),
new ItemRecord(6, StringTable.BtrlP05CKM(62224), StringTable.BtrlP05CKM(62262)),
new ItemRecord(7, StringTable.BtrlP05CKM(62280), StringTable.BtrlP05CKM(62318)),
new ItemRecord(8, StringTable.BtrlP05CKM(62336), StringTable.BtrlP05CKM(62386)),
new ItemRecord(9, StringTable.BtrlP05CKM(62400), StringTable.BtrlP05CKM(62434)),
new ItemRecord(10, StringTable.BtrlP05CKM(62470), StringTable.BtrlP05CKM(62518)),
new ItemRecord(11, StringTable.BtrlP05CKM(62530), StringTable.BtrlP05CKM(62562)),
new ItemRecord(12, StringTable.BtrlP05CKM(62596), StringTable.BtrlP05CKM(62628)),
new ItemRecord(13, StringTable.BtrlP05CKM(62640), StringTable.BtrlP05CKM(62676)),
new ItemRecord(14, StringTable.BtrlP05CKM(62692), StringTable.BtrlP05CKM(62732)),
new ItemRecord(15, StringTable.BtrlP05CKM(62752), StringTable.BtrlP05CKM(62792)),
new ItemRecord(16, StringTable.BtrlP05CKM(62812), StringTable.BtrlP05CKM(62852)),
new ItemRecord(17, StringTable.BtrlP05CKM(62872), StringTable.BtrlP05CKM(62902)),
new ItemRecord(18, StringTable.BtrlP05CKM(62914), StringTable.BtrlP05CKM(62950)),
new ItemRecord(19, StringTable.BtrlP05CKM(62966), StringTable.BtrlP05CKM(63002)),
new ItemRecord(20, StringTable.BtrlP05CKM(63018), StringTable.BtrlP05CKM(63052)),
new ItemRecord(21, StringTable.BtrlP05CKM(63066), StringTable.BtrlP05CKM(63108)),
new ItemRecord(22, StringTable.BtrlP05CKM(63144), StringTable.BtrlP05CKM(63190)),
new ItemRecord(23, StringTable.BtrlP05CKM(60592), StringTable.BtrlP05CKM(63230)),
new ItemRecord(24, StringTable.BtrlP05CKM(63252), StringTable.BtrlP05CKM(63294)),
new ItemRecord(25, StringTable.BtrlP05CKM(60648), StringTable.BtrlP05CKM(63316)),
new ItemRecord(26, StringTable.BtrlP05CKM(63340), StringTable.BtrlP05CKM(63370)),
new ItemRecord(27, StringTable.BtrlP05CKM(63380), StringTable.BtrlP05CKM(63426)),
new ItemRecord(28, StringTable.BtrlP05CKM(63454), StringTable.BtrlP05CKM(63504)),
new ItemRecord(29, StringTable.BtrlP05CKM(63534), StringTable.BtrlP05CKM(63584)),
new ItemRecord(30, StringTable.BtrlP05CKM(63614), StringTable.BtrlP05CKM(63644)),
new ItemRecord(31, StringTable.BtrlP05CKM(63660), StringTable.BtrlP05CKM(63702)),
new ItemRecord(32, StringTable.BtrlP05CKM(63716), StringTable.BtrlP05CKM(63756)),
new ItemRecord(33, StringTable.BtrlP05CKM(60706), StringTable.BtrlP05CKM(60690)),
new ItemRecord(34, StringTable.BtrlP05CKM(63778), StringTable.BtrlP05CKM(63824)),
new ItemRecord(35, StringTable.BtrlP05CKM(63850), StringTable.BtrlP05CKM(63882)),
new ItemRecord(36, StringTable.BtrlP05CKM(63894), StringTable.BtrlP05CKM(63950)),
new ItemRecord(37, StringTable.BtrlP05CKM(63996), StringTable.BtrlP05CKM(64046)),
new ItemRecord(38, StringTable.BtrlP05CKM(64068), StringTable.BtrlP05CKM(64112)),
new ItemRecord(39, StringTable.BtrlP05CKM(64126), StringTable.BtrlP05CKM(64178)),
new ItemRecord(40, StringTable.BtrlP05CKM(64210), StringTable.BtrlP05CKM(64258)),
new ItemRecord(41, StringTable.BtrlP05CKM(64286), StringTable.BtrlP05CKM(64330)),
new ItemRecord(42, StringTable.BtrlP05CKM(64360), StringTable.BtrlP05CKM(64404)),
new ItemRecord(43, StringTable.BtrlP05CKM(64434), StringTable.BtrlP05CKM(64492)),
new ItemRecord(44, StringTable.BtrlP05CKM(64530), StringTable.BtrlP05CKM(64574)),
new ItemRecord(45, StringTable.BtrlP05CKM(64598), StringTable.BtrlP05CKM(64644)),
new ItemRecord(46, StringTable.BtrlP05CKM(49818), StringTable.BtrlP05CKM(64660)),
new ItemRecord(47, StringTable.BtrlP05CKM(64670), StringTable.BtrlP05CKM(64712)),
new ItemRecord(48, StringTable.BtrlP05CKM(64734), StringTable.BtrlP05CKM(64792)),
new ItemRecord(49, StringTable.BtrlP05CKM(64816), StringTable.BtrlP05CKM(64856)),
new ItemRecord(50, StringTable.BtrlP05CKM(64876), StringTable.BtrlP05CKM(64910)),
new ItemRecord(51, StringTable.BtrlP05CKM(64924), StringTable.BtrlP05CKM(64956), true, false, 388),
new ItemRecord(52, StringTable.BtrlP05CKM(60742), StringTable.BtrlP05CKM(64968)),
new ItemRecord(53, StringTable.BtrlP05CKM(65002), StringTable.BtrlP05CKM(65046)),
new ItemRecord(54, StringTable.BtrlP05CKM(60802), StringTable.BtrlP05CKM(60788)),
new ItemRecord(55, StringTable.BtrlP05CKM(65080), StringTable.BtrlP05CKM(65130)),
new ItemRecord(56, StringTable.BtrlP05CKM(65160), StringTable.BtrlP05CKM(65206)),
new ItemRecord(57, StringTable.BtrlP05CKM(65232), StringTable.BtrlP05CKM(65282)),
new ItemRecord(58, StringTable.BtrlP05CKM(65318), StringTable.BtrlP05CKM(65370)),
new ItemRecord(59, StringTable.BtrlP05CKM(65402), StringTable.BtrlP05CKM(65436)),
new ItemRecord(60, StringTable.BtrlP05CKM(65450), StringTable.BtrlP05CKM(65490)),
new ItemRecord(61, StringTable.BtrlP05CKM(60854), StringTable.BtrlP05CKM(60836)),
new ItemRecord(62, StringTable.BtrlP05CKM(65510), StringTable.BtrlP05CKM(65556)),
new ItemRecord(63, StringTable.BtrlP05CKM(65590), StringTable.BtrlP05CKM(65640)),
new ItemRecord(64, StringTable.BtrlP05CKM(65670), StringTable.BtrlP05CKM(65716)),
new ItemRecord(65, StringTable.BtrlP05CKM(65736), StringTable.BtrlP05CKM(65772)),
new ItemRecord(66, StringTable.BtrlP05CKM(65788), StringTable.BtrlP05CKM(65820)),
new ItemRecord(67, StringTable.BtrlP05CKM(65832), StringTable.BtrlP05CKM(65880)),
new ItemRecord(68, StringTable.BtrlP05CKM(65920), StringTable.BtrlP05CKM(65962)),
new ItemRecord(69, StringTable.BtrlP05CKM(65984), StringTable.BtrlP05CKM(66018)),
new ItemRecord(70, StringTable.BtrlP05CKM(66032), StringTable.BtrlP05CKM(66096)),
new ItemRecord(71, StringTable.BtrlP05CKM(66140), StringTable.BtrlP05CKM(66182)),
new ItemRecord(72, StringTable.BtrlP05CKM(66204), StringTable.BtrlP05CKM(66270)),
new ItemRecord(73, StringTable.BtrlP05CKM(66316), StringTable.BtrlP05CKM(66364)),
new ItemRecord(74, StringTable.BtrlP05CKM(66392), StringTable.BtrlP05CKM(66364)),
new ItemRecord(75, StringTable.BtrlP05CKM(66448), StringTable.BtrlP05CKM(66512)),
new ItemRecord(76, StringTable.BtrlP05CKM(66544), StringTable.BtrlP05CKM(66512)),
new ItemRecord(77, StringTable.BtrlP05CKM(66596), StringTable.BtrlP05CKM(66644)),
new ItemRecord(78, StringTable.BtrlP05CKM(66672), StringTable.BtrlP05CKM(66716)),
new ItemRecord(79, StringTable.BtrlP05CKM(66728), StringTable.BtrlP05CKM(66758)),
new ItemRecord(80, StringTable.BtrlP05CKM(66768), StringTable.BtrlP05CKM(66716)),
new ItemRecord(81, StringTable.BtrlP05CKM(66800), StringTable.BtrlP05CKM(66836)),
new ItemRecord(82, StringTable.BtrlP05CKM(66852), StringTable.BtrlP05CKM(66884)),
new ItemRecord(83, StringTable.BtrlP05CKM(66896), StringTable.BtrlP05CKM(66930)),
new ItemRecord(84, StringTable.BtrlP05CKM(60952), StringTable.BtrlP05CKM(66954)),
new ItemRecord(85, StringTable.BtrlP05CKM(66972), StringTable.BtrlP05CKM(67006)),
new ItemRecord(86, StringTable.BtrlP05CKM(67020), StringTable.BtrlP05CKM(67058)),
new ItemRecord(87, StringTable.BtrlP05CKM(67076), StringTable.BtrlP05CKM(67120)),
new ItemRecord(88, StringTable.BtrlP05CKM(67144), StringTable.BtrlP05CKM(67186)),
new ItemRecord(89, StringTable.BtrlP05CKM(67208), StringTable.BtrlP05CKM(67250)),
new ItemRecord(90, StringTable.BtrlP05CKM(67272), StringTable.BtrlP05CKM(67308), true, false, 388),
new ItemRecord(91, StringTable.BtrlP05CKM(67324), StringTable.BtrlP05CKM(67370)),
new ItemRecord(92, StringTable.BtrlP05CKM(67402), StringTable.BtrlP05CKM(67434)),
new ItemRecord(93, StringTable.BtrlP05CKM(67446), StringTable.BtrlP05CKM(67506)),
new ItemRecord(94, StringTable.BtrlP05CKM(67544), StringTable.BtrlP05CKM(67506)),
new ItemRecord(95, StringTable.BtrlP05CKM(67600), StringTable.BtrlP05CKM(67650)),
new ItemRecord(96, StringTable.BtrlP05CKM(67680), StringTable.BtrlP05CKM(67720)),
new ItemRecord(97, StringTable.BtrlP05CKM(67740), StringTable.BtrlP05CKM(67786)),
new ItemRecord(98, StringTable.BtrlP05CKM(67812), StringTable.BtrlP05CKM(67856)),
new ItemRecord(99, StringTable.BtrlP05CKM(67884), StringTable.BtrlP05CKM(64178)),
new ItemRecord(100, StringTable.BtrlP05CKM(67948), StringTable.BtrlP05CKM(64258)),
new ItemRecord(101, StringTable.BtrlP05CKM(68008), StringTable.BtrlP05CKM(68050)),
new ItemRecord(102, StringTable.BtrlP05CKM(68072), StringTable.BtrlP05CKM(68116)),
new ItemRecord(103, StringTable.BtrlP05CKM(68140), StringTable.BtrlP05CKM(68186)),
new ItemRecord(104, StringTable.BtrlP05CKM(68200), StringTable.BtrlP05CKM(68248)),
new ItemRecord(105, StringTable.BtrlP05CKM(68276), StringTable.BtrlP05CKM(68320)),
new ItemRecord(106, StringTable.BtrlP05CKM(68344), StringTable.BtrlP05CKM(68376)),
new ItemRecord(107, StringTable.BtrlP05CKM(68390), StringTable.BtrlP05CKM(68434)),
new ItemRecord(108, StringTable.BtrlP05CKM(68458), StringTable.BtrlP05CKM(68506)),
new ItemRecord(109, StringTable.BtrlP05CKM(68534), StringTable.BtrlP05CKM(68594)),
new ItemRecord(110, StringTable.BtrlP05CKM(68634), StringTable.BtrlP05CKM(68674)),
new ItemRecord(111, StringTable.BtrlP05CKM(68694), StringTable.BtrlP05CKM(68736)),
new ItemRecord(112, StringTable.BtrlP05CKM(68756), StringTable.BtrlP05CKM(68804)),
new ItemRecord(113, StringTable.BtrlP05CKM(68832), StringTable.BtrlP05CKM(68892)),
new ItemRecord(114, StringTable.BtrlP05CKM(68932), StringTable.BtrlP05CKM(68994)),
new ItemRecord(115, StringTable.BtrlP05CKM(69036), StringTable.BtrlP05CKM(69082)),
new ItemRecord(116, StringTable.BtrlP05CKM(61018), StringTable.BtrlP05CKM(69108)),
new ItemRecord(117, StringTable.BtrlP05CKM(61094), StringTable.BtrlP05CKM(69146)),
new ItemRecord(118, StringTable.BtrlP05CKM(61144), StringTable.BtrlP05CKM(61074)),
new ItemRecord(119, StringTable.BtrlP05CKM(69176), StringTable.BtrlP05CKM(69220), true, false, 388),
new ItemRecord(120, StringTable.BtrlP05CKM(69244), StringTable.BtrlP05CKM(69300)),
new ItemRecord(121, StringTable.BtrlP05CKM(69336), StringTable.BtrlP05CKM(69378)),
new ItemRecord(122, StringTable.BtrlP05CKM(69400), StringTable.BtrlP05CKM(69444)),
new ItemRecord(123, StringTable.BtrlP05CKM(69468), StringTable.BtrlP05CKM(69518)),
new ItemRecord(124, StringTable.BtrlP05CKM(69548), StringTable.BtrlP05CKM(69518)),
new ItemRecord(125, StringTable.BtrlP05CKM(69606), StringTable.BtrlP05CKM(69666)),
new ItemRecord(126, StringTable.BtrlP05CKM(69706), StringTable.BtrlP05CKM(69752)),
new ItemRecord(127, StringTable.BtrlP05CKM(69778), StringTable.BtrlP05CKM(69812)),
new ItemRecord(128, StringTable.BtrlP05CKM(69826), StringTable.BtrlP05CKM(69882)),
new ItemRecord(129, StringTable.BtrlP05CKM(69918), StringTable.BtrlP05CKM(69964)),
new ItemRecord(130, StringTable.BtrlP05CKM(61272), StringTable.BtrlP05CKM(69990)),
new ItemRecord(131, StringTable.BtrlP05CKM(70016), StringTable.BtrlP05CKM(70066)),
new ItemRecord(132, StringTable.BtrlP05CKM(70096), StringTable.BtrlP05CKM(70136)),
new ItemRecord(133, StringTable.BtrlP05CKM(70156), StringTable.BtrlP05CKM(70206)),
new ItemRecord(134, StringTable.BtrlP05CKM(70242), StringTable.BtrlP05CKM(70292)),
new ItemRecord(135, StringTable.BtrlP05CKM(70332), StringTable.BtrlP05CKM(70380)),
new ItemRecord(136, StringTable.BtrlP05CKM(70418), StringTable.BtrlP05CKM(70468)),
new ItemRecord(137, StringTable.BtrlP05CKM(70508), StringTable.BtrlP05CKM(70558)),
new ItemRecord(138, StringTable.BtrlP05CKM(61334), StringTable.BtrlP05CKM(61318)),
new ItemRecord(139, StringTable.BtrlP05CKM(70588), StringTable.BtrlP05CKM(70644)),
new ItemRecord(140, StringTable.BtrlP05CKM(61392), StringTable.BtrlP05CKM(70680)),
new ItemRecord(141, StringTable.BtrlP05CKM(70704), StringTable.BtrlP05CKM(70742)),
new ItemRecord(142, StringTable.BtrlP05CKM(70758), StringTable.BtrlP05CKM(70798)),
new ItemRecord(143, StringTable.BtrlP05CKM(70814), StringTable.BtrlP05CKM(70864)),
new ItemRecord(144, StringTable.BtrlP05CKM(61450), StringTable.BtrlP05CKM(70894)),
new ItemRecord(145, StringTable.BtrlP05CKM(70914), StringTable.BtrlP05CKM(70948)),
new ItemRecord(146, StringTable.BtrlP05CKM(70962), StringTable.BtrlP05CKM(71012)),
new ItemRecord(147, StringTable.BtrlP05CKM(71042), StringTable.BtrlP05CKM(71124)),
new ItemRecord(148, StringTable.BtrlP05CKM(71174), StringTable.BtrlP05CKM(71124)),
new ItemRecord(149, StringTable.BtrlP05CKM(71256), StringTable.BtrlP05CKM(71320)),
new ItemRecord(150, StringTable.BtrlP05CKM(71362), StringTable.BtrlP05CKM(71320)),
new ItemRecord(151, StringTable.BtrlP05CKM(61576), StringTable.BtrlP05CKM(71422)),
new ItemRecord(152, StringTable.BtrlP05CKM(71456), StringTable.BtrlP05CKM(71508)),
new ItemRecord(153, StringTable.BtrlP05CKM(71546), StringTable.BtrlP05CKM(71590)),
new ItemRecord(154, StringTable.BtrlP05CKM(61650), StringTable.BtrlP05CKM(61634)),
new ItemRecord(155, StringTable.BtrlP05CKM(71628), StringTable.BtrlP05CKM(71676)),
new ItemRecord(156, StringTable.BtrlP05CKM(71710), StringTable.BtrlP05CKM(71760)),
new ItemRecord(157, StringTable.BtrlP05CKM(71790), StringTable.BtrlP05CKM(71842)),
new ItemRecord(158, StringTable.BtrlP05CKM(61704), StringTable.BtrlP05CKM(61686)),
new ItemRecord(159, StringTable.BtrlP05CKM(71874), StringTable.BtrlP05CKM(71940)),
new ItemRecord(160, StringTable.BtrlP05CKM(71968), StringTable.BtrlP05CKM(72028)),
new ItemRecord(161, StringTable.BtrlP05CKM(72068), StringTable.BtrlP05CKM(62950), true, 162),
new ItemRecord(162, StringTable.BtrlP05CKM(72106), StringTable.BtrlP05CKM(62902), true, 161),
new ItemRecord(163, StringTable.BtrlP05CKM(72138), StringTable.BtrlP05CKM(72188)),
new ItemRecord(164, StringTable.BtrlP05CKM(72228), StringTable.BtrlP05CKM(72282)),
new ItemRecord(165, StringTable.BtrlP05CKM(48712), StringTable.BtrlP05CKM(72326)),
new ItemRecord(166, StringTable.BtrlP05CKM(72352), StringTable.BtrlP05CKM(72390)),
new ItemRecord(167, StringTable.BtrlP05CKM(72408), StringTable.BtrlP05CKM(72458)),
new ItemRecord(168, StringTable.BtrlP05CKM(72488), StringTable.BtrlP05CKM(72532)),
new ItemRecord(169, StringTable.BtrlP05CKM(72556), StringTable.BtrlP05CKM(72602)),
new ItemRecord(170, StringTable.BtrlP05CKM(72628), StringTable.BtrlP05CKM(72670)),
new ItemRecord(171, StringTable.BtrlP05CKM(72690), StringTable.BtrlP05CKM(72726)),
new ItemRecord(172, StringTable.BtrlP05CKM(72742), StringTable.BtrlP05CKM(72792)),
new ItemRecord(173, StringTable.BtrlP05CKM(72822), StringTable.BtrlP05CKM(72866)),
new ItemRecord(174, StringTable.BtrlP05CKM(72896), StringTable.BtrlP05CKM(72940)),
new ItemRecord(175, StringTable.BtrlP05CKM(72964), StringTable.BtrlP05CKM(73012)),
new ItemRecord(176, StringTable.BtrlP05CKM(73042), StringTable.BtrlP05CKM(61742)),
new ItemRecord(177, StringTable.BtrlP05CKM(73096), StringTable.BtrlP05CKM(61742)),
new ItemRecord(178, StringTable.BtrlP05CKM(73142), StringTable.BtrlP05CKM(73218)),
new ItemRecord(179, StringTable.BtrlP05CKM(73270), StringTable.BtrlP05CKM(73320)),
new ItemRecord(180, StringTable.BtrlP05CKM(73350), StringTable.BtrlP05CKM(73414)),
new ItemRecord(181, StringTable.BtrlP05CKM(73458), StringTable.BtrlP05CKM(73518)),
new ItemRecord(182, StringTable.BtrlP05CKM(73572), StringTable.BtrlP05CKM(73618)),
new ItemRecord(183, StringTable.BtrlP05CKM(73658), StringTable.BtrlP05CKM(73716)),
new ItemRecord(184, StringTable.BtrlP05CKM(73754), StringTable.BtrlP05CKM(73810)),
new ItemRecord(185, StringTable.BtrlP05CKM(73846), StringTable.BtrlP05CKM(73904)),
new ItemRecord(186, StringTable.BtrlP05CKM(73942), StringTable.BtrlP05CKM(74004)),
new ItemRecord(187, StringTable.BtrlP05CKM(74046), StringTable.BtrlP05CKM(74104)),
new ItemRecord(188, StringTable.BtrlP05CKM(74142), StringTable.BtrlP05CKM(74190)),
new ItemRecord(189, StringTable.BtrlP05CKM(74218), StringTable.BtrlP05CKM(74264)),
new ItemRecord(190, StringTable.BtrlP05CKM(74290), StringTable.BtrlP05CKM(74338)),
new ItemRecord(191, StringTable.BtrlP05CKM(74366), StringTable.BtrlP05CKM(74418)),
new ItemRecord(192, StringTable.BtrlP05CKM(74450), StringTable.BtrlP05CKM(74498)),
new ItemRecord(193, StringTable.BtrlP05CKM(74526), StringTable.BtrlP05CKM(74572)),
new ItemRecord(194, StringTable.BtrlP05CKM(74598), StringTable.BtrlP05CKM(74642)),
new ItemRecord(195, StringTable.BtrlP05CKM(74666), StringTable.BtrlP05CKM(74712)),
new ItemRecord(196, StringTable.BtrlP05CKM(74738), StringTable.BtrlP05CKM(74784)),
new ItemRecord(197, StringTable.BtrlP05CKM(74810), StringTable.BtrlP05CKM(74860)),
new ItemRecord(198, StringTable.BtrlP05CKM(74890), StringTable.BtrlP05CKM(74928)),
new ItemRecord(199, StringTable.BtrlP05CKM(74946), StringTable.BtrlP05CKM(74994)),
new ItemRecord(200, StringTable.BtrlP05CKM(75022), StringTable.BtrlP05CKM(75072)),
new ItemRecord(201, StringTable.BtrlP05CKM(75102), StringTable.BtrlP05CKM(75150)),
new ItemRecord(202, StringTable.BtrlP05CKM(75178), StringTable.BtrlP05CKM(75228)),
new ItemRecord(203, StringTable.BtrlP05CKM(75258), StringTable.BtrlP05CKM(75308)),
new ItemRecord(204, StringTable.BtrlP05CKM(75338), StringTable.BtrlP05CKM(75398)),
new ItemRecord(205, StringTable.BtrlP05CKM(75438), StringTable.BtrlP05CKM(75484)),
new ItemRecord(206, StringTable.BtrlP05CKM(75510), StringTable.BtrlP05CKM(75554)),
new ItemRecord(207, StringTable.BtrlP05CKM(75590), StringTable.BtrlP05CKM(75632)),
new ItemRecord(208, StringTable.BtrlP05CKM(75664), StringTable.BtrlP05CKM(75708)),
new ItemRecord(209, StringTable.BtrlP05CKM(61818), StringTable.BtrlP05CKM(75732)),
new ItemRecord(210, StringTable.BtrlP05CKM(75758), StringTable.BtrlP05CKM(75828), false, 0),
new ItemRecord(211, StringTable.BtrlP05CKM(75878), StringTable.BtrlP05CKM(75940), false, 0),
new ItemRecord(212, StringTable.BtrlP05CKM(75982), StringTable.BtrlP05CKM(76028)),
new ItemRecord(213, StringTable.BtrlP05CKM(76054), StringTable.BtrlP05CKM(76088)),
new ItemRecord(214, StringTable.BtrlP05CKM(76114), StringTable.BtrlP05CKM(76172)),
new ItemRecord(215, StringTable.BtrlP05CKM(76210), StringTable.BtrlP05CKM(76266)),
new ItemRecord(216, StringTable.BtrlP05CKM(76302), StringTable.BtrlP05CKM(76346)),
new ItemRecord(217, StringTable.BtrlP05CKM(76370), StringTable.BtrlP05CKM(76422), false, 0),
new ItemRecord(10000, StringTable.BtrlP05CKM(76454), StringTable.BtrlP05CKM(76482))
        };
        /// <summary>
        /// Runs after the field initializers, so allBlocks is already populated when this body
        /// executes. Setting the three derived fields to null makes their getters report "not
        /// built" until the matching build method is called.
        /// </summary>
        static BlockCatalog()
        {
            blocks = null;
            blocksById = null;
            blocksByName = null;
        }

        /// <summary>
        /// Produces the trimmed list from a fresh copy of the master table. For example, the 220
        /// entries become 218, leaving ids 0 through 217 in their original order. Calling it again
        /// discards the earlier list and any changes callers made to it.
        /// </summary>
        internal static void RemoveEndpoints()
        {
            // ToList gives a separate list, so the removals below leave allBlocks and the indexes
            // built from it untouched.
            blocks = allBlocks.ToList();
            // Index 0 is the id -1 entry, given the table's order. Remove deletes the first
            // element that compares equal to the one passed in.
            blocks.Remove(blocks[0]);
            // Count is read after the first removal, so Count - 1 is 218 of the 219 remaining
            // entries, which is the id 10000 entry.
            blocks.Remove(blocks[blocks.Count - 1]);
        }

        /// <summary>
        /// Indexes the full master table, not the trimmed list, so ids -1 and 10000 can be looked
        /// up here even though Blocks leaves them out. Dictionary.Add throws on a repeated key. The
        /// table's ids are all distinct, so a normal build yields 220 keys.
        /// </summary>
        internal static void BuildIdIndex()
        {
            // The new dictionary is stored before the loop fills it. If Add throws partway
            // through, the field is left holding a partial index, and the earlier index is already
            // gone.
            blocksById = new Dictionary<int, ItemRecord>();

            foreach (var block in allBlocks)
                blocksById.Add(block.Id, block);
        }

        /// <summary>
        /// Keys each record of the full master table by its title, so titles have to be distinct
        /// and non-null. A repeated title makes Add throw, and a null title makes it throw
        /// ArgumentNullException.
        /// </summary>
        internal static void BuildNameIndex()
        {
            // As with the id index, the field is replaced before filling, so a throw during the
            // loop leaves a partly filled dictionary in place.
            blocksByName = new Dictionary<string, ItemRecord>();

            foreach (var block in allBlocks)
                blocksByName.Add(block.GetTitle(), block);
        }
    }
}
