/*
 * Holds the price and click logic shared by in-app market elements. InitPriceElement shows a
 * waiting state and subscribes UpdatePriceElementValue to PricesInited when store prices are not
 * loaded yet; otherwise it fills the price at once. UpdatePriceElementValue finds the store item
 * whose ProductId equals the entry's DefId and records ProductId. It then looks for a DiscountSale
 * key whose value is that DefId, to show a sale price. OnClick fires only after ProductId has been
 * set, so clicks made before prices load do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elravan.Common;
using Elravan.Locale;
using Elravan.Payments;
using Elravan.Resources;
using Rambo.Gui.Data;
using Rambo.SharedLogic;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public abstract class PremiumElementInAppBase : PremiumElementBase
    {
        private readonly System.Action<string> _inAppClicked;
        /// <summary>
        /// Maps a sale product id (the key) to the regular product id it replaces (the value), as
        /// the lookup in UpdatePriceElementValue reads it.
        /// </summary>
        public Dictionary<string, string> DiscountSale;
        protected GameObject BonusObject;
        protected Text BonusText;
        protected GameObject SubscriptionTopTextObject;
        protected Text SubscriptionTopText;
        protected ISharedLogic Logic;

        /// <summary>
        /// Stays null until a store item matching DefId is found.
        /// </summary>
        protected string ProductId
        {
            get;
            set;
        }

        protected PremiumElementInAppBase(MarketElementData data
            , ref System.Action<string> inAppClicked
            , int fontSize
            , Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, Text subscriptionTopText, GameObject subscriptionTopTextObject, PremiumItemPriceElement priceElement
            , System.Action updateStatusIcon
            , ISharedLogic logic
            , Text saleText
            , Text bonusText
            , GameObject bonusObject
            , DispatchingDictionary<string, string, string> discountSale = null)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, fontSize, bottomFont, bottomFontSize, saleText)
        {
            PremiumElementData = data;
            // The delegate is copied as it stands at construction.
            _inAppClicked = inAppClicked;
            DiscountSale = discountSale;
            BonusText = bonusText;
            BonusObject = bonusObject;
            SubscriptionTopTextObject = subscriptionTopTextObject;
            SubscriptionTopText = subscriptionTopText;
            Logic = logic;
        }

        public void InitPriceElement()
        {
            var data = PremiumElementData as MarketInAppData;
            if (data == null || data.PaymentManager == null) return;

            if (!data.PaymentManager.PricesInitialized)
            {
                data.PaymentManager.PricesInited -= UpdatePriceElementValue;
                // Removing the handler before adding it leaves a single subscription, however
                // often this runs before prices arrive.
                data.PaymentManager.PricesInited += UpdatePriceElementValue;
                // A "Wait" state with an empty label stays until PricesInited fires.
                _priceElement.InitCommon("Wait", string.Empty, null);
                return;
            }
            
            UpdatePriceElementValue();
        }

        private void UpdatePriceElementValue()
        {
            var premiumElementData = PremiumElementData as MarketInAppData;
            var inAppItem = premiumElementData.PaymentManager.InAppItems.FirstOrDefault(item => item.ProductId == premiumElementData.DefId);
            ProductId = inAppItem == null ? null : inAppItem.ProductId;
            // When the store lacks the product, ProductId is cleared and the price element keeps
            // its previous state.
            if (inAppItem == null)
                return;

            InAppItem saleInAppItem = null;
            if (DiscountSale != null)
            {
                // When nothing matches, the default pair has a null Key, which the next check
                // catches. Example: DiscountSale {"B": "A"} with DefId "A" selects store item "B"
                // as the sale item.
                var kvp = DiscountSale.FirstOrDefault(p => p.Value == premiumElementData.DefId);
                if (kvp.Key != null)
                    saleInAppItem = premiumElementData.PaymentManager.InAppItems.FirstOrDefault(item => item.ProductId == kvp.Key);
            }

            // If the sale product is not in the store, the plain price is shown.
            if (saleInAppItem != null)
                _priceElement.InitSale("Real", inAppItem.PriceLabel, saleInAppItem.PriceLabel);
            else
                _priceElement.InitCommon("Real", inAppItem.PriceLabel);
        }

        public override void OnClick()
        {
            if (_inAppClicked != null && ProductId != null)
                _inAppClicked(ProductId);
        }
        
        public override void Dispose()
        {
            // Empties the dictionary itself as well as dropping the reference.
            if (DiscountSale != null)
            {
                DiscountSale.Clear();
                DiscountSale = null;
            }
        }
    }
}
