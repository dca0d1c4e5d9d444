using JsonFx.Json;
using Elravan.Network;
using Elravan.Server.Result;
using System;
using System.Collections.Generic;

namespace Elravan.Server
{
    public class LinkUsersRequest : HttpRequest
    {
        private JsonLoader<RequestResult> _loader = null;
        private Dictionary<string, Dictionary<string, string>> _infos = null;
        private readonly Dictionary<string, List<string>> _userIds;
        public RequestResult Result { get { return _loader.Data; } }
        /// <summary>
        /// Parsed lazily and cached. When the result reports any error, an empty map is returned
        /// without reading the body.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> PlayerInfos
        {
            get
            {
                if (_infos == null)
                {
                    try
                    {
                        // Result needs the loader, so this is valid only after a response.
                        _infos = Result.Error == ServerError.None
                             ? JsonReader.Deserialize<Dictionary<string, Dictionary<string, string>>>(_loader.RawData)
                             : new Dictionary<string, Dictionary<string, string>>();
                    }
                    catch (Exception excpt)
                    {
                        // A parse failure marks InternalError and rethrows to the caller.
                        SetError(LoaderErrorCode.InternalError, excpt.ToString());
                        throw;
                    }
                }
                return _infos;
            }
        }

        public LinkUsersRequest(Dictionary<string, List<string>> userIds) : base(UrlType.StateLink, "Link Users Request")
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
                new HttpJson("links", _userIds),
            };
        }
    }
}
