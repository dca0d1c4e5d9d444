using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
    /// <summary>
    /// Asks the server to move the session to another map; the reply carries that map's state.
    /// </summary>
    public class SwitchRequest : HttpRequest
    {
        private readonly string _sessionId;
        private readonly string _mapId;
        private readonly bool _isNpc;

        public SwitchRequest(string sessionId, string mapId, bool isNpc) : base(UrlType.Switch, "Switch request")
        {
            _sessionId = sessionId;
            _mapId = mapId;
            _isNpc = isNpc;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var fields = new List<IHttpField>
            {
                new HttpVariable("sessionId", _sessionId),
                new HttpVariable("mapId", _mapId)
            };

            // Sent only when true, as the other request flags are.
            if (_isNpc)
            {
                fields.Add(new HttpVariable("isNpc", _isNpc.ToString()));
            }

            return fields;
        }
    }
}
