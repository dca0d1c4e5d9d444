namespace Elravan.Network.WebRequestBridge
{
    /// <summary>
    /// An HTTP header sent with a form request.
    /// </summary>
    public class UrlRequestHeader
    {
        public UrlRequestHeader(string headerType, string value)
        {
            HeaderType = headerType;
            Value = value;
        }

        public string HeaderType { get; private set; }

        public string Value { get; private set; }
    }
}
