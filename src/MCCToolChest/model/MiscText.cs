/*
 * Message texts for choosing the block replace definition folder, held as compile-time constants.
 */
namespace MCCToolChest.model
{
    public static class MiscText
    {
        public const string MSG_SAVE_BRD_FILES_TO = "Choose the folder that holds block replace definition files.";
        public const string MSG_UPDATE_IN_SETTINGS = "Set it in the Options.";
        public const string DONT_DEFAULT = "No block replace folder";
    }
}
