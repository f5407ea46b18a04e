/*
 * Pairs two byte values, an index and a multiplier, as a settable holder.
 */
using System;
using Substrate.Nbt;

namespace MCCToolChest.model
{
    public class TU17BlockGroupIndex
    {
        public byte Index { get; set; }
        public byte Multiplier { get; set; }

        public TU17BlockGroupIndex()
        {

        }

    }
}
