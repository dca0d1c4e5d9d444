/*
 * Base service that turns product definitions into InAppItem entries, runs payments through a
 * queue built with a limit of 1, and relays their outcome as events. Init builds the item list and
 * subscribes to game data arrival. The queue starts only once both data and payments are marked
 * initialized; subclasses set the payments flag. When loaded player data has pending payments, a
 * timed check recreates payments for them with state data so they resume past the purchase step,
 * and the check reschedules itself while the queue is busy. Reset undoes all of this so Init can
 * run again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Common;
using Elravan.Log;
using Rambo.Common;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Services.ModelServices;

namespace Elravan.Payments
{
    public abstract class PaymentManager : ServiceBase, IPaymentManager
    {
        public event Action PricesInited;

        public event Action<IPayment> PurchaseSucceeded;

        public event Action<IPayment> PurchaseFailed;

        protected ISharedLogic _logic
        {
            get { return Use<ISharedLogic>(); }
        }

        protected IOfferEventHandler _offerEventHandler
        {
            get { return Use<IDataCenter>().StatisticsLogicListener; }
        }

        /// <summary>
        /// Delay handed to the global ticking service before pending payments are checked, and
        /// again for each reschedule.
        /// </summary>
        private const double TimeForStoreResponse = 20000.0;

        public bool PricesInitialized
        {
            get { return _paymentsInited; }
        }

        protected bool _dataInited;

        protected bool _paymentsInited;

        protected bool Inited
        {
            get { return _dataInited && _paymentsInited; }
        }

        protected List<InAppItem> _inAppItems = new List<InAppItem>();

        public List<InAppItem> InAppItems
        {
            get { return _inAppItems; }
            protected set { _inAppItems = value; }
        }

        /// <summary>
        /// Returns the first item with this product id; when there is none, it logs an error and
        /// returns false with inAppItem set to null.
        /// </summary>
        protected bool TryGetInAppItem(string productId, out InAppItem inAppItem)
        {
            inAppItem = InAppItems.FirstOrDefault(i => i.ProductId == productId);

            if (inAppItem != null)
            {
                return true;
            }

            Tracer.LogError("inexistent sku: " + productId, TagType.MONEY);
            return false;
        }

        public abstract IPayment Purchase(string productId);

        public virtual void Init()
        {
            // Removing the handler first keeps repeated Init calls from stacking duplicate
            // handlers.
            Use<IDataCenter>().DataInited -= InitWithData;
            Use<IDataCenter>().DataInited += InitWithData;
            // Replaces the list, so items from an earlier Init are dropped.
            InAppItems = new List<InAppItem>();

            var productValues = _logic.Defs.productValues;
            foreach (var kv in _logic.Defs.products)
            {
                var productValue = productValues[kv.Value.valueId];

                var item = new InAppItem();
                item.ProductId = kv.Key;
                if (productValue.reward.subscription != null)
                {
                    var subscription = productValue.reward.subscription;
                    item.Type = InAppItem.ProductType.Subscription;
                    item.SubscriptionPeriod = Period.Parse(subscription.period);
                    // A free trial is optional; an empty or null string leaves FreeTrialPeriod
                    // unset.
                    if (!string.IsNullOrEmpty(subscription.freeTrialPeriod))
                    {
                        item.FreeTrialPeriod = Period.Parse(subscription.freeTrialPeriod);
                    }
                }
                else
                {
                    item.Type = InAppItem.ProductType.InApp;
                }

                InAppItems.Add(item);
            }
        }

        public virtual void SetPromotionInappVisibilityStatus(string productId, bool visible)
        {
        }

        protected virtual void InitWithData(GameData gameData)
        {
            _dataInited = true;
            // This does nothing until _paymentsInited is also true; in that case the queue stays
            // idle until a later TryStartQueue call.
            TryStartQueue();

            if (gameData.self.pendingPayments != null)
            {
                _storeResponseTickToken = Use<ITickingService>().Global.AddIn(TimeForStoreResponse,
                                                                              TryFinishConsumedPayments);
            }
        }

        private void TryFinishConsumedPayments()
        {
            Tracer.Log("IPaymentManager.TryFinishConsumedPayments", TagType.PAYMENT);
            // Cleared first because this method is the token's own callback; a reschedule below
            // stores a fresh token.
            _storeResponseTickToken = null;

            if (!_dataInited)
                return;

            var data = Use<ISharedLogic>().Data;

            if (data.self.pendingPayments == null)
                return;

            // While any payment is queued, the check waits another interval instead of creating
            // payments next to it.
            if (_queue.GetAllTasks().Any())
            {
                _storeResponseTickToken = Use<ITickingService>().Global.AddIn(TimeForStoreResponse,
                                                                              TryFinishConsumedPayments);
                return;
            }

            foreach (var pendingPayment in data.self.pendingPayments)
            {
                // Entries whose product id can't be derived, or whose id names no known item, are
                // skipped.
                var productId = GetProductIdFromPendingPayment(pendingPayment.Value);
                if (productId == null)
                    continue;

                InAppItem inAppItem;
                if (!TryGetInAppItem(productId, out inAppItem))
                    continue;

                var payment = CreatePayment(inAppItem);
                // For a Payment, state data without store data means only the steps after consume
                // are queued.
                payment.StatePaymentDataReceiver.Data = new StatePaymentData(pendingPayment.Key, pendingPayment.Value);
                _queue.Start();
            }
        }

        protected void TryFillStateData(IPayment payment)
        {
            if (!_dataInited)
                return;

            if (_logic.Data.self.pendingPayments == null)
                return;

            // Collects the pending entries the subclass considers equal to this payment; Single
            // then throws if more than one matches.
            var suitablePendingPayments = _logic.Data.self.pendingPayments
                .Where(p => IsEqual(p.Value, payment))
                .ToList();

            if (suitablePendingPayments.Any())
            {
                var pendingPayment = suitablePendingPayments.Single();
                payment.StatePaymentDataReceiver.Data = new StatePaymentData(pendingPayment.Key, pendingPayment.Value);
            }
        }

        protected abstract IPayment CreatePayment(InAppItem inAppItem);

        protected abstract string GetProductIdFromPendingPayment(PendingPaymentData payment);

        protected abstract bool IsEqual(PendingPaymentData data, IPayment payment);

        protected TaskQueue<IPayment> _queue = new TaskQueue<IPayment>(1);

        protected void TryStartQueue()
        {
            if (!Inited)
            {
                return;
            }

            if (!_queue.IsRunning)
            {
                Tracer.Log("Processing payment queue: " + _queue.TaskCount, TagType.PAYMENT);
            }
            _queue.Start();
        }

        protected void OnPricesInited()
        {
            if (PricesInited != null)
            {
                PricesInited();
            }
        }

        /// <summary>
        /// Listeners run before Dispose, so they can still read the payment.
        /// </summary>
        protected void OnSucceeded(IPayment payment)
        {
            Tracer.Log("IPaymentManager.OnSucceeded", TagType.PAYMENT);
            if (PurchaseSucceeded != null)
            {
                PurchaseSucceeded(payment);
            }
            if (payment != null)
                payment.Dispose();
        }

        protected void OnFailed(IPayment payment)
        {
            Tracer.Log("IPaymentManager.OnFailed", TagType.PAYMENT);
            if (PurchaseFailed != null)
            {
                PurchaseFailed(payment);
            }
            if (payment != null)
                payment.Dispose();
        }

        protected void AddToQueue(IPayment payment)
        {
            Tracer.Log("IPaymentManager.AddToQueue", TagType.PAYMENT);
            // These relays turn the payment's outcome into PurchaseSucceeded or PurchaseFailed,
            // after which the payment is disposed.
            payment.Complete += OnSucceeded;
            payment.Error += OnFailed;
            _queue.Add(payment);
        }

        private IDisposable _storeResponseTickToken;

        public virtual void Reset()
        {
            Tracer.Log("IPaymentManager.Reset", TagType.PAYMENT);
            // The running payment is stopped first, and event subscribers are dropped, so
            // listeners must subscribe again after a new Init.
            _queue.StopImmediately();
            Use<IDataCenter>().DataInited -= InitWithData;
            if (_storeResponseTickToken != null)
            {
                _storeResponseTickToken.Dispose();
                _storeResponseTickToken = null;
            }
            PurchaseFailed = null;
            PurchaseSucceeded = null;
            PricesInited = null;
            _dataInited = false;
            _paymentsInited = false;
            _inAppItems.Clear();
            _queue.Clear();
        }
    }
}
