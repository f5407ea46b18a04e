/*
 * Bundles the biome replace inputs into one object, so that one argument can carry the dimension,
 * the change list and the output folder.
 */
using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// What the biome replace dialog hands its background worker.
    /// </summary>
    public class ReplaceBiomeGlobalParameter
    {
        public string Dimension { get; set; }
        /// <summary>
        /// The constructor stores the caller's list itself and makes no copy, so changes made to it
        /// later are seen through this property too.
        /// </summary>
        public List<BiomeChange> ReplacementBiomeList { get; set; }
        public string OutFolderPath { get; set; }

        public ReplaceBiomeGlobalParameter(string dimension, List<BiomeChange> replacementBiomeList, string outFolderPath)
        {
            Dimension = dimension;
            ReplacementBiomeList = replacementBiomeList;
            OutFolderPath = outFolderPath;
        }
    }
}
