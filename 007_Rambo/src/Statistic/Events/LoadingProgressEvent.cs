/*
 * Statistics event reporting how long a loading stage took and whether it happened in the first
 * session, sent both as a JSON body and as DeltaDNA parameters.
 */
using System.Collections.Generic;
using System.Linq;
using DeltaDNA;
using JsonFx.Json;
using Rambo.SharedLogic;

namespace Rambo.Statistic.Events
{
    using lanvetor.rambo.defData;

    /// <summary>Событие "прогресс загрузки"</summary>
    [StatisticsEventType(StatisticsEventType.LoadingProgress)]
    public class LoadingProgressEvent : TrackEventRequest
    {
        /// <summary> Этап загрузки </summary>
        [JsonName("stage")]
        public string Stage { get; set; }

        /// <summary> Время загрузки </summary>
        [JsonName("loading_time")]
        public int LoadingTime { get; set; }

        /// <summary> Первая загрузка? </summary>
        [JsonName("if_first_loading")]
        public bool IfFirstLoading { get; set; }

        /// <summary>
        /// Round-trips through a dictionary to drop fields whose value is null, so an unset Stage
        /// is left out of the body instead of being written as null.
        /// </summary>
        protected override string GetBody()
        {
            string json = JsonWriter.Serialize(this);
            Dictionary<string, object> fields = JsonReader.Deserialize<Dictionary<string, object>>(json);

            List<string> keysToRemove = fields.Keys.Where(s => fields[s] == null).ToList();
            keysToRemove.ForEach(s => fields.Remove(s));

            return JsonWriter.Serialize(fields);
        }

        /// <summary>
        /// Sends the same three values under camelCase names instead of the JSON names.
        /// </summary>
        public override void AddDDnaParams(GameEvent gameEvent, Rambo.SharedLogic.ISharedLogic logic)
        {
			gameEvent.AddParam("stage", Stage);
			gameEvent.AddParam("loadingTime", LoadingTime);
			gameEvent.AddParam("ifFirstLoading", IfFirstLoading);
        }
    }
}
