using Elravan.Common;
using Elravan.Payments.Unity;
using Rambo.Configuration;
using Rambo.Statistic;

namespace Elravan.Payments.Android
{
    /// <summary>
    /// Payments through Google Play billing. Prices, the queue and the pending payments work as
    /// in the Unity manager; the purchase and consume steps go to Google Play.
    /// </summary>
    class AndroidPaymentManager : UnityPaymentManager
    {
        protected override IPayment CreatePayment(InAppItem inAppItem)
        {
            var factory = new AndroidPaymentFactory(inAppItem, _offerEventHandler);
            _logic.ShareContainer(factory);

            var payment = new Payment(factory);
            AddToQueue(payment);
            return payment;
        }

        private class AndroidPaymentFactory : PaymentFactory
        {
            public AndroidPaymentFactory(InAppItem inAppItem, IOfferEventHandler offerEventHandler)
                : base(inAppItem, offerEventHandler)
            {
            }

            public override ICommonTask CreatePurchaseTask()
            {
                return new AndroidPurchaseTask(ProductId, null, null, PurchaseDataReceiver);
            }

            /// <summary>
            /// When the server already has the order, the purchase is consumed so it is not
            /// offered again on every start.
            /// </summary>
            public override ICommonTask CreateRegisterIapTask()
            {
                var task = new CheckReceiptTask(Logic, Config.Instance.Platform, PurchaseDataProvider, StatePaymentDataReceiver);
                task.Error += x =>
                {
                    if (task.ErrorMessage == OrderAlreadyExists)
                        new ConsumeAndroidPaymentTask(InAppItem).Start();
                };
                return task;
            }

            public override ICommonTask CreateRegisterSubscriptionTask()
            {
                return new RegisterSubscriptionTask(Logic, Config.Instance.Platform, PurchaseDataProvider, GetCurrency(), GetPrice());
            }

            public override ICommonTask CreateConsumeTask()
            {
                return new ConsumeAndroidPaymentTask(InAppItem);
            }

            public override ICommonTask CreateGiveRewardTask()
            {
                return new CheckStatusTask(Logic, StatePaymentDataProvider, _offerEventHandler, GetCurrency(), GetPrice());
            }
        }
    }
}
