/*
 * Shows a market offer slot supplied by the IScientificRevenueService. Init reads the slot's sku
 * and title, its bonus adjustment and its "Real" redemption value. It also reads an optional
 * "extra" JSON that can supply an icon image and an original sku for a discount mapping. The icon
 * is loaded asynchronously. If the loader is still pending at Dispose, it is disposed there. A
 * click first notifies the service, then saves the slot's paywall data on the server, and only in
 * that server callback runs the base click handling.
 */
namespace Rambo.Gui.Controllers
{
    using System;
    using System.Collections.Generic;
    using Elravan.Common.Resources;
    using Elravan.Log;
    using Elravan.Payments;
    using Elravan.Resources;
    using Rambo.Gui.Controllers.Elements;
    using Rambo.Gui.Data;
    using Rambo.Services.ModelServices;
    using Rambo.SharedLogic;
    using UnityEngine;
    using UnityEngine.UI;

    public class PremiumElementSrInApp : PremiumElementInAppBase
    {
        private InAppItem _inAppItem;
        private InAppItem _discountItem;
        /// <summary>
        /// This is the key read from the slot's redemptionValue for the gold amount.
        /// </summary>
        private const string _goldId = "Real";

        private IResource<Sprite>                   _loader;
        private MarketSrInAppData                   _srData;
        private IScientificRevenueService           _srService;


        public PremiumElementSrInApp( IScientificRevenueService srService, MarketElementData data, ref Action<string> inAppClicked, int fontSize,
        Image itemIcon, Text bottomText, Font bottomFont, int bottomFontSize, Text topText, Text subscriptionTopText, GameObject subscriptionTopTextObject,
        PremiumItemPriceElement priceElement, Action updateStatusIcon, ISharedLogic logic, Text saleText, Text bonusText,GameObject bonusObject )
        : base( data, ref inAppClicked, fontSize, itemIcon, bottomText, bottomFont, bottomFontSize, topText, subscriptionTopText, subscriptionTopTextObject,
            priceElement, updateStatusIcon, logic, saleText, bonusText, bonusObject, null)
        {
            _srService  = srService;
        }

        public override void Init()
        {
            _srData = PremiumElementData as MarketSrInAppData;
            
            // Any other kind of element data leaves this element uninitialized.
            if ( _srData == null )
                return;

            ProductId = _srData.Slot.sku;
            SetBottomText( _srData.Slot.title );

            // A non-numeric adjustment is still shown as "+ text", but it subtracts nothing
            // because bonus stays 0.
            int bonus = 0;
            if ( string.IsNullOrEmpty( _srData.Slot.adjustment ) )
            {
                _saleText.gameObject.SetActive( false );
                BonusObject.SetActive( false );
            }
            else
            {
                BonusObject.SetActive( true );
                BonusText.text = "+ " + _srData.Slot.adjustment;
                int.TryParse( _srData.Slot.adjustment, out bonus );
            }            
            // The top text shows the amount without the bonus. For example, a redemption value of
            // 1100 with an adjustment of "100" shows 1000 on top and "+ 100" in the bonus label.
            var val = _srData.Slot.redemptionValue[_goldId] - bonus;
            SetTopText( val.ToString( "D" ) );

            if ( !string.IsNullOrEmpty( _srData.Slot.extra ) )
            {
                // Unescapes \" into " and turns ; into , before parsing. For example,
                // {\"img\":\"a\";\"OriginalSku\":\"b\"} becomes {"img":"a","OriginalSku":"b"}.
                var extra = _srData.Slot.extra.Replace( "\\\"", "\"" ).Replace( ";", "," );
                Dictionary<string, string> json = null;

                // A parse failure is only logged; json stays null and is handled by the check
                // below.
                try
                {
                    json = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, string>>( extra );
                }
                catch ( Exception excep )
                {
                    Tracer.LogError( string.Format( "excep: {0}", excep ), TagType.Payments );
                    Tracer.LogError( string.Format( "json: {0}", extra ), TagType.Payments );
                }

                if ( json != null && json.ContainsKey( "OriginalSku" ) )
                {
                    // Maps the original sku to this slot's def id. This mapping is set even when
                    // the image key turns out to be missing.
                    DiscountSale = new Dictionary<string, string>{ { json["OriginalSku"], _srData.DefId } };
                }

                // Without an "img" key, Init returns here, so UpdateStatusIcon and
                // InitPriceElement are skipped.
                if ( json == null || !json.ContainsKey( "img" ) )
                {
                    Tracer.LogError( "Can't parse scientificrevenue extra: " + _srData.Slot.extra, TagType.Payments );
                    return;
                }
                else
                {
                    _loader = ResourceStorage.Instance.Get<Sprite>( json["img"] );
                    _loader.GetAsset( OnSpriteLoaded );
                }
            }

            // Reached when extra is empty or when the image load has started.
            UpdateStatusIcon();
            InitPriceElement();

        }

        private void OnSpriteLoaded( Sprite sprite )
        {
            _itemIcon.sprite = sprite;
            _itemIcon.SetNativeSize();
            // Clearing the loader marks loading as finished, so Dispose will not dispose it again.
            _loader = null;
        }

        public override void OnClick()
        {
            _srService.Notifier.NotifyPurchaiseStarted( _srData.PaymentWallId, _srData.Slot.displayPosition );
            // The base click, which raises the in-app click, runs only after the server has saved
            // the slot's data.
            Logic.ServerCommands.SetSrPaymentData( _srData.PaymentWallId, _srData.Slot.displayPosition, () => { base.OnClick(); } );
        }

        public override void Dispose()
        {
            base.Dispose();
            if ( _loader != null )
            {
                _loader.Dispose();
            }
        }
    }
}
