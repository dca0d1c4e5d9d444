/*
 * Looks up an offer's "real" reward amount and its USD price in the product value table keyed by
 * the offer's tier.
 */
using Rambo.Extension;
using Rambo.Models;
using lanvetor.rambo.defData;

namespace Rambo.Extension
{
    public static class OfferExtentions
    {
        public static int BaseRealsAmout(this lanvetor.rambo.gameData.OfferData offer, DefData defs)
        {
            return defs.productValues[offer.tier].reward.instant.resources["real"];
        }

        public static int GetPrice(this lanvetor.rambo.gameData.OfferData offer, DefData defs)
        {
            return defs.productValues[offer.tier].usdPrice;
        }
    }
}
