using System.Diagnostics;

namespace MCCToolChest.utils
{
    public class CallBrowser
    {
        /// <summary>
        /// Opens the address in the user's default browser.
        /// </summary>
        public void Call(string url)
        {
            Process.Start(url);
        }
    }
}
