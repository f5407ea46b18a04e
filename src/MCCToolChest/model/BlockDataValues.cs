/*
 * Builds a map from block id to the data values that id may carry, once, when the class is first
 * used, and hands out that same map on every read. Most entries are inclusive runs made by Range.
 * Families such as stairs, doors and fence gates share one list object among several ids, so
 * changing that list through one id changes it for all of them.
 */
using System.Collections.Generic;
using System.Linq;

namespace MCCToolChest.model
{
    /// <summary>
    /// The data values each block id may carry; the first is the one a bad value is set to. A
    /// block that is not listed carries none.
    /// </summary>
    public static class BlockDataValues
    {
        /// <summary>
        /// The initializer runs Build once, and every caller gets the same mutable dictionary.
        /// </summary>
        public static Dictionary<int, List<int>> BlockDataList { get; } = Build();

        private static Dictionary<int, List<int>> Build()
        {
            List<int> all = Range(0, 15);
            List<int> facing = Range(0, 5);
            // Values 0 to 5 and 8 to 13, twelve in all: 6, 7, 14 and 15 are left out.
            List<int> facingPowered = Range(0, 5).Concat(Range(8, 13)).ToList();
            List<int> stairs = Range(0, 7);
            List<int> door = Range(0, 11);
            List<int> crops = Range(0, 7);
            List<int> fenceGate = Range(0, 7);
            // The collection initializer adds each pair with Add, so an id listed twice throws
            // during type initialization instead of replacing the first. The order of the pairs,
            // such as 53 and 67 at the end, does not matter.
            Dictionary<int, List<int>> list = new Dictionary<int, List<int>>
            {
                { 1, Range(0, 6) }, { 3, Range(0, 2) }, { 5, Range(0, 5) }, { 6, facingPowered },
                { 8, all }, { 9, all }, { 10, all }, { 11, all }, { 12, Range(0, 1) }, { 17, all },
                { 18, all }, { 19, Range(0, 1) }, { 23, facingPowered }, { 24, Range(0, 2) },
                { 26, all }, { 27, facingPowered }, { 28, facingPowered }, { 29, facingPowered },
                { 31, Range(0, 2) }, { 33, facingPowered }, { 34, facingPowered }, { 35, all },
                { 38, Range(0, 8) }, { 43, all }, { 44, all }, { 50, facing }, { 54, facing },
                { 55, all }, { 59, crops }, { 60, crops }, { 61, facing }, { 62, facing },
                { 63, all }, { 64, door }, { 65, facing }, { 66, Range(0, 9) }, { 68, facing },
                { 69, all }, { 70, Range(0, 1) }, { 71, door }, { 72, Range(0, 1) },
                { 75, facing }, { 76, facing }, { 77, facingPowered }, { 78, Range(0, 7) },
                { 81, all }, { 83, all }, { 84, Range(0, 1) }, { 86, Range(0, 4) },
                { 90, Range(0, 2) }, { 91, Range(0, 4) }, { 92, Range(0, 6) }, { 93, all },
                { 94, all }, { 95, all }, { 96, all }, { 97, Range(0, 5) }, { 98, Range(0, 3) },
                { 99, all }, { 100, all }, { 104, crops }, { 105, crops }, { 106, all },
                { 107, fenceGate }, { 108, stairs }, { 109, stairs }, { 114, stairs },
                { 115, Range(0, 3) }, { 117, Range(0, 7) }, { 118, Range(0, 3) },
                { 120, Range(0, 7) }, { 125, Range(0, 5) }, { 126, facingPowered },
                { 127, door }, { 128, stairs }, { 130, facing }, { 131, all }, { 132, all },
                { 134, stairs }, { 135, stairs }, { 136, stairs }, { 139, Range(0, 1) },
                { 140, Range(0, 13) }, { 141, crops }, { 142, crops }, { 143, facingPowered },
                { 144, facingPowered }, { 145, door }, { 146, facing }, { 147, all },
                { 148, all }, { 149, all }, { 150, all }, { 151, all }, { 154, facingPowered },
                { 155, Range(0, 4) }, { 156, stairs }, { 157, facingPowered },
                { 158, facingPowered }, { 159, all }, { 160, all }, { 161, all }, { 162, all },
                { 163, stairs }, { 164, stairs }, { 167, all }, { 168, Range(0, 2) },
                { 170, new List<int> { 0, 4, 8 } }, { 171, all }, { 175, Range(0, 11) },
                { 176, all }, { 177, facing }, { 178, all }, { 179, Range(0, 2) },
                { 180, stairs }, { 181, new List<int> { 0, 8 } }, { 182, new List<int> { 0, 8 } },
                { 53, stairs }, { 67, stairs },
            };
            // Ids 183 to 187 all get the one fenceGate list, and 193 to 197 below get the door
            // list. Add throws if any of these ids is already in the initializer.
            for (int id = 183; id <= 187; id++)
                list.Add(id, fenceGate);
            for (int id = 193; id <= 197; id++)
                list.Add(id, door);
            return list;
        }

        private static List<int> Range(int first, int last)
        {
            // Inclusive at both ends: Range(0, 5) asks for 5 - 0 + 1 = 6 values, 0 to 5. Range(3,
            // 2) gives an empty list.
            return Enumerable.Range(first, last - first + 1).ToList();
        }
    }
}
