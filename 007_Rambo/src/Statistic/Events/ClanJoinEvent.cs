/*
 * Clan-join event that adds nothing to BaseClanEvent beyond its event-type attribute.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ClanJoin)]
    public class ClanJoinEvent : BaseClanEvent
    {
    }
}
