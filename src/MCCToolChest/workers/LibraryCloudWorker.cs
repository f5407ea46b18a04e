/*
 * Loads the NBT library item list from a web service and fetches missing preview images, reporting
 * progress through a BackgroundWorker. CallLibrary fetches the list once into a static cache
 * shared by every instance and reports each item. On that first fetch only, it downloads a PNG for
 * each item with no local file. Request addresses keep only the path and query of a fixed address
 * and resolve them against a service URI taken from the category argument. For that reason,
 * LoadLibraryList must run on an instance before DownloadImageFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Net;

using System.Drawing;

using MCCToolChest.model;
using MCCToolChestDB.Model;

using MCCToolChest.controls;
using MCCToolChest.events;

using MCCToolChest.utils;

using System.Runtime.CompilerServices;

namespace MCCToolChest.workers
{
    public class LibraryCloudWorker
    {
        /// <summary>
        /// ReportProgress on this worker throws InvalidOperationException unless its
        /// WorkerReportsProgress is true.
        /// </summary>
        BackgroundWorker _bw;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LibraryCloudWorker(BackgroundWorker bw)
        {
            _bw = bw;

        }

        /// <summary>
        /// Because this is static, later CallLibrary calls on any instance reuse the first list,
        /// whatever arguments they pass.
        /// </summary>
        static List<NBTLibraryItem> _comList = null;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NBTLibraryItem> CallLibrary(string category, string platform, string nbtType)
        {
            List<NBTLibraryItem> result = new List<NBTLibraryItem>();

            // perform lazy loading of list
            bool isNew = false;
            // isNew records whether this call did the fetch. Only then are image files checked and
            // downloaded.
            if (_comList == null)
            {
                _comList = LoadLibraryList(category, platform, nbtType);
                isNew = true;
            }

            foreach (NBTLibraryItem libraryItem in _comList)
            {
                // verify the image exists, if does not - add to download list
                string formattedPath = Path.Combine(Utils.LibraryImagePath(), libraryItem.ID.ToString() + ".png");
                // Only items whose ID.png is absent from the library image folder are queued.
                if (isNew && !File.Exists(formattedPath))
                {
                    result.Add(libraryItem);
                }

                // progress bar notification
                _bw.ReportProgress(0, libraryItem);
            }

            // if there is stuff in the download list, process it
            if (isNew)
            {
                foreach (NBTLibraryItem libraryItem in result)
                {
                    string formattedPath = Path.Combine(Utils.LibraryImagePath(), libraryItem.ID.ToString() + ".png");
                    DownloadImageFile(libraryItem, formattedPath);

                    // After each download attempt this reports the item's ID, unlike the earlier
                    // loop, which reports the whole item.
                    _bw.ReportProgress(0, libraryItem.ID);
                }
            }

            // Returns the full cached list, not the download queue held in result.
            return _comList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<NBTLibraryItem> LoadLibraryList(string category, string platform, string nbtType)
        {
            // sPost starts with '&' and is appended after ts=, so ts gets an empty value and the
            // three named parameters follow it.
            string sPost = string.Format("&nbtCategory={0}&nbtPlatform={1}&nbtType={2}", category, platform, nbtType);

            // The caller hands the service address in first (Constants.WebConstants.Globals_ws).
            _service = new Uri(category);
            // Only the path and query of this address are used. The host and base path come from
            // _service.
            Uri cmd = OnService("http://www.nbtlibrary.example/loadNBTLibrary.php?ts=" + sPost);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(cmd);
            request.Method = "GET";
            // Gzip or deflate responses are decompressed by the request itself.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            // Get Data Returned From web. 
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string strJson = string.Empty;
            using (Stream responseStream = response.GetResponseStream())
            {
                using (StreamReader readStream = new StreamReader(responseStream))
                {
                    strJson = readStream.ReadToEnd();
                }
            }

            // This also sets the static cache, so a direct call replaces the list that CallLibrary
            // later returns.
            _comList = DataConversion.Deserialize<List<NBTLibraryItem>>(strJson);
            return _comList;
        }

        Uri _service;

        /// <summary>
        /// The written address's path and query, sent to the service address handed in.
        /// </summary>
        Uri OnService(string written)
        {
            // The leading slash is trimmed so the path resolves relative to the service URI. Under
            // standard URI rules, a base without a trailing slash loses its last segment.
            return new Uri(_service, new Uri(written).PathAndQuery.TrimStart('/'));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DownloadImageFile(NBTLibraryItem nbtLibraryItem, string path)
        {
            // The requested name is the ID followed by _nbt.png, while the caller saves the file
            // as ID.png.
            var url = OnService(string.Format("http://www.nbtlibrary.example/nbt/{0}_nbt.png", nbtLibraryItem.ID.ToString()));

            WebClient webClient = new WebClient();
            byte[] data;
            try
            {
                // Read the Image Data into a Byte Buffer
                data = webClient.DownloadData(url);

                // An empty response writes nothing. Any exception from the download or the write
                // is swallowed, so the caller's loop continues.
                if (data.Length > 0)
                {
                    FileUtils.WriteFile(data, path);
                }
            }
            catch (Exception)
            {
            }
            // Runs after the try, whether the download succeeded or its exception was caught.
            webClient.Dispose();
        }
    }
}
