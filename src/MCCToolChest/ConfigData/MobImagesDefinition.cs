using System.Collections.Generic;

namespace MCCToolChest.ConfigData
{
    /// <summary>
    /// The villager portraits in res/profession.png, one per profession value in the order the
    /// profession editor numbers them.
    /// </summary>
    public static class MobImagesDefinition
    {
        public static readonly IEnumerable<MobImageData> professionImages = new List<MobImageData>
        {
            new MobImageData("Farmer", 0),
            new MobImageData("Librarian", 1),
            new MobImageData("Priest", 2),
            new MobImageData("Smith", 3),
            new MobImageData("Butcher", 4),
            new MobImageData("Nitwit", 5)
        };
    }
}
