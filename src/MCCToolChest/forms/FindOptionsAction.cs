/*
 * Enumeration of find option outcomes: no action, find a chunk, find an entity, or find and
 * replace.
 */
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.utils;

using System.Runtime.CompilerServices;

namespace MCCToolChest.forms
{
    public enum FindOptionsAction
    {
        NO_ACTION,
        FIND_CHUNK,
        FIND_ENTITY,
        FIND_REPLACE
    }
}
