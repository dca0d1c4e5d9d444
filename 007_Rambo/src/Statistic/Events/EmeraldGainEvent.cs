/*
 * Emerald-gain event whose only field of its own is a cohort group string.
 */
namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.EmeraldGain)]
    public class EmeraldGainEvent : TrackEventRequest
    {
        public string CohortGroup { get; set; }
    }
}
