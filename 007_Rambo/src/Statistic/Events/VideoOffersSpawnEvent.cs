/*
 * Tags the VideoOffersSpawn statistics type; the event has no fields.
 */
namespace Rambo.Statistic.Events
{
	[StatisticsEventType(StatisticsEventType.VideoOffersSpawn)]
	public class VideoOffersSpawnEvent : TrackEventRequest
	{
	}
}
