/*
 * Hero part reveal event that adds a count, a source id and a cohort group to HeroEventBase.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.HeroPartReveal)]
	public class HeroPartRevealEvent : HeroEventBase
	{
		public int Count { get; set; }

		public string SourceId { get; set; }

		public string CohortGroup { get; set; }
	}
}
