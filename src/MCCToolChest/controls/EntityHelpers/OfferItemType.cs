/*
 * Enumeration of five offer item kinds: None, Buy, BuyB, Sell and NoAction. None comes first, so
 * it is the enum's default value.
 */
using System.Windows.Forms;
using MCCToolChest.model;
using MCCToolChest.utils;
using MCCToolChest.events;
using System.Runtime.CompilerServices;

namespace MCCToolChest.controls.EntityHelpers
{
    public enum OfferItemType
    {
        None,
        Buy,
        BuyB,
        Sell,
        NoAction
    }
}
