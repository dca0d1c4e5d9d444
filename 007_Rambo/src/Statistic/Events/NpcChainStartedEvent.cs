/*
 * Records the start of an NPC chain quest with a quest id, difficulty, stage, def id, an optional
 * naval HQ value and a count.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.NpcChainStarted)]
    public class NpcChainStartedEvent : TrackEventRequest
    {
        public string QuestId { get; set; }
        public string Difficulty { get; set; }
        public string Stage { get; set; }
        public string DefId { get; set; }
        public int? NavalHq { get; set; }
        public int Count { get; set; }
    }
}
