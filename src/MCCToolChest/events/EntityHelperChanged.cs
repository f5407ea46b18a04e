/*
 * Declares EntityHelperChanged, a delegate that takes no arguments and returns nothing.
 */
namespace MCCToolChest.events
{
    public delegate void EntityHelperChanged();
}
