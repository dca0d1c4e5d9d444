namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when a battle is lost; it carries only what BattleEndEventBase holds.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.BattleLose)]
    public class BattleLoseEvent : BattleEndEventBase
    {
    }
}
