/*
 * Prices in-app items from the game definitions and replays purchases that were saved in
 * PlayerPrefs but not yet consumed. Init runs the base setup, fills price, label and currency for
 * each item that has both a product entry and a value entry, then marks payments as inited and
 * raises OnPricesInited. When game data arrives, the saved JSON list is read, a queued payment is
 * created for each known product with its purchase data preset, and then the queue is started.
 * Purchase creates one payment and starts the queue, but only after initialisation and only while
 * no task is running.
 */
using Rambo.Configuration;
using Elravan.Log;

using lanvetor.rambo.gameData;
using System.Linq;

using UnityEngine;
using JsonFx.Json;

namespace Elravan.Payments.Unity
{
    class UnityPaymentManager : PaymentManager
    {
        /// <summary>
        /// PlayerPrefs key shared with UnityPurchaseTask, which appends to the list, and
        /// ConsumeUnityPaymentTask, which removes from it.
        /// </summary>
        public const string SavedPurchaseDataKey = "UnitySavedPurchases";

        public override void Init()
        {
            base.Init();

            foreach (InAppItem inAppItem in base.InAppItems)
            {
                if (!_logic.Defs.products.ContainsKey(inAppItem.ProductId))
                    continue;
                string storeIDkey = _logic.Defs.products[inAppItem.ProductId].valueId;
                if (!_logic.Defs.productValues.ContainsKey(storeIDkey))
                    continue;
                
                float usdPrice = _logic.Defs.productValues[storeIDkey].usdPrice;
                // The label divides by 100 while Price keeps the raw value: 499 gives the label
                // "4.99 $" and a Price of 499.
                inAppItem.PriceLabel = string.Format("{0:0.00} $", usdPrice / 100f);
                inAppItem.Price = (long)usdPrice;
                inAppItem.Currency = "USD";
            }

            _paymentsInited = true;
            OnPricesInited();
        }

        protected override void InitWithData(GameData gameData)
        {
            base.InitWithData(gameData);

            TryGetSavedPurchaseData();
        }

        private void TryGetSavedPurchaseData()
        {
            string savedpurchasesJson = PlayerPrefs.GetString(SavedPurchaseDataKey);

            if (string.IsNullOrEmpty(savedpurchasesJson))
                return;

            UnityPurchaseData[] unconsumedPurchased = JsonReader.Deserialize<UnityPurchaseData[]>(savedpurchasesJson);

            ProcessPurchases(unconsumedPurchased);
        }
        
        private void ProcessPurchases(UnityPurchaseData[] purchases)
        {
            var tasks = _queue.GetAllTasks();

            foreach (UnityPurchaseData purchase in purchases)
            {
                Tracer.Log("Unconsumed purchase: " + purchase.ProductId);

                IPayment payment = tasks.FirstOrDefault(p => p.ProductId == purchase.ProductId);
                if (payment != null)
                    return;

                InAppItem inAppItem;
                // Purchases whose product id has no matching in-app item are skipped.
                if (!TryGetInAppItem(purchase.ProductId, out inAppItem))
                    continue;

                IPayment newPayment = CreatePayment(inAppItem);
                // The saved purchase is given to the new payment as its purchase data before any
                // state data is filled.
                newPayment.PurchaseDataReceiver.Data = purchase;
                TryFillStateData(newPayment);
            }

            TryStartQueue();
        }

        public override IPayment Purchase(string productId)
        {
            if (!Inited)
            {
                Tracer.LogWarning("PaymentManager not inited");
                OnFailed(null);
                return null;
            }
            // Only one payment may run at a time; a second request fails through OnFailed(null)
            // and returns null.
            if (_queue.GetRunningTasks().Count != 0)
            {
                Tracer.Log("Payment in progress", TagType.QA);
                OnFailed(null);
                return null;
            }

            InAppItem inAppItem;
            if (TryGetInAppItem(productId, out inAppItem))
            {
                IPayment payment = CreatePayment(inAppItem);

                _queue.Start();

                return payment;
            }

            return null;
        }

        protected override IPayment CreatePayment(InAppItem inAppItem)
        {
            UnityPaymentFactory unityPaymentFactory = new UnityPaymentFactory(inAppItem, _offerEventHandler);
            _logic.ShareContainer(unityPaymentFactory);

            Payment unityPayment = new Payment(unityPaymentFactory);

            AddToQueue(unityPayment);

            return unityPayment;
        }

        protected override string GetProductIdFromPendingPayment(PendingPaymentData payment)
        {
            // Pending payments without android data yield no product id, and IsEqual below returns
            // false for them.
            return payment.android == null ? null : payment.android.productId;
        }

        protected override bool IsEqual(PendingPaymentData data, IPayment payment)
        {
            return data.android != null && data.android.productId == payment.ProductId;
        }
    }

}
