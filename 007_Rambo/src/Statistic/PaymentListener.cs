/*
 * Turns game and store events into statistics: it hooks data initialisation, offer generation,
 * subscription renewal and successful purchases, and forwards each to StatisticSystem with a
 * resolved currency and price. Init must run before any events are reported, and Reset detaches
 * the four handlers Init attached. Data initialisation also arms a one-time first-payment listener
 * when the player has no recorded purchase yet. Offer generation and purchases additionally toggle
 * the store visibility of the promo product tied to an offer slot.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Common;
using Elravan.Log;
using Elravan.Payments;
using Rambo.Statistic.Events;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;

namespace Rambo.Statistic
{
    public class PaymentListener : ServiceBase, IPaymentListener
    {
        // --------------------- PROPERTIES ---------------------

        SharedLogic.ISharedLogic Logic
        {
            get { return Use<SharedLogic.ISharedLogic>(); }
        }

        IPaymentManager PaymentManager
        {
            get { return Use<IPaymentManager>(); }
        }

        Services.ModelServices.IDataCenter DataCenter
        {
            get { return Use<Services.ModelServices.IDataCenter>(); }
        }

        // --------------------- PUBLIC METHODS ---------------------

        public void Init()
        {
            Use<Services.ModelServices.IDataCenter>().DataInited += OnDataInited;
            Logic.OfferGenerated += OnOfferGenerated;
            Logic.SubscriptionRenewed += OnSubscriptionAutoRenewal;
            PaymentManager.PurchaseSucceeded += OnPurchaseSucceded;

            // If data was already loaded before Init ran, DataInited will not fire again, so the
            // handler is run by hand here.
            if (Logic.Data!=null)
            {
                OnDataInited(Logic.Data);
            }
        }
        
        // --------------------- HANDLERS ---------------------

        void OnDataInited(GameData gameData)
        {
            // An empty maxIapPurchased means no purchase has been recorded yet, so only then is
            // the first-payment handler armed; that handler removes itself after it sends the
            // event.
            if(string.IsNullOrEmpty(gameData.self.maxIapPurchased))
            {
                gameData.self.maxIapPurchasedDataChanged += OnMaxIapPurchasedChanged;
            }

            // The player's data comes anew (self) with each switch back to his own map.
            gameData.selfChanged -= OnSelfChanged;
            gameData.selfChanged += OnSelfChanged;
        }

        void OnSelfChanged(PlayerData self)
        {
            // Logic.Data is used rather than the incoming PlayerData, so the new self is reached
            // through the shared GameData.
            OnDataInited(Logic.Data);
        }

        void OnOfferGenerated(string tier, string slot)
        {
            // A missing offer returns early, so neither the statistics event nor the promo
            // visibility update happens.
            if (Logic.Data.self.offers == null || Logic.Data.self.offers.current == null ||
                !Logic.Data.self.offers.current.ContainsKey(tier) ||
                !Logic.Data.self.offers.current[tier].ContainsKey(slot))
                return;

            var offer = Logic.Data.self.offers.current[tier][slot];

            OfferGeneratedEvent statEvent;
            // The event is only filled and sent when TryCreateEvent succeeds; the promo visibility
            // loop below runs either way.
            if (StatisticSystem.TryCreateEvent(out statEvent))
            {
                statEvent.ReasonType = tier;

                var resources = new Dictionary<string, int>();

                if (offer.rewards.chests != null)
                {
                    foreach (var reward in offer.rewards.chests)
                    {
                        resources.Add(reward.id,reward.count);
                    }
                }
                
                // Result stays unset when the offer has no chest rewards, rather than holding an
                // empty JSON object.
                if (resources.Count > 0)
                    statEvent.Result = JsonWriter.Serialize(resources);

                statEvent.SetOfferData(offer, Logic.Defs);

                StatisticSystem.SendEvent(statEvent);
            }

            foreach (var productId in Logic.Defs.products.Keys)
            {
                var productDef = Logic.Defs.products[productId];
                // A product matches when its valueId equals the offer tier and its offerSlot
                // equals the slot; break stops at the first match, so at most one promo product is
                // shown.
                if (productDef.promo == true && productDef.valueId == tier && productDef.offerSlot == slot)
                {
                    PaymentManager.SetPromotionInappVisibilityStatus(productId, true);
                    break;
                }
            }
        }

        void OnPurchaseSucceded(IPayment payment)
        {
            var productId = payment.ProductId;
            var productDef = Logic.Defs.products[productId];
            var productValueId = productDef.valueId;
            var productValueDef = Logic.Defs.productValues[productValueId];
            var inAppItem = PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == productId);
            
            // The price from the product definition in USD is the default. It is replaced only
            // when the store reports this item with a non-empty currency, and the cast drops any
            // fractional part, so 4.99 becomes 4.
            string currency = "USD";
            int price = productValueDef.usdPrice;
            
            if (inAppItem != null && !string.IsNullOrEmpty(inAppItem.Currency))
            {
                currency = inAppItem.Currency;
                price = (int)inAppItem.Price;
            }
            
            Tracer.Log("Sending payment event",TagType.Payments);

            // Subscriptions split into trial and paid events, and the trial event carries no
            // price. Anything that is not a subscription is a plain payment.
            if (IsSubscriptionPurchase(payment))
            {
                if (IsTrialPurchase(payment))
                {
                    StatisticSystem.TrialSubscriptionPaymentEvent(productId, currency);
                } 
                else
                {
                    StatisticSystem.SubscriptionPaymentEvent(productId, currency, price);
                }
            }
            else
            {
                StatisticSystem.PaymentEvent(productId, currency, price);
            }

            // Once bought, a promo product bound to an offer slot is hidden again, which reverses
            // the visibility set in OnOfferGenerated.
            if (productDef.promo == true && productDef.offerSlot != null)
            {
                PaymentManager.SetPromotionInappVisibilityStatus(productId, false);
            }
        }

        private bool IsSubscriptionPurchase(IPayment payment)
        {
            return DataCenter.SubscriptionModel.IsSubscriptionProduct(payment.ProductId);
        }

        private bool IsTrialPurchase(IPayment payment)
        {
            return IsTrialProduct(payment.ProductId);
        }

        private bool IsTrialProduct(string productId)
        {
            return DataCenter.SubscriptionModel.IsTrialProduct(productId);
        }

        /// <summary>
        /// Uses the same currency and price resolution as OnPurchaseSucceded, but always reports a
        /// paid subscription event with no trial check.
        /// </summary>
        void OnSubscriptionAutoRenewal(string productId)
        {
            var productDef = Logic.Defs.products[productId];
            var productValueId = productDef.valueId;
            var productValueDef = Logic.Defs.productValues[productValueId];
            var inAppItem = PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == productId);

            string currency = "USD";
            int price = productValueDef.usdPrice;

            if (inAppItem != null && !string.IsNullOrEmpty(inAppItem.Currency))
            {
                currency = inAppItem.Currency;
                price = (int)inAppItem.Price;
            }

            Tracer.Log("Sending subscription auto renewal event", TagType.Payments);
            StatisticSystem.SubscriptionPaymentEvent(productId, currency, price);
        }

        void OnMaxIapPurchasedChanged(IapPurchasedPriceData data)
        {
            // If the store item is not found, the handler stays subscribed and tries again on the
            // next change.
            if (PaymentManager != null && !string.IsNullOrEmpty(data.productId))
            {
                var iap = PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == data.productId);
                if (iap != null && Logic != null && Logic.Data != null)
                {
                    // For a fractional price, Convert.ToInt32 rounds to the nearest integer (4.99
                    // gives 5), unlike the truncating casts in the other handlers.
                    int price = (int) System.Convert.ToInt32(iap.Price);
                    StatisticSystem.FirstPaymentEvent(iap.Currency, price);

                    Logic.Data.self.maxIapPurchasedDataChanged -= OnMaxIapPurchasedChanged;
                }
            }
        }

        // ------------------- IResetable --------------
        public void Reset()
        {
            Use<Services.ModelServices.IDataCenter>().DataInited -= OnDataInited;
            Logic.OfferGenerated -= OnOfferGenerated;
            Logic.SubscriptionRenewed -= OnSubscriptionAutoRenewal;
            PaymentManager.PurchaseSucceeded -= OnPurchaseSucceded;
        }
    }
}
