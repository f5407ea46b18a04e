/*
 * Gathers a job's inputs as settable properties with no constructor, so any string or collection
 * left unset stays null.
 */
using System.Collections.Generic;

namespace MCCToolChest.model
{
    /// <summary>
    /// What SGExtractDialog hands to its background worker.
    /// </summary>
    public class RunArgs
    {
        /// <summary>
        /// If this is left unset, it is Run, the enum's zero value.
        /// </summary>
        public RunTypes RunType { get; set; }

        public string FilePath { get; set; }

        public string FolderPath { get; set; }

        public string PcPath { get; set; }

        public ConvertParameters ConvertParameters { get; set; }

        public Dictionary<string, ModifiedFile> ModifiedFiles { get; set; }
    }
}
