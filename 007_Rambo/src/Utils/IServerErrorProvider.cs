/*
 * Declares a read-only ServerError property for callers to query.
 */
using Elravan.Server;

namespace Rambo.Utils
{
    public interface IServerErrorProvider
    {
        ServerError ServerError { get; }
    }
}
