using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// One block replacement rule. -1 in FromBlock, FromData or Layers matches any value; -1 in
    /// ToData or ToBlockLight keeps the existing value.
    /// </summary>
    public class BlockChange
    {
        public int FromBlock { get; set; }
        public List<int> FromData { get; set; } = new List<int> { -1 };
        public List<int> Layers { get; set; } = new List<int> { -1 };
        public int ToBlock { get; set; }
        public int ToData { get; set; }
        public int ToBlockLight { get; set; } = -1;
    }
}
