/*
 * Clan-left event that adds nothing to BaseClanEvent beyond its event-type attribute.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ClanLeft)]
    public class ClanLeftEvent : BaseClanEvent
    {
    }
}
