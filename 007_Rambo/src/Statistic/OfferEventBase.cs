using DeltaDNA;
using Rambo.Extension;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Statistic
{
    /// <summary>
    /// Events about one offer. SetOfferData copies the offer's figures into the properties;
    /// SetEventOfferData adds them to a DeltaDNA event built by hand.
    /// </summary>
    public abstract class OfferEventBase : TrackEventRequest
    {
        public string OfferTier { get; set; }
        public string OfferSlot { get; set; }
        public string OfferType { get; set; }
        public int OfferRealsAmt { get; set; }
        public int OfferUsdPrice { get; set; }

        public void SetOfferData(OfferData offer, DefData defs)
        {
            OfferTier = offer.tier;
            OfferSlot = offer.offerSlot;
            OfferType = offer.type;
            OfferRealsAmt = offer.BaseRealsAmout(defs);
            OfferUsdPrice = offer.GetPrice(defs);
        }

        /// <summary>
        /// Adds nothing while no offer has been set.
        /// </summary>
        protected void SetEventOfferData(GameEvent gameEvent)
        {
            if (OfferTier == null)
            {
                return;
            }

            gameEvent.AddParam("offerTier", OfferTier)
                .AddParam("offerSlot", OfferSlot)
                .AddParam("offerType", OfferType)
                .AddParam("offerRealsAmt", OfferRealsAmt)
                .AddParam("offerUsdPrice", OfferUsdPrice);
        }
    }
}
