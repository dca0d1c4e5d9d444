/*
 * Statistics event for an explicit prompt being shown, built and sent through the static Send
 * helper. Send returns without sending for null data or data flagged SkipEvent. Otherwise it
 * creates the event through StatisticSystem, copies the UI value as text along with the reason,
 * and sends it.
 */
using JsonFx.Json;
using static Rambo.Social.FacebookOpenGraph;

namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.ExplicitShown)]
	public class ExplicitShownEvent : TrackEventRequest
	{
		[JsonName("interface")]
		public string UI { get; set; }

		[JsonName("reason_subtype")]
		public string Reason { get; set; }

		public static void Send(ExplicitData data)
		{
			if (data == null || data.SkipEvent)
			{
				return;
			}

			var searchStart = StatisticSystem.CreateEvent<ExplicitShownEvent>();
			searchStart.UI = data.UI.ToString();
			searchStart.Reason = data.Reason;
			StatisticSystem.SendEvent(searchStart);
		}
	}
}
