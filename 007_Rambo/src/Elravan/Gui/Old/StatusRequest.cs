using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;

namespace Elravan.Gui.Old
{
    /// <summary>
    /// POST status: the server's version, config, routes, strings and languages for the user
    /// (empty before the first registration).
    /// </summary>
    public class StatusRequest : HttpRequest
    {
        private readonly string _userId;

        public StatusRequest(string userId) : base(UrlType.Status, "status", "POST")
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
