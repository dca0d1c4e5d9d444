/*
 * Fills a carousel with one entry per offerwall ad placement currently available. Each entry
 * carries any sale promotion found in the player's inbox for the same ad provider. Init gathers
 * the promotions before creating the entries, and calls base.Init last, once the entries exist.
 */
using System.Collections.Generic;
using System.Linq;
using Rambo.Ads;
using Rambo.Gui.Data;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using UnityEngine;

namespace Rambo.Gui.Controllers
{
    class AdOfferwallContent : ScreenCarouselContent<OfferwallElementData>
    {
        /// <summary>
        /// Sale promotions keyed by ad provider id.
        /// </summary>
        private Dictionary<string, OfferwallSale> _promotionData = new Dictionary<string, OfferwallSale>();

        public override void Init()
        {
            GetPromotionData();
            CreateOfferwallEntities();
            base.Init();
        }

        public override ICarouselItem<OfferwallElementData> Create(RectTransform parent)
        {
            var item = _itemPrefab.gameObject.InstantiateInParent<AdOfferwallElement>(parent, false);
            // The item needs shared logic to check promotion times, so it receives it before being
            // handed back.
            item.SetEnvironment(_logic);
            return item;
        }

        protected override OfferwallElementData GetScrollEntry(string defId)
        {
            // Returns the first non-null entry whose Equals reports a match with defId, or null
            // when none does.
            return _entries.FirstOrDefault(e => e != null && e.Equals(defId));
        }

        private void CreateOfferwallEntities()
        {
            var availableOffers = AdsManager.Instance.GetAvailablePlacements(AdsManager.AdPlacements.Offerwall);
            foreach (var offer in availableOffers)
            {
                OfferwallSale data = null;
                // Providers without a promotion get a null sale.
                _promotionData?.TryGetValue(offer.adProvider, out data);
                _entries.Add(new OfferwallElementData(offer.adProvider, data));
            }
        }

        private void GetPromotionData()
        {
            foreach (var message in _logic.Data.self.inboxMessages)
            {
                var data = message.Value.offerwallSale;
                // When several messages carry a sale for the same provider, the first one
                // enumerated is kept.
                if (data != null && !_promotionData.ContainsKey(data.adProvider))
                {
                    _promotionData.Add(data.adProvider, data);
                }
            }
        }

        public void Dispose()
        {
            StopAllCoroutines();
        }
    }
}
