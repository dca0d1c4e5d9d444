/*
 * Fills a premium market slot that opens an offerwall. It uses fixed localized texts, the fixed
 * "offerwall_icon" sprite key and the "Offerwall" price mode. Init saves the top text's anchored
 * position and moves it to y 6, and Dispose restores the position saved by the most recent Init.
 * OnClick invokes the delegate given at construction with no arguments.
 */
using System;
using Elravan.Common;
using Elravan.Locale;
using Rambo.Gui.Data;
using Elravan.Resources;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElementOfferwall : PremiumElementBase
    {
        private Action _offerwallClicked;
        private readonly Controllers.Elements.Market.PremiumElement _premiumElement;
        private RectTransform _topRectTransform;
        private Vector2 _oldTopRectPosition;
        /// <summary>
        /// Font size is fixed at 32 for the base class, unlike the sibling elements, which take it
        /// as a parameter.
        /// </summary>
        internal PremiumElementOfferwall(Controllers.Elements.Market.PremiumElement premiumElement, ref System.Action offerwallClicked, Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, RectTransform topRectTransform, PremiumItemPriceElement priceElement, System.Action updateStatusIcon, Text saleText)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, 32, bottomFont, bottomFontSize, saleText)
        {
            // The delegate is copied from the ref argument once.
            _offerwallClicked = offerwallClicked;
            _premiumElement = premiumElement;
            PremiumElementData = _premiumElement.Data;
            _topRectTransform = topRectTransform;
        }

        public override void Init()
        {
            _itemIcon.enabled = false;
            SetTopText("offerwall_click_to_get".Localize());
            // Saved before the move so Dispose can put the top text back.
            _oldTopRectPosition = _topRectTransform.anchoredPosition;
            // Only the y coordinate changes; x keeps its current value.
            _topRectTransform.anchoredPosition = new Vector2(_topRectTransform.anchoredPosition.x, 6);

            SetBottomText("free".Localize().ToUpper());

            ResourceStorage.Instance.GetPromise<UnityEngine.Sprite>("offerwall_icon").Then(OnIconLoaded);
            UpdateStatusIcon();
            // The label is "real" localized in its plural form for 1, then upper-cased.
            _priceElement.InitCommon("Offerwall", "real".LocalizeAsPlural(1).ToUpper());
        }

        public override void OnClick()
        {
            // The handler gets no item data.
            _offerwallClicked();
        }

        public override void Dispose()
        {
            _topRectTransform.anchoredPosition = _oldTopRectPosition;
        }
    }
}
