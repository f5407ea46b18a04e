/*
 * Runs the main form's world-level commands: converting saves between console and PC, deleting
 * regions and chunks, opening the chunk, map and biome editors, world-wide block, biome and
 * find/replace tools, and entity search. The methods share Working (current folder, version,
 * DataChanged), the modifiedFiles dictionary mirrored in modifiedFilesBox, the fileTree selection
 * and the NBT view in nbtFrame. Tools that rewrite the world folder first pass HasWorldLoaded and
 * ConfirmDiscardChanges, then reload with LoadFolder and signal the change. In-tree edits instead
 * go through TrackFileState or set IsDataModified on the NBT node and then refresh menus with
 * UpdateMenuState. Entity search fills fileListView, and picking a result selects its chunk in the
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MCCToolChest.utils;
using MCCToolChest.model;
using MCCToolChest.forms;
using NBTExplorer.Model;
using Substrate.Nbt;

namespace MCCToolChest
{
    public partial class MainForm : Form
    {
        //
        // C O N V E R T - W O R L D 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConvertWorld(GameTypes.GameType2 gameType)
        {
            // An empty or whitespace current folder means no world is open; then only a warning is
            // shown and no folder picker is called.
            if (!string.IsNullOrWhiteSpace(Working.GetCurrentFolder()))
            {
                // These three strings set up the folder picker; a game type other than Xbox360,
                // PS3 or WiiU leaves all three empty and the picker is still called with them.
                string selectPath = "";
                string selectDescription = "";
                string pcPath = "";

                // Each console type gets its own start path and prompt: PS3 starts from an empty
                // path, and WiiU asks for a temp folder instead of the saves folder.
                if (gameType == GameTypes.GameType2.Xbox360)
                {
                    selectPath = "/Minecraft/saves";
                    selectDescription = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectSavesFolder);
                    pcPath = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectTargetPCFolder);
                }
                else if (gameType == GameTypes.GameType2.PS3)
                {
                    selectPath = "";
                    selectDescription = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectSavesFolder);
                    pcPath = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectTargetPCFolder);
                }
                else if (gameType == GameTypes.GameType2.WiiU)
                {
                    selectPath = "tmp";
                    selectDescription = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectTempFolder);
                    pcPath = LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseSelectTargetPCFolder);
                }

                // The returned folder becomes the target PC world folder; an empty or whitespace
                // result ends the command with nothing converted.
                string selectedFolder = FileUtils.GetFolder(selectPath, selectDescription, null, pcPath);

                //
                // If the user picks a folder, go ahead and 
                // run default convert to console processing 
                // 
                if (!string.IsNullOrWhiteSpace(selectedFolder))
                {
                    // Overworld, Nether and The End are all converted, with no options dialog in
                    // between.
                    ConvertParameters cp = new ConvertParameters();
                    cp.ConvertOverworld = true;
                    cp.ConvertNether = true;
                    cp.ConvertTheEnd = true;
                    cp.PCWorldFolder = selectedFolder;
                    cp.DefWorldDim(gameType);


                    // The open world folder is the source of the ConvertToConsole run; the dialog
                    // is modal, so the method returns only after it closes.
                    SGExtractDialog theDialog = new SGExtractDialog(Working.GetCurrentFolder(), cp, RunTypes.ConvertToConsole);
                    theDialog.ShowDialog(this);
                }

            }
            else
            {
                MessageBox.Show(LocaleUtils.GetLocaleString(LanguageConstants.WarningProcessNotStarted),
                    LocaleUtils.GetLocaleString(LanguageConstants.LabelPleaseOpenAWorld));
            }
        }


        //
        // C O N V E R T - T O - P C
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConvertToPcClick(object sender, EventArgs e)
        {
            // HasWorldLoaded shows its own error when no world is open, so nothing else is needed
            // on the false path.
            if (HasWorldLoaded())
            {
                ConvertToPC dialog = new ConvertToPC();
                // Every parameter comes from the ConvertToPC dialog; any result other than OK
                // starts nothing, and no discard prompt or reload is involved here.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    SGExtractDialog theDialog = new SGExtractDialog(Working.GetCurrentFolder(), dialog.ConvertParameters, RunTypes.ConvertToPC);
                    theDialog.ShowDialog(this);
                }
            }
        }


        //
        // C O N V E R T - F R O M - P C
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConvertFromPcClick(object sender, EventArgs e)
        {
            // The conversion writes into the working world, so unsaved edits are discarded and
            // the world is reloaded, marked as changed, afterwards.
            if (HasWorldLoaded() && ConfirmDiscardChanges())
            {
                ConvertFromPC dialog = new ConvertFromPC();
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ConvertParameters cp = dialog.ConvertParameters;
                    // SetChunkFormat adjusts the dialog's parameters in place to the open world's
                    // version, so it must run before the run starts.
                    SetChunkFormat(cp);
                    // This overload takes the PC world folder as source and the working folder as
                    // target, the reverse of the two other convert runs.
                    SGExtractDialog theDialog = new SGExtractDialog(cp.PCWorldFolder, Working.GetCurrentFolder(), cp, RunTypes.ConvertFromPC);
                    theDialog.ShowDialog(this);
                    // The reload runs after the modal dialog closes, whatever the dialog did, so
                    // the tree shows the files now in the working folder.
                    LoadFolder(Working.GetCurrentFolder());
                    OnWorkingDataChanged(this, EventArgs.Empty);
                }
            }
        }


        //
        // S E T - C H U N K - F O R M A T 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChunkFormat(ConvertParameters cp)
        {
            // Major and minor are tested separately: 9.8, 9.9 and 9.10 select TU17 with the
            // matching version; 9.11 selects TU17 but leaves TU17Version untouched; 10.5 fails the
            // minor test and leaves both fields as the dialog set them.
            if (Working.WorldVersionMajor >= 9 && Working.WorldVersionMinor >= 8)
            {
                cp.ChunkFormat = ConsoleChunkFormat.TU17;

                if (Working.WorldVersionMinor == 8)
                    cp.TU17Version = TU17VersionType.VERSION_8;
                else if (Working.WorldVersionMinor == 9)
                    cp.TU17Version = TU17VersionType.VERSION_9;
                else if (Working.WorldVersionMinor == 10)
                    cp.TU17Version = TU17VersionType.VERSION_10;
            }
        }


        //
        // ShowMessage
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMessage(string message)
        {
            // Every message goes out under the localized error caption.
            MessageBox.Show(message,LocaleUtils.GetLocaleString(LanguageConstants.MsgBoxTitleError));
        }




        //
        // V I E W E R   E V E N T   H A N D L E R S
        //

        //
        // OnTreeViewMouseDown
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTreeViewMouseDown(object sender, MouseEventArgs e)
        {
            // A TreeView does not move its selection on a right click by itself; selecting the hit
            // node here lets OnContextMenuOpening and the delete handlers act on the clicked node,
            // and clicks on empty space leave the selection as it was.
            if (e.Button == MouseButtons.Right && fileTree.HitTest(e.Location).Node != null)
                fileTree.SelectedNode = fileTree.HitTest(e.Location).Node;
        }







        //
        // OnPinClick
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPinClick(object sender, EventArgs e)
        {
            // A pinned entry shows in the modified list but is not counted as unsaved by
            // HasUnpinnedFiles; a node already listed keeps its current state.
            TrackFileState(CurrentFileNode, FileStateType.PINNED);
        }


        //
        // TrackFileState
        //
        // lists a file or chunk of the tree as changed; an edit keeps the NBT view's root for
        // the save, and pinning leaves a listed file's state as it is
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TrackFileState(TreeNode node, FileStateType state)
        {
            // Nodes without a Tag, such as the top Regions node, are never listed.
            if (node == null || node.Tag == null)
                return;

            // the keys ShowSelectedNode looks the node up by
            string key = node.Tag is ChunkData ? ((ChunkData)node.Tag).Key.ToString() :
                node.Tag is IndexEntry ? ((IndexEntry)node.Tag).FileName : node.FullPath;
            // One entry per key: the first call creates it and adds it to both the dictionary and
            // the visible list box, and later calls only change its state.
            ModifiedFile modified;
            if (!modifiedFiles.TryGetValue(key, out modified))
            {
                modified = new ModifiedFile();
                modified.Tag = node.Tag;
                modified.Treenode = node;
                modified.FileState = state;
                modifiedFiles.Add(key, modified);
                modifiedFilesBox.Items.Add(modified);
            }
            else if (state != FileStateType.PINNED)
            {
                modified.FileState = state;
            }

            // The edited file must be the one loaded in the NBT view right now, and that view's
            // first root node must carry a TagDataNode in its Tag.
            if (state == FileStateType.MODIFIED)
            {
                modified.FileNode = (nbtFrame.Controller.Tree.Nodes[0].Tag as TagDataNode).Tag as TagNodeCompound;
            }
            UpdateMenuState();
        }



        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnOpenClick(object sender, EventArgs e)
        {
            // A selected region node deletes just that region; any other selection, including
            // none, goes to DeleteAllRegions, which acts only on the top Regions node.
            TreeNode node = fileTree.SelectedNode;
            if (node != null && node.Tag is RegionWorkingData)
            {
                DeleteRegion(node.Tag as RegionWorkingData);
            }
            else
            {
                DeleteAllRegions();
            }
        }



        //
        // DeleteRegion
        // 
        // works from a given region as input 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteRegion(RegionWorkingData rwd)
        {
            TreeNode node = fileTree.SelectedNode;
            if (node != null && node.Tag is RegionWorkingData)
            {
                string cpath = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxHeaderConfirmation);
                string cmsg = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxMessageConfirmDeleteRegion);

                // Only a Yes goes on; No leaves the region and the tree untouched.
                DialogResult dr = MessageBox.Show(cmsg, cpath, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    RegionWorkingData rd = node.Tag as RegionWorkingData;

                    // CreateEmptyRegionFile is called on rd.Path at once, rather than only listing
                    // the file for a later save as the other delete paths do; the node's children
                    // are then removed and the world is flagged as changed.
                    RegionFiles.RegionFile.CreateEmptyRegionFile(rd.Path);

                    node.Nodes.Clear();
                    Working.DataChanged = true;
                    UpdateMenuState();
                }
            }
        }




        //
        // DeleteAllRegions
        //
        // marks all the regions in the WORLD as deleted 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteAllRegions()
        {
            TreeNode node = fileTree.SelectedNode;
            // The top node is matched by its untranslated text "Regions" and a null Tag.
            if (node != null && node.Tag == null && node.Text == "Regions")
            {
                string cpath = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxHeaderConfirmation);
                string cmsg = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxMessageConfirmViewAllRegions);

                DialogResult dr = MessageBox.Show(cmsg, cpath, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // Each child is made CurrentFileNode and tracked as DELETED before the
                    // children are removed, so every region gets its own modified-list entry;
                    // DELETED does not make TrackFileState read the NBT view.
                    foreach (TreeNode child in node.Nodes)
                    {
                        CurrentFileNode = child;
                        TrackFileState(child, FileStateType.DELETED);
                    }

                    // The NBT view is emptied since it may be showing one of the regions just
                    // removed.
                    this.nbtFrame.tvNBTEdit.Nodes.Clear();
                    this.nbtFrame.tvNBTEdit.SelectedNode = null;

                    node.Nodes.Clear();
                    // CurrentFileNode is cleared because the node it last pointed to has been
                    // removed from the tree.
                    CurrentFileNode = null;
                    UpdateMenuState();
                }
            }
        }




        //
        // OnDeleteClick
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDeleteClick(object sender, EventArgs e)
        {
            DeleteSelectedFile();
        }

        //
        // DeleteSelectedFile 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteSelectedFile()
        {
            TreeNode node = fileTree.SelectedNode;
            // By operator precedence this reads as an IndexEntry tag that sits under Regions or is
            // named entities.mcr (any case), or else a ChunkData tag.
            if (node != null && node.Tag != null && node.Tag is IndexEntry &&
                (((IndexEntry)node.Tag).ParentName == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions) ||
                ((IndexEntry)node.Tag).FileName.ToLower() == "entities.mcr") ||
                node.Tag is ChunkData)
            {
                string cpath = "";
                string cmsg = "";

                // The confirmation text is chosen by the same kinds of node the test above
                // accepts: chunk, region entry, then entities.mcr.
                if (node.Tag is ChunkData)
                {
                    cpath = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxHeaderConfirmation);
                    cmsg = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxMessageConfirmDeleteChunk);
                }
                else if (node.Tag is IndexEntry &&
                    ((IndexEntry)node.Tag).ParentName == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions))
                {
                    cpath = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxHeaderConfirmation);
                    cmsg = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxMessageConfirmDeleteRegion);
                }
                else if (node.Tag is IndexEntry &&
                    ((IndexEntry)node.Tag).FileName.ToLower() == "entities.mcr")
                {
                    cpath = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxHeaderConfirmation);
                    cmsg = LocaleUtils.GetLocaleString(LanguageConstants.DialogBoxMessageConfirmDeleteEntityChunk);
                }

                DialogResult dr = MessageBox.Show(cmsg, cpath, MessageBoxButtons.YesNo);
                if (dr == DialogResult.Yes)
                {
                    // Clearing the view first is harmless to tracking, since TrackFileState reads
                    // the NBT view only for MODIFIED.
                    this.nbtFrame.tvNBTEdit.Nodes.Clear();
                    this.nbtFrame.tvNBTEdit.SelectedNode = null;

                    // The entry is built from CurrentFileNode, which is expected to be the
                    // selected node; its Tag and FullPath must be read before Remove detaches it,
                    // as FullPath needs the node to be in a tree.
                    TrackFileState(CurrentFileNode, FileStateType.DELETED);

                    // remove the original node 
                    CurrentFileNode.Remove();
                    UpdateMenuState();
                }
            }
        }






        // 
        // 
        // OnContextMenuOpening 
        // 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnContextMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every optional item starts hidden, so items shown for a previous node do not carry
            // over.
            TreeNode node = fileTree.SelectedNode;
            bool show = false;

            // hide all optional menu items 
            levelMenuItem.Visible = false;
            contextExportItem.Visible = false;
            contextChunkItem.Visible = false;
            findMenu.Visible = false;
            contextSeparator2.Visible = false;


            // A region-view node shows only the find item.
            if (node != null && node.Tag is RegionWorkingData)
            {
                findMenu.Visible = true;
                show = true;
            }
            else if (node != null && node.Tag != null)
            {
                contextSeparator2.Visible = (node.Tag is IndexEntry &&
                    ((IndexEntry)node.Tag).ParentName == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions) ||
                    node.Tag is ChunkData);

                // show menu items if selected node is a chunk 
                if (node.Tag is ChunkData)
                {
                    contextChunkItem.Visible = true;
                    show = true;
                }

                // show menu items if selected node is a region 
                if (node.Tag is IndexEntry &&
                    ((IndexEntry)node.Tag).ParentName == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions))
                {
                    levelMenuItem.Visible = true;
                    show = true;
                }

                // show delete option for chunks, entity chunks and regions 
                if (node.Tag is IndexEntry &&
                    (((IndexEntry)node.Tag).ParentName == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions) ||
                    ((IndexEntry)node.Tag).FileName.ToLower() == "entities.mcr") ||
                    node.Tag is ChunkData)
                {
                    // The item made visible is contextExportItem, for the same kinds of node
                    // DeleteSelectedFile acts on: region entries, entities.mcr and chunks.
                    contextExportItem.Visible = true;
                    show = true;
                }

                // For any node with a Tag, the separator ends up visible whatever the test above
                // decided.
                contextSeparator2.Visible = true;

            }

            // represents "regions" top-level node 
            else if (node != null && node.Text == LocaleUtils.GetLocaleString(LanguageConstants.LabelRegions) && node.Tag == null)
            {
                // Here the top Regions node is matched by its localized label, and only when it
                // has no Tag.
                findMenu.Visible = true;
                show = true;
            }



            // 
            // cancel the menu when no item applies 
            // 
            e.Cancel = !show;
        }


        //
        // OnViewNodeClick: shows the chunk grid of the selected region file
        //
        private void OnViewNodeClick(object sender, EventArgs e)
        {
            // Only an IndexEntry tag opens the region view; any other selection does nothing.
            TreeNode node = fileTree.SelectedNode;
            IndexEntry ie = node == null ? null : node.Tag as IndexEntry;
            if (ie != null)
            {
                // The path is joined by plain string concatenation, so the current folder, work
                // folder and FilePath must carry their own separators.
                SetRegionData(new RegionWorkingData(Working.GetCurrentFolder() + Working.GetWorkFolder() + ie.FilePath, ie));
                SetActiveView(DisplayUI.REGION, false, false, false);
            }
        }


        //
        // extract NBT tag node from current context 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TagCompoundDataNode GetLevelNode()
        {
            // Only a ChunkData selection yields a node: the first child of the NBT view's first
            // root, which assumes the selected chunk is the one loaded there; otherwise the result
            // stays null.
            TagCompoundDataNode result = null;

            if (fileTree.SelectedNode != null && fileTree.SelectedNode.Tag is ChunkData)
            {
                var chunkData = fileTree.SelectedNode.Tag as ChunkData;

                if (chunkData != null && result == null)
                {
                    result = this.nbtFrame.Controller.Tree.Nodes[0].Nodes[0].Tag as TagCompoundDataNode;
                }
            }

            return result;
        }



        //
        // load chunk designer 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditChunk()
        {
            // A null result, for example with no chunk selected, makes the whole call do nothing.
            var baseNode = GetLevelNode();

            if (baseNode != null)
            {
                var compound = baseNode.Tag as TagNodeCompound;

                // Without Blocks, Data and TileEntities the designer is refused with a message;
                // xPos and zPos are read without a key check.
                if (HasChunkKeys(compound))
                {
                    // The casts use TagNodeInt's explicit conversion to int.
                    int xPos = (int)(compound["xPos"] as TagNodeInt);
                    int zPos = (int)(compound["zPos"] as TagNodeInt);
                    var blocks = compound["Blocks"] as TagNodeByteArray;
                    var data = compound["Data"] as TagNodeByteArray;
                    // TileEntities is copied so the designer works on a separate list; a cancelled
                    // dialog leaves the chunk's own list untouched.
                    var tEntities = compound["TileEntities"].Copy() as TagNodeList;

                    // If Blocks or Data is not a byte array, no designer opens, but the view is
                    // still redisplayed below.
                    if (blocks != null && data != null)
                    {
                        byte[] blks = blocks.Data;
                        byte[] dt = data.Data;
                        ChunkDesigner cd = new ChunkDesigner(blks,
                            dt,
                            tEntities,
                            xPos,
                            zPos);

                        if (cd.ShowDialog(this) == DialogResult.OK)
                        {
                            DataNode tileEntities = null;
                            // The matching child in the NBT view is found by name so that the view
                            // and the tag list can be rebuilt together.
                            foreach (var subNode in baseNode.Nodes)
                            {
                                if (subNode.NodeName == "TileEntities")
                                {
                                    tileEntities = subNode;
                                    break;
                                }
                            }

                            // perform save back 
                            blocks.Data = cd.Blocks;
                            // Both byte arrays are replaced whole by the designer's arrays, not
                            // merged.
                            data.Data = cd.Data;

                            // clear tile entities 
                            if (tileEntities != null)
                            {
                                // The view's children are cleared and the list tag is read again
                                // from the compound, not from the copy, then emptied, so only the
                                // designer's entities remain.
                                tileEntities.Nodes.Clear();
                                tEntities = compound["TileEntities"] as TagNodeList;
                                tEntities.Clear();

                                // The element type is set to compound only when there is something
                                // to add; an empty result leaves the cleared list with its
                                // previous element type.
                                if (cd.TileEntities.Count > 0)
                                    tEntities.ChangeValueType(TagType.TAG_COMPOUND);

                                var tmpNode = tileEntities as TagListDataNode;
                                // Each designer entry must be a TagNodeCompound and is appended
                                // through the view's list node whose children were cleared above.
                                foreach (var item in cd.TileEntities)
                                {
                                    var newNode = (TagNodeCompound)item;
                                    tmpNode.AppendTag(newNode);
                                }
                            }

                            // Marks the chunk's NBT node as changed; nothing is written to disk
                            // here.
                            baseNode.IsDataModified = true;
                        }
                    }

                    // Reached on OK and cancel alike, redisplaying the selected tree node.
                    ShowSelectedNode(this.fileTree);

                }
                else
                {
                    MessageBox.Show(LocaleUtils.GetLocaleString(LanguageConstants.ErrorBoxDesignerNotReady),
                        LocaleUtils.GetLocaleString(LanguageConstants.MsgBoxTitleInvalidOperation));
                }
            }

        }




        //
        // HasChunkKeys 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasChunkKeys(TagNodeCompound node)
        {
            // 
            // the designer needs blocks, data and tile entities 
            // 
            return (node.ContainsKey("Blocks") && node.ContainsKey("Data") &&
                    node.ContainsKey("TileEntities"));

        }




        // 
        // edits the colors of the loaded map 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditMapData()
        {
            // top level is a root chunk of the map user selected 
            var rootNode =
                this.nbtFrame.Controller.Tree.Nodes[0].Nodes[0].Tag as TagCompoundDataNode;

            // The map root is read straight from the NBT view, with no check of the tree selection
            // as in EditChunk.
            if (rootNode != null)
            {
                var compound = rootNode.Tag as TagNodeCompound;

                if (compound != null)
                {
                    // wrap original "Data" value 
                    TagNodeCompound wrappedNode = new TagNodeCompound();
                    // MapManager gets a copy of the whole compound under a "Data" key, so
                    // cancelling leaves the loaded map unchanged.
                    wrappedNode["Data"] = compound.Copy();

                    MapManager m = new MapManager(wrappedNode);
                    if (m.ShowDialog(this) == DialogResult.OK)
                    {
                        // take back color data 
                        var colors = compound["colors"] as TagNodeByteArray;
                        // Only colors and scale are taken back from the dialog; every other field
                        // of the compound stays as loaded.
                        colors.Data = m.Map.Colors;

                        var scale = compound["scale"] as TagNodeByte;
                        // After an OK, scale is always set to 255, whatever it was before.
                        scale.Data = 255;

                        rootNode.IsDataModified = true;
                        ShowSelectedNode(this.fileTree);
                        UpdateMenuState();
                    }
                }
            }
        }




        //
        // edits the biomes of the selected chunk 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditBiomes()
        {
            // Both stay 0 unless the chunk has a Biomes entry.
            int width = 0;
            int height = 0;

            var baseNode = GetLevelNode();

            if (baseNode != null)
            {
                var compound = baseNode.Tag as TagNodeCompound;

                if (compound != null && compound.ContainsKey("Biomes"))
                {
                    // The chunk's xPos and zPos are what the editor receives as its width and
                    // height arguments.
                    width = (int)(compound["xPos"] as TagNodeInt);
                    height = (int)(compound["zPos"] as TagNodeInt);
                    var biomes = compound["Biomes"] as TagNodeByteArray;

                    if (biomes != null)
                    {
                        byte[] b = biomes.Data;

                        BiomeEditor be = new BiomeEditor(b, width, height);
                        if (be.ShowDialog(this) == DialogResult.OK)
                        {
                            // On OK the tag's array is replaced by the editor's Biomes array.
                            biomes.Data = be.Biomes;

                            // Unlike EditChunk, the tree node is not redisplayed; only the menus
                            // are refreshed.
                            baseNode.IsDataModified = true;
                            UpdateMenuState();
                        }
                    }
                }
            }
        }






        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBlockReplaceClick(object sender, EventArgs e)
        {
            // The dialog works on the world folder itself and the world is reloaded afterwards, so
            // pending edits must be given up first; a No in ConfirmDiscardChanges cancels before
            // the dialog opens.
            if (HasWorldLoaded() && ConfirmDiscardChanges())
            {
                var block = new BlockReplaceInteractive(Working.GetCurrentFolder());
                // Shown without an owner window, unlike the convert dialogs.
                block.ShowDialog();

                // The reload runs only when the dialog reports changes, so closing it without
                // changes keeps the in-memory state.
                if (block.ChangesMade)
                {
                    LoadFolder(Working.GetCurrentFolder());
                    OnWorkingDataChanged(this, EventArgs.Empty);
                }
            }
        }

        // The tool strip's find-block button: the block search, beside its entity and NBT searches.
        private void OnFindBlockClick(object sender, EventArgs e)
        {
            // Opens the same interactive dialog, with the same discard prompt and reload rule.
            OnBlockReplaceClick(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBlockReplaceGlobalClick(object sender, EventArgs e)
        {
            // Same prompt, modal dialog and reload rule as OnBlockReplaceClick, using
            // BlockReplaceGlobal.
            if (HasWorldLoaded() && ConfirmDiscardChanges())
            {
                var block = new BlockReplaceGlobal(Working.GetCurrentFolder());
                block.ShowDialog();

                if (block.ChangesMade)
                {
                    LoadFolder(Working.GetCurrentFolder());
                    OnWorkingDataChanged(this, EventArgs.Empty);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBiomeReplaceGlobalClick(object sender, EventArgs e)
        {
            // Same prompt, dialog and reload rule again, using BiomeReplaceGlobal.
            if (HasWorldLoaded() && ConfirmDiscardChanges())
            {
                var biome = new BiomeReplaceGlobal(Working.GetCurrentFolder());
                biome.ShowDialog();

                if (biome.ChangesMade)
                {
                    LoadFolder(Working.GetCurrentFolder());
                    OnWorkingDataChanged(this, EventArgs.Empty);
                }
            }
        }





        //
        // HasWorldLoaded 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasWorldLoaded()
        {
            bool ok = true;
            // A whitespace-only folder counts as no world.
            if (string.IsNullOrWhiteSpace(Working.GetCurrentFolder()))
            {
                MessageBox.Show(LocaleUtils.GetLocaleString(LanguageConstants.ErrorBoxWorldFolderNotSelected),
                    LocaleUtils.GetLocaleString(LanguageConstants.MsgBoxTitleError));
                ok = false;
            }

            return ok;
        }


        //
        // ConfirmDiscardChanges 
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ConfirmDiscardChanges()
        {
            bool ok = true;
            // With nothing unsaved, true is returned without any prompt; with a pending change
            // only a No answer returns false.
            if (HasUnsavedChanges())
            {
                DialogResult dr = MessageBox.Show(LocaleUtils.GetLocaleString(LanguageConstants.MsgBoxMessageChangesDiscarded),
                    LocaleUtils.GetLocaleString(LanguageConstants.MsgBoxTitleUnsavedChanges),
                    MessageBoxButtons.YesNo);
                if (dr == DialogResult.No)
                {
                    ok = false;
                }
            }

            return ok;
        }




        //
        // anything modified 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasUnsavedChanges()
        {
            // Either edits pending in the NBT view or any modified-list entry other than PINNED
            // counts as unsaved.
            return nbtFrame.Controller.CheckModifications() ||
                HasUnpinnedFiles();
        }


        //
        // HasUnpinnedFiles
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool HasUnpinnedFiles()
        {
            // An empty list gives false.
            return modifiedFiles.Values.Any(m => m.FileState != FileStateType.PINNED);
        }


        //
        // Handle Show Search Results 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSearchResults(object sender, EventArgs e)
        {
            // After either of these two handlers exactly one of the list and the tree is visible.
            fileTree.Visible = false;
            fileListView.Visible = true;
        }

        //
        // Handle Show Tree View 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowTreeViewPanel(object sender, EventArgs e)
        {
            fileListView.Visible = false;
            fileTree.Visible = true;
        }




        //
        // OnEntitySearchClick 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEntitySearchClick(object sender, EventArgs e)
        {
            if (HasWorldLoaded())
            {
                var entitySearch = new EntitySearchEntry(Working.GetCurrentFolder());
                // Results are shown only on OK with a non-null dictionary; an empty dictionary
                // still clears the list.
                if (entitySearch.ShowDialog(this) == DialogResult.OK && entitySearch.SearchResults != null)
                {
                    PopulateSearchResults(entitySearch.SearchResults);
                    cleanMenu.PerformClick();
                }
            }
        }


        //
        // OnFindReplaceClick 
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnFindReplaceClick(object sender, EventArgs e)
        {
            if (HasWorldLoaded() && ConfirmDiscardChanges())
            {
                // Same discard rule as the replace tools, since the dialog works on the world
                // folder.
                var fre = new FindReplaceEntry(Working.GetCurrentFolder());
                fre.ShowDialog(this);

                if (fre.DataChanged)
                {
                    // Unlike the replace handlers, this sets Working.DataChanged and refreshes the
                    // menus itself instead of calling OnWorkingDataChanged.
                    LoadFolder(Working.GetCurrentFolder());

                    Working.DataChanged = true;
                    UpdateMenuState();
                }
            }
        }



        //
        // PopulateSearchResults
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PopulateSearchResults(Dictionary<string, List<EntitySearchResult>> searchResult)
        {
            // The list is emptied first so results do not pile up; dictionary keys are ignored and
            // null lists are skipped.
            fileListView.Items.Clear();

            foreach (var list in searchResult.Values)
            {
                if (list != null)
                {
                    foreach (var entity in list)
                    {
                        AddSearchResultItem(entity);
                    }
                }
            }
        }


        //
        // AddSearchResultItem
        // 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSearchResultItem(EntitySearchResult esr)
        {
            // Column order is id, Enemy or Passive, region, chunk, position, parent, and the list
            // view's columns must follow it; every type other than ENEMY shows as Passive.
            ListViewItem item = new ListViewItem();
            item.Text = esr.EntityId;
            item.SubItems.Add(esr.EntityType == EntityType.ENEMY ? "Enemy" : "Passive");
            item.SubItems.Add(esr.Region);
            item.SubItems.Add(esr.ChunkString());
            item.SubItems.Add(esr.PositionString());
            item.SubItems.Add(esr.Parent);
            // The result object is kept in Tag so OnSearchResultSelected can get it back.
            item.Tag = esr;

            fileListView.Items.Add(item);
        }



        //
        // OnSearchResultSelected
        //
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSearchResultSelected(object sender, EventArgs e)
        {
            EntitySearchResult esr = null;
            // Only the first selected item is used; no selection, or a Tag that is not a result,
            // does nothing.
            if (fileListView.SelectedItems.Count > 0)
            {
                esr = fileListView.SelectedItems[0].Tag as EntitySearchResult;
            }

            if (esr != null)
            {
                // Region, dimension and chunk index let SelectChunkNode locate and select the
                // chunk in the tree.
                SelectChunkNode(esr.Region, esr.Dimension, esr.ChunkIndex.ChunkIndex);
            }
        }
    }

}
