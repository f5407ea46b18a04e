/*
 * A Windows Forms control that draws a square grid of chunk cells, covering the four regions that
 * meet at the origin, over a map image built on a background worker, and lets the user hover over
 * chunks and pick them. Setting DimensionData drives the flow: it resets state, picks the chunks
 * shown per region, fills chunkEntries from each region's chunk index, recomputes the layout and
 * starts the worker, whose result is stored and repainted. Hover and selection outlines are drawn
 * straight onto the control. They are erased by copying the same area back from backBuffer, a
 * snapshot the refresh timer takes after a repaint that left needsRefresh set. A left click or an
 * arrow key raises ChunkSelected for a cell whose chunk is present.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using MCCToolChest.events;
using MCCToolChest.model;
using MCCToolChest.utils;
using RegionFiles;

namespace MCCToolChest.controls
{
    public class MapDimension : UserControl
    {
        /// <summary>
        /// Whether OnPaint draws grid lines and axes; read and written through ShowGrid.
        /// </summary>
        private bool ShowGrd;
        private Image mapImage;
        /// <summary>
        /// Chunks shown along one side of each of the four regions, so the grid is twice this many
        /// cells per side; DimensionData sets it to 27, 9 or 32.
        /// </summary>
        private int chunksPerRegion;
        /// <summary>
        /// Pixel side of one cell, recomputed by RecalculateLayout; it may be 0 when the control is
        /// very small, which the mouse handlers check for.
        /// </summary>
        private int cellSize;
        /// <summary>
        /// Pixel side of the whole grid, always chunksPerRegion * 2 * cellSize after
        /// RecalculateLayout; the grid's top-left corner is fixed at (10, 20).
        /// </summary>
        private int mapSize;
        /// <summary>
        /// Cell currently outlined under the mouse; its area is restored from backBuffer when the
        /// mouse moves on or leaves.
        /// </summary>
        private int hoverX;
        private int hoverY;
        private int selectedX;
        private int selectedY;
        /// <summary>
        /// Cleared whenever new DimensionData is set; only SetChunkSelected sets it again.
        /// </summary>
        private bool hasSelection;
        private SolidBrush defaultBrush;
        private SolidBrush markBrush;
        private SolidBrush backBrush;
        private DimensionWorkingData dimensionData;
        /// <summary>
        /// Indexed [column][row], where column comes from mouse X; each inner array holds
        /// chunksPerRegion * 2 entries. Null until DimensionData is set.
        /// </summary>
        private List<RegionDisplayChunk[]> chunkEntries;
        /// <summary>
        /// Snapshot of the painted control used to erase outlines; starts at 1024x1024 and grows
        /// only when the control is larger.
        /// </summary>
        private Bitmap backBuffer;
        /// <summary>
        /// Set when the layout, grid or image changes. While it is true, hover is ignored and
        /// OnPaint skips the selection outline. It is cleared only when CaptureBackBuffer succeeds.
        /// </summary>
        private bool needsRefresh;
        /// <summary>
        /// One-shot 200 ms delay. DrawMap stops it on every paint and restarts it while
        /// needsRefresh is set, so the snapshot is taken only after painting has been quiet for the
        /// interval.
        /// </summary>
        private System.Windows.Forms.Timer refreshTimer;

        private IContainer components;
        private Label lbl_dimname;
        private Label lbl_pos;

        public event EventHandler ChunkSelected;
        public event EventHandler MapUpdated;

        /// <summary>
        /// Sets the selected chunk and marks where it is
        /// </summary>
        public void SetChunkSelected(int x, int y)
        {
            Graphics g = CreateGraphics();
            // The old outline is erased before the new one is drawn. This method does not raise
            // ChunkSelected.
            if (hasSelection)
            {
                RestoreChunkArea(selectedX, selectedY, g);
            }
            hasSelection = true;
            selectedX = x;
            selectedY = y;
            DrawChunkMarker(selectedX, selectedY, markBrush, g);
        }

        /// <summary>
        /// Returns defaultBrush whatever the arguments are.
        /// </summary>
        private SolidBrush get_PlayerBrush(int ay, int az)
        {
            return defaultBrush;
        }

        public Bitmap Map
        {
            // Null until the worker delivers an image, and again after DimensionData is reset or a
            // new map is started.
            get { return (Bitmap)mapImage; }
        }

        public MapDimension()
        {
            ShowGrd = true;
            chunksPerRegion = 27;
            cellSize = 25;
            mapSize = 800;
            defaultBrush = new SolidBrush(Color.LightGray);
            markBrush = new SolidBrush(Color.Red);
            backBrush = new SolidBrush(Color.White);

            InitializeComponent();

            // Initial snapshot size; CaptureBackBuffer replaces it when the control grows beyond
            // it.
            backBuffer = new Bitmap(1024, 1024);
            // The worker handlers must be attached before DimensionData can start a map build.
            InitializeWorker();

            refreshTimer = new System.Windows.Forms.Timer();
            refreshTimer.Interval = 200;
            refreshTimer.Tick += new EventHandler(RefreshTimer_Tick);

            this.MouseWheel += new MouseEventHandler(MapDimension_MouseWheel);
        }

        void RefreshTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each paint-then-quiet period produce a single capture.
            refreshTimer.Stop();

            if (needsRefresh)
            {
                CaptureBackBuffer();
            }
            // The snapshot is taken without the selection outline, so the outline is drawn again
            // on top afterwards.
            if (hasSelection)
            {
                Graphics g = CreateGraphics();
                DrawChunkMarker(selectedX, selectedY, markBrush, g);
            }
        }

        public bool ShowGrid
        {
            get { return ShowGrd; }
            set
            {
                ShowGrd = value;

                // Grid lines are part of the snapshot, so it must be retaken after the repaint.
                needsRefresh = true;
                Invalidate();
            }
        }

        public DimensionWorkingData DimensionData
        {
            get { return dimensionData; }
            set
            {
                dimensionData = value;

                // Old cells, hover position, image and selection are dropped before anything is
                // loaded, so a null value leaves an empty control.
                chunkEntries = null;
                lbl_dimname.Text = "";
                hoverX = 0;
                hoverY = 0;
                mapImage = null;
                hasSelection = false;

                if (value != null)
                {
                    String name = Constants.dimensionNames[value.Dimension];
                    lbl_dimname.Text = name;
                    // Any dimension that matches none of the three strings keeps the previous
                    // chunksPerRegion. The value must be set before BuildChunkEntries and
                    // RecalculateLayout, since both size the grid from it.
                    if (value.Dimension == StringLookup.StringTable.BtrlP05CKM(9726))
                    {
                        chunksPerRegion = 27;
                    }
                    else if (value.Dimension == StringLookup.StringTable.BtrlP05CKM(9742))
                    {
                        chunksPerRegion = 9;
                    }
                    else if (value.Dimension == StringLookup.StringTable.BtrlP05CKM(9756))
                    {
                        chunksPerRegion = 32;
                    }

                    BuildChunkEntries(dimensionData);
                    RecalculateLayout();
                    StartMapWorker(dimensionData);
                }
            }
        }

        public List<RegionDisplayChunk[]> ChunkEntries
        {
            get { return chunkEntries; }
            set
            {
                chunkEntries = value;
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            DrawMap(pe);
            if (ShowGrd)
            {
                DrawGrid(pe);
            }
            // While needsRefresh is set the snapshot is being retaken, and leaving the outline out
            // keeps it out of backBuffer; the timer tick draws it afterwards.
            if (hasSelection && !needsRefresh)
            {
                DrawChunkMarker(selectedX, selectedY, markBrush, pe.Graphics);
            }
        }

        private void DrawMap(PaintEventArgs pe)
        {
            refreshTimer.Stop();

            if (mapImage != null)
            {
                // Each source square is centred on pixel 512 and gives 16 source pixels per chunk:
                // 864/54 at 27 per region, 288/18 at 9, and 1024/64 at 32.
                Rectangle sourceRect = new Rectangle(80, 80, 864, 864);
                if (dimensionData.Dimension == StringLookup.StringTable.BtrlP05CKM(9742))
                {
                    sourceRect = new Rectangle(368, 368, 288, 288);
                }
                else if (dimensionData.Dimension == StringLookup.StringTable.BtrlP05CKM(9756))
                {
                    sourceRect = new Rectangle(0, 0, 1024, 1024);
                }
                // The destination matches the grid's origin and size, so image pixels line up with
                // the cells.
                RectangleF destR = new RectangleF(10, 20, mapSize, mapSize);
                pe.Graphics.DrawImage(mapImage, destR, sourceRect, GraphicsUnit.Pixel);
            }

            if (needsRefresh)
            {
                refreshTimer.Start();
            }
        }

        private void DrawGrid(PaintEventArgs pe)
        {
            SolidBrush greenBrush = new SolidBrush(Color.White);
            Pen backPen = new Pen(Color.LightGray);

            Point startPt = new Point(10, 20);
            Point endPt = new Point(10 + mapSize, 20);
            // With 27 per region and cellSize 7, 55 lines are drawn at offsets 0, 7, … 378 from
            // the origin, enclosing 54 cells.
            for (int i = 0; i < (chunksPerRegion * 2) + 1; i++)
            {
                int coord = i * cellSize;
                startPt.Y = 20 + coord;
                endPt.Y = 20 + coord;
                pe.Graphics.DrawLine(backPen, startPt, endPt);
            }
            startPt.Y = 20;
            endPt.Y = 20 + mapSize;
            for (int i = 0; i < (chunksPerRegion * 2) + 1; i++)
            {
                int coord = i * cellSize;
                startPt.X = 10 + coord;
                endPt.X = 10 + coord;
                pe.Graphics.DrawLine(backPen, startPt, endPt);
            }
            // The two red lines through the grid's centre mark where the four regions meet.
            Pen grayPen = new Pen(Color.Red);
            startPt.X = 10;
            endPt.X = 10 + mapSize;
            startPt.Y = 20 + mapSize / 2;
            endPt.Y = 20 + mapSize / 2;
            pe.Graphics.DrawLine(grayPen, startPt, endPt);

            startPt.Y = 20;
            endPt.Y = 20 + mapSize;
            startPt.X = 10 + mapSize / 2;
            endPt.X = 10 + mapSize / 2;
            pe.Graphics.DrawLine(grayPen, startPt, endPt);
        }

        private void BuildChunkEntries(DimensionWorkingData dd)
        {
            // Builds a square of empty rows first, because LoadRegion writes cells by index into
            // this field.
            chunkEntries = new List<RegionDisplayChunk[]>();

            for (int j = 0; j < (chunksPerRegion * 2); j++)
            {
                RegionDisplayChunk[] rdc_array = new RegionDisplayChunk[chunksPerRegion * 2];
                chunkEntries.Add(rdc_array);
            }
            string path = FileUtils.CheckFolderSep(dd.Path) + FileUtils.CheckFolderSep(Working.GetWorkFolder()) + dd.Dimension;

            // The four calls cover regions (-1,-1), (0,-1), (-1,0) and (0,0). They place them at
            // cell offsets (0,0), (n,0), (0,n) and (n,n), where n is chunksPerRegion, so together
            // they fill every cell of the square.
            LoadRegion(dd.Dimension, StringLookup.StringTable.BtrlP05CKM(9768), -1, -1, 0, 0, FileUtils.CheckFolderSep(path) + StringLookup.StringTable.BtrlP05CKM(9786));
            LoadRegion(dd.Dimension, StringLookup.StringTable.BtrlP05CKM(9812), 0, -1, chunksPerRegion, 0, FileUtils.CheckFolderSep(path) + StringLookup.StringTable.BtrlP05CKM(9828));
            LoadRegion(dd.Dimension, StringLookup.StringTable.BtrlP05CKM(9852), -1, 0, 0, chunksPerRegion, FileUtils.CheckFolderSep(path) + StringLookup.StringTable.BtrlP05CKM(9868));
            LoadRegion(dd.Dimension, StringLookup.StringTable.BtrlP05CKM(9892), 0, 0, chunksPerRegion, chunksPerRegion, FileUtils.CheckFolderSep(path) + StringLookup.StringTable.BtrlP05CKM(9906));
        }

        private List<RegionDisplayChunk[]> LoadRegion(string dim, string file, int rx, int rz, int x, int y, string chunkIndex)
        {
            // A null index is replaced by an empty one, so every cell still gets an entry marked
            // by HasChunk.
            List<ChunkIndexEntry> cie = RegionFile.LoadChunkIndex(chunkIndex);

            if (cie == null)
            {
                cie = RegionFile.CreateEmptyChunkIndex();
            }

            // For a negative region the shown chunks are the last ones in its index, nearest the
            // origin. With 27 per region remx is 5, so display column 0 reads index column 5 and
            // column 26 reads 31; with 32 per region the shift is 0.
            int remx = 32 - chunksPerRegion;

            if (rx >= 0)
            {
                // Loop direction does not change the result, since each source/destination pair is
                // visited exactly once.
                for (int j = 0; j < chunksPerRegion; j++)
                {
                    if (rz >= 0)
                    {
                        for (int k = 0; k < chunksPerRegion; k++)
                        {
                            AddChunkEntry(dim, file, rx, rz, chunkEntries, cie, j, k, j + x, k + y);
                        }
                    }
                    else
                    {
                        for (int k = chunksPerRegion - 1; k >= 0; k--)
                        {
                            AddChunkEntry(dim, file, rx, rz, chunkEntries, cie, j, k + remx, j + x, k + y);
                        }
                    }
                }
            }
            else
            {
                for (int j = chunksPerRegion - 1; j >= 0; j--)
                {
                    if (rz >= 0)
                    {
                        for (int k = 0; k < chunksPerRegion; k++)
                        {
                            AddChunkEntry(dim, file, rx, rz, chunkEntries, cie, j + remx, k, j + x, k + y);
                        }
                    }
                    else
                    {
                        for (int k = chunksPerRegion - 1; k >= 0; k--)
                        {
                            AddChunkEntry(dim, file, rx, rz, chunkEntries, cie, j + remx, k + remx, j + x, k + y);
                        }
                    }
                }
            }

            // Returns the same list held in chunkEntries, not a copy.
            return chunkEntries;
        }

        private void AddChunkEntry(String dim, String file, int rx, int rz, List<RegionDisplayChunk[]> mapchunks, List<ChunkIndexEntry> cie, int j, int k, int i, int o)
        {
            // j and k address the region's chunk index; i and o address the display grid as
            // mapchunks[i][o].
            ChunkIndexEntry CIE = RegionFile.GetChunkEntry(cie, j, k);
            bool vc = RegionFile.HasChunk(cie, j, k);
            RegionDisplayChunk chunk = new RegionDisplayChunk
            {
                Dimension = dim,
                Region = file,
                ChunkIndex = CIE.ChunkIndex,
                IsPresent = vc,
                RegionX = rx,
                RegionZ = rz
            };
            mapchunks[i][o] = chunk;
        }

        private void MapDimension_Resize(object sender, EventArgs e)
        {
            RecalculateLayout();
        }

        private void RecalculateLayout()
        {
            // The margins leave room for the grid origin at (10, 20) plus a few pixels. At the
            // default 495x420 size with 27 per region: 481/54 = 8 and 396/54 = 7, so cellSize is 7
            // and mapSize is 378.
            int horzDivider = (Width - 14) / (chunksPerRegion * 2);
            int vertDivider = (Height - 24) / (chunksPerRegion * 2);

            cellSize = horzDivider < vertDivider ? horzDivider : vertDivider;
            mapSize = chunksPerRegion * 2 * cellSize;
            // The position label sits to the right of the dimension label, whose width depends on
            // its text.
            lbl_pos.Left = 10 + lbl_dimname.Left + lbl_dimname.Width;
            lbl_pos.Top = 5;

            needsRefresh = true;
            Invalidate();
        }

        private void MapDimension_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover outlines are skipped until a fresh snapshot exists, since erasing them uses
            // backBuffer.
            if (!needsRefresh)
            {
                UpdateHover(e);
            }
        }

        private void MapDimension_MouseLeave(object sender, EventArgs e)
        {
            lbl_pos.Visible = false;
            Graphics g = CreateGraphics();
            RestoreChunkArea(hoverX, hoverY, g);
        }

        private void UpdateHover(MouseEventArgs e)
        {
            if (chunkEntries == null)
            {
                lbl_pos.Visible = false;
                return;
            }
            Graphics g = CreateGraphics();

            // The previous hover cell is restored unless it is the selected cell; the selection
            // outline is then drawn again in case the restore touched it.
            if (selectedX != hoverX || selectedY != hoverY)
            {
                RestoreChunkArea(hoverX, hoverY, g);
            }
            if (hasSelection)
            {
                DrawChunkMarker(selectedX, selectedY, markBrush, g);
            }

            int total_blocks = chunksPerRegion * 2;

            int mx = e.X;
            int my = e.Y;

            if (mx > 10 && my > 20 && cellSize > 0)
            {
                mx -= 10;
                my -= 20;
                // mapSize / total_blocks equals cellSize, and the cellSize > 0 check above keeps
                // this from dividing by zero. With cellSize 7, a mouse at (45, 60) becomes (35,
                // 40) and then cell (5, 5).
                mx /= (mapSize / total_blocks);
                my /= (mapSize / total_blocks);

                if (mx < total_blocks && my < total_blocks)
                {
                    hoverX = mx;
                    hoverY = my;

                    DrawChunkMarker(mx, my, markBrush, g);

                    RegionDisplayChunk rdc = chunkEntries[mx][my];
                    // Grid cells are turned into region-local columns and rows before being
                    // converted to the chunk numbers shown in the label.
                    mx = mx < chunksPerRegion ? mx : mx - chunksPerRegion;
                    my = my < chunksPerRegion ? my : my - chunksPerRegion;
                    int nx = ToChunkX(mx, rdc.RegionX);
                    int nz = ToChunkZ(my, rdc.RegionZ);
                    lbl_pos.Visible = true;
                    lbl_pos.Text = rdc.Region + " (" + nx + " chunk, " + nz + " chunk)";
                }
                else
                {
                    lbl_pos.Visible = false;
                }
            }
            else
            {
                lbl_pos.Visible = false;
            }
        }

        private int ToChunkX(int mx, int rx)
        {
            if (rx < 0)
            {
                // A negative region counts back from the origin. With 27 per region, local column
                // 5 gives -(27 - 5) = -22 and column 26 gives -1.
                return ((chunksPerRegion - mx) * -1);
            }
            return mx;
        }

        private int ToChunkZ(int my, int rz)
        {
            if (rz < 0)
            {
                return ((chunksPerRegion - my) * -1);
            }
            return my;
        }

        private void SelectChunkAt(MouseEventArgs e)
        {
            int mx = e.X;
            int my = e.Y;
            int total_blocks = chunksPerRegion * 2;
            // Only the lower bound is checked here; SelectChunk rejects cells past the grid.
            if (mx > 10 && my > 20 && cellSize > 0)
            {
                mx -= 10;
                my -= 20;
                mx /= (mapSize / total_blocks);
                my /= (mapSize / total_blocks);

                SelectChunk(mx, my);
            }
        }

        private void SelectChunk(int mx, int my)
        {
            int lim_blocks = chunksPerRegion * 2;
            // Empty cells (IsPresent false) raise nothing. selectedX and selectedY are not changed
            // here; they change only through SetChunkSelected.
            if (chunkEntries != null && mx < lim_blocks && my < lim_blocks && chunkEntries[mx][my].IsPresent)
            {
                RegionDisplayChunk rdc = chunkEntries[mx][my];

                int ci = rdc.ChunkIndex;
                string dim = rdc.Dimension;
                string region = rdc.Region;

                OnChunkSelected(this, new ChunkSelectedEventArgs(dim, region, ci));
            }
        }

        protected virtual void OnChunkSelected(object sender, ChunkSelectedEventArgs e)
        {
            // The handler is copied to a local before the null check and call.
            EventHandler ev = ChunkSelected;
            if (ev != null)
            {
                ev(this, e);
            }
        }

        protected virtual void OnMapUpdated(object sender, EventArgs e)
        {
            EventHandler ev = MapUpdated;
            if (ev != null)
            {
                ev(this, e);
            }

        }

        private void MapDimension_MouseDown(object sender, MouseEventArgs e)
        {
            switch (e.Button)
            {
                case MouseButtons.Left:
                    SelectChunkAt(e);
                    break;
            }
        }

        private void RestoreChunkArea(int mx, int my, Graphics g)
        {
            // The copied square starts one pixel before the cell and is two pixels larger. It
            // therefore covers the outline DrawChunkMarker draws from (cell + 10, cell + 20)
            // through cellSize pixels on each side.
            Rectangle pSrc = new Rectangle((mx * cellSize) + 9, (my * cellSize) + 19, cellSize + 2, cellSize + 2);
            g.DrawImage(backBuffer, pSrc, pSrc, GraphicsUnit.Pixel);
        }

        private void CaptureBackBuffer()
        {
            // The buffer must be at least the control's size, or DrawToBitmap would leave parts of
            // the snapshot missing.
            if (this.Width > backBuffer.Width || this.Height > backBuffer.Height)
            {
                backBuffer = new Bitmap(this.Width, this.Height);
            }
            try
            {
                this.DrawToBitmap(backBuffer, new Rectangle(0, 0, backBuffer.Width, backBuffer.Height));
                // On failure needsRefresh stays set, so the next paint restarts the timer and the
                // capture is tried again.
                needsRefresh = false;
            }
            catch (Exception)
            {
            }
        }

        private void DrawChunkMarker(int px, int py, SolidBrush sb, Graphics g)
        {
            // After the one-pixel shift on the next line, the rectangle's corner falls on the grid
            // lines around cell (px, py).
            Point startPt = new Point(px * cellSize + 11, py * cellSize + 21);

            Pen grayPen = new Pen(sb);
            g.DrawRectangle(grayPen, startPt.X - 1, startPt.Y - 1, cellSize, cellSize);
        }

        private void InitializeComponent()
        {
            this.lbl_dimname = new System.Windows.Forms.Label();
            this.lbl_pos = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_dimname
            // 
            this.lbl_dimname.AutoSize = true;
            this.lbl_dimname.Location = new System.Drawing.Point(10, 5);
            this.lbl_dimname.Name = "lbl_dimname";
            this.lbl_dimname.Size = new System.Drawing.Size(35, 13);
            this.lbl_dimname.TabIndex = 2;
            this.lbl_dimname.Text = "label1";
            // 
            // lbl_pos
            // 
            this.lbl_pos.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lbl_pos.AutoSize = true;
            this.lbl_pos.Location = new System.Drawing.Point(92, 307);
            this.lbl_pos.MinimumSize = new System.Drawing.Size(2, 0);
            this.lbl_pos.Name = "lbl_pos";
            this.lbl_pos.Size = new System.Drawing.Size(2, 13);
            this.lbl_pos.TabIndex = 3;
            // 
            // MapDimension
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_pos);
            this.Controls.Add(this.lbl_dimname);
            this.Name = "MapDimension";
            this.Size = new System.Drawing.Size(495, 420);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MapDimension_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MapDimension_MouseDown);
            this.MouseLeave += new System.EventHandler(this.MapDimension_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MapDimension_MouseMove);
            this.Resize += new System.EventHandler(this.MapDimension_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.BackgroundWorker m_worker = new System.ComponentModel.BackgroundWorker();
        /// <summary>
        /// Holds only the latest request made while the worker was busy; an earlier pending request
        /// is overwritten.
        /// </summary>
        private DimensionWorkingData pendingMapData;

        private void InitializeWorker()
        {
            m_worker.DoWork
                += new System.ComponentModel.DoWorkEventHandler(
            m_worker_DoWork);
            m_worker.ProgressChanged
                += new System.ComponentModel.ProgressChangedEventHandler(
            m_worker_ProgressChanged);
            m_worker.RunWorkerCompleted
                += new System.ComponentModel.RunWorkerCompletedEventHandler(
            m_worker_RunWorkerCompleted);
            m_worker.WorkerReportsProgress = true;
        }

        private void StartMapWorker(DimensionWorkingData workingData)
        {
            // While an overview is still being built, the newest request waits until it finishes.
            if (m_worker.IsBusy != true)
            {
                // The worker gets only the data path and dimension name from the request.
                String dimName = workingData.Dimension;

                MapBlockParameter par = new MapBlockParameter();
                par.OutFolderPath = workingData.Path;
                par.Dimension = dimName;

                m_worker.RunWorkerAsync(par);
            }
            else
            {
                pendingMapData = workingData;
            }
        }

        private void m_worker_DoWork(object sender, DoWorkEventArgs e)
        {
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;
            MapBlockParameter par = e.Argument as MapBlockParameter;
            // Runs on the worker thread; the built image goes back through e.Result.
            MCCToolChest.MCSBCode.MapBlockWorker mbw = new MCCToolChest.MCSBCode.MapBlockWorker(worker);

            Image map = mbw.MapBlocks(par.Dimension, par.OutFolderPath);
            e.Result = map;
        }

        private void m_worker_ProgressChanged(Object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        private void m_worker_RunWorkerCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // If a newer request is waiting, this result is dropped and the newer build starts, so
            // only the latest dimension's image is shown. An error or an empty result leaves
            // mapImage null.
            mapImage = null;
            if (pendingMapData != null)
            {
                DimensionWorkingData next = pendingMapData;
                pendingMapData = null;
                StartMapWorker(next);
                return;
            }
            if (e.Error == null && e.Result != null)
            {
                if (e.Result is Image)
                {
                    mapImage = (e.Result as Image);
                    // The new image changes the painted control, so the snapshot must be retaken.
                    RefreshMap();
                }
            }
        }

        private void RefreshMap()
        {
            needsRefresh = true;
            Invalidate();
        }

        private void MoveSelectionX(int x)
        {
            // Clamped to 0..54, the last cell when there are 27 per region. For smaller grids
            // SelectChunk rejects values past the end.
            int val = selectedX + x;
            if (val < 0) val = 0;
            else if (val > 54) val = 54;

            SelectChunk(val, selectedY);
        }
        private void MoveSelectionY(int y)
        {
            int val = selectedY + y;
            if (val < 0) val = 0;
            else if (val > 54) val = 54;

            SelectChunk(selectedX, val);
        }

        private void MapDimension_KeyDown(object sender, KeyEventArgs e)
        {
        }

        protected override bool IsInputKey(Keys keyData)
        {
            bool ret = false;
            // Plain arrow keys move the selection here and return true, so the control receives
            // them instead of moving focus. Shift with an arrow key is claimed as input but moves
            // nothing.
            switch (keyData)
            {
                case Keys.Right:
                    MoveSelectionX(1);
                    ret = true;
                    break;
                case Keys.Left:
                    MoveSelectionX(-1);
                    ret = true;
                    break;
                case Keys.Up:
                    MoveSelectionY(-1);
                    ret = true;
                    break;
                case Keys.Down:
                    MoveSelectionY(1);
                    ret = true;
                    break;
                case Keys.Shift | Keys.Left:
                case Keys.Shift | Keys.Up:
                case Keys.Shift | Keys.Right:
                case Keys.Shift | Keys.Down:
                    return true;
                default:
                    break;
            }
            if (ret == true) return true;
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                    break;
            }
        }

        private void MapDimension_MouseWheel(object sender, MouseEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer's component container, if one was created, before the base
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
