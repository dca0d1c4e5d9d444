namespace Rambo.Statistic.Events
{
using JsonFx.Json;

/// <summary>
/// Reports a hero's id, level and rank.
/// </summary>
[StatisticsEventType(StatisticsEventType.HeroStatus)]
internal class HeroStatusEvent : TrackEventRequest
	{
		/// <summary> ID героя </summary>
		[JsonName("hero_id")]
		public string HeroId { get; set; }

		/// <summary> уровень героя </summary>
		[JsonName("hero_level")]
		public int HeroLevel { get; set; }

		/// <summary> ранг героя </summary>
		[JsonName("hero_rank")]
		public int HeroRank { get; set; }
	}
}
