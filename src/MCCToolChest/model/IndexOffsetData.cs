namespace MCCToolChest.model
{
  //class to allow us to update the offset and file count data in index file
  public class IndexOffsetData
  {
    /// <summary>
    /// Both are unsigned 32-bit, like IndexEntry's length and offset.
    /// </summary>
    private uint _offset;
    private uint _count;

    public uint IndexOffset
    {
      get { return _offset; }
      set { _offset = value; }
    }
    public uint FileCount
    {
      get { return _count; }
      set { _count = value; }
    }
  }
}
