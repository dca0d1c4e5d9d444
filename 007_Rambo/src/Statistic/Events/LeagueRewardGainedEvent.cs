/*
 * League reward event that records the player's position under the key place.
 */
using JsonFx.Json;
using Rambo.Common;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.LeagueRewardGained)]
	public class LeagueRewardGainedEvent : TrackEventRequest
	{
		[JsonName("place")]
		public int Position { get; set; }
	}
}
