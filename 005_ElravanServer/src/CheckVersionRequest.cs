using Elravan.Network;
using Elravan.Server.Result;
using System.Collections.Generic;

namespace Elravan.Server
{
    /// <summary>
    /// Sends only the user id on top of the base fields and reads the reply as a RequestResult.
    /// </summary>
    public class CheckVersionRequest : HttpRequest
    {
        private JsonLoader<RequestResult> _loader = null;
        private readonly string _userId;

        /// <summary>
        /// The loader is null until the request starts, so read this from the completion callback.
        /// </summary>
        public RequestResult Result { get { return _loader.Data; } }

        public CheckVersionRequest(string userId) : base(UrlType.CheckVersion, "Check version request")
		{
			_userId = userId;
		}

        protected override RequestLoader CreateLoader()
        {
            _loader = new JsonLoader<RequestResult>(_debugInfo, PrintLoadedData);
            return _loader;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            return new List<IHttpField>
            {
                new HttpVariable("id", _userId),
            };
        }
    }
}
