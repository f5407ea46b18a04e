using System.Threading;

namespace MCCToolChest.model
{
    /// <summary>
    /// One console region to re-encode for another console, from one dimension folder into
    /// another.
    /// </summary>
    public class ConvertConsoleParameters : ConvertThreadParameters
    {
        public ConvertConsoleParameters(string regionFolder, string regionName, string srcFolder, string dstFolder, ConvertParameters convertParameters, ManualResetEvent doneEvent)
            : base(regionFolder, regionName, convertParameters, doneEvent)
        {
            SrcFolder = srcFolder;
            DstFolder = dstFolder;
        }

        public string SrcFolder { get; private set; }
        public string DstFolder { get; private set; }
    }
}
