// Stand-in for Prime31's Google Play billing (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo): unpaid, a purchase fails with "billing unavailable" unless a test granted it.
using System;
using System.Collections.Generic;
using Sdk;

namespace Prime31
{
	public class GooglePurchase
	{
		public string orderId { get; set; }

		public string productId { get; set; }

		public string originalJson { get; set; }

		public string signature { get; set; }
	}

	public class GoogleSkuInfo
	{
		public long priceAmountMicros { get; set; }

		public string priceCurrencyCode { get; set; }
	}

	public static class GoogleIABManager
	{
		public static event Action<GooglePurchase> purchaseSucceededEvent;

		public static event Action<string, int> purchaseFailedEvent;

		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

		public static event Action<string> consumePurchaseFailedEvent;

		internal static void PurchaseSucceeded(GooglePurchase purchase)
		{
			var handler = purchaseSucceededEvent;
			if (handler != null)
				handler(purchase);
		}

		internal static void PurchaseFailed(string error, int response)
		{
			var handler = purchaseFailedEvent;
			if (handler != null)
				handler(error, response);
		}

		internal static void ConsumeSucceeded(GooglePurchase purchase)
		{
			var handler = consumePurchaseSucceededEvent;
			if (handler != null)
				handler(purchase);
		}

		internal static void ConsumeFailed(string error)
		{
			var handler = consumePurchaseFailedEvent;
			if (handler != null)
				handler(error);
		}
	}

	public static class GoogleIAB
	{
		/// <summary>Google Play's BILLING_UNAVAILABLE response.</summary>
		private const int BillingUnavailable = 3;

		private static readonly Dictionary<string, GooglePurchase> _granted = new Dictionary<string, GooglePurchase>();
		private static readonly Dictionary<string, GooglePurchase> _owned = new Dictionary<string, GooglePurchase>();

		/// <summary>
		/// For tests only: the next purchase of this product succeeds, as a test purchase (Google Play's purchase JSON
		/// with purchaseType 0, unsigned), which this purchase is.
		/// </summary>
		public static GooglePurchase GrantPurchaseForTest(string productId)
		{
			var orderId = "GPA.test." + Guid.NewGuid().ToString("N");
			var purchase = new GooglePurchase
			{
				orderId = orderId,
				productId = productId,
				originalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + productId + "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
					+ ",\"purchaseState\":0,\"purchaseToken\":\"" + orderId + "\",\"purchaseType\":0}",
				signature = "",
			};
			_granted[productId] = purchase;
			return purchase;
		}

		public static void purchaseProduct(string sku, string oldSku = null)
		{
			GooglePurchase purchase;
			if (!_granted.TryGetValue(sku, out purchase))
			{
				SdkLog.Info("GoogleIAB", "purchase " + sku + ": billing unavailable");
				// This failure and the success below are raised inside purchaseProduct; Prime31
				// raises them later, once Google Play's purchase flow ends.
				GoogleIABManager.PurchaseFailed("Billing is unavailable", BillingUnavailable);
				return;
			}

			_granted.Remove(sku);
			_owned[sku] = purchase;
			GoogleIABManager.PurchaseSucceeded(purchase);
		}

		/// <summary>
		/// Answers before the call returns, and only for a product bought here after a grant;
		/// Prime31 consumes anything the Google account owns.
		/// </summary>
		public static void consumeProduct(string sku)
		{
			GooglePurchase purchase;
			if (!_owned.TryGetValue(sku, out purchase))
			{
				GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
				return;
			}

			_owned.Remove(sku);
			GoogleIABManager.ConsumeSucceeded(purchase);
		}
	}
}
