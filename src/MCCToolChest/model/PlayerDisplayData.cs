using Substrate.Nbt;

namespace MCCToolChest.model
{
    /// <summary>
    /// A player file and its root compound, as shown in the player list.
    /// </summary>
    public class PlayerDisplayData
    {
        public PlayerDisplayData(string path, TagNodeCompound player)
        {
            Path = path;
            Player = player;
        }

        public string Path { get; private set; }

        public TagNodeCompound Player { get; private set; }
    }
}
