/*
 * Turns a ChunkLayer into a form marked [Serializable] and back again. The layer number and the
 * Block array are kept as they are, but the tile entities are different: they are an NBT
 * TagNodeList, so NbtClipboardData writes them to a byte array. ToChunkLayer reads that array back
 * into a tag node.
 */
using System;
using Substrate.Nbt;
using System.Web.Script.Serialization;
using NBTModel.Interop;
using MCCToolChest.model;
using Substrate;

namespace ClipboardSerialization
{
  [Serializable]
  class SerializedLayer
  {
    int _Layer;
    Block[] _Blocks;
    byte[] _TileEntities;

    /// <summary>
    /// Gets or sets the layer.
    /// </summary>
    public int Layer
    {
      get { return _Layer; }
      set { _Layer = value; }
    }

    /// <summary>
    /// Gets or sets the blocks.
    /// </summary>
    internal Block[] Blocks
    {
      get { return _Blocks; }
      set { _Blocks = value; }
    }

    /// <summary>
    /// Gets or sets the tile entities.
    /// </summary>
    public byte[] TileEntities
    {
      get { return _TileEntities; }
      set { _TileEntities = value; }
    }

    public SerializedLayer()
    {
      // Gives a fresh, empty array of 256 blocks (16 × 16), one per column of a layer.
      _Blocks = new Block[16 * 16];
    }

    public SerializedLayer(ChunkLayer layer)
    {
      _Blocks = new Block[16 * 16];
      _Layer = layer.Layer;
      // Arrays are reference types, so this layer and the source ChunkLayer share the same Block
      // array.
      _Blocks = layer.Blocks;
      _TileEntities = SerializeTileEntities(layer.TileEntities);
    }

    private byte[] SerializeTileEntities(TagNodeList tileEntities)
    {
      return NbtClipboardData.SerializeNode((TagNode)tileEntities);
    }

    public MCCToolChest.model.ChunkLayer ToChunkLayer()
    {
      MCCToolChest.model.ChunkLayer l = new ChunkLayer();
      l.Layer = _Layer;
      l.Blocks = _Blocks;
      TagNode tn = NbtClipboardData.DeserializeNode(_TileEntities);
      // The as cast gives null if the bytes decode to a node that is not a TagNodeList.
      l.TileEntities = tn as TagNodeList;

      return l;
    }
  }
}
