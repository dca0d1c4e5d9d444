namespace Elravan.Network
{
    /// <summary>
    /// A request parameter with a plain text value.
    /// </summary>
    public class HttpVariable : IHttpField
    {
        private readonly string _value;

        public HttpVariable(string name, string value)
        {
            Name = name;
            _value = value;
        }

        public string Name { get; private set; }

        public string ContentToString()
        {
            return _value;
        }
    }
}
