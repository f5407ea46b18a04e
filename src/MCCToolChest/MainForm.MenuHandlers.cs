using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web.Script.Serialization;
using System.Windows.Forms;

using NAppUpdate.Framework;
using NAppUpdate.Framework.Common;
using NAppUpdate.Framework.Sources;
using NAppUpdate.Framework.Tasks;

using NBTExplorer.Model;

using Substrate.Nbt;

using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.forms;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;

namespace MCCToolChest
{    
    /// <summary>
    /// this is the main toolchest form
    /// </summary>
	public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// selects the tree node of a chunk in the given region and dimension
        /// </summary>
        /// <param name="region"></param>
        /// <param name="dimension"></param>
        /// <param name="chunkIndex"></param>
        private void SelectChunkNode(string region, string dimension, int chunkIndex)
        {
            TreeNode regionNode = null;
            TreeNode[] found = fileTree.Nodes.Find(region, true);
            if (found != null && found.Length > 0)
            {
                foreach (TreeNode node in found)
                {
                    // A region file name can exist under several dimensions, so the match is
                    // narrowed by the parent node's display text; the first region node whose
                    // parent carries the dimension's display name wins.
                    if (node.Parent.Text == Constants.dimensionNames[dimension])
                    {
                        regionNode = node;
                        break;
                    }
                }
            }

            if (regionNode != null)
            {
                foreach (TreeNode chunkNode in regionNode.Nodes)
                {
                    ChunkData chunk = chunkNode.Tag as ChunkData;
                    // Every chunk node with a matching index is selected in turn, so if indices
                    // repeat the last match ends up selected.
                    if (chunk != null && chunk.GetLocation().ChunkIndex == chunkIndex)
                    {
                        fileTree.SelectedNode = chunkNode;
                    }
                }
            }
        }

        /// <summary>
        /// Edit > Jump To...: selects the chunk that holds the given column of a dimension
        /// </summary>
        private void OnMoveDownClick(object sender, EventArgs e)
        {
            if (HasWorldLoaded())
            {
                JumpTo jump = new JumpTo();
                if (jump.ShowDialog(this) == DialogResult.OK)
                {
                    TreeNode chunkNode = chunkLookup.FindChunkNode(jump.Dimension, jump.BlockX >> 4, jump.BlockZ >> 4);
                    if (chunkNode != null)
                    {
                        fileTree.SelectedNode = chunkNode;
                    }
                    else
                    {
                        MessageBox.Show("No chunk is stored at these coordinates.", jump.Text);
                    }
                }
            }
        }

        /// <summary>
        /// removes the working directory when the form is closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeleteWorkingDirectory(object sender, FormClosedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Working.GetCurrentFolder()))
            {
                // The form is hidden first so the window does not linger on screen while a large
                // folder tree is deleted.
                Visible = false;
                try
                {
                    // Failures from the recursive delete are swallowed so closing the form never
                    // shows an error; a locked file can leave the folder behind.
                    Directory.Delete(Working.GetCurrentFolder(), true);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// opens the working directory in the explorer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenWorkingFolder(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Working.GetCurrentFolder()))
            {
                Process.Start(Working.GetCurrentFolder());
            }
        }

        private void IgnoreEvent(object sender, EventArgs e)
        {
        }

        private void OnRefreshRequested(object sender, EventArgs e)
        {
            UpdateMenuState();
        }

        /// <summary>
        /// Choosing a modified file in the tool strip's list selects its node in the tree.
        /// </summary>
        private void OnModifiedFileSelected(object sender, EventArgs e)
        {
            ModifiedFile mf = modifiedFilesBox.SelectedItem as ModifiedFile;
            if (mf != null && mf.Treenode != null && mf.Treenode.TreeView == fileTree)
            {
                fileTree.SelectedNode = mf.Treenode;
            }
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteSelectedFile();
            }
        }

        /// <summary>
        /// user clicked the import button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImportClick(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(Working.GetCurrentFolder()))
            {
                ImportFile();
                return;
            }
            MessageBox.Show(StringLookup.StringTable.GetString(54400), StringLookup.StringTable.GetString(53142));
        }

        /// <summary>
        /// imports a file into the working folder and marks it in the tree
        /// </summary>
        private void ImportFile()
        {
            MCFileTree fileTreeBuilder = new MCFileTree();
            string sourceFile = FileUtils.ShowOpenFileDialog(StringLookup.StringTable.GetString(45898), StringLookup.StringTable.GetString(54476), null, "");
            if (!string.IsNullOrWhiteSpace(sourceFile))
            {
                // The marker path is the working folder plus the marker file name; it is used only
                // when a new tree item has to be created.
                string markerPath = Working.GetCurrentFolder() + Working.GetMarkerFileName();
                IndexEntry entry = new IndexEntry(Constants.grfIndexEntry);
                FileStateType state = FileStateType.ADDED;
                // An existing node for the same index entry means the file is being replaced, so
                // its own IndexEntry is reused and the state becomes MODIFIED instead of ADDED.
                TreeNode node = fileTreeBuilder.CheckFileExists(entry, fileTree);
                if (node == null)
                {
                    node = fileTreeBuilder.DisplayFileItem(entry, markerPath, fileTree);
                }
                else
                {
                    entry = node.Tag as IndexEntry;
                    state = FileStateType.MODIFIED;
                }

                ModifiedFile modified = new ModifiedFile();
                modified.Tag = entry;
                modified.Treenode = node;
                modified.FileState = state;

                string targetFile = Working.GetCurrentFolder() + Working.GetWorkFolder() + StringLookup.StringTable.GetString(41488);
                // The first record for a file name is kept, so importing the same file twice does
                // not throw on a duplicate key and the original ADDED state survives.
                if (!modifiedFiles.ContainsKey(entry.FileName))
                {
                    modifiedFiles.Add(entry.FileName, modified);
                }
                // The copy overwrites any file already at the target path.
                File.Copy(sourceFile, targetFile, true);
                UpdateMenuState();
            }
        }

        private void OnOpenClick2(object sender, EventArgs e)
        {
            EditChunk();
        }

        private void OnExportClick(object sender, EventArgs e)
        {
            EditMapData();
        }

        private void OnCloseClick(object sender, EventArgs e)
        {
            EditBiomes();
        }

        // View > Level > Editor and Biomes, and View > Entity Explorer open the chunk editors that
        // the chunk buttons open, for the selected chunk.
        private void OpenLevelEditor(object sender, EventArgs e)
        {
            EditChunk();
        }

        private void OnBiomesClick(object sender, EventArgs e)
        {
            EditBiomes();
        }

        private void OnSpacerClick(object sender, EventArgs e)
        {
            EditEntities(sender, e);
        }

        /// <summary>
        /// View > Edit > Maps: shows the world's maps
        /// </summary>
        private void OnMapsClick(object sender, EventArgs e)
        {
            if (HasWorldLoaded())
            {
                mapManager.LoadMaps();
                SetActiveView(DisplayUI.MAP, false, false, false);
            }
        }

        /// <summary>
        /// hides the optional tool menu items
        /// </summary>
        private void HideToolMenuItems(object sender, EventArgs e)
        {
            bookmarkSeparator.Visible = false;
            replaceMenu.Visible = false;
        }

        /// <summary>
        /// The Level menu's items work on the open world, so they are offered only when one is open.
        /// </summary>
        private void UpdateGameTypeMenus(object sender, EventArgs e)
        {
            bool worldLoaded = !string.IsNullOrWhiteSpace(Working.GetCurrentFolder());
            foreach (ToolStripItem item in aboutMenu.DropDownItems)
            {
                item.Enabled = worldLoaded;
            }
        }

        protected void UpdateNow()
        {         
            UpdateManager manager = UpdateManager.Instance;
            // The prepare callback runs on a worker thread, so every UI change and dialog is
            // marshalled back with Invoke.
            manager.BeginPrepareUpdates(ar =>
            {
                if (ar.IsCompleted)
                {
                    MethodInvoker action;
                    if (manager.IsWorking)
                    {                        
                        action = delegate
                        {
                            Text = ManagedVersion.Version() + " - " + MCCToolChest.model.Constants.MSGWorking;
                        };
                    }
                    else if (manager.State == UpdateManager.UpdateProcessState.RequiresRestart)
                    {
                        action = delegate
                        {
                            // The dialog defaults to No, so pressing Enter keeps the prepared
                            // update instead of restarting.
                            var dial = MessageBox.Show(MCCToolChest.model.Constants.MSGAUPDATED, MCCToolChest.model.Constants.MSGARESTART, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (dial == DialogResult.Yes)
                            {
                                manager.Relaunch();
                            }
                            else
                            {
                                // Declining the restart discards the prepared update so it is not
                                // applied later.
                                manager.AbortPrepared();
                            }
                        };
                    }
                    else
                    {                       
                        action = delegate
                        {
                            try
                            {
                                Text = ManagedVersion.Version();
                                manager.ApplyUpdates(false, true ,true);                                

                            }
                            catch (Exception factory)
                            {
                                MessageBox.Show(factory.Message, factory.StackTrace);
                            }
                        };
                    }
                    Invoke(action);
                }

            }, null);
        }

        /// <summary>
        /// checks for updates
        /// </summary>
        private void CheckForUpdates()
        {
            string strDir = AppDomain.CurrentDomain.BaseDirectory;
            // The current directory is set to the application folder before the check, so relative
            // paths used during the update resolve next to the executable.
            Environment.CurrentDirectory = strDir;
            UpdateManager manager = UpdateManager.Instance;
            manager.BeginCheckForUpdates(ar =>
            {
                if (ar.IsCompleted && manager.UpdatesAvailable > 0)
                {                    
                    // This repeats the outer condition and so is always true here.
                    if (ar.IsCompleted && manager.UpdatesAvailable > 0)
                    {
                        MethodInvoker action = delegate
                        {
                            ShowUpdatePrompt();
                        };
                        Invoke(action);                        
                    }
                }
            }, null); 
        }        
        
        /// <summary>
        /// needed for nAppUpdate - sets the update source
        /// </summary>
        private void ConfigureUpdateSource()
        {
            String source = StringLookup.StringTable.GetString(54530);
            var simpleManager = new NAppUpdate.Framework.Sources.SimpleWebSource(source);
            UpdateManager manager = NAppUpdate.Framework.UpdateManager.Instance;
            manager.UpdateSource = simpleManager;
            // ReinstateIfRestarted lets the update manager resume the state of an update that
            // relaunched the application; it runs after the source is set.
            manager.ReinstateIfRestarted();
        }

        /// <summary>
        /// asks the user whether to download the available updates
        /// </summary>
        private void ShowUpdatePrompt()
        {
            UpdateManager manager = UpdateManager.Instance;

            var dialog = new UpdateAvailable2();
            DialogResult result =  dialog.ShowDialog();
            if (result == DialogResult.Yes)
            {
                UpdateNow();
            }
        }
        
        /// <summary>
        /// Help > Search Web: looks up the selected tag of the NBT view, or else the selected
        /// item of the tree, in the user's browser
        /// </summary>
        private void SearchWeb(string searchAddress)
        {
            TreeNode node = nbtFrame.tvNBTEdit.SelectedNode ?? fileTree.SelectedNode;
            string query = node == null ? "" : node.Text;
            new CallBrowser().Call(searchAddress + Uri.EscapeDataString(query));
        }

        private void OnLinkOneClick(object sender, EventArgs e)
        {
            SearchWeb("https://www.google.com/search?q=");
        }

        private void OnLinkTwoClick(object sender, EventArgs e)
        {
            SearchWeb("https://www.bing.com/search?q=");
        }

        private void OnLinkThreeClick(object sender, EventArgs e)
        {
            SearchWeb("https://search.yahoo.com/search?p=");
        }

        private void OnLinkSixClick(object sender, EventArgs e)
        {
            SearchWeb("https://duckduckgo.com/?q=");
        }

        /// <summary>
        /// Help > About...
        /// </summary>
        private void OnLinkFourClick(object sender, EventArgs e)
        {
            AboutDialog.AboutForm about = new AboutDialog.AboutForm();
            about.ShowDialog(this);
        }

        /// <summary>
        /// Help > Project Page and Forums open the pages the About box links to
        /// </summary>
        private void OnLinkFiveClick(object sender, EventArgs e)
        {
            new CallBrowser().Call("https://xboxdevwiki.net/Mcpe-tool-chest");
        }

        private void OnAboutClick(object sender, EventArgs e)
        {
            new CallBrowser().Call("https://xboxdevwiki.net/Forum:Xbox_360_Modders_Forums");
        }

        /// <summary>
        /// check for ps3/psp archives
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenPS3Archive (object sender, EventArgs e)
        {
            Form dialog = new PS3Archive();
            DialogResult result = dialog.ShowDialog(this);            
        }        

        /// <summary>
        /// opens the language editor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenLanguageEditor(object sender, EventArgs e)
        {
            LanguagesEditor.LanguageEditor dialog = new LanguagesEditor.LanguageEditor();
            DialogResult result = dialog.ShowDialog(this);            
            // The editor wrote the game rules file: the world counts as changed, and the game
            // rules view reads the file again when it is next shown.
            if (result == DialogResult.OK)
            {
                grfEditor.Clear();
                OnWorkingDataChanged(this, EventArgs.Empty);
            }
        }        

        /// <summary>
        /// opens the NBT snippet library, which takes the tag selected in the NBT editor and
        /// pastes a snippet into the selection
        /// </summary>
        private void OnLibraryClick(object sender, EventArgs e)
        {
            if (libraryForm == null || libraryForm.IsDisposed)
            {
                libraryForm = new Library(SelectedNbtTag, nbtFrame.Controller.PasteIntoSelection);
                libraryForm.Show(this);
            }
            else
            {
                libraryForm.Activate();
            }
        }

        private TagNode SelectedNbtTag()
        {
            TagDataNode node = nbtFrame.Controller.SelectedNode as TagDataNode;
            return node == null ? null : node.Tag;
        }

        private void HandleEmptyClick(object sender, EventArgs e)
        {
        }


        private void overWorldButton_Click(object sender, EventArgs e)
        {
            ConvertWorld (GameTypes.GameType2.Xbox360);
        }

        private void OnDimension3Click(object sender, EventArgs e)
        {
            ConvertWorld (GameTypes.GameType2.PS3);
        }

        private void netherButton_Click(object sender, EventArgs e)
        {
            ConvertWorld (GameTypes.GameType2.WiiU);
        }

        private void OnChunkSelectedInView(object sender, EventArgs e)
        {
            ChunkSelectedEventArgs args = e as ChunkSelectedEventArgs;
            // The cast gives null for any other event argument type, and the next line would then
            // throw, so this handler expects ChunkSelectedEventArgs only.
            SelectChunkNode(args.Region, args.Dimension, args.ChunkIndex);
        }

        private void OnChunkSelectedInMap(object sender, EventArgs e)
        {
            ChunkSelectedEventArgs args = e as ChunkSelectedEventArgs;
            SelectChunkNode(args.Region, args.Dimension, args.ChunkIndex);
        }

        private void OnWorkingDataChanged(object sender, EventArgs e)
        {
            Working.DataChanged = true;
            UpdateMenuState();
        }

        private void OnDataEdited(object sender, EventArgs e)
        {
            Working.DataChanged = true;
            UpdateMenuState();
        }

        public event EventHandler ChunkSelected
        {
            add { chunkSelectedHandlers += value; }
            remove { chunkSelectedHandlers -= value; }
        }

        protected virtual void OnChunkSelected(object sender, ChunkSelectedEventArgs e)
        {
            // Handlers are raised with this form as the sender, not the sender passed in.
            if (chunkSelectedHandlers != null) chunkSelectedHandlers(this, e);
        }

        public event EventHandler ReloadMap
        {
            add { exitHandler += value; }
            remove { exitHandler -= value; }
        }

        protected virtual void OnReloadMap(object sender, EventArgs e)
        {
            // The ReloadMap event is backed by a field named exitHandler; raising it calls
            // whatever was added through ReloadMap.
            if (exitHandler != null) exitHandler(this, e);
        }

        /// <summary>
        /// user clicked the "Map" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenDimensionMap(object sender, EventArgs e)
        {            
            // check to see if an event is registered..(from block editor)
            if (chunkSelectedHandlers == null)
            {
                DimensionMap frm_map = new DimensionMap(this);
                // Chunk clicks on the map select the matching node in the file tree.
                frm_map.ChunkSelected += new EventHandler(OnChunkSelectedInMap);

                frm_map.Show();
            }         
        }

        /// <summary>
        /// user selected the "Pixel Art" button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenPixelArt(object sender, EventArgs e)
        {
            PixelArt pixForm = new PixelArt();

            pixForm.ShowDialog();
        }

        private void OnSplitPanelResized(object sender, EventArgs e)
        {
            LayoutFrames();
        }

        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            LayoutFrames();
            LayoutStatusBar();
        }

        private void LayoutFrames()
        {
            //do a resize of the 2 separated containers
            var panelsize = mainSplitter.Panel2.ClientSize;

            int w = panelsize.Width;
            int h = mainSplitter.Panel2.ClientSize.Height;

            nbtFrame.Top = 0;
            nbtFrame.Left = 0;
            nbtFrame.Height = h;

            chunkButtons.Top = 0;
            // The three button panels share the same right-aligned spot, each kept 2 pixels from
            // the right edge; for a 600 pixel panel and a 40 pixel strip, Left is 558.
            chunkButtons.Left = (w - (chunkButtons.Width + 2));
            chunkButtons.Height = h;

            mapButtons.Top = 0;
            mapButtons.Left = (w - (mapButtons.Width + 2));
            mapButtons.Height = h;

            playerButtons.Top = 0;
            playerButtons.Left = (w - (playerButtons.Width + 2));
            playerButtons.Height = h;

            if (chunkButtons.Visible || mapButtons.Visible || playerButtons.Visible)
            {
                // The NBT frame is narrowed by the chunk strip's width even when another strip is
                // the visible one, so all strips are assumed to be equally wide.
                nbtFrame.Width = (w - (chunkButtons.Width));                
            }
            else
            {
                nbtFrame.Width = w;
            }
        }
        
        /// <summary>
        /// user selected the inventory minigame
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OpenInventoryEdit(object sender, EventArgs e)
        {
            InventoryEdit invEdit = new InventoryEdit();
            DialogResult result = invEdit.ShowDialog(this);

            // The editor writes the player files itself and closes with OK once it has; the NBT
            // view reads the selected one again.
            if (result == DialogResult.OK)
            {
                OnWorkingDataChanged(this, EventArgs.Empty);
            }
            ShowSelectedNode(fileTree);
        }
       
        /// <summary>
        /// user clicked the edit entity button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditEntities (object sender, EventArgs e)
        {
            TagCompoundDataNode selectedNode = GetLevelNode();
            if (selectedNode != null)
            {
                TagNodeCompound mcTag = (selectedNode as TagDataNode).Tag as TagNodeCompound;
                if (HasChunkKeys(mcTag))
                {
                    // xPos and zPos are read through the implicit int conversion of TagNodeInt, so
                    // the chunk must hold both keys as int tags; HasChunkKeys is checked first so
                    // the indexer finds them.
                    int mcChunkX = (mcTag["xPos"] as TagNodeInt);
                    int mcChunkZ = (mcTag["zPos"] as TagNodeInt);
                    // The editor dialog works on copies of both lists, so a cancelled dialog
                    // leaves the chunk's own TileEntities and Entities untouched.
                    TagNodeList tileEntitiesOriginal = mcTag["TileEntities"].Copy() as TagNodeList;
                    TagNodeList entitiesOriginal = mcTag["Entities"].Copy() as TagNodeList;

                    //data
                    if (tileEntitiesOriginal != null && entitiesOriginal != null)
                    { 
                        EntityEditorDialog frm_entityeditor = new EntityEditorDialog(entitiesOriginal, tileEntitiesOriginal);            

                        DialogResult res = frm_entityeditor.ShowDialog(this);

                        // The edited entities replace the chunk's own on OK; the dialog does not
                        // change the tile entities, so they stay as they are.
                        if (res == DialogResult.OK)
                        {
                            //remove all the entities
                            DataNode tileNode=null;
                            foreach (DataNode n in selectedNode.Nodes)
                            {
                                if (n.NodeName == "Entities")
                                {
                                    tileNode = n;
                                    break;
                                }
                            }

                            if (tileNode != null)
                            {
                                // The tree children and the backing TagNodeList are both cleared
                                // before re-adding, so the display and the NBT data do not keep
                                // stale or duplicated entries.
                                tileNode.Nodes.Clear();

                                //set them in the mainfile
                                entitiesOriginal = (mcTag["Entities"] as TagNodeList);
                                entitiesOriginal.Clear();

                                // An emptied list keeps its previous element type; it is switched
                                // to compound only when there is at least one entity to append,
                                // since every appended item is cast to TagNodeCompound.
                                if (frm_entityeditor.Entities.Count > 0)
                                    entitiesOriginal.ChangeValueType(TagType.TAG_COMPOUND);

                                TagListDataNode nodeTileEntities = tileNode as TagListDataNode;
                                foreach (TagNode tagTileEntities in frm_entityeditor.Entities)
                                {
                                    TagNodeCompound mcTagTileEntities = (TagNodeCompound)tagTileEntities;
                                    nodeTileEntities.AppendTag(mcTagTileEntities);
                                }
                            }

                            // Marking the level node modified is what lets the change be saved;
                            // without it the edits stay only in memory.
                            selectedNode.IsDataModified = true;
                        }
                    }

                    //reset the treeview
                    ShowSelectedNode(fileTree);
                }
                else
                {
                    MessageBox.Show("Please select a valid map (dat) file", "Error: Map File Only");
                }
            }
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }    
}
