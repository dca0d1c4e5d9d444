/*
 * Purchase progress: not started, started, then failed or completed.
 */
namespace Elravan.Payments
{
    public enum PurchaseStatus
    {
        NotStarted,
        Started,
        Failed,
        Completed
    }
}
