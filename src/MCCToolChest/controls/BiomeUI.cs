/*
 * Shows one chunk's 256 biome bytes as a 16×16 grid of two-digit hex values in a 432-pixel square
 * at (10,10), and lets the mouse edit them in place. A press inside the grid loads the left- or
 * right-button paint biome into transferBiome. It then does one of four things: copies the clicked
 * cell's value out through BiomeCopied, fills the whole array, replaces every cell that matches
 * the clicked value, or paints that cell. Moving the mouse afterwards keeps painting until MouseUp
 * resets transferBiome to -1. Hovering shows the cell's biome name and its world block
 * coordinates, which are derived from ChunkX and ChunkZ.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using MCCToolChest.events;
using MCCToolChest.model;

//Displays a Biomes table for a single chunk which can be manipulated.

namespace MCCToolChest.controls
{
    public partial class BiomeUI : UserControl
    {
        public event EventHandler BiomeCopied; //Event for letting the parent know that a biome has been copied to the chunk simply by clicking it, nothing else needs to happen.

        int chunkX;
        int chunkZ;
        /// <summary>
        /// chunkPosX and chunkPosZ cache the world block offset computed by the ChunkX and ChunkZ
        /// setters; GetCoordinate reads them.
        /// </summary>
        int chunkPosX;
        int chunkPosZ;
        /// <summary>
        /// Held by reference, so painting writes straight into the array the caller assigned. A
        /// cell's index is its column (X) times 16 plus its row (Y).
        /// </summary>
        byte[] biomes;
        int rightBiome;
        int leftBiome;
        /// <summary>
        /// The biome value being painted; -1 means no press is active, which stops On_MouseMove
        /// from painting.
        /// </summary>
        int transferBiome;
        /// <summary>
        /// When set, the next valid click reads a cell instead of writing it, then clears this
        /// flag.
        /// </summary>
        bool copyBiomeActive;

        /// <summary>
        /// Gets or sets the X coordinate of the chunk.
        /// </summary>
        public int ChunkX
        {
            get { return chunkX; }
            set { 
                chunkX = value; 
                // For negative chunks the offset is the upper end of the block range: chunkX -1
                // gives 0 and -2 gives -16. RelativeAxis then counts down from it.
                chunkPosX = (chunkX >= 0) ? chunkX * 16 : (chunkX + 1) * 16;
            }
        }

        /// <summary>
        /// Gets or sets the Z coordinate of the chunk.
        /// </summary>
        public int ChunkZ
        {
            get { return chunkZ; }
            set { 
                chunkZ = value;
                chunkPosZ = (chunkZ >= 0) ? chunkZ * 16 : (chunkZ + 1) * 16;
            }
        }

        /// <summary>
        /// Gets or sets the biomes list.
        /// </summary>
        public byte[] Biomes
        {
            get { return biomes; }
            // Repaints so the new array's values appear at once.
            set { biomes = value; Invalidate(); }
        }

        /// <summary>
        /// Gets or sets the biome painted with the right mouse button.
        /// </summary>
        internal int RightBiome
        {
            get { return rightBiome; }
            set { rightBiome = value; }
        }

        /// <summary>
        /// Gets or sets the biome painted with the left mouse button.
        /// </summary>
        internal int LeftBiome
        {
            get { return leftBiome; }
            set { leftBiome = value; }
        }

        public bool CopyBiomeActive {
            get { return copyBiomeActive; }
            set { copyBiomeActive = value; }
        }


        #region Constructors

        /// <summary>
        /// Default constructor for the Biomes UI control.
        /// </summary>
        public BiomeUI()
        {
            InitializeComponent();

            // Starts with no paint active, so moving the mouse before any press only updates the
            // labels.
            transferBiome = -1;
            SetLabels();
        }

        private void SetLabels() {
            posLabel.Left = 10;
            posLabel.Top = 442;
            // Right-aligns the coordinate label to the grid's right edge at 442. DrawBiomeInfo
            // repeats this after each text change because AutoSize alters the label's width.
            biomeLabel.Left = 442 - biomeLabel.Width;
            biomeLabel.Top = 442;
        }

        #endregion

        #region Event Handlers

        #region Paint Events

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The mesh fills the white background first, so the biome text must be drawn after it.
            DrawMesh(pe);
            DrawBiomes(pe);
        }

        private void DrawMesh(PaintEventArgs e) {
            //Background
            Brush b = new SolidBrush(Color.White);

            e.Graphics.FillRectangle(b, 10, 10, 432, 432);

            //Grid
            Pen p = new Pen(Color.LightGray);

            Point start = new Point(10, 10);
            Point end = new Point(442, 10);
            // 17 lines spaced 27 px apart bound 16 cells spanning 10 to 442 (16 × 27 = 432).
            for (int i = 0; i < 17; ++i)
            {
                int diff = i * 27;
                start.Y = 10 + diff;
                end.Y = 10 + diff;

                e.Graphics.DrawLine(p, start, end);
            }

            start.Y = 10;
            end.Y = 442;

            for (int i = 0; i < 17; ++i)
            {
                int diff = i * 27;
                start.X = 10 + diff;
                end.X = 10 + diff;

                e.Graphics.DrawLine(p, start, end);
            }
        }

        private void DrawBiomes(PaintEventArgs e) {
            if (biomes == null)
                return;

            Font f = new Font(MagicStrings.ARIAL_FONT, 10f);
            SolidBrush brush = new SolidBrush(Color.Black);
            StringFormat format = new StringFormat();

            // i walks columns (X) and j walks rows (Y), matching GetTableIndex's column-major
            // layout; the array needs at least 256 entries.
            for (int i = 0; i < 16; ++i) {
                for (int j = 0; j < 16; ++j) {
                    // Places the text 3 px right of and 6 px below the cell's corner, the same
                    // spot DrawBiome uses.
                    Point p = new Point(i * 27 + 13, j * 27 + 16);

                    int index = (i * 16) + j;
                    string text = biomes[index].ToString("x2");

                    e.Graphics.DrawString(text, f, brush, p, format);
                }
            }

            f.Dispose();
            brush.Dispose();
        }

        #endregion

        #region Mouse Specific Events

        #region Mouse Off Events

        private void BiomeTable_MouseLeave(object sender, EventArgs e) {
            posLabel.Visible = false;
            biomeLabel.Visible = false;
        }

        private void MouseUpHandler(object sender, MouseEventArgs e) {
            transferBiome = -1;
        }

        #endregion

        #region Mouse Movement Events

        private void MouseDowndHandler(object sender, MouseEventArgs e) {
            if (!IsCoordinateValid(e))
                return;

            // Any button other than the left one, such as the middle button, uses rightBiome.
            if (e.Button == MouseButtons.Left)
                transferBiome = leftBiome;
            else
                transferBiome = rightBiome;

            // Copy mode takes precedence, then an exact Ctrl or Alt modifier; combined modifiers
            // such as Ctrl+Shift fall through to plain painting.
            if (copyBiomeActive)
            {
                CopyBiome(e);
                return;
            }

            if (Control.ModifierKeys == Keys.Control)
            {
                ReplaceBiome();
                return;
            }

            if (Control.ModifierKeys == Keys.Alt)
            {
                ReplaceAllBiomes(e);
                return;
            }

            DrawBiome(e);
            DrawBiomeInfo(e);
        }

        private void CopyBiome(MouseEventArgs e)
        {
            if (biomes == null || e.X < 10 || e.X > 442 || e.Y < 10 || e.Y > 442)
                return;

            int index = GetTableIndex(e.X, e.Y);

            // The grid's right edge (X = 442) gives column 16 and an index of 256 or more; in that
            // case transferBiome keeps the button's paint biome, and that value is what the event
            // reports.
            if (index < 256)
            {
                transferBiome = biomes[index];
            }

            // Copy mode is cleared before the event is raised, so a handler sees it already off.
            copyBiomeActive = false;

            OnBiomeCopied(this, new BiomeCopiedEventArgs(transferBiome, e.Button));
        }

        private void ReplaceAllBiomes(MouseEventArgs e)
        {
            if (biomes == null || e.X < 10 || e.X > 442 || e.Y < 10 || e.Y > 442)
                return;

            int index = GetTableIndex(e.X, e.Y);

            if (index < 256)
            {
                // For example, clicking a cell that holds 04 while transferBiome is 07 turns every
                // 04 into 07 and leaves other values alone.
                byte biomeToReplace = biomes[index];

                for (int i = 0; i < biomes.Length; ++i)
                {
                    if (biomes[i] == biomeToReplace)
                        biomes[i] = (byte)transferBiome;
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// Ignores the click position and overwrites all cells with transferBiome.
        /// </summary>
        private void ReplaceBiome()
        {
            if (biomes != null) {
                //Change all biomes to currently selected biome
                for (int i = 0; i < biomes.Length; ++i) {
                    biomes[i] = (byte)transferBiome;
                }
                this.Invalidate();
            }
        }

        private void On_MouseMove(object sender, MouseEventArgs e)
        {
            // Without a held button, transferBiome is -1, so DrawBiome does nothing and only the
            // labels update.
            DrawBiome(e);
            DrawBiomeInfo(e);
        }

        private void DrawBiomeInfo(MouseEventArgs e)
        {
            if (!IsCoordinateValid(e))
            {
                this.posLabel.Visible = false;
                this.biomeLabel.Visible = false;

                return;
            }

            int index = GetTableIndex(e.X, e.Y);

            // At column 16 the labels keep their previous text and visibility.
            if (index >= 256 || biomes == null)
                return;

            this.posLabel.Visible = true;
            this.biomeLabel.Visible = true;

            // Values missing from Constants.biomeList are shown as Unknown rather than throwing on
            // lookup.
            if (Constants.biomeList.ContainsKey(biomes[index]))
            {
                posLabel.Text = String.Format("({0:x2}) {1}", biomes[index], Constants.biomeList[biomes[index]].Name);
            }
            else
            {
                posLabel.Text = String.Format("({0:x2}) - Unknown", biomes[index]);
            }


            this.biomeLabel.Text = GetCoordinate(e.X, e.Y);
            this.biomeLabel.Left = 442 - biomeLabel.Width;
        }

        private void DrawBiome(MouseEventArgs e)
        {
            if (!IsCoordinateValid(e))
                return;

            if (transferBiome >= 0)
            {
                // Snaps to the cell's corner plus 1 px so the 25 px white square fits inside the
                // grid lines; for example, X 64 gives (54 / 27) × 27 + 11 = 65.
                int x = ((e.X - 10) / 27) * 27 + 11;
                int y = ((e.Y - 10) / 27) * 27 + 11;

                Point p = new Point(x, y);

                if (biomes != null)
                {
                    int index = GetTableIndex(e.X, e.Y);
                    if (index < 256)
                    {
                        // Draws directly on the control instead of invalidating, so a drag redraws
                        // one cell at a time; the array write below keeps the next full OnPaint
                        // consistent.
                        Graphics g = this.CreateGraphics();
                        Brush b = new SolidBrush(Color.White);

                        g.FillRectangle(b, p.X, p.Y, 25, 25);
                        p.X += 2;
                        p.Y += 5;

                        Font f = new Font(MagicStrings.ARIAL_FONT, 10f);
                        SolidBrush brush = new SolidBrush(Color.Black);
                        StringFormat format = new StringFormat();
                        string text = transferBiome.ToString("x2");

                        g.DrawString(text, f, brush, p, format);

                        format.Dispose();
                        brush.Dispose();
                        f.Dispose();
                        b.Dispose();
                        g.Dispose();

                        biomes[index] = (byte)transferBiome;
                    }
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Helper Functions

        /// <summary>
        /// For example, (64, 100) gives x 54 / 27 = 2 and y 90 / 27 = 3, so the index is 2 × 16 + 3
        /// = 35. X = 442 gives column 16, which is why callers check index &lt; 256.
        /// </summary>
        private int GetTableIndex(int x, int y) {
            x -= 10;
            y -= 10;

            return ((x / 27) * 16) + (y / 27);
        }

        private bool IsCoordinateValid(MouseEventArgs m) {
            // X may reach 442 (column 16) while Y stops at 441, which keeps the row within 0–15.
            return (m.X >= 10 && m.X <= 442 && m.Y >= 10 && m.Y <= 441);
        }

        private string GetCoordinate(int x, int y) {
            x -= 10;
            y -= 10;

            x /= 27;
            y /= 27;

            int outputX = RelativeAxis(x, chunkPosX, chunkX);
            int outputY = RelativeAxis(y, chunkPosZ, chunkZ);

            return outputX + ", " + outputY;
        }

        /// <summary>
        /// Non-negative chunks add the cell position; negative chunks add pos − 16. So chunkX -1
        /// (offset 0) maps cell 0 to -16 and cell 15 to -1, and chunkX -2 (offset -16) maps them to
        /// -32 and -17.
        /// </summary>
        private int RelativeAxis(int pos, int offset, int chunk) {
            return offset + (((chunk >= 0) ? pos : (16 - pos) * -1));
        }

        #endregion


        /// <summary>
        /// Raises the event only when a handler is subscribed.
        /// </summary>
        protected virtual void OnBiomeCopied(object sender, BiomeCopiedEventArgs e) {
            if (BiomeCopied != null)
                BiomeCopied(this, e);
        }

    }
}
