/*
 * View model for a buy button bound to one product. Activate selects the product, sets the button
 * text and waits for prices if they are not yet known. Purchase first saves payment data on the
 * server, and only after that succeeds does it subscribe to the payment manager and ask it to buy.
 * Status moves from NotStarted to Started, then to Completed or Failed. Completion, failure,
 * deactivation and disposal all unsubscribe.
 */
using System;
using System.Linq;
using Elravan.Locale;
using Elravan.Log;
using Elravan.Server;
using lanvetor.rambo.gameData;

namespace Elravan.Payments
{
    public abstract class PurchaseProcessorBase : ViewModelBase, IPurchaseProcessor
    {
        public PurchaseStatus Status { get; private set; }

        public string ButtonText { get; private set; }

        public virtual string Price
        {
            get
            {
                // Null until a product is active and the manager reports prices ready;
                // OnPricesInited then makes the view read it again.
                if (!Activated || !PaymentManager.PricesInitialized)
                {
                    return null;
                }
                var inAppItem = InAppItem;
                if (inAppItem == null)
                {
                    Tracer.LogError("No iap item for product " + _productId, TagType.PAYMENT);
                    return null;
                }
                return inAppItem.PriceLabel;
            }
        }

        protected string _productId;

        protected bool Activated
        {
            get { return _productId != null; }
        }

        protected IPaymentManager PaymentManager
        {
            get { return Use<IPaymentManager>(); }
        }

        private ServerCommandTask _savePaymentDataTask;

        protected PurchaseProcessorBase(IViewModelFactory factory) : base(factory)
        {
            Status = PurchaseStatus.NotStarted;
        }


        public InAppItem InAppItem
        {
            get
            {
                return _productId == null
                    ? null
                    : PaymentManager.InAppItems.FirstOrDefault(i => i.ProductId == _productId);
            }
        }

        public virtual void Activate(string productId)
        {
            if (productId == null)
            {
                throw new ArgumentNullException();
            }
            // Drops the subscriptions and any pending server save left over from a previous
            // product.
            Unscribe();
            _productId = productId;
            InitPrice();
            ButtonText = (string) GetButtonText();
            AllPropertiesChanged();
        }

        protected abstract LocalizedString GetButtonText();

        public virtual void Deactivate()
        {
            Unscribe();
            _productId = null;
        }

        public void Purchase()
        {
            if (_productId == null)
            {
                return;
            }
            // A second press while a purchase is running is logged and ignored.
            if (Status == PurchaseStatus.Started)
            {
                Tracer.LogError("Attempt to start purchase while previous hasn't finished", TagType.PAYMENT);
                return;
            }
            StartPurchasing();
        }

        private void Unscribe()
        {
            PaymentManager.PricesInited -= OnPricesInited;
            ClearSavePaymentDataTask();
            PaymentManager.PurchaseSucceeded -= OnPurchaseComplete;
            PaymentManager.PurchaseFailed -= OnPurchaseFailed;
        }

        private void InitPrice()
        {
            // Subscribes only while prices are still unknown; OnPricesInited then raises a change
            // for Price.
            if (!PaymentManager.PricesInitialized)
            {
                PaymentManager.PricesInited += OnPricesInited;
            }
        }

        private void OnPricesInited()
        {
            PropertyChanged(() => Price);
        }

        private void OnPurchaseFailed(IPayment obj)
        {
            Fail();
        }

        private void OnPurchaseComplete(IPayment obj)
        {
            Complete();
        }

        private void Fail()
        {
            Unscribe();
            ChangeProperty(() => Status, PurchaseStatus.Failed);
        }

        private void Complete()
        {
            Unscribe();
            ChangeProperty(() => Status, PurchaseStatus.Completed);
        }

        protected virtual void StartPurchasing()
        {
            ChangeProperty(() => Status, PurchaseStatus.Started);
            ClearSavePaymentDataTask();
            if (!Activated)
            {
                return;
            }

            // The store purchase is requested only after this server call completes, and a server
            // error here marks the purchase Failed.
            _savePaymentDataTask = Logic.ServerCommands.SavePaymentData(_productId, OnSavePaymentComplete);
            _savePaymentDataTask.Error += OnSavePaymentError;
        }

        private void OnSavePaymentComplete()
        {
            ClearSavePaymentDataTask();
            // If the processor was deactivated while the save was in flight, the callback stops
            // here without starting the store purchase.
            if (!Activated)
            {
                return;
            }

            PaymentManager.PurchaseSucceeded += OnPurchaseComplete;
            PaymentManager.PurchaseFailed += OnPurchaseFailed;
           PaymentManager.Purchase(_productId);
        }

        private void ClearSavePaymentDataTask()
        {
            if (_savePaymentDataTask != null)
            {
                // Only the Error handler is detached; dropping the reference keeps a stale task
                // from being cleared twice.
                _savePaymentDataTask.Error -= OnSavePaymentError;
            }
            _savePaymentDataTask = null;
        }

        private void OnSavePaymentError(IProcessingTask obj)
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
