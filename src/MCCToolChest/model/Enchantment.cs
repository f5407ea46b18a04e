using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// One enchantment: its id, name, highest normal level and the ids of the items it applies to.
    /// </summary>
    public class Enchantment
    {
        public Enchantment(short id, string name, int maxLevel, List<short> items)
        {
            Id = id;
            Name = name;
            MaxLevel = maxLevel;
            Items = items;
        }

        public short Id { get; private set; }

        public string Name { get; private set; }

        public int MaxLevel { get; private set; }

        public List<short> Items { get; private set; }

        /// <summary>
        /// The combo boxes that list enchantments show this text.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
