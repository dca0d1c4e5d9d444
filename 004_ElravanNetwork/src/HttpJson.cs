using JsonFx.Json;

namespace Elravan.Network
{
    /// <summary>
    /// A request parameter whose value is sent as JSON, e.g. ["1","2"] for a string array.
    /// </summary>
    public class HttpJson : IHttpField
    {
        private readonly object _value;

        public HttpJson(string name, object value)
        {
            Name = name;
            _value = value;
        }

        public string Name { get; private set; }

        public string ContentToString()
        {
            return JsonWriter.Serialize(_value);
        }
    }
}
