/*
 * Reads a width and a height, each a two-byte short, from a fixed position in a level stream and
 * returns them as a RegionHeader.
 */
using System.IO;

namespace MCCToolChest.RegionHeaders
{
  internal class RegionHeader
  {
    private short _height;	//ptr 10 - 2 bytes
    public short Height
    {
      get { return _height; }
      set { _height = value; }
    }
    private short _width; //ptr 8 - 2 bytes
    public short Width
    {
      get { return _width; }
      set { _width = value; }
    }

    internal static RegionHeader Read(BinaryReader level)
    {
      // Seeks from the start of the stream, so the current position is ignored; width is read
      // before height.
      level.BaseStream.Seek(8, SeekOrigin.Begin);
      short width = MCCToolChest.utils.FileUtils.ReadShort(level);
      short height = MCCToolChest.utils.FileUtils.ReadShort(level);
      RegionHeader result = new RegionHeader();
      result.Height = height;
      result.Width = width;
      return result;
    }
  }
}
