/*
 * Hero killed event. The serialized keys differ from the property names: FusionCount is written as
 * rank and Duration as spawn_time.
 */
using JsonFx.Json;
using Rambo.SharedLogic;
using DeltaDNA;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.HeroKilled)]
	public class HeroKilledEvent : TrackEventRequest
	{
		[JsonName("hero_def")]
		public string DefId { get; set; }

		[JsonName("rarity")]
		public string Rarity { get; set; }

		[JsonName("rank")]
		public int FusionCount { get; set; }

		[JsonName("level")]
		public int Level { get; set; }

		[JsonName("spawn_time")]
		public int Duration { get; set; }
	}
}
