using Elravan.Network;
using Elravan.Server.Result;
using System.Collections.Generic;

namespace Elravan.Server
{
    /// <summary>
    /// Adds a link to the account named by userId and authKey. The link fields follow the same
    /// rules as CheckLinkRequest.
    /// </summary>
    public class CreateLinkRequest : HttpRequest
    {
        private JsonLoader<RequestResult> _loader = null;
        private readonly string _userId;
        private readonly string _authKey;
        private readonly string _code;
        private readonly string _id;
        private readonly object _key;
        
        public RequestResult Result { get { return _loader.Data; } }

        public CreateLinkRequest(string userId, string authKey, string linkCode, string linkId, object linkKey) : base(UrlType.CreateLink, "Create link request")
        {
			_userId = userId;
			_authKey = authKey;
            _code = linkCode;
            _id = linkId;
            _key = linkKey;
        }

        protected override RequestLoader CreateLoader()
        {
            _loader = new JsonLoader<RequestResult>(_debugInfo, PrintLoadedData);
            return _loader;
        }

		protected override List<IHttpField> GenerateRequestFields()
		{
			List<IHttpField> result = new List<IHttpField>
			{
				new HttpVariable("userId", _userId),
				new HttpVariable("authKey", _authKey),
				new HttpVariable("linkCode", _code),
				new HttpVariable("linkId", _id),
			};
			// Non-string keys are sent as JSON.
			var linkKey = _key as string;
			if (linkKey != null)
				result.Add(new HttpVariable("linkKey", linkKey));
			else
				result.Add(new HttpJson("linkKey", _key));

			// As in the check request, only this code adds serverAuthCode.
			if (_code == "GGS")
				result.Add(new HttpVariable("serverAuthCode", "true"));

			return result;
		}
	}
}
