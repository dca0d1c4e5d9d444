using System.Collections.Generic;
using evtedor.server.publicDataFilter;
using JsonFx.Json;

namespace Rambo.Extension
{
    public static class FilterSchemaExtension
    {
        /// <summary>
        /// The schema as the public data request sends it: its name and its parameters, e.g.
        /// {"type":"DuelClub","params":["game1"]}.
        /// </summary>
        public static string AsJson(this FilterSchema schema)
        {
            return JsonWriter.Serialize(new Dictionary<string, object>
            {
                { "type", schema.getTag() },
                { "params", schema.getParams().toNative() }
            });
        }
    }
}
