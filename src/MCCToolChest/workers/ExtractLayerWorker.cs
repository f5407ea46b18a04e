using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using MCCToolChest.model;

using MCCToolChest.controls;
using MCCToolChest.events;
using MCCToolChest.utils;

namespace MCCToolChest.workers
{
    /// <summary>
    /// Splits a chunk into 256 horizontal layers of 16x16 blocks, pairing each block id with its
    /// data value.
    /// </summary>
    public class ExtractLayerWorker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<ChunkLayer> ExtractLayers(byte[] srcBlocks, byte[] srcData)
        {
            NibbleSetters vars = new NibbleSetters();

            // allocate the layers
            ChunkLayer[] layers = new ChunkLayer[256];

            for (int layerIndex = 0; layerIndex < 256; layerIndex++)
            {
                ChunkLayer layer = new ChunkLayer();
                layer.Layer = layerIndex;
                layers[layerIndex] = layer;

                //compute layer offset
                int layerOffset = layerIndex < 128 ? 0 : 32768;
                // Data values are packed two per byte, so the upper half starts at byte 16384 of
                // srcData.
                int layerNibbleOffset = layerOffset / 2;

                // adjust layer index for lower and upper halfs
                int adjustedLayerIndex = layerIndex < 128 ? layerIndex : layerIndex - 128;

                // loop through x axis  0+ move 16
                for (int xx = 0; xx < 16; xx++)
                {
                    // loop through z axis  0+ move 1
                    for (int zz = 0; zz < 16; zz++)
                    {
                        // compute blocks index
                        int i = (xx * 16) + zz;
                        // xPos << 11 | zPos << 7 | yPos
                        int j = (xx << 11) | (zz << 7) | (adjustedLayerIndex + layerOffset);

                        // retrieve the block and data
                        byte b = srcBlocks[j];
                        int d = vars.RegionGet(srcData, xx, adjustedLayerIndex, zz, layerNibbleOffset);

                        // assign the block and data to the layer
                        layer.Blocks[i].Id = b;
                        layer.Blocks[i].Data = d;
                    }
                }
            }

            // List position equals each layer's Layer number.
            return layers.ToList();
        }

    }
}
