/*
 * Marker event for opening the global map, with no fields of its own.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.GlobalMapOpened)]
    public class GlobalMapOpenedEvent : TrackEventRequest
    {
    }
}
