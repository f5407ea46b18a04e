// Stands in for the outside updater's UpdateManager (NAppUpdate, not served by any registry), whose
// update server can't be had. It reaches no network: a check finds no update, so there is never
// anything to prepare, apply or relaunch for. Only the members the main window calls.
using System;
using System.Threading.Tasks;
using NAppUpdate.Framework.Sources;

namespace NAppUpdate.Framework
{
    public class UpdateManager
    {
        public enum UpdateProcessState
        {
            NotChecked,
            Checked,
            Prepared,
            RequiresRestart
        }

        private static readonly UpdateManager instance = new UpdateManager();

        public static UpdateManager Instance
        {
            get { return instance; }
        }

        public SimpleWebSource UpdateSource { get; set; }

        public int UpdatesAvailable { get; private set; }

        public bool IsWorking { get; private set; }

        public UpdateProcessState State { get; private set; }

        /// <summary>
        /// No update ever relaunched the program, so there is no earlier state to take up.
        /// </summary>
        public void ReinstateIfRestarted()
        {
        }

        /// <summary>
        /// The check finds no update; the callback gets the completed result at once.
        /// </summary>
        public IAsyncResult BeginCheckForUpdates(AsyncCallback callback, object state)
        {
            UpdatesAvailable = 0;
            State = UpdateProcessState.Checked;
            return Complete(callback, state);
        }

        /// <summary>
        /// With no update found there is nothing to download.
        /// </summary>
        public IAsyncResult BeginPrepareUpdates(AsyncCallback callback, object state)
        {
            State = UpdateProcessState.Prepared;
            return Complete(callback, state);
        }

        public void ApplyUpdates(bool relaunchApplication, bool updaterDoLogging, bool updaterShowConsole)
        {
        }

        public void Relaunch()
        {
        }

        public void AbortPrepared()
        {
            State = UpdateProcessState.Checked;
        }

        private static IAsyncResult Complete(AsyncCallback callback, object state)
        {
            TaskCompletionSource<bool> done = new TaskCompletionSource<bool>(state);
            done.SetResult(true);
            if (callback != null)
            {
                callback(done.Task);
            }
            return done.Task;
        }
    }
}
