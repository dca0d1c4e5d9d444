/*
 * Builds the extra parameters attached to a payment statistic. GetParams takes the product id as
 * its first argument and collects player, session, referral, A/B and price values into one map,
 * then returns it serialised as JSON under the single key "stats". Each getter falls back to 0 or
 * an empty string when player data is not loaded, so a report can still be built before
 * initialisation. Store price and currency come from the payment manager's in-app items, while the
 * USD price comes from the product definitions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Elravan.Payments;
using Elravan.Server;
using Rambo.SharedLogic;

namespace Rambo.Statistic
{
    public class PaymentParamsProvider : IAdditionalParamsProvider
    {
        private readonly ISharedLogic _logic;
        private readonly Elravan.Common.TimeProvider _timeProvider;
        private readonly IPaymentManager _payments;

        public PaymentParamsProvider(IPaymentManager payments, ISharedLogic logic)
        {
            _payments = payments;
            _logic = logic;
            _timeProvider = _logic.TimeProvider;
        }
        
        public Dictionary<string, string> GetParams(params object[] args)
        {
            // The as cast yields null for a missing or non-string argument, and the price and
            // currency getters then return empty strings. An empty args array makes the index
            // throw.
            string productId = args[0] as string;
            
            Dictionary<string, object> stats = new Dictionary<string, object>();
            
            stats["realBuyCount"] = GetBuyCount();
            stats["timestamp"] = GetTimestamp();
            stats["timezone"] = GetTimezone();
            stats["price"] = GetPrice(productId);
            stats["currency"] = GetCurrency(productId);
            // Like the other getters, this one returns an empty string when the product id is not in Defs.
            stats["usdPrice"] = GetUsdPrice(productId);
            stats["userLevel"] = GetUserLevel();
            stats["country"] = GetUserCountry();
            stats["userRating"] = GetUserRating();
            stats["sessionNum"] = GetSessionNum();
            stats["referrerType"] = GetReferrerType();
            stats["referrerSource"] = GetReferrerSource();
            stats["referrerCampaign"] = GetReferrerCampaign();
            stats["hqLevel"] = GetHqLevel();
            stats["abCode"] = StatisticSystem.GetAbCode();
            stats["abGroup"] = StatisticSystem.GetAbGroups();

            // Values are serialised together, so the receiver gets one JSON string rather than
            // separate entries.
            return new Dictionary<string, string> { { "stats", JsonWriter.Serialize(stats) } };
        }
        
        // ----------------- PRIVATE METHODS ---------------

        private int GetHqLevel()
        {
            if (_logic.Data == null)
                return 0;

            int hqLevel = 0;
            // TryGetValue leaves 0 when there is no entry, and the +1 turns a stored 0-based level
            // into a 1-based one: missing gives 1, and a stored 2 gives 3.
            _logic.Data.self.levels.TryGetValue("headquarters", out hqLevel);
            return hqLevel + 1;
        }
        
        private string GetUserCountry()
        {
            if (_logic.Data == null)
                return string.Empty;

            return _logic.Data.self.player.region ?? string.Empty;
        }
        
        private string GetReferrerType()
        {
            return "appsflyer";
        }

        private string GetReferrerSource()
        {
            if (_logic.Data == null)
                return string.Empty;

            return _logic.Data.self.appsFlyerSource ?? string.Empty;
        }

        private string GetReferrerCampaign()
        {
            if (_logic.Data == null)
                return string.Empty;

            return _logic.Data.self.appsFlyerCampaign ?? string.Empty;
        }

        private int GetSessionNum()
        {
            if (_logic.Data == null)
                return 0;

            return _logic.Data.self.sessionNumber;
        }

        private int GetUserRating()
        {
            if (_logic.Data == null)
                return 0;

            return _logic.Data.self.player.rating ?? 0;
        }

        private int GetUserLevel()
        {
            if (_logic.Data == null)
                return 0;

            // A null exp counts as 0, and GetLevel's result is shifted to 1-based, matching
            // GetHqLevel.
            int exp = (int)(_logic.Data.self.player.exp ?? 0);

            return _logic.Queries.GetLevel(exp) + 1;
        }

        private int GetBuyCount()
        {
            if (_logic.Data == null)
                return 0;

            return _logic.Data.self.counterIapPurchased ?? 0;
        }
        
        private string GetTimestamp()
        {
            if (_logic.Data == null)
                return string.Empty;

            return _timeProvider.GetTime().ToString();
        }

        private string GetTimezone()
        {
            if (_logic.Data == null)
                return string.Empty;

            // A null offset makes the ?. chain null, so an empty string is returned. An offset of
            // 10800000 gives "3".
            return (_logic.Data.self.tzOffset / 3600000)?.ToString() ?? string.Empty;
        }

        private string GetPrice(string productId)
        {
            InAppItem item = GetItem(productId);
            return item != null ? item.Price.ToString() : string.Empty;
        }

        private string GetCurrency(string productId)
        {
            InAppItem item = GetItem(productId);
            return item != null ? item.Currency : string.Empty;
        }

        private string GetUsdPrice(string productId)
        {
            // An empty string is returned when no product has this id.
            if (!_logic.Defs.products.Any(kvp => kvp.Key == productId))
                return string.Empty;
            // The Any check above guarantees First finds the entry. The productValues lookup still
            // assumes the definition's valueId exists there.
            var productValueId = _logic.Defs.products.First(kvp => kvp.Key == productId).Value.valueId;
            var productValueDef = _logic.Defs.productValues[productValueId];
            var usdPrice = productValueDef.usdPrice;
            return usdPrice.ToString();
        }

        private InAppItem GetItem(string productId)
        {
            // Returns null when the store has no item for this id, which is also the case for a
            // null id.
            return _payments.InAppItems.FirstOrDefault(i => i.ProductId == productId);
        }
    }
}
