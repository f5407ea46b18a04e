/*
 * Carries the inputs of a map conversion to the code that runs it. These are the target size, a
 * source image, a sorted set of MCMap entries keyed by int, an index, and two flags. The class
 * only stores these values and checks none of them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MCCToolChest.model.Parameter
{
  public class MapConverterParameters
  {
    int _Width;
    int _Height;
    Bitmap _Image;
    /// <summary>
    /// A SortedDictionary lists its entries in ascending key order when enumerated.
    /// </summary>
    SortedDictionary<int, MCMap> _MapList;
    int _Index;
    bool _RetainPerspective;
    bool _Interpolate;

    public int Width
    {
      get { return _Width; }
      set { _Width = value; }
    }

    public int Height
    {
      get { return _Height; }
      set { _Height = value; }
    }

    public Bitmap Image
    {
      get { return _Image; }
      set { _Image = value; }
    }

    public SortedDictionary<int, MCMap> MapList
    {
      get { return _MapList; }
      set { _MapList = value; }
    }

    public int Index
    {
      get { return _Index; }
      set { _Index = value; }
    }

    public bool RetainPerspective
    {
      get { return _RetainPerspective; }
      set { _RetainPerspective = value; }
    }

    public bool Interpolate
    {
      get { return _Interpolate; }
      set { _Interpolate = value; }
    }

    /// <summary>
    /// Leaves Image and MapList null, the ints at 0 and both flags false.
    /// </summary>
    public MapConverterParameters()
    {

    }

    public MapConverterParameters(int width, int height, Bitmap image, SortedDictionary<int, MCMap> mapList, int index, bool retainPerspective, bool interpolate)
    {
      _Width = width;
      _Height = height;
      // The Bitmap and the dictionary are stored as references. Changes the caller makes, or
      // disposing the bitmap, show through here.
      _Image = image;
      _MapList = mapList;
      _Index = index;
      _RetainPerspective = retainPerspective;
      _Interpolate = interpolate;
    }
  }
}
