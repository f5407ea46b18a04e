using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using X360.STFS;

namespace SaveStorage
{
    /// <summary>
    /// The Xbox 360 save packages kept beside the program: one folder per game under SaveStorage,
    /// named by the game's title ID, holding that game's package files.
    /// </summary>
    public class PackageRepository
    {
        private readonly string m_Root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SaveStorage");

        /// <summary>
        /// Maps each game folder's path to its name; no folder gives an empty list.
        /// </summary>
        public Dictionary<string, string> GetGamesList()
        {
            Dictionary<string, string> games = new Dictionary<string, string>();
            if (Directory.Exists(m_Root))
            {
                foreach (string folder in Directory.GetDirectories(m_Root))
                {
                    games.Add(folder, Path.GetFileName(folder));
                }
            }
            return games;
        }

        /// <summary>
        /// Opens every package file in the named game's folder.
        /// </summary>
        public STFSPackage[] ReadSaveFiles(string game)
        {
            return Directory.GetFiles(Path.Combine(m_Root, game)).Select(file => new STFSPackage(file)).ToArray();
        }
    }
}
