/*
 * Runs one store purchase as a chain of tasks built by a PaymentFactory. A one-off product goes
 * through buying, server registration, consuming and awarding; a subscription goes through buying,
 * subscription registration and consuming. Two shared storages record progress: purchase data from
 * the store, and state data for a payment the server already knows. Start works out from which of
 * them are filled how far an earlier attempt got and queues only the remaining steps, so a payment
 * restored from pending server data resumes instead of starting over. The queue's Complete and
 * Error are forwarded as this payment's Complete and Error.
 */
using System;
using Elravan.Common;
using Elravan.Log;
using Elravan.Payments.Android;

namespace Elravan.Payments
{
    public class Payment : IPayment
    {
        protected TaskQueue<ICommonTask> _taskQueue;
        private PurchaseDataStorage _purchaseDataStorage;
        private StatePaymentDataStorage _statePaymentDataStorage;

        private lanvetor.rambo.defData.ProductValueDef _productValue;

        private ICommonTask _purchaseTask;
        private ICommonTask _registerIapTask;
        private ICommonTask _registerSubscriptionTask;
        private ICommonTask _consumeTask;
        private ICommonTask _awardTask;

        public Action<IPayment> Complete { get; set; }
        public Action<IPayment> Error { get; set; }

        public IDataProvider<IPurchaseData> PurchaseDataProvider
        {
            get { return _purchaseDataStorage; }
        }

        public IDataReceiver<IPurchaseData> PurchaseDataReceiver
        {
            get { return _purchaseDataStorage; }
        }

        public IDataProvider<StatePaymentData> StatePaymentDataProvider
        {
            get { return _statePaymentDataStorage; }
        }

        public IDataReceiver<StatePaymentData> StatePaymentDataReceiver
        {
            get { return _statePaymentDataStorage; }
        }


        private bool HasStoreData
        {
            get { return PurchaseDataProvider.Data != null; }
        }

        private bool HasStateData
        {
            get { return StatePaymentDataProvider.Data != null; }
        }

        private bool IsInApp
        {
            get { return _productValue.reward.instant != null; }
        }

        private bool IsSubscription
        {
            get { return _productValue.reward.subscription != null; }
        }

        public string ProductId { get; private set; }

        public int LastErrorResponseCode { get; private set; }

        public Payment(PaymentFactory factory)
        {
            _productValue = factory.ProductValue;
            ProductId = factory.ProductId;
            _purchaseDataStorage = factory.CreatePurchaseDataStorage();
            _statePaymentDataStorage = factory.CreateStatePaymentDataStorage();
            _purchaseTask = factory.CreatePurchaseTask();
            _registerIapTask = factory.CreateRegisterIapTask();
            _registerSubscriptionTask = factory.CreateRegisterSubscriptionTask();
            _consumeTask = factory.CreateConsumeTask();
            _awardTask = factory.CreateGiveRewardTask();
        }

        /// <summary>
        /// Store data wins over state data; with neither filled, reading this property throws.
        /// </summary>
        public IPurchaseData PurchaseData
        {
            get
            {
                if (HasStoreData)
                {
                    return PurchaseDataProvider.Data;
                }
                if (HasStateData)
                {
                    return StatePaymentDataProvider.Data.Data;
                }
                throw new InvalidOperationException("Purchase data is not available");
            }
        }

        public void Start()
        {
            Tracer.Log(string.Format("Payment.Start"), TagType.PAYMENT);
            // Each Start builds a new queue with 1 as its thread limit and TryCompleteAll mode,
            // and the queue logs under the MONEY tag.
            _taskQueue = new LoggableTaskQueue<ICommonTask>(1, TaskQueueMode.TryCompleteAll, TagType.MONEY);
            _taskQueue.Complete += OnComplete;
            _taskQueue.Error += OnError;
            // A product whose reward has neither an instant nor a subscription part gets an empty
            // queue.
            if (IsInApp)
            {
                FillQueueForInApp(GetCurrentStep());
            }
            else if (IsSubscription)
            {
                FillQueueForSubscription(GetCurrentStep());
            }

            _taskQueue.Start();
        }

        /// <summary>
        /// The fill methods compare these values with &lt;, so the declaration order must stay
        /// chronological.
        /// </summary>
        private enum PurchaseSteps
        {
            First,
            Purchased,
            Registered,
            Consumed,
            Awarded
        }

        /// <summary>
        /// Both storages filled gives Registered, only state data gives Consumed, only store data
        /// gives Purchased, and neither gives First.
        /// </summary>
        private PurchaseSteps GetCurrentStep()
        {
            if (HasStateData)
            {
                return HasStoreData ? PurchaseSteps.Registered : PurchaseSteps.Consumed;
            }
            else
            {
                return HasStoreData ? PurchaseSteps.Purchased : PurchaseSteps.First;
            }
        }

        /// <summary>
        /// Queues every step after the current one: First adds all four, Registered adds consume
        /// and award, Consumed adds only award.
        /// </summary>
        private void FillQueueForInApp(PurchaseSteps currentStep)
        {
            if (currentStep < PurchaseSteps.Purchased)
                _taskQueue.Add(_purchaseTask);

            if (currentStep < PurchaseSteps.Registered)
                _taskQueue.Add(_registerIapTask);

            if (currentStep < PurchaseSteps.Consumed)
                _taskQueue.Add(_consumeTask);

            if (currentStep < PurchaseSteps.Awarded)
                _taskQueue.Add(_awardTask);
        }

        /// <summary>
        /// Subscriptions have no award task, and registration and consume are queued together.
        /// Purchased or Registered therefore re-queue both, while Consumed adds nothing.
        /// </summary>
        private void FillQueueForSubscription(PurchaseSteps currentStep)
        {
            if (currentStep < PurchaseSteps.Purchased)
                _taskQueue.Add(_purchaseTask);

            if (currentStep < PurchaseSteps.Consumed)
            {
                _taskQueue.Add(_registerSubscriptionTask);
                _taskQueue.Add(_consumeTask);
            }
        }

        private void OnComplete(ICommonTask task)
        {
            Tracer.Log(string.Format("Payment complete ({0})", ProductId), TagType.MONEY);
            if (this.Complete != null)
            {
                this.Complete(this);
            }
        }

        private void OnError(ICommonTask task)
        {
            Tracer.Log(string.Format("Payment error! ({0})", ProductId), TagType.MONEY);
            // Only Android purchase tasks carry a store response code; for other failures
            // LastErrorResponseCode keeps its earlier value.
            var messageTask = task as IAndroidPurchaseTask;
            if (messageTask != null)
            {
                LastErrorResponseCode = messageTask.LastErrorResponseCode;
            }

            if (Error != null)
            {
                Error(this);
            }
        }

        public void Stop()
        {
            Dispose();
        }

        /// <summary>
        /// Stops the queue if Start ran, then drops the subscribers so this payment's Complete and
        /// Error no longer reach earlier listeners.
        /// </summary>
        public void Dispose()
        {
            if (_taskQueue != null)
            {
                _taskQueue.StopImmediately();
            }
            Complete = null;
            Error = null;
        }
    }
}
