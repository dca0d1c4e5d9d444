using JsonFx.Json;
using Elravan.Network;
using Elravan.Server.Result;
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    /// <summary>
    /// Looks up info for several users. The reply is read as a map from key to T.
    /// </summary>
    public class PlayerInfoRequest<T> : HttpRequest
    {
        private JsonLoader<RequestResult> _loader = null;
        private Dictionary<string, T> _infos = null;
        private readonly string[] _userIds;
        public RequestResult Result { get { return _loader.Data; } }
        /// <summary>
        /// Parsed once from the raw body and cached. Unlike LinkUsersRequest, the result error is
        /// not checked first, so an error body is parsed too.
        /// </summary>
        public Dictionary<string, T> PlayerInfos
        {
            get
            {
                if (_infos == null)
                {
                    try
                    {
                        _infos = JsonReader.Deserialize<Dictionary<string, T>>(_loader.RawData);
                    }
                    catch (Exception excpt)
                    {
                        // A failure marks InternalError and rethrows.
                        SetError(LoaderErrorCode.InternalError, excpt.ToString());
                        throw;
                    }
                }
                return _infos;
            }
        }

        public PlayerInfoRequest(string[] userIds) : base(UrlType.UsersInfo, "Player info request")
		{
			_userIds = userIds;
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
				new HttpJson("users", _userIds),
			};
		}
	}
}
