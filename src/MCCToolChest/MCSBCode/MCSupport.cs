using System.ComponentModel;

namespace MCCToolChest.MCSBCode
{
    /// <summary>
    /// The save and world jobs that SGExtractDialog runs on its background worker. The archive
    /// jobs and the conversions are in the other parts of this class.
    /// </summary>
    public partial class MCSupport
    {
        private BackgroundWorker worker;

        public MCSupport(BackgroundWorker worker)
        {
            this.worker = worker;
        }
    }
}
