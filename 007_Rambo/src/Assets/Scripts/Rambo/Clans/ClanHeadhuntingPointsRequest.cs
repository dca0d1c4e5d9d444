/*
 * Builds an HTTP request for clan headhunting points. It sends a session id, a headhunting start
 * time and a group id as request variables. The JSON reply is exposed as a dictionary of per-key
 * point records. The base class calls GenerateRequestFields and CreateLoader, and GroupInfo stays
 * null until CreateLoader has run.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;

namespace Assets.Scripts.Rambo.Clans {
    class ClanHeadhuntingPointsRequest : HttpRequest {
        private const string DebugInfo = "Clan headhunting points request";

        private readonly string _sessionId;
        private readonly string _hhStartTime;
        private readonly string _groupId;
        private JsonLoader<Dictionary<string, ClanHhPointsInfo>> _loader;

        public ClanHeadhuntingPointsRequest(string sessionId, double hhStartTime, string groupId)
            : base(UrlType.ClanHeadhunting, DebugInfo) {
            _sessionId = sessionId;
            // The cast to long truncates toward zero before formatting, so a start time of 1700.9
            // is sent as "1700".
            _hhStartTime = ((long)hhStartTime).ToString();
            _groupId = groupId;
        }

        public string GroupId { get { return _groupId; } }

        public Dictionary<string, ClanHhPointsInfo> GroupInfo {
            // Returns null before CreateLoader has created the loader. After that it returns
            // whatever the loader holds in Data.
            get { return _loader != null ? _loader.Data : null; }
        }

        protected override List<IHttpField> GenerateRequestFields() {
            return new List<IHttpField> {
                new HttpVariable("sessionId", _sessionId),
                new HttpVariable("hhStartTime", _hhStartTime),
                new HttpVariable("groupId", _groupId)
            };
        }

        protected override RequestLoader CreateLoader() {
            _loader = new JsonLoader<Dictionary<string, ClanHhPointsInfo>>(DebugInfo, PrintLoadedData);
            return _loader;
        }
    }

    public class ClanHhPointsInfo {
        public ClanHhPointsInfo() {
        }

        [JsonFx.Json.JsonName("points")]
        public int Points { get; private set; }

        [JsonFx.Json.JsonName("updated")]
        public double Updated { get; private set; }
    }
}
