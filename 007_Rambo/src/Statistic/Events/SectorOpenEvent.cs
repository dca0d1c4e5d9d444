/*
 * Sector open event carrying the opening cost, a sector amount and the sector id under snake_case
 * keys.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.SectorOpen)]
	public class SectorOpenEvent : TrackEventRequest
	{
		[JsonName("sector_open_cost")]
		public int SectorOpenCost { get; set; }

		[JsonName("sector_amt")]
		public int SectorAmt { get; set; }

		[JsonName("sector_id")]
		public string SectorId { get; set; }
	}
}
