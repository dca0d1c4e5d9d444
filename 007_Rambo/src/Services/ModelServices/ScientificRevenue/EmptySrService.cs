/*
 * Inactive implementation of the scientific revenue service and its notifier. Every notifier
 * method does nothing, the service reports itself inactive with no purchase available, and the
 * gold wall is an empty WallDisplayData. The only member with behaviour loads a payment wall from
 * a file through a cheat processor, using the shared logic. A small holder class pairs a signed
 * JSON string with its signature.
 */
using System;
using Elravan.Common;
using Rambo;
using Rambo.Gui;
using Rambo.SharedLogic;
using ScientificRevenuePlugin;

namespace Rambo.Services.ModelServices.ScientificRevenue
{
    public class EmptySrNotifier : ISrNotifier
    {
        public void NotifyGoldShopDisplayed()
        {
        }

        public void NotifyOfferWallDisplayed(string wallId)
        {
        }

        public void NotifyBalanceIncreaseAfterPurchaise(int amount, string transactionId)
        {
        }

        public void NotifyPurchaiseStarted(string wallId, int slotId)
        {
        }

        public void NotifyWallClosed()
        {
        }

        public void AddTag(SrTag tag)
        {
        }

        public void RemoveTag(SrTag tag)
        {
        }

        public void NotifyGoldGain(int delta, int newValue, ScientificRevenuePlugin.SRBalanceIncreaseReason reason)
        {
        }

        public void NotifyRealBalance()
        {
        }

        /// <summary>
        /// A plain settable property that no other member here reads.
        /// </summary>
        public string GoldWallid { get; set; }

        public void NotifyPurchaseSuccessIos(string wallId, int displayPosition, string receipt, string transactionId)
        {
        }

        public void NotifyPurchaseSuccessAndroid(string wallId, int displayPosition, string sku, string googlePurchaseData, string signature)
        {
        }

        public void Dispose()
        {
        }
    }

    public class EmptySrService : ServiceBase, IScientificRevenueService, ISrCheats
    {
        /// <summary>
        /// A single notifier is created with the service, and Notifier returns that same instance
        /// on every read.
        /// </summary>
        private ISrNotifier _notifier = new EmptySrNotifier();

        public void Reset()
        {
        }

        public void StartSession()
        {
        }

        public WallDisplayData GetGoldWall()
        {
            return new WallDisplayData();
        }

        public event Action WallsChanged;

        public bool IsActive
        {
            // Fixed at false, as is PurchaseAvailable, whatever the service's state.
            get { return false; }
        }

        public bool PurchaseAvailable
        {
            get { return false; }
        }

        public ISrNotifier Notifier
        {
            get { return _notifier; }
        }

        /// <summary>
        /// Creates a new cheat processor on each call and passes it the shared logic resolved
        /// through the service base.
        /// </summary>
        public void LoadPaymentWallFromFile()
        {
            var cheats = new SrCheatProcessor();
            cheats.LoadPaymentWallFromFile(Use<ISharedLogic>());
        }
        
        public void RefreshFromServer()
        {
           
        }
    }

    /// <summary>
    /// Holds a signed JSON string together with its signature as two public fields set in the
    /// constructor.
    /// </summary>
    public class PaymentWallValidationData
    {
        public string signedJson;
        public string signature;

        public PaymentWallValidationData(string signedJson, string signature)
        {
            this.signedJson = signedJson;
            this.signature = signature;
        }
    }


}
