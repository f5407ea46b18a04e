using MCCToolChest.model;

namespace MCCToolChest.utils
{
    public static partial class Utils
    {
        /// <summary>
        /// Flags each block id (0-255) that a rule replaces; slot 256 is set when a rule matches
        /// any block (FromBlock -1). Other ids, such as the unknown-block rule 10000, are not flagged.
        /// </summary>
        public static bool[] GetQuickBlocksLookup(ConvertParameters convertParameters)
        {
            bool[] lookup = new bool[257];
            if (convertParameters.BlockChanges != null)
            {
                foreach (BlockChange blockChange in convertParameters.BlockChanges)
                {
                    if (blockChange.FromBlock == -1)
                    {
                        lookup[256] = true;
                    }
                    else if (blockChange.FromBlock >= 0 && blockChange.FromBlock < 256)
                    {
                        lookup[blockChange.FromBlock] = true;
                    }
                }
            }
            return lookup;
        }
    }
}
