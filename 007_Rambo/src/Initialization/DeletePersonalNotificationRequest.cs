/*
 * HTTP request that asks the server to delete one personal notification. It sends the session id
 * and the message id as form variables to the DeletePersonalNotification URL type.
 */
using System.Collections.Generic;
using Elravan.Network;
using Elravan.Server;


namespace Rambo.Initialization
{
    class DeletePersonalNotificationRequest : HttpRequest
    {
        public readonly string MessageId;
        public readonly string SessionId;

        public DeletePersonalNotificationRequest(string sessionId, string messageId)
            : base(UrlType.DeletePersonalNotification, "Delete Personal Notification Request")
        {
            SessionId = sessionId;
            MessageId = messageId;
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            // Field names sessionId and messageId are the keys the request sends; the values come
            // unchanged from the constructor.
            return new List<IHttpField>
            {
                new HttpVariable("sessionId", SessionId),
                new HttpVariable("messageId", MessageId)
            };
        }
    }
}
