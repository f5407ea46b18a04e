/*
 * Enumeration of four map view modes: block, biome, height and hybrid. BlockView is the default
 * value.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using MCCToolChest.MCSBCode;
using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.events;

namespace MCCToolChest.controls
{
    public enum MapViewType
    {
        BlockView,
        BiomeView,
        HeightView,
        HybridView
    }
}
