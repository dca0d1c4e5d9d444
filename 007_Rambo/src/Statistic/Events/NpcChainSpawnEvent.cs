/*
 * Records an NPC chain spawn with a quest id, a def id and an optional naval HQ value.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.NpcChainSpawn)]
    public class NpcChainSpawnEvent : TrackEventRequest
    {
        public string QuestId { get; set; }
        public string DefId { get; set; }
        public int? NavalHq { get; set; }
    }
}
