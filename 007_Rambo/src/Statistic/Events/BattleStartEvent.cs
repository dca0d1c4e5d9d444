namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when a battle starts; it carries only what BattleEventBase holds.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.BattleStart)]
    public class BattleStartEvent : BattleEventBase
    {
    }
}
