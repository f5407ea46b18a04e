namespace MCCToolChest.model
{
    public static class Enums
    {
        /// <summary>
        /// How a console chunk is stored: as an NBT tree (Protocol17) or in the binary TU17 form.
        /// </summary>
        public enum ChunkFormat
        {
            Protocol17,
            TU17
        }
    }
}
