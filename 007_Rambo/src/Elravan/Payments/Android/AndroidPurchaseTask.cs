/*
 * Runs one Google Play purchase flow for a single product, optionally replacing an older product
 * id. Start subscribes to the global GoogleIABManager success and failure events and then asks
 * GoogleIAB to buy. Whichever event settles the task first calls Clear to unsubscribe both
 * handlers, then raises Complete or Error. On success, the built AndroidPurchaseData goes to the
 * data receiver. On an already-owned or lost-purchase failure, the inventory callback runs so the
 * pending purchase can be handled another way.
 */
using Elravan.Common;
using Elravan.Log;
using Prime31;
using System;

namespace Elravan.Payments.Android
{
	class AndroidPurchaseTask : IAndroidPurchaseTask
	{
		const int ItemAlreadyOwnedResponse = 7;
		const int LostPurchaseResponse = -1002;

		readonly GoogleSkuInfo _googleSkuInfo;
		/// <summary>
		/// Product identifier
		/// </summary>
		readonly string _productId;
		/// <summary>
		/// Identifier of old product that should be replaced
		/// </summary>
		readonly string _oldProductId;
		readonly Action _queryInventoryCallback;
		readonly IDataReceiver<IPurchaseData> _purchaseDataReceiver;

		public AndroidPurchaseTask (string productId, GoogleSkuInfo googleSkuInfo, Action queryInventoryCallback, IDataReceiver<IPurchaseData> purchaseDataReceiver)
        {
			_productId = productId;
			_googleSkuInfo = googleSkuInfo;
			_queryInventoryCallback = queryInventoryCallback;
			_purchaseDataReceiver = purchaseDataReceiver;
        }

		public AndroidPurchaseTask (string productId, string oldProductId, GoogleSkuInfo googleSkuInfo, Action queryInventoryCallback, IDataReceiver<IPurchaseData> purchaseDataReceiver) : this (productId, googleSkuInfo, queryInventoryCallback, purchaseDataReceiver)
        {
            _oldProductId = oldProductId;
        }

		#region ICommonTask implementation

		public Action<ICommonTask> Complete { get; set; }

		public Action<ICommonTask> Error { get; set; }

		#endregion

		#region IAndroidPurchaseTask implementation

		public int LastErrorResponseCode { get; private set; }

		public GooglePurchase Purchase { get; private set; }

		public void Start ()
		{
			GoogleIABManager.purchaseSucceededEvent += OnPurchaseSucceeded;
			GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;

			GoogleIAB.purchaseProduct(_productId, _oldProductId);
		}

		public void Stop ()
		{
			Clear ();
		}

		void Clear ()
		{
			GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSucceeded;
			GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
		}

		void OnPurchaseSucceeded (GooglePurchase purchase)
		{
			// The success event is global, so purchases of other products are ignored and the task
			// stays subscribed.
			if (purchase.productId != _productId) {
				return;
			}

			Purchase = purchase;
			// The receiver gets the data before Complete fires, so completion handlers can read
			// it.
			_purchaseDataReceiver.Data = new AndroidPurchaseData (purchase, _googleSkuInfo);

			Clear ();
            
			if (Complete != null) {
				Complete (this);
			}
		}

		void OnPurchaseFailed (string errorMessage, int response)
		{
            LastErrorResponseCode = response;

			Tracer.Log("OnPurchaseFailed: response = " + response + ", message = " + errorMessage);

			Clear ();
            
			if (Error != null) {
				Error (this);
			}

			// Error has already been raised at this point; for these two codes the inventory query
			// follows it.
			if(response == ItemAlreadyOwnedResponse || response == LostPurchaseResponse)
			{
                Tracer.Log("OnPurchaseFailed: Trying to query inventory to process lost purchase");
				if (_queryInventoryCallback != null) {
					_queryInventoryCallback();
				}
			}
		}

		#endregion
	}
}
