/*
 * Drives one purchase with its status, price and button text. A subscription variant also flags a
 * subscription made on another platform.
 */
using Elravan.Common;

namespace Elravan.Payments
{
    interface IPurchaseProcessor
    {
        PurchaseStatus Status { get; }
        string Price { get; }
        string ButtonText { get; }
        void Purchase();
    }
    
    interface ISubscriptionPurchaseProcessor : IPurchaseProcessor
    {
        bool HasOtherPlatformSubscription { get; }
    }
}
