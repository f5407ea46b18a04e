using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Substrate.Data;
using Substrate.Nbt;
using MCCToolChest.forms;
using MCCToolChest.model;
using MCCToolChest.model.Parameter;
using MCCToolChest.utils;

namespace MCCToolChest.controls
{
    /// <summary>
    /// The main window's view of the world's in-game maps: lists the map files of the working
    /// folder, shows the selected one, and turns an image into maps from the selected one onward,
    /// writing the new and changed maps back as map files beside the others.
    /// </summary>
    public partial class MapManagerUI : UserControl
    {
        private const string MapFileExtension = ".dat";

        private SortedDictionary<int, MCMap> maps = new SortedDictionary<int, MCMap>();

        /// <summary>
        /// The file trees of the maps read, so that a changed map keeps its other tags.
        /// </summary>
        private Dictionary<int, TagNodeCompound> mapFiles = new Dictionary<int, TagNodeCompound>();

        private string mapFolder;

        public event EventHandler DataChanged;

        public MapManagerUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Set once maps were written into the working folder.
        /// </summary>
        public bool MapsChanged { get; set; }

        public void Clear()
        {
            maps.Clear();
            mapFiles.Clear();
            mapFolder = null;
            mapList.DataSource = null;
            mapImage.Image = null;
        }

        /// <summary>
        /// Reads the open world's map files, named as MCMap names a map, from the folder that holds
        /// them and the map index files the main window shows this view for.
        /// </summary>
        public void LoadMaps()
        {
            Clear();
            string prefix = GlobalSettings.Language.GetString("inventory_txt_map_");
            foreach (string file in Directory.GetFiles(Working.GetCurrentFolder(), "*", SearchOption.AllDirectories))
            {
                string name = Path.GetFileName(file);
                int index;
                if (name.ToLower() == StringLookup.StringTable.Get(51910).ToLower() || name.ToLower() == StringLookup.StringTable.Get(51962).ToLower())
                {
                    mapFolder = Path.GetDirectoryName(file);
                }
                else if (name.StartsWith(prefix) && name.EndsWith(MapFileExtension)
                    && int.TryParse(name.Substring(prefix.Length, name.Length - prefix.Length - MapFileExtension.Length), out index))
                {
                    ReadMap(file, index);
                    mapFolder = Path.GetDirectoryName(file);
                }
            }
            ShowMaps();
        }

        private void ReadMap(string file, int index)
        {
            TagNodeCompound root;
            using (Stream s = File.OpenRead(file))
            {
                root = new NbtTree(s).Root;
            }
            // Substrate reads the map from its data tag wrapped under "Data", as EditMapData
            // hands it to the map editor.
            TagNodeCompound wrappedNode = new TagNodeCompound();
            wrappedNode["Data"] = DataTag(root);
            maps[index] = new MCMap(index, Path.GetFileNameWithoutExtension(file), new Map().LoadTree(wrappedNode));
            mapFiles[index] = root;
        }

        private static TagNodeCompound DataTag(TagNodeCompound root)
        {
            return root[root.Keys.First()] as TagNodeCompound;
        }

        private void ShowMaps()
        {
            mapList.DataSource = null;
            mapList.DisplayMember = "Name";
            mapList.DataSource = maps.Values.ToList();
        }

        private void OnMapSelected(object sender, EventArgs e)
        {
            MCMap map = mapList.SelectedItem as MCMap;
            mapImage.Image = map == null ? null : new MapConverter().MapToBitmap(map.Map);
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            string file = FileUtils.FilePathFromOpenDialog(Constants.DOCUMENTS_FOLDER, "Select image", null, null);
            if (!String.IsNullOrWhiteSpace(file))
            {
                ConvertImage(new Bitmap(file));
            }
        }

        /// <summary>
        /// Spreads the image over the chosen number of maps, from the selected map onward (after
        /// the last map when none is selected), and writes them.
        /// </summary>
        internal void ConvertImage(Bitmap image)
        {
            MCMap selected = mapList.SelectedItem as MCMap;
            int index = selected != null ? selected.Index : (maps.Count > 0 ? maps.Keys.Last() + 1 : 0);
            MapConverterParameters parameters = new MapConverterParameters((int)mapsAcross.Value * 128, (int)mapsDown.Value * 128,
                image, maps, index, keepSizeRatio.Checked, interpolate.Checked);
            using (MapWorkerStatus status = new MapWorkerStatus(parameters))
            {
                status.ShowDialog(this);
            }
            SaveMaps();
            ShowMaps();
            MapsChanged = true;
            OnDataChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Writes the new and changed maps as uncompressed NBT, as the save keeps its files.
        /// </summary>
        private void SaveMaps()
        {
            string folder = mapFolder ?? Working.GetCurrentFolder() + Working.GetWorkFolder();
            foreach (MCMap map in maps.Values.Where(m => m.MapStatus != MapStatusType.Unchanged))
            {
                TagNodeCompound root;
                if (!mapFiles.TryGetValue(map.Index, out root))
                {
                    root = new TagNodeCompound();
                    TagNodeCompound data = new TagNodeCompound();
                    data["scale"] = new TagNodeByte(0);
                    data["width"] = new TagNodeShort(128);
                    data["height"] = new TagNodeShort(128);
                    data["xCenter"] = new TagNodeInt(0);
                    data["zCenter"] = new TagNodeInt(0);
                    root["data"] = data;
                    mapFiles[map.Index] = root;
                }
                DataTag(root)["dimension"] = new TagNodeByte((byte)map.Map.Dimension);
                DataTag(root)["colors"] = new TagNodeByteArray(map.Map.Colors);
                using (Stream s = File.Create(Path.Combine(folder, map.Name + MapFileExtension)))
                {
                    new NbtTree(root).WriteTo(s);
                }
                map.MapStatus = MapStatusType.Unchanged;
            }
        }

        protected virtual void OnDataChanged(object sender, EventArgs e)
        {
            EventHandler handler = DataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
