using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;

namespace Rambo.Server
{
    /// <summary>
    /// Asks the server for its status before anything else: version, config, routes, strings and
    /// locales, and the player's country in the X-Country header. The user id is that of the last
    /// session, or empty for a new player.
    /// </summary>
    public class StatusRequest : HttpRequest
    {
        private readonly string _userId;

        public StatusRequest(string userId)
            : base(UrlType.Status, "Status request")
        {
            _userId = userId;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            return new List<IHttpField>
            {
                new HttpVariable("userId", _userId)
            };
        }
    }
}
