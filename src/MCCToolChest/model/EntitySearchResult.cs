/*
 * Records where the entity search found an entity, and classes it as an enemy or passive by its
 * id. The constructor reads the id and the Pos list from the entity's NBT compound once. The
 * string methods then format the chunk slot and the position for display.
 */
using System.Collections.Generic;
using System.Globalization;
using Substrate.Nbt;

namespace MCCToolChest.model
{
    /// <summary>
    /// An entity the entity search found: where it is (dimension, region file, chunk slot and
    /// position) and, for a mount, the id of the entity riding it.
    /// </summary>
    public class EntitySearchResult
    {
        /// <summary>
        /// The id tag's text is matched exactly against these ids. Any other id, including the
        /// empty one given when the tag is missing, counts as passive.
        /// </summary>
        private static readonly HashSet<string> enemies = new HashSet<string>
        {
            "Creeper", "Skeleton", "Spider", "Giant", "Zombie", "Slime", "Ghast", "PigZombie",
            "Enderman", "CaveSpider", "Silverfish", "Blaze", "LavaSlime", "EnderDragon", "WitherBoss",
            "Witch", "Endermite", "Guardian", "Shulker"
        };

        private readonly TagNodeList position;

        public EntitySearchResult(string dimension, string region, ChunkIndexEntry chunkIndex, TagNodeCompound entity, string parent)
        {
            Dimension = dimension;
            Region = region;
            ChunkIndex = chunkIndex;
            Parent = parent;
            EntityId = entity.ContainsKey("id") ? entity["id"].ToString() : "";
            EntityType = enemies.Contains(EntityId) ? EntityType.ENEMY : EntityType.PASSIVE;
            // Null when the Pos tag is missing or is not a list; PositionString then returns an
            // empty string.
            position = entity.ContainsKey("Pos") ? entity["Pos"] as TagNodeList : null;
        }

        public string Dimension { get; private set; }

        public string Region { get; private set; }

        public ChunkIndexEntry ChunkIndex { get; private set; }

        public string EntityId { get; private set; }

        public EntityType EntityType { get; private set; }

        public string Parent { get; private set; }

        /// <summary>
        /// The chunk's column and row in its region file.
        /// </summary>
        public string ChunkString()
        {
            // A region file holds 32 by 32 chunks, so slot 37 gives "5, 1".
            return (ChunkIndex.ChunkIndex % 32) + ", " + (ChunkIndex.ChunkIndex / 32);
        }

        public string PositionString()
        {
            if (position == null || position.Count < 3)
            {
                return "";
            }
            List<string> values = new List<string>();
            foreach (TagNode value in position)
            {
                // Each element is read as a double and written with at most two decimals and a dot
                // as separator, so 64.5 gives "64.5" and 10.0 gives "10".
                values.Add(((TagNodeDouble)value).Data.ToString("0.##", CultureInfo.InvariantCulture));
            }
            return string.Join(", ", values);
        }
    }
}
