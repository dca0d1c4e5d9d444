/*
 * Store purchase data: order id, receipt and signature strings.
 */
namespace Elravan.Payments
{
    public interface IPurchaseData {
        string OrderId {get;}
        string Receipt {get;}
        string Signature {get;}
    }
}
