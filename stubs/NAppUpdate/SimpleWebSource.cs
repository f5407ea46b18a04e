// Stands in for the outside updater's web feed source (NAppUpdate): it keeps the feed's address
// and never reads it, since the stand-in UpdateManager reaches no network.
namespace NAppUpdate.Framework.Sources
{
    public class SimpleWebSource
    {
        public SimpleWebSource(string feedUrl)
        {
            FeedUrl = feedUrl;
        }

        public string FeedUrl { get; private set; }
    }
}
