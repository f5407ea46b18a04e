using NAppUpdate.Framework;
using NAppUpdate.Framework.Sources;
using StringLookup;
using Xunit;

namespace MCCToolChest.Tests
{
    public class UpdateCheckTests
    {
        /// <summary>
        /// The calls the main window makes at start-up: ConfigureUpdateSource in its constructor,
        /// CheckForUpdates when it loads, which prompts only when the check reports an update.
        /// </summary>
        [Fact]
        public void CheckAtStartUpReportsNoUpdate()
        {
            UpdateManager manager = UpdateManager.Instance;
            manager.UpdateSource = new SimpleWebSource(StringTable.GetString(54530));
            manager.ReinstateIfRestarted();

            bool completed = false;
            int available = -1;
            manager.BeginCheckForUpdates(ar =>
            {
                completed = ar.IsCompleted;
                available = manager.UpdatesAvailable;
            }, null);

            Assert.True(completed);
            Assert.Equal(0, available);
            Assert.Equal(UpdateManager.UpdateProcessState.Checked, manager.State);
        }
    }
}
