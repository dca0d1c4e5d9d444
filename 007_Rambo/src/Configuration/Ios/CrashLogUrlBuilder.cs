using System;
using System.Text;

namespace Rambo.Configuration.Ios
{
    /// <summary>
    /// Builds the address the compressed logs are posted to: the configured error log URL with
    /// each appended parameter as an escaped query pair.
    /// </summary>
    public class CrashLogUrlBuilder
    {
        private readonly StringBuilder _url;
        private bool _hasQuery;

        public CrashLogUrlBuilder(string baseUrl)
        {
            _url = new StringBuilder(baseUrl);
            _hasQuery = baseUrl.Contains("?");
        }

        /// <summary>
        /// A null value is sent as an empty one.
        /// </summary>
        public CrashLogUrlBuilder AppendParam(string name, string value)
        {
            _url.Append(_hasQuery ? '&' : '?')
                .Append(Uri.EscapeDataString(name))
                .Append('=')
                .Append(Uri.EscapeDataString(value ?? string.Empty));
            _hasQuery = true;
            return this;
        }

        public override string ToString()
        {
            return _url.ToString();
        }
    }
}
