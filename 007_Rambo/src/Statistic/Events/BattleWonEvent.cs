namespace Rambo.Statistic.Events
{
    /// <summary>
    /// Sent when a battle is won, with the rewards taken.
    /// </summary>
    [StatisticsEventType(StatisticsEventType.BattleWon)]
    public class BattleWonEvent : BattleEndEventBase
    {
        public int BucksAmtReward { get; set; }
        public int WoodAmtReward { get; set; }
        public int ProductAmtReward { get; set; }
        public int StoneAmtReward { get; set; }
        public int IronAmtReward { get; set; }
        public int RatingAmt { get; set; }
        public bool IfChestDrop { get; set; }
    }
}
