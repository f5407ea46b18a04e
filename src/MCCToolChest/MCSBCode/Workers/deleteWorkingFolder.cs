/*
 * Thread-pool callback that recursively deletes the folder named in a DeleteFolderParameter and
 * ignores any failure.
 */
using System;
using System.IO;
using MCCToolChest.utils;
using MCCToolChest.model;

namespace MCCToolChest.MCSBCode.Workers
{
    public class DeleteWorkingFolder
    {
        public void DoDelete(Object threadContext)
        {
            var paramObj = threadContext as DeleteFolderParameter;
            if (paramObj != null && !string.IsNullOrWhiteSpace(paramObj.OldFolderPath))
            {
                try
                {
                    Directory.Delete(paramObj.OldFolderPath, true);
                }
                catch (Exception) { /* ignore it */ }
            }
            // Signalled whether or not the delete succeeded, so a waiting caller is released.
            paramObj.DoneEvent.Set();

        }
    }
}
