/*
 * Base for store-specific factories that each build one Payment for one product. It owns one
 * purchase storage and one state storage, and the Create…Storage methods return those same
 * instances rather than new ones. As a result, the Payment and the tasks a subclass creates read
 * and write shared data. Shared logic and prices are resolved through the service container, so
 * the price helpers work only after OnContainerSet has run.
 */
using Elravan.Common;
using Elravan.Log;
using Rambo.ServcieContainer;
using Rambo.SharedLogic;
using Rambo.Statistic;
using Rambo.Utils;

namespace Elravan.Payments
{
    public abstract class PaymentFactory : FactoryBase
    {
        protected const string OrderAlreadyExists = "order already exists";

        protected readonly InAppItem InAppItem;

        private PriceDataProvider _priceProvider;
        protected readonly IOfferEventHandler _offerEventHandler;

        /// <summary>
        /// Two lookups: the product definition gives a value id, which selects the value definition
        /// holding the reward and the USD price.
        /// </summary>
        public lanvetor.rambo.defData.ProductValueDef ProductValue
        {
            get { return Logic.Defs.productValues[Logic.Defs.products[ProductId].valueId]; }
        }

        public string ProductId
        {
            get { return InAppItem.ProductId; }
        }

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

        private readonly PurchaseDataStorage _purchaseDataStorage = new PurchaseDataStorage();
        private readonly StatePaymentDataStorage _statePaymentDataStorage = new StatePaymentDataStorage();

        protected PaymentFactory(InAppItem inAppItem,
            IOfferEventHandler offerEventHandler)
        {
            InAppItem = inAppItem;
            _offerEventHandler = offerEventHandler;
        }

        public StatePaymentDataStorage CreateStatePaymentDataStorage()
        {
            return _statePaymentDataStorage;
        }

        public PurchaseDataStorage CreatePurchaseDataStorage()
        {
            return _purchaseDataStorage;
        }

        public abstract ICommonTask CreatePurchaseTask();
        public abstract ICommonTask CreateRegisterIapTask();
        public abstract ICommonTask CreateRegisterSubscriptionTask();
        public abstract ICommonTask CreateConsumeTask();
        public abstract ICommonTask CreateGiveRewardTask();

        public override void OnContainerSet()
        {
            base.OnContainerSet();
            // PriceDataProvider copies currency and price in its constructor, so the values are
            // fixed from this point on.
            _priceProvider = new PriceDataProvider(Container.Use<ISharedLogic>(), ProductId, InAppItem);
        }

        protected string GetCurrency()
        {
            return _priceProvider.Currency;
        }

        protected int GetPrice()
        {
            return _priceProvider.Price;
        }

        /// <summary>
        /// Resolved from the container on every access, so Logic is usable only once the container
        /// is set.
        /// </summary>
        protected ISharedLogic Logic
        {
            get { return Container.Use<ISharedLogic>(); }
        }
    }
}
