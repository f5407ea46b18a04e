/*
 * Bundles a folder path with a ManualResetEvent so both can be passed together as one object. The
 * properties let callers read or replace either value after construction.
 */
using System.Threading;

namespace MCCToolChest.model
{
    public class DeleteFolderParameter
    {
        private string _oldFolderPath;
        private ManualResetEvent _doneEvent;

        /// <summary>
        /// Leaves both fields null until the setters assign them.
        /// </summary>
        public DeleteFolderParameter() { }
        public DeleteFolderParameter(string oldFolder, ManualResetEvent doneEvent)
        {
            this._oldFolderPath = oldFolder;
            this._doneEvent = doneEvent;
        }

        #region getter and setter
        public string OldFolderPath
        {
            set { _oldFolderPath = value; }
            get { return _oldFolderPath; }
        }

        public ManualResetEvent DoneEvent
        {
            set { _doneEvent = value; }
            get { return _doneEvent; }
        }
        #endregion
    }
}
