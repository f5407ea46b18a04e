/*
 * Stores tree nodes by region name and chunk coordinates so a chunk's node can be found again from
 * its x and z. The constructor makes three region buckets named from the string table, and no
 * method adds more.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace MCCToolChest.model
{
  public class ChunkLookup
  {
    private Dictionary<string, Dictionary<string, TreeNode>> _dictionary;

    public ChunkLookup()
    {
      _dictionary = new Dictionary<string, Dictionary<string, TreeNode>>();
      _dictionary.Add(StringLookup.StringTable.GetString(9726),
          new Dictionary<string, TreeNode>());
      _dictionary.Add(StringLookup.StringTable.GetString(36088),
          new Dictionary<string, TreeNode>());
      _dictionary.Add(StringLookup.StringTable.GetString(36102),
          new Dictionary<string, TreeNode>());
    }

    public TreeNode FindChunkNode(string region, int x, int z)
    {
      TreeNode match = null;
      string key = getChunkKey(x, z);
      // Lowercased before matching bucket names; an unknown region or coordinate gives null.
      region = region.ToLower();
      if (_dictionary.ContainsKey(region) &&
          _dictionary[region].ContainsKey(key))
      {
        match = _dictionary[region][key];
      }
      return match;
    }

    public void AddChunkNode(string region, TreeNode node, int x, int z)
    {
      string key = getChunkKey(x, z);
      region = region.ToLower();
      // An add for an unknown region or an existing key is ignored, so the first node stored for a
      // coordinate pair is kept.
      if (_dictionary.ContainsKey(region) &&
          !_dictionary[region].ContainsKey(key))
      {
        _dictionary[region].Add(key, node);
      }
    }

    private string getChunkKey(int x, int z)
    {
      // For x=3, z=-2 the key is "3", then a string-table separator, then "-2".
      return x.ToString() + StringLookup.StringTable.GetString(38816) + z.ToString();
    }
  }
}
