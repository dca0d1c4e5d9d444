namespace Rambo.Statistic
{
    /// <summary>
    /// The base of the analytics events; TrackEventRequest is the one kind the client sends.
    /// </summary>
    public abstract class BaseTrackingEvent
    {
    }
}
