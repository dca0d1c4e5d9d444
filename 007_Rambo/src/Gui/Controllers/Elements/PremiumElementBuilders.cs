/*
 * Fills a premium market slot for a builders offer taken from MarketBuildersData. The title,
 * description and image keys come from the builders model's definition. The price is the "real"
 * entry of the model's instant upgrade cost at the moment Init runs. The icon sprite loads through
 * a promise, and OnClick hands the whole model to the delegate given at construction.
 */
using System;
using Elravan.Locale;
using Rambo.Gui.Data;
using Rambo.Models;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElementBuilders : PremiumElementBase
    {
        private readonly Action<BuildersBaseModel> _builderClicked;

        public PremiumElementBuilders(MarketElementData data, ref Action<BuildersBaseModel> bulderClicked, int fontSize, Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, PremiumItemPriceElement priceElement, Action updateStatusIcon)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, fontSize, bottomFont, bottomFontSize)
        {
            PremiumElementData = data;
            _builderClicked = bulderClicked;
        }

        public override void Init()
        {
            // The icon is hidden before the data check, so it ends up hidden even when the data is
            // not MarketBuildersData.
            _itemIcon.enabled = false;
            var premiumElementData = PremiumElementData as MarketBuildersData;
            if (premiumElementData == null) return;
            
            SetTopText(premiumElementData.BuildersBaseModel.Def.marketTitle.Localize().ToUpper());
            
            SetBottomText(premiumElementData.BuildersBaseModel.Def.marketDescription.Localize());

            // The cost is read once here and is not refreshed until Init runs again.
            _priceElement.InitCommon("Price", premiumElementData.BuildersBaseModel.GetInstantUpgradeCost()["real"].ToString(), null);

            // The lambda only forwards the loaded sprite to OnIconLoaded once the promise
            // resolves.
            ResourceStorage.Instance.GetPromise<UnityEngine.Sprite>(premiumElementData.BuildersBaseModel.Def.marketImage).Then(s =>
            {
                OnIconLoaded(s);
            });
            UpdateStatusIcon();
        }

        public override void OnClick()
        {
            var premiumElementData = PremiumElementData as MarketBuildersData;
            if (premiumElementData == null) return;
            // The handler receives the model itself rather than a def id.
            _builderClicked(premiumElementData.BuildersBaseModel);
        }
    }
}
