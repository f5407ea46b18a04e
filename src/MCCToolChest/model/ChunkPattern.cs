/*
 * Holds a named level pattern: a Guid id and an ordered list of ChunkLayer levels. Both
 * constructors are private, so instances can only be created from inside this class.
 */
using System;
using System.Collections.Generic;
using Substrate.Nbt;

namespace MCCToolChest.model
{
  public class ChunkPattern
  {
    private Guid _Id;
    private string _Name;
    private List<ChunkLayer> _Levels;

    public Guid Id
    {
      get { return _Id; }
      set { _Id = value; }
    }

    public string Name
    {
      get { return _Name; }
      set { _Name = value; }
    }

    public List<ChunkLayer> Levels
    {
      get { return _Levels; }
      set { _Levels = value; }
    }


    private ChunkPattern()
    {
      _Levels = new List<ChunkLayer>();
      // Each pattern built this way gets a new random id.
      _Id = Guid.NewGuid();
    }

    private ChunkPattern(Guid id, string name, List<ChunkLayer> levels)
    {
      _Levels = new List<ChunkLayer>();
      _Id = id;
      _Name = name;
      // The caller's list is stored by reference and may be null.
      _Levels = levels;
    }
  }
}
