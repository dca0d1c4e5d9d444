using JsonFx.Json;

namespace Elravan.Server.Result
{
    /// <summary>
    /// The outcome of a server request: its error, None on success, and the server's message.
    /// </summary>
    public class RequestResult
    {
        [JsonName("error")]
        public ServerError Error { get; set; }

        [JsonName("message")]
        public string Message { get; set; }
    }
}
