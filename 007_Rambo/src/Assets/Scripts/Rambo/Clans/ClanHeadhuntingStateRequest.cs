/*
 * Asks the server for the clan headhunting state of a session and reports whether matching has
 * finished. The session id and start time are sent as text fields, and the status is read from the
 * parsed JSON response body.
 */
using Elravan.Network;
using Elravan.Server;
using System.Collections.Generic;

namespace Assets.Scripts.Rambo.Clans
{
    public class ClanHeadhuntingStateRequest : HttpRequest
    {
        private readonly string _sessionId;
        private readonly string _hhStartTime;

        public ClanHeadhuntingStateRequest(string sessionId, double hhStartTime) : base(UrlType.ClanHeadhuntingState, "Clan headhunting state request")
        {
            _sessionId = sessionId;
            // Casting to long drops the fractional part before formatting, so 1712.9 is sent as
            // "1712".
            _hhStartTime = ((long) hhStartTime).ToString();
        }

        /// <summary>
        /// Falls back to "unknown" when the response has no status key, which makes
        /// IsMatchingFinished false.
        /// </summary>
        private string Status => JsonBody.TryGetValue("status", out var value) ? value.ToString() : "unknown";

        public bool IsMatchingFinished => Status.Equals("finished");

        protected override List<IHttpField> GenerateRequestFields()
        {
            return new List<IHttpField>
            {
                new HttpVariable("sessionId", _sessionId),
                new HttpVariable("hhStartTime", _hhStartTime)
            };
        }
    }
}
