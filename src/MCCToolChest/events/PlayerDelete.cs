/*
 * Delegate type for a handler given a player UI control and a path string.
 */
using MCCToolChest.model;
using MCCToolChest.controls;

namespace MCCToolChest.events
{
    public delegate void PlayerDelete(PlayerItemUI playerUI, string path);
}
