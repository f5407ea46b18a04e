/*
 * Parses one fixed-layout index record: a path string in the first 128 bytes, a file length at
 * bytes 128 to 131 and a file offset at 132 to 135, both stored most significant byte first. The
 * constructor derives path, name, extension, parent folder and region coordinates from those
 * bytes. Callers may change FileLength and FileOffset, then call UpdateRawData to write them back
 * into the same array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace MCCToolChest.model
{
  public class IndexEntry
  {
    static Regex _regx;
    /// <summary>
    /// The region pattern is built once from the string table and shared by every instance.
    /// </summary>
    static IndexEntry()
    {
      _regx = new Regex(StringLookup.StringTable.GetString(100348));
    }

    private Guid _guid = Guid.NewGuid();
    private byte[] _rawData;
    private UInt32 _offset;	//Offset in bytes [132:136]
    private UInt32 _length;	//Length in bytes [128:132]
    private string _filePath = string.Empty;
    private string _fileName = string.Empty;
    private string _fileExt = string.Empty;
    private string _parentName = string.Empty;
    //for anvil region support
    private bool _isRegion;
    private int _regionX = 0;
    private int _regionZ = 0;

    /// <summary>
    /// A new Guid per instance, not derived from the record, so two entries parsed from equal bytes
    /// still get different keys.
    /// </summary>
    public Guid Key
    {
      get { return _guid; }
      set { _guid = value; }
    }

    public byte[] RawData
    {
      get { return _rawData; }
      set { _rawData = value; }
    }

    public UInt32 FileOffset
    {
      get { return _offset; }
      set { _offset = value; }
    }
    public UInt32 FileLength
    {
      get { return _length; }
      set { _length = value; }
    }

    public string FilePath
    {
      get { return _filePath; }
      set { _filePath = value; }
    }

    public string FileName
    {
      get { return _fileName; }
      set { _fileName = value; }
    }

    public string FileExt
    {
      get { return _fileExt; }
      set { _fileExt = value; }
    }

    public string ParentName
    {
      get { return _parentName; }
      set { _parentName = value; }
    }

    public bool IsRegion
    {
      get { return _isRegion; }
      set { _isRegion = value; }
    }

    public int RegionX
    {
      get { return _regionX; }
      set { _regionX = value; }
    }

    public int RegionZ
    {
      get { return _regionZ; }
      set { _regionZ = value; }
    }

    /// <summary>
    /// rawData must hold at least 136 bytes, since the length and offset are read at 128 and 132.
    /// </summary>
    public IndexEntry(byte[] rawData)
    {
      _guid = Guid.NewGuid();
      _filePath = String.Empty;
      _fileName = String.Empty;
      _fileExt = String.Empty;
      _parentName = String.Empty;
      // Assigned before getFilePath runs, because getString reads this field rather than its
      // argument.
      _rawData = rawData;
      _filePath = getFilePath(rawData);
      _fileName = getShortName(_filePath);
      _fileExt = getFileExt(_fileName);
      _parentName = getParentName(_filePath);
      _length = getUInt(rawData, 128);
      _offset = getUInt(rawData, 132);
      _isRegion = isRegion(_fileName, out _regionX, out _regionZ);
    }

    /// <summary>
    /// Reverses the four bytes before BitConverter, which on a little-endian machine reads them
    /// big-endian: 00 00 01 00 at o becomes 256.
    /// </summary>
    private UInt32 getUInt(byte[] b, int o)
    {
      byte[] t = new byte[4];
      for (int i = 0; i < 4; i++)
      {
        t[i] = b[o + (3 - i)];
      }
      return BitConverter.ToUInt32(t, 0);
    }

    /// <summary>
    /// Mirror of getUInt, writing the value's bytes in reverse order.
    /// </summary>
    private void setUInt(byte[] b, int o, uint v)
    {
      byte[] t = BitConverter.GetBytes(v);
      b[o] = t[3];
      b[o + 1] = t[2];
      b[o + 2] = t[1];
      b[o + 3] = t[0];
    }

    private string getFilePath(byte[] b)
    {
      string s = getString(b);
      s = s.Replace('/', '\\');
      // Paths ending in a string-table suffix either gain a prefix, when a second marker is
      // absent, or have one substring replaced.
      if (s.EndsWith(StringLookup.StringTable.GetString(100274)))
      {
        if (s.IndexOf(StringLookup.StringTable.GetString(100284)) == -1)
        {
          s = StringLookup.StringTable.GetString(100294) + s;
        }
        else {
          s = s.Replace(StringLookup.StringTable.GetString(9742), StringLookup.StringTable.GetString(100312));
        }
      }
      // Runs after the suffix step, so a path can receive both changes.
      if (Working.GameType == GameTypes.GameType2.Xbox360)
      {
        if (s.StartsWith(StringLookup.StringTable.GetString(42182)) || s.StartsWith(StringLookup.StringTable.GetString(42190)))
        {
          s = StringLookup.StringTable.GetString(100328) + s;
        }
      }
      return s;
    }

    private string getString(byte[] b)
    {
      List<byte> l = new List<byte>();
      int c = 0;
      for (int i = 0; i < 128; i++)
      {
        // A single zero byte is dropped and scanning goes on; two zeros in a row end the string.
        if (_rawData[i] != 0)
        {
          l.Add(_rawData[i]);
          c = 0;
        }
        else {
          c++;
        }
        if (c > 1) { break; };
      }
      return Encoding.UTF8.GetString(l.ToArray());
    }

    private string getShortName(string s)
    {
      // Keeps everything after the first backslash: "dir\sub\a.dat" gives "sub\a.dat"; with no
      // backslash, or one at index 0, the whole string is returned.
      string n = s;
      int i = s.IndexOf('\\');
      if (i > 0) { n = s.Substring(i + 1); }
      return n;
    }

    private string getFileExt(string s)
    {
      string e = "";
      int i = s.LastIndexOf('.');
      // A dot at index 0 counts as no extension, so ".dat" yields an empty string.
      if (i > 0) { e = s.Substring(i + 1); }
      return e;
    }

    private string getParentName(string s)
    {
      string i = null;
      int d = s.IndexOf('\\');
      // Returns null, not empty, when there is no backslash or it is the first character, so
      // ParentName can be null.
      if (d > 0) { i = s.Substring(0, d); }
      return i;
    }

    private bool isRegion(string fn, out int rx, out int rz)
    {
      rx = 0;
      rz = 0;
      Match m = _regx.Match(fn);
      // Coordinates are parsed from groups 1 and 2 only when the match has more than three groups;
      // otherwise a successful match still returns true with both at 0.
      if (m.Success && m.Groups.Count > 3)
      {
        rx = int.Parse(m.Groups[1].Value);
        rz = int.Parse(m.Groups[2].Value);
      }
      return m.Success;
    }

    //we need to update the raw data to sync with changes in the file
    //struct entries
    //offset 128 [32] = file length
    //offset 132 [32] = file offset
    public void UpdateRawData()
    {
      setUInt(_rawData, 128, _length);
      setUInt(_rawData, 132, _offset);
    }
  }
}
