using System.Collections.Generic;
using GameTypes;

namespace MCCToolChest.model
{
    /// <summary>
    /// The options of a world conversion: which dimensions, the replacement rules, what else is
    /// carried over, the PC world folder (the source or the destination), and the console chunk
    /// format and console that the result is written for.
    /// </summary>
    public class ConvertParameters
    {
        private GameType2 gameType;

        public bool ConvertOverworld { get; set; }
        public bool ConvertNether { get; set; }
        public bool ConvertTheEnd { get; set; }
        public bool ReplaceBiomes { get; set; }
        public List<BiomeChange> BiomeChanges { get; set; }
        public bool ReplaceBlocks { get; set; }
        public List<BlockChange> BlockChanges { get; set; }
        public string PCWorldFolder { get; set; }
        public bool ConvertTileEntities { get; set; }
        public bool ConvertEntities { get; set; }
        public bool DataValidation { get; set; }
        public bool ConvertNewGen { get; set; }
        public ConsoleChunkFormat ChunkFormat { get; set; }
        public TU17VersionType TU17Version { get; set; } = TU17VersionType.VERSION_9;

        /// <summary>
        /// Sets the console that a re-encoded world is written for.
        /// </summary>
        public void DefWorldDim(GameType2 gameType)
        {
            this.gameType = gameType;
        }

        public GameType2 GetGameType()
        {
            return gameType;
        }
    }
}
