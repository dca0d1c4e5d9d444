/*
 * Records a button click with a reason type and subtype, neither of which has a JsonName key.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.ButtonClick)]
    public class ButtonClickEvent : TrackEventRequest
    {
        public string ReasonType { get; set; }
        public string ReasonSubType { get; set; }
    }
}
