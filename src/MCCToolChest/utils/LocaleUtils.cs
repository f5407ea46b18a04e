/*
 * Supplies the English text for each LanguageConstants key from one fixed table. The table is
 * built once when the class is first used, and GetLocaleString only reads from it, so every caller
 * gets the same string for the same key.
 */
using System.Collections.Generic;

namespace MCCToolChest.utils
{
    /// <summary>
    /// The texts of the main window's dialogs, in English.
    /// </summary>
    public static class LocaleUtils
    {
        /// <summary>
        /// Holds one entry per enum member, 17 in all. A member left out here would be found only
        /// at run time, when its lookup fails.
        /// </summary>
        private static readonly Dictionary<LanguageConstants, string> texts = new Dictionary<LanguageConstants, string>
        {
            { LanguageConstants.DialogBoxHeaderConfirmation, "Confirm" },
            { LanguageConstants.DialogBoxMessageConfirmDeleteChunk, "Delete the selected chunk?" },
            { LanguageConstants.DialogBoxMessageConfirmDeleteEntityChunk, "Delete the selected entities file?" },
            { LanguageConstants.DialogBoxMessageConfirmDeleteRegion, "Delete the selected region?" },
            { LanguageConstants.DialogBoxMessageConfirmViewAllRegions, "Delete all regions of this world?" },
            { LanguageConstants.ErrorBoxDesignerNotReady, "The chunk designer cannot open this chunk." },
            { LanguageConstants.ErrorBoxWorldFolderNotSelected, "No world is open." },
            { LanguageConstants.LabelPleaseOpenAWorld, "Please open a world" },
            { LanguageConstants.LabelPleaseSelectSavesFolder, "Please select the saves folder" },
            { LanguageConstants.LabelPleaseSelectTargetPCFolder, "Please select the target PC world folder" },
            { LanguageConstants.LabelPleaseSelectTempFolder, "Please select a temporary folder" },
            // The parent folder name of the overworld's region files, which the tree compares with.
            { LanguageConstants.LabelRegions, "region" },
            { LanguageConstants.MsgBoxMessageChangesDiscarded, "Unsaved changes will be lost. Continue?" },
            { LanguageConstants.MsgBoxTitleError, "Error" },
            { LanguageConstants.MsgBoxTitleInvalidOperation, "Invalid operation" },
            { LanguageConstants.MsgBoxTitleUnsavedChanges, "Unsaved changes" },
            { LanguageConstants.WarningProcessNotStarted, "The process was not started." }
        };

        public static string GetLocaleString(LanguageConstants key)
        {
            // The indexer throws KeyNotFoundException for a key that is not in the table, such as
            // an integer cast to the enum beyond its last member. It never returns null or an
            // empty string.
            return texts[key];
        }
    }
}
