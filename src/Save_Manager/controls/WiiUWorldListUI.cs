/*
 * Shows the Wii U saves as a scrolling column of WiiUWorldUI rows and turns row clicks into this
 * control's own events. ReloadWorlds reads the Saviine path and folder from the settings, asks
 * WiiUFileWorker for the game files and adds one row per file. Each row calls back into
 * worldSelected or worldOpen, which mark the chosen row active and raise SaveSelected or SaveOpen
 * with the save's name and path. ReraiseActiveWorld sends the current selection again without a
 * click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;


using MCCToolChest.Properties;
using Save_Manager.workers;
using Save_Manager.model;
using Save_Manager.events;

namespace Save_Manager.controls
{
    public partial class WiiUWorldListUI : UserControl
    {
        /// <summary>
        /// One worker is created per list and reused on every reload.
        /// </summary>
        private WiiUFileWorker wiiuFileWorker;

        /// <summary>
        /// Both events carry SaveSelectedEventArgs with the save's Name and Path; the sender is
        /// this list, not the row.
        /// </summary>
        public event EventHandler SaveSelected;
        public event EventHandler SaveOpen;

        public WiiUWorldListUI()
        {
            InitializeComponent();
            wiiuFileWorker = new WiiUFileWorker();
        }

        internal void ReloadWorlds()
        {
            LoadMasterWorlds();
        }

        private void LoadMasterWorlds()
        {
            string savePath = Settings.Default.SaviinePath;
            string folder = Settings.Default.SaviineFolder;

            // A trailing separator is added only when missing, so "saves" becomes "saves" plus the
            // separator and a path that already ends in one is kept.
            if (!savePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                savePath += Path.DirectorySeparatorChar;
            }

            // When the directory is missing, nothing changes and the rows already shown stay.
            if (Directory.Exists(savePath))
            {
                // Existing rows are removed and disposed first, so calling this again does not
                // repeat worlds.
                while (worldListFLP.Controls.Count > 0)
                    worldListFLP.Controls[0].Dispose();
                // Rows are added in the order of the returned list.
                List<WiiUGameFile> wiiuGames = wiiuFileWorker.LoadFileList(savePath, folder);

                foreach (WiiUGameFile game in wiiuGames)
                {
                    // The two private methods below are passed as the row's select and open
                    // callbacks.
                    WiiUWorldUI wwu = new WiiUWorldUI(worldSelected, worldOpen, game);
                    worldListFLP.Controls.Add(wwu);
                }
            }
        }

        private void worldOpen(WiiUWorldUI wiiUWorldListUI, WiiUGameFile wiiuGameFile)
        {
            OpenWorld(wiiUWorldListUI, wiiuGameFile);
        }

        private void worldSelected(WiiUWorldUI wiiUWorldListUI, WiiUGameFile wiiuGameFile)
        {
            // Every other row is cleared through the WorldActive setter, so its colour returns to
            // white before the chosen row is marked.
            foreach (WiiUWorldUI wuw in worldListFLP.Controls)
            {
                wuw.WorldActive = false;
            }

            wiiUWorldListUI.WorldActive = true;
            SelectWorld(wiiUWorldListUI, wiiuGameFile);
        }

        private void SelectWorld(WiiUWorldUI wiiUWorldListUI, WiiUGameFile wiiuGameFile)
        {
            // With no subscriber nothing is raised and no arguments are built.
            if (SaveSelected != null)
            {
                SaveSelectedEventArgs sargs = new SaveSelectedEventArgs();
                sargs.Name = wiiuGameFile.Name;
                sargs.Path = wiiuGameFile.Path;

                SaveSelected(this, sargs);
            }
        }

        private void OpenWorld(WiiUWorldUI wiiUWorldListUI, WiiUGameFile wiiuGameFile)
        {
            if (SaveOpen != null)
            {
                SaveSelectedEventArgs sargs = new SaveSelectedEventArgs();
                sargs.Name = wiiuGameFile.Name;
                sargs.Path = wiiuGameFile.Path;

                SaveOpen(this, sargs);
            }
        }

        internal void ReraiseActiveWorld()
        {
            // Each row whose WorldActive is true raises SaveSelected once with its own SaveDef;
            // with no active row nothing is raised.
            foreach (WiiUWorldUI wuw in worldListFLP.Controls)
            {
                if (wuw.WorldActive)
                {
                    SelectWorld(wuw, wuw.SaveDef);
                }
            }
        }
    }
}
