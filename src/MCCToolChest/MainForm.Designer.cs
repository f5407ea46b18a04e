using System.Windows.Forms;

namespace MCCToolChest
{
    partial class MainForm
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            mainMenu = new System.Windows.Forms.MenuStrip();
            fileMenu = new System.Windows.Forms.ToolStripMenuItem();
            viewMenu = new System.Windows.Forms.ToolStripMenuItem();
            mapMenu = new System.Windows.Forms.ToolStripMenuItem();
            fileSeparator = new System.Windows.Forms.ToolStripSeparator();
            toolsMenu = new System.Windows.Forms.ToolStripMenuItem();
            zoomMenu = new System.Windows.Forms.ToolStripMenuItem();
            redoSeparator = new System.Windows.Forms.ToolStripSeparator();
            undoMenu = new System.Windows.Forms.ToolStripMenuItem();
            createArchiveMenu = new System.Windows.Forms.ToolStripMenuItem();
            worldMenu = new System.Windows.Forms.ToolStripMenuItem();
            cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            closeMenu = new System.Windows.Forms.ToolStripMenuItem();
            regionSeparator = new System.Windows.Forms.ToolStripSeparator();
            extractMenu = new System.Windows.Forms.ToolStripMenuItem();
            entityRemapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            pluginSeparator = new System.Windows.Forms.ToolStripSeparator();
            moveUpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            chunkMenu = new System.Windows.Forms.ToolStripMenuItem();
            debugMenu = new System.Windows.Forms.ToolStripMenuItem();
            aboutMenu = new System.Windows.Forms.ToolStripMenuItem();
            helpContentsMenu = new System.Windows.Forms.ToolStripMenuItem();
            updateMenu = new System.Windows.Forms.ToolStripMenuItem();
            homeSeparator = new System.Windows.Forms.ToolStripSeparator();
            backMenu = new System.Windows.Forms.ToolStripMenuItem();
            forwardMenu = new System.Windows.Forms.ToolStripMenuItem();
            gameTypeOneMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            languageMenu = new System.Windows.Forms.ToolStripMenuItem();
            contextDeleteItem = new System.Windows.Forms.ToolStripMenuItem();
            contextRenameItem = new System.Windows.Forms.ToolStripMenuItem();
            contextExpandItem = new System.Windows.Forms.ToolStripMenuItem();
            contextCollapseItem = new System.Windows.Forms.ToolStripMenuItem();
            scriptMenu = new System.Windows.Forms.ToolStripMenuItem();
            toolsSubMenu = new System.Windows.Forms.ToolStripMenuItem();
            closeFileMenu = new System.Windows.Forms.ToolStripMenuItem();
            themeMenu = new System.Windows.Forms.ToolStripMenuItem();
            bookmarkSeparator = new System.Windows.Forms.ToolStripSeparator();
            replaceMenu = new System.Windows.Forms.ToolStripMenuItem();
            gotoMenu = new System.Windows.Forms.ToolStripMenuItem();
            bookmarkMenu = new System.Windows.Forms.ToolStripMenuItem();
            languageSeparator = new System.Windows.Forms.ToolStripSeparator();
            fontMenu = new System.Windows.Forms.ToolStripMenuItem();
            copyMenu = new System.Windows.Forms.ToolStripMenuItem();
            pasteMenu = new System.Windows.Forms.ToolStripMenuItem();
            duplicateMenu = new System.Windows.Forms.ToolStripMenuItem();
            deleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            renameMenu = new System.Windows.Forms.ToolStripMenuItem();
            moveMenu = new System.Windows.Forms.ToolStripMenuItem();
            selectAllMenu = new System.Windows.Forms.ToolStripMenuItem();
            recentFilesMenu = new System.Windows.Forms.ToolStripMenuItem();
            optionsMenu = new System.Windows.Forms.ToolStripMenuItem();
            regionMenu = new System.Windows.Forms.ToolStripMenuItem();
            dimensionMenu = new System.Windows.Forms.ToolStripMenuItem();
            grfMenu = new System.Windows.Forms.ToolStripMenuItem();
            saveAsMenu = new System.Windows.Forms.ToolStripMenuItem();
            editSeparator = new System.Windows.Forms.ToolStripSeparator();
            redoMenu = new System.Windows.Forms.ToolStripMenuItem();
            undoSeparator = new System.Windows.Forms.ToolStripSeparator();
            contextCopyItem = new System.Windows.Forms.ToolStripMenuItem();
            contextSeparator = new System.Windows.Forms.ToolStripSeparator();
            exportMenu = new System.Windows.Forms.ToolStripMenuItem();
            fileTree = new System.Windows.Forms.TreeView();
            treeContextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            levelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            addPlayerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            contextChunkItem = new System.Windows.Forms.ToolStripMenuItem();
            contextSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            contextExportItem = new System.Windows.Forms.ToolStripMenuItem();
            findMenu = new System.Windows.Forms.ToolStripMenuItem();
            treeIcons = new System.Windows.Forms.ImageList(components);
            mainSplitter = new System.Windows.Forms.SplitContainer();
            previewPanel = new System.Windows.Forms.Panel();
            fileListView = new System.Windows.Forms.ListView();
            nameColumn = new System.Windows.Forms.ColumnHeader();
            sizeColumn = new System.Windows.Forms.ColumnHeader();
            typeColumn = new System.Windows.Forms.ColumnHeader();
            dateColumn = new System.Windows.Forms.ColumnHeader();
            pathColumn = new System.Windows.Forms.ColumnHeader();
            flagsColumn = new System.Windows.Forms.ColumnHeader();
            mainToolStrip = new System.Windows.Forms.ToolStrip();
            openButton = new System.Windows.Forms.ToolStripButton();
            saveButton = new System.Windows.Forms.ToolStripButton();
            closeButton = new System.Windows.Forms.ToolStripButton();
            toolbarSeparator = new System.Windows.Forms.ToolStripSeparator();
            viewModeButton = new System.Windows.Forms.ToolStripDropDownButton();
            findMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            cleanMenu = new System.Windows.Forms.ToolStripMenuItem();
            extractButton = new System.Windows.Forms.ToolStripSplitButton();
            tipsMenu = new System.Windows.Forms.ToolStripMenuItem();
            aboutItem = new System.Windows.Forms.ToolStripMenuItem();
            historyMenu = new System.Windows.Forms.ToolStripMenuItem();
            cleanSeparator = new System.Windows.Forms.ToolStripSeparator();
            refreshButton = new System.Windows.Forms.ToolStripButton();
            helpButton = new System.Windows.Forms.ToolStripButton();
            modifiedFilesBox = new System.Windows.Forms.ToolStripComboBox();
            statusBar = new System.Windows.Forms.StatusStrip();
            statusMessageLabel = new System.Windows.Forms.ToolStripStatusLabel();
            versionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            selectionLabel = new System.Windows.Forms.ToolStripStatusLabel();
            progressLabel = new System.Windows.Forms.ToolStripStatusLabel();
            helpTooltip = new System.Windows.Forms.ToolTip(components);
            playerButtons = new MCCToolChest.controls.PlayerButtonsFrame();
            chunkButtons = new MCCToolChest.controls.ChunkButtonsFrame();
            nbtFrame = new MCCToolChest.controls.NBTFrame();
            mapManager = new MCCToolChest.controls.MapManagerUI();
            regionDisplay = new MCCToolChest.controls.RegionDisplay();
            dimensionDisplay = new MCCToolChest.controls.DimensionDisplay();
            grfEditor = new MCCToolChest.controls.GRFEditorUI();
            mapButtons = new MCCToolChest.controls.MapButtonsFrame();
            mainMenu.SuspendLayout();
            treeContextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)mainSplitter).BeginInit();
            mainSplitter.Panel1.SuspendLayout();
            mainSplitter.Panel2.SuspendLayout();
            mainSplitter.SuspendLayout();
            previewPanel.SuspendLayout();
            mainToolStrip.SuspendLayout();
            statusBar.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { fileMenu, worldMenu, debugMenu, copyMenu, deleteMenu, recentFilesMenu });
            mainMenu.Location = new System.Drawing.Point(0, 0);
            mainMenu.Name = "menuStrip1";
            mainMenu.Size = new System.Drawing.Size(742, 24);
            mainMenu.TabIndex = 0;
            mainMenu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            fileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { viewMenu, mapMenu, fileSeparator, toolsMenu, createArchiveMenu });
            fileMenu.Name = "fileToolStripMenuItem";
            fileMenu.Size = new System.Drawing.Size(37, 20);
            fileMenu.Text = "&File";
            fileMenu.Click += new System.EventHandler(IgnoreEvent);
            // 
            // openToolStripMenuItem
            // 
            viewMenu.Image = (System.Drawing.Image)resources.GetObject("openToolStripMenuItem.Image");
            viewMenu.Name = "openToolStripMenuItem";
            viewMenu.ShortcutKeyDisplayString = "";
            viewMenu.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
            viewMenu.Size = new System.Drawing.Size(146, 22);
            viewMenu.Text = "&Open...";
            viewMenu.Click += new System.EventHandler(OnConsoleClick);
            // 
            // saveAsToolStripMenuItem
            // 
            mapMenu.Image = (System.Drawing.Image)resources.GetObject("saveAsToolStripMenuItem.Image");
            mapMenu.Name = "saveAsToolStripMenuItem";
            mapMenu.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            mapMenu.Size = new System.Drawing.Size(146, 22);
            mapMenu.Text = "&Save...";
            mapMenu.Click += new System.EventHandler(OnAboutClick2);
            // 
            // toolStripSeparator4
            // 
            fileSeparator.Name = "toolStripSeparator4";
            fileSeparator.Size = new System.Drawing.Size(143, 6);
            fileSeparator.Visible = false;
            // 
            // nBTToolStripMenuItem
            // 
            toolsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { zoomMenu, redoSeparator, undoMenu });
            toolsMenu.Image = (System.Drawing.Image)resources.GetObject("nBTToolStripMenuItem.Image");
            toolsMenu.Name = "nBTToolStripMenuItem";
            toolsMenu.Size = new System.Drawing.Size(146, 22);
            toolsMenu.Text = "NBT";
            toolsMenu.Visible = false;
            // 
            // fileToolStripMenuItem1
            // 
            zoomMenu.Image = (System.Drawing.Image)resources.GetObject("fileToolStripMenuItem1.Image");
            zoomMenu.Name = "fileToolStripMenuItem1";
            zoomMenu.Size = new System.Drawing.Size(104, 22);
            zoomMenu.Text = "File";
            zoomMenu.Click += new System.EventHandler(OnNewFolderClick);
            // 
            // toolStripSeparator7
            // 
            redoSeparator.Name = "toolStripSeparator7";
            redoSeparator.Size = new System.Drawing.Size(101, 6);
            // 
            // nBTEditorToolStripMenuItem
            // 
            undoMenu.Image = (System.Drawing.Image)resources.GetObject("nBTEditorToolStripMenuItem.Image");
            undoMenu.Name = "nBTEditorToolStripMenuItem";
            undoMenu.Size = new System.Drawing.Size(104, 22);
            undoMenu.Text = "Editor";
            undoMenu.Click += new System.EventHandler(OnOpenWorldClick);
            // 
            // completionToolStripMenuItem
            // 
            createArchiveMenu.Image = (System.Drawing.Image)resources.GetObject("completionToolStripMenuItem.Image");
            createArchiveMenu.Name = "completionToolStripMenuItem";
            createArchiveMenu.Size = new System.Drawing.Size(146, 22);
            createArchiveMenu.Text = "Completion...";
            createArchiveMenu.Visible = false;
            createArchiveMenu.Click += new System.EventHandler(OnCreateArchiveClick);
            // 
            // editToolStripMenuItem
            // 
            worldMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { cutMenuItem, copyMenuItem, closeMenu, regionSeparator, extractMenu, entityRemapMenuItem, deleteMenuItem, pluginSeparator, moveUpMenuItem, chunkMenu });
            worldMenu.Name = "editToolStripMenuItem";
            worldMenu.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            worldMenu.Size = new System.Drawing.Size(39, 20);
            worldMenu.Text = "&Edit";
            // 
            // cutToolStripMenuItem
            // 
            cutMenuItem.Image = (System.Drawing.Image)resources.GetObject("cutToolStripMenuItem.Image");
            cutMenuItem.Name = "cutToolStripMenuItem";
            cutMenuItem.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
            cutMenuItem.Size = new System.Drawing.Size(203, 22);
            cutMenuItem.Text = "Cu&t";
            // 
            // copyToolStripMenuItem
            // 
            copyMenuItem.Image = (System.Drawing.Image)resources.GetObject("copyToolStripMenuItem.Image");
            copyMenuItem.Name = "copyToolStripMenuItem";
            copyMenuItem.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
            copyMenuItem.Size = new System.Drawing.Size(203, 22);
            copyMenuItem.Text = "&Copy";
            // 
            // pasteToolStripMenuItem
            // 
            closeMenu.Image = (System.Drawing.Image)resources.GetObject("pasteToolStripMenuItem.Image");
            closeMenu.Name = "pasteToolStripMenuItem";
            closeMenu.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
            closeMenu.Size = new System.Drawing.Size(203, 22);
            closeMenu.Text = "&Paste";
            // 
            // toolStripSeparator1
            // 
            regionSeparator.Name = "toolStripSeparator1";
            regionSeparator.Size = new System.Drawing.Size(200, 6);
            // 
            // paletteRemapToolStripMenuItem
            // 
            extractMenu.Image = (System.Drawing.Image)resources.GetObject("paletteRemapToolStripMenuItem.Image");
            extractMenu.Name = "paletteRemapToolStripMenuItem";
            extractMenu.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            extractMenu.Size = new System.Drawing.Size(203, 22);
            extractMenu.Text = "Palette &Remap...";
            // 
            // entityRemapToolStripMenuItem
            // 
            entityRemapMenuItem.Image = (System.Drawing.Image)resources.GetObject("entityRemapToolStripMenuItem.Image");
            entityRemapMenuItem.Name = "entityRemapToolStripMenuItem";
            entityRemapMenuItem.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            entityRemapMenuItem.Size = new System.Drawing.Size(203, 22);
            entityRemapMenuItem.Text = "&Entity Remap...";
            // 
            // deselectToolStripMenuItem
            // 
            deleteMenuItem.Image = (System.Drawing.Image)resources.GetObject("deselectToolStripMenuItem.Image");
            deleteMenuItem.Name = "deselectToolStripMenuItem";
            deleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            deleteMenuItem.Size = new System.Drawing.Size(203, 22);
            deleteMenuItem.Text = "Dese&lect";
            // 
            // toolStripSeparator2
            // 
            pluginSeparator.Name = "toolStripSeparator2";
            pluginSeparator.Size = new System.Drawing.Size(200, 6);
            // 
            // optionsToolStripMenuItem
            // 
            moveUpMenuItem.Image = (System.Drawing.Image)resources.GetObject("optionsToolStripMenuItem.Image");
            moveUpMenuItem.Name = "optionsToolStripMenuItem";
            moveUpMenuItem.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            moveUpMenuItem.Size = new System.Drawing.Size(203, 22);
            moveUpMenuItem.Text = "&Options...";
            moveUpMenuItem.Click += new System.EventHandler(OnMoveUpClick);
            // 
            // jumpToggleToolStripMenuItem
            // 
            chunkMenu.Image = (System.Drawing.Image)resources.GetObject("jumpToggleToolStripMenuItem.Image");
            chunkMenu.Name = "jumpToggleToolStripMenuItem";
            chunkMenu.ShortcutKeys = System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Control;
            chunkMenu.Size = new System.Drawing.Size(203, 22);
            chunkMenu.Text = "Ju&mp To...";
            chunkMenu.Click += new System.EventHandler(OnMoveDownClick);
            // 
            // viewToolStripMenuItem
            // 
            debugMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { aboutMenu, languageMenu, contextDeleteItem, scriptMenu, toolsSubMenu, closeFileMenu, themeMenu, bookmarkSeparator, replaceMenu, languageSeparator, fontMenu });
            debugMenu.Name = "viewToolStripMenuItem";
            debugMenu.Size = new System.Drawing.Size(48, 20);
            debugMenu.Text = "&View";
            debugMenu.DropDownOpening += new System.EventHandler(HideToolMenuItems);
            // 
            // levelToolStripMenuItem
            // 
            aboutMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { helpContentsMenu, updateMenu, homeSeparator, backMenu, forwardMenu, gameTypeOneMenuItem });
            aboutMenu.Image = (System.Drawing.Image)resources.GetObject("levelToolStripMenuItem.Image");
            aboutMenu.Name = "levelToolStripMenuItem";
            aboutMenu.Size = new System.Drawing.Size(158, 22);
            aboutMenu.Text = "Level";
            aboutMenu.DropDownOpening += new System.EventHandler(UpdateGameTypeMenus);
            // 
            // metadataToolStripMenuItem
            // 
            helpContentsMenu.Name = "metadataToolStripMenuItem";
            helpContentsMenu.Size = new System.Drawing.Size(121, 22);
            helpContentsMenu.Text = "Metadata";
            helpContentsMenu.Click += new System.EventHandler(OnConvertToPcClick);
            // 
            // raWDataToolStripMenuItem
            // 
            updateMenu.Name = "raWDataToolStripMenuItem";
            updateMenu.Size = new System.Drawing.Size(121, 22);
            updateMenu.Text = "Raw Data";
            updateMenu.Click += new System.EventHandler(OnConvertFromPcClick);
            // 
            // toolStripSeparator11
            // 
            homeSeparator.Name = "toolStripSeparator11";
            homeSeparator.Size = new System.Drawing.Size(118, 6);
            // 
            // editorToolStripMenuItem
            // 
            backMenu.Name = "editorToolStripMenuItem";
            backMenu.Size = new System.Drawing.Size(121, 22);
            backMenu.Text = "Editor";
            backMenu.Click += new System.EventHandler(OpenLevelEditor);
            // 
            // inventoryToolStripMenuItem
            // 
            forwardMenu.Name = "inventoryToolStripMenuItem";
            forwardMenu.Size = new System.Drawing.Size(121, 22);
            forwardMenu.Text = "Inventory";
            forwardMenu.Click += new System.EventHandler(OnDimension3Click);
            // 
            // biomesToolStripMenuItem
            // 
            gameTypeOneMenuItem.Name = "biomesToolStripMenuItem";
            gameTypeOneMenuItem.Size = new System.Drawing.Size(121, 22);
            gameTypeOneMenuItem.Text = "Biomes";
            gameTypeOneMenuItem.Click += new System.EventHandler(OnBiomesClick);
            // 
            // entityExplorerToolStripMenuItem
            // 
            languageMenu.Name = "entityExplorerToolStripMenuItem";
            languageMenu.Size = new System.Drawing.Size(158, 22);
            languageMenu.Text = "Entity Explorer";
            languageMenu.Visible = false;
            languageMenu.Click += new System.EventHandler(OnSpacerClick);
            // 
            // dimensionsToolStripMenuItem
            // 
            contextDeleteItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { contextRenameItem, contextExpandItem, contextCollapseItem });
            contextDeleteItem.Name = "dimensionsToolStripMenuItem";
            contextDeleteItem.Size = new System.Drawing.Size(158, 22);
            contextDeleteItem.Text = "Dimension";
            // 
            // overworldToolStripMenuItem
            // 
            contextRenameItem.Name = "overworldToolStripMenuItem";
            contextRenameItem.Size = new System.Drawing.Size(166, 22);
            contextRenameItem.Text = "Overworld";
            contextRenameItem.Click += new System.EventHandler(OnBlockReplaceClick);
            // 
            // netherToolStripMenuItem
            // 
            contextExpandItem.Name = "netherToolStripMenuItem";
            contextExpandItem.Size = new System.Drawing.Size(166, 22);
            contextExpandItem.Text = "Nether";
            contextExpandItem.Click += new System.EventHandler(OnBlockReplaceGlobalClick);
            // 
            // theEndToolStripMenuItem
            // 
            contextCollapseItem.Name = "theEndToolStripMenuItem";
            contextCollapseItem.Size = new System.Drawing.Size(166, 22);
            contextCollapseItem.Text = "The End";
            contextCollapseItem.Click += new System.EventHandler(OnBiomeReplaceGlobalClick);
            // 
            // statisticsToolStripMenuItem
            // 
            scriptMenu.Name = "statisticsToolStripMenuItem";
            scriptMenu.Size = new System.Drawing.Size(158, 22);
            scriptMenu.Text = "Statistics (&1)";
            scriptMenu.Click += new System.EventHandler(OpenDimensionMap);
            // 
            // mapPreviewToolStripMenuItem
            // 
            toolsSubMenu.Name = "mapPreviewToolStripMenuItem";
            toolsSubMenu.Size = new System.Drawing.Size(158, 22);
            toolsSubMenu.Text = "Map P&review";
            toolsSubMenu.Visible = false;
            toolsSubMenu.Click += new System.EventHandler(OpenPixelArt);
            // 
            // playersToolStripMenuItem
            // 
            closeFileMenu.Name = "playersToolStripMenuItem";
            closeFileMenu.Size = new System.Drawing.Size(158, 22);
            closeFileMenu.Text = "Players (&2)";
            closeFileMenu.Click += new System.EventHandler(OnImportClick);
            // 
            // settingsToolStripMenuItem
            // 
            themeMenu.Image = (System.Drawing.Image)resources.GetObject("settingsToolStripMenuItem.Image");
            themeMenu.Name = "settingsToolStripMenuItem";
            themeMenu.Size = new System.Drawing.Size(158, 22);
            themeMenu.Text = "Settings";
            themeMenu.Click += new System.EventHandler(OnLibraryClick);
            // 
            // toolStripSeparator9
            // 
            bookmarkSeparator.Name = "toolStripSeparator9";
            bookmarkSeparator.Size = new System.Drawing.Size(155, 6);
            bookmarkSeparator.Visible = false;
            // 
            // updatesToolStripMenuItem
            // 
            replaceMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { gotoMenu, bookmarkMenu });
            replaceMenu.Name = "updatesToolStripMenuItem";
            replaceMenu.Size = new System.Drawing.Size(158, 22);
            replaceMenu.Text = "Edit";
            replaceMenu.Visible = false;
            // 
            // mapCollectionToolStripMenuItem
            // 
            gotoMenu.Name = "mapCollectionToolStripMenuItem";
            gotoMenu.Size = new System.Drawing.Size(131, 22);
            gotoMenu.Text = "Maps";
            gotoMenu.Click += new System.EventHandler(OnMapsClick);
            // 
            // filtersToolStripMenuItem
            // 
            bookmarkMenu.Name = "filtersToolStripMenuItem";
            bookmarkMenu.Size = new System.Drawing.Size(131, 22);
            bookmarkMenu.Text = "Filters";
            bookmarkMenu.Click += new System.EventHandler(OpenLanguageEditor);
            // 
            // toolStripSeparator8
            // 
            languageSeparator.Name = "toolStripSeparator8";
            languageSeparator.Size = new System.Drawing.Size(155, 6);
            // 
            // logsToolStripMenuItem
            // 
            fontMenu.Image = (System.Drawing.Image)resources.GetObject("logsToolStripMenuItem.Image");
            fontMenu.Name = "logsToolStripMenuItem";
            fontMenu.Size = new System.Drawing.Size(158, 22);
            fontMenu.Text = "Log";
            fontMenu.Click += new System.EventHandler(OnOptionsClick);
            // 
            // tasksToolStripMenuItem
            // 
            copyMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { pasteMenu, duplicateMenu });
            copyMenu.Name = "tasksToolStripMenuItem";
            copyMenu.Size = new System.Drawing.Size(61, 20);
            copyMenu.Text = "Level";
            copyMenu.Visible = false;
            // 
            // taskDetailsToolStripMenuItem
            // 
            pasteMenu.Name = "taskDetailsToolStripMenuItem";
            pasteMenu.Size = new System.Drawing.Size(120, 22);
            pasteMenu.Text = "Metadata";
            // 
            // taskLogToolStripMenuItem
            // 
            duplicateMenu.Name = "taskLogToolStripMenuItem";
            duplicateMenu.Size = new System.Drawing.Size(120, 22);
            duplicateMenu.Text = "Raw Data";
            // 
            // rendererToolStripMenuItem
            // 
            deleteMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { renameMenu, moveMenu, selectAllMenu });
            deleteMenu.Name = "rendererToolStripMenuItem";
            deleteMenu.Size = new System.Drawing.Size(60, 20);
            deleteMenu.Text = "Dimension";
            deleteMenu.Visible = false;
            // 
            // overworldToolStripMenuItem1
            // 
            renameMenu.Name = "overworldToolStripMenuItem1";
            renameMenu.Size = new System.Drawing.Size(166, 22);
            renameMenu.Text = "Overworld";
            renameMenu.Click += new System.EventHandler(OnBlockReplaceClick);
            // 
            // netherToolStripMenuItem1
            // 
            moveMenu.Name = "netherToolStripMenuItem1";
            moveMenu.Size = new System.Drawing.Size(166, 22);
            moveMenu.Text = "Nether";
            moveMenu.Click += new System.EventHandler(OnBlockReplaceGlobalClick);
            // 
            // theEndToolStripMenuItem1
            // 
            selectAllMenu.Name = "theEndToolStripMenuItem1";
            selectAllMenu.Size = new System.Drawing.Size(166, 22);
            selectAllMenu.Text = "The End";
            selectAllMenu.Click += new System.EventHandler(OnBiomeReplaceGlobalClick);
            // 
            // hېlpToolStripMenuItem
            // 
            recentFilesMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { optionsMenu, editSeparator, redoMenu, undoSeparator, contextCopyItem, contextSeparator, exportMenu });
            recentFilesMenu.Name = "hېlpToolStripMenuItem";
            recentFilesMenu.Size = new System.Drawing.Size(44, 20);
            recentFilesMenu.Text = "&Help";
            // 
            // searchGoogleToolStripMenuItem
            // 
            optionsMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { regionMenu, dimensionMenu, grfMenu, saveAsMenu });
            optionsMenu.Image = (System.Drawing.Image)resources.GetObject("searchGoogleToolStripMenuItem.Image");
            optionsMenu.Name = "searchGoogleToolStripMenuItem";
            optionsMenu.Size = new System.Drawing.Size(148, 22);
            optionsMenu.Text = "Search Web";
            // 
            // googleToolStripMenuItem
            // 
            regionMenu.Image = (System.Drawing.Image)resources.GetObject("googleToolStripMenuItem.Image");
            regionMenu.Name = "googleToolStripMenuItem";
            regionMenu.Size = new System.Drawing.Size(109, 22);
            regionMenu.Text = "Google";
            regionMenu.Click += new System.EventHandler(OnLinkOneClick);
            // 
            // bingToolStripMenuItem
            // 
            dimensionMenu.Image = (System.Drawing.Image)resources.GetObject("bingToolStripMenuItem.Image");
            dimensionMenu.Name = "bingToolStripMenuItem";
            dimensionMenu.Size = new System.Drawing.Size(109, 22);
            dimensionMenu.Text = "Bing";
            dimensionMenu.Click += new System.EventHandler(OnLinkTwoClick);
            // 
            // yahooToolStripMenuItem
            // 
            grfMenu.Image = (System.Drawing.Image)resources.GetObject("yahooToolStripMenuItem.Image");
            grfMenu.Name = "yahooToolStripMenuItem";
            grfMenu.Size = new System.Drawing.Size(109, 22);
            grfMenu.Text = "Yahoo";
            grfMenu.Click += new System.EventHandler(OnLinkThreeClick);
            // 
            // duckDuckGoToolStripMenuItem
            // 
            saveAsMenu.Image = (System.Drawing.Image)resources.GetObject("duckDuckGoToolStripMenuItem.Image");
            saveAsMenu.Name = "duckDuckGoToolStripMenuItem";
            saveAsMenu.Size = new System.Drawing.Size(109, 22);
            saveAsMenu.Text = "DuckDuckGo";
            saveAsMenu.Click += new System.EventHandler(OnLinkSixClick);
            // 
            // toolStripSeparator3
            // 
            editSeparator.Name = "toolStripSeparator3";
            editSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // aboutToolStripMenuItem
            // 
            redoMenu.Image = (System.Drawing.Image)resources.GetObject("aboutToolStripMenuItem.Image");
            redoMenu.Name = "aboutToolStripMenuItem";
            redoMenu.Size = new System.Drawing.Size(148, 22);
            redoMenu.Text = "&About...";
            redoMenu.Click += new System.EventHandler(OnLinkFourClick);
            // 
            // toolStripSeparator5
            // 
            undoSeparator.Name = "toolStripSeparator5";
            undoSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // projectPageToolStripMenuItem
            // 
            contextCopyItem.Image = (System.Drawing.Image)resources.GetObject("projectPageToolStripMenuItem.Image");
            contextCopyItem.Name = "projectPageToolStripMenuItem";
            contextCopyItem.Size = new System.Drawing.Size(148, 22);
            contextCopyItem.Text = "&Project Page";
            contextCopyItem.Click += new System.EventHandler(OnLinkFiveClick);
            // 
            // toolStripSeparator6
            // 
            contextSeparator.Name = "toolStripSeparator6";
            contextSeparator.Size = new System.Drawing.Size(145, 6);
            // 
            // mCCToolChestForumsToolStripMenuItem
            // 
            exportMenu.Image = (System.Drawing.Image)resources.GetObject("mCCToolChestForumsToolStripMenuItem.Image");
            exportMenu.Name = "mCCToolChestForumsToolStripMenuItem";
            exportMenu.Size = new System.Drawing.Size(148, 22);
            exportMenu.Text = "&Forums";
            exportMenu.Click += new System.EventHandler(OnAboutClick);
            // 
            // treeWorlds
            // 
            fileTree.BorderStyle = System.Windows.Forms.BorderStyle.None;
            fileTree.ContextMenuStrip = treeContextMenu;
            fileTree.Dock = System.Windows.Forms.DockStyle.Fill;
            fileTree.Font = new System.Drawing.Font("Consolas", 9.75F);
            fileTree.HideSelection = false;
            fileTree.ImageIndex = 0;
            fileTree.ImageList = treeIcons;
            fileTree.Location = new System.Drawing.Point(0, 0);
            fileTree.Margin = new System.Windows.Forms.Padding(0);
            fileTree.Name = "treeWorlds";
            fileTree.SelectedImageIndex = 0;
            fileTree.Size = new System.Drawing.Size(235, 523);
            fileTree.TabIndex = 2;
            fileTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(OnNodeSelected);
            fileTree.KeyDown += new System.Windows.Forms.KeyEventHandler(OnTreeKeyDown);
            fileTree.MouseDown += new System.Windows.Forms.MouseEventHandler(OnTreeViewMouseDown);
            // 
            // contextMenuStrip1
            // 
            treeContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { levelMenuItem, addPlayerMenuItem, contextSeparator2, contextExportItem, findMenu });
            treeContextMenu.Name = "contextMenuStrip1";
            treeContextMenu.Size = new System.Drawing.Size(139, 98);
            treeContextMenu.Opening += new System.ComponentModel.CancelEventHandler(OnContextMenuOpening);
            // 
            // dissectToolStripMenuItem
            // 
            levelMenuItem.Name = "dissectToolStripMenuItem";
            levelMenuItem.Size = new System.Drawing.Size(138, 22);
            levelMenuItem.Text = "View";
            levelMenuItem.Click += new System.EventHandler(OnViewNodeClick);
            // 
            // addPlayerToolStripMenuItem
            // 
            addPlayerMenuItem.Name = "addPlayerToolStripMenuItem";
            addPlayerMenuItem.Size = new System.Drawing.Size(138, 22);
            addPlayerMenuItem.Text = "Add Player";
            addPlayerMenuItem.Click += new System.EventHandler(OnPinClick);
            // 
            // toolStripSeparator0
            // 
            contextSeparator2.Name = "toolStripSeparator0";
            contextSeparator2.Size = new System.Drawing.Size(135, 6);
            // 
            // deleteToolStripMenuItem
            // 
            contextExportItem.Name = "deleteToolStripMenuItem";
            contextExportItem.Size = new System.Drawing.Size(138, 22);
            contextExportItem.Text = "&Delete";
            contextExportItem.Click += new System.EventHandler(OnDeleteClick);
            // 
            // refreshToolStripMenuItem
            // 
            findMenu.Name = "refreshToolStripMenuItem";
            findMenu.Size = new System.Drawing.Size(138, 22);
            findMenu.Text = "Refresh";
            findMenu.Click += new System.EventHandler(OnOpenClick);
            // 
            // imageList1
            // 
            treeIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList1.ImageStream");
            treeIcons.TransparentColor = System.Drawing.Color.Transparent;
            treeIcons.Images.SetKeyName(0, "world.png");
            treeIcons.Images.SetKeyName(1, "player.png");
            treeIcons.Images.SetKeyName(2, "chunks.png");
            treeIcons.Images.SetKeyName(3, "entity.png");
            treeIcons.Images.SetKeyName(4, "placeholder2.png");
            // 
            // splitContainer1
            // 
            mainSplitter.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            mainSplitter.Location = new System.Drawing.Point(0, 23);
            mainSplitter.Margin = new System.Windows.Forms.Padding(4);
            mainSplitter.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            mainSplitter.Panel1.Controls.Add(previewPanel);
            mainSplitter.Panel1.Controls.Add(mainToolStrip);
            // 
            // splitContainer1.Panel2
            // 
            mainSplitter.Panel2.Controls.Add(playerButtons);
            mainSplitter.Panel2.Controls.Add(chunkButtons);
            mainSplitter.Panel2.Controls.Add(nbtFrame);
            mainSplitter.Panel2.Controls.Add(mapManager);
            mainSplitter.Panel2.Controls.Add(regionDisplay);
            mainSplitter.Panel2.Controls.Add(dimensionDisplay);
            mainSplitter.Panel2.Controls.Add(grfEditor);
            mainSplitter.Panel2.Controls.Add(mapButtons);
            mainSplitter.Size = new System.Drawing.Size(745, 551);
            mainSplitter.SplitterDistance = 235;
            mainSplitter.TabIndex = 4;
            mainSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(OnSplitterMoved);
            // 
            // panel1
            // 
            previewPanel.Controls.Add(fileTree);
            previewPanel.Controls.Add(fileListView);
            previewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            previewPanel.Location = new System.Drawing.Point(0, 28);
            previewPanel.Name = "panel1";
            previewPanel.Size = new System.Drawing.Size(235, 523);
            previewPanel.TabIndex = 8;
            // 
            // listViewRegions
            // 
            fileListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            fileListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { nameColumn, sizeColumn, typeColumn, dateColumn, pathColumn, flagsColumn });
            fileListView.Dock = System.Windows.Forms.DockStyle.Fill;
            fileListView.FullRowSelect = true;
            fileListView.HideSelection = false;
            fileListView.Location = new System.Drawing.Point(0, 0);
            fileListView.MultiSelect = false;
            fileListView.Name = "listViewRegions";
            fileListView.Size = new System.Drawing.Size(235, 523);
            fileListView.TabIndex = 7;
            fileListView.UseCompatibleStateImageBehavior = false;
            fileListView.View = System.Windows.Forms.View.Details;
            fileListView.Visible = false;
            fileListView.SelectedIndexChanged += new System.EventHandler(OnSearchResultSelected);
            // 
            // columnHeaderChunkName
            // 
            nameColumn.Text = "Name";
            nameColumn.Width = 127;
            // 
            // columnHeaderLen
            // 
            sizeColumn.Text = "KB";
            sizeColumn.Width = 69;
            // 
            // columnHeaderTimestamp
            // 
            typeColumn.Text = "Rendered On";
            // 
            // headerInSector
            // 
            dateColumn.Text = "In Sector";
            dateColumn.Width = 80;
            // 
            // columnHeaderRCN
            // 
            pathColumn.Text = "Re-Calc'ed";
            pathColumn.Width = 85;
            // 
            // columnHeaderData
            // 
            flagsColumn.Text = "Data";
            flagsColumn.Width = 100;
            // 
            // toolStrip1
            // 
            mainToolStrip.AutoSize = false;
            mainToolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            mainToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            mainToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { openButton, saveButton, closeButton, toolbarSeparator, viewModeButton, extractButton, cleanSeparator, refreshButton, helpButton, modifiedFilesBox });
            mainToolStrip.Location = new System.Drawing.Point(0, 0);
            mainToolStrip.Name = "toolStrip1";
            mainToolStrip.Padding = new System.Windows.Forms.Padding(10, 0, 1, 0);
            mainToolStrip.Size = new System.Drawing.Size(235, 28);
            mainToolStrip.Stretch = true;
            mainToolStrip.TabIndex = 6;
            // 
            // openWorldToolStripButton
            // 
            openButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            openButton.Image = (System.Drawing.Image)resources.GetObject("openWorldToolStripButton.Image");
            openButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            openButton.Name = "openWorldToolStripButton";
            openButton.Size = new System.Drawing.Size(23, 25);
            openButton.Text = "Open";
            openButton.ToolTipText = "&Open...";
            openButton.Visible = false;
            // 
            // saveWorldToolStripButton
            // 
            saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            saveButton.Image = (System.Drawing.Image)resources.GetObject("saveWorldToolStripButton.Image");
            saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            saveButton.Name = "saveWorldToolStripButton";
            saveButton.Size = new System.Drawing.Size(23, 25);
            saveButton.Text = "Save";
            // 
            // saveAsToolStripButton
            // 
            closeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            closeButton.Image = (System.Drawing.Image)resources.GetObject("saveAsToolStripButton.Image");
            closeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            closeButton.Name = "saveAsToolStripButton";
            closeButton.Size = new System.Drawing.Size(23, 25);
            closeButton.Text = "Save As...";
            closeButton.ToolTipText = "&Save...";
            // 
            // toolStripSeparator8
            // 
            toolbarSeparator.Name = "toolStripSeparator8";
            toolbarSeparator.Size = new System.Drawing.Size(6, 28);
            // 
            // toolStripDropDownButton1
            // 
            viewModeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            viewModeButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { findMenuItem, cleanMenu });
            viewModeButton.Image = (System.Drawing.Image)resources.GetObject("toolStripDropDownButton1.Image");
            viewModeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            viewModeButton.Name = "toolStripDropDownButton1";
            viewModeButton.Size = new System.Drawing.Size(29, 25);
            viewModeButton.Text = "toolStripDropDownButton1";
            viewModeButton.ToolTipText = "Select maps to use";
            // 
            // mapsChooseVariousToolStripMenuItem
            // 
            findMenuItem.Name = "mapsChooseVariousToolStripMenuItem";
            findMenuItem.Size = new System.Drawing.Size(149, 22);
            findMenuItem.Text = "Choose Various";
            findMenuItem.Click += new System.EventHandler(ShowTreeViewPanel);
            // 
            // mapsChooseRandomToolStripMenuItem
            // 
            cleanMenu.Name = "mapsChooseRandomToolStripMenuItem";
            cleanMenu.Size = new System.Drawing.Size(149, 22);
            cleanMenu.Text = "Choose Random";
            cleanMenu.Click += new System.EventHandler(ShowSearchResults);
            // 
            // toolStripSplitButton1
            // 
            extractButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            extractButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { tipsMenu, aboutItem, historyMenu });
            extractButton.Image = (System.Drawing.Image)resources.GetObject("toolStripSplitButton1.Image");
            extractButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            extractButton.Name = "toolStripSplitButton1";
            extractButton.Size = new System.Drawing.Size(32, 25);
            extractButton.Text = "Rerender";
            extractButton.ToolTipText = "Rerender Maps";
            extractButton.ButtonClick += new System.EventHandler(OnFindBlockClick);
            // 
            // partToolStripMenuItem
            // 
            tipsMenu.Image = (System.Drawing.Image)resources.GetObject("partToolStripMenuItem.Image");
            tipsMenu.Name = "partToolStripMenuItem";
            tipsMenu.Size = new System.Drawing.Size(141, 22);
            tipsMenu.Text = "Rerender Map";
            tipsMenu.Click += new System.EventHandler(OnFindBlockClick);
            // 
            // rerenderAllPartsToolStripMenuItem
            // 
            aboutItem.Image = (System.Drawing.Image)resources.GetObject("rerenderAllPartsToolStripMenuItem.Image");
            aboutItem.Name = "rerenderAllPartsToolStripMenuItem";
            aboutItem.Size = new System.Drawing.Size(141, 22);
            aboutItem.Text = "Rerender All";
            aboutItem.Click += new System.EventHandler(OnEntitySearchClick);
            // 
            // clearTileCachesToolStripMenuItem
            // 
            historyMenu.Name = "clearTileCachesToolStripMenuItem";
            historyMenu.Size = new System.Drawing.Size(141, 22);
            historyMenu.Text = "Clear Cache";
            historyMenu.Click += new System.EventHandler(OnFindReplaceClick);
            // 
            // toolStripSeparator9
            // 
            cleanSeparator.Name = "toolStripSeparator9";
            cleanSeparator.Size = new System.Drawing.Size(6, 28);
            // 
            // newMapToolStripButton
            // 
            refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            refreshButton.Image = (System.Drawing.Image)resources.GetObject("newMapToolStripButton.Image");
            refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            refreshButton.Name = "newMapToolStripButton";
            refreshButton.Size = new System.Drawing.Size(23, 25);
            refreshButton.Text = "New Map";
            refreshButton.Visible = false;
            // 
            // deleteMapToolStripButton
            // 
            helpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            helpButton.Image = (System.Drawing.Image)resources.GetObject("deleteMapToolStripButton.Image");
            helpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            helpButton.Name = "deleteMapToolStripButton";
            helpButton.Size = new System.Drawing.Size(23, 25);
            helpButton.Text = "Delete";
            helpButton.ToolTipText = "Rerender Map";
            helpButton.Visible = false;
            helpButton.Click += new System.EventHandler(OnFindBlockClick);
            // 
            // toolStripCbMapNames
            // 
            modifiedFilesBox.AutoSize = false;
            modifiedFilesBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            modifiedFilesBox.DropDownWidth = 100;
            modifiedFilesBox.Margin = new System.Windows.Forms.Padding(10, 0, 1, 0);
            modifiedFilesBox.Name = "toolStripCbMapNames";
            modifiedFilesBox.Size = new System.Drawing.Size(75, 23);
            modifiedFilesBox.SelectedIndexChanged += new System.EventHandler(OnModifiedFileSelected);
            // 
            // statusMain
            // 
            statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { statusMessageLabel, versionLabel, selectionLabel, progressLabel });
            statusBar.Location = new System.Drawing.Point(0, 572);
            statusBar.Name = "statusMain";
            statusBar.ShowItemToolTips = true;
            statusBar.Size = new System.Drawing.Size(742, 24);
            statusBar.TabIndex = 5;
            statusBar.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            statusMessageLabel.AutoSize = false;
            statusMessageLabel.Name = "toolStripStatusLabel";
            statusMessageLabel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            statusMessageLabel.Size = new System.Drawing.Size(30, 19);
            statusMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            statusMessageLabel.ToolTipText = "Status Message";
            // 
            // toolStripStatusLabel2
            // 
            versionLabel.AutoSize = false;
            versionLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            versionLabel.Image = (System.Drawing.Image)resources.GetObject("toolStripStatusLabel2.Image");
            versionLabel.Margin = new System.Windows.Forms.Padding(0);
            versionLabel.Name = "toolStripStatusLabel2";
            versionLabel.Size = new System.Drawing.Size(20, 24);
            versionLabel.ToolTipText = "Rendering Maps... (Click to cancel)";
            versionLabel.Click += new System.EventHandler(OpenWorkingFolder);
            // 
            // toolStripStatusLabel3
            // 
            selectionLabel.AutoSize = false;
            selectionLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
            selectionLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            selectionLabel.Name = "toolStripStatusLabel3";
            selectionLabel.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            selectionLabel.Size = new System.Drawing.Size(200, 19);
            selectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            selectionLabel.ToolTipText = "Details";
            // 
            // toolStripStatusLabel4
            // 
            progressLabel.AutoSize = false;
            progressLabel.Name = "toolStripStatusLabel4";
            progressLabel.Size = new System.Drawing.Size(75, 19);
            progressLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            progressLabel.ToolTipText = "Update available for WorldEditor FotM";
            // 
            // playerEditorControl1
            // 
            playerButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            playerButtons.BackColor = System.Drawing.Color.Gainsboro;
            playerButtons.Location = new System.Drawing.Point(362, 0);
            playerButtons.Name = "playerEditorControl1";
            playerButtons.Size = new System.Drawing.Size(72, 551);
            playerButtons.TabIndex = 7;
            playerButtons.Visible = false;
            playerButtons.InventoryEditor += new System.EventHandler(OpenInventoryEdit);
            // 
            // blockEditorControl1
            // 
            chunkButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            chunkButtons.BackColor = System.Drawing.Color.Gainsboro;
            chunkButtons.Location = new System.Drawing.Point(432, 0);
            chunkButtons.Name = "blockEditorControl1";
            chunkButtons.Size = new System.Drawing.Size(72, 551);
            chunkButtons.TabIndex = 5;
            chunkButtons.Visible = false;
            chunkButtons.BlockEditor += new System.EventHandler(OnOpenClick2);
            chunkButtons.BiomeEditor += new System.EventHandler(OnCloseClick);
            chunkButtons.EntityEditor += new System.EventHandler(EditEntities);
            // 
            // nbtFrame1
            // 
            nbtFrame.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            nbtFrame.Location = new System.Drawing.Point(0, 0);
            nbtFrame.Name = "nbtFrame1";
            nbtFrame.Size = new System.Drawing.Size(236, 551);
            nbtFrame.TabIndex = 0;
            nbtFrame.Visible = false;
            nbtFrame.UIUpdated += new System.EventHandler(OnRefreshRequested);
            nbtFrame.BlockEditor += new System.EventHandler(OnOpenClick2);
            nbtFrame.MapEditor += new System.EventHandler(OnExportClick);
            nbtFrame.BiomeEditor += new System.EventHandler(OnCloseClick);
            // 
            // mapManagerUI1
            // 
            mapManager.Dock = System.Windows.Forms.DockStyle.Fill;
            mapManager.Location = new System.Drawing.Point(0, 0);
            mapManager.MapsChanged = false;
            mapManager.Name = "mapManagerUI1";
            mapManager.Size = new System.Drawing.Size(506, 551);
            mapManager.TabIndex = 4;
            mapManager.Visible = false;
            mapManager.DataChanged += new System.EventHandler(OnDataEdited);
            // 
            // regionDisplay
            // 
            regionDisplay.ChunkEntries = null;
            regionDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            regionDisplay.Location = new System.Drawing.Point(0, 0);
            regionDisplay.Name = "regionDisplay";
            regionDisplay.RegionEntry = null;
            regionDisplay.Size = new System.Drawing.Size(506, 551);
            regionDisplay.TabIndex = 1;
            regionDisplay.Visible = false;
            regionDisplay.ChunkSelected += new System.EventHandler(OnChunkSelectedInView);
            // 
            // dimensionDisplay
            // 
            dimensionDisplay.ChunkEntries = null;
            dimensionDisplay.DimensionData = null;
            dimensionDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            dimensionDisplay.Location = new System.Drawing.Point(0, 0);
            dimensionDisplay.Name = "dimensionDisplay";
            dimensionDisplay.Size = new System.Drawing.Size(506, 551);
            dimensionDisplay.TabIndex = 2;
            dimensionDisplay.Visible = false;
            dimensionDisplay.ChunkSelected += new System.EventHandler(OnChunkSelectedInView);
            // 
            // grfEditorUI1
            // 
            grfEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            grfEditor.GrfChanged = false;
            grfEditor.Location = new System.Drawing.Point(0, 0);
            grfEditor.Name = "grfEditorUI1";
            grfEditor.Size = new System.Drawing.Size(506, 551);
            grfEditor.TabIndex = 3;
            grfEditor.Visible = false;
            grfEditor.DataChanged += new System.EventHandler(OnWorkingDataChanged);
            // 
            // mapEditorControl1
            // 
            mapButtons.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            mapButtons.BackColor = System.Drawing.Color.Gainsboro;
            mapButtons.Location = new System.Drawing.Point(434, 0);
            mapButtons.Name = "mapEditorControl1";
            mapButtons.Size = new System.Drawing.Size(72, 551);
            mapButtons.TabIndex = 6;
            mapButtons.Visible = false;
            mapButtons.MapEditor += new System.EventHandler(OnExportClick);
            // 
            // MainForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(742, 596);
            Controls.Add(statusBar);
            Controls.Add(mainSplitter);
            Controls.Add(mainMenu);
            MainMenuStrip = mainMenu;
            Name = "MainForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "TCUI";
            FormClosed += new System.Windows.Forms.FormClosedEventHandler(DeleteWorkingDirectory);
            Load += new System.EventHandler(OnFormLoad);
            Resize += new System.EventHandler(OnSplitPanelResized);
            mainMenu.ResumeLayout(false);
            mainMenu.PerformLayout();
            treeContextMenu.ResumeLayout(false);
            mainSplitter.Panel1.ResumeLayout(false);
            mainSplitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)mainSplitter).EndInit();
            mainSplitter.ResumeLayout(false);
            previewPanel.ResumeLayout(false);
            mainToolStrip.ResumeLayout(false);
            mainToolStrip.PerformLayout();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
