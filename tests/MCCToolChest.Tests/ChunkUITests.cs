/*
 * Drives ChunkUI directly: rotating and flipping a layer must move its blocks and the tile
 * entities at those cells together, raising BlockChanged once per operation, and mouse clicks must
 * paint the button's block or, in copy mode, pick the clicked block into it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MCCToolChest.controls;
using MCCToolChest.model;
using MCCToolChest.SBWorld.Constants;
using Substrate.Nbt;
using Xunit;

namespace MCCToolChest.Tests
{
    public class ChunkUITests
    {
        private static TagNodeCompound TileEntityAt(int x, int z)
        {
            var tileEntity = new TagNodeCompound();
            // The helper puts every tile entity at height 64; x and z are world coordinates.
            tileEntity["x"] = new TagNodeInt(x);
            tileEntity["y"] = new TagNodeInt(64);
            tileEntity["z"] = new TagNodeInt(z);
            return tileEntity;
        }

        [Fact]
        public void RotateAndFlipMoveTheBlocksAndTheirTileEntities()
        {
            Startup.Run();
            var layer = new ChunkLayer();
            layer.Layer = 64;
            layer.Blocks[1 * 16 + 0] = new Block(54, 2);
            // With ChunkX -1 and ChunkZ 2 the chunk starts at world x -16 and z 32, so this chest
            // sits on local (1, 0).
            var chest = TileEntityAt(-16 + 1, 32 + 0);
            layer.TileEntities.Add(chest);
            var ui = new ChunkUI { ChunkX = -1, ChunkZ = 2, Level = layer };
            int changes = 0;
            ui.BlockChanged += (s, e) => changes++;

            // x across, z down: a clockwise turn takes (1, 0) to (15, 1).
            ui.Rotate(RotateType.Right);
            Assert.Equal(54, layer.Blocks[15 * 16 + 1].Id);
            Assert.Equal(0, layer.Blocks[1 * 16 + 0].Id);
            Assert.Equal(-16 + 15, (int)(TagNodeInt)chest["x"]);
            Assert.Equal(32 + 1, (int)(TagNodeInt)chest["z"]);

            ui.Rotate(RotateType.Left);
            Assert.Equal(54, layer.Blocks[1 * 16 + 0].Id);

            ui.Flip(FlipType.Horizontal);
            // A horizontal flip maps x to 15 - x: 1 becomes 14.
            Assert.Equal(54, layer.Blocks[14 * 16 + 0].Id);
            ui.Flip(FlipType.Vertical);
            // A vertical flip maps z to 15 - z: 0 becomes 15, and the block's data of 2 is kept.
            Assert.Equal(54, layer.Blocks[14 * 16 + 15].Id);
            Assert.Equal(2, layer.Blocks[14 * 16 + 15].Data);
            Assert.Equal(-16 + 14, (int)(TagNodeInt)chest["x"]);
            Assert.Equal(32 + 15, (int)(TagNodeInt)chest["z"]);
            Assert.Equal(1, layer.Blocks.Count(b => b.Id != 0));
            // Two rotations and two flips give four BlockChanged events.
            Assert.Equal(4, changes);
        }

        [Fact]
        public void AClickPaintsTheButtonsBlockOrPicksItWhileCopyIsActive()
        {
            Startup.Run();
            var layer = new ChunkLayer();
            layer.Blocks[2 * 16 + 3] = new Block(54, 0);
            layer.TileEntities.Add(TileEntityAt(2, 3));
            var left = new Block(1, 0);
            var right = new Block(35, 14);
            var ui = new ChunkUI { Level = layer };
            ui.DefaultBlockLeft(left);
            ui.DefaultBlockRight(right);
            MethodInfo mouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
            // Cells are 34 pixels wide from 10: x 2, z 3 lies at (10 + 68 + 5, 10 + 102 + 5).
            Action<MouseButtons> click = button => mouseDown.Invoke(ui, new object[] { new MouseEventArgs(button, 1, 83, 117, 0) });

            click(MouseButtons.Right);
            Assert.Equal(35, layer.Blocks[2 * 16 + 3].Id);
            Assert.Equal(14, layer.Blocks[2 * 16 + 3].Data);
            // The painted cell gets its own Block object, not the right button's one.
            Assert.NotSame(right, layer.Blocks[2 * 16 + 3]);
            // Painting over the chest drops its tile entity.
            Assert.Equal(0, layer.TileEntities.Count);

            bool copied = false;
            ui.BlockCopied += (s, e) => copied = true;
            ui.CopyBlockActive = true;
            click(MouseButtons.Left);
            Assert.True(copied);
            Assert.False(ui.CopyBlockActive);
            // Copy mode writes the picked block into the Block object passed to DefaultBlockLeft
            // and then turns itself off.
            Assert.Equal(35, left.Id);
            Assert.Equal(14, left.Data);
        }
    }
}
