using System.Drawing;
using MCCToolChest.model;
using Substrate.Data;

namespace MCCToolChest.process.pixelArt
{
  public class convertPixelToBlock
  {
    private MapConverter _colorMap;
    private Block[] _blockMap;     //Lookup array for the pixel image ColorTable indexes

    /// <summary>
    /// GetPixel throws if x or y falls outside the bitmap.
    /// </summary>
    public Block ConvertPixel(Bitmap inBmp, int x, int y)
    {
      Color c = inBmp.GetPixel(x, y);
      return ConvertPixel(c);
    }

    /// <summary>
    /// A pixel with alpha 0 skips colour matching and takes entry 0 of the table.
    /// </summary>
    public Block ConvertPixel(Color c)
    {
      byte blockIndex = 0;
      if (c.A > 0)
      {
        // NearestColorIndex must return 0 to 35, or the lookup below runs past _blockMap.
        blockIndex = (byte)_colorMap.NearestColorIndex(c);
      }
      Block b = _blockMap[(int)blockIndex];
      return b;
    }

    public convertPixelToBlock()
    {
      _colorMap = new MapConverter();
      // The array position is the colour index from MapConverter, so entries must stay in its
      // palette order. Several indices map to the same block.
      _blockMap = new Block[]
      {
      new Block(  0,  0 ), //B0
      new Block(159,  5 ), //B1
      new Block( 12,  0 ), //B2
      new Block(  0,  0 ), //B3
      new Block(213,  0 ), //B4
      new Block( 79,  0 ), //B5
      new Block( 42,  0 ), //B6
      new Block(159,  5 ), //B7
      new Block(159,  0 ), //B8
      new Block( 82,  0 ), //B9
      new Block(  3,  0 ), //B10
      new Block(  1,  0 ), //B11
      new Block(212,  0 ), //B12
      new Block( 30,  0 ), //B13
      new Block(  1,  3 ), //B14
      new Block(159,  1 ), //B15
      new Block(159,  2 ), //B16
      new Block(159,  3 ), //B17

      new Block(159,  4 ), //B18
      new Block(159,  5 ), //B19
      new Block(159,  6 ), //B20

      new Block(159,  7 ), //B21
      new Block(159,  8 ), //B22
      new Block(159,  9 ), //B23

      new Block(159, 10 ), //B24
      new Block(159, 11 ), //B25
      new Block(159, 12 ), //B26

      new Block(159, 13 ), //B27
      new Block(159, 14 ), //B28
      new Block(159, 15 ), //B29

      new Block( 41,  0 ), //B30
      new Block( 57,  0 ), //B31
      new Block( 22,  0 ), //B32
      new Block(133,  0 ), //B33
      new Block( 49,  0 ), //B34
      new Block( 87,  0 ), //B35

      };
    }
  }
}
