/*
 * Consumes a bought Google Play item so it can be bought again, finishing as a task with Complete
 * or Error. Subscriptions skip consumption and complete at once from Start.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Prime31;

namespace Elravan.Payments.Android
{
    class ConsumeAndroidPaymentTask : ICommonTask
    {
        private readonly InAppItem _inApp;

        public ConsumeAndroidPaymentTask(InAppItem inApp)
        {
            _inApp = inApp;
        }

        #region ICommonTask implementation

        public Action<ICommonTask> Complete { get; set; }

        public Action<ICommonTask> Error { get; set; }

        #endregion

        public void Start()
        {
			// Subscriptions complete without subscribing to any event, so the Clear in OnComplete
			// removes handlers that were never added.
			if (_inApp.Type == InAppItem.ProductType.Subscription) {
				OnComplete ();
				return;
			}

			Tracer.Log ("consuming payment " + _inApp.ProductId);

            GoogleIABManager.consumePurchaseSucceededEvent += OnConsumeSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent += OnConsumeFailed;

			GoogleIAB.consumeProduct(_inApp.ProductId);
        }

		void OnConsumeSucceeded (GooglePurchase googlePurchase)
		{
			Tracer.Log ("consume success for " + googlePurchase.productId);

			// Consume success is a global event, so results for other products are logged but
			// otherwise ignored.
			if (googlePurchase.productId != _inApp.ProductId) {
				return;
			}

			OnComplete ();
		}

		void OnComplete ()
		{
			Clear ();

			if (Complete != null) {
				Complete (this);
			}	
		}

        /// <summary>
        /// The failure carries no product id, so any consume failure ends this task.
        /// </summary>
        void OnConsumeFailed(string error)
        {
			Tracer.Log ("consume failed: " + error);

			Clear ();

			if (Error != null) {
                Error(this);
            }
        }

        public void Stop()
        {
            Clear();
        }

        void Clear()
        {
			GoogleIABManager.consumePurchaseSucceededEvent -= OnConsumeSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent -= OnConsumeFailed;
        }
    }
}
