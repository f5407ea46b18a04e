/*
 * Main window of an editor for a packed game save. Opening an archive extracts it through
 * SGExtractDialog into a new temporary folder, and LoadFolder clears every view before listing
 * that folder in the file tree. Selecting a tree node then makes ShowSelectedNode pick one view:
 * dimension, region, map manager, game rules editor or the NBT editor, which SetActiveView shows.
 * Edits found in the NBT editor are marked on the node through TrackFileState. modifiedFiles,
 * keyed by file name or chunk key, lets a node be reopened with its edits and is handed to the
 * save dialog. Folder state lives in the Working helper, and UpdateMenuState must run again after
 * the selection or the loaded folder changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Game.Blocks;
using MCCToolChest;
using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.MCSBCode.Workers;
using MCCToolChest.model;
using MCCToolChest.Properties;
using MCCToolChest.utils;
using NBTExplorer.Controllers;
using ScanOrder.Tables;

namespace MCCToolChest
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Turns a selected chunk into a stream that the NBT editor can open from a file; one
        /// instance serves every chunk selection.
        /// </summary>
        private MCNBTTreeSupport nbtTreeSupport;
        private Library libraryForm;
        /// <summary>
        /// Replaced by a new instance on each LoadFolder and filled while MCFileTree builds the
        /// file tree.
        /// </summary>
        private ChunkLookup chunkLookup;
        /// <summary>
        /// The file-tree node last shown. ShowSelectedNode sets it before choosing a view, so when
        /// the selection moves or a save starts, edits found by CheckModifications are marked on
        /// this node. It is null until the first selection with a Tag.
        /// </summary>
        private TreeNode CurrentFileNode;
        /// <summary>
        /// Keyed by a stand-alone file's name or a chunk key's string. It is cleared on every
        /// LoadFolder and passed to SGExtractDialog when saving.
        /// </summary>
        private Dictionary<string, ModifiedFile> modifiedFiles;
        private bool stateFlag;
        private EventHandler chunkSelectedHandlers;
        private EventHandler exitHandler;
        private IContainer components;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem toolsMenu;
        private ToolStripMenuItem extraMenu;
        private TreeView fileTree;
        private ToolStripMenuItem viewMenu;
        private ImageList treeIcons;
        private SplitContainer mainSplitter;
        private ToolStrip mainToolStrip;
        private ToolStripButton openButton;
        private ToolStripButton saveButton;
        private ToolStripButton closeButton;
        private ToolStripButton refreshButton;
        private ToolStripSeparator toolbarSeparator;
        private ToolStripButton helpButton;
        private ToolStripMenuItem recentFilesMenu;
        private ToolStripMenuItem exportMenu;
        private StatusStrip statusBar;
        private ToolStripMenuItem optionsMenu;
        private ToolStripSeparator fileSeparator;
        private ToolStripSeparator editSeparator;
        private ToolStripStatusLabel statusMessageLabel;
        private ToolStripStatusLabel selectionLabel;
        private ToolStripStatusLabel progressLabel;
        private ToolTip helpTooltip;
        private ToolStripComboBox modifiedFilesBox;
        private ToolStripMenuItem worldMenu;
        private ToolStripMenuItem cutMenuItem;
        private ToolStripMenuItem copyMenuItem;
        private ToolStripMenuItem closeMenu;
        private ToolStripSeparator regionSeparator;
        private ToolStripMenuItem extractMenu;
        private ToolStripMenuItem editMenuItem;
        private ToolStripMenuItem entityRemapMenuItem;
        private ToolStripMenuItem deleteMenuItem;
        private ToolStripSeparator pluginSeparator;
        private ToolStripMenuItem moveUpMenuItem;
        private ToolStripMenuItem chunkMenu;
        private ToolStripMenuItem mapMenu;
        private ToolStripMenuItem createArchiveMenu;
        private ToolStripMenuItem regionMenu;
        private ToolStripMenuItem dimensionMenu;
        private ToolStripMenuItem grfMenu;
        private ToolStripMenuItem debugMenu;
        private ToolStripMenuItem aboutMenu;
        private ToolStripMenuItem helpContentsMenu;
        private ToolStripMenuItem updateMenu;
        private ToolStripMenuItem languageMenu;
        private ToolStripMenuItem themeMenu;
        private ToolStripSeparator languageSeparator;
        private ToolStripMenuItem fontMenu;
        private ToolStripMenuItem zoomMenu;
        private ToolStripMenuItem undoMenu;
        private ToolStripMenuItem redoMenu;
        private ToolStripSeparator undoSeparator;
        private ToolStripSeparator redoSeparator;
        private ContextMenuStrip treeContextMenu;
        private ToolStripMenuItem contextEditItem;
        private ToolStripMenuItem contextCopyItem;
        private ToolStripSeparator contextSeparator;
        private ToolStripMenuItem contextDeleteItem;
        private ToolStripMenuItem contextRenameItem;
        private ToolStripMenuItem contextExpandItem;
        private ToolStripMenuItem contextCollapseItem;
        private ToolStripMenuItem contextExportItem;
        private ToolStripDropDownButton viewModeButton;
        private ToolStripMenuItem findMenuItem;
        private ToolStripMenuItem cleanMenu;
        private ToolStripSeparator cleanSeparator;
        private ListView fileListView;
        private Panel previewPanel;
        private ToolStripSplitButton extractButton;
        private ToolStripMenuItem tipsMenu;
        private ToolStripMenuItem aboutItem;
        private ColumnHeader nameColumn;
        private ColumnHeader sizeColumn;
        private ColumnHeader typeColumn;
        private ColumnHeader dateColumn;
        private ColumnHeader pathColumn;
        private ToolStripMenuItem saveAsMenu;
        private ToolStripMenuItem levelMenuItem;
        private ToolStripMenuItem addPlayerMenuItem;
        private ToolStripMenuItem contextChunkItem;
        private ToolStripSeparator contextSeparator2;
        private ColumnHeader flagsColumn;
        private ToolStripStatusLabel versionLabel;
        /// <summary>
        /// NBT editor; its Controller performs the tag operations and UpdateUI redraws it after
        /// each one.
        /// </summary>
        private NBTFrame nbtFrame;
        private ToolStripMenuItem closeFileMenu;
        private ToolStripMenuItem copyMenu;
        private ToolStripMenuItem pasteMenu;
        private ToolStripMenuItem duplicateMenu;
        private ToolStripMenuItem deleteMenu;
        private ToolStripMenuItem renameMenu;
        private ToolStripMenuItem moveMenu;
        private ToolStripMenuItem selectAllMenu;
        private ToolStripMenuItem findMenu;
        private ToolStripMenuItem replaceMenu;
        private ToolStripMenuItem gotoMenu;
        private ToolStripMenuItem bookmarkMenu;
        private ToolStripSeparator bookmarkSeparator;
        private ToolStripMenuItem historyMenu;
        private ToolStripMenuItem backMenu;
        private ToolStripMenuItem forwardMenu;
        private ToolStripMenuItem gameTypeOneMenuItem;
        private ToolStripSeparator homeSeparator;
        /// <summary>
        /// The four views and three button frames below are shown or hidden only through
        /// SetActiveView.
        /// </summary>
        private RegionDisplay regionDisplay;
        private DimensionDisplay dimensionDisplay;
        private GRFEditorUI grfEditor;
        private MapManagerUI mapManager;
        private ToolStripMenuItem scriptMenu;
        private ToolStripMenuItem toolsSubMenu;
        private ChunkButtonsFrame chunkButtons;
        private PlayerButtonsFrame playerButtons;
        private MapButtonsFrame mapButtons;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainForm(string[] args)
        {
            nbtTreeSupport = new MCNBTTreeSupport();
            modifiedFiles = new Dictionary<string, ModifiedFile>();

            // initialize Form components
            InitializeComponent();

            LayoutFileList();
            
            // Confirmation prompts raised by the NBT controller are shown as message boxes owned
            // by this window.
            nbtFrame.Controller.ConfirmAction += new EventHandler<MessageBoxEventArgs>(HandleMessageBoxRequest);
            // Toolbar wiring: open runs LaunchConsole, save writes in place, and the close button
            // asks for a new save path before saving.
            openButton.Click += new EventHandler(OnUnusedClick);
            saveButton.Click += new EventHandler(OnSaveClick);
            closeButton.Click += new EventHandler(OnSaveAllClick);
            // These Edit menu items act on the NBT editor's selection. UpdateMenuState enables
            // each one from the matching Can... property of the controller.
            entityRemapMenuItem.Click += new EventHandler(OnContextEditClick);
            extractMenu.Click += new EventHandler(OnContextRenameClick);
            deleteMenuItem.Click += new EventHandler(OnContextDeleteClick);
            copyMenuItem.Click += new EventHandler(OnContextCopyClick);
            cutMenuItem.Click += new EventHandler(OnContextCutClick);
            closeMenu.Click += new EventHandler(OnContextPasteClick);

            // redraw window
            nbtFrame.UpdateUI();

            // Reads the splitter distance, so it runs after InitializeComponent has laid out the
            // splitter.
            LayoutStatusBar();

            // upgrade settings from previous version
            UpgradeUserSettings();

            // Static lookup tables for scan order, blocks and items are built once, before any
            // world is loaded. The block indexes are built after RemoveEndpoints, from the catalog
            // as left by it.
            ScanOrderTables.InitializeTables();
            BlockCatalog.RemoveEndpoints();
            BlockCatalog.BuildIdIndex();
            BlockCatalog.BuildNameIndex();
            ItemLookups.LoadItemsById();

            Constants.InitialiseStaticData();

            // Dropped files are accepted; OnDragDrop opens the first one.
            this.AllowDrop = true;
            this.DragEnter += new DragEventHandler(OnDragEnter);
            this.DragDrop += new DragEventHandler(OnDragDrop);

            ConfigureUpdateSource();

            // A command-line path opens at startup only if its lower-cased form ends with one of
            // two suffixes from the string table. All other arguments are ignored.
            if (args.Length > 0)
            {
                if (args[0].ToLower().EndsWith(StringLookup.StringTable.Get(41898)) || args[0].ToLower().EndsWith(StringLookup.StringTable.Get(51298)))
                {
                    ExtractArchive(args[0]);
                }
            }

        }

        #region control methods

        private void HandleMessageBoxRequest(object sender, MessageBoxEventArgs e)
        {
            // Shows a modal box with the window title as caption and returns the clicked button in
            // e.Result, so the controller reads the answer after the event returns.
            e.Result = MessageBox.Show(this, e.Message, Text, e.Buttons);
        }

        // The Edit menu acts on the tag selected in the NBT editor.
        private void OnContextEditClick(object sender, EventArgs e)
        {
            // Each Edit handler runs one controller operation and then redraws the editor, so the
            // tree shows the result at once.
            nbtFrame.Controller.EditSelection();
            nbtFrame.UpdateUI();
        }

        private void OnContextCutClick(object sender, EventArgs e)
        {
            nbtFrame.Controller.CutSelection();
            nbtFrame.UpdateUI();
        }

        private void OnContextCopyClick(object sender, EventArgs e)
        {
            nbtFrame.Controller.CopySelection();
            nbtFrame.UpdateUI();
        }

        private void OnContextPasteClick(object sender, EventArgs e)
        {
            nbtFrame.Controller.PasteIntoSelection();
            nbtFrame.UpdateUI();
        }

        private void OnContextRenameClick(object sender, EventArgs e)
        {
            nbtFrame.Controller.RenameSelection();
            nbtFrame.UpdateUI();
        }

        private void OnContextDeleteClick(object sender, EventArgs e)
        {
            nbtFrame.Controller.DeleteSelection();
            nbtFrame.UpdateUI();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFormLoad(object sender, EventArgs e)
        {
            // The icon is set on load, and CheckForUpdates runs each time the form loads.
            this.Icon = Resources.mcc1;
            CheckForUpdates();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            // Only a file drop gets the Copy effect; any other data is given no effect here.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDragDrop(object sender, DragEventArgs e)
        {

            // With several files dropped, only the first is opened. ExtractArchive checks no
            // extension, so any dropped file goes to the extract dialog.
            string[] fileList = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (fileList.Length > 0)
            {
                ExtractArchive(fileList[0]);
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LayoutFileList()
        {
            // Fixed position and width for the list view.
            fileListView.Left = 0;
            fileListView.Top = 27;
            fileListView.Width = 27;
        }

        /// <summary>
        /// The status message sits under the file tree; the selection details take the rest.
        /// </summary>
        private void LayoutStatusBar()
        {
            // Example: a splitter distance of 250 and a version label 80 wide give 170; any result
            // under 30 is raised to 30. Spring then gives the selection label the rest of the
            // strip.
            statusMessageLabel.Width = Math.Max(30, mainSplitter.SplitterDistance - versionLabel.Width);
            selectionLabel.Spring = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpgradeUserSettings()
        {
            try
            {
                // The upgrade runs once. After copying the previous settings, the flag is cleared,
                // FromPCBlockTranslations is reset to empty, and both are saved. Any exception is
                // swallowed, so startup continues with the current settings.
                if (Settings.Default.UpgradeSettings)
                {
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeSettings = false;
                    Settings.Default.FromPCBlockTranslations = "";
                    Settings.Default.Save();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Edit > Options... and View > Log: the options form saves the settings on OK.
        /// </summary>
        private void OnOptionsClick(object sender, EventArgs e)
        {
            // Shown modal and owned by this window.
            Options options = new Options();
            options.ShowDialog(this);
        }

        private void OnMoveUpClick(object sender, EventArgs e)
        {
            // Opens the same Options dialog.
            OnOptionsClick(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConsoleClick(object sender, EventArgs e)
        {
            // The console item and the toolbar open button both go through LaunchConsole.
            LaunchConsole();
        }

        private void OnUnusedClick(object sender, EventArgs e)
        {
            LaunchConsole();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LaunchConsole()
        {
            // DefaultConsoleType 0 selects one set of filter, title and folder strings for the
            // open prompt; any other value selects the second set.
            if (Settings.Default.DefaultConsoleType == 0)
            {
                SetDefaultConsole(StringLookup.StringTable.Get(11764), StringLookup.StringTable.Get(51318), StringLookup.StringTable.Get(41898));
            }
            else
            {
                SetDefaultConsole(StringLookup.StringTable.Get(41990), StringLookup.StringTable.Get(51496), StringLookup.StringTable.Get(41990));
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAboutClick2(object sender, EventArgs e)
        {
            // Saves in place to the current save path, as the save button does.
            SaveAllChanges();
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            SaveAllChanges();
        }

        private void OnSaveAllClick(object sender, EventArgs e)
        {
            // Does nothing without a loaded world. Otherwise the chosen path becomes the save
            // folder before saving, so later in-place saves also go there. A cancelled or blank
            // path changes nothing.
            if (HasWorldLoaded())
            {
                string savePath = FileUtils.SelectSaveFile(Settings.Default.LastDirectory, StringLookup.StringTable.Get(37282));
                if (!String.IsNullOrWhiteSpace(savePath))
                {
                    Working.SetSaveFolder(savePath);
                    SaveAllChanges();
                }
            }
        }

        /// <summary>
        /// Writes the changes and the working folder into the open save, then lists the folder
        /// again, since rewritten regions move their chunks.
        /// </summary>
        private void SaveAllChanges()
        {
            if (HasWorldLoaded())
            {
                // The node on screen is marked just as a selection change would mark it, so its
                // pending edits are counted in this save too.
                if (CurrentFileNode != null && nbtFrame.Controller.CheckModifications())
                {
                    TrackFileState(CurrentFileNode, FileStateType.MODIFIED);
                }
                // The game rules editor writes its file into the working folder, which the save packs.
                if (grfEditor.GrfChanged)
                {
                    grfEditor.UpdateGRF();
                }
                // Save mode takes the working save path as target along with the modified-file
                // map. The dialog is modal, so the reload starts only after it closes.
                SGExtractDialog dlg = new SGExtractDialog("", Working.GetSaveFolder(), RunTypes.Save, modifiedFiles);
                dlg.ShowDialog(this);
                // Reloading clears modifiedFiles, the NBT tree and every view, so the session
                // restarts from the saved folder.
                LoadFolder(Working.GetCurrentFolder());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadFolder(string folder)
        {
            // A blank folder does nothing, with no message. An invalid one shows a message box and
            // keeps the current world.
            if (!String.IsNullOrWhiteSpace(folder))
            {
                if (IsValidFolder(folder))
                {
                    // Everything from the previous world is cleared before listing: change flag,
                    // views, modified-file list and map, NBT tree, game rules editor, map manager
                    // and file list.
                    Working.DataChanged = false;
                    SetActiveView(DisplayUI.NONE, false, false, false);
                    modifiedFilesBox.Items.Clear();
                    modifiedFiles.Clear();
                    ((TreeView)nbtFrame.tvNBTEdit).Nodes.Clear();
                    nbtFrame.tvNBTEdit.SelectedNode = null;
                    grfEditor.Clear();
                    mapManager.Clear();
                    fileListView.Items.Clear();
                    // Runs once here, while the current folder still names the previous world, and
                    // again after the tree is built.
                    UpdateMenuState();
                    statusMessageLabel.Text = StringLookup.StringTable.Get(38846) + Working.GetSaveFolder();
                    selectionLabel.Text = "";
                    findMenuItem.PerformClick();
                    // A fresh ChunkLookup is filled while DisplaySGFiles builds the tree, with
                    // progress shown in progressLabel.
                    chunkLookup = new ChunkLookup();
                    // The current folder is set before the tree is built, because paths for
                    // selected files are later built from it.
                    Working.SetCurrentFolder(FileUtils.CheckFolderSep(folder));
                    MCFileTree mcFileTree = new MCFileTree();
                    mcFileTree.DisplaySGFiles(folder, fileTree, chunkLookup, progressLabel);
                    UpdateMenuState();
                    OnReloadMap(this, null);
                }
                else
                {
                    MessageBox.Show(StringLookup.StringTable.Get(51674), StringLookup.StringTable.Get(51732));
                }
            }
        }

        /// <summary>
        /// Saving needs a change, in the world or in the NBT editor; the Edit menu follows the NBT
        /// editor's selection.
        /// </summary>
        private void UpdateMenuState()
        {
            // A world counts as loaded when the current folder is not blank. Example: loaded, with
            // DataChanged false and no unsaved changes, gives save disabled but close enabled.
            bool worldLoaded = !String.IsNullOrWhiteSpace(Working.GetCurrentFolder());
            bool changed = worldLoaded && (Working.DataChanged || HasUnsavedChanges());
            mapMenu.Enabled = changed;
            saveButton.Enabled = changed;
            closeButton.Enabled = worldLoaded;

            NodeTreeController nbt = nbtFrame.Controller;
            // Cut and delete both follow CanDeleteSelection.
            entityRemapMenuItem.Enabled = nbt.CanEditSelection;
            cutMenuItem.Enabled = nbt.CanDeleteSelection;
            copyMenuItem.Enabled = nbt.CanCopySelection;
            closeMenu.Enabled = nbt.CanPasteIntoSelection;
            extractMenu.Enabled = nbt.CanRenameSelection;
            deleteMenuItem.Enabled = nbt.CanDeleteSelection;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsValidFolder(string folder)
        {
            return Working.IsValidSaveFolder(folder);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNewFolderClick(object sender, EventArgs e)
        {
            // Same prompt as LaunchConsole, but with a blank open filter.
            SetDefaultConsole("", StringLookup.StringTable.Get(51764), StringLookup.StringTable.Get(41990));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenWorldClick(object sender, EventArgs e)
        {
            SetDefaultConsole(StringLookup.StringTable.Get(11764), StringLookup.StringTable.Get(51814), StringLookup.StringTable.Get(41898));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDefaultConsole(string openFilter, string console, string findDir)
        {
            // The prompt starts from the last opened file; a blank answer, as on cancel, opens
            // nothing.
            string answer = FileUtils.ChangeConsoleType(openFilter, console,
                Settings.Default.LastOpenFile, findDir);
            if (!String.IsNullOrWhiteSpace(answer))
            {
                ExtractArchive(answer);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExtractArchive(string zipPath)
        {
            string tempFolder = null;
            // Remembers the folder in use before opening, to decide afterwards which folder to
            // delete.
            string baseline = Working.GetCurrentFolder();
            // Built from the system temp path, a string-table prefix, a new GUID and a
            // string-table suffix, so each open extracts into its own folder.
            tempFolder = FileUtils.CheckFolderSep(Path.GetTempPath()) + StringLookup.StringTable.Get(51880) + Guid.NewGuid().ToString() + StringLookup.StringTable.Get(2258);
            if (!String.IsNullOrWhiteSpace(zipPath) && !String.IsNullOrWhiteSpace(tempFolder))
            {
                Cursor.Current = Cursors.WaitCursor;
                FileUtils.CreateFolder(tempFolder);
                // The save path and LastOpenFile are updated and saved before extraction, so they
                // change even if the new folder later fails to load.
                Working.SetSaveFolder(zipPath);
                statusMessageLabel.Text = StringLookup.StringTable.Get(38846) + Working.GetSaveFolder();
                Settings.Default.LastOpenFile = zipPath;
                Settings.Default.Save();
                // Run mode extracts the archive into the temporary folder. The dialog is modal, so
                // the game type and the load happen only after it closes.
                SGExtractDialog dlg = new SGExtractDialog(zipPath, tempFolder, RunTypes.Run);
                dlg.ShowDialog(this);
                // The game type is taken from the archive's file name alone, not its folder.
                Working.DetectGameTypeFromName(Path.GetFileName(zipPath));
                LoadFolder(tempFolder);
                // The old folder is deleted on a pool thread without waiting, keeping the UI
                // responsive; the newly loaded folder is left untouched. If the new folder was
                // not loaded, it is deleted instead and the old one is kept.
                if (Working.GetCurrentFolder() != baseline)
                {
                    DeleteWorkingFolder(baseline, false);
                }
                else
                {
                    DeleteWorkingFolder(tempFolder, false);
                }
                Cursor.Current = Cursors.Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteWorkingFolder(string p, bool wait)
        {
            // Each call has its own event, handed to the worker together with the path.
            // QueueUserWorkItem then runs DoDelete on a pool thread.
            ManualResetEvent doneEvent = new ManualResetEvent(false);
            DeleteFolderParameter deleteParams = new DeleteFolderParameter(p, doneEvent);
            DeleteWorkingFolder wkDelete = new DeleteWorkingFolder();
            ThreadPool.QueueUserWorkItem(wkDelete.DoDelete, deleteParams);
            if (wait)
            {
                doneEvent.WaitOne(0, true);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCreateArchiveClick(object sender, EventArgs e)
        {
            // The destination prompt starts in LastDirectory; a blank result means nothing is
            // created.
            string savePath = FileUtils.SelectSaveFile(Settings.Default.LastDirectory, StringLookup.StringTable.Get(37282));
            if (!String.IsNullOrWhiteSpace(savePath))
            {
                CreateArchive(savePath);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateArchive(string zipPath)
        {
            if (!String.IsNullOrWhiteSpace(zipPath))
            {
                // Create mode gets an empty source and the chosen path as target.
                SGExtractDialog dlg = new SGExtractDialog("", zipPath, RunTypes.Create);
                dlg.ShowDialog(this);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnNodeSelected(object sender, TreeViewEventArgs e)
        {
            // A sender that is not a TreeView becomes null, which ShowSelectedNode treats as no
            // selection, hiding every view.
            if (sender != null)
            {
                TreeView tv = sender as TreeView;
                ShowSelectedNode(tv);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSelectedNode(TreeView tv)
        {
            // These defaults mean a missing selection, or a node without a Tag, ends with every
            // view hidden.
            DisplayUI openControl = DisplayUI.NONE;
            bool isChunk = false;
            bool isPlayerDat = false;
            bool isMap = false;

            if (tv != null)
            {
                TreeNode tn = tv.SelectedNode;
                string path = null;
                string displayName = null;
                int originalFileSize = 0;
                string nodeKey = null;

                if (tn != null && tn.Tag != null)
                {
                    // if the NBT tree has modifications, mark the previous node as modified
                    if (CurrentFileNode != null &&
                        nbtFrame.Controller.CheckModifications())
                    {
                        TrackFileState(CurrentFileNode,
                            FileStateType.MODIFIED);
                    }

                    // Set before the view is chosen, so this node receives the marking on the next
                    // selection change or save.
                    CurrentFileNode = tn;

                    // The Tag's type decides the view: dimension data, region data, an index
                    // entry, or otherwise a chunk.
                    if (tn.Tag is DimensionWorkingData)
                    {
                        openControl = DisplayUI.DIMENSION;
                        SetDimensionData(tn.Tag as DimensionWorkingData);
                    }
                    else if (tn.Tag is RegionWorkingData)
                    {
                        openControl = DisplayUI.REGION;
                        SetRegionData(tn.Tag as RegionWorkingData);
                    }
                    else if (tn.Tag is IndexEntry)
                    {
                        IndexEntry ie = tn.Tag as IndexEntry;
                        // The player and map flags only decide which button frame appears once the
                        // NBT view opens.
                        if (ie.ParentName == StringLookup.StringTable.Get(42164))
                        {
                            isPlayerDat = true;
                        }
                        if (ie.FileName.StartsWith(StringLookup.StringTable.Get(50420)))
                        {
                            isMap = true;
                        }
                        // A non-region entry with either of two names opens the map manager. An
                        // entry with a given extension opens the game rules editor on the current
                        // folder. Any other non-region entry opens in the NBT editor.
                        if (!ie.IsRegion && (ie.FileName.ToLower() == StringLookup.StringTable.Get(51910).ToLower()
                            || ie.FileName.ToLower() == StringLookup.StringTable.Get(51962).ToLower()))
                        {
                            openControl = DisplayUI.MAP;
                            mapManager.LoadMaps();
                        }
                        else if (ie.FileExt.ToLower() == StringLookup.StringTable.Get(52004))
                        {
                            openControl = DisplayUI.GRF;
                            grfEditor.InitGRFEditor(Working.GetCurrentFolder());
                        }
                        else if (!ie.IsRegion)
                        {
                            // it's a stand-alone file
                            path = Working.GetCurrentFolder() +
                                Working.GetWorkFolder() +
                                ie.FilePath;
                            displayName = ie.FileName;
                            nodeKey = ie.FileName;
                            openControl = DisplayUI.NBT;
                        }
                    }
                    else
                    {
                        // chunk
                        ChunkData chunk = tn.Tag as ChunkData;
                        if (chunk != null)
                        {
                            // The chunk is converted, written under a fixed file name in the
                            // default folder, and then opened like any file. Each chunk selection
                            // rewrites that same file.
                            MemoryStream ms = nbtTreeSupport.ConvertChunk(
                                chunk,  // passing the tag directly
                                Working.GetCurrentFolder() + Working.GetDefaultFolderName());
                            // The stream length is stored as OriginalFileSize only when the chunk
                            // is opened fresh, not when recorded edits are reused.
                            originalFileSize = (int)ms.Length;
                            FileUtils.CreateFolder(Working.GetCurrentFolder() +
                                Working.GetDefaultFolderName());
                            path = Working.GetCurrentFolder() +
                                Working.GetDefaultFolderName() +
                                StringLookup.StringTable.Get(52014);
                            displayName = tn.Text;
                            FileUtils.WriteFile(ms, path);
                            isChunk = true;
                            nodeKey = chunk.Key.ToString();
                            openControl = DisplayUI.NBT;
                            // OnChunkSelected gets the chunk's parent, its region file name
                            // without the last four characters (a 10-character name keeps its
                            // first 6), and its chunk index.
                            OnChunkSelected(this,
                                new ChunkSelectedEventArgs(chunk.Parent,
                                chunk.RegionIndex.FileName.Substring(0,
                                chunk.RegionIndex.FileName.Length - 4),
                                chunk.GetLocation().ChunkIndex));
                        }
                    }

                    // If this key already has recorded edits, the edited tree is reopened instead
                    // of the file, so unsaved edits survive switching nodes, and the combo box
                    // names the entry. Otherwise the file is read from disk and the combo
                    // selection is cleared.
                    if (nodeKey != null && modifiedFiles.ContainsKey(nodeKey))
                    {
                        ModifiedFile mf = modifiedFiles[nodeKey];
                        nbtFrame.Controller.OpenExistingNode(mf.FileNode);
                        modifiedFilesBox.Text = mf.ToString();
                    }
                    else
                    {
                        OpenFiles(new string[] { path });
                        modifiedFilesBox.SelectedIndex = -1;
                        if (isChunk)
                        {
                            ((ChunkData)tn.Tag).OriginalFileSize = originalFileSize;
                        }
                    }

                    if (isChunk && nbtFrame.tvNBTEdit.Nodes.Count > 0)
                    {
                        // The root label's fixed file name is replaced with the chunk's tree text,
                        // and the top two levels are expanded.
                        nbtFrame.tvNBTEdit.Nodes[0].Text =
                            nbtFrame.tvNBTEdit.Nodes[0].Text.Replace(StringLookup.StringTable.Get(52014), displayName + StringLookup.StringTable.Get(38846));
                        ChunkData chunk = tn.Tag as ChunkData;
                        // Example: a chunk whose X starts at 32 and Z at -16 shows "32..47" and
                        // "-16..-1" in the string-table format, with its chunk index.
                        displayName = String.Format(StringLookup.StringTable.Get(52036),
                            displayName,
                            FormatChunkRange(chunk.XWorldCoords),
                            FormatChunkRange(chunk.ZWorldCoords),
                            chunk.GetLocation().ChunkIndex);
                        foreach (TreeNode tn0 in nbtFrame.tvNBTEdit.Nodes)
                        {
                            tn0.Expand();
                            foreach (TreeNode tn1 in tn0.Nodes)
                            {
                                tn1.Expand();
                            }
                        }
                    }

                    // The NBT selection is cleared before UpdateMenuState, so the Edit items are
                    // enabled for no selected tag.
                    selectionLabel.Text = StringLookup.StringTable.Get(38846) + displayName;
                    ((TreeView)nbtFrame.tvNBTEdit).SelectedNode = null;

                    UpdateMenuState();
                }
            }

            // Runs even with no tree or no node, so every view is then hidden.
            SetActiveView(openControl, isChunk, isPlayerDat, isMap);
        }

        /// <summary>
        /// Shows the view for the selected node, and beside the NBT editor the buttons for a chunk,
        /// a player file or a map file.
        /// </summary>
        private void SetActiveView(DisplayUI view, bool isChunk, bool isPlayerDat, bool isMap)
        {
            // Only the view matching the given value is visible. The button frames appear only
            // with the NBT view, and only where their flags are set. LayoutFrames follows to
            // arrange whatever is visible.
            nbtFrame.Visible = view == DisplayUI.NBT;
            chunkButtons.Visible = view == DisplayUI.NBT && isChunk;
            playerButtons.Visible = view == DisplayUI.NBT && isPlayerDat;
            mapButtons.Visible = view == DisplayUI.NBT && isMap;
            regionDisplay.Visible = view == DisplayUI.REGION;
            dimensionDisplay.Visible = view == DisplayUI.DIMENSION;
            mapManager.Visible = view == DisplayUI.MAP;
            grfEditor.Visible = view == DisplayUI.GRF;
            LayoutFrames();
        }

        private void SetDimensionData(DimensionWorkingData data)
        {
            dimensionDisplay.DimensionData = data;
        }

        private void SetRegionData(RegionWorkingData data)
        {
            regionDisplay.RegionEntry = data;
        }

        private void OpenFiles(string[] paths)
        {
            nbtFrame.Controller.OpenFiles(paths);
            nbtFrame.UpdateUI();
        }

        /// <summary>
        /// The 16 world coordinates a chunk covers from its first one, e.g. "-32..-17".
        /// </summary>
        private string FormatChunkRange(int start)
        {
            // Example: 32 gives "32..47".
            return start + ".." + (start + 15);
        }
    }
}
