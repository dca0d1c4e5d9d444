/*
 * Reads ban records, each a chat channel plus an optional end time, from JSON through JsonFx. Both
 * TryParse methods share one generic parser that logs any deserialization exception with the raw
 * text and yields null, so false means no object came back.
 */
using JsonFx.Json;


using Elravan.Log;

namespace Rambo.Chat
{
    public class BanData
    {
        [JsonName("channel")]
        public ChatChannel Channel { get; private set; }

        [JsonName("banTill")]
        public long? EndTime { get; private set; }

        private static T Parse<T>(string data) where T: class
        {
            try
            {
                return JsonReader.Deserialize<T>(data);
            }
            catch
            {
                Tracer.LogError(string.Format("Invalid ban data = \"{0}\"", data), TagType.GameLogic);
                return null;
            }
        }
        public static bool TryParse(string data,  out BanData result)
        {
            result = Parse<BanData>(data);
            return result != null;
        }

        public static bool TryParseMany(string data, out BanData[] result)
        {
            result = Parse<BanData[]>(data);
            return result != null;
        }
    }
}
