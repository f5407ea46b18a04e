/*
 * Two delegate types: one passes an OfferItem model and the other passes an OfferItemUI control.
 */
using MCCToolChest.model;
using MCCToolChest.controls.EntityHelpers;

namespace MCCToolChest.events
{
    public delegate void OfferItemSelected(OfferItem OfferItem);

    public delegate void OfferSelected(OfferItemUI offerUI);

}
