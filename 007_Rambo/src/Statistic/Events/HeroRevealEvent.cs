namespace Rambo.Statistic.Events
{
	/// <summary>
	/// FromParts tells a hero assembled from parts apart from a direct reveal.
	/// </summary>
	[StatisticsEventType(StatisticsEventType.HeroReveal)]
	public class HeroRevealEvent : HeroEventBase
	{
		/// <summary>
		/// The player had the hero already.
		/// </summary>
		public bool Exists { get; set; }

		public bool FromParts { get; set; }

		public string SourceId { get; set; }
		
		public string CohortGroup { get; set; }
	}
}
