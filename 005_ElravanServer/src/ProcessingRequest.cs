/*
 * Base for requests that carry the user's credentials: the request name is the ProcessingAction's
 * ToString, and the fields are userId and authKey.
 */
using System.Collections.Generic;
using Elravan.Network;

namespace Elravan.Server
{
    public abstract class ProcessingRequest : HttpRequest
    {
        private readonly string _userId;
        private readonly string _authKey;

        protected ProcessingRequest(string userId, string authKey, UrlType url, ProcessingAction action) : base(url, action.ToString())
        {
            _userId = userId;
            _authKey = authKey;
        }

        /// <summary>
        /// Subclasses that keep this override send only these two credential fields.
        /// </summary>
        protected override List<IHttpField> GenerateRequestFields()
        {
            return new List<IHttpField>
            {
                new HttpVariable("userId", _userId),
                new HttpVariable("authKey", _authKey)
            };
        }
    }
}
