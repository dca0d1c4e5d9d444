using JsonFx.Json;
using Elravan.Network;
using Elravan.Server.Result;
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    /// <summary>
    /// Fetches one user's data with userId and authKey. T must be a class so that null can mean not
    /// yet parsed.
    /// </summary>
    public class PrivateInfoRequest<T> : HttpRequest where T: class
    {
        private JsonLoader<RequestResult> _loader = null;
        private readonly string _userId;
        private readonly string _authKey;
        private T _info = null;
        public T PrivateInfo
        {
            get
            {
                // A body that parses to null is not cached and is parsed again on every read.
                if (_info == null)
                {
                    try
                    {
                        _info = JsonReader.Deserialize<T>(_loader.RawData);
                    }
                    catch (Exception excpt)
                    {
                        // A parse failure marks InternalError and rethrows, so callers must catch
                        // it.
                        SetError(LoaderErrorCode.InternalError, excpt.ToString());
                        throw;
                    }
                }
                return _info;
            }
        }

        public PrivateInfoRequest(string userId, string authKey) : base(UrlType.GetUserData, "Private info request")
		{
			_userId = userId;
			_authKey = authKey;
        }

        /// <summary>
        /// The typed loader is created, but PrivateInfo reads only its raw data.
        /// </summary>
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
