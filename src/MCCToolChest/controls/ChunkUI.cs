using System;
using System.Drawing;
using System.Windows.Forms;
using Substrate.Nbt;
using RegionFiles;
using MCCToolChest.model;
using MCCToolChest.SBWorld.Constants;

//Displays one layer of a chunk as a 16 x 16 grid which can be painted block by block.

namespace MCCToolChest.controls
{
    public class ChunkUI : UserControl
    {
        public event EventHandler BlockChanged; //A block or tile entity of the layer has changed.
        public event EventHandler BlockCopied;  //A block has been picked from the layer into the left or right block.

        private const int CellSize = 34;
        private const int GridOffset = 10;

        ChunkLayer level;
        Block blockLeft;
        Block blockRight;
        Block searchBlock;
        bool searchActive;
        Label posLabel;

        public ChunkUI()
        {
            blockLeft = new Block();
            blockRight = new Block();
            DoubleBuffered = true;

            posLabel = new Label();
            posLabel.AutoSize = true;
            posLabel.Location = new Point(GridOffset, GridOffset + 16 * CellSize + 6);
            Controls.Add(posLabel);
        }

        /// <summary>
        /// Gets or sets the X coordinate of the chunk.
        /// </summary>
        public int ChunkX { get; set; }

        /// <summary>
        /// Gets or sets the Z coordinate of the chunk.
        /// </summary>
        public int ChunkZ { get; set; }

        /// <summary>
        /// While set, the next click picks the block under the mouse instead of painting.
        /// </summary>
        public bool CopyBlockActive { get; set; }

        /// <summary>
        /// Gets or sets the layer shown and edited.
        /// </summary>
        public ChunkLayer Level
        {
            get { return level; }
            set { level = value; Invalidate(); }
        }

        /// <summary>
        /// While set, the blocks equal to SearchBlock are framed.
        /// </summary>
        public bool SearchActive
        {
            get { return searchActive; }
            set { searchActive = value; Invalidate(); }
        }

        public Block SearchBlock
        {
            get { return searchBlock; }
            set { searchBlock = value; Invalidate(); }
        }

        /// <summary>
        /// The block painted with the left mouse button; a pick with the left button copies into it.
        /// </summary>
        public void DefaultBlockLeft(Block block)
        {
            blockLeft = block;
        }

        /// <summary>
        /// The block painted with the right mouse button; a pick with the right button copies into it.
        /// </summary>
        public void DefaultBlockRight(Block block)
        {
            blockRight = block;
        }

        public void Rotate(RotateType rotateType)
        {
            if (rotateType == RotateType.Right)
                MoveBlocks((x, z) => new Point(15 - z, x));
            else
                MoveBlocks((x, z) => new Point(z, 15 - x));
        }

        public void Flip(FlipType flipType)
        {
            if (flipType == FlipType.Horizontal)
                MoveBlocks((x, z) => new Point(15 - x, z));
            else
                MoveBlocks((x, z) => new Point(x, 15 - z));
        }

        // Moves every block, and the tile entities with them, from (x, z) to the point given.
        private void MoveBlocks(Func<int, int, Point> move)
        {
            if (level == null)
                return;

            Block[] moved = new Block[256];
            for (int x = 0; x < 16; x++)
            {
                for (int z = 0; z < 16; z++)
                {
                    Point p = move(x, z);
                    moved[p.X * 16 + p.Y] = level.Blocks[x * 16 + z];
                }
            }
            Array.Copy(moved, level.Blocks, 256);

            foreach (TagNode node in level.TileEntities)
            {
                TagNodeCompound tileEntity = node as TagNodeCompound;
                var pos = RegionFile.ReadEntityPosition(tileEntity);
                Point p = move(pos.X - ChunkX * 16, pos.Z - ChunkZ * 16);
                tileEntity["x"] = new TagNodeInt(ChunkX * 16 + p.X);
                tileEntity["z"] = new TagNodeInt(ChunkZ * 16 + p.Y);
            }

            Invalidate();
            OnBlockChanged();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (level == null)
                return;

            using (Font font = new Font(Font.FontFamily, 7f))
            using (Pen searchPen = new Pen(Color.Red, 3))
            {
                for (int x = 0; x < 16; x++)
                {
                    for (int z = 0; z < 16; z++)
                    {
                        Block block = level.Blocks[x * 16 + z];
                        Rectangle cell = new Rectangle(GridOffset + x * CellSize, GridOffset + z * CellSize, CellSize, CellSize);

                        Image image = BlockImageCache.GetBlock(block.Id, block.Data);
                        if (image != null)
                            e.Graphics.DrawImage(image, cell);

                        e.Graphics.DrawRectangle(Pens.LightGray, cell);
                        e.Graphics.DrawString(block.Id + ":" + block.Data, font, Brushes.Black, cell.X + 1, cell.Y + 1);

                        if (searchActive && searchBlock != null && block.Id == searchBlock.Id && block.Data == searchBlock.Data)
                            e.Graphics.DrawRectangle(searchPen, cell.X + 2, cell.Y + 2, CellSize - 4, CellSize - 4);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            int index = GetBlockIndex(e.X, e.Y);
            if (index < 0 || (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right))
                return;

            Block block = e.Button == MouseButtons.Left ? blockLeft : blockRight;

            if (CopyBlockActive)
            {
                // The pick goes into the block object itself, so whoever shows it sees the new one.
                block.Id = level.Blocks[index].Id;
                block.Data = level.Blocks[index].Data;
                block.Light = level.Blocks[index].Light;
                CopyBlockActive = false;

                if (BlockCopied != null)
                    BlockCopied(this, EventArgs.Empty);
                return;
            }

            PaintBlock(index, block);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            int index = GetBlockIndex(e.X, e.Y);
            if (index < 0)
            {
                posLabel.Text = "";
                return;
            }

            Block current = level.Blocks[index];
            posLabel.Text = String.Format("{0}, {1}, {2}   {3}:{4}", ChunkX * 16 + index / 16, level.Layer, ChunkZ * 16 + index % 16, current.Id, current.Data);

            // Dragging with a button held paints every block passed over.
            if (!CopyBlockActive && e.Button == MouseButtons.Left)
                PaintBlock(index, blockLeft);
            else if (!CopyBlockActive && e.Button == MouseButtons.Right)
                PaintBlock(index, blockRight);
        }

        private void PaintBlock(int index, Block block)
        {
            Block current = level.Blocks[index];
            if (current.Id == block.Id && current.Data == block.Data)
                return;

            // A tile entity belongs to the block it stands in, so a new block drops it.
            if (current.Id != block.Id)
            {
                for (int i = level.TileEntities.Count - 1; i >= 0; i--)
                {
                    TagNode tileEntity = level.TileEntities[i];
                    var pos = RegionFile.ReadEntityPosition(tileEntity as TagNodeCompound);
                    if (pos.X == ChunkX * 16 + index / 16 && pos.Z == ChunkZ * 16 + index % 16)
                        level.TileEntities.Remove(tileEntity);
                }
            }

            level.Blocks[index] = block.Copy();
            Invalidate(new Rectangle(GridOffset + (index / 16) * CellSize, GridOffset + (index % 16) * CellSize, CellSize + 1, CellSize + 1));
            OnBlockChanged();
        }

        // Index x * 16 + z of the block under the point, or -1 outside the grid or without a layer.
        private int GetBlockIndex(int x, int y)
        {
            if (level == null || x < GridOffset || y < GridOffset || x >= GridOffset + 16 * CellSize || y >= GridOffset + 16 * CellSize)
                return -1;

            return ((x - GridOffset) / CellSize) * 16 + (y - GridOffset) / CellSize;
        }

        protected virtual void OnBlockChanged()
        {
            if (BlockChanged != null)
                BlockChanged(this, EventArgs.Empty);
        }
    }
}
