/*
 * Platform types the configuration knows, and the states of falling back to a reserve connection.
 */
namespace Rambo.Configuration
{
    public enum PlatformType
    {
        Android,
        Develop,
        Ios,
        Web
    }

    public enum ReserveConnectionState
    {
        None,
        TryUseReserve,
        ReserveSuccess,
        ReserveFailed
    }
}
