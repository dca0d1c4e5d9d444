/*
 * Hero-spent event that adds only its event-type attribute to HeroEventBase.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.HeroSpent)]
    public class HeroSpentEvent : HeroEventBase
    {
    }
}
