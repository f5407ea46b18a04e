/*
 * Wraps an array of ChunkLayer as SerializedLayer objects, one per layer, in the same order.
 * ToChunkLayers turns them back in that order.
 */
using MCCToolChest.model;
using System;
using Substrate.Nbt;
using System.Web.Script.Serialization;
using NBTModel.Interop;

namespace MCCToolChest.model
{
  [Serializable]
  public class LayersClipboard
  {
    ClipboardSerialization.SerializedLayer[] _Layers;

    public LayersClipboard()
    {
    }

    public LayersClipboard(ChunkLayer[] layers)
    {
      _Layers = new ClipboardSerialization.SerializedLayer[layers.Length];
      for (int i = 0; i < layers.Length; i++)
      {
        _Layers[i] = new ClipboardSerialization.SerializedLayer(layers[i]);
      }
    }

    public ChunkLayer[] ToChunkLayers()
    {
      // Needs _Layers to be set. After the parameterless constructor it is null.
      ChunkLayer[] result = new ChunkLayer[_Layers.Length];

      for (int i = 0; i < _Layers.Length; i++)
      {
        result[i] = _Layers[i].ToChunkLayer();
      }

      return result;
    }
  }
}
