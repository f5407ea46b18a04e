/*
 * Holds one entry of an NBT library: the NBT text together with descriptive metadata and the block
 * and data numbers it goes with. Every string field starts as an empty string and every number as
 * zero, so a new item has no null values until a caller assigns one. The ID starts as Guid.Empty,
 * which means a caller has to set a new Guid for each item.
 */
using MCCToolChest.model;
using System;

namespace MCCToolChestDB.Model
{
    public class NBTLibraryItem
    {
        /// <summary>
        /// This is Guid.Empty until it is assigned, so items that are never given an ID would all
        /// share the same value.
        /// </summary>
        private Guid iD = default(Guid);
        private int version = 0;
        private string name = "";
        private string author = "";
        private string category = "";
        private string desc = "";
        private string instruction = "";
        /// <summary>
        /// This is the raw NBT text exposed as NBTString, and it is stored without any checking of
        /// its format.
        /// </summary>
        private string nbtString = "";
        private string link = "";
        private string platform = "";
        private string entityType = "";
        /// <summary>
        /// Block and Data are plain integers with a default of 0, and no range is enforced on
        /// either of them.
        /// </summary>
        private int block = 0;
        private int data = 0;

        public Guid ID { get => this.iD; set => this.iD = value; }
        public int Version { get => this.version; set => this.version = value; }
        public string Name { get => this.name; set => this.name = value; }
        public string Author { get => this.author; set => this.author = value; }
        public string Category { get => this.category; set => this.category = value; }
        /// <summary>
        /// The Description property reads and writes the desc field.
        /// </summary>
        public string Description { get => this.desc; set => this.desc = value; }
        public string Instruction { get => this.instruction; set => this.instruction = value; }
        public string NBTString { get => this.nbtString; set => this.nbtString = value; }
        public string Link { get => this.link; set => this.link = value; }
        public string Platform { get => this.platform; set => this.platform = value; }
        public string EntityType { get => this.entityType; set => this.entityType = value; }
        public int Block { get => this.block; set => this.block = value; }
        public int Data { get => this.data; set => this.data = value; }
    }
}
