using JsonFx.Json;

namespace Rambo.Statistic
{
    /// <summary>
    /// The base of the analytics events; TrackEventRequest is the one kind the client sends.
    /// </summary>
    public abstract class BaseTrackingEvent
    {
        /// <summary>
        /// The body of the event's request: its public properties as JSON. Events whose body leaves
        /// out the properties without a value override it.
        /// </summary>
        protected virtual string GetBody()
        {
            return JsonWriter.Serialize(this);
        }
    }
}
