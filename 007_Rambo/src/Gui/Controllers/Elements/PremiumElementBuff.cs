/*
 * Fills a premium market slot with a buff offer and forwards clicks on it. Init reads the buff
 * definition from MarketBuffData and sets the upper-cased localized name, the description and the
 * price. It then requests the icon sprite asynchronously and refreshes the status icon. OnClick
 * passes the entry's def id and buff to the delegate given at construction. Both methods do
 * nothing when the data is not a MarketBuffData or has no buff.
 */
using JsonFx.Json;
using Elravan.Locale;
using Rambo.Gui.Data;
using Elravan.Resources;
using lanvetor;
using lanvetor.rambo.defData;
using UnityEngine;
using UnityEngine.UI;

namespace Rambo.Gui.Controllers.Elements
{
    public class PremiumElementBuff : PremiumElementBase
    {
        /// <summary>
        /// Receives the def id and buff on click; it is copied from the ref argument once, in the
        /// constructor.
        /// </summary>
        private System.Action<string, BuffDef> _buffClicked;

        public PremiumElementBuff(MarketElementData data, ref System.Action<string, BuffDef> buffClicked, int fontSize, Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, PremiumItemPriceElement priceElement, System.Action updateStatusIcon)
            : base(itemIcon, bottomText, topText, priceElement, updateStatusIcon, fontSize, bottomFont, bottomFontSize)
        {
            PremiumElementData = data;
            _buffClicked = buffClicked;
        }

        public override void Init()
        {
            var premiumElementData = PremiumElementData as MarketBuffData;
            if (premiumElementData == null || premiumElementData.Buff == null)
                return;
            
            // The item icon is hidden before its sprite is requested below.
            _itemIcon.enabled = false;

            var _buffDef = premiumElementData.Buff;

            SetTopText(_buffDef.name.Localize().ToUpper());
            
            SetBottomText(_buffDef.desc.Localize());

            // The shown price is the buff's buyCost entry under the "real" key, formatted with
            // ToString.
            _priceElement.InitCommon("Price", _buffDef.buyCost["real"].ToString(), null);

            var resource = ResourceStorage.Instance.Get<UnityEngine.Sprite>(_buffDef.icon);
            // The sprite arrives through the OnIconLoaded callback, possibly after Init returns,
            // so the status icon below can update before the icon shows.
            resource.GetAsset(OnIconLoaded);
            UpdateStatusIcon();
        }

        public override void OnClick()
        {
            var premiumElementData = PremiumElementData as MarketBuffData;
            if (premiumElementData == null || premiumElementData.Buff == null)
                return;
            
            // DefId goes along with the buff so the handler can tell which market entry was
            // clicked.
            _buffClicked(premiumElementData.DefId, premiumElementData.Buff);
        }
    }
}
