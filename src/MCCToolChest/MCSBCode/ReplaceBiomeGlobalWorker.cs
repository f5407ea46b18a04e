/*
 * For one dimension, DoReplace rewrites each region file listed in Constants.regionFileNames
 * through ReplaceBlocks.RewriteRegion, which parses every stored chunk and hands its record to
 * ReplaceBiomes. ReplaceBiomes edits the biome bytes in place, either the "Biomes" array of an NBT
 * Level tag or the Biomes of a TU17 record. It returns true only when a byte really changed, and
 * only then does RewriteRegion rebuild that chunk. chunkTotal and chunkCount carry the progress
 * count across all regions of one call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Substrate.Nbt;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// Applies a list of biome rules to every chunk of the four region files of a dimension,
    /// reporting progress through an optional BackgroundWorker.
    /// </summary>
    public class ReplaceBiomeGlobalWorker
    {
        private BackgroundWorker bWorker;
        private int chunkTotal = 0;
        private int chunkCount = 0;

        public ReplaceBiomeGlobalWorker(BackgroundWorker backgroundWorker)
        {
            this.bWorker = backgroundWorker;
        }

        public void DoReplace(string dimension, List<BiomeChange> replacementBiomeList, string outFolderPath)
        {
            // chunkTotal must be above zero before ReplaceBiomes runs, since the progress
            // percentage divides by it.
            chunkTotal = Constants.regionSizes[dimension] * Constants.regionFileNames.Count;
            foreach (string region in Constants.regionFileNames)
            {
                // The selector accepts every chunk index, so every stored chunk is parsed and
                // offered to ReplaceBiomes, which ignores the index.
                ReplaceBlocks.RewriteRegion(outFolderPath, dimension, region, chunkIndex => true,
                    (chunkIndex, record) => ReplaceBiomes(record, replacementBiomeList));
            }
        }

        /// <summary>
        /// Only the first matching rule applies to a column, so the list order sets the priority.
        /// </summary>
        private bool ReplaceBiomes(object record, List<BiomeChange> replacementBiomeList)
        {
            TagNodeCompound root = record as TagNodeCompound;
            byte[] biomes = (root != null)
                ? (TagNodeByteArray)((TagNodeCompound)root[Constants.LEVEL_TAG])["Biomes"]
                : ((TU17ChunkData)record).Biomes;
            bool changed = false;
            for (int i = 0; i < biomes.Length; i++)
            {
                foreach (BiomeChange change in replacementBiomeList)
                {
                    if (change.FromBiome == BiomeChange.AnyBiome || change.FromBiome == biomes[i])
                    {
                        // A rule that matches but keeps the same value leaves changed false, so a
                        // chunk already holding its targets is copied back unchanged.
                        changed |= biomes[i] != change.ToBiome;
                        biomes[i] = (byte)change.ToBiome;
                        break;
                    }
                }
            }
            chunkCount++;
            if (bWorker != null)
                bWorker.ReportProgress(chunkCount * 100 / chunkTotal, $"Progress : {chunkCount} / {chunkTotal} chunk processed");
            return changed;
        }
    }
}
