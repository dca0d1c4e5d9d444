/*
 * Builds the task for each payment step of one in-app item, taking the product id, logic, data
 * providers and receivers from the base PaymentFactory. Purchase data flows from the purchase
 * task's receiver to the providers read by the receipt and subscription tasks, and state payment
 * data flows from the receipt check to the reward task.
 */
using Elravan.Common;
using Elravan.Log;
using Rambo.Configuration;
using Rambo.Statistic;

namespace Elravan.Payments.Unity
{
    class UnityPaymentFactory : PaymentFactory
    {
        public UnityPaymentFactory(InAppItem inAppItem, IOfferEventHandler offerEventHandler)
            : base(inAppItem, offerEventHandler)
        {
        }

        public override ICommonTask CreatePurchaseTask()
        {
            UnityPurchaseTask unityPurchaseTask = new UnityPurchaseTask(ProductId, PurchaseDataReceiver);

            return unityPurchaseTask;
        }

        public override ICommonTask CreateRegisterIapTask()
        {
            CheckReceiptTask task = new CheckReceiptTask(Logic, Config.Instance.Platform, PurchaseDataProvider, StatePaymentDataReceiver);

            // An error whose message equals OrderAlreadyExists also starts a separate consume
            // task, which removes a saved local purchase of this product; the returned task still
            // reports its own error.
            task.Error += (x) =>
            {
                if (task.ErrorMessage != OrderAlreadyExists)
                    return;

                ConsumeUnityPaymentTask consumeTask = new ConsumeUnityPaymentTask(ProductId);
                consumeTask.Start();
            };

            return task;
        }

        public override ICommonTask CreateRegisterSubscriptionTask()
        {
            return new RegisterSubscriptionTask(Logic, Config.Instance.Platform, PurchaseDataProvider, GetCurrency(), GetPrice());
        }

        public override ICommonTask CreateConsumeTask()
        {
            ConsumeUnityPaymentTask consumeTask = new ConsumeUnityPaymentTask(ProductId);

            return consumeTask;
        }

        public override ICommonTask CreateGiveRewardTask()
        {
            return new CheckStatusTask(Logic, StatePaymentDataProvider, _offerEventHandler, GetCurrency(), GetPrice());
        }
    }
}
