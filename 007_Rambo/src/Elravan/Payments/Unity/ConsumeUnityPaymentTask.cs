/*
 * Consumes a locally saved purchase by removing the first saved entry with a matching product id
 * from the JSON list stored in PlayerPrefs under the manager's key, then writing the shortened
 * list back. Start finishes synchronously: a match calls Complete, while a missing key, an empty
 * string or no matching entry calls Error. Clear has no body, so Stop does nothing.
 */
using Elravan.Common;
using Elravan.Log;
using System;
using System.Linq;
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

namespace Elravan.Payments.Unity
{
    class ConsumeUnityPaymentTask : ICommonTask
    {
        private readonly string _productId;

        public ConsumeUnityPaymentTask(string productId)
        {
            _productId = productId;
        }

        public Action<ICommonTask> Complete { get; set; }
        public Action<ICommonTask> Error { get; set; }

        public void Start()
        {
            Tracer.Log("consuming payment " + _productId);

            if (PlayerPrefs.HasKey(UnityPaymentManager.SavedPurchaseDataKey))
            {
                string savedpurchasesJson = PlayerPrefs.GetString(UnityPaymentManager.SavedPurchaseDataKey);
                List<UnityPurchaseData> all = new List<UnityPurchaseData>();

                if (!string.IsNullOrEmpty(savedpurchasesJson))
                {
                    all = JsonReader.Deserialize<UnityPurchaseData[]>(savedpurchasesJson).ToList();
                    // Only the first match is removed, so with two saved purchases of the same
                    // product one stays in the list for a later consume.
                    UnityPurchaseData already = all.FirstOrDefault(p => p.ProductId == _productId);

                    if (already != null)
                    {
                        all.Remove(already);
                        PlayerPrefs.SetString(UnityPaymentManager.SavedPurchaseDataKey, JsonWriter.Serialize( all));
                        OnConsumeSucceeded();
                        return;
                    }
                }

                // Reached when the list is empty or has no entry for this product; both cases
                // report the same message as a missing key.
                OnConsumeFailed("empty prefs");
            }
            else
            {
                OnConsumeFailed("empty prefs");
            }

        }

        private void OnConsumeSucceeded()
        {
            Tracer.Log("consume success for " + _productId);

            Clear();
            if (Complete != null)
            {
                Complete(this);
            }
        }

        private void OnConsumeFailed(string error)
        {
            Tracer.Log("consume failed: " + error);

            Clear();
            if (Error != null)
            {
                Error(this);
            }
        }

        public void Stop()
        {
            Clear();
        }

        void Clear()
        {

        }

    }
}
