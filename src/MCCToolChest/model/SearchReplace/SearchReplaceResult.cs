using System;
using System.Collections.Generic;
using Substrate.Nbt;

namespace MCCToolChest.model.SearchReplace
{
    /// <summary>
    /// One node that met a criteria, with the position of its chunk; or, filled with Add, the
    /// matches of a whole run by region. GetResults gives the text, one line per match.
    /// </summary>
    public class SearchReplaceResult
    {
        private readonly List<string> lines = new List<string>();

        public SearchReplaceResult()
        {
        }

        /// <summary>
        /// A compound with an "id" is named by it in the text.
        /// </summary>
        public SearchReplaceResult(int chunkX, int chunkZ, TagNode node)
        {
            ChunkX = chunkX;
            ChunkZ = chunkZ;
            Node = node;
            TagNodeCompound compound = node as TagNodeCompound;
            string id = compound != null && compound.ContainsKey("id") ? compound["id"].ToString() : "";
            lines.Add("  Chunk " + chunkX + ", " + chunkZ + ": " + id);
        }

        public int ChunkX { get; private set; }

        public int ChunkZ { get; private set; }

        public TagNode Node { get; private set; }

        public void Add(string region, List<SearchReplaceResult> results)
        {
            // A region whose thread failed has no list.
            lines.Add(region + ": " + (results == null ? "failed" : results.Count + " found"));
            if (results != null)
            {
                foreach (SearchReplaceResult result in results)
                {
                    lines.AddRange(result.lines);
                }
            }
        }

        public string GetResults()
        {
            return string.Join(Environment.NewLine, lines);
        }
    }
}
