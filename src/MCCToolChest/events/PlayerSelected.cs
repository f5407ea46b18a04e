/*
 * Delegate type for a handler that receives only a path string.
 */
using MCCToolChest.controls;

namespace MCCToolChest.events
{
    public delegate void PlayerSelected(string path);

}
