/*
 * Shows an in-app product in a premium market slot. Init looks up the product definition and its
 * product value, then checks for an IAP sale active at the current time. A sale with a bonus table
 * changes the top and sale texts. A sale without one puts its discount map in DiscountSale, which
 * the base class reads when it sets the price. The top text shows either the bonus amount, the
 * instant reward (with any bonus split out into BonusText) or a subscription layout. After that
 * come the icon, the price through InitPriceElement and the status icon.
 */
using System;
using JsonFx.Json;
using Elravan.Locale;
using Elravan.Payments;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElementInApp : PremiumElementInAppBase
    {
        public PremiumElementInApp(MarketElementData data, ref Action<string> inAppClicked, int fontSize, Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, Text subscriptionTopText, UnityEngine.GameObject subscriptionTopTextObject, PremiumItemPriceElement priceElement, System.Action updateStatusIcon, ISharedLogic logic, Text saleText, Text bonusText, UnityEngine.GameObject bonusObject)
            : base(data, ref inAppClicked, fontSize, itemIcon, bottomText, bottomFont, bottomFontSize, topText, subscriptionTopText, subscriptionTopTextObject, priceElement, updateStatusIcon, logic, saleText, bonusText, bonusObject)
        {

        }

        public override void Init()
        {
            var premiumElementData = PremiumElementData as MarketInAppData;
            // Without a payment manager nothing is shown, since the price lookup depends on it.
            if (premiumElementData == null || premiumElementData.PaymentManager == null) return;
            var inAppItem = Logic.Defs.products[premiumElementData.DefId];
            var productValue = Logic.Defs.productValues[inAppItem.valueId];

            var inAppSaleType = Logic.Queries.GetActiveIapSaleType(Logic.TimeProvider.GetTime());
            
            DispatchingDictionary<string, DispatchingDictionary<string, int, int?>, DispatchingDictionary<string, int, int?>> bonusType = null;
            // Reset on every Init so that a discount which has since ended no longer affects the
            // price lookup.
            DiscountSale = null;

            if (inAppSaleType != null)
            {
                // Bonus and discount are exclusive: a bonus table is used when present, and
                // otherwise the discount map, which may be null.
                if (inAppSaleType.bonus != null)
                    bonusType = inAppSaleType.bonus;
                else
                    DiscountSale = inAppSaleType.discount;
            }
            
            SetBottomText((inAppItem.valueId + "_name").Localize());

            // In the bonus case the top text shows the bonus table's "real" value and the sale
            // text shows the regular instant reward amount.
            if (bonusType != null && bonusType.ContainsKey(inAppItem.valueId))
            {
                SetTopText(bonusType[inAppItem.valueId]["real"].ToString());
                _saleText.gameObject.SetActive(true);
                _saleText.text = productValue.reward.instant.resources["real"].ToString();
            }
            else
            {
                _saleText.gameObject.SetActive(false);
                string text = null;
                if (productValue.reward.instant != null)
                {
                    var value = productValue.reward.instant.resources["real"];

                    if (productValue.reward.instant.bonus != null)
                    {
                        BonusObject.SetActive(true);
                        var bonus = productValue.reward.instant.bonus["real"];
                        // Example: resources "real" 1100 with bonus 100 shows "1000" on top and "+
                        // 100" in BonusText.
                        text = (value - bonus).ToString();
                        BonusText.text = "+ " + bonus;
                    }
                    else
                        text = value.ToString();

                }
                else if (productValue.reward.subscription != null)
                {
                    // A subscription resets the icon scale to one, clears the bottom text and
                    // shows the subscription header object.
                    _itemIcon.transform.localScale = UnityEngine.Vector3.one;
                    text = "subscription_market_top_desc".Localize(new object[2]);
                    SetBottomText(string.Empty);
                    SubscriptionTopTextObject.SetActive(true);
                }
                // When the reward has neither an instant part nor a subscription, the top text is
                // set to null.
                SetTopText(text);
            }

            _itemIcon.SetLoadableSprite(productValue.icon);
            _itemIcon.SetNativeSize();

            InitPriceElement();
            UpdateStatusIcon();
        }

        public override void Dispose()
        {
            // base.Dispose drops DiscountSale. The handler removal below needs the payment
            // manager, so it is null-checked first.
            base.Dispose();
            var premiumElementData = PremiumElementData as MarketInAppData;
            if (premiumElementData != null && premiumElementData.PaymentManager != null)
                premiumElementData.PaymentManager.PricesInited -= InitPriceElement;
        }
    }
}
