/*
 * Declares a two-value enumeration that names an expanded view state and a contracted view state.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.events;

namespace MCCToolChest.controls.EntityHelpers
{
    public enum EntityHelperViewState
    {
        Expanded,
        Contracted
    }
}
