/*
 * Rate event carrying a single result string under the key result.
 */
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.Rate)]
	public class RatingEvent : TrackEventRequest
	{
		[JsonName("result")]
		public string Result { get; set; }
	}
}
