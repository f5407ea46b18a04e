/*
 * Edits a chunk as a stack of horizontal 16×16 layers. The data constructor splits flat block
 * bytes, nibble data and tile entities into ChunkLayer objects. The layer list chooses which layer
 * ChunkUI shows, and the Export button writes every layer back into the arrays and closes with OK.
 * Clicking the block palette loads a brush Block that the BlockSettingsUI panels share by
 * reference. Selected layers copy and paste through the system clipboard, with tile entity Y
 * values rewritten for the target layer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Substrate.Nbt;

using Game.Blocks;
using ImageEntries;
using RegionFiles;

using MCCToolChest.comparer;
using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.Properties;
using MCCToolChest.SBWorld;
using MCCToolChest.SBWorld.Constants;

namespace MCCToolChest.forms
{
	public partial class ChunkDesigner : Form
	{
		#region - Fields -

		/// <summary>
		/// Holds the 256 layers built by PopulateLayers; ExportChanges reads it. The parameterless
		/// constructor leaves every slot null.
		/// </summary>
		private ChunkLayer[] m_Layers;
		/// <summary>
		/// Left-button brush, edited in place by FillBlock and shown by blockStats.
		/// </summary>
		private Block BlockLeft;
		/// <summary>
		/// Right-button brush, edited in place by FillBlock and shown by blockStatsCopied.
		/// </summary>
		private Block BlockRight;
		private Block BlockSearch;
		private TagNodeList m_TileEntities;
		private Color m_HighlightColor;
		/// <summary>
		/// Flat block ids: two 32768-byte halves for y 0–127 and y 128–255, indexed x*2048 + z*128
		/// + y within a half.
		/// </summary>
		private byte[] m_Blocks;
		private byte[] m_Data;

		#endregion

		#region - Constructor -

		public ChunkDesigner()
		{
			BlockLeft = new Block();
			BlockRight = new Block();
			BlockSearch = new Block();
			m_Layers = new ChunkLayer[256];

			InitializeComponent();

			GetTabbedLayers();

			InitNewBlocks();
		}

		/// <summary>
		/// The arrays are stored before GetTabbedLayers runs, because that call splits them into
		/// layers only when all three are non-null. ExportChanges later writes into these same
		/// arrays in place.
		/// </summary>
		public ChunkDesigner(byte[] blocks, byte[] data, TagNodeList tileEntities, int chunkX, int chunkZ)
		{
			BlockLeft = new Block();
			BlockRight = new Block();
			BlockSearch = new Block();
			m_Layers = new ChunkLayer[256];

			m_Blocks = blocks;
			m_Data = data;
			m_TileEntities = tileEntities;

			// Must come before GetTabbedLayers, which uses the controls it creates.
			InitializeComponent();

			GetTabbedLayers();

			ChunkUI.ChunkX = chunkX;
			ChunkUI.ChunkZ = chunkZ;
		}

		#endregion

		#region - Internal methods -

		internal Block GetSecondaryBlock()
		{
			return BlockRight;
		}

		internal void SetSecondaryBlock(Block value)
		{
			BlockRight = value;
		}

		internal Block GetPrimaryBlock()
		{
			return BlockLeft;
		}

		internal void SetPrimaryBlock(Block value)
		{
			BlockLeft = value;
		}

		#endregion

		#region - Public properties -

		public byte[] Blocks
		{
			get { return m_Blocks; }
			set { m_Blocks = value; }
		}

		public byte[] Data
		{
			get { return m_Data; }
			set { m_Data = value; }
		}

		public TagNodeList TileEntities
		{
			get { return m_TileEntities; }
			set { m_TileEntities = value; }
		}

		#endregion

		#region - Private methods -

		private void GetTabbedLayers()
		{
			// Fills the palette with every registered block; LoadBlockTab hides ids that are
			// unknown or not visible.
			LoadBlockTab(Dgv, BlockRegistry.GetBlockDataMap().Values.ToList());

			ChunkUI.DefaultBlockLeft(BlockLeft);
			ChunkUI.DefaultBlockRight(BlockRight);

			// The panels hold the brush objects themselves, so in-place edits by FillBlock show
			// after UpdateSettingsUI.
			blockStats.Block = BlockLeft;
			blockStatsCopied.Block = BlockRight;
			blockStatsRight.Block = BlockSearch;

			ChunkUI.SearchBlock = BlockSearch;
			ChunkUI.SearchActive = chkSearch.Checked;

			DgvLayers.ListViewItemSorter = new LayerSorter();
			// Saved before any toggle so CopySelectedBlocked and HandleBlockCopied can restore the
			// button's normal color.
			m_HighlightColor = pbFlipHori.BackColor;

			if (m_Blocks != null && m_Data != null && m_TileEntities != null)
				PopulateLayers(m_Blocks, m_Data);
		}

		private void LoadToolTips()
		{
			toolTip1 = new ToolTip();

			toolTip1.AutoPopDelay = 5000;
			toolTip1.InitialDelay = 750;
			toolTip1.ReshowDelay = 200;
			toolTip1.ShowAlways = true;

			toolTip1.SetToolTip(pbFlipHori, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(blockStats, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(blockStatsCopied, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(pbCopyBlock, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(pbFlipVert, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(pbRotateLeft, Resources.ChunkDesigner_CopyBlock);
			toolTip1.SetToolTip(pbRotateRight, Resources.ChunkDesigner_CopyBlock);
		}


		private void LoadBlockTab(ListView b, List<ImageRecord> draw)
		{
			b.Items.Clear();

			b.LargeImageList = BlockRegistry.GetIconList();
			b.SmallImageList = BlockRegistry.GetIconList();

			foreach (ImageRecord bdm in draw)
			{
				if (BlockCatalog.GetBlocksById().ContainsKey(bdm.Id) && BlockCatalog.GetBlocksById()[bdm.Id].GetIsVisible())
				{
					ListViewItem item = new ListViewItem(); ;

					// Matches the icon list keys: id 35 with data 4 gives "35_4", and data 0 gives
					// just "35".
					item.ImageKey = bdm.Id.ToString() + (bdm.Data > 0 ? "_" + bdm.Data.ToString() : "");

					string s = string.Format("{0:##0.#} {1:##0.#} {2}", bdm.Id, bdm.Data, bdm.Description);
					item.SubItems.Add(s);
					item.Tag = bdm;
					b.Items.Add(item);
				}
			}
		}

		#region - GUI - 

		private void AddNewLayer(object sender, EventArgs e)
		{
			ListViewItem item = new ListViewItem();
			ChunkLayer chunk = new ChunkLayer();
			// The new layer's number equals the current row count, so with 64 rows it becomes
			// layer 64.
			chunk.Layer = DgvLayers.Items.Count;
			item.Text = chunk.Layer.ToString();
			item.Tag = chunk;

			DgvLayers.Items.Add(item);
		}


		private void SelectedLayerChanged(object sender, EventArgs e)
		{
			if (DgvLayers.SelectedItems.Count > 0)
			{
				ChunkUI.Level = DgvLayers.SelectedItems[0].Tag as ChunkLayer;
			}
		}

		private void FillBlock(object sender, MouseEventArgs e)
		{
			Point pnt = Dgv.PointToClient(new Point(e.X, e.Y));

			// The mouse event already gives client coordinates, so e.X and e.Y are used directly
			// for the hit test.
			ListViewItem item = Dgv.GetItemAt(e.X, e.Y);

			foreach (ListViewItem i in Dgv.SelectedItems)
			{
				i.Selected = false;
			}

			if (item != null)
			{
				item.Selected = true;
				ImageRecord bdm = item.Tag as ImageRecord;
				// The left button loads the left brush; any other button loads the right brush.
				// Light is reset to 0 either way.
				Block block = (e.Button == MouseButtons.Left ? BlockLeft : BlockRight);
				block.Id = bdm.Id;
				block.Data = bdm.Data;
				block.Light = 0;
				UpdateBlockStats();
			}
		}

		private void UpdateBlockStats()
		{
			blockStats.UpdateSettingsUI();
			blockStatsCopied.UpdateSettingsUI();
		}


		// Set true/false highlight and copying
		private void CopySelectedBlocked(object sender, EventArgs e)
		{
			// Each click flips copy mode, and the button is tinted while the mode is on.
			ChunkUI.CopyBlockActive = ChunkUI.CopyBlockActive == false;
			pbFlipHori.BackColor = ChunkUI.CopyBlockActive ? Color.Aquamarine :
															  m_HighlightColor;
		}

		/// <summary>
		/// Wired to pbCopyBlock; it passes RotateType.Left to ChunkUI.
		/// </summary>
		private void HandleRotateRight(object sender, EventArgs e)
		{
			ChunkUI.Rotate(RotateType.Left);
		}

		private void HandleRotateLeft(object sender, EventArgs e)
		{
			ChunkUI.Rotate(RotateType.Right);
		}

		private void HandleFlipVert(object sender, EventArgs e)
		{
			ChunkUI.Flip(FlipType.Vertical);
		}

		private void HandleFlipHori(object sender, EventArgs e)
		{
			ChunkUI.Flip(FlipType.Horizontal);
		}

		/// <summary>
		/// Raised by ChunkUI once a block has been copied; it refreshes the panels and clears the
		/// copy-mode tint.
		/// </summary>
		private void HandleBlockCopied(object sender, EventArgs e)
		{
			UpdateBlockStats();
			pbFlipHori.BackColor = m_HighlightColor;
		}


		private void HandleChunkDesignerLoad(object sender, EventArgs e)
		{
			Icon = Resources.application;
			LoadToolTips();
		}

		#endregion

		private void LoadLayers(ChunkLayer[] layers)
		{
			for (int i = 0; i < layers.Length; i++)
			{
				var layer = layers[i];
				var item = new ListViewItem();
				item.Text = layer.Layer.ToString();
				item.SubItems.Add(TileEntitiesToDescription(layer.TileEntities));
				item.Tag = layer;

				DgvLayers.Items.Add(item);
			}

			// Items[0] is the first row in the list's sort order. Selecting it fires
			// SelectedLayerChanged, which hands that layer to ChunkUI.
			if (DgvLayers.Items.Count > 0)
			{
				DgvLayers.Items[0].Selected = true;
				DgvLayers.TopItem = DgvLayers.Items[0];
			}
		}

		private string TileEntitiesToDescription(TagNodeList tel)
		{
			var ret = new StringBuilder();
			// Joins each compound's "id" from last to first, so two entities A and B give "B, A".
			// An empty list gives "".
			for (int i = tel.Count - 1; i >= 0; i--)
			{
				if (ret.Length > 0)
				{
					ret.Append(", ");
				}
				var tc = tel[i] as TagNodeCompound;
				ret.Append(tc["id"].ToString());
			}

			return ret.ToString();
		}

		private void InitNewBlocks()
		{
			// Without chunk data, only 64 empty layers (0–63) are listed; m_Layers is left
			// untouched.
			var layers = new ChunkLayer[64];
			for (int i = 0; i < 64; i++)
			{
				var layer = new ChunkLayer();
				layer.Layer = i;

				layers[i] = layer;
			}

			LoadLayers(layers);
		}

		private void PopulateLayers(byte[] blocks, byte[] data)
		{
			var nibble = new NibbleSetters();

			for (int i = 0; i < 256; i++)
			{
				var layer = new ChunkLayer();
				layer.Layer = i;
				m_Layers[i] = layer;
				// Worked example: y=130 gives ysection 32768, nibble offset 16384 and in-half
				// height 2. At x=1, z=2 the block index is 2048+256+2+32768 = 35074.
				var ysection = i < 128 ? 0 : 32768;
				var ydata = ysection / 2;
				var ydata2 = i < 128 ? i : i - 128;

				for (int x = 0; x < 16; x++)
				{
					for (int z = 0; z < 16; z++)
					{
						// Index within the layer's 256 cells, x-major: x=1, z=2 gives 18.
						var layers = (x * 16) + z;
						var block = (x * 2048) + (z * 128) + (ydata2 + ysection);
						var blk = blocks[block];
						var dat = nibble.RegionGet(data, x, ydata2, z, ydata);
						layer.Blocks[layers].Id = blk;
						layer.Blocks[layers].Data = dat;
					}
				}

				for (int c = m_TileEntities.Count - 1; c >= 0; c--)
				{
					// Each tile entity is copied, and the copy joins the layer whose number equals
					// its Y position.
					var t = m_TileEntities[c].Copy() as TagNodeCompound;
					var tinfo = RegionFile.ReadEntityPosition(t);
					if (tinfo.Y == i)
					{
						layer.TileEntities.Add(t);
						m_TileEntities.Remove(t);
					}
				}
			}

			LoadLayers(m_Layers);
		}

		private void ExportChanges(byte[] blocks, byte[] data, TagNodeList tileEntities)
		{
			var nibble = new NibbleSetters();

			// Sorting makes array position y match layer number y, so each layer is written to its
			// own height band.
			var layers = m_Layers.OrderBy(l => l.Layer).ToArray();
			for (int y = 0; y < layers.Length; y++)
			{
				var layer = layers[y];
				var ysection = y < 128 ? 0 : 32768;
				var ydata = ysection / 2;
				var ydata2 = y < 128 ? y : y - 128;

				for (int x = 0; x < 16; x++)
				{
					for (int z = 0; z < 16; z++)
					{
						var index = (x * 16) + z;
						var block = (x * 2048) + (z * 128) + (ydata2 + ysection);
						// Id and data are narrowed to byte before storing.
						var blk = (byte)layer.Blocks[index].Id;
						var dat = (byte)layer.Blocks[index].Data;

						blocks[block] = blk;
						nibble.RegionSet(data, x, ydata2, z, dat, ydata);
					}
				}

				// Tile entities are appended in ascending layer order.
				for (int t = 0; t < layer.TileEntities.Count; t++)
				{
					tileEntities.Add(layer.TileEntities[t]);
				}
			}
		}

		#region - Form Events -

		// Import blocks

		private void importChunkToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Without input arrays, buffers sized for 256 layers are allocated: 65536 block bytes
			// and 32768 nibble bytes.
			if (m_Blocks == null)
				m_Blocks = new byte[65536];

			if (m_Data == null)
				m_Data = new byte[32768];

			// A fresh list is made so ExportChanges appends into an empty collection. The caller
			// reads it back through TileEntities.
			m_TileEntities = new TagNodeList(TagType.TAG_COMPOUND);

			ExportChanges(m_Blocks, m_Data, m_TileEntities);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void BlockSearch_Key(object sender, KeyEventArgs e)
		{
			string search = txtSearch.Text.Trim();

			// Runs on every key release. An empty or whitespace query restores the full palette.
			if (string.IsNullOrWhiteSpace(search))
			{
				LoadBlockTab(Dgv, BlockRegistry.GetBlockDataMap().Values.ToList());
			}
			else
			{
				List<ImageRecord> list = new List<ImageRecord>();

				foreach (ImageRecord bdm in BlockRegistry.GetBlockDataMap().Values)
				{
					// Case-insensitive substring match on the description, so "wool" matches
					// "White Wool".
					if (bdm.Description.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0)
						list.Add(bdm);
				}

				LoadBlockTab(Dgv, list);
			}
		}

        private void copyCurrentLayerToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            CopyCurrentLayer();
        }

        private void pasteCurrentLayerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PasteCurrentLayer();
        }

		#endregion

		#region - Clipboard Copy/Paste logic -

		/// <summary>
		/// Does nothing when no layer is selected. Otherwise the selected layers go to the
		/// clipboard in ascending layer order.
		/// </summary>
		private void CopyCurrentLayer()
		{
			int index = 0;
			ChunkLayer[] layers = null;

			if (DgvLayers.SelectedItems.Count > 0)
			{
				layers = new ChunkLayer[DgvLayers.SelectedItems.Count];

				foreach (ListViewItem selectedItem in DgvLayers.SelectedItems)
				{
					layers[index++] = selectedItem.Tag as ChunkLayer;
				}

				layers = layers.OrderBy(l => l.Layer).ToArray();
				CopyLayersToClipboard(layers);
			}
		}

		private void PasteCurrentLayer()
		{
			int index = 0;
			ChunkLayer[] layers = null;
			var layersFromClipboard = PasteLayersFromClipboard();

			// code follows basic logic of multiselect paste
			// if there is a multiselection, paste on selected layers
			// if there are more selected layers than actually copied, rotate through copied layers
			if (DgvLayers.SelectedItems.Count > 0 && layersFromClipboard != null && layersFromClipboard.Length > 0)
			{
				layers = new ChunkLayer[DgvLayers.SelectedItems.Count];

				foreach (ListViewItem selectedItem in DgvLayers.SelectedItems)
				{
					layers[index++] = selectedItem.Tag as ChunkLayer;
				}

				layers = layers.OrderBy(l => l.Layer).ToArray();

				// Example: three selected layers and two copied layers get clipboard layers 0, 1,
				// 0.
				index = 0;
				foreach (ChunkLayer layer in layers)
				{
					for (int i = 0; i < 256; i++)
					{
						// Each Block is copied, so pasted layers never share Block objects with
						// the clipboard or with each other.
						layer.Blocks[i] = layersFromClipboard[index].Blocks[i].Copy();
					}

					layer.TileEntities = UpdateLayer(layersFromClipboard[index], layer.Layer);

					if (++index >= layersFromClipboard.Length)
						index = 0;
				}

				// Refreshes the tile entity column for the pasted rows, then re-hands the first
				// selected layer to ChunkUI so it redraws.
				foreach (ListViewItem item in DgvLayers.SelectedItems)
				{
					var layer = item.Tag as ChunkLayer;
					item.SubItems[1].Text = TileEntitiesToDescription(layer.TileEntities);
				}

				ChunkUI.Level = DgvLayers.SelectedItems[0].Tag as ChunkLayer;
			}
		}

		private void CopyLayersToClipboard(ChunkLayer[] layers)
		{
			var layerClipboard = new LayersClipboard(layers);
			var dataObject = new DataObject();
			dataObject.SetData(typeof(LayersClipboard).FullName, true, layerClipboard);
			// The single-argument SetDataObject does not keep the data on the clipboard after the
			// application exits.
			Clipboard.SetDataObject(dataObject);
		}

		private ChunkLayer[] PasteLayersFromClipboard()
		{
			// Returns null when the clipboard holds nothing under this format name.
			var dataObject = Clipboard.GetData(typeof(LayersClipboard).FullName) as LayersClipboard;
			if (dataObject != null)
			{
				return dataObject.ToChunkLayers();
			}
			return null;
		}

		private TagNodeList UpdateLayer(ChunkLayer layerSrc, int layerY)
		{
			var ret = new TagNodeList(TagType.TAG_COMPOUND);
			// Only compounds with a Y key are copied, given the target layer's Y and kept; the
			// rest are dropped. Reverse iteration reverses their order.
			for (int i = layerSrc.TileEntities.Count - 1; i >= 0; i--)
			{
				var tc = layerSrc.TileEntities[i] as TagNodeCompound;
				if (tc.ContainsKey(Constants.TileEntity_Info_Y))
				{
					TagNodeCompound newNode = (TagNodeCompound)tc.Copy();
					newNode[Constants.TileEntity_Info_Y] = new TagNodeInt(layerY);
					ret.Add(newNode);
				}
			}
			return ret;
		}

		#endregion

		private void BtnSearch_ValueClick(object sender, EventArgs e)
		{
			ChunkUI.SearchActive = chkSearch.Checked; // Toggle Search On-Off
		}

		#endregion

		/// <summary>
		/// Wired to blockStatsRight.BlockChanged; it re-syncs search mode with the checkbox after
		/// the search block changes.
		/// </summary>
		private void ToggleSearch_ChunkUI(object sender, EventArgs e)
		{
			ChunkUI.SearchActive = chkSearch.Checked; // Toggle Search On-Off
		}

		/// <summary>
		/// Wired to ChunkUI.BlockChanged; it refreshes the tile entity column of the first selected
		/// layer after an edit.
		/// </summary>
		private void ChunkDesigner_KeyDown(object sender, EventArgs e)
		{
			if (DgvLayers.SelectedItems.Count > 0)
			{
				ListViewItem item = DgvLayers.SelectedItems[0];
				ChunkLayer layer = item.Tag as ChunkLayer;
				item.SubItems[1].Text = TileEntitiesToDescription(layer.TileEntities);
			}
		}

		private void DgvLayers_KeyDown(object sender, KeyEventArgs e)
		{
			// Ctrl+C copies and Ctrl+V pastes the selected layers; other keys are ignored.
			if (e.KeyCode == Keys.C && e.Control)
				CopyCurrentLayer();
			else if (e.KeyCode == Keys.V && e.Control)
				PasteCurrentLayer();
		}
	}
}
