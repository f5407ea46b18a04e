/*
 * Names each dialog text and label text that LocaleUtils maps to English. Every member has exactly
 * one entry in that table.
 */
namespace MCCToolChest.utils
{
    /// <summary>
    /// Keys of the texts LocaleUtils gives.
    /// </summary>
    public enum LanguageConstants
    {
        /// <summary>
        /// Values number from 0 in this order. A new member also needs an entry in LocaleUtils'
        /// table, or looking it up throws.
        /// </summary>
        DialogBoxHeaderConfirmation,
        DialogBoxMessageConfirmDeleteChunk,
        DialogBoxMessageConfirmDeleteEntityChunk,
        DialogBoxMessageConfirmDeleteRegion,
        DialogBoxMessageConfirmViewAllRegions,
        ErrorBoxDesignerNotReady,
        ErrorBoxWorldFolderNotSelected,
        LabelPleaseOpenAWorld,
        LabelPleaseSelectSavesFolder,
        LabelPleaseSelectTargetPCFolder,
        LabelPleaseSelectTempFolder,
        LabelRegions,
        MsgBoxMessageChangesDiscarded,
        MsgBoxTitleError,
        MsgBoxTitleInvalidOperation,
        MsgBoxTitleUnsavedChanges,
        WarningProcessNotStarted
    }
}
