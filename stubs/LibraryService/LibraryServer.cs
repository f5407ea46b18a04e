// Replaces the shared NBT library web service, which cannot be had: a small HTTP service on this
// machine for LibraryCloudWorker. Under the address it listens on, "loadNBTLibrary.php" answers a
// JSON array of the items in its folder, one JSON object per *.json file in the shape of
// MCCToolChestDB.Model.NBTLibraryItem (ID, Version, Name, Author, Category, Description,
// Instruction, NBTString, Link, Platform, EntityType, Block, Data); the filters in the query are
// not applied. Any other path is a file under the folder, e.g. nbt/<ID>_nbt.png for an item's
// picture; a missing file answers 404.
// By hand:  mcs -d:LIBRARY_SERVICE stubs/LibraryService/LibraryServer.cs -out:LibraryService.exe
//           mono LibraryService.exe <folder> [address, default http://127.0.0.1:8731/]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;

namespace LibraryService
{
    public class LibraryServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly string basePath;

        public LibraryServer(string folder, string address)
        {
            this.folder = folder;
            basePath = new Uri(address).AbsolutePath;
            listener.Prefixes.Add(address);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    // the listener was closed
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string local = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Substring(basePath.Length);
            string file = Path.Combine(folder, local);
            byte[] data = null;
            if (local == "loadNBTLibrary.php")
            {
                string[] items = Directory.GetFiles(folder, "*.json").OrderBy(f => f).Select(f => File.ReadAllText(f)).ToArray();
                data = Encoding.UTF8.GetBytes("[" + String.Join(",", items) + "]");
                context.Response.ContentType = "application/json";
            }
            else if (File.Exists(file))
            {
                data = File.ReadAllBytes(file);
            }

            if (data == null)
            {
                context.Response.StatusCode = 404;
            }
            else
            {
                context.Response.OutputStream.Write(data, 0, data.Length);
            }
            context.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

#if LIBRARY_SERVICE
        static void Main(string[] args)
        {
            new LibraryServer(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8731/");
            Console.WriteLine("Serving " + args[0] + " until stopped.");
            Thread.Sleep(Timeout.Infinite);
        }
#endif
    }
}
