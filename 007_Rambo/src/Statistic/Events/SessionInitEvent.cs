/*
 * A session-init event that serializes itself, then strips top-level keys with null values from
 * the body it returns.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;
using JsonWriter = JsonFx.Json.JsonWriter;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.SessionInit)]
    public class SessionInitEvent : TrackEventRequest
    {
        #region Public fields

        public SessionInitEvent()
            : base()
        {
        }

        #endregion

        #region Overrrides

        protected override string GetBody()
        {
            var body = JsonWriter.Serialize(this);

            var fields = JsonReader.Deserialize<Dictionary<string, object>>(body);

            // For example, {"x":1,"y":null} becomes {"x":1}; null values nested inside objects are
            // left untouched.
            var keysToRemove = fields.Keys.Where(s => fields[s] == null).ToList();

            keysToRemove.ForEach(s => fields.Remove(s));

            // Serializing the dictionary again gives the body without those keys.
            body = JsonWriter.Serialize(fields);

            return body;
        }

        #endregion
    }
}
