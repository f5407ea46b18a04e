/*
 * Maps attribute names to numeric ids and back: the two dictionaries hold the same seven pairs in
 * opposite directions, so a new attribute must be added to both to keep lookups consistent.
 */
using System.Collections.Generic;

namespace MCCToolChest.model
{
    public static class AttributeLookup
    {
        public static Dictionary<string, int> attributesByName = new Dictionary<string, int>
        {
            {"game mode",  0},
            {"spawn x",  1},
            {"spawn y",  2},
            {"spawn z",  3},
            {"player last played",  4},
            {"player first played",  5},
            {"player name",  6},
        };

        public static Dictionary<int, string> attributesById = new Dictionary<int, string>
        {
            {0,  "game mode"},
            {1,  "spawn x"},
            {2,  "spawn y"},
            {3,  "spawn z"},
            {4,  "player last played"},
            {5,  "player first played"},
            {6,  "player name"},
        };
    }
}
