/*
 * Records a purchase locally and completes at once, without a store call. Start builds an order
 * id, appends the new UnityPurchaseData to the JSON list saved in PlayerPrefs, passes the data to
 * the receiver and raises Complete. Error is never raised, and Stop does nothing.
 */
using Elravan.Common;
using Elravan.Log;
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using Rambo.Configuration;

namespace Elravan.Payments.Unity
{
    class UnityPurchaseTask : ICommonTask
    {
        private readonly string _productId;

        private readonly IDataReceiver<IPurchaseData> _purchaseDataReceiver;

        public UnityPurchaseTask(string productId, IDataReceiver<IPurchaseData> purchaseDataReceiver)
        {
            _productId = productId;
            _purchaseDataReceiver = purchaseDataReceiver;
        }

        #region ITask implementation
        public Action<ICommonTask> Complete { get; set; }

        public Action<ICommonTask> Error { get; set; }

        public void Start()
        {
            // The order id joins the seconds since the Unix epoch, printed with their fraction, to
            // a random number from 1000 to 9998, because Range's upper bound is exclusive for
            // ints.
            string orderId = string.Format("{0}{1}",
                DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1)).TotalSeconds,
                UnityEngine.Random.Range(1000, 9999));

            UnityPurchaseData data = new UnityPurchaseData(_productId, orderId, "sig");


            string savedpurchasesJson = PlayerPrefs.GetString(UnityPaymentManager.SavedPurchaseDataKey);
            List<UnityPurchaseData> all = new List<UnityPurchaseData>();

            if (!string.IsNullOrEmpty(savedpurchasesJson))
            {
                all = JsonReader.Deserialize<UnityPurchaseData[]>(savedpurchasesJson).ToList();
            }

            all.Add(data);

            // Existing saved purchases are kept and the new one is appended, so several unconsumed
            // purchases can build up in the list.
            PlayerPrefs.SetString(UnityPaymentManager.SavedPurchaseDataKey, 
                JsonWriter.Serialize(all));

            _purchaseDataReceiver.Data = data;

            if (Complete != null)
            {
                Complete(this);
            }
        }

        public void Stop()
        {
        }
        #endregion

    }
}
