/*
 * Builds the request for a single server command: the command's id, time, name and raw params are
 * packed into one JSON object string, sent with the session id.
 */
using System.Collections.Generic;
using JsonFx.Json;
using Elravan.Network;

namespace Elravan.Server
{
    public class ServerCommandRequest : HttpRequest
    {
        protected readonly string _sessionId;
        protected readonly string _command;

        public ServerCommandRequest(string sessionId, int commandId, long commandTime, string name, string @params)
            : base(UrlType.ServerCommand, "server command: " + name)
        {
            _sessionId = sessionId;
            // The doubled braces are format escapes. The name is serialized, so it is quoted and
            // escaped, but params is inserted verbatim and must already be valid JSON. For
            // example, id 7, time 1000, name buy and params {} give
            // {"id":7,"time":1000,"name":"buy","params":{}}.
            _command = string.Format("{{\"id\":{0},\"time\":{1},\"name\":{2},\"params\":{3}}}", commandId, commandTime, JsonWriter.Serialize(name), @params);
            EnableAddingTime();
        }

        protected override List<IHttpField> GenerateRequestFields()
        {
            var fields = new List<IHttpField>();
            fields.Add(new HttpVariable("sessionId", _sessionId));
            // The command travels as one string field, not as separate fields.
            fields.Add(new HttpVariable("command", _command));
            return fields;
        }
    }
}
