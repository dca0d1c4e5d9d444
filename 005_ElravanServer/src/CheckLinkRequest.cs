using Elravan.Network;
using Elravan.Server.Result;
using System.Collections.Generic;

namespace Elravan.Server
{
    public class CheckLinkRequest : HttpRequest
    {
        private JsonLoader<AuthResult> _loader = null;
        private readonly string _code;
        private readonly string _id;
        private readonly object _key;

        /// <summary>
        /// The loader is null until CreateLoader runs at Start, so read this only after a response.
        /// </summary>
        public AuthResult Result { get { return _loader.Data; } }

        public CheckLinkRequest(string code, string id, object key) : base(UrlType.Link, "Check link request")
        {
            _code = code;
            _id = id;
            _key = key;
        }

        protected override RequestLoader CreateLoader()
        {
            _loader = new JsonLoader<AuthResult>(_debugInfo, PrintLoadedData);
            return _loader;
        }

		protected override List<IHttpField> GenerateRequestFields()
		{
			List<IHttpField> result =  new List<IHttpField>
			{
				new HttpVariable("linkCode", _code),
				new HttpVariable("linkId", _id),
			};
			// A string key is sent as a plain variable, and any other object is sent as JSON under
			// the same name.
			var linkKey = _key as string;
			if (linkKey != null)
				result.Add(new HttpVariable("linkKey", linkKey));
			else
				result.Add(new HttpJson("linkKey", _key));

			// Only this exact link code adds the serverAuthCode flag.
			if (_code == "GGS")
				result.Add(new HttpVariable("serverAuthCode", "true"));

			return result;
		}
	}
}
