using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// The program's English texts: a few as members, the rest by key through GetString.
    /// </summary>
    public class EnglishTable
    {
        public static readonly EnglishTable Intance = new EnglishTable();

        private readonly Dictionary<string, string> texts = new Dictionary<string, string>
        {
            { "inventory_txt_map_", "map_" }
        };

        /// <summary>
        /// Progress of the image-to-map conversion: {0} maps done of {1}.
        /// </summary>
        public readonly string _3711 = "Converted map {0} of {1}";

        /// <summary>
        /// The text for a key; an unknown key is returned as it is.
        /// </summary>
        public string GetString(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }
}
