using MCCToolChest.model;
using Substrate.Nbt;

namespace OfferFactory
{
    /// <summary>
    /// A villager offer (one compound of Offers/Recipes): the two items asked, the item given, and
    /// how often it may be used.
    /// </summary>
    public class OfferData
    {
        private TagNodeCompound offer;
        private OfferItem buyA;
        private OfferItem buyB;
        private OfferItem sell;

        public OfferData(TagNodeCompound offer)
        {
            this.offer = offer;
            buyA = new OfferItem(offer, "buy");
            buyB = new OfferItem(offer, "buyB");
            sell = new OfferItem(offer, "sell");
        }

        /// <summary>
        /// A new offer asking one item for one item; both are empty (id 0) until an item is
        /// dropped on them.
        /// </summary>
        public static TagNodeCompound CreateOffer(bool rewardExp, int maxUses, int uses)
        {
            TagNodeCompound offer = new TagNodeCompound();
            offer["buy"] = CreateItem();
            offer["sell"] = CreateItem();
            offer["maxUses"] = new TagNodeInt(maxUses);
            offer["uses"] = new TagNodeInt(uses);
            offer["rewardExp"] = new TagNodeByte((byte)(rewardExp ? 1 : 0));
            return offer;
        }

        private static TagNodeCompound CreateItem()
        {
            TagNodeCompound item = new TagNodeCompound();
            item["id"] = new TagNodeShort(0);
            item["Count"] = new TagNodeByte(1);
            item["Damage"] = new TagNodeShort(0);
            return item;
        }

        public TagNodeCompound GetOfferCompound()
        {
            return offer;
        }

        public OfferItem getBuyAItem()
        {
            return buyA;
        }

        public OfferItem getBuyBItem()
        {
            return buyB;
        }

        public OfferItem getSellItem()
        {
            return sell;
        }

        public int getMaxUses()
        {
            return offer.ContainsKey("maxUses") ? (int)(offer["maxUses"] as TagNodeInt) : 0;
        }

        public bool getSpecialPriceAviable()
        {
            return offer.ContainsKey("rewardExp") && (byte)(offer["rewardExp"] as TagNodeByte) != 0;
        }

        public void UpdateItemDisplay()
        {
            buyA.UpdateImage();
            buyB.UpdateImage();
            sell.UpdateImage();
        }
    }
}
