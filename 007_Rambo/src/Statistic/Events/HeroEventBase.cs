/*
 * Abstract base for hero events, carrying a hero id, a level, an optional rank, and a reason type
 * and subtype.
 */
namespace Rambo.Statistic.Events
{
    public abstract class HeroEventBase : TrackEventRequest
    {
        public string HeroId { get; set; }
        public int HeroLevel { get; set; }
        public int? HeroRank { get; set; }
        public string ReasonType { get; set; }
        public string ReasonSubType { get; set; }
    }
}
