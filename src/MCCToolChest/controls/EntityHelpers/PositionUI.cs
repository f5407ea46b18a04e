/*
 * A WinForms control that edits an NBT entity's "Pos" list. It draws one 16x16 chunk layer as a
 * 320x320 pixel grid, 20 pixels per block, with the entity marked as a red dot. The Y value in Pos
 * element 1 picks which layer is drawn, and both the vertical trackbar and the text box write to
 * it. InitUI stores the chunk coordinates and a block origin; SetPosition and GetHoverText both
 * use them to turn a pixel into world X/Z. Moving the mouse shows that coordinate, and pressing
 * the button writes it into Pos and repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Substrate.Nbt;
using MCCToolChest.model;

namespace MCCToolChest.controls.EntityHelpers
{
	public class PositionUI : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		private EntityHelperHeader header;
		private Label Hover;
		private TrackBar YLevel;
		private TextBox txtYlevel;
		
		private int OriginalHeight;
		private int ChunkBlockX;
		private int RegionChunkX;
		private int ChunkBlockZ;
		private int RegionChunkZ;
		private List<ChunkLayer> _layers;

		private TagNodeCompound _entity;
		public double YLayer
		{
			// Reads and writes Pos element 1; the setter repaints so the drawn layer follows the
			// new Y.
			get { TagNodeList list = (TagNodeList)_entity["Pos"]; return (TagNodeDouble)list[1]; }
			set { TagNodeList list = (TagNodeList)_entity["Pos"]; list[1] = new TagNodeDouble(value); this.Invalidate(); }
		}

		public PositionUI()
		{
			InitializeComponent();
		}

		public PositionUI(Substrate.Nbt.TagNodeCompound entity, List<ChunkLayer> layers, int chunkx, int chunkz)
		{
			InitializeComponent();
			InitUI(entity, layers, chunkx, chunkz);
		}

		public void InitUI(Substrate.Nbt.TagNodeCompound entity, List<ChunkLayer> layers, int chunkx, int chunkz)
		{
			RegionChunkX = chunkx;
			// The origin is the chunk's low edge for non-negative chunks and its high edge for
			// negative ones (chunk 3 gives 48, -1 gives 0, -2 gives -16), because ToWorldCoord
			// counts back from it when the chunk is negative.
			ChunkBlockX = chunkx >= 0 ? (chunkx * 16) : ((chunkx + 1) * 16);
			RegionChunkZ = chunkz;
			ChunkBlockZ = chunkz >= 0 ? (chunkz * 16) : ((chunkz + 1) * 16);
			_layers = layers;
			_entity = entity;
			// Right-aligns the hover label to the grid's right edge at 330, just below the grid's
			// bottom at 370.
			Hover.Left = 330 - Hover.Width;
			Hover.Top = 370;
			TagNodeList list = (TagNodeList)entity["Pos"];
			// Setting the text fires TextChanged, so UpdateValue writes the Y back into the
			// entity; _entity has to be assigned before this.
			txtYlevel.Text = ((TagNodeDouble)list[1]).ToString();
			YLevel.Value = (int)(TagNodeDouble)list[1];
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);

			RenderBaseGrid(pe);
			RenderBlocks(pe);
			RenderPosition(pe);
		}

		private void RenderBaseGrid(PaintEventArgs pe)
		{
			Brush white = new SolidBrush(Color.White);
			pe.Graphics.FillRectangle(white, 10, 50, 320, 320);

			Pen gray = new Pen(Color.LightGray);
			Point start = new Point(10, 50);
			Point end = new Point(330, 50);
			for (int i = 0; i < 17; i++)
			{
				int offset = i * 20;
				start.Y = 50 + offset;
				end.Y = 50 + offset;

				pe.Graphics.DrawLine(gray, start, end);
			}

			start.Y = 50;
			end.Y = 370;
			for (int i = 0; i < 17; i++)
			{
				int offset = i * 20;
				start.X = 10 + offset;
				end.X = 10 + offset;

				pe.Graphics.DrawLine(gray, start, end);
			}
		}

		private void RenderBlocks(PaintEventArgs pe)
		{
			if (_layers == null)
			{
				return;
			}

			int YLayer = (int)this.YLayer;
			// The layer list is indexed by the truncated Y, so Y 64.7 draws layer 64.
			ChunkLayer layer = _layers[YLayer];

			for (int z = 0; z < 16; z++)
			{
				for (int x = 0; x < 16; x++)
				{
					// The one-pixel inset and the 18x18 size keep the grid lines visible around
					// each block.
					Point loc = new Point((x * 20) + 11, (z * 20) + 51);
					// Blocks are read row by row along z, so x 3, z 2 is index 35.
					int blockPos = (z * 16) + x;
					Image block = BlockImageCache.GetBlock(layer.Blocks[blockPos].Id, layer.Blocks[blockPos].Data);
					if (block != null)
					{
						pe.Graphics.DrawImage(block, loc.X, loc.Y, 18, 18);
					}
				}
			}
		}

		private void RenderPosition(PaintEventArgs pe)
		{
			if (_entity == null)
			{
				return;
			}

			TagNodeList list = (TagNodeList)_entity["Pos"];
			double posx = (TagNodeDouble)list[0];
			double posz = (TagNodeDouble)list[2];

			// X and Z are wrapped into 0..15 so they give a grid column even for negative
			// coordinates.
			int EntityX = ChunkLocal((int)posx);
			int EntityZ = ChunkLocal((int)posz);

			// The fractional part times 20 gives a pixel offset inside the cell, so 0.65 becomes
			// 13.
			int EntityXOffset = (int)((posx - Math.Truncate(posx)) * 100 / 5d);
			int EntityZOffset = (int)((posz - Math.Truncate(posz)) * 100 / 5d);

			if (RegionChunkX < 0)
			{
				// For negative coordinates the truncated fraction is negative, and adding 20
				// brings it back into the cell: -0.35 gives -7 + 20 = 13.
				EntityXOffset = 20 + EntityXOffset;
			}

			if (RegionChunkZ < 0)
			{
				EntityZOffset = 20 + EntityZOffset;
			}

			EntityX = (EntityX * 20) + 11 + EntityXOffset;
			EntityZ = (EntityZ * 20) + 51 + EntityZOffset;

			Point PositionLoc = new Point(EntityX, EntityZ);
			
			Brush fill = new SolidBrush(Color.Red);
			Pen border = new Pen(Color.Black);

			pe.Graphics.FillEllipse(fill, PositionLoc.X - 4, PositionLoc.Y - 4, 7, 7);
			pe.Graphics.DrawEllipse(border, PositionLoc.X - 5, PositionLoc.Y - 5, 9, 9);
		}
		
		private void OnChangeViewState(object sender, EventArgs e)
		{
			if (header.ViewState == EntityHelperViewState.Contracted)
			{
				OriginalHeight = this.Height;
				this.Height = (header.Top + header.Height);
			}
			else
			{
				this.Height = OriginalHeight;
			}
		}

		private void PositionUI_MouseLeave(object sender, EventArgs e)
		{
			Hover.Visible = false;
		}

		private void PositionUI_MouseMove(object sender, MouseEventArgs e)
		{
			ShowHover(e);
		}

		private void PositionUI_MouseDown(object sender, MouseEventArgs e)
		{
			SetPosition(e);
		}

		private void PositionUI_MouseUp(object sender, MouseEventArgs e)
		{

		}

		private void SetPosition(MouseEventArgs e)
		{
			if (IsInGrid(e.X, e.Y))
			{
				int x = e.X;
				int z = e.Y;
				
				x -= 10;
				z -= 50;

				// This reverses RenderPosition's scale: a 13-pixel offset inside the cell becomes
				// 0.65 of a block.
				double OffsetX = (x % 20) * 5 / 100d;
				double OffsetZ = (z % 20) * 5 / 100d;

				x = x / 20;
				z = z / 20;

				int NewPosX = ToWorldCoord(x, ChunkBlockX, RegionChunkX);
				int NewPosZ = ToWorldCoord(z, ChunkBlockZ, RegionChunkZ);

				// Subtracting 1 for negative chunks pairs with the +20 pixels that RenderPosition
				// adds.
				if (RegionChunkX < 0) { OffsetX -= 1; }
				if (RegionChunkZ < 0) { OffsetZ -= 1; }

				TagNodeList list = (TagNodeList)_entity["Pos"];
				list[0] = new TagNodeDouble(NewPosX + OffsetX);
				list[2] = new TagNodeDouble(NewPosZ + OffsetZ);

				this.Invalidate();
			}
		}
		
		private void ShowHover(MouseEventArgs e)
		{
			if (IsInGrid(e.X, e.Y))
			{
				Hover.Visible = true;
				Hover.Text = GetHoverText(e.X, e.Y);
				Hover.Left = 330 - Hover.Width;
			}
			else
			{
				Hover.Visible = false;
			}
		}

		private int ToWorldCoord(int coord, int cx, int rx)
		{
			// For negative chunks the column is counted back from cx; with cx 0, column 15 gives
			// -1 and column 0 gives -16.
			return cx + ((rx < 0) ? ((16 - coord) * -1) : coord);
		}
		
		private string GetHoverText(int x, int z)
		{
			x -= 10;
			z -= 50;
			
			double OffsetX = (x % 20) * 5 / 100d;
			double OffsetZ = (z % 20) * 5 / 100d;

			x = x / 20;
			z = z / 20;
			
			int NewPosX = ToWorldCoord(x, ChunkBlockX, RegionChunkX);
			int NewPosZ = ToWorldCoord(z, ChunkBlockZ, RegionChunkZ);

			if (RegionChunkX < 0) { OffsetX -= 1; }
			if (RegionChunkZ < 0) { OffsetZ -= 1; }

			// The math repeats SetPosition, so the hover text shows the value a click would write.
			return (NewPosX + OffsetX).ToString() + ", " + YLayer.ToString() + ", " + (NewPosZ + OffsetZ).ToString();
		}

		private int Mod(int c1, int c2)
		{
			int mod = c1 % c2;
			// Adding c2 keeps the result non-negative: -17 % 16 is -1, and (-1 + 16) % 16 gives
			// 15.
			return (mod + c2) % c2;
		}

		private int ChunkLocal(int c1)
		{
			return Mod(c1, 16);
		}
		
		private void YLevel_Scroll(object sender, EventArgs e)
		{
			// Setting the text already runs UpdateValue through TextChanged; the next line sets
			// the same Y directly.
			txtYlevel.Text = YLevel.Value.ToString();
			YLayer = YLevel.Value;
		}

		private void txtYlevel_TextChanged(object sender, EventArgs e)
		{
			UpdateValue();
		}

		private void txtYlevel_KeyPress(object sender, KeyPressEventArgs e)
		{
			// KeyPress fires before the typed character is in the text, so this parses the
			// previous text; TextChanged handles the new text.
			UpdateValue();
		}

		private void UpdateValue()
		{
			double value = 0;
			// Text that does not parse, or that falls outside the trackbar range, leaves Y
			// unchanged. An accepted 64.5 stays in Pos, but the trackbar shows 64.
			if (double.TryParse(txtYlevel.Text, out value) && value >= YLevel.Minimum && value <= YLevel.Maximum)
			{
				YLayer = value;
				YLevel.Value = (int)value;
			}
		}

		private bool IsInGrid(int x, int y)
		{
			// The grid spans x 10..330 and y 50..370. For negative chunks the excluded edge moves
			// from the right or bottom to the left or top.
			return ((RegionChunkX >= 0 && x >= 10 && x < 330) || (RegionChunkX < 0 && x > 10 && x <= 330))
			               && ((RegionChunkZ >= 0 && y >= 50 && y < 370) || (RegionChunkZ < 0 && y > 50 && y <= 370));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.Hover = new System.Windows.Forms.Label();
			this.YLevel = new System.Windows.Forms.TrackBar();
			this.txtYlevel = new System.Windows.Forms.TextBox();
			this.header = new EntityHelperHeader();
			((System.ComponentModel.ISupportInitialize)(this.YLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// Hover
			// 
			this.Hover.AutoSize = true;
			this.Hover.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Hover.Location = new System.Drawing.Point(3, 342);
			this.Hover.Name = "Hover";
			this.Hover.Padding = new System.Windows.Forms.Padding(4);
			this.Hover.Size = new System.Drawing.Size(10, 23);
			this.Hover.TabIndex = 2;
			this.Hover.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.Hover.Visible = false;
			// 
			// YLevel
			// 
			this.YLevel.Location = new System.Drawing.Point(427, 51);
			this.YLevel.Maximum = 255;
			this.YLevel.Name = "YLevel";
			this.YLevel.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.YLevel.Size = new System.Drawing.Size(45, 320);
			this.YLevel.TabIndex = 3;
			this.YLevel.TickFrequency = 500;
			this.YLevel.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.YLevel.Scroll += new System.EventHandler(this.YLevel_Scroll);
			// 
			// txtYlevel
			// 
			this.txtYlevel.Location = new System.Drawing.Point(425, 369);
			this.txtYlevel.Name = "txtYlevel";
			this.txtYlevel.Size = new System.Drawing.Size(45, 20);
			this.txtYlevel.TabIndex = 4;
			this.txtYlevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtYlevel.TextChanged += new System.EventHandler(this.txtYlevel_TextChanged);
			this.txtYlevel.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtYlevel_KeyPress);
			// 
			// header
			// 
			this.header.BackColor = System.Drawing.Color.Silver;
			this.header.Dock = System.Windows.Forms.DockStyle.Top;
			this.header.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.header.ForeColor = System.Drawing.Color.Black;
			this.header.Location = new System.Drawing.Point(0, 0);
			this.header.Margin = new System.Windows.Forms.Padding(4);
			this.header.Name = "header";
			this.header.Size = new System.Drawing.Size(543, 35);
			this.header.TabIndex = 1;
			this.header.Text = "Position";
			this.header.ViewState = MCCToolChest.controls.EntityHelpers.EntityHelperViewState.Expanded;
			this.header.ChangeViewState += new System.EventHandler(this.OnChangeViewState);
			// 
			// PositionUI
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.txtYlevel);
			this.Controls.Add(this.YLevel);
			this.Controls.Add(this.Hover);
			this.Controls.Add(this.header);
			this.Name = "PositionUI";
			this.Size = new System.Drawing.Size(543, 434);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PositionUI_MouseDown);
			this.MouseLeave += new System.EventHandler(this.PositionUI_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PositionUI_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PositionUI_MouseUp);
			((System.ComponentModel.ISupportInitialize)(this.YLevel)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
