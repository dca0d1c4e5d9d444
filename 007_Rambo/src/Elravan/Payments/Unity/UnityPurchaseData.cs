/*
 * Holds one purchase's product id, order id and signature, and builds a JSON receipt from them on
 * the first read of Receipt, then caches the result.
 */
using Rambo.Configuration;
using System.Collections.Generic;
using JsonFx.Json;

namespace Elravan.Payments.Unity
{
    public class UnityPurchaseData : IPurchaseData
    {
        private string _reciept;

        public UnityPurchaseData(string productId, string orderId, string signature)
        {
            ProductId = productId;
            OrderId = orderId;
            Signature = signature;
        }

        public UnityPurchaseData(lanvetor.rambo.gameData.AndroidPaymentReceiptData data)
            :this(data.productId, data.orderId, data.signature)
        {
        }

        public UnityPurchaseData()
        {
        }

        #region IPurchaseData implementation

        public string ProductId { get; private set; }
        public string Receipt
        {
            get
            {
                // The receipt is generated only on the first read and cached in _reciept for later
                // reads.
                if (_reciept == null)
                   _reciept = GenerateReceipt();

                return _reciept;
            }
        }

        private string GenerateReceipt()
        {
            Dictionary<string, object> rawReceipt = new Dictionary<string, object>()
            {
                {"productId", ProductId},
                {"orderId", OrderId},
                {"packageName", Config.Instance.ApplicationId},
                {"purchaseToken", "tkn"}
            };

            // The data entry is the JSON of the four fields added so far, so it is serialized
            // before data and signature are added; the final receipt then serializes all six
            // entries, with data as an embedded JSON string.
            rawReceipt.Add("data", JsonWriter.Serialize(rawReceipt));
            rawReceipt.Add("signature", Signature);

            return JsonWriter.Serialize(rawReceipt);
        }

        public string OrderId { get; private set; }
        public string Signature { get; private set; }
        public string ValidationReceipt { get; private set; }
        #endregion
    }
}
