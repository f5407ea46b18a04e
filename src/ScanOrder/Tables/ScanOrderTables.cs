/*
 * Builds lists of cell indices for square blocks anchored at each of the four corners of a
 * 32-by-32 grid, where a cell's index is row * 32 + column, from 0 to 1023. InitializeTables
 * builds one four-entry dictionary per block size (27, 9, 32, 32, 11, 32) and nests them under
 * three group keys in groupsA and groupsB. The keys come from StringLookup.StringTable.BtrlP05CKM,
 * and the same four corner ids and three group ids are reused in every table. All fields stay null
 * until InitializeTables runs, so the getters must be called after it.
 */
using System;
using System.Collections.Generic;

namespace ScanOrder.Tables
{
    class ScanOrderTables
    {
        /// <summary>
        /// Maps a corner key to its ascending cell list; this dictionary object is also the first
        /// entry of groupsA, so both views share it.
        /// </summary>
        static private Dictionary<string, List<int>> orders27;

        static private Dictionary<string, List<int>> orders9;

        static private Dictionary<string, List<int>> orders32A;

        static private Dictionary<string, List<int>> orders32B;

        static private Dictionary<string, List<int>> orders11;

        static private Dictionary<string, List<int>> orders32C;

        /// <summary>
        /// Group key to corner table: 27, 9 and 32 blocks; groupsB holds 32, 11 and 32 under the
        /// same three keys.
        /// </summary>
        static private Dictionary<string, Dictionary<string, List<int>>> groupsA;

        static private Dictionary<string, Dictionary<string, List<int>>> groupsB;

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller's edits change the stored table.
        /// </summary>
        public static Dictionary<string, List<int>> GetOrders27()
        {
            return orders27;
        }

        public static Dictionary<string, Dictionary<string, List<int>>> GetGroupsA()
        {
            return groupsA;
        }

        public static Dictionary<string, Dictionary<string, List<int>>> GetGroupsB()
        {
            return groupsB;
        }

        /// <summary>
        /// Top-left block: each row starts at row * 32 and walks right. For size 32 every corner
        /// method yields all 1024 cells, and the blocks stay inside the grid only for size up to
        /// 32.
        /// </summary>
        private static List<int> CornerLowLow(int size)
        {
            int cell = 0;
            List<int> cells = new List<int>();
            for(int row = 0; row < size; row++)
            {
                cell = row * 32;
                for(int column = 0; column < size; column++)
                {
                    cells.Add(cell);
                    cell++;
                }
            }
            // Sorting gives every corner the same ascending order, whatever order the loops
            // produced.
            cells.Sort();
            return cells;
        }

        /// <summary>
        /// Bottom-left block: 992 is the index of the first cell in the last row (31 * 32), and
        /// each step goes one row up.
        /// </summary>
        private static List<int> CornerHighLow(int size)
        {
            int cell = 0;
            List<int> cells = new List<int>();
            for (int row = 0; row < size; row++)
            {
                // For size 2 this yields 992, 993, 960, 961, which sorts to 960, 961, 992, 993.
                cell = 992 - (row * 32);
                for (int column = 0; column < size; column++)
                {
                    cells.Add(cell);
                    cell++;
                }
            }
            cells.Sort();
            return cells;
        }

        /// <summary>
        /// Top-right block: each row starts at its last column, 31, and walks left.
        /// </summary>
        private static List<int> CornerLowHigh(int size)
        {
            int cell = 0;
            List<int> cells = new List<int>();
            for (int row = 0; row < size; row++)
            {
                // For size 2 this yields 31, 30, 63, 62, which sorts to 30, 31, 62, 63.
                cell = 31 + (row * 32);
                for (int column = 0; column < size; column++)
                {
                    cells.Add(cell);
                    cell--;
                }
            }
            cells.Sort();
            return cells;
        }


        /// <summary>
        /// Bottom-right block: starts at 1023, the last cell, and walks left and up.
        /// </summary>
        private static List<int> CornerHighHigh(int size)
        {
            int cell = 0;
            List<int> cells = new List<int>();
            for (int row = 0; row < size; row++)
            {
                // For size 2 this yields 1023, 1022, 991, 990, which sorts to 990, 991, 1022,
                // 1023.
                cell = 1023 - (row * 32);
                for (int column = 0; column < size; column++)
                {
                    cells.Add(cell);
                    cell--;
                }
            }
            cells.Sort();
            return cells;
        }

        /// <summary>
        /// Creates new dictionaries on each call, so a repeated call replaces the tables the
        /// getters return. Dictionary.Add throws ArgumentException if two ids resolve to the same
        /// key string.
        /// </summary>
        public static void InitializeTables()
        {
            List<int> order = null;
            orders27 = new Dictionary<string, List<int>>();
            order = CornerLowLow(27);
            // The four corner ids are the same in every table below, so one key selects the same
            // corner in any block size.
            orders27.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(27);
            orders27.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(27);
            orders27.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(27);
            orders27.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            orders9 = new Dictionary<string, List<int>>();
            order = CornerLowLow(9);
            orders9.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(9);
            orders9.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(9);
            orders9.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(9);
            orders9.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            orders32A = new Dictionary<string, List<int>>();
            order = CornerLowLow(32);
            orders32A.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(32);
            orders32A.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(32);
            orders32A.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(32);
            orders32A.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            groupsA = new Dictionary<string, Dictionary<string, List<int>>>();
            // The stored dictionaries are the same objects as the orders fields, so group lookups
            // and GetOrders27 see the same data.
            groupsA.Add(StringLookup.StringTable.BtrlP05CKM(9726), orders27);
            groupsA.Add(StringLookup.StringTable.BtrlP05CKM(9742), orders9);
            groupsA.Add(StringLookup.StringTable.BtrlP05CKM(9756), orders32A);

            // Built with its own separate lists, so it shares no list with orders32A even though
            // its contents are equal.
            orders32B = new Dictionary<string, List<int>>();
            order = CornerLowLow(32);
            orders32B.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(32);
            orders32B.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(32);
            orders32B.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(32);
            orders32B.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            orders11 = new Dictionary<string, List<int>>();
            order = CornerLowLow(11);
            orders11.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(11);
            orders11.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(11);
            orders11.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(11);
            orders11.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            orders32C = new Dictionary<string, List<int>>();
            order = CornerLowLow(32);
            orders32C.Add(StringLookup.StringTable.BtrlP05CKM(9892), order);
            order = CornerHighLow(32);
            orders32C.Add(StringLookup.StringTable.BtrlP05CKM(9812), order);
            order = CornerLowHigh(32);
            orders32C.Add(StringLookup.StringTable.BtrlP05CKM(9852), order);
            order = CornerHighHigh(32);
            orders32C.Add(StringLookup.StringTable.BtrlP05CKM(9768), order);

            // Uses the same three group ids as groupsA, so one group key selects the matching slot
            // in either group set.
            groupsB = new Dictionary<string, Dictionary<string, List<int>>>();
            groupsB.Add(StringLookup.StringTable.BtrlP05CKM(9726), orders32B);
            groupsB.Add(StringLookup.StringTable.BtrlP05CKM(9742), orders11);
            groupsB.Add(StringLookup.StringTable.BtrlP05CKM(9756), orders32C);
        }
    }
}
