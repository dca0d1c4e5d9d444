/*
 * Wraps a Google Play purchase, either a live GooglePurchase or stored AndroidPaymentReceiptData,
 * as IPurchaseData with an order id, a signature and a JSON receipt. Both constructors route
 * through GenerateReceipt. It packs the signed purchase data and the signature, and adds price and
 * currency when SKU info is known.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Prime31;
using lanvetor.rambo.gameData;

namespace Elravan.Payments.Android
{
	class AndroidPurchaseData : IPurchaseData
	{
		public AndroidPurchaseData (GooglePurchase purchase, GoogleSkuInfo googleSkuInfo)
		{
			OrderId = purchase.orderId;
			Receipt = GenerateReceipt (purchase.originalJson, purchase.signature, googleSkuInfo);
			Signature = purchase.signature;
		}

		public AndroidPurchaseData (AndroidPaymentReceiptData data, GoogleSkuInfo skuInfo = null)
		{
			OrderId = data.orderId;
			Receipt = GenerateReceipt (data.data, data.signature, skuInfo);
			Signature = data.signature;
		}

		#region IPurchaseData

		public string OrderId { get; private set; }

		public string Receipt { get; private set; }

		public string Signature { get; private set; }

		#endregion

		string GenerateReceipt (string data, string signature, GoogleSkuInfo skuInfo)
		{
			Dictionary<string, object> recept = new Dictionary<string, object> {
				{ "data", data },
				{ "signature", signature }
			};

			if (skuInfo != null) {
				// priceAmountMicros is in millionths of the currency unit, so 1990000 becomes
				// 1.99f.
				recept.Add ("price", skuInfo.priceAmountMicros / 1000000f);
				recept.Add ("currency", skuInfo.priceCurrencyCode);
			}
            
			return JsonWriter.Serialize (recept);
		}
	}
}
