/*
 * Runs one purchase at a time for one activated product and exposes its price and status to a
 * bound view. Activate stores the product id and, if prices are not ready yet, waits for the
 * payment manager's price event. Purchase sets Status to Started and asks the server to save
 * payment data. Only when that save completes does it subscribe to the payment manager's success
 * and failure events and start the store purchase. A save error or a store failure ends in Failed,
 * and a store success ends in Completed. Unscribe detaches every handler and drops any pending
 * save task, so Deactivate, dispose or a finished purchase stop later callbacks from reaching this
 * instance.
 */
namespace Elravan.Payments
{
    using System;
    using Elravan.Log;
    using Elravan.Server;
    using System.Linq;

    internal class PurchaseProcessor : ViewModelBase
    {
        public enum PurchaseStatus
        {
            NotStarted,
            Started,
            Failed,
            Completed
        }

        private ServerCommandTask _savePaymentDataTask;

        private string _productId;

        public PurchaseProcessor(IViewModelFactory factory) : base(factory)
        {
            Status = PurchaseStatus.NotStarted;
        }

        private IPaymentManager PaymentManager
        {
            get { return Use<IPaymentManager>(); }
        }

        public string Price
        {
            get
            {
                // Returns null while inactive or before prices are loaded; the view shows a
                // throbber for null.
                if (!Activated || !PaymentManager.PricesInitialized)
                    return null;

                var inAppItem = InAppItem;
                if (inAppItem == null)
                {
                    Tracer.LogError("No iap item for product " + _productId, TagType.Payments);
                    return null;
                }
                return inAppItem.PriceLabel;
            }
        }

        public PurchaseStatus Status { get; private set; }

        InAppItem InAppItem
        {
            // Looks up the first in-app item whose ProductId matches the active product, or null
            // when none matches.
            get { return _productId == null ? null : PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == _productId); }
        }

        bool Activated
        {
            get { return _productId != null; }
        }

        public void Activate(string productId)
        {
            if (productId == null) throw new ArgumentNullException();

            // Handlers left over from a previous product are detached before the id changes, so
            // their events cannot act on the new one.
            Unscribe();
            _productId = productId;
            InitPrice();

            // Raises change notifications for all properties so bound views refresh Price and
            // Status for the new product.
            AllPropertiesChanged();
        }

        public void Deactivate()
        {
            Unscribe();
            // Status keeps its last value after deactivation.
            _productId = null;
        }

        public void Purchase()
        {
            if (_productId == null)
            {
                return;
            }

            // Only an attempt that is still running is rejected; after Failed or Completed a new
            // purchase may start.
            if (Status == PurchaseStatus.Started)
            {
                Tracer.LogError("Attempt to start purchase while previous hasn't finished", TagType.Payments);
                return;
            }

            StartPurchasing();
        }

        void Unscribe()
        {
            PaymentManager.PricesInited -= OnPricesInited;

            ClearSavePaymentDataTask();

            PaymentManager.PurchaseSucceeded -= OnPurchaseComplete;
            PaymentManager.PurchaseFailed -= OnPurchaseFailed;
        }

        private void InitPrice()
        {
            // If prices are already initialized, no subscription is needed because Price can be
            // read at once.
            if (!PaymentManager.PricesInitialized)
                PaymentManager.PricesInited += OnPricesInited;
        }

        private void OnPricesInited()
        {
            PropertyChanged(() => Price);
        }

        void OnPurchaseFailed(IPayment obj)
        {
            Fail();
        }

        void OnPurchaseComplete(IPayment obj)
        {
            Complete();
        }

        void Fail()
        {
            Unscribe();
            ChangeProperty(() => Status, PurchaseStatus.Failed);
        }

        void Complete()
        {
            Unscribe();
            ChangeProperty(() => Status, PurchaseStatus.Completed);
        }

        void StartPurchasing()
        {
            // Status becomes Started before the server request, so the bound view locks the UI
            // straight away. The previous save task's error handler is then detached so that an
            // old error cannot fail this attempt.
            ChangeProperty(() => Status, PurchaseStatus.Started);
            ClearSavePaymentDataTask();
            if (!Activated)
                return;
            _savePaymentDataTask = Logic.ServerCommands.SavePaymentData(_productId, OnSavePaymentComplete);
            _savePaymentDataTask.Error += OnSavePaymentError;
        }

        void OnSavePaymentComplete()
        {
            ClearSavePaymentDataTask();
            // The product may have been deactivated while the server call was in flight; in that
            // case the store purchase is not started.
            if (!Activated)
                return;
            // The payment events are subscribed only after the server has saved the payment data,
            // and just before the store purchase starts.
            PaymentManager.PurchaseSucceeded += OnPurchaseComplete;
            PaymentManager.PurchaseFailed += OnPurchaseFailed;
            PaymentManager.Purchase(_productId);
        }

        void ClearSavePaymentDataTask()
        {
            // Detaches the error handler before dropping the reference, so a late error from an
            // abandoned task is ignored.
            if (_savePaymentDataTask != null)
                _savePaymentDataTask.Error -= OnSavePaymentError;
            _savePaymentDataTask = null;
        }

        void OnSavePaymentError(IProcessingTask obj)
        {
            ClearSavePaymentDataTask();
            Fail();
        }

        protected override void OnDispose()
        {
            Unscribe();
        }
    }
}
