/*
 * Records the end of an NPC chain quest: quest id, difficulty, stage, def id, position, user
 * score, win count and a count, none of them with JsonName keys.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.NpcChainFinished)]
    public class NpcChainFinishedEvent : TrackEventRequest
    {
        public string QuestId { get; set; }
        public string Difficulty { get; set; }
        public string Stage { get; set; }
        public string DefId { get; set; }
        public int Position { get; set; }
        public int UserScore { get; set; }
        public int WinsCount { get; set; }
        public int Count { get; set; }
    }
}
