using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using MCCToolChest.events;
using MCCToolChest.model;
using Substrate;
using MCCToolChest.Properties;
using RegionFiles;

namespace MCCToolChest.controls
{
    /// <summary>
    /// Display the containing chunks of a region and possibly a few chunks outside that
    /// </summary>
    public partial class RegionDisplay : UserControl
    {
        /// <summary>
        /// how many chunks will be shown
        /// </summary>
        private int numChunks = 27;

        /// <summary>
        /// The width/height of a chunk
        /// </summary>
        private int chunkSize = 25;

        /// <summary>
        /// The width/height of the entire display
        /// </summary>
        private int overallSize = 32 * 25;

        /// <summary>
        /// Brush for a chunk that is present
        /// </summary>
        private SolidBrush mouseChunkHover;

        /// <summary>
        /// Brush for the chunk the mouse is currently hovering over
        /// </summary>
        private SolidBrush filledChunk;

        /// <summary>
        /// Not filled in chunk
        /// </summary>
        private SolidBrush notFilledChunk;

        /// <summary>
        /// X position of mouse chunk
        /// </summary>
        private int mouseHoverXChunk = 0;

        /// <summary>
        /// Y Position of mouse chunk
        /// </summary>
        private int mouseHoverYChunk = 0;

        /// <summary>
        /// fires when a new chunk is selected
        /// </summary>
        public event EventHandler ChunkSelected;

        /// <summary>
        /// The currently selected Index entry 
        /// </summary>
        private RegionWorkingData regionEntry;

        /// <summary>
        /// the chunks to display
        /// </summary>
        private List<RegionDisplayChunk[]> chunkEntries;

        /// <summary>
        /// Construct and init the display
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public RegionDisplay()
        {
            numChunks = 27;
            chunkSize = 25;
            overallSize = 800;
            // Light gray marks present chunks, red marks the hovered chunk, and white marks absent
            // ones. That is how GetChunkBrush and HoverChunk use these brushes.
            mouseChunkHover = new SolidBrush(Color.LightGray);
            filledChunk = new SolidBrush(Color.Red);
            notFilledChunk = new SolidBrush(Color.White);
            InitializeComponent();
        }

        /// <summary>
        /// The region to display
        /// </summary>
        public RegionWorkingData RegionEntry
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return regionEntry;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                regionEntry = value;
                // Cleared first so that a null region leaves nothing to paint, and the hover and
                // click handlers return early.
                chunkEntries = null;
                titleLbl.Text = "";
                // The hover cell goes back to 0,0 because an old cell from a 27-wide grid could
                // lie outside a 9-wide one.
                mouseHoverXChunk = 0;
                mouseHoverYChunk = 0;

                if (value != null)
                {
                    // The title is the dimension name, then "r", then the file name without its
                    // last four characters.
                    string dimension = Constants.dimensionNames[value.IndexEntry.ParentName];
                    string name = regionEntry.IndexEntry.FileName.Substring(0, regionEntry.IndexEntry.FileName.Length - 4);
                    titleLbl.Text = dimension + " r" + name;

                    // The overworld has a few additional chunks outside the +y area that may have 
                    // chunks in it.
                    if (value.IndexEntry.ParentName == "region")
                        numChunks = 27;
                    else
                        numChunks = 9;

                    // numChunks must be set before these two calls, since both size the grid and
                    // the array by it.
                    BuildChunkEntries(regionEntry);
                    UpdateChunkSize();
                }
            }
        }

        /// <summary>
        /// The chunks to display
        /// </summary>
        public List<RegionDisplayChunk[]> ChunkEntries
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return chunkEntries;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                chunkEntries = value;
            }
        }

        /// <summary>
        /// Paint the control
        /// </summary>
        /// <param name="pe"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnPaint(PaintEventArgs pe)
        {
            // The grid goes first, because it fills the area white. The chunk fills are then drawn
            // on top of it.
            base.OnPaint(pe);
            PaintGrid(pe);
            PaintChunks(pe);
        }

        /// <summary>
        /// Paint the area grid
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintGrid(PaintEventArgs e)
        {
            Brush white = new SolidBrush(Color.White);
            // The grid's origin is (10,20), which leaves room above it for the title and position
            // labels at top 5.
            e.Graphics.FillRectangle(white, 10, 20, overallSize, overallSize);

            // Gridlines
            Pen pen = new Pen(Color.LightGray);
            Point p1 = new Point(10, 20);
            Point p2 = new Point(10 + overallSize, 20);

            // numChunks + 1 lines bound numChunks cells. For example, 27 cells need 28 lines.
            for (int i = 0; i < numChunks + 1; i++)
            {
                int dy = i * chunkSize;
                p1.Y = 20 + dy;
                p2.Y = 20 + dy;
                e.Graphics.DrawLine(pen, p1, p2);
            }

            p1.Y = 20;
            p2.Y = 20 + overallSize;
            for (int i = 0; i < numChunks + 1; i++)
            {
                int dx = i * chunkSize;
                p1.X = 10 + dx;
                p2.X = 10 + dx;
                e.Graphics.DrawLine(pen, p1, p2);
            }
        }

        /// <summary>
        /// Paint fills to indicate what chunks are present
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintChunks(PaintEventArgs e)
        {
            if (ChunkEntries == null)
                return;

            for (int r = 0; r < numChunks; r++)
            {
                for (int c = 0; c < numChunks; c++)
                {
                    // r indexes X (columns) and c indexes Y. The +11/+21 offset and the size
                    // chunkSize - 2 keep the fill one pixel inside the gridlines.
                    Point ap = new Point(r * chunkSize + 11, c * chunkSize + 21);

                    if (ChunkEntries[r][c].IsPresent)
                    {
                        // This is the same colour GetChunkBrush returns for present chunks, so
                        // restoring a cell after hover matches the full paint.
                        Brush occupiedBrush = new SolidBrush(Color.LightGray);
                        e.Graphics.FillRectangle(occupiedBrush, ap.X, ap.Y, chunkSize - 2, chunkSize - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Create the array of chunks
        /// </summary>
        /// <param name="entry"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<RegionDisplayChunk[]> BuildChunkEntries(RegionWorkingData entry)
        {
            chunkEntries = new List<RegionDisplayChunk[]>();

            // When there is no chunk index, an empty one is used, so every cell shows as absent.
            List<ChunkIndexEntry> cList = RegionFile.LoadChunkIndex(entry.Path);
            if (cList == null)
                cList = RegionFile.CreateEmptyChunkIndex();

            // A region is 32 chunks per side. In negative region coordinates the display shows the
            // last numChunks chunks, so cell 0 maps to chunk addAmount. For example, 9 shown
            // chunks give an offset of 23, so cells 0..8 map to chunks 23..31.
            int addAmount = 32 - numChunks;

            // All columns are allocated first, because CreateChunk writes into them by index.
            for (int x = 0; x < numChunks; x++)
            {
                RegionDisplayChunk[] rc = new RegionDisplayChunk[numChunks];
                chunkEntries.Add(rc);
            }

            // Each display cell is written exactly once, so the loop direction does not change the
            // result. Only the sign of the region coordinate chooses whether the offset applies.
            if (entry.IndexEntry.RegionX >= 0)
            {
                for (int x = 0; x < numChunks; x++)
                {
                    // we are in the positive Z space
                    if (entry.IndexEntry.RegionZ >= 0)
                    {
                        for (int y = 0; y < numChunks; y++)
                        {
                            CreateChunk(entry.IndexEntry, cList, x, y, x, y);
                        }
                    }
                    // we are in the negative Z space
                    else
                    {
                        for (int y = (numChunks - 1); y >= 0; y--)
                        {
                            CreateChunk(entry.IndexEntry, cList, x, y + addAmount, x, y);
                        }
                    }
                }
            }
            else
            {
                for (int x = (numChunks - 1); x >= 0; x--)
                {
                    // we are in the positive Z space
                    if (entry.IndexEntry.RegionZ >= 0)
                    {
                        for (int y = 0; y < numChunks; y++)
                        {
                            CreateChunk(entry.IndexEntry, cList, x + addAmount, y, x, y);
                        }
                    }
                    // we are in the negative Z space
                    else
                    {
                        for (int y = (numChunks - 1); y >= 0; y--)
                        {
                            CreateChunk(entry.IndexEntry, cList, x + addAmount, y + addAmount, x, y);
                        }
                    }

                }
            }

            return chunkEntries;
        }

        /// <summary>
        /// Create a chunk
        /// </summary>
        /// <param name="indexEntry"></param>
        /// <param name="cList"></param>
        /// <param name="cX"></param>
        /// <param name="cZ"></param>
        /// <param name="dX"></param>
        /// <param name="dZ"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateChunk(IndexEntry indexEntry, List<ChunkIndexEntry> cList, int cX, int cZ, int dX, int dZ)
        {
            ChunkIndexEntry cie = RegionFile.GetChunkEntry(cList, cX, cZ);
            bool hasData = RegionFile.HasChunk(cList, cX, cZ);

            // ChunkIndex is recorded even for absent chunks. ClickChunk only reads it for present
            // ones.
            RegionDisplayChunk rds = new RegionDisplayChunk() { IsPresent = hasData, ChunkIndex = cie.ChunkIndex };

            // dX is the first index (column) and dZ the second, matching PaintChunks and the hover
            // code.
            chunkEntries[dX][dZ] = rds;
        }

        /// <summary>
        /// handle the control being resized
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegionDisplay_Resize(Object sender, EventArgs e)
        {
            UpdateChunkSize();
        }

        /// <summary>
        /// Recalculate the chunk size from the control size
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateChunkSize()
        {
            // 12 and 20 pixels are reserved for the margins. Taking the smaller quotient keeps the
            // cells square. For example, with the default 150x165 and 27 chunks, w = 138/27 = 5
            // and h = 145/27 = 5, so overallSize is 135.
            int w = (this.Width - 12) / numChunks;
            int h = (this.Height - 20) / numChunks;

            chunkSize = (w < h) ? w : h;
            overallSize = numChunks * chunkSize;

            // The position label sits 10 pixels to the right of the title.
            posLbl.Left = 10 + titleLbl.Left + titleLbl.Width;
            posLbl.Top = 5;

            // The grid is repainted with the new cell size.
            this.Invalidate();
        }

        /// <summary>
        /// handle the mouse moving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegionDisplay_MouseMove(Object sender, MouseEventArgs e)
        {
            HoverChunk(e);
        }

        /// <summary>
        /// handle the mouse leaving the control
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegionDisplay_MouseLeave(Object sender, EventArgs e)
        {
            posLbl.Visible = false;
            if (chunkEntries == null)
                return;
            Graphics g = this.CreateGraphics();
            // The last hovered cell gets its normal fill back so that no red highlight stays
            // behind.
            PaintChunk(mouseHoverXChunk, mouseHoverYChunk, GetChunkBrush(mouseHoverXChunk, mouseHoverYChunk), g);
        }

        /// <summary>
        /// Hover over a specific chunk
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void HoverChunk(MouseEventArgs e)
        {
            if (chunkEntries == null)
            {
                posLbl.Visible = false;
                return;
            }

            // This draws directly instead of invalidating, so only the old and new hover cells
            // change. The previous hover cell is restored before the new one is highlighted.
            Graphics g = this.CreateGraphics();
            PaintChunk(mouseHoverXChunk, mouseHoverYChunk, GetChunkBrush(mouseHoverXChunk, mouseHoverYChunk), g);

            int mouseX = e.X;
            int mouseY = e.Y;

            // Points at or left of x=10, or at or above y=20, lie on or outside the grid edge.
            // Beyond this check both values stay non-negative.
            if (mouseX > 10 && mouseY > 20)
            {
                mouseX -= 10;
                mouseY -= 20;
                // overallSize / numChunks equals chunkSize once UpdateChunkSize has run. Dividing
                // by it turns pixels into cell indices.
                mouseX /= (overallSize / numChunks);
                mouseY /= (overallSize / numChunks);

                // Points past the last cell can still be inside the control, so the bounds are
                // checked before the cell is used.
                if (mouseX < numChunks && mouseY < numChunks)
                {
                    mouseHoverXChunk = mouseX;
                    mouseHoverYChunk = mouseY;

                    // draw the outline
                    PaintChunk(mouseX, mouseY, filledChunk, g);

                    // The displayed coordinates are relative to the region's own chunk grid, not
                    // the indices of the cells.
                    int convertedX = ConvertX(mouseX, regionEntry.IndexEntry.RegionX);
                    int convertedZ = ConvertZ(mouseY, regionEntry.IndexEntry.RegionZ);

                    posLbl.Visible = true;
                    posLbl.Text = "[" + convertedX + ", " + convertedZ + "]";
                    return;
                }
                posLbl.Visible = false;
                return;
            }
            posLbl.Visible = false;
        }

        /// <summary>
        /// Convert the x position to a negative if needed
        /// </summary>
        /// <param name="x"></param>
        /// <param name="regionX"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ConvertX(int x, int regionX)
        {
            // In a negative region, the cells count back from zero. With 9 chunks, cell 0 shows -9
            // and cell 8 shows -1.
            if (regionX < 0)
                return (numChunks - x) * -1;
            else
                return x;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ConvertZ(int z, int regionZ)
        {
            if (regionZ < 0)
                return (numChunks - z) * -1;
            else
                return z;
        }

        /// <summary>
        /// Handle clicking a chunk
        /// </summary>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ClickChunk(MouseEventArgs e)
        {
            int mouseX = e.X;
            int mouseY = e.Y;

            if (mouseX > 10 && mouseY > 20)
            {
                mouseX -= 10;
                mouseY -= 20;
                mouseX /= (overallSize / numChunks);
                mouseY /= (overallSize / numChunks);

                // The null check comes first, so the array is never indexed before there is data.
                // Only cells that have a chunk raise the event.
                if (chunkEntries != null && mouseX < numChunks && mouseY < numChunks && chunkEntries[mouseX][mouseY].IsPresent)
                {
                    int a = chunkEntries[mouseX][mouseY].ChunkIndex;
                    String dim = regionEntry.IndexEntry.ParentName;
                    // The file name is trimmed the same way as in the title.
                    String fname = regionEntry.IndexEntry.FileName.Substring(0, regionEntry.IndexEntry.FileName.Length - 4);

                    OnChunkSelected(this, new events.ChunkSelectedEventArgs(dim, fname, a));
                }
            }
        }

        /// <summary>
        /// Get a chunk color based on whether the chunk is present
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private SolidBrush GetChunkBrush(int x, int y)
        {
            // Callers check chunkEntries for null before calling, since this indexes the array
            // directly.
            if (!(ChunkEntries[x][y].IsPresent))
            {
                return notFilledChunk;
            }

            return mouseChunkHover;
        }

        /// <summary>
        /// Paint the chunk
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="brush"></param>
        /// <param name="graphics"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PaintChunk(int x, int y, SolidBrush brush, Graphics graphics)
        {
            // These are the same offsets and size as in PaintChunks, so the hover fill covers
            // exactly the interior of a cell.
            Point ap = new Point(x * chunkSize + 11, y * chunkSize + 21);
            graphics.FillRectangle(brush, ap.X, ap.Y, chunkSize - 2, chunkSize - 2);
        }

        /// <summary>
        /// fire ChunkSelected event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected virtual void OnChunkSelected(object sender, ChunkSelectedEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave it null.
            EventHandler handler = ChunkSelected;
            if (null != handler)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// handle anything being clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegionDisplay_MouseDown(object sender, MouseEventArgs e)
        {
            // Only the left button selects a chunk.
            if (e.Button == MouseButtons.Left)
            {
                ClickChunk(e);
            }
        }
    }
}
