/*
 * Handles a purchase through Unity's purchasing flow by building a task queue in Start. The steps
 * in the queue depend on whether a server purchase id and store purchase data are already known.
 * The constructor fills OrderId, Signature and Receipt from a locally built receipt.
 * SePurchaseData later overwrites all three with the store's data. Queued tasks feed each other:
 * the receipt check reads the receipt from the purchase task, and the status check reads the
 * purchase id from the receipt check. The queue's completion and error events go to the base class
 * handlers.
 */
namespace Elravan.Payments.Unity
{
    using Common;
    using Log;
    using global::Rambo.Statistic;
    using global::Rambo.SharedLogic;
    using global::Rambo.Configuration;
    using System;
    using System.Collections.Generic;
    using global::Rambo.Common;
    using UnityEngine;
    using JsonFx.Json;

    internal class UnityPayment : Payment
    {
        UnityPurchaseData _purchaseData;

        public UnityPayment(ISharedLogic logic, string productId, InAppItem inAppItem, IOfferEventHandler offerEventHandler)
            : base(logic, productId, inAppItem, offerEventHandler)
        {
            // Joins the seconds since the Unix epoch, which may include a fraction, with a random
            // number from 1000 to 9998. There is no separator between the two parts.
            OrderId = (DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1))).TotalSeconds + "" + UnityEngine.Random.Range(1000, 9999);
            var data = new Dictionary<string, object>();
            var info = new Dictionary<string, string>
			{
				{"productId", ProductId},
				{"orderId", OrderId},
				{"packageName", Config.Instance.ApplicationId },
				{"purchaseToken", "tkn"},
			};
            // The info dictionary is serialized on its own first, so the receipt is a JSON object
            // whose "data" field is itself a JSON string.
            data.Add("data", JsonWriter.Serialize(info));
            Signature = "sig";
            data.Add("signature", Signature);
            Receipt = JsonWriter.Serialize(data);
        }

        public void SePurchaseData(UnityPurchaseData purchaseData)
        {
            _purchaseData = purchaseData;
            OrderId = purchaseData.OrderId;
            Signature = purchaseData.Signature;
            Receipt = purchaseData.Receipt;
        }

        public override void Start()
        {

            // A new queue is created on each Start and wired to the base OnComplete and OnError
            // handlers.
            _taskQueue = new LoggableTaskQueue<ICommonTask>(1, TaskQueueMode.StopOnError, TagType.Inapp);
            _taskQueue.Complete += OnComplete;
            _taskQueue.Error += OnError;
            // With neither a purchase id nor store data, the full flow runs: store purchase,
            // receipt check, consume, then status check.
            if (PurchaseId == null && _purchaseData == null)
            {
                var purchaseTask = new UnityPurchaseTask(ProductId);
                // When the store purchase completes, its data replaces OrderId, Signature and
                // Receipt before the receipt check runs.
                purchaseTask.Complete += (task) =>
                {
                    SePurchaseData(purchaseTask.PurchaseData);
                };
                _taskQueue.Add(purchaseTask);
                CheckReceiptTask checkReceiptTask = new CheckReceiptTask(_logic, Config.Instance.Platform, purchaseTask);
                _taskQueue.Add(checkReceiptTask);
                var consumeTask = new ConsumeUnityPaymentTask(ProductId);
                _taskQueue.Add(consumeTask);
                CheckStatusTask checkStatusTask = new CheckStatusTask(_logic, checkReceiptTask, _offerEventHandler, GetCurrency(), GetPrice());
                _taskQueue.Add(checkStatusTask);
            }
            else if (PurchaseId == null && _purchaseData != null)
            {
                // Store data exists but the server has no purchase id yet, so the stored Receipt
                // is verified directly.
                var receiptProvider = new ReceiptProvider(Receipt);
                var checkReceiptTask = new CheckReceiptTask(_logic, Config.Instance.Platform, receiptProvider);
                // If the server reports that the order already exists, the purchase is consumed
                // right away outside the queue. The queue stops on this error, so its own consume
                // task would never run.
                checkReceiptTask.Error += (task) =>
                {
                    if (checkReceiptTask.ErrorMessage != OrderAlreadyExists)
                        return;
                    var consumePaymentTask = new ConsumeUnityPaymentTask(ProductId);
                    consumePaymentTask.Start();
                };
                _taskQueue.Add(checkReceiptTask);
                var consumeTask = new ConsumeUnityPaymentTask(ProductId);
                _taskQueue.Add(consumeTask);
                CheckStatusTask checkStatusTask = new CheckStatusTask(_logic, checkReceiptTask, _offerEventHandler, GetCurrency(), GetPrice());
                _taskQueue.Add(checkStatusTask);
            }
            else if (PurchaseId != null && _purchaseData != null)
            {
                // Both id and data are known, so the receipt check is skipped: the purchase is
                // consumed, then its status is checked by id.
                var consumeTask = new ConsumeUnityPaymentTask(ProductId);
                _taskQueue.Add(consumeTask);
                var purchaseIdProvider = new PurchaseIdProvider(PurchaseId.Value);
                CheckStatusTask checkStatusTask = new CheckStatusTask(_logic, purchaseIdProvider, _offerEventHandler, GetCurrency(), GetPrice());
                _taskQueue.Add(checkStatusTask);
            }
            else if (PurchaseId != null && _purchaseData == null)
            {
                // Only a purchase id is known, so only the status check runs.
                var purchaseIdProvider = new PurchaseIdProvider(PurchaseId.Value);
                CheckStatusTask checkStatusTask = new CheckStatusTask(_logic, purchaseIdProvider, _offerEventHandler, GetCurrency(), GetPrice());
                _taskQueue.Add(checkStatusTask);
            }
            _taskQueue.Start();
        }
    }
}
