/*
 * Contract for objects that accept a CancellationToken to be stopped through.
 */
namespace Rambo.Common.Cancellation
{
    public interface ICancellationSupporter
    {
        void SetCancelToken(CancellationToken token);
    }
}
