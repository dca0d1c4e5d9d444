using JsonFx.Json;
using Elravan.Network;
using Elravan.Server.Result;
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    public class GetLinksRequest : HttpRequest
    {
        private JsonLoader<RequestResult> _loader = null;
        private Dictionary<string, string> _links = null;
        private readonly string _userId;
		private readonly string _authKey;
        public RequestResult Result { get { return _loader.Data; } }
		/// <summary>
		/// Parsed lazily from the raw reply as a flat string map and cached. A parse failure marks
		/// the request with InternalError and rethrows, so callers must catch it.
		/// </summary>
		public Dictionary<string, string> Links
		{
			get
			{
				// A null parse result is not cached and is parsed again on the next read.
				if (_links == null)
				{
					try
					{
						_links = JsonReader.Deserialize<Dictionary<string, string>>(_loader.RawData);
					}
					catch (Exception excpt)
					{
						SetError(LoaderErrorCode.InternalError, excpt.ToString());
						throw;
					}
				}
				return _links;
			}
		}

        public GetLinksRequest(string userId, string authKey) : base(UrlType.GetLinks, "Get links request")
		{
			_userId = userId;
			_authKey = authKey;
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
				new HttpVariable("userId", _userId),
				new HttpVariable("authKey", _authKey),
			};
        }
    }
}
