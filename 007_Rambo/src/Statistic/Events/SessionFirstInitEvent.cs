/*
 * A session-first-init event whose JSON body leaves out every top-level property whose value is
 * null.
 */
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

namespace Rambo.Statistic.Events
{
    [StatisticsEventType(StatisticsEventType.SessionFirstInit)]
    public class SessionFirstInitEvent : TrackEventRequest
    {
        #region Public fields

        public SessionFirstInitEvent()
            : base()
        {
        }

        #endregion

        #region Overrides

        protected override string GetBody()
        {
            // Round-tripping through JSON turns the writer's own key mapping into a dictionary
            // that can be edited.
            var body = JsonFx.Json.JsonWriter.Serialize(this);

            var fields = JsonFx.Json.JsonReader.Deserialize<Dictionary<string, object>>(body);

            // The null keys are copied to a list first, because removing entries while enumerating
            // Keys would throw.
            List<string> keysToRemove = fields.Keys.Where(s => fields[s] == null).ToList();

            keysToRemove.ForEach(s => fields.Remove(s));

            body = JsonFx.Json.JsonWriter.Serialize(fields);

            return body;
        }

        #endregion
    }
}
