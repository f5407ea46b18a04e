/*
 * Holds the text describing one library entry, such as its author, category, instructions, an NBT
 * string and a link, as a serializable data object with plain get and set properties and no checks
 * on the values.
 */
using System;
using System.Runtime.Serialization;

namespace MCCToolChest.model
{
  [Serializable]
  public class LibraryItem
  {
    private string _name;
    private string _author;
    private string _category;
    private string _description;
    private string _instructions;
    private string _nbtString;
    private string _link;
    private string _mediaPath;

    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }

    public string Author
    {
      get { return _author; }
      set { _author = value; }
    }

    public string Category
    {
      get { return _category; }
      set { _category = value; }
    }

    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    public string Instructions
    {
      get { return _instructions; }
      set { _instructions = value; }
    }

    public string NBTString
    {
      get { return _nbtString; }
      set { _nbtString = value; }
    }

    public string Link
    {
      get { return _link; }
      set { _link = value; }
    }
    /// <summary>
    /// Marked IgnoreDataMember, so serializers that honour that attribute leave this media path
    /// out.
    /// </summary>
    [IgnoreDataMember]
    public string Path
    {
      get { return _mediaPath; }
      set { _mediaPath = value; }
    }
  }
}
