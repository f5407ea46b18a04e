namespace MCCToolChest.model
{
    public static class EnglishText
    {
        /// <summary>
        /// Ending of a block replace definition file, in lower case.
        /// </summary>
        public const string FILE_EXT_BRD = ".brd";
        public const string BLOCK_REPLACE_DEF = "Block replace definition";

        // The preset block lists start empty: no preset translations ship with the program.
        public const string ALL_BLOCKS_PC_TO_POCKET = "";
        public const string ALL_BLOCKS_POCKET_TO_PC = "";
    }
}
