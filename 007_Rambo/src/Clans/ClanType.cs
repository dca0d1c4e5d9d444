/*
 * Clan access type: opened or closed. Opened is the zero default.
 */
namespace Rambo.Clans
{
    public enum ClanType
    {
        Opened,
        Closed
    }
}
