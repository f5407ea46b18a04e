/*
 * Draws a square grid of chunks around the point where four region files meet, and lets the user
 * hover over and click them. Setting DimensionData picks the half-size _r and reads the four
 * region files into a 2*_r by 2*_r table of RegionDisplayChunk. It then sizes the cells to the
 * control and repaints. OnPaint draws the grid and a red cross on the region boundary, then fills
 * the cells whose chunk is present. Mouse moves turn a pixel into a cell, highlight it and label
 * it with its region and chunk offset; a left click on a present cell raises ChunkSelected with
 * its dimension, region and chunk index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RegionFiles;

namespace MCCToolChest.controls {

	using MCCToolChest.events;
	using MCCToolChest.model;
	using MCCToolChest.store;
	using MCCToolChest.utils;

	public class DimensionDisplay : UserControl {

	    /// <summary>
	    /// Number of chunk cells on each side of the centre cross, so the grid is 2*_r cells wide;
	    /// the DimensionData setter sets it again from the dimension.
	    /// </summary>
	    private int _r = 27;
	    /// <summary>
	    /// Cell size in pixels, recomputed by AutoSize.
	    /// </summary>
	    private int _s = 25;
	    /// <summary>
	    /// Pixel side of the whole grid; AutoSize sets it to 2*_r*_s.
	    /// </summary>
	    private int _width = 800;
        private SolidBrush _rBrush = new SolidBrush(Color.LightGray);
        private SolidBrush _selectBrush = new SolidBrush(Color.Red);
        private SolidBrush _emptyBrush = new SolidBrush(Color.White);
        /// <summary>
        /// Cell last highlighted by the mouse. It is repainted in its normal colour before the next
        /// highlight or when the mouse leaves.
        /// </summary>
        private int _selectedX;
        private int _selectedY;

        public event EventHandler ChunkSelected;
		private DimensionWorkingData _data;
		/// <summary>
		/// Indexed [x][z] by display column and row, with each inner array 2*_r long. It stays null
		/// until a dimension is loaded, and the drawing and mouse handlers check for null before
		/// indexing it.
		/// </summary>
		private List<RegionDisplayChunk[]> _chunkEntries = null;

		#region Designer

		private IContainer components;
		private Label lblDimension;
		private Label lblRegion;

		#endregion

		public DimensionDisplay() {
			InitializeComponent();
		}

	    public DimensionWorkingData DimensionData {
			get {
				return _data;
			}
			// Clears the old table, label and selection first, so after a null value no chunk
			// cells are drawn or selectable.
			set {
				_data = value;
			    _chunkEntries = null;

				lblDimension.Text = "";
                _selectedX = 0; _selectedY = 0;

                if (value != null) {

                    string dim = Constants.dimensionNames[value.Dimension];

		            lblDimension.Text = dim;

                    // The overworld shows 27 cells per quadrant and any other dimension 9. _r must
                    // be set before LoadRegions, which sizes the table from it, and before
                    // AutoSize, which sizes the cells from it.
                    if (value.Dimension == PegasusConstants.DimensionOverworld) {
			            _r = 27;
		            } else {
			            _r = 9;
		            }

					LoadRegions(_data);
					AutoSize();
				}
			}
		}

	    /// <summary>
	    /// A replacement table must keep the 2*_r by 2*_r shape, since drawing indexes every cell
	    /// up to that size.
	    /// </summary>
	    public List<RegionDisplayChunk[]> ChunkEntries {
			get {
				return _chunkEntries;
			}
			set {
				_chunkEntries = value;
			}
		}

		#region Draw

		protected override void OnPaint(PaintEventArgs pe) {

			base.OnPaint(pe);

			// The grid is drawn first, so the chunk fills, inset by one pixel, sit on the white
			// background between the grid lines.
			DrawGrid(pe);
			DrawChunks(pe);
		}

		private void DrawGrid(PaintEventArgs b) {
			Brush brush = new SolidBrush(Color.White);
			b.Graphics.FillRectangle(brush, 10, 20, _width, _width);			

			
			Pen gridPen = new Pen(Color.LightGray);
			Point p1 = new Point(10, 20);
			Point p2 = new Point(10 + _width, 20);
			int i, j;

			// 2*_r+1 lines bound 2*_r cells, spaced _s pixels apart from the origin (10,20).
			for (i = 0; i < _r * 2 + 1; i++) {
				j = i * _s;
				p1.Y = 20 + j;
				p2.Y = 20 + j;
				b.Graphics.DrawLine(gridPen, p1, p2);
			}

			p1.Y = 20;
			p2.Y = 20 + _width;

			for (i = 0; i < _r * 2 + 1; i++) {
				j = i * _s;
				p1.X = 10 + j;
				p2.X = 10 + j;
				b.Graphics.DrawLine(gridPen, p1, p2);
			}

			// Draw cross
			Pen redPen = new Pen(Color.Red);
			// The red cross through the middle marks where the four regions meet.
			p1.X = 10;
			p2.X = 10 + _width;
			p1.Y = 20 + _width/2;
			p2.Y = 20 + _width/2;
			b.Graphics.DrawLine(redPen, p1, p2);

			p1.Y = 20;
			p2.Y = 20 + _width;
			p1.X = 10 + _width / 2;
			p2.X = 10 + _width / 2;
			b.Graphics.DrawLine(redPen, p1, p2);
			redPen.Dispose();
			gridPen.Dispose();
			brush.Dispose();
		}

		private void DrawChunks(PaintEventArgs b) {

			if (_chunkEntries == null) return;

			for (int x = 0; x < _r * 2; x++) {
				for (int z = 0; z < _r * 2; z++) {

					// The +1 offset and _s-2 size keep the grid lines visible around the fill;
					// DrawChunkHighlight uses the same geometry.
					Point p = new Point(x * _s + 11, z * _s + 21);

                    if (_chunkEntries[x][z].IsPresent) {
						b.Graphics.FillRectangle(_rBrush, p.X, p.Y, _s - 2, _s - 2);
					}
				}
			}
		}

		#endregion

		#region Region Data

		/// <summary>
		/// Allocates the table, then fills one _r by _r quadrant from each of the four region files
		/// touching the origin, from r.-1.-1 at the top left to r.0.0 at the bottom right, each
		/// with its quadrant's display offset.
		/// </summary>
		private void LoadRegions(DimensionWorkingData dim) {

		    _chunkEntries = new List<RegionDisplayChunk[]>();
            for (var v = 0; v < _r * 2; v++)
            {
                var x = new RegionDisplayChunk[_r * 2];
                _chunkEntries.Add(x);
            }

            LoadRegionChunks(dim.Dimension, PegasusConstants.RegionNw, -1, -1, 0, 0, FileUtils.CheckFolderSep(dim.Path) + "region" + FileUtils.PathSep + "r.-1.-1.mca");
            LoadRegionChunks(dim.Dimension, PegasusConstants.RegionNe, 0, -1, _r, 0, FileUtils.CheckFolderSep(dim.Path) + "region" + FileUtils.PathSep + "r.0.-1.mca");

            LoadRegionChunks(dim.Dimension, PegasusConstants.RegionSw, -1, 0, 0, _r, FileUtils.CheckFolderSep(dim.Path) + "region" + FileUtils.PathSep + "r.-1.0.mca");
            LoadRegionChunks(dim.Dimension, PegasusConstants.RegionSe, 0, 0, _r, _r, FileUtils.CheckFolderSep(dim.Path) + "region" + FileUtils.PathSep + "r.0.0.mca");
		}

        /// <summary>
        /// Copies the _r by _r chunks of one region nearest the origin into _chunkEntries, starting
        /// at (offsetX, offsetZ). On an axis where the region coordinate is non-negative it uses
        /// local chunks 0.._r-1; on a negative axis it uses the last _r, shifted by offsetCutout.
        /// For example, with _r = 27 offsetCutout is 5, so NW display column 0 reads local column 5
        /// and column 26 reads local column 31. The loop direction does not change the result. It
        /// returns the shared table, not a copy.
        /// </summary>
        private List<RegionDisplayChunk[]> LoadRegionChunks(string dim, string region, int rx, int rz, int offsetX, int offsetZ, string regionPath)
        {

            var entries = RegionFile.LoadChunkIndex(regionPath);

            // A region file whose index cannot be loaded is treated as an empty index, so its
            // quadrant is still filled.
            if (entries == null)
            {
                entries = RegionFile.CreateEmptyChunkIndex();
            }

            int offsetCutout = 32 - _r;

            if (rx >= 0)
            {

                for (int x = 0; x < _r; x++)
                {
                    if (rz >= 0)
                    {
                        for (int z = 0; z < _r; z++)
                        {

                            AddRegionDisplayChunkData(dim, region, rx, rz, _chunkEntries, entries, x, z, x + offsetX, z + offsetZ);
                        }
                    }
                    else
                    {
                        for (int z = _r - 1; z >= 0; z--)
                        {
                            AddRegionDisplayChunkData(dim, region, rx, rz, _chunkEntries, entries, x, z + offsetCutout, x + offsetX, z + offsetZ);
                        }
                    }
                }
            }
            else
            {
                for (int x = _r - 1; x >= 0; x--)
                {
                    if (rz >= 0)
                    {
                        for (int z = 0; z < _r; z++)
                        {
                            AddRegionDisplayChunkData(dim, region, rx, rz, _chunkEntries,entries, x + offsetCutout, z, x + offsetX, z + offsetZ);
                        }
                    }
                    else
                    {
                        for (int z = _r - 1; z >= 0; z--)
                        {
                            AddRegionDisplayChunkData(dim, region, rx, rz, _chunkEntries, entries, x + offsetCutout, z + offsetCutout, x + offsetX, z + offsetZ);
                        }
                    }
                }
            }

            return _chunkEntries;

        }

        /// <summary>
        /// Looks up one local chunk in the index and stores its presence, chunk index and region
        /// coordinates at the display cell. The hover label and the click event read these values
        /// back.
        /// </summary>
        private static void AddRegionDisplayChunkData(string dim, string region, int rx, int rz, List<RegionDisplayChunk[]> chunkEntries, List<ChunkIndexEntry> entries, int x, int z, int indexX, int indexZ ) {
		    ChunkIndexEntry entry = RegionFile.GetChunkEntry(entries, x, z);
		    bool pre = RegionFile.HasChunk(entries, x, z);

		    var rdc = new RegionDisplayChunk ()
		    {
		        Dimension = dim, Region = region, ChunkIndex = entry.ChunkIndex, IsPresent = pre, RegionX = rx, RegionZ = rz
		    };

		    chunkEntries [indexX] [indexZ] = rdc;
        }

		#endregion

		#region Events

		private void UserControl_Resize(object sender, EventArgs e) {
			AutoSize();
		}

		private void AutoSize() {

			// Finds the largest whole cell size that fits after the left and top margins. With the
			// default 425 by 311 size and _r = 27, w = 411/54 = 7 and h = 287/54 = 5, so _s = 5
			// and _width = 270.
			int w = (Width - 14) / (_r * 2);
			int h = (Height - 24) / (_r * 2);

			_s = w < h ? w : h;
			_width = (_r * 2) * _s;

			// Places the hover label just to the right of the dimension name.
			lblRegion.Left = 10 + lblDimension.Left + lblDimension.Width;
			lblRegion.Top = 5;


			Invalidate();
		}


		private void DimensionDisplay_MouseMove(object sender, MouseEventArgs e) {
			HighlightChunkMouse(e);
		}

		private void DimensionDisplay_MouseLeave(object sender, EventArgs e) {
			lblRegion.Visible = false;
			if (_chunkEntries == null) return;
			// Repaints only the last highlighted cell in its normal colour, without a full
			// repaint.
			Graphics g = this.CreateGraphics();
			DrawChunkHighlight(_selectedX, _selectedY, ChunkColor(_selectedX, _selectedY), g);
			g.Dispose();
		}

		private void HighlightChunkMouse(MouseEventArgs e) {

		    if (_chunkEntries == null)
		    {
		        lblRegion.Visible = false;
		        return;
		    }

            Graphics g = this.CreateGraphics();
            // Clears the previous highlight before the new cell is worked out.
            DrawChunkHighlight(_selectedX, _selectedY, ChunkColor(_selectedX, _selectedY), g);

			int d = _r * 2;

			int x = e.X;
			int z = e.Y;

			if (x > 10 && z > 20)
			{
				x = x - 10; z = z - 20;
			
				// _width / d equals _s, so this maps pixels to a cell column and row; the x > 10
				// and z > 20 test above rejects the margins.
				x = x / (_width / d);
				z = z / (_width / d);
	
				if (x < d && z < d)
				{
                    _selectedX = x; _selectedY = z;
					DrawChunkHighlight(x, z, _selectBrush, g);


				    RegionDisplayChunk rdc = _chunkEntries[x][z];

				    int sx = x;
				    int sz = z;

				    // Position within the quadrant, 0.._r-1.
				    sx = x < _r ? x : x - _r;
				    sz = z < _r ? z : z - _r;

				    // Converts the position into a chunk offset from the origin. With _r = 27, NW
				    // column 0 gives -27 and column 26 gives -1, while NE column 27 gives 0.
				    int ccx = SignWhat(sx, rdc.RegionX);
				    int ccz = SignWhat(sz, rdc.RegionZ);

                    lblRegion.Visible = true;
                    lblRegion.Text = rdc.Region + " " + ccx + ", " + ccz;
				}
				else
				{
					lblRegion.Visible = false;
				}
			} else {
				lblRegion.Visible = false;
			}
			g.Dispose();
		}

        /// <summary>
        /// Cells of a negative region count back from the origin; cells of a non-negative region
        /// count forward from it.
        /// </summary>
        private int SignWhat(int i, int coordinate) {
            if (coordinate < 0)
            {
                return (_r - i) * -1;
            }
            else
            {
                return i;
            }
        }

		private void SelectChunk(MouseEventArgs e) {

			if (_chunkEntries == null) return;

			int x = e.X;
			int z = e.Y;

			int d = _r * 2;

			if (x > 10 && z > 20)
			{
				x = x - 10; z = z - 20;
			
				x = x / (_width / d);
				z = z / (_width / d);
	
				if (x < d && z < d)
				{
				    // Clicking an empty cell raises no event.
				    if (!_chunkEntries[x][z].IsPresent) return;
					int index = _chunkEntries[x][z].ChunkIndex;

                    string dim = _chunkEntries[x][z].Dimension;
                    string region = _chunkEntries[x][z].Region;

				    OnChunkSelected(this, new ChunkSelectedEventArgs(dim, region, index));

	
				}

			}
		}

	    /// <summary>
	    /// Always passes this control as the sender to handlers, whatever sender is given.
	    /// </summary>
	    protected virtual void OnChunkSelected(object sender, ChunkSelectedEventArgs e) {
            EventHandler handler = ChunkSelected;
	        if (handler != null) handler(this, e);
	    }

		private void DimensionDisplay_MouseDown(object sender, MouseEventArgs e) {

			// Only the left button selects a chunk.
			if (e.Button == MouseButtons.Left) {
				SelectChunk(e);
			}
		}

		#endregion

		#region Draw chunks

		/// <summary>
		/// Normal fill for a cell: light gray when its chunk is present, white otherwise. It is
		/// used to clear a highlight.
		/// </summary>
		private SolidBrush ChunkColor(int x, int y) {
			if (!_chunkEntries [x] [y].IsPresent) {
				return _emptyBrush;
			}
			else {
				return _rBrush;
			}
		}

		private void DrawChunkHighlight(int x, int y, SolidBrush b, Graphics g) {
			Point p = new Point(x * _s + 11, y * _s + 21);
            g.FillRectangle(b , p.X, p.Y, _s - 2, _s - 2);
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			lblDimension = new Label();
			lblRegion = new Label();
			SuspendLayout();
			// 
			// lblDimension
			// 
			lblDimension.AutoSize = true;
			lblDimension.Location = new System.Drawing.Point(10, 5);
			lblDimension.Name = "lblDimension";
			lblDimension.Size = new System.Drawing.Size(35, 13);
			lblDimension.TabIndex = 2;
			lblDimension.Text = "";
			// 
			// lblRegion
			// 
			lblRegion.Anchor = AnchorStyles.None;
			lblRegion.AutoSize = true;
			lblRegion.Location = new System.Drawing.Point(57, 252);
			lblRegion.MinimumSize = new System.Drawing.Size(2, 0);
			lblRegion.Name = "lblRegion";
			lblRegion.Size = new System.Drawing.Size(2, 13);
			lblRegion.TabIndex = 3;
			//
			// DimensionDisplay
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(lblRegion);
			Controls.Add(lblDimension);
			Name = "DimensionDisplay";
			Size = new System.Drawing.Size(425, 311);
			MouseDown += DimensionDisplay_MouseDown;
			MouseLeave += DimensionDisplay_MouseLeave;
			MouseMove += DimensionDisplay_MouseMove;
			Resize += UserControl_Resize;
			ResumeLayout(false);
			PerformLayout();
		}
        #endregion

    }
}
